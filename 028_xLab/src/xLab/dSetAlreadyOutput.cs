/*
 * When Start is clicked, finds soutlist rows for device 9 whose so_dt still equals the literal in
 * the query and whose joined sample is reviewed up to the picked day. It then writes each sample's
 * review time into so_dt. Rows are read in one query through PatientHelper and updated one
 * statement per row, with the progress bar advancing as each finishes.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using xLabShared;

namespace xLab
{
    public class dSetAlreadyOutput : Form
    {
        private IContainer components = null;
        private DateTimePicker dtp_Reviewed;
        private Button btn_Start;
        private Button btn_Done;
        private ProgressBar progressBar1;

        public dSetAlreadyOutput()
        {
            InitializeComponent();

        }

        private void btn_Start_Click(object sender, EventArgs e)
        {
            xLabShared.PatientHelper ph= new xLabShared.PatientHelper();
            string SQL;

            // Adding a day and comparing with < takes in reviews made at any time during the
            // picked day itself.
            SQL = @"SELECT s_accno, so_sid, so_devid, so_dt,s_id,so_outtype,so_rpttype, s_dtreviewed, s_dtcollected, s_reviewedby " +
                       "FROM soutlist " +
                       "LEFT JOIN samples " +
                       "ON s_id = so_sid " +
                       "WHERE so_devid = 9 " +
                       "AND so_dt = '0001-01-01 00:00:00' " +
                       "AND s_dtreviewed < '"+dtp_Reviewed.Value.Date.AddDays(1).ToString("yyyy-MM-dd")+" 00:00:00' " +
                       "AND s_reviewed = TRUE " +
                       "AND s_id IS NOT NULL "+
                       "ORDER BY s_id";

            DataTable tt = ph.genericDtQuery(SQL);


                progressBar1.Minimum = 0;
                // Maximum equals the row count, so one increment per row fills the bar exactly;
                // with no rows the loop never runs.
                progressBar1.Maximum = tt.Rows.Count;
                progressBar1.Value = 0;
                progressBar1.Visible = true;

            
            foreach (DataRow r in tt.Rows)
            {
                // The query's < filter drops NULL review times, so this cast always has a value.
                string reviewedAt = ((DateTime)r["s_dtreviewed"]).ToString("yyyy-MM-dd HH:mm:ss");
                // The match is on all four key columns, so every soutlist row sharing them gets
                // the same timestamp.
                SQL =string.Format("Update soutlist set so_dt = '{0}' Where so_sid = {1} " +
                    "AND so_devid = {2} " +
                    "AND so_outtype={3} " +
                    "AND so_rpttype = {4}", reviewedAt, r["so_sid"], r["so_devid"], r["so_outtype"], r["so_rpttype"]);
                ph.genericNonQuery(SQL);
                progressBar1.Value++;

            }

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.dtp_Reviewed = new System.Windows.Forms.DateTimePicker();
            this.btn_Start = new System.Windows.Forms.Button();
            this.btn_Done = new System.Windows.Forms.Button();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // dtp_Reviewed
            // 
            this.dtp_Reviewed.Location = new System.Drawing.Point(24, 51);
            this.dtp_Reviewed.Name = "dtp_Reviewed";
            this.dtp_Reviewed.Size = new System.Drawing.Size(200, 20);
            this.dtp_Reviewed.TabIndex = 0;
            this.dtp_Reviewed.Value = new System.DateTime(2017, 5, 3, 7, 26, 27, 0);
            // 
            // btn_Start
            // 
            this.btn_Start.Location = new System.Drawing.Point(294, 52);
            this.btn_Start.Name = "btn_Start";
            this.btn_Start.Size = new System.Drawing.Size(75, 23);
            this.btn_Start.TabIndex = 1;
            this.btn_Start.Text = "Start";
            this.btn_Start.UseVisualStyleBackColor = true;
            this.btn_Start.Click += new System.EventHandler(this.btn_Start_Click);
            // 
            // btn_Done
            // 
            this.btn_Done.Location = new System.Drawing.Point(466, 374);
            this.btn_Done.Name = "btn_Done";
            this.btn_Done.Size = new System.Drawing.Size(75, 23);
            this.btn_Done.TabIndex = 2;
            this.btn_Done.Text = "Done";
            this.btn_Done.UseVisualStyleBackColor = true;
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(24, 243);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(549, 23);
            this.progressBar1.TabIndex = 3;
            // 
            // dSetAlreadyOutput
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(585, 409);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.btn_Done);
            this.Controls.Add(this.btn_Start);
            this.Controls.Add(this.dtp_Reviewed);
            this.Name = "dSetAlreadyOutput";
            this.Text = "dSetAlreadyOutput";
            this.ResumeLayout(false);

        }
    }
}
