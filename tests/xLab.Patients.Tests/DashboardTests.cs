using System;
using System.Windows.Forms;
using xLab;
using Xunit;

[Collection("xLab")]
public class DashboardTests
{
    private readonly XLabSession s;

    public DashboardTests(XLabSession s_)
    {
        s = s_;
    }

    [Fact]
    public void ShowsTheCounts()
    {
        // Two cups waiting for review on the seeded manual instrument (device 1, instrument 1),
        // and, with EMR orders on, an EMR host with one open sample and one verified one.
        s.Scalar("INSERT INTO cups (cup_id, cup_status, cup_instrument) VALUES ('DB1', 'U', 1), ('DB2', 'U', 1), ('DB3', 'V', 1)");
        s.Scalar("INSERT INTO paramsys (`type`, `key`, `value`) VALUES ('xEmrConnect', 'Has_Orders', 'true')");
        s.Scalar("INSERT INTO devices (dev_id, dev_alias, dev_name, dev_type) VALUES (9502, 'EMR', 'EMR Link', 4)");
        s.Scalar("INSERT INTO hosts (host_id, host_devid) VALUES (9502, 9502)");
        s.Scalar("INSERT INTO samples (s_accno, s_status, s_hostid) VALUES ('DBA1', 'O', 9502), ('DBA2', 'V', 9502)");

        s.OpenMenu("Dashboard");
        var dashboard = (Dashboard)s.Screen;
        Assert.Equal("2", s.Run(() => dashboard.Controls["1"].Text));
        Assert.Equal("1", s.Run(() => dashboard.Controls["tb_hostOrders"].Text));
    }
}
