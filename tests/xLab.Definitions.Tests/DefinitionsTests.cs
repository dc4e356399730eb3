using System;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Xunit;
using static Ui;

// The jobs of the Definitions area (Utilities > Maintenance), each run from xLab's start through
// its menu entry and the screen's own controls, and the rules they rest on.
[Collection("xLab")]
public class DefinitionsTests
{
    private readonly XLabSession m_xLab;

    public DefinitionsTests(XLabSession xLab_)
    {
        m_xLab = xLab_;
    }

    [Fact]
    public void PanelOfTwoTestsIsBuiltAndSaved()
    {
        m_xLab.Scalar("INSERT INTO teststatic (ts_code, ts_name) VALUES ('PGLU', 'Glucose'), ('PNA', 'Sodium'), ('PK', 'Potassium')");
        Control screen = m_xLab.Open("Panels");
        C1FlexGrid tests = Field<C1FlexGrid>(screen, "fg_Tests");
        m_xLab.Run(() =>
        {
            Field<Button>(screen, "button1").PerformClick();
            Field<TextBox>(screen, "tb_PanelCode").Text = "CHEM2";
            Field<TextBox>(screen, "tb_PanelName").Text = "Chemistry Two";
            Field<Button>(screen, "btn_SaveUpdate").PerformClick();
            Tick(tests, Row(tests, "Code", "PGLU"), "Selected");
            Tick(tests, Row(tests, "Code", "PNA"), "Selected");
            Field<ToolStripMenuItem>(screen, "saveToolStripMenuItem").PerformClick();
        });
        Assert.Equal("Panels Saved!", m_xLab.Run(() => Field<Label>(screen, "lbl_Feedback").Text));
        Assert.Equal("PGLU,PNA", m_xLab.Scalar("SELECT GROUP_CONCAT(ts_code ORDER BY ts_code) FROM panels JOIN xpantotest ON x_panid = pan_id JOIN teststatic ON ts_id = x_testid WHERE pan_code = 'CHEM2' AND pan_name = 'Chemistry Two'"));
    }

    [Fact]
    public void ReflexRuleIsValidatedAndSaved()
    {
        m_xLab.Scalar("INSERT INTO resultstatic (rs_code, rs_name, rs_type) VALUES ('RGLU', 'Glucose', 1)");
        m_xLab.Scalar("INSERT INTO teststatic (ts_code, ts_name) VALUES ('RA1C', 'Hemoglobin A1c')");
        Control screen = m_xLab.Open("Reflex");
        CommonControls.ScriptControl script = Field<CommonControls.ScriptControl>(screen, "scriptControl1");
        m_xLab.Run(() =>
        {
            Field<Button>(screen, "btn_NewRule").PerformClick();
            Field<TextBox>(screen, "tb_RuleName").Text = "High glucose";
            Field<Button>(screen, "btn_OK").PerformClick();
            script.Fill("Result('RGLU') > 5 THEN Order('RA1C')");
        });
        Assert.Equal("Validation Complete: Syntax is correct", Validate(script));
        m_xLab.Run(() => Field<Button>(screen, "btn_Save").PerformClick());
        Assert.Equal("Result('RGLU') > 5 THEN Order('RA1C')", m_xLab.Scalar("SELECT script FROM reflex WHERE name = 'High glucose'"));
    }

    [Fact]
    public void DrugIsSetUpWithItsMetabolites()
    {
        // Pain management in use (System Parameters), and the analytes the drug screen measures.
        m_xLab.Scalar("INSERT INTO sysparms (sys_key, sys_bool, facility) VALUES ('UsePM', 1, 1)");
        xLabShared.SysParms.Instance.refreshParms();
        m_xLab.Scalar("INSERT INTO resultstatic (rs_id, rs_code, rs_name, rs_type) VALUES (8801, 'OXYC', 'Oxycodone', 25), (8802, 'OXYM', 'Oxymorphone', 27), (8803, 'MORP', 'Morphine', 27)");
        m_xLab.Scalar("INSERT INTO drugstatic (sdrug_idx, sdrug_rsid, sdrug_order) VALUES (8801, 8801, 1), (8802, 8802, 2), (8803, 8803, 3)");
        Control screen = m_xLab.Open("Drug Setup");
        m_xLab.Run(() =>
        {
            Field<TabControl>(screen, "tabControl1").SelectedTab = Field<TabPage>(screen, "tab_Medications");
            Field<Button>(screen, "btn_AddNewMed").PerformClick();
            Field<TextBox>(screen, "tb_Medication").Text = "OxyContin";
            System.IO.File.WriteAllText("/tmp/def/d1.txt", Field<Label>(screen, "lbl_formHeader").Text + " " + Field<TabControl>(screen, "tabControl1").Visible + " " + screen.Visible + " " + Field<TabControl>(screen, "tabControl1").SelectedTab.Name + " " + Field<Button>(screen, "btn_AddMetabolites").Visible + " " + Field<Button>(screen, "btn_AddNewMed").Visible+ " " + Field<GroupBox>(screen, "gb_Medication").Visible + " " + Field<Button>(screen, "btn_SaveMedications").Text);
            Field<Button>(screen, "btn_AddMetabolites").PerformClick();
            xWidgets.AddRemoveItems metabolites = Field<xWidgets.AddRemoveItems>(screen, "ar_MetabolitesItems");
            ListBox source = Field<ListBox>(metabolites, "m_Source");
            source.SelectedItems.Clear();
            source.SelectedIndices.Add(source.FindStringExact("Oxycodone (OXYC)"));
            source.SelectedIndices.Add(source.FindStringExact("Oxymorphone (OXYM)"));
            Field<Button>(metabolites, "m_Add").PerformClick();
            Field<Button>(screen, "btn_SaveMedications").PerformClick();
        });
        Assert.Equal("8801,8802", m_xLab.Scalar("SELECT GROUP_CONCAT(met ORDER BY met) FROM medication JOIN xmedtomet ON med = pmed_idx WHERE pmed_name = 'OxyContin'"));
        Assert.Equal("2", m_xLab.Run(() => Convert.ToString(Field<C1FlexGrid>(screen, "fg_Medication")[Row(Field<C1FlexGrid>(screen, "fg_Medication"), "pmed_name", "OxyContin"), "count"])));
    }

    /// <summary>Presses the script editor's Validate button; the feedback it shows under the script.</summary>
    private string Validate(CommonControls.ScriptControl script_) => m_xLab.Run(() =>
    {
        Control[] bottom = script_.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>()).ToArray();
        bottom.OfType<Button>().First(b => b.Text == "Validate").PerformClick();
        return bottom.OfType<Label>().Single().Text;
    });
}
