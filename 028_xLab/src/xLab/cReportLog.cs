/*
 * A Windows Forms control that lists reports sent to host output devices within a range of whole
 * days and lets the user mark entries to resend. InitControl builds the device filter list and the
 * in-memory Output table, then calls setupFGOut, which fills that table through initializeDT and
 * binds the grid through a DataViewManager filtered by the chosen device. initializeDT first adds
 * Final rows from the sample output list, then Interim rows from the order output list for
 * sample/device pairs that are not already listed. Checking ReSend boxes enables the resend
 * button, and resending overwrites the stored send time of the selected entries and then reloads
 * the grid.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using xLabShared;
using prineTia.Framework;
namespace xLab
{
    /// <summary>
    /// InitControl must run before Refresh or Resend, because it creates dtOutput and dsOutput,
    /// which initializeDT fills.
    /// </summary>
    public class cReportLog : System.Windows.Forms.UserControl , CommonLib.IControlInit
    {
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem helpF1ToolStripMenuItem1;
        private DateTimePicker dtp_FromDateTime;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_ReportLog;
        /// <summary>
        /// Host-direction devices other than input devices and print servers; their names follow
        /// "&lt;All&gt;" in cb_Device, so combo index 1 is OutputList[0].
        /// </summary>
        private List<xDevice> OutputList;
        /// <summary>
        /// One row per listed report; s_id and devid are the keys used by the duplicate check and
        /// by resend.
        /// </summary>
        private DataTable dtOutput;
        private DataSet dsOutput;
        private ComboBox cb_Device;
        private Button btn_Refresh;
        private DataViewManager dvm;
        private DateTimePicker dtp_ToDateTime;
        private Label label1;
        private Label label2;
        private Label label3;
        private Button btn_Resend;
        /// <summary>
        /// True while setupFGOut reloads and rebinds the grid, so CellChecked events raised then
        /// leave checkCount alone.
        /// </summary>
        private bool initialize = true;
        /// <summary>
        /// Net count of ReSend boxes the user has checked since the last bind; it is reset to zero
        /// on each bind.
        /// </summary>
        private int checkCount;
        private System.ComponentModel.IContainer components;

        public cReportLog()
        {
            InitializeComponent();
        }

        public void InitControl()
        {
            MenuColors.SetScreenToolStrip(menuStrip1);
            this.BackColor = System.Drawing.Color.Transparent;
            xDeviceHelper xld = new xDeviceHelper();
            List<xDevice> res = xld.readAllDevices();
            // A device is kept only when dev_dir is Host and dev_type is neither InputDevice nor
            // PrintServer.
            OutputList = res.FindAll(delegate(xDevice xd)
            {
                if (xd.dev_dir != DeviceDirection.Host)
                {
                    return false;
                }
                switch (xd.dev_type)
                {
                    case kvDeviceType.InputDevice:
                    case kvDeviceType.PrintServer:
                        return false;
                }
                return true;
            });
            cb_Device.Items.Clear();
            // Index 0 means no device filter in setupFGOut.
            cb_Device.Items.Add("<All>");
            foreach (xLabShared.xDevice xd in OutputList)
            {
             cb_Device.Items.Add(xd.dev_name.Get());
            }
            cb_Device.SelectedIndex = 0;
            // The grid is bound to this table. ReSend is boolean, so the grid shows it as a
            // checkbox whose CellChecked event drives checkCount.
            dtOutput = new DataTable("Output");
            dtOutput.Columns.Add("s_id", typeof(int));
            dtOutput.Columns.Add("ReSend", typeof(bool));
            dtOutput.Columns.Add("Accession",typeof(string));
            dtOutput.Columns.Add("Patient", typeof(string));
            dtOutput.Columns.Add("MRN", typeof(string));
            dtOutput.Columns.Add("Device", typeof(string));
            dtOutput.Columns.Add("Type", typeof(string));
            dtOutput.Columns.Add("DateTime",typeof(string));
            dtOutput.Columns.Add("Orders", typeof(string));
            dtOutput.Columns.Add("devid", typeof(int));
            dsOutput = new DataSet();
            // Both pickers start at today; the queries later widen them to 00:00:01 through
            // 23:59:59 of their days.
            dtp_FromDateTime.Value = DateTime.Now;
            dtp_ToDateTime.Value = DateTime.Now;
            btn_Resend.Enabled = false;
            setupFGOut();
        }

        /// <summary>
        /// Always false: the control holds no pending edits, because resend writes to the database
        /// on click.
        /// </summary>
        public bool isDirty()
        {
            return false;
        }

        /// <summary>
        /// Uses the same joins and WHERE clause as the Final query in initializeDT, so the result
        /// equals the number of Final rows loaded before the device filter is applied.
        /// </summary>
        private int getFinalCount()
        {
            xLabShared.PatientHelper ph = new PatientHelper();
            
            TimeSpan ts = new TimeSpan(0, 0, 1);
            // Writes back into the pickers. A From value of 14:30 becomes 00:00:01 of that day,
            // and a To value becomes 23:59:59 of its day.
            dtp_FromDateTime.Value = dtp_FromDateTime.Value.Date + ts;
            ts = new TimeSpan(23, 59, 59);
            dtp_ToDateTime.Value = dtp_ToDateTime.Value.Date + ts;
            string query = "SELECT Count(*) FROM samples "
            + "LEFT JOIN soutlist "
            + "ON so_sid = s_id "
            + "LEFT JOIN devices "
            + "ON dev_id = so_devid "
            + "LEFT JOIN visit "
            + "ON v_id = s_visit "
            + "LEFT JOIN patient "
            + "ON pt_mrn = v_ptmrn ";
           // Dates are passed as yyyy-MM-dd HH:mm:ss literals. The dev_name IS NOT NULL test drops
           // samples whose LEFT JOIN found no output entry or device.
           query = string.Format("{0} WHERE dev_name IS NOT NULL AND so_dt <= '{1}' And so_dt >= '{2}' ",
                    query,dtp_ToDateTime.Value.ToString("yyyy-MM-dd HH:mm:ss"),dtp_FromDateTime.Value.ToString("yyyy-MM-dd HH:mm:ss"));
            return ph.genericCountQuery(query);
        }

        /// <summary>
        /// Counts interim order output entries between the current picker values without snapping
        /// them, grouping rows that share one oo_dt.
        /// </summary>
        private int getInterimCount()
        {
            PatientHelper ph = new PatientHelper();
            
            string query = "SELECT Count(*) FROM ooutlist "
            + " LEFT JOIN orders "
            + "ON o_id = oo_oid "
            + " LEFT JOIN devices "
            + "ON dev_id = oo_devid"  
            + " LEFT JOIN samples "
            + "ON s_id = o_sid"
            + " LEFT JOIN visit "
            + "ON v_id = s_visit"
            + " LEFT JOIN patient "
            + "ON pt_mrn = v_ptmrn";
             query = string.Format("{0} WHERE dev_name IS NOT NULL AND oo_dt <= '{1}' And oo_dt >= '{2}' ",
                    query,dtp_ToDateTime.Value.ToString("yyyy-MM-dd HH:mm:ss"),dtp_FromDateTime.Value.ToString("yyyy-MM-dd HH:mm:ss"));
             query = string.Format("{0} Group By oo_dt Order BY oo_dt", query);
            return ph.genericCountQuery(query);
        }

        /// <summary>
        /// Clears dtOutput and refills it from two queries, Final entries first and Interim entries
        /// second, then puts it back into dsOutput under the name Output.
        /// </summary>
        private void initializeDT()
        {
            PatientHelper ph = new PatientHelper();
            DateTimeHandler dtHandle = new DateTimeHandler();
            DataTable dtTemp = new DataTable();
            TimeSpan ts = new TimeSpan(0, 0, 1);
            dtp_FromDateTime.Value = dtp_FromDateTime.Value.Date + ts;
            ts = new TimeSpan(23, 59, 59);
            dtp_ToDateTime.Value = dtp_ToDateTime.Value.Date + ts;


            string query = "SELECT s_id, CONCAT(pt_fname, ' ',pt_lname,' ', pt_mi) As 'Patient', pt_mrn As 'MRN', pt_DOB,s_accno As 'Accession' "
            + ",dev_name As 'Device',so_dt As 'DateTime', so_devid FROM samples "
            + "LEFT JOIN soutlist "
            + "ON so_sid = s_id "
            + "LEFT JOIN devices "
            + "ON dev_id = so_devid "
            + "LEFT JOIN visit "
            + "ON v_id = s_visit "
            + "LEFT JOIN patient "
            + "ON pt_mrn = v_ptmrn ";
            query = string.Format("{0} WHERE dev_name IS NOT NULL AND so_dt <= '{1}' And so_dt >= '{2}' ",
                    query,dtp_ToDateTime.Value.ToString("yyyy-MM-dd HH:mm:ss"),dtp_FromDateTime.Value.ToString("yyyy-MM-dd HH:mm:ss"));
            query = string.Format("{0} Order BY so_dt", query);
            // Each sample output row becomes one Final row. A second query per sample collects
            // that sample's orders into a text column.
            dtTemp = ph.genericDtQuery(query);
            dtOutput.Clear();
            foreach (DataRow dr in dtTemp.Rows)
            {
                DataRow row = dtOutput.NewRow();
                row["s_id"] = dr["s_id"];
                row["ReSend"] = false;
                row["Accession"] = dr["Accession"].ToString();
                row["Patient"] = dr["Patient"].ToString();
                row["MRN"] = dr["MRN"].ToString();
                row["Device"] = dr["Device"].ToString();
                // Stored as text. btn_Resend_Click parses this text back with Convert.ToDateTime,
                // so the returnDBDateTime format must survive that round trip.
                row["DateTime"] = dtHandle.returnDBDateTime((DateTime)dr["DateTime"]);
                row["Type"] = "Final";
                row["devid"] = dr["so_devid"];
                DataTable orders = new DataTable();
                query = string.Format("SELECT ts_code, o_status FROM orders "
                    + "LEFT JOIN teststatic "
                    + "ON ts_id = o_testid "
                    + "WHERE o_sid = {0} ", Convert.ToInt32(dr["s_id"]));
                orders = ph.genericDtQuery(query);
                string strorders = string.Empty;
                foreach (DataRow dro in orders.Rows)
                {
                    // Each order adds a leading space, so orders A with status F and B with status
                    // P give " A(F) B(P)".
                    strorders = string.Format("{0} {1}({2})", strorders,dro["ts_code"].ToString(), dro["o_status"].ToString());
                }
                row["Orders"] = strorders;
                dtOutput.Rows.Add(row);
            }

            //get interims
            query = "SELECT s_id, CONCAT(pt_fname, ' ',pt_lname,' ', pt_mi) AS 'Patient', pt_mrn AS 'MRN', pt_DOB,s_accno AS 'Accession' "
            + ",dev_name AS 'Device',oo_dt AS 'DateTime', oo_devid FROM ooutlist "
            + " LEFT JOIN orders "
            + "ON o_id = oo_oid "
            + " LEFT JOIN devices "
            + "ON dev_id = oo_devid"  
            + " LEFT JOIN samples "
            + "ON s_id = o_sid"
            + " LEFT JOIN visit "
            + "ON v_id = s_visit"
            + " LEFT JOIN patient "
            + "ON pt_mrn = v_ptmrn";
             query = string.Format("{0} WHERE dev_name IS NOT NULL AND oo_dt <= '{1}' And oo_dt >= '{2}' ",
                    query,dtp_ToDateTime.Value.ToString("yyyy-MM-dd HH:mm:ss"),dtp_FromDateTime.Value.ToString("yyyy-MM-dd HH:mm:ss"));
             // Grouping by oo_dt, sample and device gives one row per output batch, so orders sent
             // together appear as one interim entry.
             query = string.Format("{0} Group By oo_dt, s_id, oo_devid Order BY oo_dt", query);
            dtTemp = ph.genericDtQuery(query);
            foreach (DataRow dr in dtTemp.Rows)
            {
                // Skips any pair whose sample and device already have a row, whether Final or an
                // earlier Interim. Because rows are ordered by oo_dt, a sample sent to device 3 at
                // 09:00 and 11:00 with no Final shows only the 09:00 batch.
                DataRow[] check = dtOutput.Select(String.Format("s_id = {0} and devid={1}", dr["s_id"],dr["oo_devid"]));
                if (check.Length == 0)
                {
                    DataRow row = dtOutput.NewRow();
                    row["s_id"] = dr["s_id"];
                    row["ReSend"] = false;
                    row["Accession"] = dr["Accession"].ToString();
                    row["Patient"] = dr["Patient"].ToString();
                    row["MRN"] = dr["MRN"].ToString();
                    row["Device"] = dr["Device"].ToString();
                    row["Type"] = "Interim";
                    row["DateTime"] = dtHandle.returnDBDateTime((DateTime)dr["DateTime"]);
                    row["devid"] = dr["oo_devid"];
                    DataTable orders = new DataTable();
                    // The orders in this batch are matched by the same send time and sample.
                    query = string.Format("SELECT ts_code, o_status FROM ooutlist "
                    + "LEFT JOIN orders "
                    + "ON o_id = oo_oid "
                    +"LEFT JOIN teststatic "
                    + "ON ts_id = o_testid "
                    + " Where oo_dt = '{0}' and o_sid = {1}",dtHandle.returnDBDateTime((DateTime)dr["DateTime"]), dr["s_id"]);
                    orders = ph.genericDtQuery(query);
                    string strorders = string.Empty;
                    foreach (DataRow dro in orders.Rows)
                    {
                        strorders = string.Format("{0} {1}({2})", strorders,dro["ts_code"].ToString(), dro["o_status"].ToString());
                    }
                    row["Orders"] = strorders;
                    dtOutput.Rows.Add(row);
                }
            }

            // The table is removed before it is added again, because adding a table that already
            // belongs to the DataSet throws. On the first call the DataSet is still empty.
            if (dsOutput.Tables.Count != 0)
            {
                dsOutput.Tables.Remove("Output");
            }
            dsOutput.Tables.Add(dtOutput);
            
        }

        private void setupFGOut()
        {
            // The order matters: set the flag, reload, reset the counter, bind, then clear the
            // flag. Any boxes checked before the reload are lost with the old rows.
            initialize = true;
            initializeDT();
            checkCount = 0;
            dvm = new DataViewManager(dsOutput);
            // A selected device filters by name, with quotes doubled for the filter syntax, so a
            // device named A'B gives Device = 'A''B'. A blank filter shows every row.
            dvm.DataViewSettings["Output"].RowFilter = cb_Device.SelectedIndex > 0 ? string.Format("Device = '{0}'", cb_Device.SelectedItem.ToString().Replace("'", "''")) : " ";
            fg_ReportLog.AutoResize = true;
            fg_ReportLog.SetDataBinding(dvm, "Output");
            fg_ReportLog.Cols["s_id"].Visible = false;
            this.fg_ReportLog.CellChecked += new C1.Win.C1FlexGrid.RowColEventHandler(this.fg_ReportLog_CellChecked);
            initialize = false;
        }

        /// <summary>
        /// Counts up on a check and down on an uncheck. The resend button stays enabled while the
        /// count is above zero.
        /// </summary>
        private void fg_ReportLog_CellChecked(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            if (initialize) { return; }
            if ((bool)fg_ReportLog.Rows[e.Row][e.Col])
            {
                checkCount++;
            }
            else
            {
                checkCount--;
            }

            if (checkCount > 0)
            {
                btn_Resend.Enabled = true;
            }
            else
            {
                btn_Resend.Enabled = false;
            }

        }
        
        /// <summary>
        /// Only Final entries are counted for the warning. Answering No keeps the old grid
        /// contents, but getFinalCount has already snapped the pickers.
        /// </summary>
        private void btn_Refresh_Click(object sender, EventArgs e)
        {
            
            int final = getFinalCount();
            if (final > 500)
            {
                 DialogResult dialogResult = MessageBox.Show("The date range chosen will return more than " + final.ToString() + " reports.  This may take some time to display, proceed?", "Warning", MessageBoxButtons.YesNo);
                    if (dialogResult == DialogResult.No)
                    {
                        return;
                    }
            }
            setupFGOut();
            
        }

        private void btn_Resend_Click(object sender, EventArgs e)
        {
            PatientHelper ph = new PatientHelper();
            DateTimeHandler dtHandle = new DateTimeHandler();
            // Row 0 is the grid's fixed header row. The rows walked are those of the filtered
            // view, so only visible entries can be resent.
            for (int i = 1; i < fg_ReportLog.Rows.Count; i++)
            {
                if ((bool)fg_ReportLog.Rows[i]["ReSend"])
                {
                    // A Final entry is identified by sample and device, so one update covers that
                    // soutlist row.
                    if (fg_ReportLog.Rows[i]["Type"].ToString() == "Final")
                    {
                        string query = String.Format("Update soutlist Set so_dt = '{0}' Where so_sid = {1} And so_devid = {2}",
                        dtHandle.returnDBDateTime(DateTime.MinValue),Convert.ToInt32(fg_ReportLog.Rows[i]["s_id"]),Convert.ToInt32(fg_ReportLog.Rows[i]["devid"]));
                        ph.genericNonQuery(query);
                    }
                    else
                    {
                        // The displayed text is parsed back so the lookup matches oo_dt exactly.
                        // Every ooutlist row for that time, sample and device is then updated,
                        // which covers each order in the batch.
                        DateTime date = Convert.ToDateTime(fg_ReportLog.Rows[i]["DateTime"].ToString());
                        string query = string.Format("SELECT oo_oid, oo_devid, oo_dt, oo_outtype,oo_rpttype FROM ooutlist "
                                + "LEFT JOIN orders "
                                + "ON o_id = oo_oid "
                                +" Where oo_dt = '{0}' and o_sid = {1} And oo_devid={2}",
                                dtHandle.returnDBDateTime(date), fg_ReportLog.Rows[i]["s_id"],Convert.ToInt32(fg_ReportLog.Rows[i]["devid"]));
                        DataTable dtTemp = ph.genericDtQuery(query);
                        foreach (DataRow dr in dtTemp.Rows)
                        {
                            query = String.Format("Update ooutlist set oo_dt='{0}' Where oo_oid={1} And oo_devid={2}",
                            dtHandle.returnDBDateTime(DateTime.MinValue), dr["oo_oid"], dr["oo_devid"]);
                            ph.genericNonQuery(query);
                        }
                    }
                }
            }
            // Reloads from the database, which also clears every ReSend checkbox and resets
            // checkCount.
            setupFGOut();
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the child controls. Only the Refresh and Resend click handlers are
        /// attached here; CellChecked is attached in setupFGOut.
        /// </summary>
        private void InitializeComponent()
        {
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.helpF1ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.dtp_FromDateTime = new System.Windows.Forms.DateTimePicker();
            this.fg_ReportLog = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.cb_Device = new System.Windows.Forms.ComboBox();
            this.btn_Refresh = new System.Windows.Forms.Button();
            this.dtp_ToDateTime = new System.Windows.Forms.DateTimePicker();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.btn_Resend = new System.Windows.Forms.Button();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_ReportLog)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.menuStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.menuStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpF1ToolStripMenuItem1});
            this.menuStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(79, 24);
            this.menuStrip1.TabIndex = 9;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // helpF1ToolStripMenuItem1
            // 
            this.helpF1ToolStripMenuItem1.Name = "helpF1ToolStripMenuItem1";
            this.helpF1ToolStripMenuItem1.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.helpF1ToolStripMenuItem1.Size = new System.Drawing.Size(67, 20);
            this.helpF1ToolStripMenuItem1.Text = "Help (F1)";
            // 
            // dtp_FromDateTime
            // 
            this.dtp_FromDateTime.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtp_FromDateTime.Location = new System.Drawing.Point(168, 61);
            this.dtp_FromDateTime.Name = "dtp_FromDateTime";
            this.dtp_FromDateTime.Size = new System.Drawing.Size(115, 20);
            this.dtp_FromDateTime.TabIndex = 13;
            // 
            // fg_ReportLog
            // 
            this.fg_ReportLog.ColumnInfo = "10,1,0,0,0,95,Columns:";
            this.fg_ReportLog.Location = new System.Drawing.Point(53, 130);
            this.fg_ReportLog.Name = "fg_ReportLog";
            this.fg_ReportLog.Rows.DefaultSize = 19;
            this.fg_ReportLog.Size = new System.Drawing.Size(854, 552);
            this.fg_ReportLog.TabIndex = 14;
            // 
            // cb_Device
            // 
            this.cb_Device.FormattingEnabled = true;
            this.cb_Device.Location = new System.Drawing.Point(334, 78);
            this.cb_Device.Name = "cb_Device";
            this.cb_Device.Size = new System.Drawing.Size(121, 21);
            this.cb_Device.TabIndex = 15;
            // 
            // btn_Refresh
            // 
            this.btn_Refresh.Location = new System.Drawing.Point(491, 76);
            this.btn_Refresh.Name = "btn_Refresh";
            this.btn_Refresh.Size = new System.Drawing.Size(75, 23);
            this.btn_Refresh.TabIndex = 16;
            this.btn_Refresh.Text = "Refresh List";
            this.btn_Refresh.UseVisualStyleBackColor = true;
            this.btn_Refresh.Click += new System.EventHandler(this.btn_Refresh_Click);
            // 
            // dtp_ToDateTime
            // 
            this.dtp_ToDateTime.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtp_ToDateTime.Location = new System.Drawing.Point(168, 98);
            this.dtp_ToDateTime.Name = "dtp_ToDateTime";
            this.dtp_ToDateTime.Size = new System.Drawing.Size(115, 20);
            this.dtp_ToDateTime.TabIndex = 17;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(51, 67);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(111, 13);
            this.label1.TabIndex = 18;
            this.label1.Text = "Reports sent between";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(136, 104);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(26, 13);
            this.label2.TabIndex = 19;
            this.label2.Text = "And";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(306, 81);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(22, 13);
            this.label3.TabIndex = 20;
            this.label3.Text = "For";
            // 
            // btn_Resend
            // 
            this.btn_Resend.Location = new System.Drawing.Point(789, 67);
            this.btn_Resend.Name = "btn_Resend";
            this.btn_Resend.Size = new System.Drawing.Size(118, 23);
            this.btn_Resend.TabIndex = 21;
            this.btn_Resend.Text = "Resend selected";
            this.btn_Resend.UseVisualStyleBackColor = true;
            this.btn_Resend.Click += new System.EventHandler(this.btn_Resend_Click);
            // 
            // cReportLog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btn_Resend);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dtp_ToDateTime);
            this.Controls.Add(this.btn_Refresh);
            this.Controls.Add(this.cb_Device);
            this.Controls.Add(this.fg_ReportLog);
            this.Controls.Add(this.dtp_FromDateTime);
            this.Controls.Add(this.menuStrip1);
            this.Name = "cReportLog";
            this.Size = new System.Drawing.Size(1024, 710);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_ReportLog)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
