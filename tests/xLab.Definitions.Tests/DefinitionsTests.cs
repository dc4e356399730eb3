/*
 * Drives the Definitions screens of the running lab application through the shared XLabSession.
 * Open brings up a screen, Run executes a step on the UI thread and returns its value, and Scalar
 * runs SQL to seed rows and to read what a save stored. Field<T> fetches a screen's control or
 * value by its member name; steps set these as a user would and press buttons with PerformClick. A
 * step that opens a modal box goes through Post, so the test thread stays free to find the box
 * with WaitForCaption or WaitFor and close it in a later Run.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using xLab;
using Xunit;
using static Ui;

// The jobs of the Definitions area (Utilities > Maintenance), each run from xLab's start through
// its menu entry and the screen's own controls, and the rules they rest on.
[Collection("xLab")]
public class DefinitionsTests
{
    /// <summary>
    /// One session for the whole "xLab" collection, so the tests run one after another against the
    /// same application and database. Each test seeds its own codes, and INSERT IGNORE covers rows
    /// that several tests need.
    /// </summary>
    private readonly XLabSession m_xLab;

    public DefinitionsTests(XLabSession xLab_)
    {
        m_xLab = xLab_;
    }

    [Fact]
    public void NewTestWithAReferenceRangeIsSaved()
    {
        // Clearing the screen is what stores the new test, and the feedback read next is that
        // save's message.
        Control screen = NewTestWithANumericResult("NTEST", "NRES");
        m_xLab.Run(() =>
        {
            AddRange(screen, "0Y", "120Y", "U");
            Field<ToolStripMenuItem>(screen, "clearToolStripMenuItem").PerformClick();
        });
        // Once the feedback confirms the save, the row checked next reads volume 2 back as 2.0000,
        // the seeded container as 7101, and AddRange's 70 and 110.
        Assert.Equal("New Test Saved!", m_xLab.Run(() => Field<Label>(screen, "lbl_FeedBack").Text));
        // The range is for any instrument (-3), which flagging falls back to.
        Assert.Equal("New Test|2.0000|7101|NRES|mg/dL|U|70.0000|110.0000|-3", m_xLab.Scalar("SELECT CONCAT_WS('|', ts_name, ts_volume, ts_primarycontainer, rs_code, rs_units, refrng_sex, refrng_low, refrng_high, refrng_dev)"
            + " FROM teststatic JOIN xtsrs ON x_ts = ts_id JOIN resultstatic ON rs_id = x_rs JOIN refrngnum ON refrng_rsid = rs_id WHERE ts_code = 'NTEST'"));
    }

    [Fact]
    public void ProcedureRefusesMissingFieldsAndAnAmbiguousRange()
    {
        Control screen = m_xLab.Open("Procedures");
        m_xLab.Run(() =>
        {
            // Focus moves from field to field as a user's Tab would, so the checks tied to leaving
            // the code and name fields run. Only the code is typed.
            TextBox code = Field<TextBox>(screen, "tb_TestCode");
            code.Focus();
            code.Text = "NTEST2";
            Field<TextBox>(screen, "tb_TestName").Focus();
            Field<Button>(screen, "btn_NewResult").Focus();
        });
        // The error label lists each missing value after a leading space, here the name and the
        // container.
        Assert.Equal(" Test Name Container Missing", m_xLab.Run(() => Field<Label>(screen, "lbl_TestError").Text));
        // clearToolStripMenuItem1 empties the half-filled test before the next one starts.
        m_xLab.Run(() => Field<ToolStripMenuItem>(screen, "clearToolStripMenuItem1").PerformClick());

        // A second range for the same ages, sex and species would make the flag ambiguous.
        screen = NewTestWithANumericResult("NTEST3", "NRES3");
        // The first range goes through Run. The second, with the same ages and sex "u", is Posted
        // because its refusal opens a modal box.
        m_xLab.Run(() => AddRange(screen, "0Y", "120Y", "U"));
        m_xLab.Post(() => AddRange(screen, "0Y", "120Y", "u"));
        // The refusal box has an empty caption, and it is closed before the screen is cleared.
        Form refused = m_xLab.WaitForCaption("");
        m_xLab.Run(() => refused.Close());
        m_xLab.Run(() => Field<ToolStripMenuItem>(screen, "clearToolStripMenuItem").PerformClick());
        // Only the first range is stored, so the lower-case "u" counted as the same sex as "U".
        Assert.Equal(1L, m_xLab.Scalar("SELECT COUNT(*) FROM refrngnum JOIN resultstatic ON rs_id = refrng_rsid WHERE rs_code = 'NRES3'"));
    }

    /// <summary>The Procedures screen with a new test (code_, "New Test", 2 ml, Green Top) that has a numeric result (rcode_) added.</summary>
    private Control NewTestWithANumericResult(string code_, string rcode_)
    {
        // INSERT IGNORE lets each test seed these rows even when another test added them first.
        // The result type id 1 and container id 7101 are the values the steps below select.
        m_xLab.Scalar("INSERT IGNORE INTO resulttypesstatic (rts_id, rts_code, rts_name, rts_enabled) VALUES (1, 'N', 'Numeric', 1)");
        m_xLab.Scalar("INSERT IGNORE INTO containerstatic (cs_id, cs_code, cs_name) VALUES (7101, 'GRN', 'Green Top')");
        Control screen = m_xLab.Open("Procedures");
        m_xLab.Run(() =>
        {
            TextBox code = Field<TextBox>(screen, "tb_TestCode");
            code.Focus();
            code.Text = code_;
            Field<TextBox>(screen, "tb_TestName").Focus();
            Field<TextBox>(screen, "tb_TestName").Text = "New Test";
            Field<NumericUpDown>(screen, "nud_Volume").Value = 2;
            // SelectedValue 7101 picks the container seeded above.
            Field<xWidgets.MultiColumnComboBox>(screen, "mcb_containers").SelectedValue = 7101;
            // Leaving the test's fields for the results.
            Field<Button>(screen, "btn_NewResult").Focus();
            // A new result is started, filled as numeric (type 1) with units and one decimal
            // place, and added to the test.
            Field<Button>(screen, "btn_NewResult").PerformClick();
            Field<TextBox>(screen, "tb_ResultCode").Text = rcode_;
            Field<TextBox>(screen, "tb_resultName").Text = "New Result";
            Field<xWidgets.MultiColumnComboBox>(screen, "mcb_ResultType").SelectedValue = 1;
            Field<TextBox>(screen, "tb_numeric_Units").Text = "mg/dL";
            Field<TextBox>(screen, "tb_Numeric_DP").Text = "1";
            Field<Button>(screen, "btn_AddResult").PerformClick();
        });
        return screen;
    }

    /// <summary>Adds a reference range of 70 to 110 for the ages and sex.</summary>
    private static void AddRange(Control screen_, string ageLow_, string ageHigh_, string sex_)
    {
        // Runs on the UI thread, so callers wrap it in Run, or in Post when a refusal box is
        // expected. btn_refrange commits the range.
        Field<Button>(screen_, "btn_AddRefRng").PerformClick();
        Field<TextBox>(screen_, "tb_AgeLow").Text = ageLow_;
        Field<TextBox>(screen_, "tb_AgeHigh").Text = ageHigh_;
        Field<TextBox>(screen_, "tb_sex").Text = sex_;
        Field<TextBox>(screen_, "tb_low").Text = "70";
        Field<TextBox>(screen_, "tb_high").Text = "110";
        Field<Button>(screen_, "btn_refrange").PerformClick();
    }

    [Fact]
    public void DeleteTestRefusesATestInUseWithTheReason()
    {
        m_xLab.Scalar("INSERT IGNORE INTO containerstatic (cs_id, cs_code, cs_name) VALUES (7101, 'GRN', 'Green Top')");
        // Four tests on the seeded container: 9101 gets an order row, 9102 goes into panel 9101,
        // DOE goes onto the orderable list by its code, and 9104 is used nowhere.
        m_xLab.Scalar("INSERT INTO teststatic (ts_id, ts_code, ts_name, ts_primarycontainer) VALUES (9101, 'DORD', 'Ordered', 7101), (9102, 'DPAN', 'In a panel', 7101), (9103, 'DOE', 'Orderable', 7101), (9104, 'DFREE', 'Unused', 7101)");
        m_xLab.Scalar("INSERT INTO orders (o_sid, o_testid) VALUES (9101, 9101)");
        m_xLab.Scalar("INSERT INTO xpantotest (x_panid, x_testid) VALUES (9101, 9102)");
        m_xLab.Scalar("INSERT INTO xoets (xoe_tscode) VALUES ('DOE')");
        Control screen = m_xLab.Open("Procedures");
        // Loads the test by its code, then clicks Delete Test on the strip.
        void Delete(string code_)
        {
            // Typing the code and then moving to the name field loads the stored test.
            m_xLab.Run(() =>
            {
                TextBox code = Field<TextBox>(screen, "tb_TestCode");
                code.Focus();
                code.Text = code_;
                Field<TextBox>(screen, "tb_TestName").Focus();
            });
            // Aim runs on the UI thread to check that the menu item is visible and on top at its
            // middle, and it returns the click. The click itself is Posted because a refusal opens
            // a modal warning.
            m_xLab.Post(m_xLab.Run(() => UserClick.Aim(Field<ToolStripMenuItem>(screen, "deleteTestToolStripMenuItem"))));
        }
        // The screen is cleared once the click is done, after its warning closes.
        void Cleared() => Until(() => m_xLab.Run(() => Field<object>(screen, "thistestdata") == null));
        string Warning()
        {
            // The box's text is read in the same UI step that closes it, then the test waits for
            // the screen to clear.
            Form box = m_xLab.WaitForCaption("WARNING");
            string text = m_xLab.Run(() => { box.Close(); return Field<string>(box, "msgbox_text"); });
            Cleared();
            return text;
        }
        // Each refusal gives its own reason, checked in this order: ordered, in a panel, on the
        // orderable list.
        Delete("DORD");
        Assert.Equal("The test is ordered on samples and cannot be deleted", Warning());
        Delete("DPAN");
        Assert.Equal("The test is in a panel and cannot be deleted", Warning());
        Delete("DOE");
        Assert.Equal("The test is in the list of orderable tests and cannot be deleted", Warning());
        // The unused test is deleted with no warning, so only the clear is awaited.
        Delete("DFREE");
        Cleared();
        // DFREE is gone and the three tests in use remain.
        Assert.Equal("DOE,DORD,DPAN", m_xLab.Scalar("SELECT GROUP_CONCAT(ts_code ORDER BY ts_code) FROM teststatic WHERE ts_id BETWEEN 9101 AND 9104"));
    }

    [Fact]
    public void PanelOfTwoTestsIsBuiltAndSaved()
    {
        // Three tests are seeded but only two are ticked, so PK must stay out of the panel.
        m_xLab.Scalar("INSERT INTO teststatic (ts_code, ts_name) VALUES ('PGLU', 'Glucose'), ('PNA', 'Sodium'), ('PK', 'Potassium')");
        Control screen = m_xLab.Open("Panels");
        C1FlexGrid tests = Field<C1FlexGrid>(screen, "fg_Tests");
        m_xLab.Run(() =>
        {
            // button1 is pressed, then the code and name are typed and btn_SaveUpdate makes the
            // panel, all before any test is ticked.
            Field<Button>(screen, "button1").PerformClick();
            Field<TextBox>(screen, "tb_PanelCode").Text = "CHEM2";
            Field<TextBox>(screen, "tb_PanelName").Text = "Chemistry Two";
            Field<Button>(screen, "btn_SaveUpdate").PerformClick();
            // Rows are found by their Code cell and ticked in the Selected column, and
            // saveToolStripMenuItem stores the ticked tests.
            Tick(tests, Row(tests, "Code", "PGLU"), "Selected");
            Tick(tests, Row(tests, "Code", "PNA"), "Selected");
            Field<ToolStripMenuItem>(screen, "saveToolStripMenuItem").PerformClick();
        });
        Assert.Equal("Panels Saved!", m_xLab.Run(() => Field<Label>(screen, "lbl_Feedback").Text));
        // Only the two ticked tests are linked to CHEM2.
        Assert.Equal("PGLU,PNA", m_xLab.Scalar("SELECT GROUP_CONCAT(ts_code ORDER BY ts_code) FROM panels JOIN xpantotest ON x_panid = pan_id JOIN teststatic ON ts_id = x_testid WHERE pan_code = 'CHEM2' AND pan_name = 'Chemistry Two'"));
    }

    [Fact]
    public void StoredPanelTestUntickedAndTickedAgainIsKept()
    {
        m_xLab.Scalar("INSERT INTO teststatic (ts_id, ts_code, ts_name) VALUES (7601, 'PTA', 'Test A'), (7602, 'PTB', 'Test B')");
        m_xLab.Scalar("INSERT INTO panels (pan_id, pan_code, pan_name) VALUES (7601, 'PAN76', 'Panel 76')");
        // Panel 7601 already holds both tests.
        m_xLab.Scalar("INSERT INTO xpantotest (x_panid, x_testid) VALUES (7601, 7601), (7601, 7602)");
        Control screen = m_xLab.Open("Panels");
        C1FlexGrid panels = Field<C1FlexGrid>(screen, "fg_Panels"), tests = Field<C1FlexGrid>(screen, "fg_Tests");
        m_xLab.Run(() =>
        {
            // Selecting the panel's row loads its stored tests into fg_Tests before any tick.
            panels.Select(Row(panels, "Code", "PAN76"), panels.Cols["Code"].Index);
            // Changing one's mind: PTA is unticked, then ticked again.
            Tick(tests, Row(tests, "Code", "PTA"), "Selected");
            Tick(tests, Row(tests, "Code", "PTA"), "Selected");
            Field<ToolStripMenuItem>(screen, "saveToolStripMenuItem").PerformClick();
        });
        // A stored link that ends up unchanged must survive the save, so both tests stay.
        Assert.Equal("PTA,PTB", m_xLab.Scalar("SELECT GROUP_CONCAT(ts_code ORDER BY ts_code) FROM xpantotest JOIN teststatic ON ts_id = x_testid WHERE x_panid = 7601"));
    }

    [Fact]
    public void ReflexRuleIsValidatedAndSaved()
    {
        // The script names RGLU and RA1C, so both are seeded for the rule to refer to known codes.
        m_xLab.Scalar("INSERT INTO resultstatic (rs_code, rs_name, rs_type) VALUES ('RGLU', 'Glucose', 1)");
        m_xLab.Scalar("INSERT INTO teststatic (ts_code, ts_name) VALUES ('RA1C', 'Hemoglobin A1c')");
        Control screen = m_xLab.Open("Reflex");
        CommonControls.ScriptControl script = Field<CommonControls.ScriptControl>(screen, "scriptControl1");
        m_xLab.Run(() =>
        {
            // btn_NewRule opens the name entry, and btn_OK accepts the name before the script is
            // filled.
            Field<Button>(screen, "btn_NewRule").PerformClick();
            Field<TextBox>(screen, "tb_RuleName").Text = "High glucose";
            Field<Button>(screen, "btn_OK").PerformClick();
            script.Fill("Result('RGLU') > 5 THEN Order('RA1C')");
        });
        // This validation shows its result under the script without a modal box, so Validate
        // presses it inside Run.
        Assert.Equal("Validation Complete: Syntax is correct", Validate(script));
        m_xLab.Run(() => Field<Button>(screen, "btn_Save").PerformClick());
        // The script is stored word for word under the rule's name.
        Assert.Equal("Result('RGLU') > 5 THEN Order('RA1C')", m_xLab.Scalar("SELECT script FROM reflex WHERE name = 'High glucose'"));
    }

    [Fact]
    public void ReflexRuleWithoutThenOrOfAKnownNameIsRefused()
    {
        // The doubled single quotes inside the SQL literal store the script with plain quotes.
        m_xLab.Scalar("INSERT INTO reflex (name, script) VALUES ('Low sodium', 'Result(''RNA'') < 130 THEN Order(''RA1C'')')");
        Control screen = m_xLab.Open("Reflex");
        CommonControls.ScriptControl script = Field<CommonControls.ScriptControl>(screen, "scriptControl1");
        // A new rule with a stored rule's name is refused on btn_OK, with the reason in the error
        // label.
        Assert.Equal("Low sodium is already used", m_xLab.Run(() =>
        {
            Field<Button>(screen, "btn_NewRule").PerformClick();
            Field<TextBox>(screen, "tb_RuleName").Text = "Low sodium";
            Field<Button>(screen, "btn_OK").PerformClick();
            return Field<Label>(screen, "lbl_RuleNameError").Text;
        }));
        m_xLab.Run(() =>
        {
            // A fresh name passes, and the script has Order but no THEN.
            Field<TextBox>(screen, "tb_RuleName").Text = "No then";
            Field<Button>(screen, "btn_OK").PerformClick();
            script.Fill("Order('RA1C')");
        });
        Assert.Equal("Validation Error: Missing 'Then' statement", Validate(script));
        // After a failed validation Save stays disabled, and Cancel drops the rule.
        Assert.False(m_xLab.Run(() => Field<Button>(screen, "btn_Save").Enabled));
        m_xLab.Run(() => Field<Button>(screen, "btn_Cancel").PerformClick());
    }

    [Fact]
    public void DrugIsSetUpWithItsMetabolites()
    {
        // Pain management in use (System Parameters), and a drug analyte and a metabolite of the types the screen's look-up lists.
        m_xLab.Scalar("UPDATE sysparms SET sys_bool = 1 WHERE sys_key = 'UsePM'; INSERT INTO sysparms (sys_key, sys_bool, facility) SELECT 'UsePM', 1, 1 FROM DUAL WHERE NOT EXISTS (SELECT * FROM sysparms WHERE sys_key = 'UsePM')");
        // The shared parameters are reread so that the screen opened next sees UsePM on.
        xLabShared.SysParms.Instance.refreshParms();
        // The two analytes get the drug and metabolite result types, cast to the int that rs_type
        // stores.
        m_xLab.Scalar($"INSERT INTO resultstatic (rs_code, rs_name, rs_type) VALUES ('OXYC', 'Oxycodone', {(int)xLabShared.resultstatic.enmResultType.DRUG_DOUBLE}), ('OXYM', 'Oxymorphone', {(int)xLabShared.resultstatic.enmResultType.METABOLITE_DOUBLE})");
        Control screen = m_xLab.Open("Drug Setup");
        m_xLab.Run(() =>
        {
            // Metabolites: each analyte's code entered and saved.
            Field<TabControl>(screen, "tabControl1").SelectedTab = Field<TabPage>(screen, "tab_Drugs");
            // btn_AddNewDrug starts a blank entry for each code, and btn_DrugSaveUpdate stores it
            // before the next.
            foreach (string code in new[] { "OXYC", "OXYM" })
            {
                Field<Button>(screen, "btn_AddNewDrug").PerformClick();
                Field<TextBox>(screen, "tb_Code").Text = code;
                Field<Button>(screen, "btn_DrugSaveUpdate").PerformClick();
            }
        });
        // Both analytes now have a drugstatic row.
        Assert.Equal("OXYC,OXYM", m_xLab.Scalar("SELECT GROUP_CONCAT(rs_code ORDER BY rs_code) FROM drugstatic JOIN resultstatic ON rs_id = sdrug_rsid"));
        m_xLab.Run(() =>
        {
            Field<TabControl>(screen, "tabControl1").SelectedTab = Field<TabPage>(screen, "tab_Medications");
            Field<Button>(screen, "btn_AddNewMed").PerformClick();
            Field<TextBox>(screen, "tb_Medication").Text = "OxyContin";
            Field<Button>(screen, "btn_AddMetabolites").PerformClick();
            xWidgets.AddRemoveItems metabolites = Field<xWidgets.AddRemoveItems>(screen, "ar_MetabolitesItems");
            ListBox source = Field<ListBox>(metabolites, "m_Source");
            source.SelectedItems.Clear();
            // The source list shows each analyte as "Name (CODE)". The selection is cleared first
            // so that only these two are added with m_Add.
            source.SelectedIndices.Add(source.FindStringExact("Oxycodone (OXYC)"));
            source.SelectedIndices.Add(source.FindStringExact("Oxymorphone (OXYM)"));
            Field<Button>(metabolites, "m_Add").PerformClick();
            Field<Button>(screen, "btn_SaveMedications").PerformClick();
        });
        // The new medication is linked to both metabolites.
        Assert.Equal("OXYC,OXYM", m_xLab.Scalar("SELECT GROUP_CONCAT(rs_code ORDER BY rs_code) FROM medication JOIN xmedtomet ON med = pmed_idx JOIN drugstatic ON sdrug_idx = met JOIN resultstatic ON rs_id = sdrug_rsid WHERE pmed_name = 'OxyContin'"));
        // The medication grid's count column shows the two metabolites for the new row.
        Assert.Equal("2", m_xLab.Run(() => Convert.ToString(Field<C1FlexGrid>(screen, "fg_Medication")[Row(Field<C1FlexGrid>(screen, "fg_Medication"), "pmed_name", "OxyContin"), "count"])));
    }

    [Fact]
    public void InterpretiveCommentIsValidatedAndSaved()
    {
        // ReadPersistent runs after the result row is inserted, so ICHOL is known when the screen
        // opens.
        m_xLab.Scalar("INSERT IGNORE INTO resulttypesstatic (rts_id, rts_code, rts_name, rts_enabled) VALUES (1, 'N', 'Numeric', 1)");
        m_xLab.Scalar("INSERT INTO resultstatic (rs_code, rs_name, rs_type) VALUES ('ICHOL', 'Cholesterol', 1)");
        xLab.Common.ResultsModel.ReadPersistent();
        Control screen = m_xLab.Open("Interpretive Comments");
        CommonControls.ScriptControl script = Field<CommonControls.ScriptControl>(screen, "scriptControl1");
        m_xLab.Run(() =>
        {
            Field<TextBox>(screen, "tb_rCode").Text = "ICHOL";
            ((UserControl)screen).ValidateChildren();
            Field<Button>(screen, "btn_CreateNew").PerformClick();
            // The first line is the condition ending in Then and the second is the comment text;
            // they are stored apart, as checked below.
            script.Fill("Result('ICHOL') > 200 Then" + Environment.NewLine + "High cholesterol");
        });
        // Validation opens the dCalcValData window to ask for the result's value, so it is Posted.
        m_xLab.Post(() => PressValidate(script));
        dCalcValData values = m_xLab.WaitFor<dCalcValData>();
        m_xLab.Run(() =>
        {
            C1FlexGrid args = Field<C1FlexGrid>(values, "fg_args");
            // 250 is above the 200 in the condition, so a box with the comment shows after Done.
            Type(args, Row(args, "name", "ICHOL"), "dispvalue", "250");
            Field<Button>(values, "btn_Done").PerformClick();
        });
        Form comment = m_xLab.WaitForCaption("");
        m_xLab.Run(() => comment.Close());
        m_xLab.Run(() => Field<Button>(screen, "btn_SaveRule").PerformClick());
        Assert.Equal("Cholesterol Interpretive comment saved", m_xLab.Run(() => Field<Label>(screen, "lbl_feedback").Text));
        // The condition is stored with its trailing space but without Then, and the text after the
        // line break goes into ic_text.
        Assert.Equal("Result('ICHOL') > 200 |High cholesterol", m_xLab.Scalar("SELECT CONCAT(ic_script, '|', ic_text) FROM interpcomments JOIN resultstatic ON rs_id = ic_rsid WHERE rs_code = 'ICHOL'"));
    }

    [Fact]
    public void CalculatedTestEvaluatesItsFormulaFromTwoResults()
    {
        // With CGLU 100 and CINS 10, 100 × 10 / 405 = 2.469…, shown as 2.47 with HOMA's two
        // decimals.
        Control screen = OpenCalculation("HOMA", "Result('CGLU') * Result('CINS') / 405");
        Assert.Equal("Validation Complete: Result = 2.47", ValidateWithGlucose100AndInsulin10(screen));
        m_xLab.Run(() => Field<Button>(screen, "btn_update").PerformClick());
        Assert.Equal("Result('CGLU') * Result('CINS') / 405", m_xLab.Scalar("SELECT calc_calc FROM calcustatic JOIN resultstatic ON rs_id = calc_rsid WHERE rs_code = 'HOMA'"));
    }

    [Fact]
    public void FormulaWithAMathFunctionAndAClosingCommentIsEvaluated()
    {
        // Sqrt(100 × 10) = Sqrt(1000) = 31.622…, shown as 31.62; the text after // is ignored.
        Control screen = OpenCalculation("HOMC", "Sqrt(Result('CGLU') * Result('CINS')) // glucose times insulin");
        Assert.Equal("Validation Complete: Result = 31.62", ValidateWithGlucose100AndInsulin10(screen));
        m_xLab.Run(() => Field<Button>(screen, "btn_update").PerformClick());
    }

    [Fact]
    public void FormulaThatDoesNotParseIsRefused()
    {
        // The doubled * does not parse, so validation reports a parse error.
        Control screen = OpenCalculation("HOMB", "Result('CGLU') * * Result('CINS')");
        Assert.StartsWith("Validation Error: Error parsing", ValidateWithGlucose100AndInsulin10(screen));

        // Leaving the screen asks about the unsaved formula; it is not stored.
        m_xLab.OpenMenu("Panels");
        CommonLib.MsgBoxExit ask = m_xLab.WaitFor<CommonLib.MsgBoxExit>();
        m_xLab.Run(() => All<Button>(ask).First(b => b.Text == "Don't Save").PerformClick());
        // No calculation row exists for HOMB.
        Assert.Equal(0L, m_xLab.Scalar("SELECT COUNT(*) FROM calcustatic JOIN resultstatic ON rs_id = calc_rsid WHERE rs_code = 'HOMB'"));
    }

    /// <summary>Validates the screen's formula with CGLU 100 and CINS 10 and returns its feedback.</summary>
    private string ValidateWithGlucose100AndInsulin10(Control screen)
    {
        // Posted because validation opens the dCalcValData window for the inputs.
        m_xLab.Post(() => PressValidate(Field<CommonControls.ScriptControl>(screen, "scriptControl1")));
        dCalcValData values = m_xLab.WaitFor<dCalcValData>();
        m_xLab.Run(() =>
        {
            C1FlexGrid args = Field<C1FlexGrid>(values, "fg_args");
            // Each input's row is found by its name, and its dispvalue is typed in before Done.
            Type(args, Row(args, "name", "CGLU"), "dispvalue", "100");
            Type(args, Row(args, "name", "CINS"), "dispvalue", "10");
            Field<Button>(values, "btn_Done").PerformClick();
        });
        return Feedback(screen);
    }

    /// <summary>Two numeric results and a calculated one (code_), the Calculations screen on it with the formula typed in.</summary>
    private Control OpenCalculation(string code_, string formula_)
    {
        // CGLU and CINS are shared by the three calculation tests, hence INSERT IGNORE. The
        // calculated result code_ differs in each test and is inserted as type 3 with two
        // decimals.
        m_xLab.Scalar("INSERT IGNORE INTO resultstatic (rs_code, rs_name, rs_type, rs_dp) VALUES ('CGLU', 'Glucose', 1, 0), ('CINS', 'Insulin', 1, 1)");
        m_xLab.Scalar($"INSERT INTO resultstatic (rs_code, rs_name, rs_type, rs_dp) VALUES ('{code_}', 'Insulin resistance', 3, 2)");
        // The results are reloaded so that the screen sees the ones just inserted.
        xLab.Common.ResultsModel.ReadPersistent();
        Control screen = m_xLab.Open("Calculations");
        m_xLab.Run(() =>
        {
            Field<Button>(screen, "btn_WebNext").PerformClick();
            C1FlexGrid calcs = Field<C1FlexGrid>(screen, "fg_CalcResults");
            // Clicking the calculated result's row in fg_CalcResults picks the result the formula
            // is typed for.
            Click(calcs, Row(calcs, "rs_code", code_), "rs_code");
            Field<CommonControls.ScriptControl>(screen, "scriptControl1").Fill(formula_);
        });
        return screen;
    }

    /// <summary>Closes the "Validation" message box; the feedback the script editor then shows.</summary>
    private string Feedback(Control screen_)
    {
        // Validation ends with a box captioned "Validation", and the feedback label is filled only
        // after that box appears.
        Form box = m_xLab.WaitForCaption("Validation");
        m_xLab.Run(() => box.Close());
        CommonControls.ScriptControl script = Field<CommonControls.ScriptControl>(screen_, "scriptControl1");
        // The editor's child controls must hold exactly one Label for Single, and the test polls
        // it until it has text.
        Until(() => m_xLab.Run(() => script.Controls.Cast<Control>().SelectMany(c => c.Controls.OfType<Label>()).Single().Text) != "");
        return m_xLab.Run(() => script.Controls.Cast<Control>().SelectMany(c => c.Controls.OfType<Label>()).Single().Text);
    }

    /// <summary>
    /// The Validate button sits among the buttons inside the editor's child controls and is found
    /// by its text.
    /// </summary>
    private static void PressValidate(CommonControls.ScriptControl script_) =>
        script_.Controls.Cast<Control>().SelectMany(c => c.Controls.OfType<Button>()).First(b => b.Text == "Validate").PerformClick();

    /// <summary>Presses the script editor's Validate button; the feedback it shows under the script.</summary>
    private string Validate(CommonControls.ScriptControl script_) => m_xLab.Run(() =>
    {
        PressValidate(script_);
        // The feedback is read in the same UI step as the press.
        return script_.Controls.Cast<Control>().SelectMany(c => c.Controls.OfType<Label>()).Single().Text;
    });

    [Fact]
    public void ASecondRangeWithBlankAgesAndSexIsRefusedAsAmbiguous()
    {
        // Blank ages and sex stand for 0 to 120 years and any sex, in the range stored as in the one typed.
        Control screen = NewTestWithANumericResult("NTEST4", "NRES4");
        // The same blank range is added twice: the second is refused as a duplicate and only the
        // first is stored.
        m_xLab.Run(() => AddRange(screen, "", "", ""));
        m_xLab.Post(() => AddRange(screen, "", "", ""));
        Form refused = m_xLab.WaitForCaption("");
        m_xLab.Run(() => refused.Close());
        m_xLab.Run(() => Field<ToolStripMenuItem>(screen, "clearToolStripMenuItem").PerformClick());
        Assert.Equal(1L, m_xLab.Scalar("SELECT COUNT(*) FROM refrngnum JOIN resultstatic ON rs_id = refrng_rsid WHERE rs_code = 'NRES4'"));
    }
}
