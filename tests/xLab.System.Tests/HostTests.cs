/*
 * These tests drive the Host Setup screen against hosts seeded by Register, each with its own id
 * and alias. Register writes a device row and a host row as a fresh registration leaves them.
 * Choose also opens the screen and selects the host by alias in cb_hosts. A save is checked in
 * hostparameters and hxorder. When a save or remove can raise a message box, it is posted rather
 * than run, and Boxes collects the texts.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Xunit;

[Collection("xLab")]
public class HostTests
{
    private readonly XLabSession s;

    public HostTests(XLabSession s_)
    {
        s = s_;
    }

    /// <summary>A host interface as its registration leaves it (device and host rows), with nothing set up yet.</summary>
    private void Register(int id_, string name_, int location_)
    {
        // The alias and the name are both name_, and the host combo lists the alias. Location 1
        // marks a local host.
        s.Scalar($"INSERT INTO devices (dev_id, dev_alias, dev_name, dev_type, dev_status, dev_location, dev_dir, dev_facility) VALUES ({id_}, '{name_}', '{name_}', 2, 1, {location_}, 3, 1)");
        s.Scalar($"INSERT INTO hosts (host_id, host_devid, host_type, host_dir, host_attributes) VALUES ({id_}, {id_}, 1, 3, 0)");
    }

    [Fact]
    public void HostIsSetUpWithATranslation()
    {
        // Registered at location 2, this host saves without a connection type, which the
        // location-1 host in the next test must have.
        Register(9801, "City EMR", 2);
        s.Scalar("INSERT INTO teststatic (ts_id, ts_code, ts_name) VALUES (9801, 'K', 'Potassium')");
        s.OpenMenu("Host Setup");
        Control screen = s.Screen;
        s.Run(() =>
        {
            screen.Get<ComboBox>("cb_hosts").SelectedItem = "City EMR";
            // The Relationships tab lists the seed's relationships, code and name.
            var rels = screen.Get<C1FlexGrid>("fg_Relationships");
            // Rows.Fixed skips the header rows, so only data rows are read, in grid order.
            Assert.Equal(new[] { "C Child", "O Other", "S Self", "SP Spouse" }, Enumerable.Range(rels.Rows.Fixed, rels.Rows.Count - rels.Rows.Fixed).Select(r => rels[r, "Code"] + " " + rels[r, "Name"]));
            screen.Set("tb_Encoding", "|^~\\&");
            screen.Set("tb_SendingApp", "xLab");
            screen.Get<RadioButton>("rb_Production").Checked = true;
            screen.Get<CheckBox>("ckb_MismatchDOB").Checked = true;
            var tests = screen.Get<C1FlexGrid>("fg_Tests");
            tests[tests.RowOf("Code", "K"), "Host Code"] = "POT";
            screen.Save();
        });
        // The expected values are the encoding, the sending app, P for Production, and attribute 2
        // with Mismatch DOB ticked.
        Assert.Equal("|^~\\&,xLab,P,2", s.Scalar("SELECT CONCAT(hostparmencoding, ',', hostparmsendapp, ',', hostparmtest, ',', hostparmAttrib) FROM hostparameters WHERE hostparmhostid = 9801"));
        Assert.Equal("POT", s.Scalar("SELECT hxo_code FROM hxorder WHERE hxo_host = 9801 AND hxo_tsid = 9801"));

        // Opened again, the host shows its parameters and the test's host code.
        s.OpenMenu("System Parameters");
        s.OpenMenu("Host Setup");
        s.Run(() =>
        {
            screen.Get<ComboBox>("cb_hosts").SelectedItem = "City EMR";
            Assert.True(screen.Get<CheckBox>("ckb_MismatchDOB").Checked);
            var tests = screen.Get<C1FlexGrid>("fg_Tests");
            Assert.Equal("POT", tests[tests.RowOf("Code", "K"), "Host Code"]);
        });
    }

    [Fact]
    public void ALocalHostNeedsAFiveCharacterEncodingAndAConnection()
    {
        Register(9802, "Bench LIS", 1);
        s.OpenMenu("Host Setup");
        Control screen = s.Screen;
        s.Run(() =>
        {
            screen.Get<ComboBox>("cb_hosts").SelectedItem = "Bench LIS";
            // Three characters where five are needed, and no connection type is chosen.
            screen.Set("tb_Encoding", "|^~");
        });
        s.Post(() => screen.Save());
        // Both failures come back in one box, joined by a newline. The save is posted because the
        // box is modal.
        Assert.Equal(new[] { "Wrong Number of characters for Encoding" + Environment.NewLine + "You must select a connection type" }, Boxes.WaitMessages(s));
        Assert.Equal(0L, s.Scalar("SELECT COUNT(*) FROM hostparameters WHERE hostparmhostid = 9802"));
    }

    // Issue 98: find 82, and Save or Remove Host with no host chosen.

    /// <summary>Host Setup with this (local) host chosen; returns the screen.</summary>
    private Control Choose(int id_, string name_)
    {
        Register(id_, name_, 1);
        s.OpenMenu("Host Setup");
        Control screen = s.Screen;
        s.Run(() => screen.Get<ComboBox>("cb_hosts").SelectedItem = name_);
        return screen;
    }

    [Fact]
    public void ASocketHostIsSavedOnlyWithTheIpAddressItStores()
    {
        Control screen = Choose(9803, "Socket LIS");
        s.Run(() =>
        {
            screen.Set("tb_Encoding", "|^~\\&");
            // Index 2 of the connection types is the one that demands an IP address.
            screen.Get<ComboBox>("cb_ConnectionType").SelectedIndex = 2;
            screen.Set("tb_Port", "5000");
        });
        s.Post(() => screen.Save());
        Assert.Equal(new[] { "You must enter an IP Address" }, Boxes.WaitMessages(s));
        Assert.Equal(0L, s.Scalar("SELECT COUNT(*) FROM hostparameters WHERE hostparmhostid = 9803"));
        s.Run(() =>
        {
            screen.Set("tb_IP", "10.1.2.3");
            screen.Save();
        });
        Assert.Equal("10.1.2.3", s.Scalar("SELECT hostparmip FROM hostparameters WHERE hostparmhostid = 9803"));
    }

    [Fact]
    public void SaveAndRemoveDoNothingWhileNoHostIsChosen()
    {
        Control screen = Choose(9804, "Idle LIS");
        // Opened again, the screen shows no host chosen.
        s.OpenMenu("System Parameters");
        s.OpenMenu("Host Setup");
        // Save is run directly, with no host chosen. The remove click is posted in case it raises
        // a box, and no box appears from either.
        s.Run(() => screen.Save());
        s.Post(() => screen.Press("btn_removeHost"));
        Assert.Empty(Boxes.CloseMessages(s));
    }
}
