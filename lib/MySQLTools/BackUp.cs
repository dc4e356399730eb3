using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Threading.Tasks;
using MySqlClient;

namespace BackUpMySqlDb
{
    /// <summary>Lines from the MySQL tools as they run; they arrive on a worker thread.</summary>
    public interface IBackupCallBack
    {
        void OnError(string message);
        void OnDataReceived(string message, bool fVerbose);
    }

    /// <summary>
    /// Backs up and updates databases with the MySQL command-line tools (mysqldump, mysql; on
    /// Debian the mariadb-client package), on the server and account of xQueryClient.xml. Each
    /// line they print goes to the callback, with the fVerbose_ given here; error lines go to
    /// OnError.
    /// </summary>
    public class BackUp
    {
        private readonly IBackupCallBack m_CallBack;
        private readonly bool m_fVerbose;

        public BackUp(IBackupCallBack callBack_, bool fVerbose_)
        {
            m_CallBack = callBack_;
            m_fVerbose = fVerbose_;
        }

        /// <summary>
        /// Dumps the database (tables, rows, routines) into &lt;folder&gt;/&lt;db&gt;-&lt;date-time&gt;.zip
        /// holding &lt;db&gt;-&lt;date-time&gt;.sql.
        /// </summary>
        public Task<bool> DumpDbCompressed(string db_, string folder_)
        {
            return Task.Run(() =>
            {
                string sqlFile = Path.Combine(folder_, db_ + "-" + DateTime.Now.ToString("yyyyMMdd-HHmmss") + ".sql");
                if (!Run("mysqldump", "--verbose --routines --result-file=\"" + sqlFile + "\" \"" + db_ + "\"", null))
                    return false;
                string zipFile = Path.ChangeExtension(sqlFile, ".zip");
                try
                {
                    m_CallBack.OnDataReceived("-- Creating archive " + zipFile, m_fVerbose);
                    using (ZipArchive zip = ZipFile.Open(zipFile, ZipArchiveMode.Create))
                        zip.CreateEntryFromFile(sqlFile, Path.GetFileName(sqlFile));
                    File.Delete(sqlFile);
                    return true;
                }
                catch (Exception ex)
                {
                    m_CallBack.OnError(ex.Message);
                    return false;
                }
            });
        }

        /// <summary>Runs the statements of a script file on the database, echoing each one.</summary>
        public Task<bool> RunScriptDb(string db_, string script_)
        {
            return Task.Run(() => Run("mysql", "--verbose \"" + db_ + "\"", script_));
        }

        private bool Run(string program_, string args_, string inputFile_)
        {
            var psi = new ProcessStartInfo(program_, "--host=" + ClientSettings.Url + " --port=" + ClientSettings.Port + " --user=\"" + ClientSettings.User + "\" " + args_)
            {
                UseShellExecute = false,
                CreateNoWindow = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                RedirectStandardInput = inputFile_ != null,
            };
            psi.EnvironmentVariables["MYSQL_PWD"] = ClientSettings.Password;
            try
            {
                using (var p = new Process { StartInfo = psi })
                {
                    p.OutputDataReceived += (s, e) => { if (e.Data != null) m_CallBack.OnDataReceived(e.Data, m_fVerbose); };
                    // mysqldump --verbose writes its progress as "-- ..." comments on stderr.
                    p.ErrorDataReceived += (s, e) =>
                    {
                        if (e.Data == null) return;
                        if (e.Data.StartsWith("--")) m_CallBack.OnDataReceived(e.Data, m_fVerbose);
                        else m_CallBack.OnError(e.Data);
                    };
                    p.Start();
                    p.BeginOutputReadLine();
                    p.BeginErrorReadLine();
                    if (inputFile_ != null)
                    {
                        using (var input = File.OpenRead(inputFile_))
                            input.CopyTo(p.StandardInput.BaseStream);
                        p.StandardInput.Close();
                    }
                    p.WaitForExit();
                    return p.ExitCode == 0;
                }
            }
            catch (Exception ex)
            {
                m_CallBack.OnError(program_ + ": " + ex.Message);
                return false;
            }
        }
    }
}
