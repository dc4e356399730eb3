/*
 * Marks as reviewed, now and by the current user, every verified sample not yet reviewed that was
 * collected before the picked day. Start counts the matching rows, updates them with the same
 * condition and shows the count; Done closes the form with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MySqlClient;
using xLab.Common;

namespace xLab
{
    /// <summary>
    /// "Set Already Reviewed" of the integrity check: marks the verified samples collected before
    /// the date that are not reviewed yet as reviewed, now, by the current user.
    /// </summary>
    public class dReviewed : Form
    {
        private readonly DateTimePicker dtp_Before = new DateTimePicker { Location = new Point(24, 24), Size = new Size(200, 20) };
        private readonly Button btn_Start = new Button { Text = "Start", Location = new Point(24, 60) };
        private readonly Button btn_Done = new Button { Text = "Done", Location = new Point(149, 60), DialogResult = DialogResult.OK };
        private readonly Label lbl_Count = new Label { Location = new Point(24, 95), AutoSize = true };

        public dReviewed()
        {
            Text = "Set Already Reviewed";
            ClientSize = new Size(250, 125);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Controls.AddRange(new Control[] { dtp_Before, btn_Start, btn_Done, lbl_Count });
            btn_Start.Click += btn_Start_Click;
        }

        private void btn_Start_Click(object sender, EventArgs e)
        {
            using (var dbSQL = new MySqlClientProxy())
            {
                // Cleared first so @Before and @User are the only parameters bound for both
                // statements.
                dbSQL.ClearParameters();
                // Built once so the count and the update select the same rows; the test is
                // strictly before 00:00 of the picked day, so samples of that day itself stay
                // unreviewed.
                string where = " From samples Where s_status = 'V' And s_reviewed = 0 And s_dtcollected < " + dbSQL.SetAndAdd("@Before", dtp_Before.Value.Date, dbSQL);
                int count = dbSQL.GetScalarInt("Select Count(*)" + where);
                // Removing " From samples" turns the shared text into the update's Where clause,
                // reusing @Before still bound from the count.
                dbSQL.Update("Update samples Set s_reviewed = 1, s_dtreviewed = Now(), s_reviewedby = " + dbSQL.SetAndAdd("@User", QSCommonEnv.mUID, dbSQL) + where.Replace(" From samples", ""));
                // Shows the count taken before the update ran.
                lbl_Count.Text = count + " samples set reviewed";
            }
        }
    }
}
