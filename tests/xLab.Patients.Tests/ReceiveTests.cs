using System;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using xLab;
using Xunit;

[Collection("xLab")]
public class ReceiveTests
{
    private readonly XLabSession s;

    public ReceiveTests(XLabSession s_)
    {
        s = s_;
    }

    [Fact]
    public void ReceivesAContainer()
    {
        int sid = PatientsData.Sample(s, "RC100", "Reed", "Fay", "RCA1", "O", "O");
        PatientsData.Container(s, sid, "RCC1");
        PatientsData.Workstation(s);
        s.OpenMenu("Receive Samples");
        var receive = (cReceiveSamplesHost)s.Screen;
        var grid = Ui.Field<C1FlexGrid>(receive, "fg_Collect");
        int row = s.Run(() => grid.FindRow("RCA1", 1, grid.Cols.IndexOf("Accession"), false));
        Assert.True(row > 0);

        // A click on the row opens its containers (each to receive) with the dates and users.
        s.Run(() => Ui.Click(grid, row, grid.Cols.IndexOf("Patient")));
        Assert.True(s.Run(() => Ui.Field<GroupBox>(receive, "gb_DatesAndBy").Visible));
        s.Run(() => Ui.Field<Button>(receive, "btn_Accept").PerformClick());
        Assert.Equal("Received", s.Run(() => grid[row, "Status"]));
        s.Run(() => Ui.Field<ToolStripMenuItem>(receive, "saveToolStripMenuItem").PerformClick());

        Assert.Equal("C", s.Scalar($"SELECT o_status FROM orders WHERE o_sid = {sid}"));
        Assert.Equal("C", s.Scalar($"SELECT s_status FROM samples WHERE s_id = {sid}"));
        Assert.Equal(1, Convert.ToInt32(s.Scalar($"SELECT s_byreceived FROM samples WHERE s_id = {sid} AND s_dtreceived IS NOT NULL")));
    }

    [Fact]
    public void DoesNotAcceptAContainerWithoutItsCollectionDateAndUser()
    {
        int sid = PatientsData.Sample(s, "RC200", "Rook", "Gil", "RCB1", "O", "O");
        PatientsData.Container(s, sid, "RCC2");
        s.Scalar($"UPDATE container SET cont_dtcollected = NULL, cont_bycollected = NULL WHERE cont_sid = {sid}");
        PatientsData.Workstation(s);
        s.OpenMenu("Receive Samples");
        var receive = (cReceiveSamplesHost)s.Screen;
        var grid = Ui.Field<C1FlexGrid>(receive, "fg_Collect");
        int row = s.Run(() => grid.FindRow("RCB1", 1, grid.Cols.IndexOf("Accession"), false));
        s.Run(() => Ui.Click(grid, row, grid.Cols.IndexOf("Patient")));
        s.Run(() => Ui.Field<Button>(receive, "btn_Accept").PerformClick());

        Assert.True(s.Run(() => Ui.Field<GroupBox>(receive, "gb_DatesAndBy").Visible));
        Assert.Equal("Please select a Collected By", s.Run(() => Ui.Field<ErrorProvider>(receive, "err").GetError(Ui.Field<Control>(receive, "mcb_Collected"))));
        Assert.Equal("", s.Run(() => grid[row, "Status"]));
    }
}
