/*
 * Runs the Report Portal installer form end to end against fixed folders: it fills in the fields,
 * confirms, and waits for the progress log before checking what was left on disk. The checks read
 * the written files the way the portal does: the copied application, the certificate under data,
 * the Kestrel endpoint URL built from the port, and the certificate password stored in encrypted
 * form.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using WebPortal.Types.Crypto;
using Xunit;

/// <summary>
/// 016 Report Portal installer from its Main: copies the portal from TorsaLor/Version20 into
/// TorsaLor/ReportPortal (fixed folders), writes its settings, and under Mono takes its own paths
/// where the firewall COM object and the Windows service manager are missing.
/// </summary>
[Collection("installers")]
public sealed class ReportPortalInstallTests
{
    [Fact]
    public void Writes_settings_the_portal_reads_back()
    {
        using (var folders = new FixedFolders("ReportPortal", "Version20/ReportPortal"))
        {
            // The installer's source sits under Version20/ReportPortal/ReportPortal, with app and
            // data subfolders; one file in app is enough to show that the copy happened.
            string source = Path.Combine(folders["Version20/ReportPortal"], "ReportPortal");
            Directory.CreateDirectory(Path.Combine(source, "app"));
            Directory.CreateDirectory(Path.Combine(source, "data"));
            File.WriteAllText(Path.Combine(source, "app", "WebPortal.UI.dll"), "portal");
            // The certificate lies beside the source folder and is copied into the portal's data
            // folder under its own name.
            string pfx = Path.Combine(folders["Version20/ReportPortal"], "mylab.pfx");
            File.WriteAllText(pfx, "certificate");
            using (var ui = new RunningForm(typeof(ReportPortalInstall.ReportPortalInstall)))
            {
                ui.On(() =>
                {
                    ui.Get<TextBox>("tb_Domain").Text = "portal.mylab.example";
                    ui.Get<TextBox>("tb_Certificute").Text = pfx;
                    ui.Get<TextBox>("tb_Password").Text = "pfx-pass";
                    ui.Get<TextBox>("tb_Confirm").Text = "pfx-pass";
                    ui.Get<TextBox>("ntb_ServerPort").Text = "9443";
                    ui.Get<Button>("btn_Confirm").PerformClick();
                    ui.Get<Button>("btn_Next").PerformClick();
                });
                // The log is polled until the service step reports its exception; the firewall
                // message must already be there by then.
                ui.Until(() => ui.Get<RichTextBox>("rtb_Progress").Text.Contains("Exception Installing ReportPortal Service"));
                Assert.Contains("You will need to manually add the Firewall Rule", ui.On(() => ui.Get<RichTextBox>("rtb_Progress").Text));
            }
            string app = Path.Combine(folders["ReportPortal"], "app");
            Assert.True(File.Exists(Path.Combine(app, "WebPortal.UI.dll")));
            Assert.Equal("certificate", File.ReadAllText(Path.Combine(folders["ReportPortal"], "data", "mylab.pfx")));
            // The HTTPS URL binds every host name on the port typed into ntb_ServerPort.
            Assert.Equal("https://+:9443", (string)JObject.Parse(File.ReadAllText(Path.Combine(app, "appsettings.Production.json")))["Kestrel"]["EndPoints"]["Https"]["Url"]);
            // As the portal reads its settings: the certificate's password decrypted with its key.
            JToken certificate = JObject.Parse(File.ReadAllText(Path.Combine(app, "appsettings.json")))["Kestrel"]["EndPoints"]["Https"]["Certificate"];
            // The path is relative to the app folder and points into the sibling data folder.
            Assert.Equal("../data/mylab.pfx", (string)certificate["Path"]);
            // The stored value is not the plain password; decrypting it with the key gives back
            // what was typed into tb_Password.
            Assert.Equal("pfx-pass", Rijndael.Decrypt((string)certificate["Password"], "<encryption-key>"));
        }
    }
}
