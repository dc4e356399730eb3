/*
 * Drives each picker dialog (ICD codes, visits, physicians, medications, function keys) through
 * the Ui helper. Rows are put into the shared CommonLibDb, and the dialog is opened modally
 * against m_Field. The callback works its named controls before the dialog closes, and the asserts
 * then read what the dialog hands back. Where a caller's list goes in, the tests check that the
 * same instance comes out, with changes carried as eStatus values on its entries.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using CommonLib;
using xLab.Common;
using xLab.Enums;
using Xunit;

/// <summary>The pickers as the order entry screens open them, against the test database.</summary>
[Collection("CommonLib")]
public class SelectorTests : IDisposable
{
    private readonly CommonLibDb m_Db;
    /// <summary>
    /// The host window keeps m_Field on screen, and every dialog here is given that field.
    /// </summary>
    private readonly Form m_Screen = new Form();
    private readonly TextBox m_Field = new TextBox();

    public SelectorTests(CommonLibDb db_)
    {
        m_Db = db_;
        m_Screen.Controls.Add(m_Field);
        // Shown before any dialog opens, so the field a dialog is given is already visible.
        m_Screen.Show();
    }

    public void Dispose()
    {
        m_Screen.Dispose();
    }

    [Fact]
    public void ICDSelector_narrows_the_list_as_you_type_and_returns_the_code_clicked()
    {
        m_Db.Exec("INSERT INTO icd (icd_code, icd_desc) VALUES ('E11.9', 'Type 2 diabetes mellitus'), ('E78.5', 'Hyperlipidemia'), ('I10', 'Essential hypertension')");
        var dlg = new ICDSelector(m_Field, "");
        Ui.ShowDialog(dlg, () =>
        {
            var grid = Ui.Field<C1FlexGrid>(dlg, "fg_icd");
            // Four rows means the header plus the three codes just inserted, so this assumes icd
            // holds only those rows.
            Assert.Equal(4, grid.Rows.Count);
            Ui.Type(Ui.Field<TextBox>(dlg, "tb_SelectICD"), "E11");
            // After typing "E11" only E11.9 matches, leaving the header and one data row.
            Assert.Equal(2, grid.Rows.Count);
            // Row 1 is the first data row, the only code left after filtering.
            Ui.Click(grid, 1, grid.Cols["Description"].Index);
        });
        Assert.Equal("E11.9", dlg.selectedICD);
    }

    [Fact]
    public void VisitSelector_lists_the_callers_visits_and_returns_the_one_checked()
    {
        // INSERT IGNORE lets visit type 41 already exist without the statement failing.
        m_Db.Exec("INSERT IGNORE INTO visittypestatic (vt_id, vt_code, vt_desc) VALUES (41, 'OP', 'Outpatient')");
        var patient = new PatientDto { pt_lname = "Smith", pt_fname = "Ann" };
        var visits = new List<VisitDto>
        {
            new VisitDto { v_id = "V100", v_dtadmit = new DateTime(2024, 1, 2, 8, 0, 0), v_type = 41, v_placerVisit = "E1" },
            new VisitDto { v_id = "V101", v_dtadmit = new DateTime(2024, 2, 3, 9, 30, 0), v_type = 41, v_placerVisit = "E2" },
        };
        var dlg = new VisitSelector(patient, visits, m_Field);
        Ui.ShowDialog(dlg, () =>
        {
            // The label joins last name and first name with a comma.
            Assert.Equal("Select Visit or New for Smith, Ann", Ui.Field<Label>(dlg, "lbl_Choose").Text);
            var grid = Ui.Field<C1FlexGrid>(dlg, "fg_Visits");
            // Row 1 is the "New Visit" entry, so the caller's visits follow in order: V100 on row
            // 2 and V101 on row 3.
            Assert.Equal("New Visit", grid[1, "v_id"]);
            // v_type 41 is shown as the description from visittypestatic.
            Assert.Equal("Outpatient", grid[3, "v_type_display"]);
            Ui.Click(grid, 3, grid.Cols["Select"].Index);
        });
        // Assert.Same requires the caller's own VisitDto instance back, not a copy.
        Assert.Same(visits[1], dlg.selectedVisit);
        Assert.False(dlg.dialogCancel);
    }

    [Fact]
    public void PhysicianSelector_marks_the_copy_to_physicians_taken_out_and_adds_the_ones_clicked()
    {
        // Insert returns the new row's id, which FindRow later looks up in column 1.
        int gray = m_Db.Insert("INSERT INTO physicians (doc_code, doc_fname, doc_lname, doc_middlename) VALUES ('GRA', 'Meredith', 'Gray', '')");
        int house = m_Db.Insert("INSERT INTO physicians (doc_code, doc_fname, doc_lname, doc_middlename) VALUES ('HOU', 'Gregory', 'House', '')");
        // The physician is already on the copy-to list, so it opens marked Selected.
        var copyTo = new List<PhysicianDto> { new PhysicianDto { doc_id = gray, fullName = "Meredith Gray", Status = eStatus.Unchanged } };
        var dlg = new PhysicianSelector(copyTo, m_Field);
        Ui.ShowDialog(dlg, () =>
        {
            var grid = Ui.Field<C1FlexGrid>(dlg, "fg_Docs");
            int grayRow = grid.FindRow(gray, 1, 1), houseRow = grid.FindRow(house, 1, 1);
            Assert.Equal("Selected", grid.Rows[grayRow].Style.Name);
            Assert.Equal("NotSelected", grid.Rows[houseRow].Style.Name);
            // A click on a selected physician takes it out; the next click adds the other one.
            Ui.Click(grid, grayRow, grid.Cols["Name"].Index);
            Ui.Click(grid, houseRow, grid.Cols["Name"].Index);
            Ui.Field<Button>(dlg, "btn_Accept").PerformClick();
        });
        Assert.Same(copyTo, dlg.SelectedDocs);
        Assert.Equal(2, copyTo.Count);
        // A physician taken out stays in the list, marked Deleted rather than removed.
        Assert.Equal(eStatus.Deleted, copyTo[0].Status);
        Assert.Equal(house, copyTo[1].doc_id);
        // The name is first, last, then middle name, each separated by a space. An empty middle
        // name therefore leaves a trailing space, unlike the NULL case at the end of the file.
        Assert.Equal("Gregory House ", copyTo[1].fullName);
        Assert.Equal(eStatus.New, copyTo[1].Status);
    }

    [Fact]
    public void PhysicianSelector_cancel_leaves_the_copy_to_physicians_as_they_were()
    {
        int gray = m_Db.Insert("INSERT INTO physicians (doc_code, doc_fname, doc_lname, doc_middlename) VALUES ('GRA', 'Meredith', 'Gray', '')");
        int house = m_Db.Insert("INSERT INTO physicians (doc_code, doc_fname, doc_lname, doc_middlename) VALUES ('HOU', 'Gregory', 'House', '')");
        // As Order Entry passes its PhysicianDtos, and as Match Sample and Complete Order Entry pass their DOCSELECTs.
        var copyTo = new List<PhysicianDto> { new PhysicianDto { doc_id = gray, fullName = "Meredith Gray", Status = eStatus.Unchanged } };
        var docs = new List<xLabShared.DOCSELECT> { new xLabShared.DOCSELECT { doc_id = gray, doc_name = "Gray, Meredith", status = eStatus.Unchanged } };
        var dtoDlg = new PhysicianSelector(copyTo, m_Field);
        // This is the same dialog built from DOCSELECT entries instead of PhysicianDtos.
        var docDlg = new PhysicianSelector(docs, m_Field);
        // Both dialogs get the same clicks (one out, one in) and then the cancel button.
        foreach (var dlg in new[] { dtoDlg, docDlg })
            Ui.ShowDialog(dlg, () =>
            {
                var grid = Ui.Field<C1FlexGrid>(dlg, "fg_Docs");
                Ui.Click(grid, grid.FindRow(gray, 1, 1), grid.Cols["Name"].Index);
                Ui.Click(grid, grid.FindRow(house, 1, 1), grid.Cols["Name"].Index);
                Ui.Field<Button>(dlg, "btn_Cancle").PerformClick();
            });
        Assert.Same(copyTo, dtoDlg.SelectedDocs);
        Assert.Single(copyTo);
        Assert.Equal(gray, copyTo[0].doc_id);
        Assert.Equal(eStatus.Unchanged, copyTo[0].Status);
        // Unlike the PhysicianDto list, this one is checked only by content, not by instance.
        List<xLabShared.DOCSELECT> kept = docDlg.SelectedDocs;
        Assert.Single(kept);
        Assert.Equal(gray, kept[0].doc_id);
        Assert.Equal(eStatus.Unchanged, kept[0].status);
    }

    [Fact]
    public void MedicationSelector_adds_the_medication_checked_with_the_age_typed_as_hours()
    {
        int aspirin = m_Db.Insert("INSERT INTO medication (pmed_name) VALUES ('Aspirin')");
        int warfarin = m_Db.Insert("INSERT INTO medication (pmed_name) VALUES ('Warfarin')");
        var meds = new List<SampleMedicationsDto>
        {
            new SampleMedicationsDto { sd_idx = 5, sd_sid = 77, sd_mid = warfarin, sd_hrs = 48, pmed_name = "Warfarin", Status = eStatus.Unchanged },
        };
        // 77 is the sample id that new entries take as sd_sid.
        var dlg = new MedicationSelector(m_Field, meds, 77);
        Ui.ShowDialog(dlg, () =>
        {
            var grid = Ui.Field<C1FlexGrid>(dlg, "fg_Medication");
            int row = grid.FindRow(warfarin, 1, 0);
            Assert.Equal(true, grid[row, "Selected"]);
            // The 48 stored hours show as "2d" (48 / 24).
            Assert.Equal("2d", grid[row, "LastTaken"]);

            Ui.Type(Ui.Field<TextBox>(dlg, "tb_medication"), "Asp");
            row = grid.FindRow(aspirin, 1, 0);
            // Checking a medication moves the grid's current cell to LastTaken, ready for the age.
            Ui.Click(grid, row, grid.Cols["Selected"].Index);
            Assert.Equal(grid.Cols.IndexOf("LastTaken"), grid.Col);
            // The asserts expect "3xd" to become 72 hours, that is 3 days × 24, with the x not
            // changing the result.
            Ui.TypeIntoGrid(grid, "3xd");
            Ui.Field<Button>(dlg, "btn_Done").PerformClick();
        });
        Assert.Same(meds, dlg.SelectedDrugs);
        Assert.Equal(2, meds.Count);
        // The existing warfarin entry keeps its status and hours; only the new one is marked New.
        Assert.Equal(eStatus.Unchanged, meds[0].Status);
        Assert.Equal(48, meds[0].sd_hrs);
        Assert.Equal(aspirin, meds[1].sd_mid);
        Assert.Equal(77, meds[1].sd_sid);
        Assert.Equal(72, meds[1].sd_hrs);
        Assert.Equal("Aspirin", meds[1].pmed_name);
        Assert.Equal(eStatus.New, meds[1].Status);
    }

    [Fact]
    public void FunctionSelector_returns_the_function_key_clicked()
    {
        m_Db.Exec("INSERT INTO functions (func_key, func_description, func_tooltip) VALUES ('F2', 'Repeat', 'F2 repeats the last value'), ('F5', 'Refresh', 'F5 reads again')");
        var dlg = new FunctionSelector(m_Field);
        Ui.ShowDialog(dlg, () =>
        {
            var grid = Ui.Field<C1FlexGrid>(dlg, "fg_Functions");
            // FindRow searches column 1 for the key; the click lands on column 2 of that row.
            Ui.Click(grid, grid.FindRow("F5", 1, 1), 2);
        });
        Assert.Equal("F5", dlg.selectedKey);
    }

    [Fact]
    public void PhysicianSelector_opens_empty_when_the_physicians_cannot_be_read()
    {
        var copyTo = new List<PhysicianDto> { new PhysicianDto { doc_id = 5, fullName = "Meredith Gray", Status = eStatus.Unchanged } };
        var dlg = new PhysicianSelector(copyTo, m_Field);
        // The table is renamed only after the dialog is built. The finally names it back so later
        // tests in the collection can read physicians again.
        m_Db.Exec("RENAME TABLE physicians TO physicians_away");
        try
        {
            Ui.ShowDialog(dlg, () =>
            {
                // A count of one is the header alone: no physicians are listed.
                Assert.Equal(1, Ui.Field<C1FlexGrid>(dlg, "fg_Docs").Rows.Count);
                Ui.Field<Button>(dlg, "btn_Accept").PerformClick();
            });
        }
        finally
        {
            m_Db.Exec("RENAME TABLE physicians_away TO physicians");
        }
        // Even after Accept, the caller's entry is left Unchanged.
        Assert.Equal(eStatus.Unchanged, Assert.Single(copyTo).Status);
    }

    [Fact]
    public void PhysicianSelector_names_a_physician_without_a_middle_name()
    {
        // This middle name is NULL, not empty, unlike the other physicians.
        int cuddy = m_Db.Insert("INSERT INTO physicians (doc_code, doc_fname, doc_lname, doc_middlename) VALUES ('CUD', 'Lisa', 'Cuddy', NULL)");
        var copyTo = new List<PhysicianDto>();
        var dlg = new PhysicianSelector(copyTo, m_Field);
        Ui.ShowDialog(dlg, () =>
        {
            var grid = Ui.Field<C1FlexGrid>(dlg, "fg_Docs");
            Ui.Click(grid, grid.FindRow(cuddy, 1, 1), grid.Cols["Name"].Index);
            Ui.Field<Button>(dlg, "btn_Accept").PerformClick();
        });
        // With a NULL middle name nothing is appended, so there is no trailing space.
        Assert.Equal("Lisa Cuddy", Assert.Single(copyTo).fullName);
    }
}
