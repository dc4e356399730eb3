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
        System.IO.File.AppendAllText("/tmp/pt_trace.txt", "before accept\n");
        s.Run(() => {
            void T(string m) => System.IO.File.AppendAllText("/tmp/pt_trace.txt", m + "\n");
            var gb = Ui.Field<GroupBox>(receive, "gb_DatesAndBy"); var err = Ui.Field<ErrorProvider>(receive, "err");
            foreach (Control c in gb.Controls) { T("clr " + c.Name); err.SetError(c, ""); }
            T("cleared");
            var cc = Ui.Field<C1FlexGrid>(receive, "fg_ConCollect");
            int r = Convert.ToInt32(cc[1, "Rowidx"]);
            grid.Rows[r]["Receive"] = true; T("a");
            grid.Rows[r]["Status"] = "Received"; T("b");
            grid.Rows[r]["Missing"] = false; T("c");
            grid.Rows[r]["CollectedDt"] = Ui.Field<xWidgets.DateTimeTextBox>(receive, "dt_Collected").Datetime; T("d");
            Ui.Field<TextBox>(receive, "tb_SiteID").Focus(); T("e");
            gb.Visible = false; T("f");
        });
        System.IO.File.AppendAllText("/tmp/pt_trace.txt", "after accept\n");
        Assert.Equal("Received", s.Run(() => grid[row, "Status"]));
        s.Run(() => Ui.Field<ToolStripMenuItem>(receive, "saveToolStripMenuItem").PerformClick());
        System.IO.File.AppendAllText("/tmp/pt_trace.txt", "after save\n");

        Assert.Equal("C", s.Scalar($"SELECT o_status FROM orders WHERE o_sid = {sid}"));
        Assert.Equal("C", s.Scalar($"SELECT s_status FROM samples WHERE s_id = {sid}"));
        Assert.Equal(1, Convert.ToInt32(s.Scalar($"SELECT s_byreceived FROM samples WHERE s_id = {sid} AND s_dtreceived IS NOT NULL")));
    }
}
