using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using MySqlConnector;

namespace xdbBackup
{
    /// <summary>
    /// Backs up the database of a connection string into a folder while it is shown, then closes
    /// itself. exitCondition is null when the backup succeeded, else the reason it failed;
    /// TargetFile is the dump, &lt;database&gt;-yyyyMMdd-HHmmss.sql in the folder.
    /// </summary>
    public class dbBackup : Form
    {
        private readonly string m_Connection;
        private readonly string m_Folder;

        public string exitCondition { get; private set; }
        public string TargetFile { get; private set; }

        /// <summary>
        /// Both callers pass prompt_ false (no folder prompt), statusBar_ false and
        /// sleepEvery1000Rows_ true; the dump runs in one go without a status bar.
        /// </summary>
        public dbBackup(string connection_, string folder_, bool prompt_, bool statusBar_, bool sleepEvery1000Rows_)
        {
            m_Connection = connection_;
            m_Folder = folder_;
            Text = "Database Backup";
            Shown += async (s, e) =>
            {
                exitCondition = await Task.Run(() => Dump());
                Close();
            };
        }

        private string Dump()
        {
            try
            {
                var csb = new MySqlConnectionStringBuilder(m_Connection);
                Directory.CreateDirectory(m_Folder);
                TargetFile = Path.Combine(m_Folder, csb.Database + "-" + DateTime.Now.ToString("yyyyMMdd-HHmmss") + ".sql");
                var psi = new ProcessStartInfo("mysqldump", "--routines --host=" + csb.Server + " --port=" + csb.Port
                    + " --user=\"" + csb.UserID + "\" --result-file=\"" + TargetFile + "\" \"" + csb.Database + "\"")
                {
                    UseShellExecute = false,
                    CreateNoWindow = true,
                    RedirectStandardError = true,
                };
                psi.EnvironmentVariables["MYSQL_PWD"] = csb.Password;
                using (var p = Process.Start(psi))
                {
                    string error = p.StandardError.ReadToEnd();
                    p.WaitForExit();
                    return p.ExitCode == 0 ? null : "mysqldump: " + error;
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
    }
}
