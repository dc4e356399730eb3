/*
 * A dialog that deletes old collected samples: the purge button selects the ids of the samples
 * collected before the picked date. For each id it reads the full sample, marks its child records
 * for deletion and hands them to their models, then does the same with the sample row. The label
 * shows how many sample saves did not return -1.
 */
using System;
using System.Data;
using System.Windows.Forms;
using MySqlClient;
using prineTia.Framework;
using xLab.Common;
using xLab.Enums;

namespace xLab
{
    /// <summary>
    /// Purges the samples collected before a date, as the output log purges its queue: the date
    /// starts some days back and Purge removes what is older. Each sample goes with its orders
    /// (and their out list), containers, results and cups (with their tests and results) through
    /// the models' own delete paths; its patient and visit stay. The dialog says how many went.
    /// </summary>
    public class dPurge : Form
    {
        private Label label3;
        private DateTimePicker dtp_Purge;
        private Button btn_purge;
        private Label lbl_Purged;
        private Button btn_Close;

        public dPurge()
        {
            InitializeComponent();
            // The purge date defaults to 10 days back, as the output log's does.
            this.dtp_Purge.Value = DateTime.Now.AddDays(-10);
        }

        private void InitializeComponent()
        {
            this.label3 = new Label();
            this.dtp_Purge = new DateTimePicker();
            this.btn_purge = new Button();
            this.lbl_Purged = new Label();
            this.btn_Close = new Button();
            this.SuspendLayout();
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 17);
            this.label3.Name = "label3";
            this.label3.Text = "Purge Samples Collected Before";
            this.dtp_Purge.Format = DateTimePickerFormat.Short;
            this.dtp_Purge.Location = new System.Drawing.Point(200, 13);
            this.dtp_Purge.Name = "dtp_Purge";
            this.dtp_Purge.Size = new System.Drawing.Size(115, 20);
            this.btn_purge.Location = new System.Drawing.Point(321, 12);
            this.btn_purge.Name = "btn_purge";
            this.btn_purge.Size = new System.Drawing.Size(110, 23);
            this.btn_purge.Text = "Purge Samples";
            this.btn_purge.Click += new EventHandler(this.btn_purge_Click);
            this.lbl_Purged.AutoSize = true;
            this.lbl_Purged.Location = new System.Drawing.Point(12, 52);
            this.lbl_Purged.Name = "lbl_Purged";
            this.btn_Close.Location = new System.Drawing.Point(356, 47);
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Text = "Close";
            this.btn_Close.Click += new EventHandler(this.btn_Close_Click);
            this.ClientSize = new System.Drawing.Size(443, 82);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.dtp_Purge);
            this.Controls.Add(this.btn_purge);
            this.Controls.Add(this.lbl_Purged);
            this.Controls.Add(this.btn_Close);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "dPurge";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Purge Samples";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void btn_purge_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            DataTable dt;
            using (var dbSQL = new MySqlClientProxy())
            {
                dbSQL.ClearParameters();
                // The date goes in as parameter @Before. It keeps the picker's time of day, so
                // with the default a sample collected 10 days and one hour ago qualifies, but one
                // collected 9 days ago does not.
                dt = dbSQL.DtQuery("Select s_id From samples Where s_collected = 1 And s_dtcollected < " + dbSQL.SetAndAdd("@Before", dtp_Purge.Value, dbSQL));
            }
            int purged = 0;
            foreach (DataRow dr in dt.Rows)
            {
                // eModelFlags.All is needed so the order, container, result and cup lists are
                // filled before they are marked.
                SampleDto sample = SampleModel.Read(dr.ToInt("s_id"), eModelFlags.All);
                sample.SampleOrders.ForEach(o => o.Status = eStatus.Delete);
                OrderModel.InsertOrUpdateAll(sample);
                sample.containerList.ForEach(c => c.Status = eStatus.Delete);
                SampleContainerModel.InsertOrUpdateAll(sample);
                sample.resultList.ForEach(r => r.Status = eStatus.Delete);
                DResultsModel.InsertOrUpdate(sample);
                foreach (CupDto cup in sample.cuplist)
                {
                    // Each cup's tests and results are saved one by one before CupModel.Delete, so
                    // children go before their cups and everything before the sample row.
                    cup.ctlist.ForEach(ct => { ct.Status = eStatus.Delete; CupModel.InsertOrUpdateCtests(ct); });
                    cup.crlist.ForEach(cr => { cr.Status = eStatus.Delete; CupModel.InsertOrUpdateCresults(cr); });
                }
                CupModel.Delete(sample.cuplist);
                sample.Status = eStatus.Delete;
                // A sample whose save returns -1 is not counted, although its children were
                // already submitted above.
                if (SampleModel.InsertOrUpdate(sample) != -1) purged++;
            }
            lbl_Purged.Text = string.Format("{0} Samples Purged", purged);
            Cursor.Current = Cursors.Default;
        }

        private void btn_Close_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
