/*
 * Runs an updater's work on the local machine: it decides from file times whether a server copy is
 * newer, copies folders, unpacks zip archives into a target folder, and brings SQLite or MySQL
 * databases up to the version given in a key=value version file. Nearly every routine reports
 * through the shared controlName, so Initialize must be called first or the first rtbAdd call
 * throws a NullReferenceException. Database work starts in UpdateDatabaseInfo, which picks a
 * branch by dbType, reads the version file, backs up the database and then launches batch files or
 * executables, waiting for each to exit before starting the next. Outcomes of external tools are
 * only logged, not returned.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using System.Diagnostics;
using System.Security.Principal;
using System.Linq;
using System.IO.Compression;
using System.Reflection;
using xLab.Common;
using prineTia;
using prineTia.Framework;

namespace xUpdate.Framework
{
  public static class xUpdateHelper
  {
    #region Properties
    /// <summary>
    /// Shared target for all progress and error messages; being static, every caller in the process
    /// writes to the same control, and it stays null until Initialize sets it.
    /// </summary>
    public static xUpdateControl controlName
    { get; set; }

    public static string oUrl = "ftp://torsalor.info";
    #endregion Properties

    #region Public Functions
    public static void Initialize(xUpdateControl name)
    {
      controlName = name;
    }

    /// <summary>
    /// Returns true only when both parts are non-empty and the combined path names an existing
    /// file; a folder at that path gives false because File.Exists checks files only.
    /// </summary>
    public static bool ApplicationExists(string appfolder_, string appExe_)
    {
      if (string.IsNullOrEmpty(appfolder_) ||
          string.IsNullOrEmpty(appExe_))
        return false;

      return (File.Exists(Path.Combine(appfolder_, appExe_)));
    }

    /// <summary>
    /// Checks the current Windows identity for the built-in Administrators role; under UAC a
    /// non-elevated process of an admin account reports false.
    /// </summary>
    public static bool IsRunAsAdministrator()
    {
      WindowsIdentity wi = WindowsIdentity.GetCurrent();
      WindowsPrincipal wp = new WindowsPrincipal(wi);

      if (wp.IsInRole(WindowsBuiltInRole.Administrator))
        return true;
      return false;
    }

    /// <summary>
    /// GetProcessesByName matches the bare process name, so the name must be given without ".exe";
    /// "app.exe" would find nothing.
    /// </summary>
    public static bool IsProcessOpen(string name)
    {
      Process[] pname = Process.GetProcessesByName(name);
      if (pname.Length != 0)
        return true;
      return false;
    }

    /// <summary>
    /// Copies every file of the source folder, overwriting existing ones, then, if copySubDirs is
    /// set, recurses into each subfolder, so a level's files are copied before its children. With
    /// useUserControl true each copied path and any failure are logged, the failing level stops and
    /// its caller carries on with the remaining subfolders. With false the failure is rethrown with
    /// a prefix that each enclosing level adds again, so a failure two levels down arrives as "File
    /// Copy Exception: File Copy Exception: ...".
    /// </summary>
    public static void DirectoryCopy(string sourceDirName, string destDirName, bool copySubDirs, bool useUserControl = true)
    {
      try
      {
        DirectoryInfo dir = new DirectoryInfo(sourceDirName);
        DirectoryInfo[] dirs = dir.GetDirectories();

        // If the source directory does not exist, throw an exception.
        if (!dir.Exists)
        {
          throw new DirectoryNotFoundException("Source directory does not exist or could not be found: " + sourceDirName);
        }

        // If the destination directory does not exist, create it.
        if (!Directory.Exists(destDirName))
        {
          // CreateDirectory also creates any missing parent folders, so a deep destination path is
          // made in one call.
          Directory.CreateDirectory(destDirName);
        }

        // Get the files in the directory and copy them to the new location.
        FileInfo[] files = dir.GetFiles();
        foreach (FileInfo file in files)
        {
          string temppath = Path.Combine(destDirName, file.Name);
          if (useUserControl)
            controlName.rtbAdd("Copying: " + temppath, false);
          // Overwrite is allowed, so rerunning the copy refreshes files already present at the
          // destination.
          file.CopyTo(temppath, true);
        }

        // If copying subdirectories, copy them and their contents to new location.
        if (copySubDirs)
        {
          foreach (DirectoryInfo subdir in dirs)
          {
            string temppath = Path.Combine(destDirName, subdir.Name);
            // useUserControl is passed down so the whole tree uses the same logging or throwing
            // mode.
            DirectoryCopy(subdir.FullName, temppath, copySubDirs, useUserControl);
          }
        }
      }
      catch (Exception err)
      {
        if (useUserControl)
          controlName.rtbAdd("File Copy Exception: " + err.Message, true);
        else
          throw new System.Exception("File Copy Exception: " + err.Message);
          return;
      }

      // Reached only when no exception was caught at this level; every recursion level logs its
      // own copy of this line.
      if (useUserControl)
        controlName.rtbAdd(" Files Copied:", false);
    }

    /// <summary>
    /// Deletes only the top-level .sql files of a folder; a missing folder does nothing and
    /// subfolders are not searched.
    /// </summary>
    public static void DeleteScripts(string scriptPath)
    {
      if (Directory.Exists(scriptPath))
      {
        // Iterate through files
        DirectoryInfo dir = new DirectoryInfo(scriptPath);

        // The Where filter keeps an exact ".sql" extension: on Windows a three-letter pattern such
        // as "*.sql" also matches longer extensions like ".sqlx", and the comparison is
        // case-sensitive, so ".SQL" files are left in place too.
        FileInfo[] scriptFiles = dir.GetFiles("*.sql").Where(p => p.Extension == ".sql").ToArray();

        foreach (FileInfo scriptFile in scriptFiles)
        {
          try
          {
            // Resetting the attributes clears read-only, which would otherwise make File.Delete
            // fail.
            scriptFile.Attributes = FileAttributes.Normal;
            File.Delete(scriptFile.FullName);
          }
          catch (Exception ex)
          {
            // Failures are caught per file, so one locked script does not stop the rest from being
            // deleted.
            controlName.rtbAdd("Deleting Scripts Exception: " + ex.Message, true);
          }
        }
      }
    }

    /// <summary>
    ///     [true] - Update required.
    ///     [false] - No update required.
    /// </summary>
    /// <param name="collection"></param>
    /// <returns>bool</returns>
    public static bool UpdateRequired(xUpdateDownload collection)
    {
      // Any empty field returns false before the local file or the server is touched.
      if (string.IsNullOrEmpty(collection.dstPath) ||
          string.IsNullOrEmpty(collection.ftpPath) ||
          string.IsNullOrEmpty(collection.fileName))
        return false;
      // For a missing local file File.GetLastWriteTime returns a fixed earliest time instead of
      // throwing, so any readable server time compares as newer and an update is reported as
      // required.
      controlName.rtbAdd("Getting Last date time for " + Path.Combine(collection.dstPath, collection.fileName), false);
      // get the last date from the file that exists
      DateTime currFile = File.GetLastWriteTime(Path.Combine(collection.dstPath, collection.fileName));
      controlName.rtbAdd("Last Date Time of " + Path.Combine(collection.dstPath, collection.fileName) + " = " + currFile.ToString("yyyy-MM-dd HH:mm:ss"), false);
      // Get the last date from the ftp file
      string ftpFile = Path.Combine(collection.ftpPath, collection.fileName);
      
      controlName.rtbAdd("Getting date time from Server " + ftpFile, false);
      // DateTime.MaxValue is the failure marker from LastModified; it is thrown here because,
      // compared below, it would count as newest and quietly yield true for every file.
      DateTime ftpLastDate = WebDownload.LastModified(ftpFile);
      if (ftpLastDate == DateTime.MaxValue)
        throw new System.Exception("Unable to read last date/time for: " + ftpFile);
      controlName.rtbAdd(ftpFile + " Date Time = " + ftpLastDate.ToString("yyyy-MM-dd HH:mm:ss"), false);
      // Only a strictly earlier local time means an update is required: local 10:00 against server
      // 10:05 gives Compare -1 and true, while equal times give false.
      controlName.rtbAdd("Comparing Dates, Existing: " + Path.Combine(collection.dstPath, collection.fileName) + " To FTP " + Path.Combine(collection.ftpPath, collection.fileName), false);
      // See if it is less than
      return (DateTime.Compare(currFile, ftpLastDate) < 0);
    }

    /// <summary>
    /// Brings one database up to the version described by the version file in script_.scriptPath.
    /// For "sqlite", only database names containing one of two fixed markers are handled, through
    /// updateSQLite. For "mysql", dbPath plus dbName name an XML connection file; a newer major or
    /// minor triggers a backup and the "_Update" scripts, while a newer build or revision alone
    /// only adds a version record. Any other dbType does nothing; lowercasing first lets "MySQL"
    /// and "mysql" match.
    /// </summary>
    public static void UpdateDatabaseInfo(xUpdateScript script_, string versionName = "version.txt")
    {
      string dbPath = script_.dbPath;
      string dbName = script_.dbName;
      string serviceName = script_.serviceName;
      string scriptPath = script_.scriptPath;
      xParamDictionary sParams = new xParamDictionary();
      switch (script_.dbType.ToLower())
      {
        case "sqlite":
          controlName.rtbAdd("Checking for db update " + dbPath + "\\" + dbName, false);
          // if there is an prineTia with sqlite - get its current path and insert it before updating
          if (dbName.Contains("prineTia"))
          {
            // For the first marker, the database folder registered on the named service replaces
            // script_.dbPath when the service reports one, so the update targets the service's
            // configured folder.
            controlName.rtbAdd("Getting Path from Service for: " + serviceName, false);
            APService service = ServiceInstaller.ServiceInfo(serviceName);
            if (!string.IsNullOrEmpty(service.dbpath))
            {
              controlName.rtbAdd("Updating path to " + service.dbpath, false);
              dbPath = service.dbpath;
            }

            updateSQLite(dbName, dbPath, script_, versionName);
          }
          else
            if (dbName.Contains("xPortal"))
            updateSQLite(dbName, dbPath, script_, versionName);
          break;
        case "mysql":
          // Verify MySQL service exists
          controlName.rtbAdd("    Verifying MySQL Service is on this machine", false);
          // Without this service the machine is treated as a workstation: no database is touched
          // and only the workstation version record is updated.
          if (ServiceInstaller.ServiceIsInstalled("MYSQL_TORSALOR") == false)
          {
            // No MySQL Service on this machine
            controlName.rtbAdd("    MySQL Service is NOT on this machine", false);
            controlName.rtbAdd("    Updating Workstation Version", false);
            UpdateWorkstationVersion(scriptPath, versionName);
            break;
          }

          controlName.rtbAdd("    Building Connection String for:" + script_.dbPath + " " + script_.dbName, false);
          // getInfo loads the XML with XElement.Load, which throws for a missing or malformed
          // file, and that exception is not caught in this method.
          dbMySQLInfo info = getInfo(Path.Combine(script_.dbPath, script_.dbName));
          if (info == null)
          {
            controlName.rtbAdd("    Unable to locate MySQL Database at:", true);
            controlName.rtbAdd("    Path: " + script_.dbPath, false);
            controlName.rtbAdd("    xml : " + script_.dbName, false);
            break;
          }

          controlName.rtbAdd("Getting exe Path from Service for: MYSQL_TORSALOR", false);
          APService service2 = ServiceInstaller.ServiceInfo("MYSQL_TORSALOR");
          // The MySQL client folder comes from the service registration, not from the XML file;
          // RunMySqlScript appends MySQL.exe to it.
          info.exePath = service2.exepath;

          if (string.IsNullOrEmpty(info.exePath))
          {
            controlName.rtbAdd("    MySQL Service is NOT on this machine: " + script_.serviceName, true);
            break;
          }

          controlName.rtbAdd("MySQL Executable Path = " + info.exePath, false);
          controlName.rtbAdd("    Checking version.txt for: " + script_.dbName, false);
          if (File.Exists(Path.Combine(scriptPath, "version.txt")))
          {
            // Version file format: one key=value per line; blank lines and lines starting with ';'
            // are skipped, lines without '=' are ignored, and text after a second '=' is dropped,
            // so "a=b=c" stores a as "b".
            string[] lines = File.ReadAllLines(Path.Combine(scriptPath, versionName));
            foreach (string line in lines)
            {
              if (line.Trim() == string.Empty || line.Substring(0, 1) == ";")
                continue;

              var items = line.Split('=');
              if (items.Length >= 2)
              {
                sParams.Add(items[0].Trim(), items[1].Trim());
              }
            }

            // All four parts must be present; if any is missing the MySQL update stops before the
            // backup and the scripts.
            if (!sParams.ContainsKey("major") ||
                !sParams.ContainsKey("minor") ||
                !sParams.ContainsKey("build") ||
                !sParams.ContainsKey("revision"))
            {
              controlName.rtbAdd("Version.txt is improperly formatted.  No Database Update can be performed", true);
              break;
            }

            List<VersionDto> items2 = VersionModel.Read();
            
            // Validate
            bool dbUpdateRequired = false;
            // Only the first row from VersionModel.Read is compared. Major and minor go through
            // CompareVersionPart, so numeric parts compare as numbers: stored "9" against file
            // "10" gives 9 < 10 and the update runs.
            if (CompareVersionPart(items2[0].ver_major, sParams.ParamString("major", items2[0].ver_major)) < 0 ||
                CompareVersionPart(items2[0].ver_minor, sParams.ParamString("minor", items2[0].ver_minor)) < 0)
              dbUpdateRequired = true;

            if (dbUpdateRequired)
            {
              // Backup Database
              controlName.rtbAdd("Preparing to backup DataBase", false);
              // connection - what we are backing up
              // path - where the files are going
              // false - don't prompt
              // false - display status bar
              // true - sleep after 1000 recs written. should give time for other processes to run
              xdbBackup.dbBackup bckup = new xdbBackup.dbBackup(info.connection,
                                                              Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TorsaLor", "DB-Backups"),
                                                              false,
                                                              false,
                                                              true);
              // ShowDialog blocks until the backup window closes; a non-null exitCondition
              // afterwards means the backup failed, and the scripts are then skipped.
              bckup.ShowDialog();
              if (bckup.exitCondition != null)
              {
                controlName.rtbAdd("** ERROR ** Backup of Database Failed: " + bckup.exitCondition, false);
                break;
              }

              controlName.rtbAdd("    Backup of Database Complete", false);
              string sRunMySQLUpdateBat = Path.Combine(script_.scriptPath, "MySQLUpdate.Bat");
              try
              {
                // Only top-level .sql files whose path contains "_Update" run, in the order
                // Directory.GetFiles returns them, each finishing before the next starts.
                List<string> scripts = Directory.GetFiles(script_.scriptPath, "*.sql", SearchOption.TopDirectoryOnly).ToList();
                List<string> tmpScripts = scripts.FindAll((s) => s.Contains("_Update"));

                // run the updates from the bat file
                foreach (string tmpScript in tmpScripts)
                {
                  controlName.rtbAdd("    Running Update Script: " + Path.GetFileName(tmpScript), false);

                  RunMySqlScript(tmpScript, info, script_);
                  controlName.rtbAdd("    Update Script " + Path.GetFileName(tmpScript) + " Complete", false);
                }
              }
              catch (Exception ex)
              {
                // A failing script ends the whole method here, so later scripts in the list do not
                // run.
                controlName.rtbAdd("   EXCEPTION: " + ex.Message, true);
                return;
              }
            }
            else
            {
              // Build and revision are compared as case-insensitive text, not numbers, so "10"
              // orders before "9"; a newer value in either adds a record with ver_type 0, and no
              // scripts run.
              controlName.rtbAdd(" Database Update not required", false);
              // Update where version is newer
              if (string.Compare(items2[0].ver_build, sParams.ParamString("build", items2[0].ver_build), true) == -1 ||
                  string.Compare(items2[0].ver_revision, sParams.ParamString("revision", items2[0].ver_revision), true) == -1)
              {
                // insert into version
                try
                {
                  // The new record takes all four parts from the file, not from the stored row.
                  VersionDto item = new VersionDto
                  {
                    ver_dt = DateTime.Now,
                    ver_who = "Updater",
                    ver_revision = sParams.ParamString("revision"),
                    ver_build = sParams.ParamString("build"),
                    ver_major = sParams.ParamString("major"),
                    ver_minor = sParams.ParamString("minor"),
                    ver_type = 0
                  };
                  VersionModel.Insert(item);
                }
                catch (Exception ex)
                {
                  controlName.rtbAdd("   EXCEPTION: " + ex.Message, true);
                  return;
                }
              }
            }
          }
          else
          {
            controlName.rtbAdd("    Missing Version.txt", true);
          }
          break;
      }
    }   

    #endregion Public Functions

    #region Private Functions
    /// <summary>
    /// Workstation counterpart of the MySQL branch: it parses the same key=value file and requires
    /// the same four keys. When build or revision is newer than the first stored row, it inserts a
    /// record marked ver_type 1; major and minor are copied but never compared.
    /// </summary>
    private static void UpdateWorkstationVersion(string scriptPath, string versionName)
    {
        xParamDictionary sParams = new xParamDictionary();
        if (File.Exists(Path.Combine(scriptPath, "version.txt")))
        {
            string[] lines = File.ReadAllLines(Path.Combine(scriptPath, versionName));
            foreach (string line in lines)
            {
                if (line.Trim() == string.Empty || line.Substring(0, 1) == ";")
                    continue;

                var items = line.Split('=');
                if (items.Length >= 2)
                {
                    sParams.Add(items[0].Trim(), items[1].Trim());
                }
            }

            if (!sParams.ContainsKey("major") ||
                !sParams.ContainsKey("minor") ||
                !sParams.ContainsKey("build") ||
                !sParams.ContainsKey("revision"))
            {
                controlName.rtbAdd("Version.txt is improperly formatted.  No Database Update can be performed", true);
                return;
            }

            List<VersionDto> items2 = VersionModel.Read();

            // Update where version is newer
            if (string.Compare(items2[0].ver_build, sParams.ParamString("build", items2[0].ver_build), true) == -1 ||
                string.Compare(items2[0].ver_revision, sParams.ParamString("revision", items2[0].ver_revision), true) == -1)
            {
                // insert into version
                try
                {
                    controlName.rtbAdd(" Updating Workstation Version",false );
                    VersionDto item = new VersionDto
                    {
                        ver_dt = DateTime.Now,
                        ver_who = "Updater",
                        ver_revision = sParams.ParamString("revision"),
                        ver_build = sParams.ParamString("build"),
                        ver_major = sParams.ParamString("major"),
                        ver_minor = sParams.ParamString("minor"),
                        ver_type = 1
                    };
                    VersionModel.Insert(item);
                }
                catch (Exception ex)
                {
                    controlName.rtbAdd("   EXCEPTION: " + ex.Message, true);
                    return;
                }
            }
        }
        else
        {
            controlName.rtbAdd("    Missing Version.txt", true);
        }
    }

    /// <summary>
    /// Parses the version file like the loops above but also cuts each value at its first ';',
    /// dropping inline notes: "schema_version=1.4|Schema ; note" stores "1.4|Schema". A missing
    /// file returns an empty dictionary instead of throwing.
    /// </summary>
    private static xParamDictionary CreateInfoData(string scriptPath, string versionName)
    {
      xParamDictionary sParams = new xParamDictionary();
      if (File.Exists(Path.Combine(scriptPath, "version.txt")))
      {
        string[] lines = File.ReadAllLines(Path.Combine(scriptPath, versionName));
        foreach (string line in lines)
        {
          if (line.Trim() == string.Empty || line.Substring(0, 1) == ";")
            continue;

          var items = line.Split('=');
          if (items.Length >= 2)
          {
            int rem = items[1].IndexOf(';');
            if (rem != -1)
              items[1] = items[1].Substring(0, rem);
            sParams.Add(items[0].Trim(), items[1].Trim());
          }
        }
      }

      return sParams;
    }

    /// <summary>
    /// Updates a SQLite database from the file's schema_version, whose value has the form
    /// "version|description". The database is reopened as the ConfigDb instance; when its stored
    /// schema_version differs from the file's, the file is backed up and the scripts for the new
    /// version run. The optional post-process executable runs next, and last every key from the
    /// file is written into the database's info parameters.
    /// </summary>
    private static void updateSQLite(string dbName, string dbPath, xUpdateScript script_, string versionName)
    {
      controlName.rtbAdd("    Checking version.txt for: " + dbName, false);
      xParamDictionary sParams = new xParamDictionary();

      string scriptPath = script_.scriptPath;
      sParams = CreateInfoData(scriptPath, versionName);
      // "-1" as the fallback marks a missing key, so a file without schema_version leaves the
      // database untouched.
      if (sParams.ParamString("schema_version", "-1") == "-1")
      {
        controlName.rtbAdd("    " + versionName + " Has no schema_version", false);
        return;
      }

      // Only the part before '|' is the version: "1.4|Schema" gives "1.4".
      string version = sParams.ParamString("schema_version", "0").Split('|')[0];

      // Any open instance is closed first so that OpenInstance binds ConfigDb.Instance to this
      // database path.
      if (ConfigDb.isInitialized == true)
        ConfigDb.CloseInstance();

      // Instance opened before updating database
      ConfigDb.OpenInstance(Path.Combine(dbPath, dbName));
      bool runScript = false;
      // Any difference triggers the update, not only a newer file: stored "1.5" against file "1.4"
      // also backs up and runs scripts, and a database without the key reads as "0.0".
      if (ConfigDb.Instance.Info.ParamString("schema_version", "0.0") != version)
      {
        controlName.rtbAdd("Backing Up " + dbPath + "\\" + dbName, false);
        // Copies the database file into a time-stamped folder beside it before any script changes
        // it.
        BackupdbDB(dbPath, dbName);
        runScript = true;
      }

      if (runScript)
      {
        controlName.rtbAdd("    Running Update Scripts for: " + dbName + " at " + dbPath, false);
        RunScripts(scriptPath, Path.Combine(dbPath, dbName), version);
      }

      if (!string.IsNullOrEmpty(script_.PostExe))
      {
        // The post-process receives the version text as its only argument and runs whether or not
        // scripts ran.
        RunMySqlPostProcess(script_.PostExe, version);
      }

      // Update the xInfo since ConfigDb.Instance is open, should be done after running post-process exe (if any)
      foreach (string key in sParams.Keys)
      {
        // Each value is split into value and description at '|'; a value without '|' leaves
        // items[1] out of range and throws IndexOutOfRangeException.
        string[] items = sParams[key].Split('|');
        xInfo info = new xInfo
        {
          name = key,
          value = items[0],
          description = items[1]
        };
        ConfigDb.Instance.InsertOrReplaceInfoParam(info);
        controlName.rtbAdd("    Updated " + key + " to " + sParams[key], false);
      }
    }

    /// <summary>
    /// Reads connection details from the first &lt;db&gt; element anywhere in the XML, using its
    /// url, user, database, port and password children; if any child is missing, reading .Value on
    /// the null element throws. With no &lt;db&gt; element the returned object is non-null but has
    /// every field unset.
    /// </summary>
    private static dbMySQLInfo getInfo(string xmlFile)
    {
      dbMySQLInfo info = new dbMySQLInfo();
      XElement root = XElement.Load(xmlFile);
      if (root != null)
      {
        IEnumerable<XElement> dbs = root.Descendants("db");
        foreach (XElement db in dbs)
        {

          // The order of these calls fixes the connection string order:
          // "server=h;user=u;database=d;port=p;password=w".
          buildConnStr(info, db.Element("url").Value.ToString(), "server");
          buildConnStr(info, db.Element("user").Value.ToString(), "user");
          buildConnStr(info, db.Element("database").Value.ToString(), "database");
          buildConnStr(info, db.Element("port").Value.ToString(), "port");
          buildConnStr(info, db.Element("password").Value.ToString(), "password");

          info.url = db.Element("url").Value.ToString();
          info.user = db.Element("user").Value.ToString();
          info.database = db.Element("database").Value.ToString();
          info.port = db.Element("port").Value.ToString();
          info.password = db.Element("password").Value.ToString();

          // break keeps only the first <db>; later ones are ignored.
          break;
        }
      }
      return info;
    }

    /// <summary>
    /// Appends "node=value" to info.connection and adds ';' only when text is already present: the
    /// first call gives "server=h", the next "server=h;user=u".
    /// </summary>
    private static void buildConnStr(dbMySQLInfo info, string value, string node)
    {
      if (string.IsNullOrEmpty(info.connection))
        info.connection = node + "=" + value;
      else
        info.connection += ";" + node + "=" + value;

    }

    /// <summary>
    /// Runs one SQLite script through update.bat in sqlpath, passing the Sqlite3.exe beside it, the
    /// database path and the script; a failure is logged and not rethrown, so the caller continues.
    /// </summary>
    public static void RunScript(string sqlpath, string dbFullPath, string scriptFullPath)
    {
      string updateExe = Path.Combine(sqlpath, "update.bat");
      string sqlite3Path = Path.Combine(sqlpath, "Sqlite3.exe");
      try
      {
        controlName.rtbAdd("    Running Update Script: " + Path.GetFileName(scriptFullPath), false);
        LaunchCommandLineApp(updateExe, sqlite3Path, dbFullPath, scriptFullPath);
        controlName.rtbAdd("    Update Script " + Path.GetFileName(scriptFullPath) + " Complete", false);
      }
      catch (Exception ex)
      {
        controlName.rtbAdd("   EXCEPTION: " + ex.Message, true);
        return;
      }
    }

    /// <summary>
    /// Runs exe with version as its single argument and waits for it. Exit codes 0, 1 and 2 are
    /// logged as success, nothing to update and failure; any other code logs nothing, and an
    /// exception while starting is caught and not reported.
    /// </summary>
    public static void RunMySqlPostProcess(string exe, string version)
    {
      try
      {
        Process CmdProcess = new Process();
        CmdProcess.StartInfo.CreateNoWindow = true;
        CmdProcess.StartInfo.FileName = exe;
        CmdProcess.StartInfo.Arguments = version;
        CmdProcess.Start();
        CmdProcess.WaitForExit();
        switch (CmdProcess.ExitCode)
        {
          case 0:
            controlName.rtbAdd("*** " + exe + " Completed with no errors", false);
            break;
          case 1:
            controlName.rtbAdd("*** " + exe + " Completed, no Update required", false);
            break;
          case 2:
            controlName.rtbAdd("*** " + exe + " Failed, Check Error Log", false);
            break;
        }
      }
      catch (Exception exc)
      {
        string str = exc.Message;
      }
    }

    /// <summary>
    /// Runs each top-level .sql file in sqlpath whose full path contains version, so version "1.4"
    /// selects "upd_1.4.sql", one at a time through update.bat, waiting for each. An exception
    /// stops the remaining scripts, and an empty version matches every .sql file.
    /// </summary>
    public static void RunScripts(string sqlpath, string dbFullPath, string version)
    {
      string updateExe = Path.Combine(sqlpath, "update.bat");
      string sqlite3Path = Path.Combine(sqlpath, "Sqlite3.exe");
      try
      {
        List<string> scripts = Directory.GetFiles(sqlpath, "*.sql", SearchOption.TopDirectoryOnly).ToList();
        List<string> tmpScripts = scripts.FindAll((s) => s.Contains(version));

        // run the updates from the bat file
        foreach (string scriptFile in tmpScripts)
        {
          controlName.rtbAdd("    Running Update Script: " + Path.GetFileName(scriptFile), false);
          LaunchCommandLineApp(updateExe, sqlite3Path, dbFullPath, scriptFile);
          controlName.rtbAdd("    Update Script " + Path.GetFileName(scriptFile) + " Complete", false);
        }
      }
      catch (Exception ex)
      {
        controlName.rtbAdd("   EXCEPTION: " + ex.Message, true);
        return;
      }
    }

    /// <summary>
    /// RunMySqlScript executes a MySQL statement.  
    /// 
    /// This calls out to the batch file.  In theory, we could do this same work in C# but it was more work
    /// to write and compared to just running the batch file.  The same information is shared between batch/C# as well
    /// as connect/disconnect would need to be done as well.
    /// </summary>
    /// <param name="sqlFile"></param>
    /// <param name="info"></param>
    /// <param name="script_"></param>
    private static void RunMySqlScript(string sqlFile, dbMySQLInfo info, xUpdateScript script_)
    {
      #region Call From Process Execute

      string outMessage = string.Empty;
      List<string> strLines = new List<string>();

      // The script path is quoted so that spaces stay inside one batch argument; port, user and
      // password are passed unquoted.
      string sqlFileNew = "\"" + sqlFile + "\"";                                                        // This is the sql script file
      string args = string.Format("\"{0}\" {1} {2} {3} {4}",                                            
                                  Path.Combine(info.exePath, "MySQL.exe"),                              // 1) MySQL exe file
                                  info.port,                                                            // 2) This is the MySQL instance port (defaults to 3306)
                                  info.user,                                                            // 3) This is the MySQL user account
                                  info.password,                                                        // 4) This is the MySQL account password
                                  sqlFileNew);                                                          // 5) This is normally the .sql file being passed from the dirListing loop above
      // Same argument string with the password masked, built only for the log line below.
      string argsLog = string.Format("\"{0}\" {1} {2} {3} {4}",
                                  Path.Combine(info.exePath, "MySQL.exe"),
                                  info.port,
                                  info.user,
                                  "****",
                                  sqlFileNew);

      Process process = new Process();
      // The batch file is taken from the script folder and gets the five values above as its
      // positional arguments, in order.
      string sRunMySQLUpdateBat = Path.Combine(script_.scriptPath, "mySQLUpdate.bat");
      process.StartInfo.UseShellExecute = false;
      process.StartInfo.RedirectStandardOutput = true;
      process.StartInfo.RedirectStandardError = true;
      process.StartInfo.CreateNoWindow = true;
      process.StartInfo.Arguments = args;
      process.StartInfo.FileName = sRunMySQLUpdateBat;
      controlName.rtbAdd("    Running: " + sRunMySQLUpdateBat, false);
      controlName.rtbAdd("    Arguments: " + argsLog, false);
      process.Start();
      // Standard output is read to the end before WaitForExit, because waiting first could block
      // once the child fills the output pipe.
      outMessage += process.StandardOutput.ReadToEnd();
      process.WaitForExit();
      // Output may have embedded '\r' (carriage returns)...remove those...
      outMessage = outMessage.Replace("\r", "");
      // Distinct keeps only the first of any repeated lines in the whole output, not just adjacent
      // ones, and blank lines are skipped when logging.
      strLines = outMessage.Split('\n').ToList();
      // To remove duplicates:
      strLines = strLines.Distinct().ToList();
      foreach (string strLine in strLines)
      {
        if (!string.IsNullOrEmpty(strLine.Trim()))
        {
          controlName.rtbAdd("    " + strLine, false);
        }
      }
      #endregion Call From Process Execute
    }

    /// <summary>
    /// Extracts the zip named by srcPath and fileName into dstPath, creating folders as needed and
    /// overwriting existing files. Returns false for a corrupt archive or any other error, and
    /// files extracted before the error stay in place.
    /// </summary>
    public static bool Extract(xUpdateExtract item_)
    {
      ZipArchive zip = null;
      bool fileSuccess = true;
      try
      {
        if (!Directory.Exists(item_.dstPath))
          Directory.CreateDirectory(item_.dstPath);

        zip = ZipFile.OpenRead(Path.Combine(item_.srcPath, item_.fileName));
        foreach (ZipArchiveEntry entry in zip.Entries)
        {
          // Entries ending in a separator, such as "bin/", are folder entries with an empty file
          // name and are skipped; their folders are created from file paths instead.
          if (Path.GetFileName(entry.FullName) != string.Empty)
          {
            string dstPath = Path.Combine(item_.dstPath, entry.FullName);
            // Entries that resolve outside dstPath are skipped: with dstPath "C:\out", an entry
            // "..\x.dll" resolves to "C:\x.dll" and is not extracted.
            if (!IsInsideFolder(item_.dstPath, dstPath))
              continue;
            Directory.CreateDirectory(Path.GetDirectoryName(dstPath));
            entry.ExtractToFile(dstPath, true);
          }
        }
      }
      catch (InvalidDataException)
      {
        controlName.rtbAdd("** ERROR **: Invalid or not supported Zip file: " + Path.Combine(item_.srcPath, item_.fileName), true);
        fileSuccess = false;
      }
      catch (Exception ex)
      {
        string msg = "*** ERROR ** While Extracting File: " + item_.fileName + " From: " + item_.srcPath + " to " + item_.dstPath;
        controlName.rtbAdd(msg + "\n" + ex.Message, true);
        fileSuccess = false;
      }
      finally
      {
        // Disposing in finally releases the archive file handle on every path, failures included.
        if (zip != null)
          zip.Dispose();
      }

      return fileSuccess;
    }

    /// <summary>
    /// Same extraction with Item1 as the source folder, Item2 as the archive name and Item3 as the
    /// target folder; only the log messages differ.
    /// </summary>
    public static bool Extract(Tuple<string, string, string> item_)
    {
      ZipArchive zip = null;
      bool fileSuccess = true;
      try
      {
        if (!Directory.Exists(item_.Item3))
          Directory.CreateDirectory(item_.Item3);

        zip = ZipFile.OpenRead(Path.Combine(item_.Item1, item_.Item2));
        foreach (ZipArchiveEntry entry in zip.Entries)
        {
          if (Path.GetFileName(entry.FullName) != string.Empty)
          {
            string dstPath = Path.Combine(item_.Item3, entry.FullName);
            if (!IsInsideFolder(item_.Item3, dstPath))
              continue;
            Directory.CreateDirectory(Path.GetDirectoryName(dstPath));
            entry.ExtractToFile(dstPath, true);
          }
        }
      }
      catch (InvalidDataException)
      {
        controlName.rtbAdd("** ERROR **: Invalid or not supported Zip file: " + Path.Combine(item_.Item1, item_.Item2), false);
        fileSuccess = false;
      }
      catch (Exception ex)
      {
        controlName.rtbAdd("** ERROR * while processing source file: " + ex.Message + " " + Path.Combine(item_.Item1, item_.Item2), false);
        fileSuccess = false;
      }
      finally
      {
        if (zip != null)
          zip.Dispose();
      }

      return fileSuccess;
    }
    #endregion Private Functions

    #region Local Functions
    /// <summary>
    /// Compares as numbers when both parts parse as integers, else as case-insensitive text: "9"
    /// against "10" gives -1 numerically, while "9" against "1a" falls back to text.
    /// </summary>
    private static int CompareVersionPart(string a, string b)
    {
      int x, y;
      if (int.TryParse(a, out x) && int.TryParse(b, out y))
        return x.CompareTo(y);
      return string.Compare(a, b, true);
    }

    /// <summary>
    /// Resolves both paths to absolute form and checks the prefix case-insensitively; adding the
    /// trailing separator stops a sibling such as "C:\output\a" from passing for base "C:\out".
    /// </summary>
    private static bool IsInsideFolder(string baseDir, string path)
    {
      string root = Path.GetFullPath(baseDir);
      if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
        root += Path.DirectorySeparatorChar;
      return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Starts updateApp_ with the executable, database and script as three quoted arguments and
    /// blocks until it exits, without reading its exit code. Backslashes in the script path become
    /// forward slashes, so "C:\s\a.sql" is passed as "C:/s/a.sql".
    /// </summary>
    private static void LaunchCommandLineApp(string updateApp_, string application_, string db_, string sqlScript)
    {
      sqlScript = sqlScript.Replace('\\', '/');
      string arguments = "\"" + application_ + "\" \"" + db_ + "\" \"" + sqlScript + "\"";

      ProcessStartInfo startInfo = new ProcessStartInfo();
      startInfo.CreateNoWindow = false;

      startInfo.UseShellExecute = false;
      startInfo.FileName = updateApp_;
      startInfo.WindowStyle = ProcessWindowStyle.Hidden;
      startInfo.Arguments = arguments;
      Process exeProcess = Process.Start(startInfo);
      exeProcess.WaitForExit();
    }

    /// <summary>
    ///     [true] - Backup successful
    ///     [false] - Exception - Backup failed.
    /// </summary>
    /// <param name="dbSourcePath"></param>
    /// <param name="dbName"></param>
    /// <returns></returns>
    private static bool BackupdbDB(string dbSourcePath, string dbName)
    {
      // The backup folder "Backup-yyyyMMdd-HHmmss" sits beside the database, so each run gets its
      // own folder, and overwrite covers two runs within the same second.
      controlName.rtbAdd("  Backing Up " + dbName + " Database", false);
      string dbPathFile = Path.Combine(dbSourcePath, dbName);
      string dstBackupDir = Path.Combine(dbSourcePath, "Backup-" + DateTime.Now.ToString("yyyyMMdd-HHmmss"));
      try
      {
        string dbTempName = Path.Combine(dstBackupDir, dbName);
        if (!Directory.Exists(dstBackupDir))
          Directory.CreateDirectory(dstBackupDir);
        File.Copy(dbPathFile, dbTempName, true);
      }
      catch (Exception ex)
      {
        controlName.rtbAdd("**Error backing up " + dbPathFile + Environment.NewLine + ex.Message, true);
        return false;
      }

      return true;
    }
    #endregion Local Functions
  }

  /// <summary>
  /// Connection details for one MySQL database: getInfo fills the first five fields and the joined
  /// connection string from XML, and exePath is then set from the service registration.
  /// </summary>
  public class dbMySQLInfo
  {
    public string url
    { get; set; }
    public string user
    { get; set; }
    public string database
    { get; set; }
    public string port
    { get; set; }
    public string password
    { get; set; }
    public string connection
    { get; set; }
    public string exePath
    { get; set; }

  }


  /// <summary>
  /// Describes one database for UpdateDatabaseInfo: dbType selects the sqlite or mysql branch,
  /// scriptPath holds the version file and scripts, and PostExe, used only by the SQLite path,
  /// names an executable run after the scripts.
  /// </summary>
  public class xUpdateScript
  {
    public xUpdateScript()
    {
      dbPath = string.Empty;
      dbName = string.Empty;
      scriptPath = string.Empty;
      serviceName = string.Empty;
      serviceDesctiption = string.Empty;
      dbType = string.Empty;
      PostExe = string.Empty;
    }

    #region Public Properties
    public string dbPath
    { get; set; }
    public string dbName
    { get; set; }
    public string scriptPath
    { get; set; }
    public string serviceName
    { get; set; }
    public string serviceDesctiption
    { get; set; }
    public string dbType
    { get; set; }
    public string PostExe
    { get; set; }
    #endregion Public Properties
  }

}
