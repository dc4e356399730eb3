/*
 * Asks for a password before a change is made. OK closes the form with canChange true only when
 * the typed text exactly equals PW. Otherwise it shows an error, which is cleared by the next
 * keystroke. Cancel closes the form with canChange false.
 */
using System;
using System.Windows.Forms;

namespace xLab
{
    public partial class dCanChange : Form
    {
        /// <summary>
        /// Stays false unless OK succeeds.
        /// </summary>
        public bool canChange;
        const string PW = "<change-password>";
        public dCanChange()
        {
            InitializeComponent();
        }

        private void btn_ChangeOk_Click(object sender, EventArgs e)
        {
            if (tb_ChangePW.Text != PW)
            {
                lbl_error.Visible = true;
                return;
            }

            canChange = true;
            this.Close();
        }

        private void btn_ChangeCancel_Click(object sender, EventArgs e)
        {
            canChange = false;
            this.Close();
        }

        private void tb_ChangePW_TextChanged(object sender, EventArgs e)
        {
            lbl_error.Visible = false;
        }

        
    }
}
