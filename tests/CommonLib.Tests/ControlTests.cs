/*
 * Drives the patient search panel and the script editor as a user would, on a 900 by 400 form that
 * each test instance builds and Dispose closes. The constructor seeds two Zorn patients, a visit,
 * sample XFA1 and an open potassium order into the database the collection shares, so every search
 * test finds the same rows. Panel docks a fresh xFindPatient on that form, records the find type
 * of every selection it reports, and resets the panel before handing it back. The tests then type
 * into the panel, click grid cells, and check the grid contents and what the panel returns.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using CommonControls;
using xLab.Common;
using Xunit;

/// <summary>The patient search panel and the script editor, hosted on a form as the screens host them.</summary>
[Collection("CommonLib")]
public class ControlTests : IDisposable
{
    private readonly CommonLibDb m_Db;
    private readonly Form m_Screen = new Form { Width = 900, Height = 400 };

    public ControlTests(CommonLibDb db_)
    {
        m_Db = db_;
        // xUnit builds a new instance for each test while the rows stay in the shared database, so
        // the seed runs only until XFA1 exists. Seeding again would duplicate these rows or fail
        // on their keys, and that would change the row counts asserted below.
        if (m_Db.Count("Select Count(*) From samples Where s_accno = 'XFA1'") == 0)
        {
            m_Db.Exec("INSERT INTO patient (pt_mrn, pt_lname, pt_fname, pt_mi, pt_dob, pt_sex) VALUES"
                + " ('XF2001', 'Zorn', 'Ada', '', '1960-05-06', 'F'), ('XF2002', 'Zorn', 'Ben', '', '1961-01-01', 'M')");
            m_Db.Exec("INSERT INTO visit (v_id, v_ptmrn, v_dtadmit) VALUES ('XFV1', 'XF2001', '2024-04-01 08:00:00')");
            // The id that Insert returns for the new sample is the o_sid that links the order
            // below to it.
            int sid = m_Db.Insert("INSERT INTO samples (s_accno, s_visit, s_status, s_dtcollected) VALUES ('XFA1', 'XFV1', 'R', '2024-04-01 08:30:00')");
            m_Db.Exec("INSERT INTO teststatic (ts_id, ts_code, ts_name) VALUES (902, 'K', 'Potassium')");
            m_Db.Exec($"INSERT INTO orders (o_sid, o_testid, o_status) VALUES ({sid}, 902, 'O')");
        }
    }

    public void Dispose()
    {
        m_Screen.Dispose();
    }

    private xFindPatient Panel(xFindPatientType type_, List<xFindPatientType> made_)
    {
        var find = new xFindPatient { Dock = DockStyle.Fill };
        m_Screen.Controls.Add(find);
        m_Screen.Show();
        // The handler reads selectedType when the event fires, so each entry is the type of that
        // one selection, which can differ from the type the panel was opened with.
        find.SelectionMade += (s, e) => made_.Add(find.selectedType);
        find.setFindType(type_);
        find.Clear();
        find.setSearch(string.Empty, string.Empty, string.Empty);
        return find;
    }

    [Fact]
    public void xFindPatient_finds_patients_by_name_drills_into_one_and_returns_the_sample_checked()
    {
        var made = new List<xFindPatientType>();
        xFindPatient find = Panel(xFindPatientType.SearchAll, made);
        var grid = Ui.Field<C1FlexGrid>(find, "fg_Patients");

        Ui.Type(Ui.Field<TextBox>(find, "tb_Name"), "Zorn,A");
        // "Zorn,A" is a last name followed by the start of a first name, so Ben is left out: one
        // patient row plus the header row gives a count of 2. Column 6 lists each sample as
        // accession[status] followed by a comma.
        Assert.Equal(2, grid.Rows.Count);
        Assert.Equal("XF2001", grid[1, 2]);
        Assert.Equal("XFA1[R],", grid[1, 6]);

        // Clicking column 3 of the patient drills into its samples. Row 1 then holds the accession
        // in column 3 and, in column 7, each order as code[status].
        Ui.Click(grid, 1, 3);
        Assert.Equal("XFA1", grid[1, 3]);
        Assert.Equal("K[O]", grid[1, 7]);
        // Clicking column 1 checks the sample, which reports SearchAccession even though the panel
        // was opened for SearchAll.
        Ui.Click(grid, 1, 1);

        Assert.Equal(xFindPatientType.SearchAccession, Assert.Single(made));
        Assert.Equal("XF2001", find.selectedMRN);
        Assert.Equal("XFA1", find.selectedAccession);
    }

    [Fact]
    public void xFindPatient_finds_a_name_typed_with_a_space_after_the_comma()
    {
        xFindPatient find = Panel(xFindPatientType.SearchAll, new List<xFindPatientType>());
        var grid = Ui.Field<C1FlexGrid>(find, "fg_Patients");

        // The space after the comma must not stop the match, so Ada is still the only row after
        // the header.
        Ui.Type(Ui.Field<TextBox>(find, "tb_Name"), "Zorn, Ada");
        Assert.Equal(2, grid.Rows.Count);
        Assert.Equal("XF2001", grid[1, 2]);
    }

    [Fact]
    public void xFindPatient_labels_are_dark_on_the_light_panel_and_by_MRN_it_reports_a_patient_only_when_it_has_samples()
    {
        var made = new List<xFindPatientType>();
        xFindPatient find = Panel(xFindPatientType.History, made);
        // GetBrightness runs from 0 to 1, so each label's background must be more than half that
        // scale brighter than its text. The label's own text serves as the failure message.
        Assert.All(new[] { "label1", "label2", "label3", "label4", "lbl_Location" }.Select(n => Ui.Field<Label>(find, n)),
            l => Assert.True(l.BackColor.GetBrightness() - l.ForeColor.GetBrightness() > 0.5, l.Text));
        var grid = Ui.Field<C1FlexGrid>(find, "fg_Patients");

        // "XF200" is an MRN prefix that both seeded patients share, which gives two rows after the
        // header; row 2 is Ben, who has no samples.
        Ui.Type(Ui.Field<TextBox>(find, "tb_MRN"), "XF200");
        Assert.Equal(3, grid.Rows.Count);
        // Because Ben has no samples, the click raises no selection and only sets the feedback
        // text.
        Ui.Click(grid, 2, 3);
        Assert.Empty(made);
        Assert.Equal("Patient has no samples", Ui.Field<Label>(find, "lbl_Feedback").Text);

        Ui.Click(grid, 1, 3);
        Assert.Equal(xFindPatientType.Medical_Record_Number, Assert.Single(made));
        Assert.Equal("XF2001", find.selectedMRN);
    }

    [Fact]
    public void ScriptControl_hands_the_script_typed_to_the_screens_validation_and_shows_its_feedback()
    {
        var script = new ScriptControl { Dock = DockStyle.Fill, ResultPopUp = false, keywordHighlight = "if|Age" };
        m_Screen.Controls.Add(script);
        m_Screen.Show();
        string validated = null;
        // The validate handler keeps the text it is given and returns a fixed Result of 42. The
        // popup handler turns that into the feedback "Result = 42" checked below.
        script.validateFunction += (string s, out vFunctionArgs a) => { validated = s; a = new vFunctionArgs { Result = 42 }; };
        script.popupFunction += (vFunctionArgs a, out ScriptControl.Feedback f) => f = new ScriptControl.Feedback { msg = "Result = " + a.Result, backcolor = Color.White, forecolor = Color.Black };
        int changed = 0;
        script.ScriptTextChanged += (s, e) => changed++;
        script.initializeControl(false);

        script.Fill("Age()");
        var editor = Ui.Field<RichTextBox>(script, "rtb_Script");
        // The caret goes to the end so the typed text appends to the filled script, giving "Age()
        // * 2".
        editor.SelectionStart = editor.TextLength;
        Ui.Type(editor, " * 2");
        Ui.Field<Button>(script, "btn_Validate").PerformClick();

        Assert.Equal("Age() * 2", validated);
        Assert.Equal("Age() * 2", script.Retrieve());
        Assert.Equal("Result = 42", Ui.Field<Label>(script, "lbl_Feedback").Text);
        // Only a count above zero is checked, because the test does not pin how many change events
        // the fill and each keystroke raise.
        Assert.True(changed > 0);
    }
}
