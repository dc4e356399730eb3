/*
 * A Windows Forms tool that maintains the portal's MySQL databases. It works on every client
 * database listed in the portal's clients table: it runs versioned migration scripts and data
 * repairs, backs each database up to a .sql file, restores .sql files, creates portal users for
 * physicians who have none, and looks up duplicate patients. UpdateWP2_Shown must run first,
 * because it builds the path fields, opens the log file and fills the client combo box that the
 * button handlers read. GetClientList refreshes m_ClientList, the shared client set, before each
 * bulk action. The Task-returning helpers finish their work before they return, so every awaited
 * step runs in order on the UI thread.
 */
using AsyncTypes;
using Extensions;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using prineTia.Framework;
using xLab.Common;
using xLab.Common.WebPortalAccess;
using MySqlClient;
using WebPortal.Types;
using WebPortalUser = WebPortal.Types.WebPortalUser;
using PasswordHash = WebPortal.Types.PasswordHash;
using MySqlBackup = MySqlConnector.MySqlBackup;

namespace WP2Updater
{
    public partial class UpdateWP2 : Form
    {
        /// <summary>
        /// Set in createLogFile to the shared logger instance and also handed to QSCommonEnv, so
        /// both use the same logger.
        /// </summary>
        private xLabShared.xLogger m_xLog;
        public List<Scripts> dbScripts = new List<Scripts>();
        List<xCopyApps> m_CopyApps = new List<xCopyApps>();
        
        string m_ProgramDataPath = string.Empty;
        string m_ProgramFilesPath = string.Empty;
        string m_TorsaLorProgramPath = string.Empty;
        /// <summary>
        /// The client rows (all except the DEFAULT_DB_NAME database) from the last GetClientList
        /// call; the update, backup, ICD and merge handlers each refresh it before looping.
        /// </summary>
        List<PortalClientsDto> m_ClientList = new List<PortalClientsDto>();
        /// <summary>
        /// Excluded by name in GetClientList, so the update, backup and merge loops never touch
        /// that database.
        /// </summary>
        const string DEFAULT_DB_NAME = "_Def";
        /// <summary>
        /// Full paths of the candidate migration scripts, loaded at the start of btn_Start_Click;
        /// GetClientScripts picks the ones each client needs.
        /// </summary>
        List<string> m_UpdateScripts = new List<string>();
        /// <summary>
        /// Used twice in a row in Path.Combine, so scripts live under
        /// &lt;Redistributables&gt;\DbMigrationScripts\DbMigrationScripts.
        /// </summary>
        const string WP2_UPDATE_SCRIPTS_REDIST = "DbMigrationScripts";

        string m_ScriptsPath = string.Empty;
        string m_xLabXlm = string.Empty;
        string m_xQueryServerXmlPath = string.Empty;
        string m_xQueryClientXmlPath = string.Empty;
        string m_xDataServerXmlPath = string.Empty;
        string m_DataServerAppIdPath = string.Empty;
        string m_xLabXmlPath = string.Empty;
        string m_LogFile = string.Empty;
        string m_ProgramDataBackup = string.Empty;
        string m_ProgramFilesBackup = string.Empty;
        string m_MySqlExe = string.Empty;
        string m_MigrationScript = string.Empty;
        string m_Redistributables = string.Empty;
        string m_BackUpZip = string.Empty;
        string m_MigrationScripts = string.Empty;
        string m_QsPortNumber = "10010";
        string m_QsUrl = Environment.MachineName;
        string m_MySqlPort = "3306";
        string m_DsPort = "10000";
        string m_WebPortalUrl = string.Empty;
        string m_WebPortalPort = "443";
        /// <summary>
        /// Highest non-null schema_version read from the versions table when the form is shown;
        /// stays empty if that read fails.
        /// </summary>
        string m_SchemaVersion = string.Empty;
        string m_BackupFolderName = string.Empty;
        string m_RestoreFolderName = string.Empty;
        public const string LorvoLixCredentials = "_Def";

        /// <summary>
        /// True only when the MYSQL_TORSALOR service is installed; btn_Start_Click skips every
        /// per-client migration step when it is false.
        /// </summary>
        bool m_HasMySql = false;

        public UpdateWP2()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Builds a log path under common application data as "UpDate
        /// WP2-&lt;yyyyMMddHHmmss&gt;.txt", so each run gets its own file, and creates the folder
        /// when it is missing.
        /// </summary>
        private void createLogFile()
        {
            string baseDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TorsaLor", "installLog");
            string strFileName = "UpDate WP2-" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".txt";

            if (!Directory.Exists(baseDir))
            {
                Directory.CreateDirectory(baseDir);
            }

            // m_LogFile is set before the first rtbAdd call, so this first message also reaches
            // the file. Messages logged before this point appear only in the progress box.
            m_LogFile = Path.Combine(baseDir, strFileName);
            rtbAdd("Log File Created at: " + m_LogFile, false);

            lbl_LogFile.Text = (m_LogFile ?? "");

            m_xLog = xLabShared.xLogger.Instance;
            QSCommonEnv.xLog = m_xLog;

        }

        /// <summary>
        /// Writes to the log file and to the given box. Unlike the overload below, it does not
        /// check m_LogFile, so it needs createLogFile to have run, or File.AppendAllText throws on
        /// the empty path.
        /// </summary>
        public void rtbAdd(RichTextBox richTextBox, string text_, Boolean error_ = false)
        {
            File.AppendAllText(m_LogFile, text_ + Environment.NewLine);
            if (error_)
            {
                // Setting SelectionColor before AppendText makes the appended text use that
                // colour.
                richTextBox.SelectionColor = Color.Red;
            }

            richTextBox.AppendText(text_);
            richTextBox.AppendText(Environment.NewLine);
            richTextBox.ScrollToCaret();
            // Refresh repaints at once, so messages show up while a long synchronous database step
            // is still holding the UI thread.
            richTextBox.Refresh();

        }

        /// <summary>
        /// Same as the box overload, but always writes to rtb_Progress, and only writes to the file
        /// when a log path exists.
        /// </summary>
        public void rtbAdd(string text_, Boolean error_ = false)
        {
            if (!string.IsNullOrEmpty(m_LogFile))
            {
                File.AppendAllText(m_LogFile, text_ + Environment.NewLine);
            }
            if (error_)
            {
                rtb_Progress.SelectionColor = Color.Red;
            }
            
            rtb_Progress.AppendText(text_);
            rtb_Progress.AppendText(Environment.NewLine);
            rtb_Progress.ScrollToCaret();
            rtb_Progress.Refresh();
        }
        
        public void ResetProgress(ProgressBar pb_ , int max_)
        {
            pb_.Reset(max_);
            
        }
        public void ResetProgress(int max_)
        {
            Pb_Download.Reset(max_);
        }

        /// <summary>
        /// Translates a state callback into Pb_Download changes: START resets the bar to a maximum
        /// of 100, END fills it, PROCESSING hands the counts to the Inc extension, and ERROR logs
        /// msg in red and returns. Any other state returns without logging. For START, END and
        /// PROCESSING, a non-blank msg is logged afterwards.
        /// </summary>
        public void IncProgress(AsyncTypes.State state, string msg, long totalFiles, long filesExtracted)
        {
            // Float division: when totalFiles is 0 this yields NaN or Infinity instead of
            // throwing.
            float progress = ((float)filesExtracted / (float)totalFiles);
            switch (state)
            {
                case AsyncTypes.State.START:
                    {
                        Pb_Download.Reset(100);
                        break;
                    }
                case AsyncTypes.State.END:
                    {
                        Pb_Download.Value = Pb_Download.Maximum;
                        break;
                    }
                case AsyncTypes.State.PROCESSING:
                    {
                        Pb_Download.Inc(state, msg, totalFiles, filesExtracted);
                        break;
                    }
                case AsyncTypes.State.ERROR:
                    {
                        rtbAdd(msg, true);
                        return;
                    }
                default:
                    return;
            }

            if (!string.IsNullOrWhiteSpace(msg))
            {
                rtbAdd(msg);
            }
        }



        /// <summary>
        /// Only values strictly below Maximum are applied. For example, with a maximum of 10, a
        /// value of 10 is ignored and the bar stays at 9. A negative value would make the
        /// ProgressBar throw, because it is below Minimum.
        /// </summary>
        public void IncProgress(ProgressBar pb_, int progressPercent)
        {
            if (progressPercent < pb_.Maximum)
            {
                pb_.Value = progressPercent;
                pb_.Refresh();
            }

        }
        public void IncProgress(int progressPercent)
        {
            if (progressPercent < Pb_Download.Maximum)
            {
                Pb_Download.Value = progressPercent;
                Pb_Download.Refresh();
            }

        }

        /// <summary>
        /// Advances Pb_Download by one step and stops at Maximum, so extra calls are harmless.
        /// </summary>
        public void IncProgress()
        {
            if (Pb_Download.Value < Pb_Download.Maximum)
            {
                Pb_Download.Value = Pb_Download.Value + 1;
                Pb_Download.Refresh();
            }

        }

        /// <summary>
        /// Runs once when the form first appears. It builds all the path fields, reads the schema
        /// version when the MySQL service exists, opens the log file, loads the client list and
        /// fills the client combo box. Each database read has its own try block, so one failure
        /// does not stop the rest.
        /// </summary>
        private void UpdateWP2_Shown(object sender, EventArgs e)
        {

            m_ProgramDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TorsaLor");
            m_xQueryServerXmlPath = Path.Combine(m_ProgramDataPath, "xQueryServer");
            m_xQueryClientXmlPath = Path.Combine(m_ProgramDataPath, "xQueryClient");
            m_xDataServerXmlPath = Path.Combine(m_ProgramDataPath, "xDataServer");
            m_DataServerAppIdPath = Path.Combine(m_ProgramDataPath, "xDataServer");
            m_xLabXmlPath = Path.Combine(m_ProgramDataPath, "xLab");
            m_ProgramFilesPath = Path.Combine("C:\\", "Program Files");
            m_TorsaLorProgramPath = Path.Combine(m_ProgramFilesPath, "TorsaLor");
            m_ProgramDataBackup = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "xLabDataBackup");
            m_ProgramFilesBackup = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "xLabProgramBackup");
            m_MySqlExe = Path.Combine(m_ProgramFilesPath, "MySQL", "MySQL Server 5.5", "bin", "mysql.exe");
            string bin = Application.ExecutablePath;
            m_Redistributables = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TorsaLor", "Version20");
            m_HasMySql = false;

            // The versions query only runs when this service is registered, and m_HasMySql records
            // that the service was found.
            if (ServiceInstaller.ServiceIsInstalled("MYSQL_TORSALOR"))
            {
               m_HasMySql = true;
            


                string sql = @"
SELECT schema_version FROM versions
WHERE schema_version IS NOT NULL
ORDER BY schema_version DESC";

                try
                {
                    DataTable dt = DtRead("xLab",sql);
                    // Rows[0] throws when no row has a schema_version. The catch below then logs
                    // it, but only to the box, because the log file is not created until later in
                    // this method.
                    m_SchemaVersion = dt.Rows[0].ToDbString("schema_version");
                }
                catch (Exception ex)
                {
                    rtbAdd("Error reading database\r\n" + ex.Message, true);
                }

            }

            // The migration scripts root; btn_Start_Click looks in its Updates subfolder, and the
            // default client script is copied from its Create subfolder.
            m_ScriptsPath = Path.Combine(m_Redistributables, WP2_UPDATE_SCRIPTS_REDIST, WP2_UPDATE_SCRIPTS_REDIST);
            



            createLogFile();
            try
            {
                GetClientList();
            }
            catch (Exception ex)
            {
                rtbAdd("Error reading database\r\n" + ex.Message, true);
            }

            try
            {
                cb_Clients.Items.Clear();

                // The placeholder entry sits at index 0, with a null client_id.
                // CreatePhysicianUsers treats any SelectedIndex below 1 as "nothing chosen".
                clientItems na = new clientItems()
                { 
                    client_id = null,
                    client_name = "<Select>"
                };

                cb_Clients.Items.Add(na);

                string sql1 = @"
SELECT 
clientId,`name`
FROM xportalclient 
ORDER BY Name";

                DataTable dt1 = DtRead("xLab", sql1);

                if (dt1.Rows.Count > 0)
                {
                    // ConvertTo maps columns by name onto clients, whose properties are named
                    // clientId and name to match the SELECT list.
                    var list = dt1.ConvertTo<clients>();
                    foreach (var client in list)
                    {
                        clientItems clItem = new clientItems()
                        {
                            client_id = client.clientId,
                            client_name = client.name
                        };

                        cb_Clients.Items.Add(clItem);
                    }
                }
                cb_Clients.DisplayMember = "client_name";
                cb_Clients.ValueMember = "client_Id";
                cb_Clients.SelectedIndex = 0;

            }
            catch (Exception ex)
            {

                rtbAdd("Error reading database\r\n" + ex.Message, true);
            }


        }

        /// <summary>
        /// For each client it checks the database's version, removes duplicate-UPIN physicians,
        /// switches the database to utf8, runs every newer script, and repairs physician ids if the
        /// version is older than 21050701. It then copies the default client script. An exception
        /// ends only the current client's work and is logged, but a failed script returns at once.
        /// That return skips the remaining clients and the default-script copy. The Start button
        /// stays disabled afterwards.
        /// </summary>
        async private void btn_Start_Click(object sender, EventArgs e)
        {
            
            
            btn_Start.Enabled = false;
            if (m_HasMySql)
            {

                // Directory.GetFiles throws when this Updates folder is missing, and this call
                // sits outside any try block.
                m_UpdateScripts = GetUpdateScripts(Path.Combine(m_Redistributables, WP2_UPDATE_SCRIPTS_REDIST, WP2_UPDATE_SCRIPTS_REDIST,"Updates"));
                 GetClientList();
                foreach (xLab.Common.WebPortalAccess.PortalClientsDto client in m_ClientList)
                {

                    // The version string decides both which scripts run (through GetClientScripts)
                    // and whether Update21050701 runs.
                    string version = PortalClientsModel.GetClientVersion(client.db_name);
                    Scripts scripts = GetClientScripts(client, version);

                    
                    try
                    {
                        this.InvokeIfRequired(code => 
                        {
                            rtbAdd("Removing Physicians with duplicate UPIN");
                        });
                        if (!await CleanUpPhysicianUpin(client))
                        {
                            throw new Exception("Could not clean up Physician Upin");
                        }



                        this.InvokeIfRequired(code =>
                        {
                            rtbAdd("Setting " + client.db_name + " to utf8");
                        });
                        // The database name goes in as a backtick-quoted identifier, and any
                        // backtick inside it is doubled so that it cannot end the quoting.
                        string sqlCmd = "ALTER DATABASE `" + client.db_name.Replace("`", "``") + "` CHARACTER SET utf8 COLLATE utf8_general_ci";

                        using (MySqlClientProxy proxy = new MySqlClientProxy())
                        {
                            proxy.NonQuery(sqlCmd);
                        }


                        this.InvokeIfRequired(code =>
                            {
                                 rtbAdd("Running Scripts for " + client.db_name);
                            });



                        // Scripts run in the order GetClientScripts kept them, which is the order
                        // GetUpdateScripts returned them.
                        foreach (var script in scripts.scripts)
                        {
                            this.InvokeIfRequired(code =>
                            {
                                rtbAdd(" - Running Script: " + script);
                            });
                            if (!(await RunMySqlScriptAsync(script, client.db_name)))
                            {
                                btn_Done.Enabled = true;
                                return;
                            }
                        }

                        // Ordinal comparison of the 8-character keys: for version "21030101",
                        // "21050701" compares greater, so the repair runs; for "21050701" or later
                        // it does not. An empty version also compares lower, so the repair runs.
                        if (string.Compare("21050701", version) > 0)
                        {
                            this.InvokeIfRequired(code =>
                            {
                                rtbAdd("Creating consistent Physician -> User relationship, " + client.db_name);
                            });

                            if (!(await Update21050701(version, client)))
                            {
                                throw new Exception("Failed");
                            }

                        }

                    }
                    catch (Exception ex)
                    {
                        this.InvokeIfRequired(code => 
                        {
                            rtbAdd("Exception: " + ex.Message, true);
                        });
                    }

                }

            }

            // Runs even when m_HasMySql is false. File.Copy with overwrite true replaces any
            // existing copy, and it throws if the target folder is missing.
            string copySource = Path.Combine(m_Redistributables, WP2_UPDATE_SCRIPTS_REDIST, WP2_UPDATE_SCRIPTS_REDIST, "Create", "WpClientDefault.sql");
            string copyTo = Path.Combine(m_ProgramDataPath, "xPortalWeb", "WpClientDefault.sql");

            this.InvokeIfRequired(code =>
            {
                rtbAdd("Updating Wp Default Script");
            });
            File.Copy(copySource, copyTo, true);

            btn_Done.Enabled = true;



        }

        /// <summary>
        /// Builds an 8-character key from each script's base name and keeps the scripts whose key
        /// is strictly greater than version_. It takes characters 4–5, 7–8 and 10–11, then "0",
        /// then character 13. For example, "XXC-21-05-07-1" gives "21050701", which is kept for
        /// version "21030101".
        /// </summary>
        private Scripts GetClientScripts(PortalClientsDto client_, string version_)
        {
            Scripts ss = new Scripts()
            {
                dbName = client_.db_name
            };

            for (int i = 0; i < m_UpdateScripts.Count; ++i)
            {
                string script = Path.GetFileNameWithoutExtension(m_UpdateScripts[i]);
                // Base names shorter than 14 characters make Substring throw
                // ArgumentOutOfRangeException.
                string n8 = script.Substring(4, 2) + script.Substring(7, 2) + script.Substring(10, 2) + "0" + script.Substring(13, 1);

                // string.Compare returns a positive number when n8 sorts after version_, so a
                // script whose key equals the version is not run again.
                if (string.Compare(n8, version_) >= 1)
                {
                    ss.scripts.Add(m_UpdateScripts[i]);
                }
            }
            return ss;
        }

        /// <summary>
        /// Collapses physicians that share a UPIN. In each group it keeps the first row the query
        /// returns, moves samples.ordering_provider from each later row to the kept id, and then
        /// deletes the later row. For example, rows (A,5),(A,9),(B,7),(B,12) lead to samples moving
        /// 9→5 and 12→7, and physicians 9 and 12 being deleted. Returns false only when an
        /// exception is caught.
        /// </summary>
        private Task<Boolean> CleanUpPhysicianUpin(PortalClientsDto client_)
        {
            TaskCompletionSource<Boolean> tcs = new TaskCompletionSource<bool>();
            // The task is already complete before any work is done, so the awaiting caller
            // continues straight on once this method returns.
            tcs.SetResult(true);

            try
            {
                // COUNT(physician_upin) skips NULLs and the join uses "=", so physicians with a
                // NULL UPIN are never treated as duplicates. Ordering by UPIN keeps each group
                // together, which the loop below relies on.
                string sql = @"SELECT * FROM physicians 
        INNER JOIN(
            SELECT physician_upin FROM physicians GROUP BY physician_upin HAVING COUNT(physician_upin) > 1 ORDER BY physician_upin)
            temp ON physicians.physician_upin = temp.physician_upin
            ORDER BY temp.physician_upin;";
                using (MySqlClientProxy proxy = new MySqlClientProxy(client_.db_name))
                {
                    DataTable dt = proxy.DtQuery(sql);
                    if (dt.Rows.Count == 0)
                    {
                        return tcs.Task;
                    }
                    int keep = 0;
                    // keep points at the first row of the current UPIN group. When the UPIN
                    // changes, that row becomes the new keeper and is skipped, so a group's first
                    // row is never deleted.
                    for (int i = 1; i < dt.Rows.Count; i++)
                    {
                        if (dt.Rows[i]["physician_upin"].ToString() != dt.Rows[keep]["physician_upin"].ToString())
                        {
                            keep = i;
                            continue;
                        }
                        string updateSql = string.Format(@"
        UPDATE samples
        SET ordering_provider = {0}
        WHERE
            ordering_provider = {1}", dt.Rows[keep]["physician_id"], dt.Rows[i]["physician_id"]);
                        proxy.NonQuery(updateSql);

                        string deleteSql = string.Format(@"
        DELETE FROM
            physicians
        WHERE
            physician_id = {0}"
        , dt.Rows[i]["physician_id"]);
                        proxy.Delete(deleteSql);
                    }



                }





            }
            catch (Exception ex)
            {

                this.InvokeIfRequired(code =>
                {
                    rtbAdd("Exception: " + ex.Message, true);
                });
                return Task.FromResult(false);

            }

            return tcs.Task;
        }

        /// <summary>
        /// Re-keys a client's physicians so that each physician matched to a user by code ends up
        /// with that user's id. It first renumbers all physicians into ids at or above the user
        /// table's next AUTO_INCREMENT value. It then builds the tphyuser code map, copies user_id
        /// into physician_id and drops the map. The version check is repeated here, so calling it
        /// for a newer client does nothing and returns true.
        /// </summary>
        private Task<Boolean> Update21050701(string version, PortalClientsDto client)
        {
            TaskCompletionSource<Boolean> tcs = new TaskCompletionSource<bool>();
            tcs.SetResult(true);


            this.InvokeIfRequired(code =>
             {
                 rtbAdd("Checking for 21050701 Update");
             });
            if (string.Compare("21050701", version) > 0)
            {


                try
                {
                    List<WebPortalPhysician> physicians = PortalPhysicianModel.Read(client.db_name);

                    using (MySqlClientProxy proxy = new MySqlClientProxy(client.db_name))
                    {
                        this.InvokeIfRequired(code =>
                         {
                             rtbAdd("Getting last AutoInc for user table");
                         });
                        string sqlGetUserNextId = @"
SELECT `AUTO_INCREMENT`
FROM  INFORMATION_SCHEMA.TABLES
WHERE TABLE_NAME   = 'user'
AND TABLE_SCHEMA = '" + MySqlHelper.EscapeString(client.db_name) + "';";

                        // AUTO_INCREMENT is the user table's next id, so every existing user id is
                        // below it. For example, with next id 40 and three physicians, the
                        // physicians become 40, 41 and 42.
                        int newPhysicianId = proxy.GetScalarInt(sqlGetUserNextId);
                        this.InvokeIfRequired(code =>
                         {
                             rtbAdd("Updating Physicians.Physician_id");
                         });

                        // Renumber the physicians of the client starting at the next user id
                        foreach (var p in physicians)
                        {
                            p.Physician_id = newPhysicianId;
                            newPhysicianId += 1;
                        }
                        UpdatePhysicianIds(client.db_name, physicians);
                        this.InvokeIfRequired(code =>
                        {
                            rtbAdd("Creating tphyuser temp table");
                        });
                        string sqlDropTempTable = @"
DROP TABLE IF EXISTS tphyuser;
";
                        // Dropping any tphyuser left by an earlier run lets the CREATE TABLE ...
                        // AS below start fresh.
                        proxy.NonQuery(sqlDropTempTable);

                        this.InvokeIfRequired(code =>
                        {
                            rtbAdd("Populating tphyuser temp table");
                        });
                        // create a temporary table (tphyuser) that will map user_code and physician_code: user_id and physicians_id respectively
                        string sqlCreate_tempmapPhyUser = @"
CREATE TABLE tphyuser AS
SELECT 
u.user_code, u.user_id, p.physician_code, p.physician_id  
FROM `user` u
LEFT JOIN physicians p ON p.physician_code = u.user_code
WHERE p.physician_id IS NOT NULL;
";
                        // The WHERE clause on the LEFT JOIN keeps only users with a matching
                        // physician_code, so the map pairs users and physicians by code and holds
                        // the renumbered physician ids.
                        proxy.NonQuery(sqlCreate_tempmapPhyUser);

                        this.InvokeIfRequired(code =>
                        {
                            rtbAdd("Updating physicians,physician_id from user");
                        });

                        // Update physician.physician_id = user_id where physician.physician_code = user_code
                        string update_physician_pk = @"
UPDATE physicians
INNER JOIN tphyuser ON tphyuser.physician_id = physicians.physician_id
SET physicians.physician_id = tphyuser.user_id;
";
                        // Physicians with no matching user_code keep the renumbered id from the
                        // loop above.
                        proxy.NonQuery(update_physician_pk);
                        this.InvokeIfRequired(code =>
                        {
                            rtbAdd("Dropping tphyuser temp table");
                        });
                        proxy.NonQuery(sqlDropTempTable);

                    }




                }
                catch (Exception ex)
                {
                    this.InvokeIfRequired(code =>
                    {
                        rtbAdd("Exception: " + ex.Message, true);
                    });
                    return Task.FromResult(false);
                }



                return tcs.Task;
            }

            return tcs.Task;
        }
        
        /// <summary>
        /// Returns the full paths of the .sql files in path whose base name contains "C-", in the
        /// order Directory.GetFiles returns them. It throws if path does not exist.
        /// </summary>
        public static List<String> GetUpdateScripts(string path)
        {
            List<string> list = new List<string>();
            string[] fileList = Directory.GetFiles(path, "*.sql");
            foreach (var file in fileList)
            {
                string fileNameNoExt = Path.GetFileNameWithoutExtension(file);
                if (fileNameNoExt.Contains("C-"))
                {
                    string fixedname = fileNameNoExt.Replace("C", "").Replace("-", "");
                    list.Add(file);
                }
            }

            return list;
        }

        

        /// <summary>
        /// Runs one script file against database db_, splitting it into statements on ";" and
        /// logging each executed statement while advancing Pb_Download. The bar's maximum is the
        /// file's line count, but each executed statement adds one, so the bar can stop short of
        /// full. The Error handler sets the result to false first; the final TrySetResult(true)
        /// then does nothing, because the source is already completed.
        /// </summary>
        private Task<Boolean> RunMySqlScriptAsync(string sqlFile, string db_)
        {
            TaskCompletionSource<Boolean> tcs = new TaskCompletionSource<bool>();

            int lineCount = File.ReadLines(sqlFile).Count();
            int countLine = 0;
            this.InvokeIfRequired(code =>
            {
                ResetProgress(lineCount);
            });
            ResetProgress(lineCount);
            var text = File.ReadAllText(sqlFile);

            using (var conn = new MySqlConnection("server=localhost;database=" + db_ + ";port=3306;user=xLab;password=<db-password>"))
            {
                var script = new MySqlScript(conn, File.ReadAllText(sqlFile))
                {
                    Delimiter = ";",
                };

                script.Error += (sender, e) => 
                {
                    this.InvokeIfRequired(code =>
                    {
                        rtbAdd("Exception: " + e.Exception.ToString(), true);
                    });
                    tcs.TrySetResult(false);
                    return; 
                };


                script.ScriptCompleted += (sender, e) => 
                {
                    this.InvokeIfRequired(code =>
                    {
                        rtbAdd("Script Completed");
                    });
                    rtbAdd("Script Completed");
                    return; 
                };


                // MySqlScript raises this during Execute on the calling thread, so countLine is
                // updated in order, once per statement.
                script.StatementExecuted += (sender, e) =>
                {
                    this.InvokeIfRequired(code =>
                    {
                        IncProgress(++countLine);
                        rtbAdd("Executed Stmt: " + e.StatementText);
                        

                    });
                    return;
                };
                script.Execute();

            }

            tcs.TrySetResult(true);
            return tcs.Task;
        }
        private void btn_Done_Click(object sender, EventArgs e)
        {
            Close();
        }


        /// <summary>
        /// Loads every row of the portal database's clients table except the DEFAULT_DB_NAME entry
        /// into m_ClientList, replacing the previous list.
        /// </summary>
        private void GetClientList()
        {
            string sql = @"
SELECT
    *
FROM
    `clients`
WHERE 
    db_name != '" + DEFAULT_DB_NAME + @"'
";

            m_ClientList = DtRead("portal",sql).ConvertToList<PortalClientsDto>();
        }

        /// <summary>
        /// Opens a new connection to database dbName_ for each call and loads the whole result into
        /// a DataTable. The using blocks close the connection before the table is returned.
        /// Connection or query errors propagate to the caller.
        /// </summary>
        public DataTable DtRead(string dbName_, string sql_)
        {
            string cs = @"server=localhost;user=xLab;pwd=<db-password>;database=" + dbName_ + ";";
            DataTable dt = new DataTable();
            using (MySqlConnection con = new MySqlConnection(cs))
            {
                using (MySqlCommand cmd = new MySqlCommand(sql_, con))
                {
                    con.Open();
                    dt.Load(cmd.ExecuteReader());
                }
            }
            return dt;
        }

        private void btn_BrowseToBackupFolder_Click(object sender, EventArgs e)
        {
            // Cleared first, so a cancelled dialog leaves the field empty, while the text box
            // keeps its old text. Backup reads the text box, not this field.
            m_BackupFolderName = string.Empty;
            FolderBrowserDialog fb = new FolderBrowserDialog();

            if (fb.ShowDialog() == DialogResult.OK)
            {
                m_BackupFolderName = fb.SelectedPath;
                tb_BackupFolder.Text = m_BackupFolderName;
            }
        }

        /// <summary>
        /// Checks the folder in the text box, reloads the clients, then writes one file per
        /// database named &lt;db_name&gt;.sql into that folder. Each existing file is deleted
        /// first. The bar's maximum is the client count and it moves up before each backup, so it
        /// is full once the last database starts; with no clients the loop is skipped.
        /// </summary>
        async private void btn_Backup_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(tb_BackupFolder.Text))
            {
                err_Backup.SetError(tb_BackupFolder, "You must specify a directory path to save backups");
                return;
            }
            if (!Directory.Exists(tb_BackupFolder.Text))
            {
                err_Backup.SetError(tb_BackupFolder, "Directory path does not exist");
                return;
            }
            GetClientList();

            Pb_DataBaseBackup.Minimum = 0;
            Pb_DataBaseBackup.Maximum = m_ClientList.Count;
            Pb_DataBaseBackup.Value = 0;


            this.InvokeIfRequired(code =>
            {
                rtbAdd(rtb_BackUp, "Backing Up started");
            });

            foreach (var client in m_ClientList)
            {

                this.InvokeIfRequired(code =>
                {
                    Pb_DataBaseBackup.Value++;
                });

                string file = tb_BackupFolder.Text + "\\" + client.db_name + ".sql";
                if (File.Exists(file))
                {
                    File.Delete(file);
                }
                this.InvokeIfRequired(code =>
                {
                    rtbAdd(rtb_BackUp, "Backing Up " + client.db_name);
                });
                await Backup(file, client.db_name);

            }

            this.InvokeIfRequired(code =>
            {
                rtbAdd(rtb_BackUp, "Backing Up Completed!");
            });
        }

        /// <summary>
        /// Exports one database to file_ with the MySqlConnector MySqlBackup class.
        /// AddCreateDatabase writes a CREATE DATABASE statement into the dump, so the file can
        /// recreate the database on restore. The work finishes before the completed task is
        /// returned.
        /// </summary>
        private Task<Boolean> Backup(string file_, string dbName_)
        {
            TaskCompletionSource<Boolean> tcs = new TaskCompletionSource<bool>();
            tcs.SetResult(true);
            using (MySqlConnector.MySqlConnection conn = new MySqlConnector.MySqlConnection(
            "server=localhost;user=xLab;pwd=<db-password>;database=" + dbName_ + ";"))
            {
                using (MySqlConnector.MySqlCommand cmd = new MySqlConnector.MySqlCommand())
                {
                    using (MySqlBackup mb = new MySqlBackup(cmd))
                    {
                        cmd.Connection = conn;
                        conn.Open();
                        mb.ExportInfo.AddCreateDatabase = true;
                        mb.ExportToFile(file_);
                        conn.Close();
                    }
                }
            }

            return tcs.Task;

        }

        async private void btn_CreatePhysicianUsers_Click(object sender, EventArgs e)
        {
            await CreatePhysicianUsers();
        }

        /// <summary>
        /// Gives the physicians of the selected client a portal user when none has their code. It
        /// lists physicians with no user whose user_code equals physician_code. If a user with the
        /// same first and last name already exists, that physician is skipped. Otherwise it inserts
        /// a user and changes the physician's id to the new user_id, which links the two. Returns
        /// false only when an exception is caught.
        /// </summary>
        private Task<Boolean> CreatePhysicianUsers()
        {
            TaskCompletionSource<Boolean> tcs = new TaskCompletionSource<bool>();
            tcs.SetResult(true);

            if (cb_Clients.SelectedIndex < 1)
            {
                return tcs.Task;
            }

            clientItems ci = (clientItems)cb_Clients.SelectedItem;

            // The client database name is formed as "cl" followed by the selected item's
            // client_id.
            string dbname = "cl" + ci.client_id;


            try
            {

                using (MySqlClientProxy proxy = new MySqlClientProxy(dbname))
                {
                    string sqlUserTableAutoId = @"
SELECT `AUTO_INCREMENT`
FROM  INFORMATION_SCHEMA.TABLES
WHERE TABLE_NAME   = 'user'
AND TABLE_SCHEMA = '" + MySqlHelper.EscapeString(dbname) + "';";

                    int newPhysicianId = proxy.GetScalarInt(sqlUserTableAutoId);
                    string sqlPhyTableAutoId = @"
SELECT `AUTO_INCREMENT`
FROM  INFORMATION_SCHEMA.TABLES
WHERE TABLE_NAME   = 'physicians'
AND TABLE_SCHEMA = '" + MySqlHelper.EscapeString(dbname) + "';";
                    int newUserId = proxy.GetScalarInt(sqlUserTableAutoId);

                     string sqlDropTempTable = @"
DROP TABLE IF EXISTS tphyuser;
";
                    // Clears any tphyuser left behind by an earlier run. This method does not drop
                    // the table at the end, so it stays until the next run or Update21050701.
                    proxy.NonQuery(sqlDropTempTable);

                    string sqlTempTable = @"
CREATE TABLE `tphyuser` AS
SELECT 
p.physician_id, p.physician_code, physician_lname, physician_fname
FROM `physicians` p
LEFT JOIN `user` u ON u.user_code = p.physician_code
WHERE u.user_code IS NULL;
";
                    proxy.NonQuery(sqlTempTable);

                    string sqlList = @"
SELECT
    *
FROM
    `tphyuser`";

                    DataTable dt = proxy.DtQuery(sqlList);
                    if (dt.Rows.Count == 0)
                    {
                        return tcs.Task;
                    }

                    List<WebPortalUserExt> newPhysicians = new List<WebPortalUserExt>();
                    foreach (DataRow row in dt.Rows)
                    {
                        // check to make sure name doesnt already exist

                        string sqlMatchName = @"
SELECT
    COUNT(*)
FROM
    `user`
WHERE
    `user_lname` = @LNAME
AND
    `user_fname` = @FNAME";
                        proxy.ClearParameters();
                        proxy.AddWithValue("@LNAME", row.ToDbString("physician_lname"), eStringAfiOptions.TruncateLongStrings);
                        proxy.AddWithValue("@FNAME", row.ToDbString("physician_fname"), eStringAfiOptions.TruncateLongStrings);
                        // A count of 0 means no user has these exact names. Physicians whose name
                        // already matches a user are skipped and keep their current physician_id.
                        if (proxy.GetScalarInt(sqlMatchName) <= 0)
                        {

                            // We need to insert a new user row
                            WebPortalUser portalUser = new WebPortalUser()
                            {
                                enabled = true,
                                user_code = row.ToDbString("physician_code"),
                                user_fname = row.ToDbString("physician_fname"),
                                user_lname = row.ToDbString("physician_lname"),
                                username = row.ToDbString("physician_code"),
                                action_name = "/portal/inbox"
                            };

                            string strPwd = "#" + row.ToDbString("physician_code") + "#";
                            // New users get only the Inbox, Dashboard and Logout rights, and the
                            // permission list stored below is derived from that same ACL value.
                            portalUser.acl = WebPortalUser.eACL.Inbox | WebPortalUser.eACL.Dashboard | WebPortalUser.eACL.Logout;
                            portalUser.Permissions = WebPortalUser.PermissionList.FromAcl((int)portalUser.acl);
                            // Only the result of PasswordHash.HashPassword is stored, never the
                            // plain password.
                            portalUser.password = PasswordHash.HashPassword(strPwd);
                            string strSql = @"
INSERT INTO
    `user`
SET
    `enabled` = @Enabled,
    `user_code` = @Code,
    `user_fname` = @Fname,
    `user_lname` = @Lname,
    `full_name` = @Fullname,
    `username` = @UserName,
    `password` = @Password,
    `action_name` = @ActionName,
    `permissions` = @Permissions
";
                            proxy.ClearParameters();
                            proxy.AddWithValue("@Enabled", portalUser.enabled, eStringAfiOptions.TruncateLongStrings);
                            proxy.AddWithValue("@Code", portalUser.user_code, eStringAfiOptions.TruncateLongStrings);
                            proxy.AddWithValue("@Fname", portalUser.user_fname, eStringAfiOptions.TruncateLongStrings);
                            proxy.AddWithValue("@Lname", portalUser.user_lname, eStringAfiOptions.TruncateLongStrings);
                            proxy.AddWithValue("@Fullname", portalUser.user_fname + " " + portalUser.user_lname, eStringAfiOptions.TruncateLongStrings);
                            proxy.AddWithValue("@UserName", portalUser.user_code, eStringAfiOptions.TruncateLongStrings);
                            proxy.AddWithValue("@Password", portalUser.password, eStringAfiOptions.TruncateLongStrings);
                            proxy.AddWithValue("@ActionName", portalUser.action_name, eStringAfiOptions.TruncateLongStrings);
                            proxy.AddWithValue("@Permissions", portalUser.Permissions.Serialize(), eStringAfiOptions.TruncateLongStrings);

                            // Insert's return value becomes the new user's id, which the UPDATE
                            // below copies into physician_id.
                            portalUser.user_id = proxy.Insert(strSql);

                            // update the physician*
                            string updateSql = @"
UPDATE `physicians`
SET
    `physician_id` = @NEWID
WHERE
    `physician_id` = @OLDID
";
                            proxy.ClearParameters();
                            proxy.AddWithValue("@NEWID", portalUser.user_id, eStringAfiOptions.TruncateLongStrings);
                            proxy.AddWithValue("@OLDID", row.ToInt("physician_id", true), eStringAfiOptions.TruncateLongStrings);
                            proxy.Update(updateSql);



                        }




                    }


                }



            }
            catch (Exception ex)
            {

                this.InvokeIfRequired(code =>
                {
                    rtbAdd("Exception: " + ex.Message, true);
                });
                return Task.FromResult(false);
                
            }

            return tcs.Task;
        }

        private void btn_RestoreBrowse_Click(object sender, EventArgs e)
        {
            // Cleared before the dialog opens, so cancelling disables Restore. Unlike Backup,
            // Restore uses only this field, so a path typed into the text box is ignored.
            m_RestoreFolderName = string.Empty;
            FolderBrowserDialog fb = new FolderBrowserDialog();

            if (fb.ShowDialog() == DialogResult.OK)
            {
                m_RestoreFolderName = fb.SelectedPath;
                tb_RestoreFolder.Text = m_RestoreFolderName;
            }
        }

        /// <summary>
        /// Restores every .sql file in the chosen folder in Directory.GetFiles order, and stops at
        /// the first file whose Restore result is false.
        /// </summary>
        async private void btn_Restore_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(m_RestoreFolderName))
            {
                return;
            }
            string[] sqlFileList = Directory.GetFiles(m_RestoreFolderName, "*.sql");

            this.InvokeIfRequired(code =>
            {
                rtbAdd(rtb_Restore, string.Format("Restoring {0} Files", sqlFileList.Length));
            });

            foreach (var script in sqlFileList)
            {
                this.InvokeIfRequired(code =>
                {
                    rtbAdd(rtb_Restore, "Restoring from " + script);
                });
                

                if (!(await Restore(script)))
                {
                    return;

                }
                
                
            }

        }

        /// <summary>
        /// Adds "IF EXISTS" to every DROP DATABASE line that does not already have it, writes the
        /// lines back over the original file, then runs the file statement by statement. For
        /// example, "DROP DATABASE `cl1`;" becomes "DROP DATABASE IF EXISTS `cl1`;". The connection
        /// names no database, so the script's own statements choose the target. As in
        /// RunMySqlScriptAsync, a false set by the Error handler is kept, and Pb_Restore moves one
        /// step per executed statement.
        /// </summary>
        private Task<Boolean> Restore(string scriptFile_)
        {
            TaskCompletionSource<Boolean> tcs = new TaskCompletionSource<bool>();

            int lineCount = File.ReadLines(scriptFile_).Count();
            var lines = File.ReadAllLines(scriptFile_);

            for (int i = 0; i < lines.Length; ++i)
            {
                if (lines[i].Contains("DROP DATABASE") && !lines[i].Contains("IF EXISTS"))
                {
                    lines[i] = lines[i].Replace("DROP DATABASE", "DROP DATABASE IF EXISTS");

                }
            }

            // The rewrite is saved into the backup file itself, so running it again finds "IF
            // EXISTS" already present and leaves those lines as they are.
            File.WriteAllLines(scriptFile_, lines);

            int countLine = 0;
            this.InvokeIfRequired(code =>
            {
                ResetProgress(Pb_Restore, lineCount);
            });
            var text = File.ReadAllText(scriptFile_);

            using (var conn = new MySqlConnection("server=localhost;port=3306;user=xLab;password=<db-password>"))
            {
                var script = new MySqlScript(conn, File.ReadAllText(scriptFile_))
                {
                    Delimiter = ";",
                };

                script.Error += (sender, e) =>
                {
                    this.InvokeIfRequired(code =>
                    {
                        rtbAdd(rtb_Restore, "Exception: " + e.Exception.ToString(), true);
                    });
                    tcs.TrySetResult(false);
                    return;
                };


                script.ScriptCompleted += (sender, e) =>
                {
                    this.InvokeIfRequired(code =>
                    {
                        rtbAdd(rtb_Restore, "Script Completed");
                    });
                    rtbAdd(rtb_Restore, "Script Completed");
                    return;
                };


                script.StatementExecuted += (sender, e) =>
                {
                    this.InvokeIfRequired(code =>
                    {
                        IncProgress(Pb_Restore, ++countLine);
                        rtbAdd(rtb_Restore, "Executed Stmt: " + e.StatementText);


                    });
                    return;
                };
                script.Execute();

            }

            tcs.TrySetResult(true);
            return tcs.Task;
        }

        /// <summary>
        /// For each client it lists sample/test/ICD rows that have an ICD link, ordered by
        /// sample_id. For every row it then reads the xLab samples with the same accession number,
        /// together with their orders, tests and ICD codes. lastsampleId follows the current
        /// sample, but the second query runs once per row, not once per sample.
        /// </summary>
        private void btn_ClientXlabIcd_Click(object sender, EventArgs e)
        {
            GetClientList();
            foreach (var client in m_ClientList)
            {
                string sql1 = @"
SELECT
s.sample_id, ts.ts_code,i.code, i.description
FROM sample s
LEFT JOIN orders o ON o.sample_sid = s.sid
LEFT JOIN order_icd oi ON oi.oid = o.order_id
LEFT JOIN icd i ON i.idx = oi.icd_idx
LEFT JOIN systests ts ON ts.ts_id = o.test
WHERE oi.icd_idx IS NOT NULL
ORDER BY s.sample_id;";
                DataTable dt1 = DtRead(client.db_name, sql1);
                string lastsampleId = string.Empty;
                foreach (DataRow row in dt1.Rows)
                {

                    if (lastsampleId != row.ToDbString("sample_id"))
                    {
                        lastsampleId = row.ToDbString("sample_id");
                       

                    }

                    string sql2 = @"
SELECT
 s.s_accno, s.s_id, o.o_testid, ts.ts_code, ox.x_icd
FROM `xlab`.`samples` s
LEFT JOIN `xlab`.`orders` o ON o.o_sid = s.s_id
LEFT JOIN `xlab`.`teststatic` ts ON ts.ts_id = o.o_testid
LEFT JOIN `xlab`.`xordtoicd` ox ON ox.x_oid = o.o_id
WHERE s.s_accno = '" + MySqlHelper.EscapeString(lastsampleId) + @"';
";
                    DataTable dt2 = DtRead("xLab", sql2);
                }


            }
        }

        /// <summary>
        /// For each client it finds "last,first" names shared by more than one patient. For each
        /// such name it reads the patients with that last name, first name, sex and date of birth.
        /// The sex and date of birth come from the single row MySQL returns for the group.
        /// </summary>
        private void btn_MergePatients_Click(object sender, EventArgs e)
        {
            GetClientList();
            foreach (var client in m_ClientList)
            {
                string sql1 = @"
SELECT p.patient_id, patient_mrn, patient_dob,patient_sex, 
CONCAT(patient_lname,',',patient_fname) AS 'patientfullname'
FROM patient p
GROUP BY patientfullname
HAVING COUNT(*) > 1;
";
                DataTable dt1 = DtRead(client.db_name, sql1);

                foreach (DataRow row in dt1.Rows)
                {
                    // Splitting on "," puts the last name in index 0 and the first name in index
                    // 1, which holds only when neither name contains a comma.
                    var fullname = row.ToDbString("patientfullname").Split(',');

                    string sql2 = @"
SELECT
    p.patient_id, patient_mrn, patient_dob,patient_sex, 
    CONCAT(patient_lname,',',patient_fname) AS 'patientfullname'
FROM
    patient p
WHERE
    p.patient_lname = '" + MySqlHelper.EscapeString(fullname[0]) + @"'
AND
    p.patient_fname = '" + MySqlHelper.EscapeString(fullname[1]) + @"'
AND
    p.patient_sex = '" + MySqlHelper.EscapeString(row.ToDbString("patient_sex")) + @"'
AND
    p.patient_dob = '" + MySqlHelper.EscapeString(row.ToDbString("patient_dob")) + @"'

";
                    DataTable dt2 = DtRead(client.db_name, sql2);
                }




            }
        }

        /// <summary>
        /// A source and destination path pair.
        /// </summary>
        public class xCopyApps
        {
            public string SourcePath { get; set; }
            public string DestPath { get; set; }

            public xCopyApps()
            { }
        }

        /// <summary>
        /// One database name and its ordered list of script paths, as built by GetClientScripts.
        /// </summary>
        public class Scripts
        {
            public string dbName { get; set; }
            public List<string> scripts { get; set; } = new List<string>();
        }

        /// <summary>
        /// Row shape for the xportalclient query; the property names match its column names so that
        /// ConvertTo can map them.
        /// </summary>
        private class clients
        {
            public string clientId { get; set; }
            public string name { get; set; }
        }

        /// <summary>
        /// Items shown in cb_Clients by client_name. The placeholder item has a null client_id, and
        /// CreatePhysicianUsers builds the database name from client_id.
        /// </summary>
        private class clientItems
        {
            public string client_id { get; set; }
            public string client_name { get; set; }
        }
    }
}
