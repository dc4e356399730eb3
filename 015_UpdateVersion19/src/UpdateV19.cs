/*
 * Runs an in-place version 19 upgrade from a Windows Forms window. When the form is shown, it
 * resolves the data, program and backup folders, wires the logger to the rich text box and
 * progress bar, and waits for the client process to close. Start then runs one sequence on a
 * thread-pool task: read version data, build the copy list and the pending migration scripts,
 * check free disk space, clone the data and program folders to backups, dump the databases, run
 * the scripts, stop the services, copy the new files over the install and restart the services.
 * Fields carry state from the Shown handler into Start, and most failures log an error and return,
 * so the later steps do not run. Clone progress arrives through stateChanged and backup output
 * through the IBackupCallBack methods; each one marshals to the UI thread before it touches a
 * control.
 */
using AsyncTypes;
using BackUpMySqlDb;
using DirectoryClone;
using Extensions;
using LoggingAndProgress;
using ManagerTextStyle;
using MySql.Conn;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using prineTia.Framework;
using xLab;
using xLab.Enums;

namespace UpdateVersion19
{
    public partial class UpdateV19 : Form, IBackupCallBack
    {
        private class XmlNames
        {
            public const string QueryServer = @"QueryServer";
            public const string QueryClient = @"QueryClient";
            public const string DateServer = @"DataServer";
            public const string Xlab = @"xLab";
        }
        /// <summary>
        /// One folder copy in the update. CloneDirAsync clones the whole SourcePath tree, taken
        /// from the version 19 redistributables folder, onto DestPath.
        /// </summary>
        public class xCopyApps
        {
            public string SourcePath { get; set; }
            public string DestPath { get; set; }
        }
        public class ResultUpdate
        {
            public string s_accno { get; set; }
            public int? pt_facility { get; set; }
            public string rs_code { get; set; }
            public int? dev_id { get; set; }
            public int? inst_devid { get; set; }
            public int? r_id { get; set; }
        }
        ManagerTextStyle.TextStyleManager tsm;
        /// <summary>
        /// Filled during Start and applied, in insertion order, only after the backups, database
        /// steps and service stop have all succeeded.
        /// </summary>
        List<xCopyApps> m_CopyApps = new List<xCopyApps>();
        string m_ProgramDataPath = string.Empty;
        string m_TorsaLorProgramDataPath = string.Empty;
        string m_ProgramFilesPath = string.Empty;
        string m_TorsaLorProgramPath = string.Empty;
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
        /// <summary>
        /// The single log sink for the form. It is bound to rtb_Progress, Pb_Download and a log
        /// file in the Shown handler, so every rtbAdd call depends on that handler having run.
        /// </summary>
        LogProg m_LogP = new LogProg();
        /// <summary>
        /// The server address is read from the client settings when the form is constructed, and
        /// both connection strings built in Start use it.
        /// </summary>
        string m_QsUrl = MySqlClient.ClientSettings.Url;
        string m_WebPortalUrl = string.Empty;
        string m_DbRootCn = string.Empty;
        /// <summary>
        /// Holds the highest schema_version read from the versions table. GetUpdateScripts uses it
        /// as the exclusive lower bound when picking scripts.
        /// </summary>
        string m_SchemaVersion = string.Empty;
        /// <summary>
        /// Set in the Shown handler when the client executable exists; it gates the three client
        /// copy sets.
        /// </summary>
        bool m_HasxLab;
        /// <summary>
        /// Set only when the database service is registered; it gates the version read, the script
        /// selection, the database backup and the script runs.
        /// </summary>
        bool m_HasMySql;
        bool m_HasLORVOLIX;
        bool m_HasWP2;
        List<string> m_UpdateScripts = new List<string>();
        public UpdateV19()
        {
            InitializeComponent();
        }
        private void Update19_Shown(object sender, EventArgs e)
        {
            // Every data path hangs off the common application data folder, so the paths are the
            // same for every user on the machine.
            m_ProgramDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TorsaLor");
            m_xDataServerXmlPath = Path.Combine(m_ProgramDataPath, @"xDataServer");
            m_DataServerAppIdPath = Path.Combine(m_ProgramDataPath, @"xDataServer");
            m_xLabXmlPath = Path.Combine(m_ProgramDataPath, @"xLab");

            // The program root is built from a fixed drive and folder name rather than read from
            // the environment.
            m_ProgramFilesPath = Path.Combine(@"C:\", "Program Files");
            m_TorsaLorProgramPath = Path.Combine(m_ProgramFilesPath, @"TorsaLor");

            m_ProgramDataBackup = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "xLabDataBackup");
            m_ProgramFilesBackup = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "xLabProgramBackup");
            m_MySqlExe = Path.Combine(m_ProgramFilesPath, "MySQL", "MySQL Server 5.5", "bin", "mysql.exe");
            string path = Application.ExecutablePath;
            m_Redistributables = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TorsaLor", "Version19");

            // The logger's targets and log file are set up before the first rtbAdd call below.
            tsm = new TextStyleManager(rtb_Progress);
            m_LogP.rtb_Progress = rtb_Progress;
            m_LogP.Pb = Pb_Download;
            m_LogP.m_LogFilePath = Path.Combine(m_ProgramDataPath, "UpdateLog");
            m_LogP.createLogFile("UpdateV19");

            m_LogP.rtbAdd("Working Dir: " + Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), false);
            if (ApplicationExists(Path.Combine(m_TorsaLorProgramPath, "xLab", "bin"), "xLab.exe"))
            {
                m_HasxLab = true;
                m_LogP.rtbAdd("Verifying that xLab is not running ->", false);
                // Retry checks the process list again. Any other answer leaves the handler before
                // the button states below are set.
                while (IsProcessOpen("xLab")) //wait till user closes the xLab process
                {
                    if (MessageBox.Show("xLab is currently running.  Please close xLab.", "WARNING", MessageBoxButtons.RetryCancel) != DialogResult.Retry)
                        return;
                }
            }
            // Done stays disabled until Start reaches the service stage. It is enabled again when
            // stopping the services fails, when a copy fails, or when the update completes.
            btn_Start.Enabled = true;
            btn_Done.Enabled = false;
        }
        /// <summary>
        /// Progress callback passed to every CloneDirAsync call. It is invoked from the cloning
        /// task, so each update goes through InvokeIfRequired. The msg argument and all other
        /// states are ignored.
        /// </summary>
        private void stateChanged(State state, string msg, long v1, long v2)
        {
            switch (state)
            {
                case State.START:
                    // v1 is the item count for the coming clone and sets the progress bar range;
                    // each PROCESSING event advances it by one.
                    this.InvokeIfRequired(code => { Pb_Download.Reset((int)v1); });
                    break;
                case State.PROCESSING:
                    this.InvokeIfRequired(code => { Pb_Download.Inc(); });
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// The handler is async void. Start is disabled first so the sequence cannot start twice,
        /// and the whole body runs inside Task.Run, so any return inside the lambda ends the update
        /// at that step.
        /// </summary>
        private async void btn_Start_Click(object sender, EventArgs e)
        {
            btn_Start.Enabled = false;

            await Task.Run(async () =>
            {
                m_HasMySql = false;
                // The database steps depend on the database service being registered. Without it
                // m_HasMySql stays false, and the database backup and the scripts are skipped
                // later.
                if (ServiceInstaller.ServiceIsInstalled("MYSQL_TORSALOR"))
                {
                    m_HasMySql = true;
                    try
                    {
                        // Connects to the database server of xQueryClient.xml on port 3306 with the xLab account.
                        m_DbRootCn = "server=" + m_QsUrl + ";port= 3306;uid= xLab;pwd=YOUR_DB_PASSWORD";
                        MySqlCon cs = new MySqlCon();
                        string scriptDbRead = @"
SELECT 
    ver_major, ver_minor, ver_build, ver_revision
FROM 
    xLab.versions
ORDER BY ver_dt DESC";
                        // Only the row count of this result is used. The version numbers it reads
                        // are not kept.
                        DataTable dtVersion = await cs.DtQueryAsync(m_DbRootCn, scriptDbRead);
                        // With no rows the update stops here, before any folder is cloned or any
                        // service is touched.
                        if (dtVersion.Rows.Count == 0)
                        {
                            //no version information, its not possible to apply the update
                            this.InvokeIfRequired(code => m_LogP.rtbAdd("Version information is missing, cannot perform an update", true));
                            btn_Start.Enabled = false;
                            return;
                        }
                        // The newest migration applied; only the scripts named after it run.
                        string scriptSchemaRead = @"
SELECT schema_version FROM xLab.versions
WHERE schema_version IS NOT NULL
ORDER BY schema_version DESC";
                        DataTable dtSchema = await cs.DtQueryAsync(m_DbRootCn, scriptSchemaRead);
                        // Rows are sorted descending, so row 0 holds the highest schema_version in
                        // the column's database ordering.
                        if (dtSchema.Rows.Count > 0)
                            m_SchemaVersion = dtSchema.Rows[0].ToDbString("schema_version");
                        // The warning is set only when both reads succeed; a read error skips it.
                        lbl_Warning.Text = "\r\nWARNING BEFORE PROCEEDING:  \r\nYou are Updating the xLab Server.  It is essential that\r\nALL Workstations (both local and remote) are logged out!\r\nYou must also update ALL workstations (both local and remote).";
                    }
                    catch (Exception ex)
                    {
                        this.InvokeIfRequired(code => m_LogP.rtbAdd("Error reading database\r\n" + ex.Message, true));
                    }
                }

                //if the user has installed to non-default directory none of the below will function correctly !
                if (m_HasxLab && ApplicationExists(Path.Combine(m_TorsaLorProgramPath, "xLab", "bin"), "xLab.exe"))
                {
                    // Client binaries, help files and the report cache are copied as three
                    // separate sets, and the last two go into the data folder.
                    m_CopyApps.Add(new xCopyApps { SourcePath = Path.Combine(m_Redistributables, "xLab", "xLab"), DestPath = Path.Combine(m_TorsaLorProgramPath, "xLab", "bin") });
                    m_CopyApps.Add(new xCopyApps { SourcePath = Path.Combine(m_Redistributables, "xLabHelp", "xLabHelp"), DestPath = Path.Combine(m_ProgramDataPath, "Help") });
                    m_CopyApps.Add(new xCopyApps { SourcePath = Path.Combine(m_Redistributables, "Reports", "Reports"), DestPath = Path.Combine(m_ProgramDataPath, "ReportCache") });
                }
                // DataServer and prineTia are updated only when the service is registered and its
                // executable is present.
                if (ServiceInstaller.ServiceIsInstalled("xDataServer") && ApplicationExists(Path.Combine(m_TorsaLorProgramPath, "xDataServer", "bin"), "DataServer.exe"))
                    m_CopyApps.Add(new xCopyApps { SourcePath = Path.Combine(m_Redistributables, "DataServer", "DataServer"), DestPath = Path.Combine(m_TorsaLorProgramPath, "xDataServer", "bin") });
                if (ServiceInstaller.ServiceIsInstalled("prineTia") && ApplicationExists(Path.Combine(m_TorsaLorProgramPath, "prineTia", "bin"), "prineTia.Core.exe"))
                    m_CopyApps.Add(new xCopyApps { SourcePath = Path.Combine(m_Redistributables, "prineTia", "prineTia"), DestPath = Path.Combine(m_TorsaLorProgramPath, "prineTia", "bin") });

                // Only scripts in the v19.0.0 migrations folder are considered. Directory.GetFiles
                // throws if that folder does not exist.
                if (m_HasMySql)
                    m_UpdateScripts = GetUpdateScripts(Path.Combine(m_Redistributables, "DbMigrationScripts", "DbMigrationScripts", "migrations", "v19.0.0"), m_SchemaVersion);


                this.InvokeIfRequired(code => m_LogP.rtbAdd("Calculating Disk Space Requirements", false));
                // The space check comes before any backup folder is deleted, so a shortage ends
                // the update with nothing changed.
                if (!await CalculateDiskSpaceRequirements())
                {
                    this.InvokeIfRequired(code => m_LogP.rtbAdd("Insufficient free disk space to perform the Migration", true));
                    return;
                }
                this.InvokeIfRequired(code => Pb_Download.Visible = true);

                this.InvokeIfRequired(code => m_LogP.rtbAdd("Deleting Previous Backup Directory to " + m_ProgramFilesBackup, false));
                // An old backup is deleted only when running elevated; otherwise any existing data
                // backup folder is left in place before the clone.
                if (Program.fRunElevated && Directory.Exists(m_ProgramDataBackup))
                    Directory.Delete(m_ProgramDataBackup, true);

                this.InvokeIfRequired(code => m_LogP.rtbAdd("Copying the TorsaLor Data Directory to " + m_ProgramDataBackup, false));
                // The data folder is cloned before the program folder, and each clone drives the
                // progress bar through stateChanged.
                if (!await CloneDirectory.CloneDirAsync(m_ProgramDataPath, m_ProgramDataBackup, new Action<State, string, long, long>(stateChanged)))
                {
                    this.InvokeIfRequired(code => m_LogP.rtbAdd("Failed Copying the TorsaLor Data Directory to " + m_ProgramDataBackup, true));
                    return;
                }

                this.InvokeIfRequired(code => m_LogP.rtbAdd("Deleting Previous Backup Program Directory to " + m_ProgramFilesBackup, false));
                if (Program.fRunElevated && Directory.Exists(m_ProgramFilesBackup))
                    Directory.Delete(m_ProgramFilesBackup, true);

                this.InvokeIfRequired(code => m_LogP.rtbAdd("Copying the TorsaLor Program Directory to " + m_ProgramFilesBackup, false));
                if (!await CloneDirectory.CloneDirAsync(m_TorsaLorProgramPath, m_ProgramFilesBackup, new Action<State, string, long, long>(stateChanged)))
                {
                    this.InvokeIfRequired(code => m_LogP.rtbAdd("Failed Copying the TorsaLor Program Directory to " + m_ProgramDataBackup, true));
                    return;
                }

                if (m_HasMySql)
                {
                    // Same connection string as the one built for the version read.
                    m_DbRootCn = "server=" + m_QsUrl + ";port= 3306;uid= xLab;pwd=YOUR_DB_PASSWORD";
                    this.InvokeIfRequired(code => m_LogP.rtbAdd("Backing up all databases, THIS CAN TAKE SEVERAL MINUTES, BE PATIENT", tsm.Todo));
                    // The dumps are written into the data backup folder. A failed dump returns
                    // before any script runs or any service stops.
                    var resp = await DbBackup(m_DbRootCn, m_ProgramDataBackup);
                    if (!resp.Success)
                        return;

                    MySqlCon cs = new MySqlCon();
                    // Messages that arrive with fVerbose set advance the progress by one step each
                    // in OnDataReceived. That matches the line count used as the range below.
                    BackUp bu = new BackUp(this, true); //dont use BackUp un verbosly
                    foreach (string script in m_UpdateScripts)
                    {
                        this.InvokeIfRequired(code =>
                        {
                            // The progress range is the script's line count; for example, a
                            // 250-line script resets the bar to 250 steps. The file is read inside
                            // the UI-thread delegate.
                            int co = File.ReadAllLines(script).Length;
                            m_LogP.rtbAdd("Running Script " + script, false);
                            m_LogP.ResetProgress(co);
                        });
                        // A failed script ends the update before the services stop or any file is
                        // copied, and later scripts do not run.
                        if (!await bu.RunScriptDb("xLab", script))
                            return;
                    }
                }

                // StopService reports success without stopping anything when not running elevated,
                // so the copies then run against live services.
                if (!StopService()) //this will stop prinetia and dataserver
                {
                    btn_Done.Enabled = true;
                    return;
                }
                // Each copy set replaces files in place; a failure restarts the services and
                // returns, leaving the program folder possibly partly updated.
                foreach (xCopyApps copyApp in m_CopyApps)
                {
                    if (!await CloneDirectory.CloneDirAsync(copyApp.SourcePath, copyApp.DestPath, new Action<State, string, long, long>(stateChanged)))
                    {
                        this.InvokeIfRequired(code =>
                        {
                            m_LogP.rtbAdd("Failed Copying " + copyApp.SourcePath + " to " + copyApp.DestPath, true);
                            btn_Done.Enabled = true;
                        });
                        StartServices();
                        return; //any exceptions, bad port, bad etc....
                    }
                }
                // The services start again once every copy set has finished. Any start failure is
                // only logged inside StartServices.
                StartServices();
                this.InvokeIfRequired(code =>
                {
                    m_LogP.rtbAdd("UPDATE COMPLETE!", tsm.Success);
                    Pb_Download.Visible = false;
                    btn_Done.Enabled = true;
                });
            });            
        }
        /// <summary>
        /// retreive the scripts in the database migration folder whose names come after the
        /// current schema version, in name order
        /// </summary>
        public static List<string> GetUpdateScripts(string path, string currentVersion)
        {
            // Example: with currentVersion "0003_b", the files 0002_a.sql, 0003_b.sql and
            // 0004_c.sql yield only 0004_c.sql, because a name equal to the current version is not
            // greater. The comparison is ordinal on the bare name, so "10_x" orders before "9_y"
            // and numeric prefixes must share one width.
            List<string> scripts = new List<string>();
            foreach (string fn in Directory.GetFiles(path, "*.sql"))
            {
                var script = Path.GetFileNameWithoutExtension(fn);
                if (string.Compare(script, currentVersion, StringComparison.Ordinal) > 0)
                    scripts.Add(fn);
            }
            // Directory.GetFiles does not guarantee any order, so this sort fixes the order in
            // which the scripts run.
            scripts.Sort(StringComparer.Ordinal);
            return scripts;
        }
        public static bool ApplicationExists(string appfolder_, string appExe_)
        {
            // Returning false here avoids Path.Combine throwing on a null part.
            if (string.IsNullOrEmpty(appfolder_) || string.IsNullOrEmpty(appExe_))
                return false;
            string exeFullPath = Path.Combine(appfolder_, appExe_);

            return File.Exists(exeFullPath);
        }
        public static bool IsProcessOpen(string name)
        {
            // The name is matched without the .exe extension, against processes in every session
            // on the local machine.
            Process[] proc = Process.GetProcessesByName(name);
            if (proc.Length > 0)
                return true;
            return false;
        }
        /// <summary>
        /// Doubles backslashes and single quotes so a value can sit inside a single-quoted MySQL
        /// literal; for example, a'b becomes a''b. Null gives an empty string.
        /// </summary>
        private static string SqlQuote(string value)
        {
            if (value == null)
                return string.Empty;
            return value.Replace("\\", "\\\\").Replace("'", "''");
        }
        /// <summary>
        /// Dumps the main database, then, if a portal schema exists, the portal database and every
        /// client database listed in portal.clients except the default entry. All dumps go to
        /// backupPath, and before each dump the progress range is reset to that database's table
        /// count. The first failed dump returns a failed response, and later databases are not
        /// dumped.
        /// </summary>
        private async Task<DbBackupResp> DbBackup(string cn_, string backupPath)
        {
            string dbName = "xLab";
            this.InvokeIfRequired(code => m_LogP.rtbAdd("----Backing up " + dbName, false));
            string scripttblCount = $@"
SELECT COUNT(*) AS TOTALNUMBEROFTABLES
    FROM INFORMATION_SCHEMA.TABLES
    WHERE TABLE_SCHEMA = '{dbName}';";
            // dtQuery is synchronous and blocks the background task while it waits.
            DataTable tblCount = MySqlCon.dtQuery(cn_, scripttblCount);
            if (tblCount.Rows.Count == 0)
                return new DbBackupResp { Success = false, Message = dbName + " conains no tables" };
            this.InvokeIfRequired(code =>
            {
                m_LogP.ResetProgress(tblCount.Rows[0].ToInt("TOTALNUMBEROFTABLES", true).Value);
                m_LogP.rtbAdd("Backing up " + tblCount.Rows.Count.ToString() + " tables.  MAY TAKE SEVERAL MINUTES, BE PATIENT", false);
            });
            // With verbose off, OnDataReceived filters the dump output, and the bar, whose range
            // is the table count, advances on each "retrieving rows" message.
            BackUp backup = new BackUp(this, fVerbose_: false);
            if (!await backup.DumpDbCompressed(dbName, backupPath))
            {
                this.InvokeIfRequired(code => m_LogP.rtbAdd("Backing up " + dbName + " FAILED!", true));
                return new DbBackupResp { Success = false, Message = "Backing up " + dbName + " FAILED!" };
            }

            string scriptTable = @"
SELECT SCHEMA_NAME
  FROM INFORMATION_SCHEMA.SCHEMATA
 WHERE SCHEMA_NAME = 'portal'";
            // The portal and client databases are dumped only when the portal schema exists.
            if (MySqlCon.dtQuery(cn_, scriptTable).Rows.Count > 0)
            {
                dbName = "portal";
                this.InvokeIfRequired(code => m_LogP.rtbAdd("----Backing up " + dbName, false));
                string scripttblCountPortal = $@"
SELECT COUNT(*) AS TOTALNUMBEROFTABLES
    FROM INFORMATION_SCHEMA.TABLES
    WHERE TABLE_SCHEMA = '{dbName}';";
                DataTable ptblCount = MySqlCon.dtQuery(cn_, scripttblCountPortal);
                if (ptblCount.Rows.Count == 0)
                    return new DbBackupResp { Success = false, Message = dbName + " conains no tables" };
                this.InvokeIfRequired(code =>
                {
                    m_LogP.ResetProgress(ptblCount.Rows[0].ToInt("TOTALNUMBEROFTABLES", true).Value);
                });
                if (!await backup.DumpDbCompressed(dbName, backupPath))
                {
                    this.InvokeIfRequired(code => m_LogP.rtbAdd("Backing up " + dbName + " FAILED!", true));
                    return new DbBackupResp { Success = false, Message = "Backing up " + dbName + " FAILED!" };
                }
                const string DEFAULT_CLIENT_DB = "_Def";
                string scriptClients = $@"
SELECT
    `db_name`
FROM
    `portal`.`clients`
WHERE
    `db_name` != '{DEFAULT_CLIENT_DB}'";
                // The client list is read through m_DbRootCn; at the only call site it equals cn_.
                DataTable dtClients = MySqlCon.dtQuery(m_DbRootCn, scriptClients);
                foreach (DataRow rw in dtClients.Rows)
                {
                    // Client names come from table data, so they pass through SqlQuote before
                    // being placed in the count query.
                    dbName = rw.ToDbString("db_name");
                    this.InvokeIfRequired(code => m_LogP.rtbAdd("----Backing up " + dbName, false));
                    string scripttblCountClients = $@"
SELECT COUNT(*) AS TOTALNUMBEROFTABLES
    FROM INFORMATION_SCHEMA.TABLES
    WHERE TABLE_SCHEMA = '{SqlQuote(dbName)}';";
                    DataTable ctblCount = MySqlCon.dtQuery(cn_, scripttblCountClients);
                    if (ctblCount.Rows.Count == 0)
                        continue;
                    this.InvokeIfRequired(code =>
                    {
                        m_LogP.ResetProgress(ctblCount.Rows[0].ToInt("TOTALNUMBEROFTABLES", true).Value);
                    });
                    if (!await backup.DumpDbCompressed(dbName, backupPath))
                    {
                        this.InvokeIfRequired(code => m_LogP.rtbAdd("Backing up " + dbName + " FAILED!", true));
                        return new DbBackupResp { Success = false, Message = "Backing up " + dbName + " FAILED!" };
                    }
                }
            }

            this.InvokeIfRequired(code => m_LogP.rtbAdd("BACKUP COMPLETE!", false));
            return new DbBackupResp { Success = true, Message = "BACKUP COMPLETE!" };
        }
        /// <summary>
        /// Adds up file lengths recursively through every subfolder. DirectoryInfo.GetFiles throws
        /// on a folder the process cannot read, which fails the space check task.
        /// </summary>
        private long DirSize(DirectoryInfo d)
        {
            long Size = 0;
            // Add file sizes.
            FileInfo[] fis = d.GetFiles();
            foreach (FileInfo fi in fis)
            {
                Size += fi.Length;
            }
            // Add subdirectory sizes.
            DirectoryInfo[] dis = d.GetDirectories();
            foreach (DirectoryInfo di in dis)
            {
                Size += DirSize(di);
            }
            return (Size);
        }
        /// <summary>
        /// Needs room for both folder clones plus a fixed margin of 1,024,000,000 bytes on the
        /// drive of the data backup folder. Example: a 2,000,000,000-byte data folder and a
        /// 500,000,000-byte program folder need more than 3,524,000,000 bytes free, otherwise the
        /// result is false.
        /// </summary>
        private async Task<bool> CalculateDiskSpaceRequirements()
        {
            return await Task.Run(() =>
            {
                DirectoryInfo di = new DirectoryInfo(m_ProgramDataPath);
                long ddlSize = DirSize(di);
                // This path is the same as m_TorsaLorProgramPath, the folder that is cloned to the
                // program backup.
                di = new DirectoryInfo(Path.Combine(m_ProgramFilesPath, "TorsaLor"));
                long progSize = DirSize(di);
                DriveInfo[] allDrives = DriveInfo.GetDrives();
                long freeSpace = 0;
                foreach (DriveInfo d in allDrives)
                {
                    // Only the ready drive that holds the backup folders is counted; if none is
                    // found, freeSpace stays 0 and the check fails.
                    if (!d.IsReady || d.Name != Path.GetPathRoot(m_ProgramDataBackup))
                        continue; //ignore network drives, there may be more C: vs several X:
                    freeSpace = d.AvailableFreeSpace;
                    long totalAvailable = d.TotalSize;
                }
                if (ddlSize + progSize + 1024000000L > freeSpace)//1GB needed to support the production database
                    return false;
                return true;
            });
        }
        /// <summary>
        /// Does nothing and reports success when not running elevated. The first exception ends the
        /// method with false, so a service already stopped stays stopped.
        /// </summary>
        private bool StopService()
        {
            if (Program.fRunElevated)
            {
                try
                {
                    this.InvokeIfRequired(code => m_LogP.rtbAdd("Stopping prineTia Service if it is installed", false));
                    // prineTia is stopped before DataServer, and StartServices starts them in the
                    // opposite order.
                    if (ServiceInstaller.ServiceIsInstalled("prineTia"))
                        ServiceInstaller.StopService("prineTia");
                    this.InvokeIfRequired(code => m_LogP.rtbAdd("Stopping DataServer Service if it is installed", false));
                    if (ServiceInstaller.ServiceIsInstalled("xDataServer"))
                        ServiceInstaller.StopService("xDataServer");
                }
                catch (Exception ex)
                {
                    this.InvokeIfRequired(code => m_LogP.rtbAdd("Failed to stop one of the services\r\n" + ex.Message, true));
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Does nothing and reports success when not running elevated. An exception on the first
        /// service skips the start of the second.
        /// </summary>
        private bool StartServices()
        {
            if (Program.fRunElevated)
            {
                try
                {
                    this.InvokeIfRequired(code =>
                    {
                        m_LogP.rtbAdd("Starting DataServer Service if it is installed", false);
                        m_LogP.rtbAdd("This may take up to a minute to start, PLEASE WAIT", tsm.Todo);
                    });
                    // DataServer starts first, so it is running before prineTia starts.
                    if (ServiceInstaller.ServiceIsInstalled("xDataServer"))
                        ServiceInstaller.StartService("xDataServer");
                    this.InvokeIfRequired(code => m_LogP.rtbAdd("Starting prineTia Service if it is installed", false));
                    if (ServiceInstaller.ServiceIsInstalled("prineTia"))
                        ServiceInstaller.StartService("prineTia");
                }
                catch (Exception ex)
                {
                    this.InvokeIfRequired(code => m_LogP.rtbAdd("Failed to start one of the services\r\n" + ex.Message, true));
                    return false;
                }

            }
            return true;

        }
        /// <summary>
        /// The only close path offered; this button is enabled only after the update reaches the
        /// service stage.
        /// </summary>
        private void btn_Done_Click(object sender, EventArgs e)
        {
            Close();
        }
        #region BACKUP CALLBACKS
        /// <summary>
        /// Errors from a dump or script run are logged as error lines on the UI thread.
        /// </summary>
        void IBackupCallBack.OnError(string message)
        {
            this.InvokeIfRequired(code => m_LogP.rtbAdd(message, true));
        }
        /// <summary>
        /// Verbose messages, which come from script runs, each log their text and advance the
        /// progress by one step. Dump messages are filtered so that only a few kinds are logged.
        /// </summary>
        void IBackupCallBack.OnDataReceived(string message, bool fVerbose)
        {
            this.InvokeIfRequired(code => 
            {
                if (fVerbose) //for a running script
                {
                    m_LogP.IncProgress();
                    m_LogP.rtbAdd(message, false);
                    return;
                }
                // A row-retrieval message advances the progress but is not itself logged.
                if (message.ToLower().Contains("retrieving rows"))
                    m_LogP.IncProgress();
                string lo = message.ToLower();
                if (lo.Contains("retrieving table structure for table"))
                    m_LogP.rtbAdd(message, false);
                else if (lo.Contains("creating archive"))
                    m_LogP.rtbAdd(message, false);
                else if (lo.Contains("connecting to"))
                    m_LogP.rtbAdd(message, false);
                else if (lo.Contains("disconnecting from"))
                    m_LogP.rtbAdd(message, false);
            });
        }
        #endregion
    }
}
