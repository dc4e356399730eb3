using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using xLab;
using Xunit;
using static Ui;

// Procedures and the dialogs it opens: a loaded test's Save links each result once and
// unlinks a removed one; Create Test shows its whole strip and the test type and stores the test as
// named; Reflag stores the new flag; Print Procedures lists a test in a seeded tube with
// its sample type.
[Collection("xLab")]
public class ProceduresTests
{
    private readonly XLabSession m_xLab;

    public ProceduresTests(XLabSession xLab_)
    {
        m_xLab = xLab_;
    }

    [Fact]
    public void SavedTestLinksEachResultOnceAndUnlinksARemovedOne()
    {
        Seed(9201, "LIPID", 101, "LCHOL", "LTRIG", "LHDL");
        Control screen = m_xLab.Open("Procedures");
        foreach (string name in new[] { "Lipid panel", "Lipid profile" })
        {
            Load(screen, "LIPID");
            m_xLab.Run(() => Field<TextBox>(screen, "tb_TestName").Text = name);
            Save(screen);
        }
        Assert.Equal("Lipid profile|3", m_xLab.Scalar("SELECT CONCAT(ts_name, '|', COUNT(*)) FROM teststatic JOIN xtsrs ON x_ts = ts_id WHERE ts_id = 9201"));
        Assert.Equal(new[] { "LCHOL", "LTRIG", "LHDL" }, Load(screen, "LIPID"));

        // LTRIG's row, then Remove, each clicked where it shows.
        m_xLab.Run(() => ClickRow(screen, "LTRIG"));
        m_xLab.Run(() => UserClick.Aim(Field<Button>(screen, "btn_RemoveResult"))());
        Save(screen);
        Assert.Equal("9201,9203", m_xLab.Scalar("SELECT GROUP_CONCAT(x_rs ORDER BY x_rs) FROM xtsrs WHERE x_ts = 9201"));
        Assert.Equal(new[] { "LCHOL", "LHDL" }, Load(screen, "LIPID"));
        Save(screen); // leaves the screen cleared (Clear would ask about saving)
    }

    [Fact]
    public void CreateTestShowsItsStripAndTypeAndSavesTheNamedTest()
    {
        Seed(9211, "CTPAN", 101, "CTNEW");
        m_xLab.Scalar("UPDATE resultstatic SET rs_loinc = '2345-7', rs_resultrequired = 1 WHERE rs_id = 9211");
        Control screen = m_xLab.Open("Procedures");
        Load(screen, "CTPAN");
        // The Result Type list draws each type's code and name.
        Assert.Equal("N Numeric", m_xLab.Run(() => Shown(Field<xWidgets.MultiColumnComboBox>(screen, "mcb_ResultType"), 0)));
        m_xLab.Run(() => ClickRow(screen, "CTNEW"));
        m_xLab.Post(m_xLab.Run(() => UserClick.Aim(Field<Button>(screen, "btn_CreateTest"))));
        dNewTest dialog = m_xLab.WaitFor<dNewTest>();
        MenuStrip strip = Field<MenuStrip>(dialog, "menuStrip1");
        m_xLab.Run(() =>
        {
            foreach (ToolStripItem item in strip.Items)
                Assert.True(item.Placement == ToolStripItemPlacement.Main && strip.ClientRectangle.Contains(item.Bounds), item.Text);
            // Procedures makes the new test orderable (ts_type 2), which the seed names.
            Assert.Equal("Orderable", Field<xWidgets.MultiColumnComboBox>(dialog, "mcb_TestType").Text);
            Field<TextBox>(dialog, "tb_TestName").Text = "CT single";
            Field<TextBox>(dialog, "tb_Note").Text = "fasting";
            Field<MaskedTextBox>(dialog, "mtb_Volume").Text = "3";
            UserClick.Aim(Field<ToolStripMenuItem>(dialog, "clearToolStripMenuItem"))();
        });
        Until(() => !m_xLab.Run(() => dialog.Visible));
        // The new test is stored as named, linked to the result, whose row stays as it was.
        Assert.Equal("CT single|fasting|2|9211|2345-7|1", m_xLab.Scalar("SELECT CONCAT_WS('|', ts_name, ts_note, ts_type, x_rs, rs_loinc, rs_resultrequired) FROM teststatic JOIN xtsrs ON x_ts = ts_id JOIN resultstatic ON rs_id = x_rs WHERE ts_code = 'CTNEW'"));
        Save(screen); // leaves the screen cleared
    }

    [Fact]
    public void ReflagStoresTheFlagOfTheChangedRange()
    {
        // A result of 150 stored flagged N under 70 to 199; its range (for any instrument, as Procedures stores it) is now 70 to 99.
        Seed(9221, "RFGLU", 101, "RFG");
        m_xLab.Scalar("INSERT INTO patient (pt_mrn, pt_lname, pt_fname, pt_dob, pt_sex, pt_facility) VALUES ('RF1', 'Flag', 'Re', '1980-02-03', 'F', 1);"
            + " INSERT INTO visit (v_id, v_ptmrn) VALUES ('VRF1', 'RF1');"
            + " INSERT INTO samples (s_id, s_accno, s_visit, s_status, s_dtcollected) VALUES (9221, 'RF9221', 'VRF1', 'V', NOW());"
            + " INSERT INTO orders (o_sid, o_testid, o_status) VALUES (9221, 9221, 'V');"
            + " INSERT INTO results (r_sid, r_rsid, r_status, r_raw, r_refflag, r_range) VALUES (9221, 9221, 'V', '150', '', '70 to 199');"
            + " INSERT INTO refrngnum (refrng_rsid, refrng_dev, refrng_agelow, refrng_agehigh, refrng_sex, refrng_low, refrng_high) VALUES (9221, -3, 0, 2000000, 'U', 70, 99)");
        m_xLab.Run(() => { xLab.Common.ResultsModel.ReadPersistent(); xLab.Common.TestModel.ReadPersistent(); });

        Control screen = m_xLab.Open("Procedures");
        var utilities = Field<ToolStripMenuItem>(screen, "reflagRangesToolStripMenuItem");
        m_xLab.Run(() => UserClick.Aim(utilities)());
        m_xLab.Post(m_xLab.Run(() => UserClick.Aim(Field<ToolStripMenuItem>(screen, "reflagReferenceRangesToolStripMenuItem"))));
        dReflag reflag = m_xLab.WaitFor<dReflag>();
        Label message = (Label)reflag.Controls["lbl_Message"];
        m_xLab.Run(() => UserClick.Aim(reflag.Controls["btn_Reflag"])());
        Assert.Equal("1 of 1 samples reflagged", m_xLab.Run(() => message.Text));
        m_xLab.Run(reflag.Close);
        Assert.Equal("H|70 to 99", m_xLab.Scalar("SELECT CONCAT(r_refflag, '|', r_range) FROM results WHERE r_sid = 9221"));
    }

    [Fact]
    public void PrintProceduresListsAGoldTopTestWithItsSampleType()
    {
        Seed(9231, "GOLDT", 102, "GOLDR");
        m_xLab.OpenMenu("Print Procedures");
        dPrintProcedures dialog = m_xLab.WaitFor<dPrintProcedures>();
        string text = m_xLab.Run(() =>
        {
            ComboBox tests = Field<ComboBox>(dialog, "cb_SelectProcedure"), output = Field<ComboBox>(dialog, "cb_OutPut");
            tests.SelectedIndex = tests.FindStringExact("GOLDT - GOLDT test");
            output.SelectedIndex = output.FindStringExact("Screen");
            UserClick.Aim(Field<Button>(dialog, "btn_OutputTests"))();
            var doc = (CrystalDecisions.CrystalReports.Engine.ReportDocument)Field<CrystalDecisions.Windows.Forms.CrystalReportViewer>(dialog, "crv_Report").ReportSource;
            string listing = new StreamReader(doc.ExportToStream(CrystalDecisions.Shared.ExportFormatType.TabSeperatedText)).ReadToEnd();
            dialog.Close();
            return listing;
        });
        Assert.Contains("GOLD - Gold top Sample Type Serum", text);
    }

    /// <summary>A test (ts_id id_, in the container) with results of these codes (rs_id id_, id_ + 1, ...), linked in that order.</summary>
    private void Seed(int id_, string code_, int container_, params string[] results_)
    {
        m_xLab.Scalar($"INSERT INTO teststatic (ts_id, ts_code, ts_name, ts_volume, ts_primarycontainer) VALUES ({id_}, '{code_}', '{code_} test', 2, {container_})");
        for (int i = 0; i < results_.Length; i++)
            m_xLab.Scalar($"INSERT INTO resultstatic (rs_id, rs_code, rs_name, rs_type, rs_dp) VALUES ({id_ + i}, '{results_[i]}', '{results_[i]} result', 1, 0);"
                + $" INSERT INTO xtsrs (x_ts, x_rs, x_order) VALUES ({id_}, {id_ + i}, {i + 1})");
    }

    /// <summary>Loads the test by its code as a user does (typed, then left); the result codes the grid shows.</summary>
    private string[] Load(Control screen_, string code_) => m_xLab.Run(() =>
    {
        TextBox code = Field<TextBox>(screen_, "tb_TestCode");
        code.Focus();
        code.Text = code_;
        Field<TextBox>(screen_, "tb_TestName").Focus();
        C1FlexGrid results = Field<C1FlexGrid>(screen_, "fg_Results");
        return Enumerable.Range(1, results.Rows.Count - 1).Select(r => (string)results[r, "code"]).ToArray();
    });

    private void Save(Control screen_) =>
        m_xLab.Run(() => UserClick.Aim(Field<ToolStripMenuItem>(screen_, "clearToolStripMenuItem"))());

    /// <summary>The texts a list's row draws: its columns that the widths don't hide, inside the drop-down.</summary>
    private static string Shown(xWidgets.MultiColumnComboBox cb_, int row_)
    {
        string[] widths = cb_.ColumnWidths.Split(';');
        var row = (System.Data.DataRowView)cb_.Items[row_];
        var texts = new System.Collections.Generic.List<string>();
        for (int i = 0, x = 0, w; i < row.Row.ItemArray.Length && x < cb_.DropDownWidth; i++, x += w)
            if ((w = i < widths.Length ? int.Parse(widths[i]) : cb_.ColumnWidthDefault) > 0)
                texts.Add(System.Convert.ToString(row[i]));
        return string.Join(" ", texts).Trim();
    }

    private static void ClickRow(Control screen_, string code_)
    {
        C1FlexGrid results = Field<C1FlexGrid>(screen_, "fg_Results");
        UserClick.Aim(results, new Point(results.Cols["code"].Left + 3, results.Rows[Row(results, "code", code_)].Top + 3))();
    }

    // Issue 98 find 91: Clear, answered Yes, keeps a test on screen whose save fails.

    [Fact]
    public void ClearKeepsATestWhoseSaveIsRefusedAndClearsASavedOne()
    {
        Seed(9241, "CLRT", 101, "CLRR");
        Control screen = m_xLab.Open("Procedures");
        void ClearSaving(string name_)
        {
            m_xLab.Run(() => Field<TextBox>(screen, "tb_TestName").Text = name_);
            m_xLab.Post(() => Field<ToolStripMenuItem>(screen, "clearToolStripMenuItem1").PerformClick());
            Form box = m_xLab.WaitForCaption("Warning");
            m_xLab.Run(() => box.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == "Yes").PerformClick());
            Until(() => !m_xLab.Run(() => box.Visible));
            m_xLab.Run(() => { });
        }
        Load(screen, "CLRT");
        ClearSaving("");
        Assert.Equal("CLRT", m_xLab.Run(() => Field<TextBox>(screen, "tb_TestCode").Text));
        Assert.True(m_xLab.Run(() => Field<Label>(screen, "lbl_TestError").Visible));
        ClearSaving("Clear test");
        Assert.Equal("Clear test", m_xLab.Scalar("SELECT ts_name FROM teststatic WHERE ts_id = 9241"));
        Assert.Null(m_xLab.Run(() => Field<object>(screen, "thistestdata")));
    }
}
