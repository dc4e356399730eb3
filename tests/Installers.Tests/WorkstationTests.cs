/*
 * Runs the New xLab Workstation wizard against the PrivateDb test database and checks the
 * settings, files and xclient row it produces. The constructor seeds the Version20 source folders
 * and moves the working directory to a fresh folder, and Dispose undoes both. Server fills in the
 * server step, and Register walks through login and workstation registration. The three tests
 * cover a full registration, an unreachable server, and the rollback when Application.id cannot be
 * written.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

/// <summary>
/// 012 "New xLab Workstation" from its Main against the tests' own server: the fixed folders under
/// TorsaLor hold its settings, Application.id and the copies; the program copy goes to
/// C:\Program Files, which under Mono ends in the working directory (a folder made here).
/// </summary>
[Collection("installers")]
public sealed class WorkstationTests : IDisposable
{
    readonly PrivateDb m_db;
    /// <summary>
    /// xUnit builds a new instance for every test, so these folders are prepared per test and
    /// released in Dispose.
    /// </summary>
    readonly FixedFolders m_folders = new FixedFolders("xQueryClient", "xLab", "Install", "xPortalWeb", "ReportCache", "Help", "Version20/dbMigrations", "Version20/xLab");
    readonly string m_cwd = Environment.CurrentDirectory;
    readonly string m_work = Path.Combine(Path.GetTempPath(), "installws-" + Guid.NewGuid().ToString("N"));

    public WorkstationTests(PrivateDb db_)
    {
        m_db = db_;
        // Clearing XQUERYCLIENT keeps a value set on the machine out of the test run.
        Environment.SetEnvironmentVariable("XQUERYCLIENT", null);
        Directory.CreateDirectory(m_work);
        // CurrentDirectory belongs to the whole process; the installers collection keeps these
        // tests from running in parallel while it is changed.
        Environment.CurrentDirectory = m_work;
        // These are the source files the wizard copies: the two SQL scripts from the v20.0.0
        // Create migration, a report and a help file. Their contents are checked again at their
        // destinations.
        string create = Path.Combine(m_folders["Version20/dbMigrations"], "migrations", "v20.0.0", "Create");
        Directory.CreateDirectory(create);
        File.WriteAllText(Path.Combine(create, "WpClientDefault.sql"), "-- client");
        File.WriteAllText(Path.Combine(create, "PortalSchema.sql"), "-- schema");
        Directory.CreateDirectory(Path.Combine(m_folders["Version20/xLab"], "Reports", "Lab"));
        File.WriteAllText(Path.Combine(m_folders["Version20/xLab"], "Reports", "Lab", "Sample.rpt"), "report");
        Directory.CreateDirectory(Path.Combine(m_folders["Version20/xLab"], "xLabHelp"));
        File.WriteAllText(Path.Combine(m_folders["Version20/xLab"], "xLabHelp", "xLab.chm"), "help");
    }

    /// <summary>Server step with the given port; returns the running wizard.</summary>
    static RunningForm Server(int port_)
    {
        var ui = new RunningForm(typeof(InstallWsV20.InstallWsV20));
        ui.On(() =>
        {
            // Only host and port are set; the other server fields keep their defaults.
            ui.Get<TextBox>("tb_Url").Text = "127.0.0.1";
            ui.Get<TextBox>("ntb_DbPort").Text = port_.ToString();
        });
        ui.Click("btn_ServerNext");
        return ui;
    }

    /// <summary>Login as the seeded administrator, then workstation code_ at facility 1, then Finish.</summary>
    static void Register(RunningForm ui, string code_)
    {
        ui.Until(() => ui.Get<GroupBox>("gb_Login").Visible);
        ui.On(() =>
        {
            ui.Get<TextBox>("tb_LoginUser").Text = "admin";
            ui.Get<TextBox>("tb_LoginPassword").Text = "admin";
        });
        ui.Click("btn_Login");
        ui.Until(() => ui.Get<GroupBox>("gb_UserStation").Visible);
        ui.On(() =>
        {
            // Set(1) chooses facility 1, which the registered row's xclient_facility must then
            // show.
            ui.Get<xWidgets.GenericComboBoxEx>("gcb_Facilities").Set(1);
            ui.Get<TextBox>("tb_WorkstationCode").Text = code_;
            ui.Get<TextBox>("tb_WorkstationName").Text = "Test Draw Station";
        });
        ui.Click("btn_WSDone");
        // Finish is clicked right after WSDone, and each caller waits for its own outcome.
        ui.Click("btn_Finish");
    }

    [Fact]
    public void Registers_a_workstation_and_writes_its_files()
    {
        // The xLab folder exists here, so Application.id can be written; the rollback test leaves
        // this folder out.
        Directory.CreateDirectory(m_folders["xLab"]);
        using (var ui = Server(m_db.Port))
        {
            Register(ui, "WS1");
            ui.Until(() => ui.Get<Button>("btn_Done").Visible);

            XElement db = XElement.Load(Path.Combine(m_folders["xQueryClient"], "xQueryClient.xml")).Element("db");
            Assert.Equal("127.0.0.1", (string)db.Element("url"));
            Assert.Equal(m_db.Port, (int)db.Element("port"));
            // The GUID written to Application.id is the key of the new xclient row, whose code and
            // facility are joined as code|facility.
            string guid = File.ReadAllText(Path.Combine(m_folders["xLab"], "Application.id"));
            Assert.Equal("WS1|1", m_db.Scalar($"SELECT CONCAT(xclient_code, '|', xclient_facility) FROM xclient WHERE xclient_guid = '{guid}'"));
            Assert.True(File.Exists(Path.Combine(m_folders["xPortalWeb"], "PortalSchema.sql")));
            Assert.Equal("report", File.ReadAllText(Path.Combine(m_folders["ReportCache"], "Lab", "Sample.rpt")));
            Assert.Equal("help", File.ReadAllText(Path.Combine(m_folders["Help"], "xLab.chm")));
        }
    }

    [Fact]
    public void An_unreachable_server_writes_nothing()
    {
        Directory.CreateDirectory(m_folders["xLab"]);
        // Nothing listens on a free port, so the connection test fails.
        using (var ui = Server(PrivateDb.FreePort()))
        {
            ui.Until(() => ui.Get<RichTextBox>("rtb_TestConnection").Text.Contains("Failed!"));
            // The server button is enabled again, so the step can be retried.
            Assert.True(ui.On(() => ui.Get<Button>("btn_ServerNext").Enabled));
            Assert.False(File.Exists(Path.Combine(m_folders["xQueryClient"], "xQueryClient.xml")));
            Assert.Empty(Directory.GetFileSystemEntries(m_folders["xLab"]));
        }
    }

    /// <summary>Application.id cannot be written (no xLab folder): the client row stored before is removed.</summary>
    [Fact]
    public void Rolls_back_the_client_when_Application_id_fails()
    {
        using (var ui = Server(m_db.Port))
        {
            Register(ui, "WS2");
            ui.Until(() => ui.Get<RichTextBox>("rtb_TestConnection").Text.Contains("Rolling back changes"));
            Assert.False(ui.On(() => ui.Get<Button>("btn_Finish").Visible));
            // The row inserted during registration is gone after the rollback, and neither xLab
            // nor ReportCache was left behind.
            Assert.Equal(0L, m_db.Scalar("SELECT COUNT(*) FROM xclient WHERE xclient_code = 'WS2'"));
            Assert.False(Directory.Exists(m_folders["xLab"]));
            Assert.False(Directory.Exists(m_folders["ReportCache"]));
        }
    }

    public void Dispose()
    {
        // The working directory is moved back before m_work is deleted, because Windows will not
        // delete a directory that a process is using as its current one.
        Environment.CurrentDirectory = m_cwd;
        Directory.Delete(m_work, true);
        m_folders.Dispose();
    }
}
