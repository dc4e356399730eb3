/*
 * Dialog that asks how the given patient's sample should be matched. The constructor shows the
 * first sample's accession number and the patient's name, then pre-selects creating new records.
 * OK stores the choice in the public selection field and closes. Cancel closes without assigning
 * it, so the caller reads None.
 */
using System;
using System.Windows.Forms;

using xLabShared;

namespace xLab
{
    public partial class dMatchSelect : Form
    {
        private Patient patient { get; set; }
        public enum eMatchSelection { None, NewPatient, ExistingPatient, ExistingSample }
        public eMatchSelection selection;

        public dMatchSelect(Patient patient_)
        {
            patient = patient_;
            InitializeComponent();
            // Requires at least one visit holding at least one sample; an empty list throws here.
            lbl_CupInfo.Text = "Match"+patient.visits[0].samples[0].s_accno.Get()+"  "+patient.pt_fname.Get()+" "+patient.pt_lname.Get();
            // Pre-checked, so pressing OK straight away yields NewPatient.
            rb_CreateNew.Checked = true;
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void BTN_OK_Click(object sender, EventArgs e)
        {
            // The first checked option found sets selection and closes the dialog.
            if (rb_AddExistingPatient.Checked)
            {
                selection = eMatchSelection.ExistingPatient;
                Close();
                return;
            }

            if (rb_CreateNew.Checked)
            {
                selection = eMatchSelection.NewPatient;
                Close();
                return;
            }

            if (rb_AddExistingSample.Checked)
            {
                selection = eMatchSelection.ExistingSample;
                Close();
                return;
            }
            // Reached only when no option is checked; the dialog stays open.
            MessageBox.Show("You have not made a selection");
        }
    }
}
