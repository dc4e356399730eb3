/*
 * Moves the first visit of the given patient, with its sample, to the patient whose MRN is typed,
 * and opens that sample's unmatched cups. Match reads the target, reassigns the visit, writes the
 * changed cups one by one, then saves the target with the visit added and keeps the outcome in
 * MatchProcessed before closing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using xLab.Common;

namespace xLab
{
    /// <summary>
    /// Matches an unmatched sample (its cups in status "U", received without an order) to a patient
    /// by MRN: the sample's visit moves to that patient and its cups become open ("O").
    /// </summary>
    public class dSampleMatch : Form
    {
        private PatientDto m_Patient;
        private TextBox tb_Mrn;
        private Label lbl_Sample;
        private Label lbl_Message;
        private Button btn_Match;
        private Button btn_Cancel;

        /// <summary>True once the sample was matched.</summary>
        public bool MatchProcessed { get; private set; }

        public dSampleMatch(PatientDto patient_)
        {
            InitializeComponent();
            m_Patient = patient_;
            lbl_Sample.Text = "Sample " + m_Patient.Visits[0].Samples[0].s_accno + " of " + m_Patient.pt_mrn;
        }

        private void btn_Match_Click(object sender, EventArgs e)
        {
            PatientDto target = PatientModel.Read(tb_Mrn.Text.Trim(), ePatientRead.Mrn, eModelFlags.Patient);
            // A patient read back without an MRN means none matched; the form stays open for
            // another entry.
            if (string.IsNullOrEmpty(target.pt_mrn))
            {
                lbl_Message.Text = "No patient with MRN " + tb_Mrn.Text;
                return;
            }
            VisitDto visit = m_Patient.Visits[0];
            visit.v_ptmrn = target.pt_mrn;
            // Marked Modified for the target's save below, which now holds this visit.
            visit.Status = xLab.Enums.eStatus.Modified;
            foreach (CupDto cup in visit.Samples[0].cuplist)
            {
                // Only cups still in "U" become "O"; each is written at once, apart from and
                // before the patient save.
                if (cup.cup_status != "U") continue;
                cup.cup_status = "O";
                CupModel.UpdateCupOnly(cup);
            }
            target.Visits.Add(visit);
            // Close runs either way; a failed save leaves MatchProcessed false.
            MatchProcessed = PatientModel.InsertOrUpdate(target);
            Close();
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            lbl_Sample = new Label { Location = new Point(12, 12), Size = new Size(360, 20), Name = "lbl_Sample" };
            var lbl = new Label { Location = new Point(12, 44), Size = new Size(90, 20), Text = "Patient MRN:" };
            tb_Mrn = new TextBox { Location = new Point(108, 41), Size = new Size(160, 20), Name = "tb_Mrn" };
            lbl_Message = new Label { Location = new Point(12, 72), Size = new Size(360, 20), Name = "lbl_Message", ForeColor = Color.Red };
            btn_Match = new Button { Location = new Point(297, 100), Size = new Size(75, 23), Name = "btn_Match", Text = "Match" };
            btn_Cancel = new Button { Location = new Point(12, 100), Size = new Size(75, 23), Name = "btn_Cancel", Text = "Cancel" };
            btn_Match.Click += btn_Match_Click;
            btn_Cancel.Click += btn_Cancel_Click;
            ClientSize = new Size(384, 135);
            Controls.AddRange(new Control[] { lbl_Sample, lbl, tb_Mrn, lbl_Message, btn_Match, btn_Cancel });
            Name = "dSampleMatch";
            Text = "Match Sample";
            StartPosition = FormStartPosition.CenterParent;
        }
    }
}
