/*
 * Reapplies reference flags to every sample collected between two picked days. The query picks the
 * sample ids, each sample and its patient are read in full, and ReFlagSample reports per sample
 * whether it was reflagged; the label then shows how many were, out of how many found.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using MySqlClient;
using prineTia.Framework;
using xLab.Common;

namespace xLab
{
    /// <summary>
    /// Reflag Reference Ranges: the results of the samples collected in a date range get their
    /// reference flags and range text again from the ranges as they are now (ReFlagSample).
    /// </summary>
    public class dReflag : Form
    {
        private DateTimePicker dtp_From;
        private DateTimePicker dtp_To;
        private Label lbl_Message;

        public dReflag()
        {
            InitializeComponent();
        }

        private void btn_Reflag_Click(object sender, EventArgs e)
        {
            if (dtp_To.Value.Date < dtp_From.Value.Date)
            {
                lbl_Message.Text = "The end date is before the start date";
                return;
            }
            Cursor.Current = Cursors.WaitCursor;
            DataTable dt;
            using (var dbSQL = new MySqlClientProxy())
                dt = dbSQL.DtQuery("Select s_id From samples Where s_dtcollected >= " + dbSQL.SetAndAdd("@From", dtp_From.Value.Date)
                    + " And s_dtcollected < " + dbSQL.SetAndAdd("@To", dtp_To.Value.Date.AddDays(1)));
            int count = 0;
            foreach (DataRow dr in dt.Rows)
            {
                SampleDto sample = SampleModel.Read(dr.ToInt("s_id"), eModelFlags.All);
                // The patient is found through the sample's id, and its facility is passed to
                // reflag.
                PatientDto patient = PatientModel.Read(sample.s_id, ePatientRead.SampleId, eModelFlags.All);
                // Only samples for which reflag returns true are counted, giving e.g. "3 of 10
                // samples reflagged".
                if (new ReFlagSample(patient).reflag(sample, patient.pt_facility)) count++;
            }
            Cursor.Current = Cursors.Default;
            lbl_Message.Text = $"{count} of {dt.Rows.Count} samples reflagged";
        }

        private void InitializeComponent()
        {
            dtp_From = new DateTimePicker { Name = "dtp_From", Location = new Point(100, 20), Size = new Size(200, 20), Format = DateTimePickerFormat.Short };
            dtp_To = new DateTimePicker { Name = "dtp_To", Location = new Point(100, 50), Size = new Size(200, 20), Format = DateTimePickerFormat.Short };
            lbl_Message = new Label { Name = "lbl_Message", Location = new Point(20, 80), Size = new Size(280, 20), ForeColor = Color.Red };
            Button btn_Reflag = new Button { Name = "btn_Reflag", Text = "Reflag", Location = new Point(144, 108), Size = new Size(75, 23) };
            Button btn_Close = new Button { Name = "btn_Close", Text = "Close", Location = new Point(225, 108), Size = new Size(75, 23), DialogResult = DialogResult.Cancel };
            btn_Reflag.Click += new EventHandler(btn_Reflag_Click);
            Controls.Add(new Label { Text = "Collected from", Location = new Point(20, 23), AutoSize = true });
            Controls.Add(new Label { Text = "to", Location = new Point(20, 53), AutoSize = true });
            Controls.AddRange(new Control[] { dtp_From, dtp_To, lbl_Message, btn_Reflag, btn_Close });
            CancelButton = btn_Close;
            ClientSize = new Size(320, 145);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "dReflag";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Reflag Reference Ranges";
        }
    }
}
