/*
 * Runs the updater programs end to end inside the shared UpdaterEnv. Each test puts files on the
 * local update server with Serve and under TorsaLor or the working folder, and seeds rows in
 * MariaDB. It then either drives a program's form through App<T>, clicking its buttons and reading
 * its progress box, or calls the xUpdate.Framework helpers directly inside UiThread.Call. Results
 * are checked through the progress text, the files extracted or backed up, the tables created and
 * the value Main returns. Tests that add rows or tables to the shared xlab and portal databases
 * remove them again in finally blocks.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using UpdateLauncher;
using UpdateVersion19;
using WebPortal.Types;
using WP2Updater;
using xUpdate.Framework;
using Xunit;
using static UpdaterEnv;

/// <summary>
/// The "updaters" collection hands every test the same UpdaterEnv and keeps these tests from
/// running in parallel, since they share the registry key, the update server, the current directory
/// and TorsaLor.
/// </summary>
[Collection("updaters")]
public class UpdaterTests
{
    /// <summary>
    /// Folder for update packages; the Update20 test puts xUpdate20's xUpdate.xml and update.sql
    /// here, and the launcher test expects Update20.exe to appear here.
    /// </summary>
    static readonly string Redist = Path.Combine(TorsaLor, "redistributables");
    /// <summary>
    /// Each zip is served holding one .txt of the same base name, so "bin.zip" extracts to bin.txt
    /// containing "new bin.zip".
    /// </summary>
    static readonly string[] XLabZips = { "bin.zip", "dbSchema.zip", "reports.zip", "xLabHelp.zip", "xLabRevisions.zip", "utils.zip" };

    readonly UpdaterEnv m_env;

    /// <summary>
    /// xUnit injects the collection's single UpdaterEnv instance here.
    /// </summary>
    public UpdaterTests(UpdaterEnv env_)
    {
        m_env = env_;
    }

    /// <summary>
    /// Program is looked up by name in Update20's assembly. Each test passes its own --logfile path
    /// so the logs stay apart.
    /// </summary>
    static App<Update20.Update20> StartUpdate20(string log_) =>
        new App<Update20.Update20>(typeof(Update20.Update20).Assembly.GetType("Update20.Program"), "--logfile=" + log_);

    [Fact]
    public void Update20_updates_what_the_server_has_newer_and_exits_0()
    {
        // Served files carry the fixture's Modified time, one hour before the fixture was made.
        m_env.Serve("xQueryServer/Version20/Release/xQueryServer.zip", Zip("QueryServer.txt", "new query server"));
        foreach (string zip in XLabZips)
            m_env.Serve("xLab/Version20/Release/" + zip, Zip(Path.ChangeExtension(zip, ".txt"), "new " + zip));
        // Existing redistributable zips are backdated so their times fall well before the served
        // files' Modified time.
        foreach (string zip in Directory.Exists(Redist) ? Directory.GetFiles(Redist, "*.zip", SearchOption.AllDirectories) : new string[0])
            File.SetLastWriteTimeUtc(zip, new DateTime(2000, 1, 1));
        // QueryServer's bin is created empty as the extract target, while xLab's bin gets old.txt,
        // which is later expected in binBackup.
        Directory.CreateDirectory(Path.Combine(m_env.ProgramFiles, "xQueryServer", "bin"));
        Write(Path.Combine(m_env.ProgramFiles, "xLab", "bin", "old.txt"), "old");
        Exec($"DELETE FROM {m_env.Db}.versions; INSERT INTO {m_env.Db}.versions (ver_major, ver_minor, ver_build, ver_revision, ver_dt) VALUES ('20', '0', '1', '0', NOW())");
        Write(Path.Combine(Redist, "xUpdate20", "xUpdate.xml"), "<xUpdate20><xUpdate><ToMajor>20</ToMajor><ToMinor>0</ToMinor><ToBuild>2</ToBuild><Script>update.sql</Script></xUpdate></xUpdate20>");
        Write(Path.Combine(Redist, "xUpdate20", "update.sql"), "CREATE TABLE upd20 (n INT); INSERT INTO upd20 VALUES (201);");

        string progress;
        using (var app = StartUpdate20(Path.Combine(m_env.Work, "update20.log")))
        {
            // The Continue check carries the initialize text as its message, so a failure shows
            // why the button stayed disabled.
            app.Click("btn_Next");
            Assert.True(app.On(() => app.F<Button>("btn_InitializeContinue").Enabled), app.Text("rtb_Initialize"));
            Assert.Contains("TorsaLor xLab Workstation", app.Text("tb_Applications"));
            app.Click("btn_InitializeContinue");
            // Linux has no service manager, so the restart of the QueryServer is the step that fails.
            app.WaitFor(() => app.F<RichTextBox>("rtb_Progress").Text.Contains("failed to start"));
            progress = app.Text("rtb_Progress");
            // Main is still expected to return 0 after Finish, even though the QueryServer restart
            // failed.
            app.Click("Btn_Finish");
            Assert.Equal(0, app.Exit());
        }
        Assert.Contains("Current Version: 20.0.1.0", progress);
        Assert.Equal("new bin.zip", File.ReadAllText(Path.Combine(m_env.ProgramFiles, "xLab", "bin", "bin.txt")));
        Assert.Equal("new query server", File.ReadAllText(Path.Combine(m_env.ProgramFiles, "xQueryServer", "bin", "QueryServer.txt")));
        Assert.Equal("old", File.ReadAllText(Path.Combine(m_env.ProgramFiles, "xLab", "binBackup", "old.txt")));
        // Single requires exactly one database dump named after the test database in TorsaLor, and
        // it must contain the versions table.
        Assert.Contains("CREATE TABLE `versions`", File.ReadAllText(Directory.GetFiles(TorsaLor, m_env.Db + "-*.sql").Single()));
        Assert.Equal(201, Convert.ToInt32(Scalar($"SELECT n FROM {m_env.Db}.upd20")));
    }

    [Fact]
    public void Update20_reports_an_unreachable_server_and_exits_1()
    {
        // xLab's bin exists, so the only thing missing at initialisation is the update server.
        Directory.CreateDirectory(Path.Combine(m_env.ProgramFiles, "xLab", "bin"));
        // The app is disposed before the server's Undo, so the server is listening again for the
        // next test.
        using (m_env.ServerDown())
        using (var app = StartUpdate20(Path.Combine(m_env.Work, "update20-down.log")))
        {
            app.Click("btn_Next");
            string text = app.Text("rtb_Initialize");
            Assert.True(text.Contains("Unable to read last date/time for: "), text);
            Assert.False(app.On(() => app.F<Button>("btn_InitializeContinue").Enabled));
            app.On(() => UserClick.Aim(app.F<Button>("btn_InitializeCancel"))); // where the user can cancel
            // The cancelled run is expected to make Main return 1.
            Assert.Equal(1, app.Exit());
        }
    }

    [Fact]
    public void UpdateLauncher_downloads_the_updater_runs_it_and_reports_its_exit_code()
    {
        // The updater in the zip is a stand-in that ends as Update20 does when cancelled.
        string fake = Path.Combine(m_env.Work, "fake");
        // The program compiled here only returns 3. It is zipped from fake/bin and served at
        // xUpdate20's Version20 Release path.
        Write(Path.Combine(fake, "src", "Update20.cs"), "static class P { static int Main(string[] a) { return 3; } }");
        Directory.CreateDirectory(Path.Combine(fake, "bin"));
        using (Process mcs = Process.Start(new ProcessStartInfo("mcs", $"-out:\"{fake}/bin/Update20.exe\" \"{fake}/src/Update20.cs\"") { UseShellExecute = false }))
            mcs.WaitForExit();
        ZipFile.CreateFromDirectory(Path.Combine(fake, "bin"), Path.Combine(fake, "xUpdate20.zip"));
        m_env.Serve("xUpdate20/Version20/Release/xUpdate20.zip", File.ReadAllBytes(Path.Combine(fake, "xUpdate20.zip")));

        using (var app = new App<LaunchUpdate20>(typeof(LaunchUpdate20).Assembly.GetType("UpdateLauncher.Program")))
        {
            app.Click("btn_Start");
            // Continue shows once the download and extraction are done; otherwise the progress
            // text is the failure message.
            Assert.True(app.WaitFor(() => app.F<Button>("btn_Continue").Visible), app.Text("rtb_Progress"));
            Assert.True(File.Exists(Path.Combine(Redist, "xUpdate20", "Update20.exe")));
            app.Click("btn_Continue");
            // After Continue runs the downloaded program, its exit code 3 is expected to be
            // reported as a cancelled update.
            Assert.Contains("Update operation was Canceled", app.Text("rtb_Progress"));
            app.Exit();
        }
    }

    [Fact]
    public void UpdateV19_backs_up_and_runs_its_scripts_in_name_order()
    {
        // A random suffix keeps the table apart from other runs in the shared xlab database.
        string table = "upd19_" + Guid.NewGuid().ToString("N").Substring(0, 8);
        // The row is tagged with ver_who so the finally block deletes only this test's version
        // rows.
        Exec("INSERT INTO xlab.versions (ver_major, ver_minor, ver_build, ver_revision, ver_dt, ver_who) VALUES ('19', '0', '0', '0', NOW(), 'test_updaters')");
        try
        {
            string progress = RunUpdateV19(table);
            Assert.True(progress.Contains("UPDATE COMPLETE!"), progress);
            // A value of 2 shows create ran before fill, even though fill was written first.
            Assert.Equal(2, Convert.ToInt32(Scalar($"SELECT n FROM xlab.{table}")));
            Assert.Equal("new xLab", File.ReadAllText(Path.Combine(m_env.ProgramFiles, "xLab", "bin", "xLab.exe")));
            // The old program is expected in xLabProgramBackup and a data zip in xLabDataBackup
            // under CommonApplicationData; UpdaterEnv removes both folders afterwards.
            Assert.Equal("old xLab", File.ReadAllText(Path.Combine(Common, "xLabProgramBackup", "xLab", "bin", "xLab.exe")));
            Assert.NotEmpty(Directory.GetFiles(Path.Combine(Common, "xLabDataBackup"), "xLab-*.zip"));
        }
        finally
        {
            Exec($"DROP TABLE IF EXISTS xlab.{table}; DELETE FROM xlab.versions WHERE ver_who = 'test_updaters'");
        }
    }

    [Fact]
    public void UpdateV19_runs_only_the_scripts_after_the_schema_version_already_applied()
    {
        string table = "upd19_" + Guid.NewGuid().ToString("N").Substring(0, 8);
        // The database already has the first migration: its table, and its name as the schema version.
        Exec($"CREATE TABLE xlab.{table} (n INT); INSERT INTO xlab.versions (ver_major, ver_minor, ver_build, ver_revision, ver_dt, ver_who, schema_version) VALUES ('19', '0', '0', '0', NOW(), 'test_updaters', 'v19_1_create')");
        try
        {
            string progress = RunUpdateV19(table);
            Assert.True(progress.Contains("UPDATE COMPLETE!"), progress);
            // The already-applied script's name never appears in the progress text.
            Assert.DoesNotContain("v19_1_create", progress);
            // GROUP_CONCAT gives just "2": only the fill script ran, on the table that was created
            // beforehand.
            Assert.Equal("2", Convert.ToString(Scalar($"SELECT GROUP_CONCAT(n) FROM xlab.{table}")));
        }
        finally
        {
            Exec($"DROP TABLE IF EXISTS xlab.{table}; DELETE FROM xlab.versions WHERE ver_who = 'test_updaters'");
        }
    }

    /// <summary>Lays out version 19's files, with the two migration scripts (written out of name order) on table_, runs UpdateV19 from its start to Done and returns its progress text.</summary>
    private string RunUpdateV19(string table_)
    {
        string v19 = Path.Combine(TorsaLor, "Version19");
        string scripts = Path.Combine(v19, "DbMigrationScripts", "DbMigrationScripts", "migrations", "v19.0.0");
        // Scripts left by an earlier test are cleared so they can't run again.
        if (Directory.Exists(scripts)) Directory.Delete(scripts, true);
        Write(Path.Combine(scripts, "v19_2_fill.sql"), $"INSERT INTO {table_} VALUES (2);");
        Write(Path.Combine(scripts, "v19_1_create.sql"), $"CREATE TABLE {table_} (n INT);");
        // Each payload sits in a doubled folder name such as xLab/xLab.
        Write(Path.Combine(v19, "xLab", "xLab", "xLab.exe"), "new xLab");
        Write(Path.Combine(v19, "xLabHelp", "xLabHelp", "help.txt"), "help");
        Write(Path.Combine(v19, "Reports", "Reports", "report.txt"), "report");
        Write(Path.Combine(m_env.ProgramFiles, "xLab", "bin", "xLab.exe"), "old xLab");
        using (var app = new App<UpdateV19>(typeof(UpdateV19).Assembly.GetType("UpdateVersion19.Program")))
        {
            // The Start button is enabled only after the program's own start-up; it gets 30
            // seconds.
            Assert.True(app.WaitFor(() => app.F<Button>("btn_Start").Enabled, 30));
            app.Click("btn_Start");
            // WaitFor's result is ignored: the progress is read either way, and the callers judge
            // it by "UPDATE COMPLETE!".
            app.WaitFor(() => app.F<Button>("btn_Done").Enabled, 60);
            string progress = app.Text("rtb_Progress");
            app.Exit();
            return progress;
        }
    }

    [Fact]
    public void WP2Updater_runs_the_newer_client_scripts_and_creates_physician_users()
    {
        // For example, an id of "a1b2c3d" gives client "ua1b2c3d", database "clua1b2c3d" and
        // physician code "Da1b2c3d".
        string id = Guid.NewGuid().ToString("N").Substring(0, 7);
        string client = "u" + id, db = "cl" + client, code = "D" + id;
        string updates = Path.Combine(TorsaLor, "Version20", "DbMigrationScripts", "DbMigrationScripts");
        // The two update scripts differ only in the date in their names; only the later one is
        // expected to run.
        Write(Path.Combine(updates, "Updates", "C-2099-01-01-1.sql"), $"CREATE TABLE IF NOT EXISTS wp2new_{id} (n INT);");
        Write(Path.Combine(updates, "Updates", "C-2020-01-01-1.sql"), $"CREATE TABLE IF NOT EXISTS wp2old_{id} (n INT);");
        string template = Path.Combine(TestDatabase.Root, "db", "portal_client.sql");
        // The client template the update copies to xPortalWeb, where xLab's start reads it.
        Write(Path.Combine(updates, "Create", "WpClientDefault.sql"), File.ReadAllText(template));
        Directory.CreateDirectory(Path.Combine(TorsaLor, "xPortalWeb"));
        // The client database is built from the same portal template the update copies.
        Exec($"CREATE DATABASE {db}; USE {db}; " + File.ReadAllText(template));
        // The client is registered in both portal.clients and xlab.xportalclient, with one
        // physician whose code becomes the username.
        Exec($"INSERT INTO portal.clients (client_id, db_name) VALUES ('{client}', '{db}'); INSERT INTO xlab.xportalclient (ClientId, Name) VALUES ('{client}', 'Updater test');" +
             $"INSERT INTO {db}.physicians (Physician_code, Physician_upin, Physician_lname, Physician_fname) VALUES ('{code}', 'N{id}', 'Lister', 'Joseph')");
        try
        {
            using (var app = new App<UpdateWP2>(typeof(UpdateWP2).Assembly.GetType("WP2Updater.Program")))
            {
                app.Click("btn_Start");
                // A client is chosen only after the default script step shows in the progress
                // text.
                Assert.True(app.WaitFor(() => app.F<RichTextBox>("rtb_Progress").Text.Contains("Updating Wp Default Script")), app.Text("rtb_Progress"));
                app.On(() =>
                {
                    var clients = app.F<ComboBox>("cb_Clients");
                    // The combo items are matched by their client_id property, read through
                    // reflection.
                    clients.SelectedItem = clients.Items.Cast<object>().Single(c => (string)c.GetType().GetProperty("client_id").GetValue(c) == client);
                    return 0;
                });
                app.Click("btn_CreatePhysicianUsers");
                app.Exit();
            }
            Assert.Equal(1, Convert.ToInt32(Scalar($"SELECT COUNT(*) FROM information_schema.tables WHERE table_schema = '{db}' AND table_name = 'wp2new_{id}'")));
            Assert.Equal(0, Convert.ToInt32(Scalar($"SELECT COUNT(*) FROM information_schema.tables WHERE table_schema = '{db}' AND table_name = 'wp2old_{id}'")));
            // The physician user has the rights the portal gives physicians: Inbox, Dashboard, Logout.
            Assert.Equal(4 | 8 | 32, Convert.ToInt32(Scalar($"SELECT permissions FROM {db}.user WHERE user_code = '{code}'")));
            // The new user's password is the physician code wrapped in '#' characters.
            Assert.True(PasswordHash.ValidatePassword("#" + code + "#", (string)Scalar($"SELECT password FROM {db}.user WHERE username = '{code}'")));
        }
        finally
        {
            // The update may have run its scripts on every registered client database, so both
            // tables are dropped from each one.
            foreach (string other in ((string)Scalar("SELECT GROUP_CONCAT(db_name) FROM portal.clients") ?? "").Split(','))
                Exec($"DROP TABLE IF EXISTS `{other}`.wp2new_{id}, `{other}`.wp2old_{id}");
            Exec($"DELETE FROM portal.clients WHERE client_id = '{client}'; DELETE FROM xlab.xportalclient WHERE ClientId = '{client}'; DROP DATABASE {db}");
        }
    }

    [Fact]
    public void A_SQLite_database_already_at_the_schema_version_is_not_backed_up_again()
    {
        string folder = Path.Combine(m_env.Work, "sqlite"), log = Path.Combine(m_env.Work, "sqlite.log");
        Directory.CreateDirectory(folder);
        // An empty file stands as the SQLite database; only the version file gives it a schema
        // version.
        File.WriteAllBytes(Path.Combine(folder, "xPortal.db"), new byte[0]);
        // The version file gives each value with its description after a pipe.
        File.WriteAllText(Path.Combine(folder, "version.txt"), "schema_version=1.2|Portal schema\n");
        File.WriteAllText(log, "");
        var script = new xUpdateScript { dbType = "sqlite", dbName = "xPortal.db", dbPath = folder, scriptPath = folder };
        UiThread.Call(() =>
        {
            var control = new xUpdateControl();
            // The helper has to be initialised with a control whose log is the file checked below.
            control.Initialize(log);
            xUpdateHelper.Initialize(control);
            xUpdateHelper.UpdateDatabaseInfo(script);
            // The second call runs on the same script object after the first.
            xUpdateHelper.UpdateDatabaseInfo(script);
            prineTia.Framework.ConfigDb.CloseInstance();
        });
        // The first run finds no schema version and backs the database up; the second finds 1.2.
        Assert.Single(File.ReadAllLines(log), l => l.StartsWith("Backing Up "));
    }

    [Fact]
    public void A_product_listed_after_QueryServer_is_checked_in_its_own_version_folder()
    {
        // The xEmr zip is served under an AnyCPU folder beside its ftpPath.
        m_env.Serve("xEmr/AnyCPU/xEmr.zip", Zip("xEmr.txt", "new xEmr"));
        Write(Path.Combine(m_env.Work, "xEmrProg", "xEmr.exe"), "old xEmr");
        string config = Path.Combine(m_env.Work, "xUpdate-config.xml");
        // The QueryServer entry comes first, so the xEmr entry is the last one in the download
        // list.
        Write(config, "<xUpdate><QueryServer><progs><extractPath>NoQueryServer</extractPath></progs></QueryServer><xEmr><progs><ftpPath>xEmr</ftpPath>"
            + "<fileName>xEmr.zip</fileName><downloadPath>TorsaLor/xEmrDownload</downloadPath><extractPath>xEmrProg</extractPath></progs></xEmr></xUpdate>");
        UiThread.Call(() =>
        {
            var control = new xUpdateControl();
            control.Initialize(Path.Combine(m_env.Work, "config.log"));
            xUpdateHelper.Initialize(control);
            WebDownload.Initialize(control);
            // The callback answers false to every message it is given.
            Assert.True(xUpdateConfig.Initialize(config, msg_ => false));
        });
        Assert.Equal(Path.Combine("xEmr", "AnyCPU"), xUpdateConfig.m_DownloadList.Last().ftpPath);
    }

    [Fact]
    public void The_update_check_compares_the_local_file_time_with_the_server_and_fails_when_it_cannot_ask()
    {
        m_env.Serve("xLab/Version20/Release/reports.zip", Zip("reports.txt", "reports"));
        string folder = Path.Combine(m_env.Work, "check");
        // The control is used on the UI thread, where the updaters keep it; Mono's text boxes share one drawing context.
        UiThread.Call(() =>
        {
            var control = new xUpdateControl();
            control.Initialize(Path.Combine(m_env.Work, "check.log"));
            xUpdateHelper.Initialize(control);
            WebDownload.Initialize(control);
            var item = new xUpdateDownload { ftpPath = "xLab/Version20/Release", fileName = "reports.zip", dstPath = folder };

            // There is no local reports.zip yet, so an update is required.
            Assert.True(xUpdateHelper.UpdateRequired(item));
            WebDownload.DownloadWait(item, false);
            Assert.Equal(DownloadState.Complete, WebDownload.downloadState);
            // After the download, the local file no longer counts as older than the server's.
            Assert.False(xUpdateHelper.UpdateRequired(item));
            File.SetLastWriteTimeUtc(Path.Combine(folder, "reports.zip"), m_env.Modified.AddMinutes(-1));
            // Setting the local time one minute before the server's Modified time makes an update
            // required again.
            Assert.True(xUpdateHelper.UpdateRequired(item));
            // With the server stopped, the check throws instead of returning a result.
            using (m_env.ServerDown())
                Assert.Throws<Exception>(() => xUpdateHelper.UpdateRequired(item));
        });
    }
}
