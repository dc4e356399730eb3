/*
 * Shows container report data in one grid, in three views chosen by radio buttons: a date-filtered
 * list of containers to be collected, a date-filtered recollect history, and a master-detail list
 * of collected but unreceived containers with their orders. The two dated views load through model
 * classes using the picker's date, and a date change reloads whichever of those two views is
 * checked. The unreceived view runs one SQL query in GetData, splits the joined rows into a
 * Containers table and an Orders table linked on cont_idx, and ResetDataInTreeView binds them and
 * colours the test codes. InitControl sets the start date and attaches the picker's calendar
 * handlers, and nothing on the screen edits data.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using MySqlClient;
using CommonLib;
using prineTia.Framework;
using xLab.Common;
using xLab.Common.Models;
using xLab.Labels;

namespace xLab {
    /// <summary>
    /// Read-only container report screen with three views, each picked by a radio button.
    /// </summary>
    public class cToBeCollected : UserControl, IControlInit {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpF1ToolStripMenuItem;
        private System.Windows.Forms.GroupBox gb_Setup;
        private System.Windows.Forms.GroupBox gb_Grid;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_ToBeCollected;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DateTimePicker dtp_DateTime;
        private System.Windows.Forms.RadioButton rb_ReCollect;
        private System.Windows.Forms.RadioButton rb_All;
        private System.Windows.Forms.RadioButton rb_ToBeReceived;

        /// <summary>
        /// The start date defaults to 30 days before the day the control was constructed.
        /// </summary>
        DateTime m_Date = DateTime.Today.AddDays(-30);
        /// <summary>
        /// The constructor only builds the controls; the start date and the picker's DropDown and
        /// CloseUp handlers are set later by InitControl.
        /// </summary>
        public cToBeCollected() {
            InitializeComponent();

        }
        public void InitControl() {
            MenuColors.SetScreenToolStrip(menuStrip1);

            this.BackColor = System.Drawing.Color.Transparent;

            // The grid stays hidden until a view is picked, because each view handler is what
            // makes it visible.
            gb_Grid.Visible = false;

            // Handlers are detached while defaults are set, so these assignments do not trigger a
            // grid load.
            this.dtp_DateTime.ValueChanged -= new System.EventHandler(this.dtp_DateTime_ValueChanged);
            // InitializeComponent attaches no picker handlers, so these removals do nothing on a
            // first call; they keep repeated calls from stacking duplicate subscriptions.
            this.dtp_DateTime.DropDown -= new System.EventHandler(this.dtp_DateTime_DropDown);
            this.dtp_DateTime.CloseUp -= new System.EventHandler(this.dtp_DateTime_CloseUp);
            this.rb_All.CheckedChanged -= new System.EventHandler(this.rb_All_CheckedChanged);
            this.rb_ReCollect.CheckedChanged -= new System.EventHandler(this.rb_ReCollect_CheckedChanged);
            this.rb_ToBeReceived.CheckedChanged -= new System.EventHandler(this.rb_ToBeReceived_CheckedChanged);


            // Setting the value here changes the picker without any reload, since ValueChanged is
            // not attached at this point.
            dtp_DateTime.Value = m_Date;
            // All three buttons start unchecked, so no view loads until the user picks one.
            rb_All.Checked = false;
            rb_ReCollect.Checked = false;
            rb_ToBeReceived.Checked = false;

            // ValueChanged is not reattached here; it is first attached by CloseUp, so a date
            // typed into the picker before the calendar has ever been closed does not reload the
            // grid.
            this.dtp_DateTime.DropDown += new System.EventHandler(this.dtp_DateTime_DropDown);
            this.dtp_DateTime.CloseUp += new System.EventHandler(this.dtp_DateTime_CloseUp);
            this.rb_All.CheckedChanged += new System.EventHandler(this.rb_All_CheckedChanged);
            this.rb_ReCollect.CheckedChanged += new System.EventHandler(this.rb_ReCollect_CheckedChanged);
            this.rb_ToBeReceived.CheckedChanged += new System.EventHandler(this.rb_ToBeReceived_CheckedChanged);

        }
        /// <summary>
        /// The screen never edits data, so there is never anything to save.
        /// </summary>
        public bool isDirty() {

            return false;
        }

        private void dtp_DateTime_ValueChanged(object sender, EventArgs e) {
            // This sets the Text of the user control itself, not of the picker.
            this.Text = dtp_DateTime.Value.ToString();

            // Only the two dated views are reloaded; the To Be Received view is skipped because
            // GetData does not filter by date.
            if (rb_All.Checked) {
                rb_All_CheckedChanged(sender, e);
            } else if (rb_ReCollect.Checked) {
                rb_ReCollect_CheckedChanged(sender, e);
            }
        }
        /// <summary>
        /// While the calendar is open, ValueChanged is detached, so browsing dates does not fire it
        /// on every step.
        /// </summary>
        private void dtp_DateTime_DropDown(object sender, EventArgs e) {
            this.dtp_DateTime.ValueChanged -= new System.EventHandler(this.dtp_DateTime_ValueChanged);
        }
        /// <summary>
        /// ValueChanged is reattached on close and run once for the final chosen date.
        /// </summary>
        private void dtp_DateTime_CloseUp(object sender, EventArgs e) {
            this.dtp_DateTime.ValueChanged += new System.EventHandler(this.dtp_DateTime_ValueChanged);

            dtp_DateTime_ValueChanged(sender, e);
        }

        /// <summary>
        /// CheckedChanged fires both when a button is checked and when it is unchecked, and these
        /// handlers do not test Checked, so unchecking a view also reruns its load.
        /// </summary>
        private void rb_All_CheckedChanged(object sender, EventArgs e) {

            // The model call filters by the picker's date and time value, which InitControl
            // defaults to 30 days back.
            var _Data = xLab.Common.Models.ToCollectModel.ViewByDateTime(dtp_DateTime.Value).ToDataTable();
            var _DtSet = new DataSet();
            // The table name must match the member passed to SetDataBinding.
            _Data.TableName = "dt";
            _DtSet.Tables.Add(_Data);
            var dv = new DataViewManager(_DtSet);

            fg_ToBeCollected.SetDataBinding(_DtSet, "dt");
            fg_ToBeCollected.AutoSizeCols();

            // The group box caption tells the user which of the three views the grid currently
            // holds.
            gb_Grid.Text = "All to be Collected";
            gb_Grid.Visible = true;

        }
        private void rb_ReCollect_CheckedChanged(object sender, EventArgs e) {

            // Same binding steps as the All view, but the rows come from the recollect history
            // model.
            var _Data = RecollectHistoryModel.ViewByDateTime(dtp_DateTime.Value).ToDataTable();
            var _DtSet = new DataSet();
            _Data.TableName = "dt";
            _DtSet.Tables.Add(_Data);
            var dv = new DataViewManager(_DtSet);

            fg_ToBeCollected.SetDataBinding(_DtSet, "dt");
            fg_ToBeCollected.AutoSizeCols();
            gb_Grid.Text = "Recollect History";
            gb_Grid.Visible = true;
        }
        private void rb_ToBeReceived_CheckedChanged(object sender, EventArgs e) {

            // This view does not read the picker's date; every call rebuilds the master-detail
            // binding from a fresh query.
            ResetDataInTreeView();

            gb_Grid.Text = "To be received";
            gb_Grid.Visible = true;

        }

        /// <summary>
        /// Builds a Containers table and an Orders table from one query, ready to be linked by
        /// cont_idx.
        /// </summary>
        private DataSet GetData() {

            try {
                var _DTFormat = QSCommonEnv.DateTimeFormat;

                // The proxy is disposed when the block exits, including when an exception jumps to
                // the catch below.
                using (MySqlClientProxy _Proxy = new MySqlClientProxy()) {

                    // These names must match the SQL aliases exactly, including the "Recieved"
                    // spelling. Columns.Remove throws on an unknown name, and the catch below then
                    // returns an empty DataSet.
                    string[] _DTColumns = new string[] { "ts_code", "Priority", "Status", "Ordered", "OrderedBy", "Verified", "VerifiedBy", "Reported", "ReportedTo", "Recieved", "RecievedBy", "Stored", "Freezer", "RackPosition", "StoredBy", };
                    string[] _OrderColumns = new string[] { "ContainerId", "Container", "Collected", "CollectedBy", "Recieved", "RecievedBy", "Stored", "Freezer", "RackPosition", "StoredBy", "Verified", "VerifiedBy", "Reported", "ReportedTo", "Accession", "Patient", "Facility" };

                    // A date equal to the all-ones sentinel counts as unset. Rows qualify when the
                    // container is collected, not yet received, and linked to a sample with an
                    // accession number. Reported and ReportedTo come from the earliest dated
                    // ooutlist entry for the order.
                    var _SQLS = @"
SELECT
    c.cont_idx,
    c.cont_id AS 'ContainerId',
    s.s_accno AS 'Accession',
    CONCAT(p.pt_fname,' ', p.pt_lname) AS 'Patient',
    (SELECT cs_name FROM containerstatic WHERE cs_id = c.cont_contid) AS 'Container',
    (SELECT fname FROM facilities WHERE fid = p.pt_facility) AS 'Facility',
    DATE_FORMAT(c.cont_dtcollected,@DTFormat) AS 'Collected',
    (SELECT CONCAT(UFname,' ',ULname) FROM users WHERE UID = c.cont_bycollected) AS 'CollectedBy',   
    DATE_FORMAT(c.cont_dtReceived,@DTFormat)  AS 'Recieved',
    (SELECT CONCAT(UFname,' ',ULname) FROM users WHERE UID = c.cont_receivedby) AS 'RecievedBy', 
    DATE_FORMAT(c.cont_dtstored,@DTFormat)  AS 'Stored',
    c.cont_freezer AS 'Freezer',
    c.cont_rack AS 'RackPosition',
    (SELECT CONCAT(UFname,' ',ULname) FROM users WHERE UID = c.cont_bystored) AS 'StoredBy',
    ts.ts_code,
    o.o_priority AS 'Priority',
    o.o_status AS 'Status',
    DATE_FORMAT(o.o_dtordered,@DTFormat)  AS 'Ordered',
    (SELECT CONCAT(UFname,' ',ULname) FROM users WHERE UID = o.o_orderedby) AS 'OrderedBy',
    DATE_FORMAT(o.o_dtverified,@DTFormat)  AS 'Verified',
    (SELECT CONCAT(UFname,' ',ULname) FROM users WHERE UID = o.o_verifiedby) AS 'VerifiedBy',
    (SELECT oo_dt FROM ooutlist WHERE oo_oid = o.o_id AND oo_dt != '0001-01-01 00:00:00' ORDER BY  oo_dt ASC LIMIT 1) AS 'Reported',
    (
    SELECT 
      d.dev_name
    FROM ooutlist oo
    LEFT JOIN devices d ON d.dev_id = oo.oo_devid
    WHERE oo_oid = o.o_id 
    AND oo_dt != '0001-01-01 00:00:00' 
    ORDER BY oo_dt ASC 
    LIMIT 1    
    ) AS 'ReportedTo'
FROM container c
LEFT JOIN orders o ON o.o_containerid = c.cont_idx
LEFT JOIN samples s ON s.s_id = o.o_sid
LEFT JOIN visit v ON v.v_id = s.s_visit
LEFT JOIN patient p ON p.pt_mrn = v.v_ptmrn
LEFT JOIN teststatic ts ON ts.ts_id = o.o_testid
WHERE c.cont_dtReceived = '0001-01-01 00::00'
AND c.cont_dtcollected != '0001-01-01 00::00'
AND s.s_accno IS NOT NULL
";
                    // DATE_FORMAT returns text, so every date column in the result arrives as a
                    // formatted string in the user's date and time format.
                    var _DateTimeformat = QSCommonEnv.Date_Format + " " + QSCommonEnv.Time_Format;

                    _Proxy.ClearParameters();
                    // DATE_FORMAT in the query reads this parameter for every date column.
                    _Proxy.SetAndAdd("@DTFormat", _DateTimeformat, _Proxy);

                    DataTable _Orders = new DataTable();
                    // The query's result table replaces the empty table created on the line above.
                    _Orders = _Proxy.DtQuery(_SQLS);

                    // Worked example: a container with two orders comes back as two joined rows;
                    // Containers keeps one of them, while Orders keeps both, and the relation
                    // later shows both orders under that container.
                    DataTable _Containers = new DataTable();


                    // One row per container: each group keeps its first joined row, so
                    // container-level columns come from whichever order row arrived first.
                    // CopyToDataTable throws on an empty sequence, so an empty result is cloned
                    // instead, which keeps the schema and lets the column removals below still
                    // succeed.
                    _Containers = _Orders.Rows.Count == 0 ? _Orders.Clone() : _Orders.AsEnumerable()
                        .GroupBy(r => new { cont_idx = r.Field<Int32>("cont_idx") })
                        .Select(g => g.First())
                        .CopyToDataTable();

                    // Containers keeps only the container columns, and Orders keeps only the order
                    // columns. cont_idx is left in both tables because the relation joins on it.
                    foreach (var item in _DTColumns) {
                        // After these removals Containers holds cont_idx, ContainerId, Accession,
                        // Patient, Container, Facility, Collected and CollectedBy.
                        _Containers.Columns.Remove(item);
                    }
                    foreach (var item in _OrderColumns) {
                        // After these removals Orders holds cont_idx, ts_code, Priority, Status,
                        // Ordered and OrderedBy.
                        _Orders.Columns.Remove(item);
                    }

                    var _DtSet = new DataSet();
                    // ResetDataInTreeView finds both tables by these exact names, and a lookup by
                    // any other name returns null.
                    _Containers.TableName = "Containers";
                    _Orders.TableName = "Orders";
                    if (_DtSet.Tables.Count > 0) _DtSet.Tables.Clear();

                    _DtSet.Tables.Add(_Containers);
                    _DtSet.Tables.Add(_Orders);


                    return _DtSet;
                }
            } catch (Exception) {
                // On any failure the DataSet comes back with no tables.
                return new DataSet();
            }

        }

        /// <summary>
        /// Binds containers as master rows with their orders as details, then colours the test code
        /// cells.
        /// </summary>
        private void ResetDataInTreeView() {

            var _DtSet = GetData();

            // The DataSet returned after a failure has no tables, so both lookups return null and
            // the grid is cleared rather than bound.
            if (_DtSet.Tables["Containers"] == null || _DtSet.Tables["Orders"] == null) {
                fg_ToBeCollected.DataSource = null;
                return;
            }

            // The parent column must be unique. That holds because Containers has one row per
            // cont_idx, and every order's cont_idx exists there because Containers is built from
            // the same rows.
            _DtSet.Relations.Add("Containers_Orders", _DtSet.Tables["Containers"].Columns["cont_idx"], _DtSet.Tables["Orders"].Columns["cont_idx"]);

            // Binding the DataSet with DataMember set to Containers makes containers the top-level
            // rows; their orders are reached through the Containers_Orders relation.
            fg_ToBeCollected.DataSource = _DtSet;
            fg_ToBeCollected.DataMember = "Containers";

            // The provider ignores the grid and row arguments and builds a new RowDetailsEx each
            // time the grid asks for a row's details.
            fg_ToBeCollected.RowDetailProvider = delegate (C1FlexGridBase g, int r) {
                return new RowDetailsEx();
            };

            fg_ToBeCollected.AreRowDetailsFrozen = false;
            // cont_idx exists only for the relation and is hidden from staff.
            fg_ToBeCollected.Cols["cont_idx"].Visible = false;

            // Row 0 is the header row.
            for (int r = 1; r < fg_ToBeCollected.Rows.Count; r++) {
                // The colouring runs only when the bound grid has a Status column; without one, no
                // cell styles are set.
                if (fg_ToBeCollected.Cols.IndexOf("Status") >= 0) {
                    var _TSColIndex = fg_ToBeCollected.Cols.IndexOf("ts_code");

                    // Empty or missing values come through as text, so a row whose status is not
                    // "D" falls through to a style lookup by its priority text.
                    var _Status = (fg_ToBeCollected.Rows[r]["Status"]).OtoString();
                    var _Priority = (fg_ToBeCollected.Rows[r]["Priority"]).OtoString();

                    // Status "D" overrides priority colouring. Otherwise the style is looked up by
                    // the priority value itself.
                    if (_Status == "D") {
                        // Status "D" always gets the Deleted style on the ts_code cell, whatever
                        // the priority is.
                        fg_ToBeCollected.SetCellStyle(r, _TSColIndex, FlexGridHelper.GetStyle("Deleted"));
                    } else {
                        fg_ToBeCollected.SetCellStyle(r, _TSColIndex, FlexGridHelper.GetStyle(_Priority));

                    }

                }

            }

            // Widths are fitted after binding and styling so that they match the loaded data.
            fg_ToBeCollected.AutoSizeCols();
            // Editing is switched off again after the new binding, in line with isDirty always
            // returning false.
            fg_ToBeCollected.AllowEditing = false;

        }

        /// <summary>
        /// InitializeComponent never assigns components, so in practice only the base disposal
        /// runs.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the three radio buttons get their CheckedChanged handlers here, and the
        /// picker gets no handlers until InitControl runs.
        /// </summary>
        private void InitializeComponent() {
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpF1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gb_Setup = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.dtp_DateTime = new System.Windows.Forms.DateTimePicker();
            this.rb_ReCollect = new System.Windows.Forms.RadioButton();
            this.rb_All = new System.Windows.Forms.RadioButton();
            this.gb_Grid = new System.Windows.Forms.GroupBox();
            this.fg_ToBeCollected = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.label1 = new System.Windows.Forms.Label();
            this.rb_ToBeReceived = new System.Windows.Forms.RadioButton();
            this.menuStrip1.SuspendLayout();
            this.gb_Setup.SuspendLayout();
            this.gb_Grid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_ToBeCollected)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.menuStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveToolStripMenuItem,
            this.clearToolStripMenuItem,
            this.helpF1ToolStripMenuItem});
            this.menuStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(217, 24);
            this.menuStrip1.TabIndex = 49;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F10;
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(69, 20);
            this.saveToolStripMenuItem.Text = "Save(F10)";
            this.saveToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // clearToolStripMenuItem
            // 
            this.clearToolStripMenuItem.Name = "clearToolStripMenuItem";
            this.clearToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F11;
            this.clearToolStripMenuItem.Size = new System.Drawing.Size(72, 20);
            this.clearToolStripMenuItem.Text = "Clear(F11)";
            this.clearToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // helpF1ToolStripMenuItem
            // 
            this.helpF1ToolStripMenuItem.Name = "helpF1ToolStripMenuItem";
            this.helpF1ToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.helpF1ToolStripMenuItem.Size = new System.Drawing.Size(64, 20);
            this.helpF1ToolStripMenuItem.Text = "Help(F1)";
            // 
            // gb_Setup
            // 
            this.gb_Setup.Controls.Add(this.rb_ToBeReceived);
            this.gb_Setup.Controls.Add(this.label2);
            this.gb_Setup.Controls.Add(this.dtp_DateTime);
            this.gb_Setup.Controls.Add(this.rb_ReCollect);
            this.gb_Setup.Controls.Add(this.rb_All);
            this.gb_Setup.Location = new System.Drawing.Point(28, 57);
            this.gb_Setup.Name = "gb_Setup";
            this.gb_Setup.Size = new System.Drawing.Size(971, 75);
            this.gb_Setup.TabIndex = 50;
            this.gb_Setup.TabStop = false;
            this.gb_Setup.Text = "Setup";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(73, 47);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(72, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Starting Date:";
            // 
            // dtp_DateTime
            // 
            this.dtp_DateTime.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtp_DateTime.Location = new System.Drawing.Point(151, 42);
            this.dtp_DateTime.Name = "dtp_DateTime";
            this.dtp_DateTime.Size = new System.Drawing.Size(106, 20);
            this.dtp_DateTime.TabIndex = 2;
            // 
            // rb_ReCollect
            // 
            this.rb_ReCollect.AutoSize = true;
            this.rb_ReCollect.Location = new System.Drawing.Point(175, 19);
            this.rb_ReCollect.Name = "rb_ReCollect";
            this.rb_ReCollect.Size = new System.Drawing.Size(105, 17);
            this.rb_ReCollect.TabIndex = 1;
            this.rb_ReCollect.TabStop = true;
            this.rb_ReCollect.Text = "Recollect History";
            this.rb_ReCollect.UseVisualStyleBackColor = true;
            this.rb_ReCollect.CheckedChanged += new System.EventHandler(this.rb_ReCollect_CheckedChanged);
            // 
            // rb_All
            // 
            this.rb_All.AutoSize = true;
            this.rb_All.Location = new System.Drawing.Point(45, 19);
            this.rb_All.Name = "rb_All";
            this.rb_All.Size = new System.Drawing.Size(115, 17);
            this.rb_All.TabIndex = 0;
            this.rb_All.TabStop = true;
            this.rb_All.Text = "All To Be Collected";
            this.rb_All.UseVisualStyleBackColor = true;
            this.rb_All.CheckedChanged += new System.EventHandler(this.rb_All_CheckedChanged);
            // 
            // gb_Grid
            // 
            this.gb_Grid.Controls.Add(this.fg_ToBeCollected);
            this.gb_Grid.Location = new System.Drawing.Point(28, 138);
            this.gb_Grid.Name = "gb_Grid";
            this.gb_Grid.Size = new System.Drawing.Size(970, 527);
            this.gb_Grid.TabIndex = 51;
            this.gb_Grid.TabStop = false;
            this.gb_Grid.Text = "groupBox1";
            this.gb_Grid.Visible = false;
            // 
            // fg_ToBeCollected
            // 
            this.fg_ToBeCollected.AllowEditing = false;
            this.fg_ToBeCollected.AllowFiltering = true;
            this.fg_ToBeCollected.ColumnInfo = "10,1,0,0,0,-1,Columns:";
            this.fg_ToBeCollected.Location = new System.Drawing.Point(6, 19);
            this.fg_ToBeCollected.Name = "fg_ToBeCollected";
            this.fg_ToBeCollected.Size = new System.Drawing.Size(958, 490);
            this.fg_ToBeCollected.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.label1.Location = new System.Drawing.Point(25, 37);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(132, 16);
            this.label1.TabIndex = 52;
            this.label1.Text = "Container Reports";
            // 
            // rb_ToBeReceived
            // 
            this.rb_ToBeReceived.AutoSize = true;
            this.rb_ToBeReceived.Location = new System.Drawing.Point(438, 19);
            this.rb_ToBeReceived.Name = "rb_ToBeReceived";
            this.rb_ToBeReceived.Size = new System.Drawing.Size(103, 17);
            this.rb_ToBeReceived.TabIndex = 5;
            this.rb_ToBeReceived.TabStop = true;
            this.rb_ToBeReceived.Text = "To Be Received";
            this.rb_ToBeReceived.UseVisualStyleBackColor = true;
            this.rb_ToBeReceived.CheckedChanged += new System.EventHandler(this.rb_ToBeReceived_CheckedChanged);
            // 
            // cToBeCollected
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.gb_Grid);
            this.Controls.Add(this.gb_Setup);
            this.Controls.Add(this.menuStrip1);
            this.Name = "cToBeCollected";
            this.Size = new System.Drawing.Size(1024, 720);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.gb_Setup.ResumeLayout(false);
            this.gb_Setup.PerformLayout();
            this.gb_Grid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fg_ToBeCollected)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
