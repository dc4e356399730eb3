using System;
using System.Diagnostics;
using System.Windows.Forms;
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
        public readonly string Name = "xlab-" + Guid.NewGuid().ToString("N").Substring(0, 8);

        public CupsPrinter()
        {
            if (!Running())
                Run("cupsd", "");
            for (int i = 0; !Running(); i++)
                Assert.True(i < 50, "cupsd did not start");
            Assert.Equal(0, Run("lpadmin", $"-p {Name} -E -v ipp://127.0.0.1:9/printers/{Name}"));
        }

        public void Dispose() => Run("lpadmin", "-x " + Name);

        /// <summary>lpstat -r says so (it exits 0 either way).</summary>
        private static bool Running()
        {
            using (var p = Process.Start(new ProcessStartInfo("lpstat", "-r") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true }))
            {
                string said = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return said.Trim() == "scheduler is running";
            }
        }

        private static int Run(string file_, string args_)
        {
            using (var p = Process.Start(new ProcessStartInfo(file_, args_) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true }))
            {
                p.WaitForExit();
                System.Threading.Thread.Sleep(file_ == "cupsd" ? 1000 : 0);
                return p.ExitCode;
            }
        }
    }

    [Fact]
    public void PrinterAndLabelPrinterAreAdded()
    {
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
                screen.Get<TabControl>("tabControl1").SelectedTab = screen.Get<TabPage>("tab_LabelPrinter");
                screen.Press("btn_CreateLabelPrinter");
                screen.Set("tb_LabelPrinter", label.Name);
                screen.Set("tb_LabelAlias", "Bench labels");
                screen.Set("tb_LabelModel", "Zebra GK420");
                screen.Press("btn_LabelSave");
            });
            Assert.Equal("Front desk", s.Scalar($"SELECT dev_alias FROM devices JOIN reportprinters ON rpd_devid = dev_id WHERE dev_name = '{printer.Name}'"));
            Assert.Equal("Zebra GK420", s.Scalar($"SELECT lpd_model FROM devices JOIN labels ON lpd_devid = dev_id WHERE dev_name = '{label.Name}' AND dev_alias = 'Bench labels'"));
        }
    }

    [Fact]
    public void APrinterThatIsNotInstalledOrAnAliasInUseIsRefused()
    {
        using (var printer = new CupsPrinter())
        {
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
            Assert.Equal(0L, s.Scalar($"SELECT COUNT(*) FROM devices WHERE dev_name IN ('no-such-printer', '{printer.Name}')"));
        }
    }
}
