using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using MySqlBackup;
using Xunit;

/// <summary>
/// Opens the backup form as Program.Main does, on its own UI thread, against the local MariaDB:
/// the form needs the service MYSQL_TORSALOR registered (Mono keeps the registry in files) and
/// signs in with the account its code names (xLab, with the password written in the code).
/// It always dumps the database xLab, so a marker table is made there.
/// </summary>
[Collection("db")]
public class MySqlBackupTests
{
    const string ServiceKey = @"SYSTEM\CurrentControlSet\Services\MYSQL_TORSALOR";

    readonly TestDb m_db;

    public MySqlBackupTests(TestDb db_)
    {
        m_db = db_;
    }

    static T Field<T>(BackUpMySql form, string name) =>
        (T)typeof(BackUpMySql).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

    /// <summary>Backs up into folder_ as the Backup button does and returns the log once it ends.</summary>
    static string Backup(BackUpMySql form, string folder_)
    {
        var rtb = Field<RichTextBox>(form, "rtb_progress");
        form.Invoke((Action)(() =>
        {
            rtb.Clear();
            Field<TextBox>(form, "tb_Path").Text = folder_;
            Field<Button>(form, "btnDump").Enabled = true;
            Field<Button>(form, "btnDump").PerformClick();
        }));
        for (int i = 0; i < 600; i++)
        {
            string text = (string)form.Invoke((Func<string>)(() => rtb.Text));
            if (text.Contains("BACKUP COMPLETE!") || text.Contains("FAILED!")) return text;
            Thread.Sleep(200);
        }
        throw new TimeoutException("the backup did not end");
    }

    [Fact]
    public void Backs_up_the_databases_to_zip_files_and_reports_a_failed_dump()
    {
        string marker = "test_backup_" + Guid.NewGuid().ToString("N").Substring(0, 12);
        bool hadXlab = TestDb.Scalar("SELECT COUNT(*) FROM information_schema.schemata WHERE schema_name = 'xlab'").ToString() != "0";
        bool hadUser = TestDb.Scalar("SELECT COUNT(*) FROM mysql.user WHERE User = 'xLab' AND Host = 'localhost'").ToString() != "0";
        bool hadService = Registry.LocalMachine.OpenSubKey(ServiceKey) != null;
        TestDb.Exec("CREATE DATABASE IF NOT EXISTS xlab;" +
                    $"CREATE TABLE xlab.{marker} (id INT PRIMARY KEY, name VARCHAR(20)); INSERT INTO xlab.{marker} VALUES (7, 'marker-row');" +
                    "CREATE USER IF NOT EXISTS 'xLab'@'localhost' IDENTIFIED BY 'YOUR_PASSWORD'; GRANT ALL PRIVILEGES ON *.* TO 'xLab'@'localhost'");
        Registry.LocalMachine.CreateSubKey(ServiceKey).Close();
        // A web portal's clients are backed up too: a client whose database is missing gets an empty one.
        var made = new List<string>();
        if (TestDb.Column("SELECT table_name FROM information_schema.tables WHERE table_schema = 'portal' AND table_name = 'clients'").Count > 0)
            foreach (string client in TestDb.Column("SELECT db_name FROM portal.clients WHERE db_name != '_Def' AND db_name NOT IN (SELECT schema_name FROM information_schema.schemata)"))
            {
                TestDb.Exec($"CREATE DATABASE `{client}`");
                made.Add(client);
            }
        string folder = Path.Combine(m_db.Folder, "backups");
        Directory.CreateDirectory(folder);
        BackUpMySql form = null;
        var shown = new ManualResetEventSlim();
        var ui = new Thread(() =>
        {
            Application.EnableVisualStyles();
            form = new BackUpMySql();
            form.Shown += (s, e) => shown.Set();
            Application.Run(form);
        });
        ui.SetApartmentState(ApartmentState.STA);
        try
        {
            ui.Start();
            Assert.True(shown.Wait(TimeSpan.FromSeconds(60)));

            string log = Backup(form, Path.Combine(folder, "missing"));
            Assert.Contains("Backing up xLab FAILED!", log);

            log = Backup(form, folder);
            Assert.Contains("BACKUP COMPLETE!", log);
            Assert.Contains("Retrieving table structure for table " + marker + "...", log);
            string zip = Directory.GetFiles(folder, "xLab-*.zip").Single();
            using (ZipArchive archive = ZipFile.OpenRead(zip))
            using (var reader = new StreamReader(archive.Entries.Single().Open()))
            {
                string dump = reader.ReadToEnd();
                Assert.Contains("CREATE TABLE `" + marker + "`", dump);
                Assert.Contains("(7,'marker-row')", dump);
            }
        }
        finally
        {
            form?.Invoke((Action)form.Close);
            ui.Join(TimeSpan.FromSeconds(30));
            if (!hadService) Registry.LocalMachine.DeleteSubKeyTree(ServiceKey);
            if (!hadUser) TestDb.Exec("DROP USER 'xLab'@'localhost'");
            TestDb.Exec(hadXlab ? $"DROP TABLE xlab.{marker}" : "DROP DATABASE xlab");
            foreach (string client in made)
                TestDb.Exec($"DROP DATABASE `{client}`");
        }
    }
}
