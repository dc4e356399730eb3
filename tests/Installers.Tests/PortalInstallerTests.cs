using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

/// <summary>
/// 034 "xLab Web Portal Installation" from its Main against the tests' own server (its code names
/// the database xLab and its account); the portal domain is a small HTTP server here, the fixed
/// folders under TorsaLor take database.xml and the log.
/// </summary>
[Collection("installers")]
public sealed class PortalInstallerTests
{
    readonly PrivateDb m_db;

    public PortalInstallerTests(PrivateDb db_)
    {
        m_db = db_;
    }

    [Fact]
    public void Sets_the_web_portal_flag_and_licence_count()
    {
        int web = PrivateDb.FreePort();
        using (var folders = new FixedFolders("xPortalWeb", "installLog"))
        using (var portal = new HttpListener())
        {
            portal.Prefixes.Add($"http://127.0.0.1:{web}/");
            portal.Start();
            new Thread(() => { var c = portal.GetContext(); c.Response.Close(); }) { IsBackground = true }.Start();
            m_db.Scalar("UPDATE paramsys SET value = IF(`key` = 'licenses', '0', 'false') WHERE type = 'web_portal'");
            using (var ui = new RunningForm(typeof(xLabPortalInstaller.xLabPortalInstaller)))
            {
                ui.Click("btn_StartNext");
                ui.On(() =>
                {
                    ui.Get<TextBox>("tb_Domain").Text = $"http://127.0.0.1:{web}/";
                    ui.Get<TextBox>("tb_Database").Text = "127.0.0.1";
                    ui.Get<TextBox>("ntb_DataBase").Text = m_db.Port.ToString();
                });
                ui.Click("btn_SetupNext");
                ui.Until(() => ui.Get<RichTextBox>("rtb_Progress").Text.Contains("Installation of your xLab Web Portal is complete!"));
            }
            Assert.Equal("true", m_db.Scalar("SELECT value FROM paramsys WHERE type = 'web_portal' AND `key` = 'web_portal'"));
            Assert.Equal("10", m_db.Scalar("SELECT value FROM paramsys WHERE type = 'web_portal' AND `key` = 'licenses'"));
            XElement db = XElement.Load(Path.Combine(folders["xPortalWeb"], "database.xml")).Element("db");
            Assert.Equal(m_db.Port.ToString(), (string)db.Element("port"));
        }
    }
}
