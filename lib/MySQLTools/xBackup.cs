using System;
using System.Drawing;
using System.Windows.Forms;
using BackUpMySqlDb;
using MySqlClient;

namespace dBackup
{
    /// <summary>
    /// xLab's database backup window: while shown it dumps the database of xQueryClient.xml into
    /// a zip in the folder (BackUp.DumpDbCompressed), listing what mysqldump reports, then closes
    /// itself. exitCondition is null when the backup succeeded, else what went wrong; TargetFile
    /// is the zip, backupDateTime the time the backup started.
    /// </summary>
    public class xBackup : Form, IBackupCallBack
    {
        private readonly TextBox m_Log = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill };
        private string m_Errors = string.Empty;

        public string exitCondition { get; private set; }
        public DateTime backupDateTime { get; private set; }
        public string TargetFile { get; private set; }

        /// <summary>The caller passes prompt_ and statusBar_ false: no folder prompt, no status bar.</summary>
        public xBackup(string folder_, bool prompt_, bool statusBar_)
        {
            Text = "xLab Database Backup";
            Size = new Size(600, 300);
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(m_Log);
            Shown += async (s, e) =>
            {
                backupDateTime = DateTime.Now;
                if (!await new BackUp(this, true).DumpDbCompressed(ClientSettings.Database, folder_))
                    exitCondition = "Backup failed: " + m_Errors;
                Close();
            };
        }

        public void OnError(string message)
        {
            m_Errors += message + Environment.NewLine;
            Log(message);
        }

        public void OnDataReceived(string message, bool fVerbose)
        {
            const string archive = "-- Creating archive ";
            if (message.StartsWith(archive))
                TargetFile = message.Substring(archive.Length);
            Log(message);
        }

        private void Log(string line_)
        {
            BeginInvoke((Action)(() => m_Log.AppendText(line_ + Environment.NewLine)));
        }
    }
}
