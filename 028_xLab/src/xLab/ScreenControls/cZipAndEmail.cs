/*
 * Zips a chosen source folder and mails the archive to an address typed on the screen. The Browse
 * buttons fill the directory text boxes from a folder dialog, but Start reads the text boxes
 * themselves, so typed paths work too; a blank one gets an error icon and stops the run. Mail
 * settings come from readEmailServer, and source files are deleted only when Remove When Emailed
 * is checked and the send returned without an exception.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Xml.Serialization;
using CommonLib;
using xLab;
using xLab.Common;
using Extensions;
using System.IO;
using System.Net.Mail;

namespace xLab.ScreenControls
{
    public partial class cZipAndEmail : UserControl, IControlInit
    {
        /// <summary>
        /// Last folders picked in the dialogs; Start reads the text boxes, not these fields.
        /// </summary>
        private string m_SourceDirectory;
        private string m_TempDirectory;

        public cZipAndEmail()
        {
            InitializeComponent();
        }

        public void InitControl()
        {
            ClearGbErr(gb_Parameters);
        }

        public bool isDirty() { return false; }

        /// <summary>
        /// Only direct children of the group whose type is exactly TextBox are cleared; an empty
        /// message removes the icon.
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

                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    m_SourceDirectory = sfd.SelectedPath;
                    tb_SourceDirectory.Text = m_SourceDirectory;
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
                    tb_TempDirectory.Text = m_TempDirectory;
                }
            }
        }

        private void btn_Start_Click(object sender, EventArgs e)
        {
            // Both checks run before returning, so both missing paths are flagged in one click.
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
            if (hasErrs)
            {
                return;
            }

            // The source folder is zipped into the temporary directory and the zip is mailed to
            // the address given, through the lab's mail server (emailserver).
            string zipFile = Path.Combine(tb_TempDirectory.Text, new DirectoryInfo(tb_SourceDirectory.Text).Name + ".zip");
            // CreateFromDirectory fails if the target file exists, so a zip left by an earlier run
            // of the same folder is deleted first; File.Delete does nothing when the file is
            // absent. Example: source C:\data\Run5 and temp C:\tmp give C:\tmp\Run5.zip.
            File.Delete(zipFile);
            System.IO.Compression.ZipFile.CreateFromDirectory(tb_SourceDirectory.Text, zipFile);
            xLabShared.eMailServer server = new xLabShared.eMailHelper().readEmailServer();
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                using (MailMessage message = new MailMessage(server.emailaddress.Get(), textBox3.Text))
                {
                    // With the example above the subject is Run5.zip and the body reads "Attached:
                    // Run5.zip".
                    message.Subject = Path.GetFileName(zipFile);
                    message.Body = "Attached: " + message.Subject;
                    message.Attachments.Add(new Attachment(zipFile));
                    SmtpClient client = new SmtpClient(server.server.Get(), (int)server.port.Get());
                    client.Credentials = new System.Net.NetworkCredential(server.username.Get(), server.password.Get());
                    client.EnableSsl = server.ssl.Get();
                    client.Send(message);
                }
                // Remove When Emailed: the files that went out are taken from the source folder.
                if (ckb_RemoveAfterEmail.Checked)
                {
                    // Files in subfolders are deleted too, but the folders themselves stay.
                    foreach (string file in Directory.GetFiles(tb_SourceDirectory.Text, "*", SearchOption.AllDirectories))
                    {
                        File.Delete(file);
                    }
                }
                Cursor.Current = Cursors.Default;
            }
            catch (Exception exception)
            {
                // A failed send leaves the source files in place, since deletion comes after Send;
                // the cursor is reset on both paths.
                Cursor.Current = Cursors.Default;
                MessageBox.Show("Email failed: " + exception.Message);
            }
        }
    }
}
