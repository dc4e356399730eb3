/*
 * Drives the Patient History screen through its F3 lookup. Each test writes a patient with
 * PatientsData, opens the screen from the menu and posts the lookup click, then takes the
 * dHistoryLookUp dialog from WaitFor. It types an MRN into the dialog's patient finder and clicks
 * the first data row. One test reads the tree nodes of the history grid. One renames a table
 * during the lookup to force an error box. One checks that containers holding the same test each
 * get their own node.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using CommonControls;
using xLab;
using Xunit;

[Collection("xLab")]
public class HistoryTests
{
    private readonly XLabSession s;

    public HistoryTests(XLabSession s_)
    {
        s = s_;
    }

    [Fact]
    public void LooksUpAPatientsHistory()
    {
        // Sample returns the new s_id, which Container needs to attach container HSC1 and its cup
        // to this sample.
        int sid = PatientsData.Sample(s, "HS100", "Heron", "Cal", "HSA1");
        PatientsData.Container(s, sid, "HSC1");
        s.OpenMenu("Patient History");
        var history = (cPatientHistory)s.Screen;
        // The click is posted and the dialog is then taken from WaitFor, so the test thread does
        // not block on the lookup window the click opens.
        s.Post(() => Ui.Field<ToolStripMenuItem>(history, "lookupF3ToolStripMenuItem").PerformClick());
        var lookup = s.WaitFor<dHistoryLookUp>();
        s.Run(() =>
        {
            var find = Ui.Field<xFindPatient>(lookup, "xFindPatient1");
            Ui.Type(Ui.Field<TextBox>(find, "tb_MRN"), "HS100");
            Ui.Click(Ui.Field<C1FlexGrid>(find, "fg_Patients"), 1, 3);
        });
        // The history group shows once the chosen patient's history has loaded. PatientsData.Until
        // polls every 100 ms and throws a TimeoutException after about 30 s.
        PatientsData.Until(() => s.Run(() => Ui.Field<GroupBox>(history, "gb_History").Visible));

        // Visit, accession, container and test each head a level of the tree over the data row.
        var grid = Ui.Field<C1FlexGrid>(history, "fg_History");
        // Rows from Rows.Fixed on are scanned, keeping only node rows and reading the first
        // non-fixed column of each, so the array lists the tree heads from top to bottom.
        string[] nodes = s.Run(() => Enumerable.Range(grid.Rows.Fixed, grid.Rows.Count - grid.Rows.Fixed)
            .Where(r => grid.Rows[r].IsNode).Select(r => Convert.ToString(grid[r, grid.Cols.Fixed])).ToArray());
        Assert.Equal(new[] { "VHSA1", "HSA1", "HSC1", "GLU" }, nodes);
    }

    // ---- issue 96 find 66: a lookup that fails says so ----

    [Fact]
    public void AHistoryLookupThatFailsShowsTheError()
    {
        PatientsData.Sample(s, "HS200", "Wren", "Dee", "HSB1");
        s.OpenMenu("Patient History");
        var history = (cPatientHistory)s.Screen;
        // Renaming the table makes the history read fail while the lookup runs. The finally block
        // renames it back so later tests that share this database still find it.
        s.Scalar("RENAME TABLE ordercancelhistory TO ordercancelhistory_gone");
        try
        {
            s.Post(() => Ui.Field<ToolStripMenuItem>(history, "lookupF3ToolStripMenuItem").PerformClick());
            var find = Ui.Field<xFindPatient>(s.WaitFor<dHistoryLookUp>(), "xFindPatient1");
            s.Run(() => Ui.Type(Ui.Field<TextBox>(find, "tb_MRN"), "HS200"));
            s.Run(() => Ui.Click(Ui.Field<C1FlexGrid>(find, "fg_Patients"), 1, 3));
            Form box = null;
            // The test passes once a visible MessageBoxForm appears; if none shows, Until times
            // out and the test fails.
            PatientsData.Until(() => (box = s.Run(() => Application.OpenForms.OfType<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "MessageBoxForm"))) != null);
            // Closed so the box is not left open over the next test's screen.
            s.Run(() => box.Close());
        }
        finally
        {
            s.Scalar("RENAME TABLE ordercancelhistory_gone TO ordercancelhistory");
        }
    }

    // ---- issue 98 find 83: a group whose first value equals the last of the group before ----

    [Fact]
    public void EachContainerHeadsItsOwnTestEvenWhenThePreviousContainerEndsWithTheSameTest()
    {
        int sid = PatientsData.Sample(s, "HS300", "Finch", "Ada", "HSC1");
        PatientsData.Container(s, sid, "HSD1");
        // A second container, HSD2, with its own order of test 9501 (GLU). LAST_INSERT_ID is that
        // container's id, so the new order is tied to HSD2 alone.
        s.Scalar($"INSERT INTO container (cont_id, cont_sid, cont_contid) VALUES ('HSD2', {sid}, 9501); INSERT INTO orders (o_sid, o_testid, o_status, o_containerid) VALUES ({sid}, 9501, 'V', LAST_INSERT_ID())");
        s.OpenMenu("Patient History");
        var history = (cPatientHistory)s.Screen;
        s.Post(() => Ui.Field<ToolStripMenuItem>(history, "lookupF3ToolStripMenuItem").PerformClick());
        var find = Ui.Field<xFindPatient>(s.WaitFor<dHistoryLookUp>(), "xFindPatient1");
        s.Run(() => { Ui.Type(Ui.Field<TextBox>(find, "tb_MRN"), "HS300"); Ui.Click(Ui.Field<C1FlexGrid>(find, "fg_Patients"), 1, 3); });
        PatientsData.Until(() => s.Run(() => Ui.Field<GroupBox>(history, "gb_History").Visible));

        var grid = Ui.Field<C1FlexGrid>(history, "fg_History");
        string[] nodes = s.Run(() => Enumerable.Range(grid.Rows.Fixed, grid.Rows.Count - grid.Rows.Fixed)
            .Where(r => grid.Rows[r].IsNode).Select(r => Convert.ToString(grid[r, grid.Cols.Fixed])).ToArray());
        // HSD1 ends with GLU and HSD2 starts with GLU, so the two equal values sit next to each
        // other. A separate GLU node under each container is what the assertion requires.
        Assert.Equal(new[] { "VHSC1", "HSC1", "HSD1", "GLU", "HSD2", "GLU" }, nodes);
    }
}
