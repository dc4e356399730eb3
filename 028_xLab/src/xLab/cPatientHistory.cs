/*
 * Shows one patient's history as a collapsible tree in a flex grid. The F3 lookup opens
 * dHistoryLookUp, keeps the chosen patient in m_Patient and runs one joined query over visits,
 * samples, containers, orders and cancellations for that MRN. The flat result is bound to the grid
 * and then folded, outermost first, into node rows by visit, accession, container and test; this
 * works only because the query sorts by the same keys in the same order. InitControl keeps the
 * grid's group box hidden until a lookup returns rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlTypes;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using C1.Win.C1FlexGrid;
using DevComponents.DotNetBar;

using CommonControls;
using CommonLib;

using prineTia.Framework;

using xLab;
using xLab.Common;
using DataRowComparer = xLab.Common.DataRowComparer;
using xLab.Enums;
using xLab.Types;
using xLab.Xml;
using MySqlClient;

using xWidgets;

namespace xLab {
    public partial class cPatientHistory : UserControl, IControlInit {
        #region Public Fields
        public PatientDto m_Patient;
        public VisitDto m_Visit;
        public SampleDto m_Sample;
        #endregion


        public cPatientHistory() {
            InitializeComponent();
        }

        #region Public Methods
        /// <summary>
        /// Hides the history box, so a freshly initialised screen shows only the menu until a
        /// lookup returns rows.
        /// </summary>
        public void InitControl() {
            this.gb_History.Visible = false;
        }

        /// <summary>
        /// Always reports no unsaved changes.
        /// </summary>
        public Boolean isDirty() {
            return false;
        }      
        #endregion

        #region Private Methods
        /// <summary>
        /// Applies the shared menu colours to the strip and hides the history box.
        /// </summary>
        private void SetUp() {
            MenuColors.SetScreenToolStrip(this.menuStrip1);
            gb_History.Visible = false;
        }

        /// <summary>
        /// Makes a value fit inside a single-quoted literal in the query: each backslash is doubled
        /// and each quote becomes two quotes, and null becomes the empty string. Example: a\b'c
        /// becomes a\\b''c.
        /// </summary>
        private static string EscapeSqlLiteral(object value) {
            string text = Convert.ToString(value) ?? string.Empty;
            return text.Replace("\\", "\\\\").Replace("'", "''");
        }
        #endregion
        #region Processing Methods

        private void ProcessSelection(dPatientSampleLookup psl_) {

        }

        #endregion
        #region Local Events
        

        private void lookupF3ToolStripMenuItem_Click(object sender, EventArgs e) {
            dHistoryLookUp history = new dHistoryLookUp();

            // ShowDialog blocks until the lookup closes; a null Patient means none was chosen, and
            // the grid keeps its earlier content.
            history.ShowDialog();

            if (history.Patient == null) {
                return;
            }

            // m_Patient is set before the query runs, so it holds the new patient even if the
            // query then fails.
            m_Patient = history.Patient;

           
            try {
                using (MySqlClientProxy proxy = new MySqlClientProxy()) {
                    // Left joins keep a patient with no visits, a visit with no samples and so on
                    // as rows with nulls. Each row is one combination of visit, sample, container,
                    // order and cancellation, so a container with three tests gives three rows.
                    // The ORDER BY keys follow the GroupBy levels below in the same nesting;
                    // GroupBy starts a node only when a key changes, so a different sort would
                    // split groups.
                    string query = $@"
SELECT
    v.v_id AS 'VisitID', 
    v.v_ward AS 'Ward', 
    v.v_room AS 'Room',
    v.v_dtadmit AS 'Admit',
    s.s_id,
    s.s_accno AS 'Accession', 
    (SELECT loc_code FROM locations WHERE loc_id = s.s_orderlocation) AS 'Location',
    s.s_visit,
    c.cont_id AS 'Container', 
    c.cont_dtordered AS 'Ordered',
    c.cont_dtcollected AS 'Collected',
    c.cont_dtReceived AS 'Received',
    c.cont_dtstored AS 'Stored',
    c.cont_rack AS 'Rack',
    c.cont_rackposition AS 'Position',
ts.ts_code AS 'Test',
h.cancel_timestamp
FROM patient p
LEFT JOIN visit v ON v.v_ptmrn = p.pt_mrn
LEFT JOIN samples s ON s.s_visit = v.v_id
LEFT JOIN container c ON c.cont_sid = s.s_id
LEFT JOIN orders o ON o.o_containerid = c.cont_idx
LEFT JOIN teststatic ts ON ts.ts_id = o.o_testid
LEFT JOIN ordercancelhistory h ON h.cancel_orderid = o.o_id
WHERE p.pt_mrn = '{EscapeSqlLiteral(m_Patient.pt_mrn)}'
ORDER BY v.v_id, s.s_accno,c.cont_id,ts.ts_code
";

                    DataTable dataTable = proxy.DtQuery(query);


                    // patient is the FROM table, so no rows means the MRN matched no patient, and
                    // the grid is left as it was.
                    if (dataTable.Rows.Count == 0) {
                        return;
                    }

                    // Each of the four tables below holds one level, linked by VisitID and s_id;
                    // the grid itself is bound to the flat query result further down.
                    DataSet dataSet = new DataSet();

                    DataTable visitsTable = new DataTable("Visits");
                    visitsTable.Columns.Add("VisitID", typeof(string));
                    visitsTable.Columns.Add("Ward", typeof(string));
                    visitsTable.Columns.Add("Room", typeof(string));
                    visitsTable.Columns.Add("Admit", typeof(string));

                    DataTable samplesTable = new DataTable("Samples");
                    samplesTable.Columns.Add("s_id", typeof(int));
                    samplesTable.Columns.Add("Accession", typeof(string));
                    samplesTable.Columns.Add("Location", typeof(string));
                    samplesTable.Columns.Add("VisitID", typeof(string));

                    DataTable containerTable = new DataTable("Containers");
                    containerTable.Columns.Add("s_id", typeof(int));
                    containerTable.Columns.Add("Container", typeof(string));
                    containerTable.Columns.Add("Ordered", typeof(string));
                    containerTable.Columns.Add("Collected", typeof(string));
                    containerTable.Columns.Add("Received", typeof(string));
                    containerTable.Columns.Add("Stored", typeof(string));
                    containerTable.Columns.Add("Rack", typeof(string));
                    containerTable.Columns.Add("Position", typeof(string));

                    DataTable orderTable = new DataTable("Orders");                    
                    orderTable.Columns.Add("s_id", typeof(int));
                    orderTable.Columns.Add("Test", typeof(string));
                    orderTable.Columns.Add("Canceled", typeof(string));
                    

                    DataTable[] dataTables = new DataTable[] {
                        visitsTable,
                        samplesTable,
                        containerTable,
                        orderTable,
                    };



                    DataTable visitSetTable = new DataTable();
                    DataTable accessionSetTable = new DataTable();
                    DataTable containerSetTable = new DataTable();
                    DataTable orderSetTable = new DataTable();

                    // CopyToDataTable throws on an empty sequence, hence each Any check; a level
                    // with no rows keeps its empty table and its loop below adds nothing. Which
                    // rows count as equal is decided by DataRowComparer on the named column.
                    var distinctVisits = dataTable.AsEnumerable().Distinct(new DataRowComparer("VisitID"));
                    if (!distinctVisits.Any()) {
                        return;
                    }
                    visitSetTable = distinctVisits.CopyToDataTable();

                    var distinctAccessions = dataTable.AsEnumerable().Distinct(new DataRowComparer("Accession"));
                    if (distinctAccessions.Any()) {
                        accessionSetTable = distinctAccessions.CopyToDataTable();
                    }

                    var distinctContainers = dataTable.AsEnumerable().Distinct(new DataRowComparer("Container"));
                    if (distinctContainers.Any()) {
                        containerSetTable = distinctContainers.CopyToDataTable();
                    }

                    // Test codes are made distinct over the whole result, not per sample, so a
                    // code ordered on several samples keeps one row, with the s_id of the first
                    // one met.
                    var distinctOrders = dataTable.AsEnumerable().Distinct(new DataRowComparer("Test"));
                    if (distinctOrders.Any()) {
                        orderSetTable = distinctOrders.CopyToDataTable();
                    }

                    foreach (DataRow dataRow in visitSetTable.Rows) {
                        DataRow newRow = visitsTable.NewRow();
                        // DataRow lookup by column name falls back to a case-insensitive match, so
                        // "VisitId" finds the VisitID column here and in the samples loop.
                        newRow["VisitID"] = dataRow.ToDbString("VisitId");
                        newRow["Ward"] = dataRow.ToDbString("Ward");
                        newRow["Room"] = dataRow.ToDbString("Room");
                        // Dates are stored as text in the format given by
                        // QSCommonEnv.DateTimeFormat.
                        newRow["Admit"] = dataRow.ToDbDateTime("Admit").ToDateTime(QSCommonEnv.DateTimeFormat);
                        visitsTable.Rows.Add(newRow);
                    }

                    foreach (DataRow dataRow in accessionSetTable.Rows) {
                        DataRow newRow = samplesTable.NewRow();
                        newRow["VisitId"] = dataRow.ToDbString("VisitId");
                        newRow["Accession"] = dataRow.ToDbString("Accession");                        
                        newRow["Location"] = dataRow.ToDbString("Location");
                        newRow["s_id"] = dataRow.ToInt("s_id");
                        samplesTable.Rows.Add(newRow);
                    }

                    foreach (DataRow dataRow in containerSetTable.Rows) {
                        DataRow newRow = containerTable.NewRow();
                        newRow["s_id"] = dataRow.ToInt("s_id");
                        newRow["Container"] = dataRow.ToDbString("Container");
                        newRow["Ordered"] = dataRow.ToDbDateTime("Ordered").ToDateTime(QSCommonEnv.DateTimeFormat);
                        newRow["Collected"] = dataRow.ToDbDateTime("Collected").ToDateTime(QSCommonEnv.DateTimeFormat);
                        newRow["Received"] = dataRow.ToDbDateTime("Received").ToDateTime(QSCommonEnv.DateTimeFormat);
                        newRow["Stored"] = dataRow.ToDbDateTime("Stored").ToDateTime(QSCommonEnv.DateTimeFormat);
                        newRow["Rack"] = dataRow.ToDbString("Rack");
                        newRow["Position"] = dataRow.ToDbString("Position");
                        containerTable.Rows.Add(newRow);
                    }

                    foreach (DataRow dataRow in orderSetTable.Rows) {
                        DataRow newRow = orderTable.NewRow();
                        newRow["s_id"] = dataRow.ToInt("s_id");
                        newRow["Test"] = dataRow.ToDbString("Test");
                        // cancel_timestamp comes from the left join with ordercancelhistory, so it
                        // is null for an order with no cancellation row.
                        newRow["Canceled"] = dataRow.ToDbDateTime("cancel_timestamp").ToDateTime(QSCommonEnv.DateTimeFormat);
                        orderTable.Rows.Add(newRow);

                    }
                    


                    dataSet.Tables.AddRange(dataTables);


                    // The grid shows the flat query rows; each GroupBy call below inserts node
                    // rows among them for one level.
                    this.fg_History.DataSource = dataTable;

                    // The tree column and style are set before any node rows are inserted.
                    CreateTree(fg_History);

                    // Levels are added outermost first. Each call groups only data rows; a node
                    // that an earlier call inserted starts a new group under it.
                    GroupBy(fg_History, "VisitID", 0);
                    GroupBy(fg_History, "Accession", 1);
                    GroupBy(fg_History, "Container", 2);
                    GroupBy(fg_History, "Test", 3);

                    this.gb_History.Visible = true;





                }

             
            }
            catch (System.Exception ex) {
                // Any failure in the query or in building the grid ends here; levels grouped
                // before the failure stay in the grid, and the history box keeps its earlier
                // visibility.
                MessageBox.Show(ex.Message);
            }





        }
        #endregion

        /// <summary>
        /// Sets up the tree and groups the grid's current rows at four levels, outermost first,
        /// like the lookup does.
        /// </summary>
        private void Bound_Node_Load(object sender, EventArgs e) {
            CreateTree(fg_History);
            GroupBy(fg_History, "Visit", 0);
            GroupBy(fg_History, "Accession", 1);
            GroupBy(fg_History, "Container", 2);
            GroupBy(fg_History, "Test", 3);

        }

        /// <summary>
        /// Puts the outline in column 0 with expand symbols, connecting lines and leaf marks, then
        /// calls Tree.Show with level 0.
        /// </summary>
        public void CreateTree(C1FlexGrid grid) {
            grid.Tree.Column = 0;
            grid.Tree.Style = TreeStyleFlags.Symbols | TreeStyleFlags.Lines | TreeStyleFlags.Leaf;
            grid.Tree.Show(0);
        }


        /// <summary>
        /// Folds each run of consecutive data rows with equal values in columnName under a new node
        /// at the given level, writing the value into the node's first non-fixed column.
        /// </summary>
        private void GroupBy(C1FlexGrid grid, String columnName, int level) {

            // Four styles, Group0 to Group3, are defined on every call; each node takes the one
            // for its level, and a level above 3 gets no style.
            CellStyle style = grid.Styles.Add("Group0");
            style.BackColor = Color.Gray;
            style.ForeColor = Color.White;
            style.Font = new Font(grid.Font, FontStyle.Bold);


            CellStyle style1 = grid.Styles.Add("Group1");
            style1.BackColor = Color.LightGray;
            style1.ForeColor = Color.Black;

            CellStyle style2 = grid.Styles.Add("Group2");
            style2.BackColor = Color.LightSalmon;
            style2.ForeColor = Color.Black;

            CellStyle style3 = grid.Styles.Add("Group3");
            style3.BackColor = Color.LightSteelBlue;
            style3.ForeColor = Color.Black;

            object lastValue = null;
            // Inserting a node at r pushes the data row down to r+1, which the next pass sees; its
            // value now equals lastValue, so no second node is added. An outer level's node, which
            // an earlier call inserted, starts a new group. Rows.Count is read on every pass, so
            // inserted rows are covered. Example: data rows A, A, B become node A, A, A, node B, B,
            // five rows.
            for (int r = grid.Rows.Fixed; r < grid.Rows.Count; r++) {

                if (!grid.Rows[r].IsNode) {
                    object value = grid[r, columnName];
                    // object.Equals compares boxed values by content, so two rows holding the same
                    // number or string count as equal though they are separate objects.
                    if (!object.Equals(value, lastValue)) {
                        grid.Rows.InsertNode(r, level);
                        if(level==0)grid.Rows[r].Style = style;
                        else if(level==1) grid.Rows[r].Style = style1;
                        else if(level==2)grid.Rows[r].Style = style2;
                        else if(level==3)grid.Rows[r].Style = style3;
                        // value was read before the insert, so the node shows the key of the data
                        // row now just below it.
                        grid[r, grid.Cols.Fixed] = value;
                        lastValue = value;
                    }
                }
                else lastValue = null;
            }
            
            // Column widths are fitted after each level, once that level's node text is in place.
            grid.AutoSizeCols();
        }
    }
}
