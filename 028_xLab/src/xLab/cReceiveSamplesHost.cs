/*
 * Lists samples whose cups still have an open status, lets a user mark each container received or
 * missing together with collection, order and receipt dates and people, and saves those marks back
 * to the samples. InitControl builds the people lists, the entity selector and an in-memory
 * samples table, then FillFG_Samples queries the database into dtSamples and SetFgCollect binds it
 * to fg_Collect through a DataViewManager filtered by the chosen entity. Clicking a row, or
 * entering an entity sample ID, loads the matching containers into fg_ConCollect and shows the
 * dates group; Accept copies those choices into hidden columns of the fg_Collect rows. Save turns
 * the hidden columns into changes on the SampleDto objects loaded alongside the grid, writes them
 * and reloads. Print builds a report dataset from the visible rows and sends it to the selected
 * output device.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using prineTia.Framework;
using System.Linq;
using xLab.Common;
using System.Globalization;
using CommonLib;
using CommonLib.API.xLab;
using Evaluant.Calculator;
using xLab.Enums;

namespace xLab
{
    public partial class cReceiveSamplesHost : UserControl, IControlInit, IProvideLoggerContext
    {
        /// <summary>
        /// Created in InitControl; the control passes itself as the logging context, so CallerName,
        /// LogDirectory and MaxLogLevel below shape this logger.
        /// </summary>
        private Logger m_log;
        /// <summary>
        /// Logger parameters; MaxLogLevel reads its "BatchOutput" entry, so this must be loaded
        /// before any log level is asked for.
        /// </summary>
        private xParamDictionary m_params;
        /// <summary>
        /// Runs the raw SQL queries for the people lists and the samples grid.
        /// </summary>
        private xLabShared.PatientHelper ph;
        private xLabShared.DateTimeHandler dth;

        private xLabShared.xDeviceHelper dh = null;
        private xLabShared.HostHelper hh = null;
        /// <summary>
        /// Printer or other output target chosen through tb_currentPrinter; Print returns early
        /// when its type is none.
        /// </summary>
        private OutPutDevice outputdevice;

        /// <summary>
        /// Rebuilt on every SetFgCollect so the row filter in fgFilter takes effect on the new
        /// binding.
        /// </summary>
        private DataViewManager dvm = null;
        /// <summary>
        /// Holds dtSamples under the name "samples", the name the DataViewManager setting and
        /// SetDataBinding look up.
        /// </summary>
        private DataSet dsSamples;
        /// <summary>
        /// One row per open cup from the samples query, plus hidden working columns (Receive,
        /// Missing, dates, By ids, Status) that Accept fills and Save reads.
        /// </summary>
        private DataTable dtSamples;
        /// <summary>
        /// Row styles for the highlighted row and all other rows; ClearStyles depends on
        /// csNotSelected, so both are created before the first FillFG_Samples call.
        /// </summary>
        private C1.Win.C1FlexGrid.CellStyle csSelected;
        private C1.Win.C1FlexGrid.CellStyle csNotSelected;

        /// <summary>
        /// Index of the highlighted fg_Collect row, counting the header as row 0; -1 means none,
        /// and the By combo handlers write only while it is set.
        /// </summary>
        private int m_CollectCurrentRow = -1;
        private DateTimeFormatInfo m_DateTimeInfo = new DateTimeFormatInfo();
        /// <summary>
        /// One SampleDto per grid row, read in the same loop that fills dtSamples, so a sample with
        /// several open cups appears more than once; Find returns the first entry for an s_id.
        /// </summary>
        private List<SampleDto> m_sampleList = null;
        /// <summary>
        /// True while InitControl runs, so a selection change on cb_xClients during setup does not
        /// rebind a grid that is not built yet.
        /// </summary>
        bool m_initialize = true;
        List<ContainerDto> containerList = null;
        /// <summary>
        /// Cleared on every reload; MissingOrder adds one entry per missing container handled
        /// during a save.
        /// </summary>
        List<MissingContainers> missingContainerList = null;
        /// <summary>
        /// DataView row filter text; an empty string shows every row, otherwise it limits the grid
        /// to one Site value.
        /// </summary>
        string fgFilter = " ";
        /// <summary>
        /// Only builds the designer controls; InitControl must run before the control is used,
        /// because the helpers, grid table and styles are created there.
        /// </summary>
        public cReceiveSamplesHost()
        {
            InitializeComponent();
        }

        public void InitControl()
        {
            // Setup order matters below: the people combos, entity list and samples table must all
            // exist before FillFG_Samples, which reads the selected entity and fills dtSamples.
            MenuColors.SetScreenToolStrip(menuStrip1);
            this.BackColor = Color.Transparent;
            m_log = new Logger(this);
            m_params = ParamSysModel.FromType("logger", null);
            ph = new xLabShared.PatientHelper();
            dth = new xLabShared.DateTimeHandler();
            hh = new xLabShared.HostHelper();
            dh = new xLabShared.xDeviceHelper();
            // Date formats used to show DOB and the collected, ordered and received dates.
            m_DateTimeInfo = QSCommonEnv.DateTimeFormat;

            //This is the list of people used in the by boxes.
            string str = "Select UID, ucode, CONCAT(UFname,' ',ULname) as name from Users";
            // Three columns come back (UID, ucode, name); setupBy hides UID with a zero width and
            // binds values to it.
            DataTable dt4ByBoxes = ph.genericDtQuery(str);
#region "gcb"
            setupBy(mcb_Collected, dt4ByBoxes);
            mcb_Collected.SelectedIndexChanged += Mcb_Collected_SelectedIndexChanged;
            // Each By combo gets its own copy of the table so each has its own binding position;
            // sharing one table would make picking a person in one box move the others.
            DataTable dt4Rec = dt4ByBoxes.Copy();
            setupBy(mcb_Received, dt4Rec);
            mcb_Received.SelectedIndexChanged += Mcb_Received_SelectedIndexChanged;
            DataTable dt4Ord = dt4ByBoxes.Copy();
            setupBy(mcb_Ordered, dt4Ord);
            mcb_Ordered.SelectedIndexChanged += Mcb_Ordered_SelectedIndexChanged;
#endregion
            // Only hosts of type none or placer are offered as sending entities.
            List<HostDto> hostList = HostModel.Persistent.FindAll(h => h.host_type == HostType.none
                                                              || h.host_type == HostType.placer);

            HostDto xLabHost = new HostDto() { dev_name = "xLab" };

            // After the two inserts the list starts with "All" then "xLab", followed by the hosts
            // found.
            hostList.Insert(0, xLabHost);

            xLabHost = new HostDto() { dev_name = "All" };
            hostList.Insert(0, xLabHost);

            m_initialize = true;
            cb_xClients.DataSource = hostList;
            cb_xClients.DisplayMember = "dev_name";
            cb_xClients.ValueMember = "host_id";
            // A count of three means exactly one real host exists, so it is preselected at index
            // 2; otherwise "All" is chosen.
            if (hostList.Count == 3) cb_xClients.SelectedIndex = 2;
            else cb_xClients.SelectedIndex = 0;
            // The handler is attached only after the first selection, so setting the data source
            // and index above does not trigger a rebind.
            cb_xClients.SelectedIndexChanged += Cb_xClients_SelectedIndexChanged;
            fgFilter = " ";
#region "fg_collect"
            // The column names here are the names that SetFgCollect hides, that the grid handlers
            // index by, and that the filters in fgFilter and FillFg_ContainerList refer to.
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
            dtSamples.Columns.Add("ByReceived", typeof(int));
            dtSamples.Columns.Add("CollectedDt", typeof(DateTime));
            dtSamples.Columns.Add("ByCollected", typeof(int));
            dtSamples.Columns.Add("OrderedDt", typeof(DateTime));
            dtSamples.Columns.Add("byOrdered", typeof(int));
            dtSamples.Columns.Add("Status", typeof(string));

            //Setup the Selected and Not Selected Cell Color
            csSelected = fg_Collect.Styles.Add("Selected");
            csSelected.BackColor = Color.Blue;
            csSelected.ForeColor = Color.White;
            csSelected.Font = new Font(this.Font, FontStyle.Bold);
            csNotSelected = fg_Collect.Styles.Add("NotSelected");
            csNotSelected.BackColor = Color.White;
            csNotSelected.ForeColor = Color.Black;
            csNotSelected.Font = new Font(this.Font, FontStyle.Regular);
#endregion
            // The dates group stays hidden until a row or entity sample ID selects containers.
            gb_DatesAndBy.Visible = false;

            m_sampleList = new List<SampleDto>();

            dsSamples = new DataSet();

            FillFG_Samples();

            OutPutDeviceHelper outDeviceHelper = new OutPutDeviceHelper();
            // Also shows the chosen printer in tb_currentPrinter.
            outputdevice = outDeviceHelper.initOutPutDevice(tb_currentPrinter);

            // From here on, entity changes rebind the grid through
            // Cb_xClients_SelectedIndexChanged.
            m_initialize = false;
        }

        /// <summary>
        /// The By combos write their choice straight into the hidden By column of the highlighted
        /// row; the -1 checks skip writes when no row is highlighted or the combo was cleared, as
        /// setupBy does at start.
        /// </summary>
        private void Mcb_Ordered_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_CollectCurrentRow != -1 && mcb_Ordered.SelectedIndex != -1)
                fg_Collect.Rows[m_CollectCurrentRow]["byOrdered"] = mcb_Ordered.SelectedValue;
        }
        private void Mcb_Received_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_CollectCurrentRow != -1 && mcb_Received.SelectedIndex != -1)
                fg_Collect.Rows[m_CollectCurrentRow]["ByReceived"] = mcb_Received.SelectedValue;
        }

        private void Mcb_Collected_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_CollectCurrentRow != -1 && mcb_Collected.SelectedIndex != -1) 
                fg_Collect.Rows[m_CollectCurrentRow]["ByCollected"] = mcb_Collected.SelectedValue;
        }

        

        /// <summary>
        /// Binds a people combo to its table, showing the name and returning the UID as
        /// SelectedValue; widths "0;40;150" match the three query columns, so UID is hidden.
        /// </summary>
        private void setupBy(xWidgets.MultiColumnComboBox cb, DataTable dt)
        {
            cb.DataSource = dt;
            cb.DisplayMember = "name";
            cb.ValueMember = "UID";
            cb.AutoComplete = true;
            cb.AutoDropdown = true;
            cb.Text = "";
            cb.ColumnWidths = "0;40;150";
            // Starts with no person chosen, which HasErrorDateBy treats as missing.
            cb.SelectedIndex = -1;
        }

        private void Gcb_Ordered_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void Gcb_Collected_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Reloads every open cup from the database, resets the per-save lists, rebuilds dtSamples
        /// and m_sampleList in step, and rebinds the grid.
        /// </summary>
        private void FillFG_Samples()
        {
            missingContainerList = new List<MissingContainers>();
            m_sampleList.Clear();
            // One row per cup (GROUP BY c.cup_id) whose cup status is 'O'; the LEFT JOINs bring in
            // the sample, patient, order, container and host device name.
            string str = @"SELECT s.s_id, s.s_accno AS 'Accession', s.s_placersample,
s.s_dtordered AS 'OrderedDt', s.s_byordered AS 'ByOrdered',
c.cup_id AS 'CupId', c.cup_status,
CONCAT(pt_lname,',', pt_fname,' ',pt_mi) AS 'Patient', pt_sex AS 'Sex', p.pt_dob,
o.o_id AS 'Order',
cs.cs_name AS 'Container', 
cc.cont_dtcollected AS 'CollectedDt', 
cc.cont_bycollected AS 'ByCollected',
cc.cont_dtReceived AS  'ReceivedDt',
cc.cont_byReceived AS 'ByReceived',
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
            // The filter depends only on the entity combo; Cb_xClients_SelectedIndexChanged builds
            // the same text and both need to stay in step.
            HostDto h = (HostDto)cb_xClients.SelectedItem;
            if (h.dev_name == "All")
            {
                fgFilter = string.Empty;
            }
            else
            { 
                // Matches the Site column filled below, so choosing "xLab" shows rows that have no
                // host device name.
                fgFilter = "Site = '" + h.dev_name + "'";
            }
            
            DataTable dt = ph.genericDtQuery(str);
            // Clears rows only; the table keeps its columns and stays the same object across
            // reloads.
            dtSamples.Clear();
            foreach (DataRow r in dt.Rows)
            {
                DataRow row = dtSamples.NewRow();
                row["s_id"] = r["s_id"];
                row["Patient"] = r["Patient"].ToString();
                row["Sex"] = r["Sex"].ToString();
                row["DOB"] = r["pt_dob"].OToStringXLabDate(m_DateTimeInfo);
                row["Accession"] = r["Accession"].ToString();
                row["Site ID"] = r["host_id"].ToString();
                row["Container"] = r["Container"].ToString();

                // A sample without a host device is shown under "xLab", the name of the
                // pseudo-entry added in InitControl.
                if (string.IsNullOrWhiteSpace(r["Host"].ToString()))
                {
                    row["Site"] = "xLab";
                }
                else
                {
                    row["Site"] = r["Host"].ToString();
                }
                row["Host Sample"] = r["s_placersample"].ToString();
                // Every reload starts with no receive or missing marks and an empty Status, so
                // unsaved marks are lost on Refresh.
                row["Receive"] = false;
                row["Missing"] = false;
                row["Order"] = r["Order"];
                row["ContainerId"] = r["ContainerId"];
                row["CollectedDt"] = r.DbToDateTime("CollectedDt");
                row["ByCollected"] = r.ToInt("ByCollected", true);
                row["ReceivedDt"] = r.DbToDateTime("ReceivedDt");
                row["ByReceived"] = r.ToInt("ByReceived", true);
                row["OrderedDt"] = r.DbToDateTime("OrderedDt");
                row["byOrdered"] = r.ToInt("byOrdered", true);
                row["Status"] = string.Empty;
                dtSamples.Rows.Add(row);
                // Loads the full sample with its orders, containers and cups; Save edits these
                // objects rather than the grid rows.
                m_sampleList.Add(SampleModel.Read(r.ToInt("s_id", true), eModelFlags.ShowAll));
            }

            // The same dtSamples object is removed and added again; on the first call the DataSet
            // is still empty and nothing is removed.
            if (dsSamples.Tables.Count != 0) dsSamples.Tables.Remove("samples");
            dsSamples.Tables.Add(dtSamples);
            SetFgCollect();
        }

        /// <summary>
        /// Sorting or filtering changes which data sits at each grid row index, so the highlight,
        /// the dates group and m_CollectCurrentRow are reset.
        /// </summary>
        private void Fg_Collect_AfterFilter(object sender, EventArgs e)
        {
            this.ClearStyles();
        }

        private void Fg_Collect_AfterSort(object sender, C1.Win.C1FlexGrid.SortColEventArgs e)
        {
            this.ClearStyles();
        }

        /// <summary>
        /// Row 0 is the header and keeps its style; all data rows go back to the plain style.
        /// </summary>
        private void ClearStyles()
        {
            for (int row = 1; row < fg_Collect.Rows.Count; row++)
            {
                fg_Collect.Rows[row].Style = csNotSelected;
            }

            gb_DatesAndBy.Visible = false;

            m_CollectCurrentRow = -1;
        }

        /// <summary>
        /// Handlers are removed before rebinding and added back afterwards, so binding does not
        /// fire them and repeated calls leave exactly one subscription each.
        /// </summary>
        private void SetFgCollect()
        {
            fg_Collect.MouseUp -= Fg_Collect_MouseUp;
            fg_Collect.AfterSort -= Fg_Collect_AfterSort;
            fg_Collect.AfterFilter -= Fg_Collect_AfterFilter;

            dvm = new DataViewManager(dsSamples);
            DataViewSetting ds = dvm.DataViewSettings["samples"];
            // The filter is set on the view setting before binding, so the grid shows only the
            // chosen entity's rows while dtSamples keeps them all.
            ds.RowFilter = fgFilter;
            fg_Collect.AutoResize = true;
            fg_Collect.SetDataBinding(dvm, "samples");
            fg_Collect.Cols["s_id"].Visible = false;
            fg_Collect.Cols["Order"].Visible = false;
            fg_Collect.Cols["Site ID"].Visible = false;
            // The working columns stay hidden; they are edited only through the dates group and
            // read back by Save and Accept.
            fg_Collect.Cols["Receive"].Visible = false;
            fg_Collect.Cols["Missing"].Visible = false;
            fg_Collect.Cols["ContainerId"].Visible = false;
            fg_Collect.Cols["CollectedDt"].Visible = false;
            fg_Collect.Cols["ByCollected"].Visible = false;
            fg_Collect.Cols["ReceivedDt"].Visible = false;
            fg_Collect.Cols["ByReceived"].Visible = false;
            fg_Collect.Cols["OrderedDt"].Visible = false;
            fg_Collect.Cols["byOrdered"].Visible = false;
            fg_Collect.Cols["Status"].AllowEditing = false;

            fg_Collect.MouseUp += Fg_Collect_MouseUp;
            fg_Collect.AfterSort += Fg_Collect_AfterSort;
            fg_Collect.AfterFilter += Fg_Collect_AfterFilter;
            fg_Collect.AutoSizeCols();
            fg_Collect.ExtendLastCol = true;

            // A new binding invalidates the old highlighted row index.
            this.ClearStyles();

            // Container counts are recomputed for whatever rows the new filter shows.
            FillFg_ContainerList();

        }

        /// <summary>
        /// Highlights the clicked row and opens the dates group with every row of the same sample:
        /// rows sharing the entity sample ID when there is one, otherwise rows sharing the
        /// accession.
        /// </summary>
        private void Fg_Collect_MouseUp(object sender, MouseEventArgs e)
        {
            int row = fg_Collect.MouseRow;
            // MouseRow is 0 on the header and negative outside the rows, so neither selects
            // anything.
            if (row < 1) return;
            //previous row
            if (m_CollectCurrentRow != -1)
            {
                fg_Collect.Rows[m_CollectCurrentRow].Style = csNotSelected;
            }
            m_CollectCurrentRow = row;
            fg_Collect.Rows[m_CollectCurrentRow].Style = csSelected;
            fg_Collect.AutoSizeCols();

            //Pull up containers based on accession
            tb_SiteID.Text = string.Empty;
            if (string.IsNullOrWhiteSpace(fg_Collect.Rows[m_CollectCurrentRow]["Host Sample"].OtoString()))
            {
                ByAccession(fg_Collect.Rows[m_CollectCurrentRow]["Accession"].OtoString());
            }
            else
            {
                BySiteId(fg_Collect.Rows[m_CollectCurrentRow]["Host Sample"].OtoString());
            }
        }

       

        /// <summary>
        /// Fills the side grid with one row per container type that has visible samples, and the
        /// total across them.
        /// </summary>
        private void FillFg_ContainerList()
        {
            
            fg_ContainerList.Cols.Count = 3;
            // Keeps only row 0, which is hidden, so old counts are removed before recounting.
            fg_ContainerList.Rows.Count = 1;
            fg_ContainerList.Cols[1].Name = "Container";
            fg_ContainerList.Cols[2].Name = "Count";
            fg_ContainerList.Cols[0].Visible = false;
            fg_ContainerList.Rows[0].Visible = false;

            int rowCount = 0;
            foreach (ContainerDto con in ContainerModel.Persistent)
            {
                string filter = "Container = '" + con.Name + "'";
                // Select reads dtSamples directly and ignores the grid's row filter; the FindRow
                // check below limits the count to rows the grid actually shows.
                DataRow[] rows = dtSamples.Select(filter);
                if (rows.Length == 0) continue;

                int count = 0;
                foreach (DataRow r in rows)
                {
                    //Case Number 380
                    //Check if sample is in grid
                    int row = fg_Collect.FindRow(((int)r["s_id"]), 1, fg_Collect.Cols.IndexOf("s_id"), false);
                    // A FindRow result of 0 or less means the s_id is not among the visible data
                    // rows, for example a row from another entity under the current filter.
                    if (row <= 0) continue;
                    count++;
                    // For example two visible rows of one container type and one of another give
                    // rows of 2 and 1 and a total of 3.
                    rowCount++;
                }
                AddContainer(con.Name, count);
            }
            tb_TotalContainers.Text = rowCount.ToString();
            var hostSelected = (HostDto)cb_xClients.SelectedItem;
            if (hostSelected.dev_name == "All") tb_ContainersFor.Text = "All Sites";
            else tb_ContainersFor.Text = hostSelected.dev_name ?? "";
            fg_ContainerList.AutoSizeCols();
        }

        private void AddContainer(string tube, int count)
        {
            // Container types with no visible rows are not listed.
            if (count == 0) return;
            fg_ContainerList.Rows.Add();
            fg_ContainerList.Rows[fg_ContainerList.Rows.Count - 1]["Container"] = tube;
            fg_ContainerList.Rows[fg_ContainerList.Rows.Count - 1]["Count"] = count;
        }

        private void Fg_Collect_CellChecked(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            if (e.Col == fg_Collect.Cols.IndexOf("Receive"))
            {
                SetUpFgContCollect(new List<int>() { e.Row });
                if ((bool)fg_Collect.Rows[e.Row][e.Col])
                {
                    fg_Collect.Rows[e.Row]["Missing"] = false;
                    SetGbDateAndBy(e.Row);
                    gb_DatesAndBy.Visible = true;
                }

            }else if (e.Col == fg_Collect.Cols.IndexOf("Missing"))
            {
                if ((bool)fg_Collect.Rows[e.Row][e.Col])
                {
                    fg_Collect.Rows[e.Row]["Receive"] = false;
                    gb_DatesAndBy.Visible = false;
                }
            }
        }

        /// <summary>
        /// Loads the dates group from one grid row: collected and ordered values come from the row,
        /// while received is always now and the logged-in user.
        /// </summary>
        private void SetGbDateAndBy( int row)
        {
            // Row 0 is the header and holds no sample data.
            if (row == 0) return;

            // DateTime.MinValue in the row is read as no date recorded, so the date box and its By
            // combo are cleared.
            if ((DateTime)fg_Collect.Rows[row]["CollectedDt"] == DateTime.MinValue)
            {
                mcb_Collected.SelectedIndex = -1;
                dt_Collected.Text = string.Empty;
            }
            else
            {
                dt_Collected.Datetime = (DateTime)fg_Collect.Rows[row]["CollectedDt"];
                dt_Collected.Text = ((DateTime)fg_Collect.Rows[row]["CollectedDt"]).OToStringXlabDateTime(m_DateTimeInfo);
                // A By id below 1 is treated as nobody, so the combo is cleared rather than set to
                // an unknown value.
                if (fg_Collect.Rows[row]["ByCollected"].OtoInt() < 1) 
                {
                    mcb_Collected.SelectedIndex = -1;
                }
                else
                {
                    mcb_Collected.SelectedValue = fg_Collect.Rows[row]["ByCollected"].OtoInt();
                }
            }
            
            dt_Received.Datetime = DateTime.Now;
            dt_Received.Text = prineTia.Framework.DateTimeExtensions.ToDateTime(DateTime.Now, m_DateTimeInfo);
            int? uid = QSCommonEnv.mUID;
            // Setting this fires the Received combo handler, which writes the id into the
            // highlighted row when one is set.
            mcb_Received.SelectedValue = uid;

            if ((DateTime)fg_Collect.Rows[row]["OrderedDt"] == DateTime.MinValue)
            {
                dt_Ordered.Text = string.Empty;
                mcb_Ordered.SelectedIndex = -1;
            }
            else
            {
                dt_Ordered.Datetime = (DateTime)fg_Collect.Rows[row]["OrderedDt"];
                dt_Ordered.Text = ((DateTime)fg_Collect.Rows[row]["OrderedDt"]).OToStringXlabDateTime(m_DateTimeInfo);
                if (fg_Collect.Rows[row]["byOrdered"].OtoInt() < 1) 
                {
                    mcb_Ordered.SelectedIndex = -1;
                }
                else
                {
                    mcb_Ordered.SelectedValue = fg_Collect.Rows[row]["byOrdered"].OtoInt();
                }
            }

            // Header line of the group: patient, accession and entity sample ID of the row.
            lbl_CollectedAndBy.Text = string.Format("{0}", fg_Collect.Rows[row]["Patient"])
                                    + string.Format(" Accession: {0}", fg_Collect.Rows[row]["Accession"])
                                    + string.Format(" Entity Sample Id: {0}", fg_Collect.Rows[row]["Host Sample"]);
        }

        /// <summary>
        /// Only the filter and binding change here; the rows are not queried again, so marks
        /// already in dtSamples are kept.
        /// </summary>
        private void Cb_xClients_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_initialize) return;
            var host = (HostDto)cb_xClients.SelectedItem;
            if (host.dev_name == "All")
            {
                fgFilter = string.Empty;
            }
            else
            {
                fgFilter = "Site = '" + host.dev_name + "'";
            }
            SetFgCollect();
        }

        public bool isDirty()
        {
            return false;
        }

        #region logger 
        public string CallerName { get { return "xLabReceiveSamples"; } }

        public string LogDirectory { get { return "xLab"; } }

        LL IProvideLoggerContext.MaxLogLevel
        {
            get
            {
                LL maxLevel = LL.Max;
                // Maps the text setting to a log level; the default and any unknown text give
                // LL.Max, so "Warning" gives LL.BaseWarning while "warning" gives LL.Max.
                switch (m_params.ParamString("BatchOutput", "Max"))
                {
                    case "None": maxLevel = LL.None; break;
                    case "Error": maxLevel = LL.BaseError; break;
                    case "Warning": maxLevel = LL.BaseWarning; break;
                    case "Info": maxLevel = LL.BaseInfo; break;
                    case "Debug": maxLevel = LL.BaseDebug; break;
                    case "Debug1": maxLevel = LL.BaseDebug1; break;
                    case "Debug2": maxLevel = LL.BaseDebug2; break;
                    case "Debug3": maxLevel = LL.BaseDebug3; break;
                    case "Debug4": maxLevel = LL.BaseDebug4; break;
                    case "Max": maxLevel = LL.Max; break;
                }
                return maxLevel;
            }
        }
#endregion

        /// <summary>
        /// Enter in the entity sample ID box runs the same lookup as leaving the box; the key is
        /// then still passed on to normal processing.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Return && tb_SiteID.Focused)
            {
                tb_SiteID_Leave(tb_SiteID, EventArgs.Empty);
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Collects every visible data row with the given accession and opens them together in the
        /// dates group; with no match nothing changes.
        /// </summary>
        private void ByAccession( string accession_)
        {
            List<int> rows = new List<int>();
            for (int row = 1; row < fg_Collect.Rows.Count; row++)
            {
                if (fg_Collect.Rows[row]["Accession"].ToString() == accession_) 
                {
                    rows.Add(row);
                }
            }
            if (rows.Count > 0)
            {
                SetUpFgContCollect(rows);
            }
        }

        /// <summary>
        /// Same as ByAccession but matches the Host Sample column, and returns whether any row
        /// matched so the caller can report a miss.
        /// </summary>
        private bool BySiteId(string siteId_)
        {
            List<int> rows = new List<int>();
            for (int row = 1; row < fg_Collect.Rows.Count; row++)
            {
                if (fg_Collect.Rows[row]["Host Sample"].ToString() == siteId_)
                {
                    rows.Add(row);
                }
            }
            if (rows.Count > 0)
            {
                SetUpFgContCollect(rows);
                return true;
            }
            return false;
        }

        private void tb_SiteID_Leave(object sender, EventArgs e)
        {
            // An empty box is ignored, so tabbing through it shows no not-found label.
            if (tb_SiteID.Text == string.Empty) return;
            if(BySiteId(tb_SiteID.Text)) return;
            //not found
            lbl_HostSampleNotFound.Visible = true;
        }

        /// <summary>
        /// Rebuilds the container grid for the given fg_Collect rows and shows the dates group; the
        /// list must hold at least one row, since its first row loads the dates.
        /// </summary>
        private void SetUpFgContCollect(List<int> collectFgRows_)
        {
            // Resetting to one row drops containers from the previous selection and keeps the
            // header row filled in below.
            fg_ConCollect.Rows.Count = 1;
            fg_ConCollect.Cols.Count = 4;
            // Rowidx holds the fg_Collect row index of each container so Accept can write back to
            // the right row; it is hidden from the user.
            fg_ConCollect.Cols[0].Name = "Rowidx";
            fg_ConCollect.Cols[1].Name = "Container";
            fg_ConCollect.Cols[2].Name = "Receive";
            fg_ConCollect.Cols[3].Name = "Missing";
            fg_ConCollect.Rows[0]["Container"] = "Container";
            fg_ConCollect.Rows[0]["Receive"] = "Receive";
            fg_ConCollect.Rows[0]["Missing"] = "Missing";
            fg_ConCollect.Cols["Receive"].DataType = typeof(bool);
            fg_ConCollect.Cols["Missing"].DataType = typeof(bool);
            fg_ConCollect.Cols["Rowidx"].Visible = false;
            foreach (int row in collectFgRows_)
            {
                fg_ConCollect.Rows.Add();
                fg_ConCollect.Rows[fg_ConCollect.Rows.Count - 1]["Container"] = fg_Collect.Rows[row]["Container"].ToString();
                //Check to see if the check mark or missing is set if its not set the set check mark
                //Case Number 380
                if (!fg_Collect.Rows[row]["Receive"].OtoBool() && !fg_Collect.Rows[row]["Missing"].OtoBool())
                {
                    // A container with neither mark yet starts as received; once marked, its
                    // current marks are shown instead.
                    fg_ConCollect.Rows[fg_ConCollect.Rows.Count - 1]["Receive"] = true;
                }
                else
                {
                    fg_ConCollect.Rows[fg_ConCollect.Rows.Count - 1]["Receive"] = fg_Collect.Rows[row]["Receive"].OtoBool();
                    fg_ConCollect.Rows[fg_ConCollect.Rows.Count - 1]["Missing"] = fg_Collect.Rows[row]["Missing"].OtoBool();
                }
                fg_ConCollect.Rows[fg_ConCollect.Rows.Count - 1]["Rowidx"] = row;
            }
            fg_ConCollect.AutoSizeCols();
            // All listed containers share one set of dates, taken from the first row.
            SetGbDateAndBy(collectFgRows_[0]);
            fg_ConCollect.CellChecked += Fg_ConCollect_CellChecked;
            gb_DatesAndBy.Visible = true;
        }

        /// <summary>
        /// Keeps Receive and Missing exclusive on a container: checking one clears the other, while
        /// both may be unchecked.
        /// </summary>
        private void Fg_ConCollect_CellChecked(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            if (e.Col == fg_ConCollect.Cols.IndexOf("Receive"))
            {
                //Case 380 change to Set the missing check mark off.
                if(fg_ConCollect.Rows[e.Row]["Missing"].OtoBool()) fg_ConCollect.Rows[e.Row]["Missing"] = false; 
            }
            if (e.Col == fg_ConCollect.Cols.IndexOf("Missing"))
            {
                //Case 380 change to Set the receive false and check mark off.
                if (fg_ConCollect.Rows[e.Row]["Receive"].OtoBool()) fg_ConCollect.Rows[e.Row]["Receive"] = false;
            }
        }

        /// <summary>
        /// Checks all six fields and sets an error on each one that is empty rather than stopping
        /// at the first; a date counts as empty when it equals DateTime.MinValue.
        /// </summary>
        private bool HasErrorDateBy()
        {
            bool bError = false;
            if (mcb_Collected.SelectedIndex == -1)
            {
                err.SetError(mcb_Collected, "Please select a Collected By");
                bError = true;
            }
            if (mcb_Ordered.SelectedIndex == -1)
            {
                err.SetError(mcb_Ordered, "Please select a Ordered By");
                bError = true;
            }
            if (mcb_Received.SelectedIndex == -1)
            {
                err.SetError(mcb_Received, "Please select a Received By");
                bError = true;
            }
            if (dt_Collected.Datetime == DateTime.MinValue)
            {
                err.SetError(dt_Collected, "Please enter a Collected Date and Time");
                bError = true;
            }
            if (dt_Ordered.Datetime == DateTime.MinValue)
            {
                err.SetError(dt_Ordered, "Please enter a Ordered Date and Time");
                bError = true;
            }
            if (dt_Received.Datetime == DateTime.MinValue)
            {
                err.SetError(dt_Received, "Please enter a Received Date and Time");
                bError = true;
            }
            return bError;
        }

        /// <summary>
        /// Copies the dates group onto every listed container's fg_Collect row; any container
        /// without Receive checked is recorded as missing, even when Missing was left unchecked.
        /// </summary>
        private void btn_Accept_Click(object sender, EventArgs e)
        {
            // Errors from an earlier attempt are cleared first so only current problems show.
            gb_DatesAndBy.ClearGbErrors(err);
            if (this.HasErrorDateBy()) return;
            for (int row = 1; row < fg_ConCollect.Rows.Count; row++)
            {
                // The stored row index points into fg_Collect as it was when the group opened;
                // sorting or filtering hides the group through ClearStyles, so it is reopened
                // before indices go stale.
                int r = fg_ConCollect.Rows[row]["RowIdx"].OtoInt();
                if (fg_ConCollect.Rows[row]["Receive"].OtoBool())
                {
                    fg_Collect.Rows[r]["Receive"] = true;
                    //Case no. 359
                    fg_Collect.Rows[r]["Status"] = "Received";
                    fg_Collect.Rows[r]["Missing"] = false;
                    fg_Collect.Rows[r]["CollectedDt"] = dt_Collected.Datetime;
                    fg_Collect.Rows[r]["OrderedDt"] = dt_Ordered.Datetime;
                    fg_Collect.Rows[r]["ReceivedDt"] = dt_Received.Datetime;
                    fg_Collect.Rows[r]["ByCollected"] = mcb_Collected.SelectedValue;
                    fg_Collect.Rows[r]["byOrdered"] = mcb_Ordered.SelectedValue;
                    fg_Collect.Rows[r]["ByReceived"] = mcb_Received.SelectedValue;
                }else
                {
                    // Missing rows keep their previous dates and By values; only the marks and
                    // Status change.
                    fg_Collect.Rows[r]["Receive"] = false;
                    fg_Collect.Rows[r]["Missing"] = true;
                    fg_Collect.Rows[r]["Status"] = "Missing";
                }
            }
            tb_SiteID.Focus();
            gb_DatesAndBy.Visible = false;
        }

        /// <summary>
        /// Marks the sample's open orders in one container as collected and the sample as received
        /// now by the current user; nothing is written to the database here, Save does that for
        /// every sample left in the modified state.
        /// </summary>
        private void CollectOrder(int sid, int containerId)
        {
            //Case 362.
            SampleDto sample = m_sampleList.Find(s => s.s_id == sid);
            // A sample id not in m_sampleList is ignored.
            if (sample == null) return;
            // Only orders for this container that are still open ("O") change; orders in other
            // containers are left for their own rows.
            List<OrderDto> orders = sample.SampleOrders.FindAll(o => o.o_containerid == containerId && o.o_status == "O");
            if (orders == null)
                return;
            foreach (OrderDto order in orders)
            {
                order.o_collected = true;
                order.o_status = "C";
                order.Status = eStatus.modified;
            }
            sample.s_collected = true;
            sample.s_dtreceived = DateTime.Now;
            sample.s_byreceived = QSCommonEnv.mUID;
            sample.s_status = "C";
            sample.Status = eStatus.modified;
            // The container takes the sample's receipt, and its cups their open results as
            // collected; the save rolls these up to the cups' tests and the orders.
            SampleContainerDto container = sample.containerList.Find(c => c.cont_idx == containerId);
            container.cont_dtreceived = sample.s_dtreceived;
            container.cont_receivedby = sample.s_byreceived;
            foreach (CupDto cup in sample.cuplist.FindAll(c => c.cup_containerid == containerId))
            {
                cup.Status = eStatus.loaded;
                cup.ctlist.ForEach(ct => ct.Status = eStatus.loaded);
                foreach (CresultsDto cr in cup.crlist.FindAll(cr => cr.cr_rstatus == "O"))
                {
                    cr.cr_rstatus = cr.resultdata.r_status = "C";
                    cr.Status = cr.resultdata.Status = eStatus.loaded;
                }
            }
        }

        /// <summary>
        /// Handles a missing container: each open order in it has its test removed from the sample,
        /// the test ids are recorded, and a note is added to the sample comments.
        /// </summary>
        private void MissingOrder(int sid, string container, int containerId)
        {
            string notify = "Sample Container " + container + " was missing or broken";

            SampleDto sample = m_sampleList.Find(s => s.s_id == sid);
            if (sample == null) return;
            List<OrderDto> orders = sample.SampleOrders.FindAll(o => o.o_containerid == containerId && o.o_status == "O");
            if (orders == null)
                return;
            MissingContainers mc = new MissingContainers();
            mc.container = container;
            mc.tests = new List<int>();
            foreach (OrderDto octest in orders)
            {
                // The test id is recorded before the order is removed from the sample.
                mc.tests.Add((int)octest.o_testid);
                //this should be called for all tests in container otherwise incomplete orders are left
                SampleModel.RemoveOrderFromSample(sample, (int)octest.o_testid);
            }
            missingContainerList.Add(mc);
            // A new note is joined to existing comments with a newline, so "abc" becomes "abc"
            // followed by a line with the note.
            if (String.IsNullOrEmpty(sample.s_comments)) sample.s_comments = notify ?? "";
            else
                sample.s_comments = sample.s_comments + "\n" + notify;
            // Marks the sample so Save writes the removals and the comment.
            sample.Status = eStatus.modified;
        }

        private void AddOrInsertSplTests(List<MissingContainers> missing_)
        {
            xLabShared.TestHelper th = new xLabShared.TestHelper();
            foreach (var mc in missing_)
            {
                ContainerDto container = containerList.Find(c => c.Name == mc.container);
                if (container == null) continue;
                string tscode = "_" + container.Code;
                if (tscode.Length > 10) tscode = tscode.Substring(0, 10);
                if (!th.testExists(tscode))
                {
                    xLabShared.TestData tData = new xLabShared.TestData();
                    tData.ts_code = tscode;
                    tData.ts_name = string.Format("{0}", container);
                    tData.ts_type = 1;  //Single
                }
            }
        }

        /// <summary>
        /// Full reload from the database, which also drops any unsaved receive or missing marks.
        /// </summary>
        private void btn_Refresh_Click(object sender, EventArgs e)
        {
            FillFG_Samples();
        }

        /// <summary>
        /// Marks every row not flagged missing as received, leaving missing rows as they are.
        /// </summary>
        private void selectAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            for (int row = 1; row < fg_Collect.Rows.Count; row++)
            {
                if (!(bool)fg_Collect.Rows[row]["Missing"])
                    fg_Collect.Rows[row]["Receive"] = true;
            }
        }

        /// <summary>
        /// Clears both marks on every row, so nothing will be saved for any row.
        /// </summary>
        private void deselectAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            for (int row = 1; row < fg_Collect.Rows.Count; row++)
            {
                fg_Collect.Rows[row]["Receive"] = false;
                fg_Collect.Rows[row]["Missing"] = false;
            }
        }

        /// <summary>
        /// Turns the grid marks into sample changes, writes every modified sample, and reloads;
        /// Receive is checked first, so a row carrying both marks is handled as received.
        /// </summary>
        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            for (int row = 1; row < fg_Collect.Rows.Count; row++)
            {
                if ((bool)fg_Collect.Rows[row]["Receive"])
                {
                    CollectOrder((int)fg_Collect.Rows[row]["s_id"], (int)fg_Collect.Rows[row]["ContainerId"]);
                    continue;
                }
                if ((bool)fg_Collect.Rows[row]["Missing"])
                {
                    //Is Missing Container, need to cancel the tests in the container
                    MissingOrder((int)fg_Collect.Rows[row]["s_id"], fg_Collect.Rows[row]["Container"].ToString(), (int)fg_Collect.Rows[row]["ContainerId"]);
                }
            }
            //Update the Samples with sample status
            foreach (SampleDto sample in m_sampleList)
            {
                // Samples without changes are not written.
                if (sample.Status != eStatus.modified) continue;
                // Looked up before UpdateSample; when no order outside the archive state remains,
                // the sample gets status "V" and is written again.
                OrderDto o = sample.SampleOrders.Find(of => of.Status != eStatus.archive); //check archive savenorecollect.
                SampleModel.UpdateSample(sample, QSCommonEnv.Facility, false, false);
                //set to "V" if there are no other orders that are waiting to be collected
                if (o == null)
                {
                    sample.s_status = "V";
                    SampleModel.InsertOrUpdate(sample);
                }
            }

            // Reloading refreshes the grid from the saved data and clears all marks and
            // m_sampleList.
            FillFG_Samples();
        }

        /// <summary>
        /// Builds the report data from the rows the grid currently shows, grouped by entity, and
        /// sends it as a PDF to the selected device.
        /// </summary>
        private void PrintToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            DataTable dt_Samples = new DataTable("samples");
            dt_Samples.Columns.Add("Site", typeof(int));
            dt_Samples.Columns.Add("Patient", typeof(string));
            dt_Samples.Columns.Add("Sex", typeof(string));
            dt_Samples.Columns.Add("Accession", typeof(string));
            dt_Samples.Columns.Add("Site_ID", typeof(string));
            dt_Samples.Columns.Add("Link", typeof(int));

            DataTable dt_Site = new DataTable("Site");
            dt_Site.Columns.Add("Site", typeof(string));
            dt_Site.Columns.Add("Link", typeof(string));

            DataTable dt_Cont = new DataTable("Containers");
            dt_Cont.Columns.Add("Link", typeof(int));
            dt_Cont.Columns.Add("Container", typeof(string));
            dt_Cont.Columns.Add("Count", typeof(int));

            DataTable dt_Total = new DataTable("Totals");
            dt_Total.Columns.Add("TotalContainers", typeof(string));
            dt_Total.Columns.Add("Link", typeof(int));

            Reporting.SampleCollection ds = new Reporting.SampleCollection();

            // With "All" selected each entity in the combo becomes its own report section;
            // otherwise one section with link 1 holds every visible row.
            HostDto h = (HostDto)cb_xClients.SelectedItem;
            if (h.dev_name == "All")
            {
                // Link ties each entity's site, container, total and sample rows together in the
                // report, numbered 1, 2, 3 in combo order for entities that have rows.
                int linkage = 1;
                //Find # of containers missing or containers per site
                foreach (var item in cb_xClients.Items)
                {
                    HostDto device = (HostDto)item;
                    //find out if its there
                    int searchRow = fg_Collect.FindRow(device.dev_name, 0, fg_Collect.Cols.IndexOf("Site"), false);
                    // Entities with no row in the Site column, such as the "All" entry, add no
                    // section and use no link number.
                    if (searchRow == -1) continue;
                    //We found it
                    DataRow newSiteRow = ds.Tables["dt_Site"].NewRow();
                    newSiteRow["Site"] = device.dev_name;
                    newSiteRow["Link"] = linkage;
                    ds.Tables["dt_Site"].Rows.Add(newSiteRow);
                    int totalConPerSite = 0;
                    foreach (ContainerDto con in ContainerModel.Persistent)
                    {
                        // Limits the count to one container type within one entity; the FindRow
                        // check below again excludes rows hidden by the grid filter.
                        string filter = "Container = '" + con.Name + "' AND Site = '" + device.dev_name + "'";
                        DataRow[] rows = dtSamples.Select(filter);
                        if (rows.Length == 0) continue;

                        int count = 0;
                        foreach (DataRow r in rows)
                        {
                            //Check if sample is in grid
                            int row = fg_Collect.FindRow(r["s_id"], 0, fg_Collect.Cols.IndexOf("s_id"), false);
                            if (row <= 0) continue;
                            count++;
                            totalConPerSite++;
                        }
                        // Zero counts are skipped inside AddContainerToDS.
                        AddContainerToDS(con.Name, count, ds, linkage);
                    }

                    DataRow drS = ds.Tables["Totals"].NewRow();
                    drS["Link"] = linkage;
                    drS["TotalContainers"] = totalConPerSite.ToString();
                    ds.Tables["Totals"].Rows.Add(drS);

                    // Group numbers the entity's sample rows from 0 in grid order.
                    int group = 0;
                    for (int row = 1; row < fg_Collect.Rows.Count; row++)
                    {
                        // Only rows belonging to this entity go into its section.
                        if (((string)fg_Collect.Rows[row]["Site"] != device.dev_name)) continue;
                        DataRow r = ds.Tables["dt_Samples"].NewRow();
                        r["Site"] = device.dev_name;
                        r["Link"] = linkage;
                        r["Patient"] = fg_Collect.Rows[row]["Patient"].ToString();
                        r["Sex"] = fg_Collect.Rows[row]["Sex"].ToString();
                        r["Accession"] = fg_Collect.Rows[row]["Accession"].ToString();
                        r["Site_ID"] = fg_Collect.Rows[row]["Site ID"].ToString();
                        r["Container"] = fg_Collect.Rows[row]["Container"].ToString();
                        r["Group"] = group++;
                        ds.Tables["dt_Samples"].Rows.Add(r);
                    }

                    linkage++;
                }
            }
            else
            {
                DataRow newSiteRow = ds.Tables["dt_Site"].NewRow();
                newSiteRow["Site"] = h.dev_name;
                newSiteRow["Link"] = 1;
                ds.Tables["dt_Site"].Rows.Add(newSiteRow);

                int totalConPerSite = 0;
                foreach (ContainerDto con in ContainerModel.Persistent)
                {
                    string filter = "Container = '" + con.Name + "'";
                    DataRow[] rows = dtSamples.Select(filter);
                    if (rows.Length == 0) continue;

                    int count = 0;
                    foreach (DataRow r in rows)
                    {
                        //Check if sample is in grid
                        int row = fg_Collect.FindRow(r["s_id"], 0, fg_Collect.Cols.IndexOf("s_id"), false);
                        if (row <= 0) continue;
                        count++;
                        totalConPerSite++;
                    }
                    AddContainerToDS(con.Name, count, ds, 1);
                }

                DataRow drS = ds.Tables["Totals"].NewRow();
                drS["Link"] = 1;
                drS["TotalContainers"] = totalConPerSite.ToString();
                ds.Tables["Totals"].Rows.Add(drS);

                int group = 0;
                // No Site check is needed here, as the grid filter already limits rows to the
                // chosen entity.
                for (int row = 1; row < fg_Collect.Rows.Count; row++)
                {
                    DataRow r = ds.Tables["dt_Samples"].NewRow();
                    r["Link"] = 1;
                    r["Patient"] = fg_Collect.Rows[row]["Patient"].ToString();
                    r["Sex"] = fg_Collect.Rows[row]["Sex"].ToString();
                    r["Accession"] = fg_Collect.Rows[row]["Accession"].ToString();
                    r["Site_ID"] = fg_Collect.Rows[row]["Site ID"].ToString();
                    r["Container"] = fg_Collect.Rows[row]["Container"].ToString();
                    r["Group"] = group++;
                    ds.Tables["dt_Samples"].Rows.Add(r);
                }
            }

            xLabShared.ReportDataHelper rptHelper = new xLabShared.ReportDataHelper();
            CrystalDecisions.CrystalReports.Engine.ReportDocument doc = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
            string strPName = string.Empty;
            strPName = rptHelper.returnItemPath(xLabShared.ReportDataType.SampleCollection);
            try
            {
                // A report file that cannot be loaded ends printing without a message.
                doc.Load(strPName);
            }
            catch (CrystalDecisions.Shared.CrystalReportsException)
            {
                return;
            }
            doc.SetDataSource(ds);

            // With no output device chosen, nothing is exported or sent.
            if (outputdevice.type == kvDeviceType.none)
            {
                return;
            }
            // The report is exported to PDF in memory and the stream is handed to the output
            // helper.
            System.IO.Stream stream = doc.ExportToStream(CrystalDecisions.Shared.ExportFormatType.PortableDocFormat);
            if (stream != null)
            {
                Cursor.Current = Cursors.WaitCursor;
                xLabShared.xDeviceHelper dh = new xLabShared.xDeviceHelper();
                OutputHelper output;
                output = new OutputHelper(QSCommonEnv.xLabGUID, null);
                switch (outputdevice.type)
                {
                    case kvDeviceType.report:
                        ReportPrinterDto rpinter = ReportPrinterModel.ReadPrinterByDevId(outputdevice.devid);
                        // Printing stops if the device id has no report printer record.
                        if (rpinter == null) return;
                        output.printStream(stream, rpinter, FENRILIAMessageType.ReportLayout);
                        break;
                    case kvDeviceType.fax:
                        FaxPrinterDto fpinter = DeviceModel.ReadFaxPrinter(outputdevice.devid);
                        if (fpinter == null) return;
                        break;
                    case kvDeviceType.mess:
                        break;
                }
                Cursor.Current = Cursors.Default;

            }
        }

        /// <summary>
        /// Adds one container count row under the given link; a zero count adds nothing, so empty
        /// container types do not appear in the report.
        /// </summary>
        private void AddContainerToDS(string tube_, int count_, DataSet ds_, int link_)
        {
            if (count_ == 0) return;
            DataRow r = ds_.Tables["dt_Containers"].NewRow();
            r["Link"] = link_;
            r["Container"] = tube_;
            r["Count"] = count_;
            ds_.Tables["dt_Containers"].Rows.Add(r);
        }

        /// <summary>
        /// Closes the dates group and drops the highlight without writing the group's dates or
        /// marks; By values already written by the combo handlers stay in the row.
        /// </summary>
        private void btn_DateByCancel_Click(object sender, EventArgs e)
        {
            //release
            if (m_CollectCurrentRow != -1)
            {
                fg_Collect.Rows[m_CollectCurrentRow].Style = csNotSelected;
            }
            m_CollectCurrentRow = -1;
            tb_SiteID.Focus();
            gb_DatesAndBy.Visible = false;
        }

        /// <summary>
        /// Any edit of the ID hides the not-found message until the next failed lookup.
        /// </summary>
        private void tb_SiteID_TextChanged(object sender, EventArgs e)
        {
            lbl_HostSampleNotFound.Visible = false;
        }

        /// <summary>
        /// One missing container found during a save: its name and the test ids of the open orders
        /// removed with it.
        /// </summary>
        private class MissingContainers
        {
            public string container { get; set; }

            public List<int> tests = new List<int>();
        }
    }



    


}
