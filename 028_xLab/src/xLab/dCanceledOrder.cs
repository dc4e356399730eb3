/*
 * Modal prompt for canceling a test. The constructor fills the by and timestamp boxes and the
 * title. Save copies the reason text into Reason and sets Result only when that text is not blank.
 * Cancel closes with Result false, so callers read Result and Reason after the form closes.
 */
using System;

namespace xLab
{
    public partial class dCanceledOrder : System.Windows.Forms.Form
    {
        public bool Result = false;
        public string Reason = string.Empty;

        public dCanceledOrder(string by_, string timestamp_, string testName_)
        {
            InitializeComponent();

            this.tb_CanceledBy.Text = by_;
            this.tb_CanceledDT.Text = timestamp_;
            this.Text = "Canceling Test: " + testName_;
            this.rtb_Reason.Clear();
        }

        private void btn_Save_Click(object sender, EventArgs e)
        {
            this.Reason = rtb_Reason.Text;

            // A reason made only of spaces or line breaks counts as empty, so the form stays open
            // with the error label shown. The next edit to the reason box hides the label again.
            if (string.IsNullOrWhiteSpace(Reason))
            {
                this.lbl_error.Visible = true;
                return;
            }

            Result = true;

            this.Close();
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            this.Result = false;
            this.Close();
        }

        private void rtb_Reason_TextChanged(object sender, EventArgs e)
        {
            lbl_error.Visible = false;
        }
    }
}
