using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Xml.Serialization;
using CommonLib;
using xLab;
using xLab.Common;
using xLab.BsModel.Models;
using Extensions;
using System.IO;
using System.Net.Mail;

namespace xLab.ScreenControls
{
    public partial class cZipAndEmail : UserControl, IControlInit
    {
        private string m_SourceDirectory;
        private string m_TempDirectory;

        public cZipAndEmail()
        {
            InitializeComponent();
        }

        public void InitControl()
        {
            // Removes error marks left on the group box's text boxes.
            ClearGbErr(gb_Parameters);
        }

        public bool isDirty() { return false; }

        /// <summary>
        /// Clears marks only on direct TextBox children; the exact type check skips TextBox
        /// subclasses and nested controls.
        /// </summary>
        private void ClearGbErr(GroupBox gb_)
        {
            foreach (Object c in gb_.Controls)
            {
                if (c.GetType() == typeof(TextBox))
                {
                    err.SetError((TextBox)c, "");
                }
            }
        }

        private void btn_BrowseSource_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog sfd = new FolderBrowserDialog())
            {

                // Cancelling the dialog leaves the stored path unchanged.
                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    m_SourceDirectory = sfd.SelectedPath;
                }
            }
        }

        private void btn_BrowseTemp_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog sfd = new FolderBrowserDialog())
            {

                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    m_TempDirectory = sfd.SelectedPath;
                }
            }
        }

        /// <summary>
        /// Blank or whitespace-only text counts as missing. Each box is checked separately, so both
        /// can be flagged at once.
        /// </summary>
        private void btn_Start_Click(object sender, EventArgs e)
        {
            bool hasErrs = false;

            if (string.IsNullOrWhiteSpace(tb_SourceDirectory.Text))
            {
                err.SetError(tb_SourceDirectory, "You must specify a Source Directory");
                hasErrs = true;
            }
            if (string.IsNullOrWhiteSpace(tb_TempDirectory.Text))
            {
                err.SetError(tb_TempDirectory, "You must specify a Temorary Directory");
                hasErrs = true;
            }
        }
    }
}
