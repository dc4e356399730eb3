/*
 * Tests the Device Setup screen with real CUPS print queues made by CupsPrinter, since the screen
 * accepts only printer names the system lists. Each test fills the screen in a single s.Run step,
 * then checks the devices and reportprinters tables, the messages the screen shows, or what the
 * screen loads when it is opened again. The removal test seeds a device and its log rows by SQL
 * and confirms the screen's warning box through Boxes.Answer.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Xunit;

[Collection("xLab")]
public class DeviceTests
{
    private readonly XLabSession s;

    public DeviceTests(XLabSession s_)
    {
        s = s_;
    }

    /// <summary>A CUPS queue as Mono lists printers (cupsd is started when it is not running); removed on dispose.</summary>
    private sealed class CupsPrinter : IDisposable
    {
        /// <summary>
        /// Eight hex digits of a GUID give each queue a name of its own, so two queues can exist at
        /// once.
        /// </summary>
        public readonly string Name = "xlab-" + Guid.NewGuid().ToString("N").Substring(0, 8);

        public CupsPrinter()
        {
            // Starts the scheduler only when lpstat says it is not running.
            if (!Running())
                Run("cupsd", "");
            // Checks up to 50 times; the first time it is still down fails the test on the 50th
            // check.
            for (int i = 0; !Running(); i++)
                Assert.True(i < 50, "cupsd did not start");
            // Adds the queue and enables it with -E; lpadmin must exit with 0.
            Assert.Equal(0, Run("lpadmin", $"-p {Name} -E -v ipp://127.0.0.1:9/printers/{Name}"));
        }

        /// <summary>
        /// Removes the queue when the test's using block ends, whatever the result.
        /// </summary>
        public void Dispose() => Run("lpadmin", "-x " + Name);

        /// <summary>lpstat -r says so (it exits 0 either way).</summary>
        private static bool Running()
        {
            using (var p = Process.Start(new ProcessStartInfo("lpstat", "-r") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true }))
            {
                string said = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                // Only this exact text counts as running, since lpstat's exit code does not tell.
                return said.Trim() == "scheduler is running";
            }
        }

        private static int Run(string file_, string args_)
        {
            using (var p = Process.Start(new ProcessStartInfo(file_, args_) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true }))
            {
                p.WaitForExit();
                // Waits one second after cupsd returns, so that the scheduler can start before it
                // is checked; other commands do not wait.
                System.Threading.Thread.Sleep(file_ == "cupsd" ? 1000 : 0);
                return p.ExitCode;
            }
        }
    }

    [Fact]
    public void PrinterAndLabelPrinterAreAdded()
    {
        // Two queues, one for the report printer and one for the label printer, so that both names
        // can be found.
        using (var printer = new CupsPrinter())
        using (var label = new CupsPrinter())
        {
            s.OpenMenu("Device Setup");
            Control screen = s.Screen;
            s.Run(() =>
            {
                screen.Press("btn_CreateLocalPrinter");
                screen.Set("tb_PrinterName", printer.Name);
                screen.Set("tb_Alias", "Front desk");
                screen.Press("btn_SavePrinter");
                // The label printer's controls are on their own tab, which is selected before they
                // are used.
                screen.Get<TabControl>("tabControl1").SelectedTab = screen.Get<TabPage>("tab_LabelPrinter");
                screen.Press("btn_CreateLabelPrinter");
                screen.Set("tb_LabelPrinter", label.Name);
                screen.Set("tb_LabelAlias", "Bench labels");
                screen.Set("tb_LabelModel", "Zebra GK420");
                screen.Press("btn_LabelSave");
            });
            Assert.Equal("Front desk", s.Scalar($"SELECT dev_alias FROM devices JOIN reportprinters ON rpd_devid = dev_id WHERE dev_name = '{printer.Name}'"));
            // The label device must keep its alias and have a labels row with the typed model.
            Assert.Equal("Zebra GK420", s.Scalar($"SELECT lpd_model FROM devices JOIN labels ON lpd_devid = dev_id WHERE dev_name = '{label.Name}' AND dev_alias = 'Bench labels'"));
        }
    }

    [Fact]
    public void APrinterThatIsNotInstalledOrAnAliasInUseIsRefused()
    {
        using (var printer = new CupsPrinter())
        {
            // A device whose alias is already Taken, so the second save hits the alias check.
            s.Scalar("INSERT INTO devices (dev_name, dev_alias, dev_type) VALUES ('elsewhere', 'Taken', 3)");
            s.OpenMenu("Device Setup");
            Control screen = s.Screen;
            s.Run(() =>
            {
                screen.Press("btn_CreateLocalPrinter");
                screen.Set("tb_PrinterName", "no-such-printer");
                screen.Set("tb_Alias", "Nowhere");
                screen.Press("btn_SavePrinter");
                Assert.Equal("The entered Local Printer cannot be found", screen.Error("tb_PrinterName"));
                screen.Set("tb_PrinterName", printer.Name);
                screen.Set("tb_Alias", "Taken");
                screen.Press("btn_SavePrinter");
                Assert.Equal("Alias already exists, please choose another", screen.Error("tb_Alias"));
            });
            // Neither the missing printer nor the real one with a used alias may have been saved.
            Assert.Equal(0L, s.Scalar($"SELECT COUNT(*) FROM devices WHERE dev_name IN ('no-such-printer', '{printer.Name}')"));
            // The user leaves the screen, not saving the refused entry.
            s.OpenMenu("Device Setup");
            // Reopening with an unsaved entry raises a warning, which is answered with Don't Save.
            Boxes.Answer(s, "WARNING!", "Don't Save");
        }
    }

    [Fact]
    public void RemovingAReportPrinterTakesItsReportLogRows()
    {
        // The insert and LAST_INSERT_ID run as one batch, so the scalar returned is the new
        // device's id.
        int dev = Convert.ToInt32(s.Scalar("INSERT INTO devices (dev_name, dev_alias, dev_type, dev_status, dev_location) VALUES ('Old printer', 'OLD1', 7, 1, 1); SELECT LAST_INSERT_ID()"));
        // The device gets a reportprinters row and one row in each output list, which the removal
        // must clear.
        s.Scalar($"INSERT INTO reportprinters (rpd_devid) VALUES ({dev}); INSERT INTO soutlist (so_devid, so_sid, so_dt) VALUES ({dev}, 1, NOW()); INSERT INTO ooutlist (oo_devid, oo_oid, oo_dt) VALUES ({dev}, 1, NOW())");
        s.OpenMenu("Device Setup");
        Control screen = s.Screen;
        s.Run(() =>
        {
            var printers = screen.Get<C1FlexGrid>("fg_ReportOutput");
            // Selects the old printer's row by clicking in its column 2.
            printers.AimCell(printers.RowOf("dev_name", "Old printer"), 2)();
        });
        // The remove click is posted because a warning box follows, and that box is then answered
        // OK.
        s.Post(s.Run(() => screen.Aim("btn_printerRemove")));
        Boxes.Answer(s, "Warning", "OK");
        // The sum of the three counts is 0 only when both output lists and the device itself are
        // gone.
        Assert.Equal(0L, Convert.ToInt64(s.Scalar($"SELECT (SELECT COUNT(*) FROM soutlist WHERE so_devid = {dev}) + (SELECT COUNT(*) FROM ooutlist WHERE oo_devid = {dev}) + (SELECT COUNT(*) FROM devices WHERE dev_id = {dev})")));
    }

    [Fact]
    public void AFileDeviceReopensWithTheSettingsSaved()
    {
        s.OpenMenu("Device Setup");
        Control screen = s.Screen;
        s.Run(() =>
        {
            screen.Get<TabControl>("tabControl1").SelectedTab = screen.Get<TabPage>("tab_FileIO");
            screen.Aim("btn_CreateFileDevice")();
            screen.Set("tb_FileIoDeviceName", "Results folder");
            screen.Set("tb_FileIoAlias", "FILES1");
            screen.Aim("btn_FileIoCreate")();
            screen.Set("tb_FileIoPath", "/srv/results");
            // Each check box and the radio button is clicked once, turning it on.
            foreach (string box in new[] { "ckb_FileIOAuto", "ckb_IncludeMRN", "ckb_FileIoAll", "ckb_FileIoFinal", "rb_FileIoSample", "ckb_FileIoRequireCreds" })
                screen.Aim(box)();
            foreach (var typed in new[] { ("tb_FileIoUser", "filer"), ("tb_FileIoPassword", "secret") })
            {
                screen.Aim(typed.Item1)(); // shown, not under the physicians and locations
                screen.Set(typed.Item1, typed.Item2);
            }
            screen.Aim("btn_FileIoSaveAll")();
        });
        // All (1), final (4), per sample (8), MRN (256) and auto (1024), on the file device (FileIo, 35); no other device was made.
        const string sql = "SELECT CONCAT(rpd_regvalue, ' ', rpd_flags) FROM reportprinters JOIN devices ON dev_id = rpd_devid WHERE dev_name = 'Results folder' AND dev_type = 35";
        // The stored value joins path, an empty field, user and password with '|'. The flags add
        // up to 1 + 4 + 8 + 256 + 1024 = 1293.
        Assert.Equal("/srv/results||filer|secret 1293", s.Scalar(sql));
        Assert.Equal(0L, Convert.ToInt64(s.Scalar("SELECT COUNT(*) FROM devices WHERE dev_name IS NULL")));

        // Opened again, the screen loads the device from the database.
        s.OpenMenu("Device Setup");
        screen = s.Screen;
        s.Run(() =>
        {
            // The e-mail login and password boxes are read before the file device is loaded, so
            // the check below can show that loading it leaves them unchanged.
            string[] email = { screen.Get<TextBox>("tb_username").Text, screen.Get<TextBox>("tb_password").Text };
            screen.Get<TabControl>("tabControl1").SelectedTab = screen.Get<TabPage>("tab_FileIO");
            var devices = screen.Get<C1FlexGrid>("fg_FileIoOutput");
            // Selects the saved file device, which loads its settings into the controls.
            devices.AimCell(devices.RowOf("dev_name", "Results folder"), 2)();
            Assert.All(new[] { "ckb_FileIOAuto", "ckb_IncludeMRN", "ckb_FileIoAll", "ckb_FileIoFinal", "ckb_FileIoRequireCreds" }, b => Assert.True(screen.Get<CheckBox>(b).Checked, b));
            Assert.True(screen.Get<RadioButton>("rb_FileIoSample").Checked);
            Assert.Equal(new[] { "/srv/results", "filer", "secret" }, new[] { "tb_FileIoPath", "tb_FileIoUser", "tb_FileIoPassword" }.Select(t => screen.Get<TextBox>(t).Text));
            Assert.Equal(email, new[] { screen.Get<TextBox>("tb_username").Text, screen.Get<TextBox>("tb_password").Text });
            screen.Aim("btn_FileIoSaveAll")();
            Assert.True(devices.Visible, "Save All was refused"); // a refused save keeps the device shown
        });
        // Saving again without any change must store the same value and flags.
        Assert.Equal("/srv/results||filer|secret 1293", s.Scalar(sql));
    }

    [Fact]
    public void AnXPortalClientWithNoPhysicianIsRefusedByTheScreenAndXLabStaysOpen()
    {
        // Utilities > Device Setup, tab xPortal, New Client (it fills the licence key and the
        // client UID), the client's id, name and address, then Save (F10). The Physician list is
        // filled only under showUXPortal, so nothing can be picked there.
        s.OpenMenu("Device Setup");
        Control screen = s.Screen;
        s.Run(() =>
        {
            screen.Get<TabControl>("tabControl1").SelectedTab = screen.Get<TabPage>("tab_xPortal");
            screen.Aim("btn_NewClient")();
            // Fills the client's id, name and address; no physician is picked.
            WebPortalTests.FillClient(screen, "381", "HN Clinic");
            screen.AimMenu("saveToolStripMenuItem")();
            Assert.Equal("You must select a Physician", screen.Error("mcb_ClientPhysician"));
        });
        // The main window and the screen must still be shown after the refused save.
        Assert.True(s.Run(() => s.Main.Visible && screen.Visible), "xLab closed");
        // The refused client must not be stored.
        Assert.Equal(0L, s.Scalar("SELECT COUNT(*) FROM xportalclient WHERE ClientId = '381'"));
    }
}
