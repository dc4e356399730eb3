/*
 * Drives the Receive Samples screen. Each test seeds open samples with PatientsData and the local
 * Container helper, and registers the workstation with its file-backed report printer. It then
 * opens the screen from the menu and works its fg_Collect grid and buttons on the UI thread
 * through s.Run. Results are checked in the grid and in the rows the save writes: order and sample
 * status, receive dates and users, and the status chain from cups through ctests and cresults to
 * results.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using prineTia.Framework;
using xLab;
using xLab.Common;
using Xunit;

[Collection("xLab")]
public class ReceiveTests
{
    private readonly XLabSession s;

    public ReceiveTests(XLabSession s_)
    {
        s = s_;
    }

    /// <summary>The sample's container, its cup holding the order's test (one of its own) with an open result, as order entry makes them.</summary>
    private void Container(int sid_, string contId_)
    {
        // PatientsData.Container makes the container, cup and ctests rows. The steps below move
        // the sample's orders onto test 9512 and give that test an open result.
        PatientsData.Container(s, sid_, contId_);
        // INSERT IGNORE lets this helper run once per sample within one test: on the second call
        // the fixed 9512 rows already exist and are left as they are.
        s.Scalar("INSERT IGNORE INTO teststatic (ts_id, ts_code, ts_name, ts_primarycontainer) VALUES (9512, 'RCGLU', 'Glucose', 9501)");
        s.Scalar("INSERT IGNORE INTO resultstatic (rs_id, rs_code, rs_name, rs_type) VALUES (9512, 'RCGLU', 'Glucose', 1)");
        s.Scalar("INSERT IGNORE INTO xtsrs (xtsrs_id, x_ts, x_rs) VALUES (9512, 9512, 9512)");
        // The join reaches only orders that already have a ctests row, so this must run after
        // PatientsData.Container has linked them to the cup.
        s.Scalar($"UPDATE orders JOIN ctests ON ct_oid = o_id SET o_testid = 9512, ct_tsid = 9512, ct_status = 'O' WHERE o_sid = {sid_}");
        // LAST_INSERT_ID is the new results row, copied into one cresults row for each cup of this
        // sample. Both rows start at status O, and the receive test expects C after saving.
        s.Scalar($"INSERT INTO results (r_sid, r_rsid, r_status) VALUES ({sid_}, 9512, 'O'); INSERT INTO cresults (cr_cup, cr_rid, cr_rsid, cr_ctest, cr_rstatus) SELECT cup_idx, LAST_INSERT_ID(), 9512, 9512, 'O' FROM cups WHERE cup_sid = {sid_}");
        // The client's test cache and its result definitions are reloaded so the screen sees test
        // 9512 and its result.
        PatientsData.Reload(kvPersistent.TEST);
        s.Run(() => ResultsModel.ReadPersistent());
    }

    [Fact]
    public void ReceivesTwoContainers()
    {
        int sid = PatientsData.Sample(s, "RC100", "Reed", "Fay", "RCA1", "O", "O");
        Container(sid, "RCC1");
        int sid2 = PatientsData.Sample(s, "RC101", "Reed", "Ivy", "RCA2", "O", "O");
        Container(sid2, "RCC3");
        // Workstation registers this client with report printer RPT1, whose name is the file that
        // PrinterText reads back.
        PatientsData.Workstation(s);
        s.OpenMenu("Receive Samples");
        var receive = (cReceiveSamplesHost)s.Screen;
        var grid = Ui.Field<C1FlexGrid>(receive, "fg_Collect");

        // Print: the collection list (site, containers and counts, accessions) on the workstation's printer.
        s.Run(() => UserClick.Aim(Ui.Field<ToolStripMenuItem>(receive, "PrintToolStripMenuItem1"))());
        // pdftotext turns the printed PDF into text, and the assertions below match its fields
        // joined by " | ".
        string list = PatientsData.PrinterText(s);
        // A count line for Red Top: the pattern requires a digit from 1 to 9 after the container
        // name.
        Assert.Matches(@"1 \| Red Top \| [1-9]", list);
        Assert.Contains("xLab | 1 | Reed,Fay | F | RCA1 | | Red Top", list);
        Assert.Contains("xLab | 1 | Reed,Ivy | F | RCA2 | | Red Top", list);

        // A click on a row opens its containers (each to receive) with the dates and users.
        foreach (string accno in new[] { "RCA1", "RCA2" })
        {
            // FindRow gives -1 when the accession is not listed, so row > 0 checks that the sample
            // appears below the header row.
            int row = s.Run(() => grid.FindRow(accno, 1, grid.Cols.IndexOf("Accession"), false));
            Assert.True(row > 0);
            s.Run(() => Ui.Click(grid, row, grid.Cols.IndexOf("Patient")));
            Assert.True(s.Run(() => Ui.Field<GroupBox>(receive, "gb_DatesAndBy").Visible));
            // Accept marks the row in the grid; the database is only checked after Save below.
            s.Run(() => Ui.Field<Button>(receive, "btn_Accept").PerformClick());
            Assert.Equal("Received", s.Run(() => grid[row, "Status"]));
        }
        s.Run(() => Ui.Field<ToolStripMenuItem>(receive, "saveToolStripMenuItem").PerformClick());

        // After Save, the order and the sample move from O to C, and the sample records user 1 as
        // its receiver together with a receive date.
        Assert.Equal("C", s.Scalar($"SELECT o_status FROM orders WHERE o_sid = {sid}"));
        Assert.Equal("C", s.Scalar($"SELECT s_status FROM samples WHERE s_id = {sid}"));
        Assert.Equal(1, Convert.ToInt32(s.Scalar($"SELECT s_byreceived FROM samples WHERE s_id = {sid} AND s_dtreceived IS NOT NULL")));
        // Both containers are received today by the user, and their cups leave the list.
        Assert.Equal(2L, s.Scalar($"SELECT COUNT(*) FROM container WHERE cont_sid IN ({sid}, {sid2}) AND DATE(cont_dtreceived) = CURDATE() AND cont_receivedby = 1"));
        // One string per cup, joining the cup, ctests, cresults and results statuses with ':'. Two
        // cups, all received, give "C:C:C:C,C:C:C:C".
        Assert.Equal("C:C:C:C,C:C:C:C", string.Join(",", s.Rows($"SELECT CONCAT_WS(':', cup_status, ct_status, cr_rstatus, r_status) FROM cups JOIN ctests ON ct_cup = cup_idx JOIN cresults ON cr_cup = cup_idx JOIN results ON r_id = cr_rid WHERE cup_sid IN ({sid}, {sid2})")));
        // Received rows leave the grid, so FindRow returns -1 for both accessions.
        Assert.Equal(new[] { -1, -1 }, s.Run(() => new[] { "RCA1", "RCA2" }.Select(a => grid.FindRow(a, 1, grid.Cols.IndexOf("Accession"), false)).ToArray()));
    }

    [Fact]
    public void DoesNotAcceptAContainerWithoutItsCollectionDateAndUser()
    {
        int sid = PatientsData.Sample(s, "RC200", "Rook", "Gil", "RCB1", "O", "O");
        PatientsData.Container(s, sid, "RCC2");
        // Clearing the collection date and user is what makes Accept refuse the container.
        s.Scalar($"UPDATE container SET cont_dtcollected = NULL, cont_bycollected = NULL WHERE cont_sid = {sid}");
        PatientsData.Workstation(s);
        s.OpenMenu("Receive Samples");
        var receive = (cReceiveSamplesHost)s.Screen;
        var grid = Ui.Field<C1FlexGrid>(receive, "fg_Collect");
        int row = s.Run(() => grid.FindRow("RCB1", 1, grid.Cols.IndexOf("Accession"), false));
        s.Run(() => Ui.Click(grid, row, grid.Cols.IndexOf("Patient")));
        s.Run(() => Ui.Field<Button>(receive, "btn_Accept").PerformClick());

        // The dates group stays open, the error provider marks the Collected By control, and the
        // row's Status cell stays empty.
        Assert.True(s.Run(() => Ui.Field<GroupBox>(receive, "gb_DatesAndBy").Visible));
        Assert.Equal("Please select a Collected By", s.Run(() => Ui.Field<ErrorProvider>(receive, "err").GetError(Ui.Field<Control>(receive, "mcb_Collected"))));
        Assert.Equal("", s.Run(() => grid[row, "Status"]));
    }

    // Issue 96: the strip's Collect All and Clear All (which the screen keeps hidden).

    [Fact]
    public void CollectAllAndClearAllMarkTheRowsToReceive()
    {
        // One sample is enough: Select All and Deselect All are checked against its Receive cell.
        Container(PatientsData.Sample(s, "RC300", "Rand", "Kit", "RCD1", "O", "O"), "RCC4");
        PatientsData.Workstation(s);
        s.OpenMenu("Receive Samples");
        var receive = (cReceiveSamplesHost)s.Screen;
        var grid = Ui.Field<C1FlexGrid>(receive, "fg_Collect");
        int row = s.Run(() => grid.FindRow("RCD1", 1, grid.Cols.IndexOf("Accession"), false));
        // The Receive cell holds a bool that is cast directly: true after Select All, false again
        // after Deselect All.
        s.Run(() => Ui.Field<ToolStripMenuItem>(receive, "selectAllToolStripMenuItem").PerformClick());
        Assert.True(s.Run(() => (bool)grid[row, "Receive"]));
        s.Run(() => Ui.Field<ToolStripMenuItem>(receive, "deselectAllToolStripMenuItem").PerformClick());
        Assert.False(s.Run(() => (bool)grid[row, "Receive"]));
    }
}
