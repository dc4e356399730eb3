/*
 * Adds and deletes entries on the race, facility, priority and sales rep screens through the
 * shared session and reads the results from the screens' grids and the database. The delete test
 * also checks that the screen stays usable: after a delete its editor is closed, another screen
 * can be opened, and returning shows the list without the deleted entry.
 */
using System.Windows.Forms;
using xLab;
using Xunit;

[Collection("xLab")]
public class ReferenceTableTests
{
    private readonly XLabSession s;

    public ReferenceTableTests(XLabSession s_)
    {
        s = s_;
    }

    [Fact]
    public void AddRaceFacilityPriorityAndSalesRepAndSeeThemListed()
    {
        s.OpenMenu("Race/Species");
        Control race = s.Screen;
        // Add New, code and description, then Save, all in one UI step; the grid must show the new
        // description afterwards.
        s.Run(() => { race.Press("btn_AddNew"); race.Set("tb_Code", "WH"); race.Set("tb_Description", "White"); race.Press("btn_Save"); });
        Assert.Contains("White", s.Run(() => race.Column("fg_Race", "Description")));

        s.OpenMenu("Facilities");
        Control facility = s.Screen;
        // The facility screen's add button is named button1; type index 1 is listed as RemoteLab
        // and stored as ftype 1.
        s.Run(() => { facility.Press("button1"); facility.Set("tb_code", "NORTH"); facility.Set("tb_name", "North Lab"); facility.Get<ComboBox>("cb_FacilityType").SelectedIndex = 1; facility.Press("btn_Save_Update"); });
        Assert.Contains("North Lab", s.Run(() => facility.Column("fg_Facilities", "Name")));
        // Finds the row of "North Lab" in the Name column and reads the Type column at that same
        // index, since both columns list the same rows in order.
        Assert.Equal("RemoteLab", s.Run(() => facility.Column("fg_Facilities", "Type")[System.Array.IndexOf(facility.Column("fg_Facilities", "Name"), "North Lab")]));
        Assert.Equal(1, s.Scalar("SELECT ftype FROM facilities WHERE fcode = 'NORTH'"));

        s.OpenMenu("Priorities");
        Control priority = s.Screen;
        s.Run(() => { priority.Press("btn_AddNew"); priority.Set("tb_Code", "S"); priority.Set("tb_Desc", "Stat"); priority.Press("btn_Save"); });
        Assert.Contains("Stat", s.Run(() => priority.Column("fg_Priorities", "desc")));

        s.OpenMenu("Sales Reps");
        Control rep = s.Screen;
        s.Run(() => { rep.Press("btn_NewRep"); rep.Set("tb_code", "R1"); rep.Set("tb_Fname", "Rita"); rep.Set("tb_Lname", "Seller"); rep.Press("btn_SaveUpdate"); });
        Assert.Contains("Seller", s.Run(() => rep.Column("fg_SalesRep", "Last")));
    }

    [Fact]
    public void AfterADeleteTheEditorClosesAndTheNextScreenOpens()
    {
        s.OpenMenu("Race/Species");
        Control race = s.Screen;
        var grid = s.Run(() => race.Get<C1.Win.C1FlexGrid.C1FlexGrid>("fg_Race"));
        foreach (var (code, description) in new[] { ("XK", "Kept Race"), ("XX", "Unused Race") })
            s.Run(() => { UserClick.Aim(race.Get<Button>("btn_AddNew"))(); race.Set("tb_Code", code); race.Set("tb_Description", description); UserClick.Aim(race.Get<Button>("btn_Save"))(); });
        s.Run(() =>
        {
            // IndexOf counts data rows only, so Rows.Fixed is added to get the grid row.
            int row = System.Array.IndexOf(race.Column("fg_Race", "Description"), "Unused Race") + grid.Rows.Fixed;
            // Clicks 3 px inside the Description cell of the unused race to select its row.
            UserClick.Aim(grid, new System.Drawing.Point(grid.Cols["Description"].Left + 3, grid.Rows[row].Top + 3))();
            UserClick.Aim(race.Get<Button>("btn_Delete"))();
            // Nothing is selected now: the editor, whose code box checks the selected row, is closed.
            Assert.False(race.Get<GroupBox>("gb_editor").Visible);
        });
        Assert.Equal(0L, s.Scalar("SELECT COUNT(*) FROM racestatic WHERE sr_code = 'XX'"));

        s.OpenMenu("Reflex");
        // Opening another menu after the delete must swap in the reflex screen and attach it to
        // the main window.
        Assert.True(s.Run(() => s.Screen is cReflex && s.Main.Controls.Contains(s.Screen)));
        s.OpenMenu("Race/Species");
        s.Run(() =>
        {
            Assert.DoesNotContain("Unused Race", race.Column("fg_Race", "Description"));
            // On returning, the deleted race must stay gone and the editor must stay closed.
            Assert.False(race.Get<GroupBox>("gb_editor").Visible);
        });
    }
}
