/*
 * When first shown, the form asks the updater program in the application folder for an update
 * check, then changes itself to match the program's exit code. The program's standard output
 * replaces the change text. Install starts the updater again to apply updates, and InstallIt
 * records whether the user chose to install.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace xLab
{
    public partial class dUpdate : Form
    {
        public string Changes { get; set; }
        public bool InstallIt { get; set; }
        /// <summary>
        /// The changes text set here is replaced by the updater's output once the form is shown.
        /// </summary>
        public dUpdate(string changes)
        {
            InitializeComponent();
            Changes = changes;

            rtb_Changes.Text = Changes;
            InstallIt = false;
        }

        private void dUpdate_Shown(object sender, EventArgs e)
        {
            this.lbl_checking.Text = "Checking for updates, please wait";
            string strOutput;
            int ExitCode;
            ProcessStartInfo startInfo = new ProcessStartInfo();
            string path = Application.StartupPath;
            startInfo.FileName = $"{path}\\wyUpdate.exe";
            startInfo.Arguments = " /quickcheck /justcheck / noerr /outputinfo";
            startInfo.UseShellExecute = false;
            startInfo.RedirectStandardOutput = true;

            using (Process process = Process.Start(startInfo))
            {
                // Read before the wait: a long output would fill the pipe and stop the tool.
                using (System.IO.StreamReader streamReader = process.StandardOutput)
                {
                    strOutput = streamReader.ReadToEnd();
                    rtb_Changes.Text = strOutput;
                }
                process.WaitForExit();
                ExitCode = process.ExitCode;
            }

            // Exit code 0 closes the form at once; 2 shows the change list with Install and Remind
            // buttons; 1 shows the output with only OK. Any other code leaves every button hidden.
            if (ExitCode == 0)
                this.Close();
            if (ExitCode == 2)
            {
                this.lbl_checking.Text = "There are updates available for your xLab";
                btn_Install.Visible = true;
                btn_Remind.Visible = true;
                rtb_Changes.Visible = true;
            }
            if (ExitCode == 1)
            {
                rtb_Changes.Visible = true;
                btn_OK.Visible = true;
            }
        }

        private void btn_Install_Click(object sender, EventArgs e)
        {
            InstallIt = true;
            string path = Application.StartupPath;

            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.FileName = $"{path}\\wyUpdate.exe";
            startInfo.Arguments = " /skipinfo";
            // The updater is started without waiting for it, and the form closes right away with
            // InstallIt already true.
            Process.Start(startInfo);
            Close();
        }

        private void btn_Remind_Click(object sender, EventArgs e)
        {
            InstallIt = false;
            this.Close();
        }

        private void btn_OK_Click(object sender, EventArgs e)
        {
            InstallIt = false;
            this.Close();
        }
    }
}
