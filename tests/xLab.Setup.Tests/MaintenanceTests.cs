/*
 * Drives the xLab maintenance screens end to end through one XLabSession. Each test seeds rows
 * with SQL, opens a screen by its menu name and works its controls on the UI thread through s.Run
 * or s.Post, then checks the database or the screen. Grid cells are edited through Type, which
 * feeds a key press and an Enter into the grid as a user's keys would. EditCpt opens Medical
 * Necessity with a CPT row clicked before it hands the screen to a test. Most seeded rows use ids
 * in the 9000s or codes built from a fresh GUID, and rows put into commonxlab are deleted in
 * finally blocks.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using OfficeOpenXml;
using xLab;
using xLab.Common;
using Xunit;

/// <summary>
/// The attribute puts this class in the xUnit "xLab" collection, so its tests run one at a time
/// with the collection's other tests, never in parallel with them.
/// </summary>
[Collection("xLab")]
public class MaintenanceTests
{
    /// <summary>
    /// The session every test works through: its Folder and Name, menu and screen helpers,
    /// UI-thread calls, and SQL through Scalar.
    /// </summary>
    private readonly XLabSession s;

    /// <summary>
    /// xUnit passes the session in; seeded rows use ids or codes that are unlikely to clash with
    /// rows from other tests that use it.
    /// </summary>
    public MaintenanceTests(XLabSession s_)
    {
        s = s_;
    }

    [Fact]
    public void DatabaseIsBackedUpToAZipAndTheBackupLogged()
    {
        // The backup goes into its own subfolder so the file search below sees only backup zips.
        string folder = Path.Combine(s.Folder, "backup");
        Directory.CreateDirectory(folder);
        s.OpenMenu("Database Backup");
        xLab.dBackup backup = s.WaitFor<xLab.dBackup>();
        // tb_Path is set on the UI thread so the dialog writes its zip into the test's folder.
        s.Run(() => backup.Set("tb_Path", folder));
        // The press is posted, and the test then waits on the database: it checks every 100 ms for
        // an events row of type 2, and 600 tries make the 60 s in the assert message.
        s.Post(() => backup.Press("btn_Backup"));
        for (int i = 0; Convert.ToInt64(s.Scalar("SELECT COUNT(*) FROM events WHERE evn_type = 2")) == 0; i++)
        {
            Assert.True(i < 600, "no backup event in 60 s");
            Thread.Sleep(100);
        }
        // Single fails unless exactly one file named after the session, followed by '-' and ending
        // in .zip, was written.
        string zip = Directory.GetFiles(folder, s.Name + "-*.zip").Single();
        // The logged info must name the zip's full path, and Directory.GetFiles returns paths with
        // the searched folder prefixed.
        Assert.Equal("Backed up to: " + zip, s.Scalar("SELECT evn_info FROM events WHERE evn_type = 2"));
        // The archive must hold a single entry; read as text, it has to contain the users table's
        // CREATE TABLE.
        using (ZipArchive archive = ZipFile.OpenRead(zip))
        using (var sql = new StreamReader(archive.Entries.Single().Open()))
            Assert.Contains("CREATE TABLE `users`", sql.ReadToEnd());
    }

    [Fact]
    public void IntegrityCheckSetsOrdersFromTheirResults()
    {
        // Test 9001 reports result 9001. Sample 9001 has an order of it whose only result is
        // deleted, sample 9002 one that is still open while its result is saved.
        s.Scalar("INSERT INTO xtsrs (x_ts, x_rs, x_order) VALUES (9001, 9001, 1)");
        s.Scalar("INSERT INTO resultstatic (rs_id, rs_code) VALUES (9001, 'GLU')");
        s.Scalar("INSERT INTO samples (s_id, s_accno, s_status) VALUES (9001, 'A9001', 'V'), (9002, 'A9002', 'S')");
        // Order 9001 starts at V with its result at D, and order 9002 at O with its result at S;
        // the last assertion expects each order to take its result's status.
        s.Scalar("INSERT INTO orders (o_id, o_sid, o_testid, o_status) VALUES (9001, 9001, 9001, 'V'), (9002, 9002, 9001, 'O')");
        s.Scalar("INSERT INTO results (r_id, r_sid, r_rsid, r_status) VALUES (9001, 9001, 9001, 'D'), (9002, 9002, 9001, 'S')");
        s.OpenMenu("Integrity Check");
        dIntegrity integrity = s.WaitFor<dIntegrity>();
        // The check writes its list of changes into the program's data folder, which an install
        // makes; here the test's folder stands in for it.
        string programData = QSCommonEnv.programDataPath;
        // programDataPath is static, so its old value is kept and put back in finally, which stops
        // later tests from writing into this test's folder.
        QSCommonEnv.programDataPath = s.Folder;
        try
        {
            // Ticking only ckb_Consistancy limits the run to that check; the path is put back only
            // after this UI-thread call returns.
            s.Run(() => { integrity.Get<CheckBox>("ckb_Consistancy").Checked = true; integrity.Press("btn_Go"); });
        }
        finally
        {
            QSCommonEnv.programDataPath = programData;
        }
        // lbl_CheckComplete turning visible is the dialog's sign that the run has ended.
        Assert.True(s.Run(() => integrity.Get<Label>("lbl_CheckComplete").Visible));
        s.Run(() => integrity.Close());
        // Exactly one text file whose name starts with 20 must be in the folder; the other
        // integrity test writes into an xref subfolder, which GetFiles does not search, so its
        // list is not counted.
        Assert.Single(Directory.GetFiles(s.Folder, "20*.txt"));
        // GROUP_CONCAT over o_id 9001, then 9002, joins the two statuses with a comma, so the
        // expected value is D,S.
        Assert.Equal("D,S", s.Scalar("SELECT GROUP_CONCAT(o_status ORDER BY o_id) FROM orders WHERE o_id IN (9001, 9002)"));
    }

    [Fact]
    public void IntegrityCheckKeepsOneOfTwoLikeResultLinks()
    {
        // Test 9101 reports result 9101 twice, both copies in the same place.
        s.Scalar("INSERT INTO xtsrs (x_ts, x_rs, x_order) VALUES (9101, 9101, 1), (9101, 9101, 1)");
        s.OpenMenu("Integrity Check");
        dIntegrity integrity = s.WaitFor<dIntegrity>();
        string programData = QSCommonEnv.programDataPath;
        // This run's list goes into an xref subfolder, created here, which keeps it out of the
        // folder that the other integrity test counts files in.
        QSCommonEnv.programDataPath = Directory.CreateDirectory(Path.Combine(s.Folder, "xref")).FullName;
        try
        {
            // Only ckb_XtestResult is ticked, so only that check runs.
            s.Run(() => { integrity.Get<CheckBox>("ckb_XtestResult").Checked = true; integrity.Press("btn_Go"); });
        }
        finally
        {
            QSCommonEnv.programDataPath = programData;
        }
        s.Run(() => integrity.Close());
        // Until polls until the dialog reports itself hidden, so the count below runs after Close
        // has taken effect.
        XLabSession.Until(() => !s.Run(() => integrity.Visible));
        // Two identical links go in and exactly one must remain: the check drops the duplicate,
        // not both copies.
        Assert.Equal(1L, Convert.ToInt64(s.Scalar("SELECT COUNT(*) FROM xtsrs WHERE x_ts = 9101 AND x_rs = 9101")));
    }

    [Fact]
    public void SetAlreadyOutputStampsASampleReviewedInTheAfternoon()
    {
        // Sample 9671 was reviewed at 15:30 on 5 March 2024; its queue entry for device 9 is unsent.
        s.Scalar("INSERT INTO samples (s_id, s_accno, s_reviewed, s_dtreviewed) VALUES (9671, 'A9671', 1, '2024-03-05 15:30:00')");
        // so_dt is seeded with a value apart from the sample's s_dtreviewed, so the assertion can
        // pass only if the button writes it.
        s.Scalar("INSERT INTO soutlist (so_devid, so_dt, so_outtype, so_rpttype, so_sid) VALUES (9, '0001-01-01 00:00:00', 1, 1, 9671)");
        s.OpenMenu("Set Already Output");
        dSetAlreadyOutput output = s.WaitFor<dSetAlreadyOutput>();
        // The picker gets the day at midnight, while the stamp checked below carries 15:30, so the
        // stored time comes from s_dtreviewed and not from the picker; Close runs in the same UI
        // call.
        s.Run(() => { output.Get<DateTimePicker>("dtp_Reviewed").Value = new DateTime(2024, 3, 5); output.Press("btn_Start"); output.Close(); });
        // %H is MySQL's 24-hour hour, so a time written on a 12-hour clock would show 03:30 and
        // fail here.
        Assert.Equal("2024-03-05 15:30:00", s.Scalar("SELECT DATE_FORMAT(so_dt, '%Y-%m-%d %H:%i:%s') FROM soutlist WHERE so_sid = 9671"));
    }

    [Fact]
    public void BillTypesAreAddedAndACodeInUseRefused()
    {
        s.OpenMenu("Billing");
        // s.Screen is taken just after the menu opens and stands for the Billing screen for the
        // rest of the test.
        Control billing = s.Screen;
        // Typing a code and leaving its box validates it.
        bool Code(string code_) => s.Run(() => { billing.Set("tb_BTCode", code_); return ((ContainerControl)billing).ValidateChildren(); });
        // Save fills the description and presses btn_SaveUpdate, both on the UI thread.
        void Save(string description_) => s.Run(() => { billing.Set("tb_BTDescription", description_); billing.Press("btn_SaveUpdate"); });
        s.Run(() => billing.Press("btn_AddNew"));
        // ValidateChildren returns true when no validator cancels, so a code not yet used passes.
        Assert.True(Code("CASH"));
        Save("Cash");
        s.Run(() => billing.Press("btn_AddNew"));
        // A second CASH must fail validation, and the feedback label names the code already taken.
        Assert.False(Code("CASH"));
        Assert.Equal("Billing Code CASH already exists", s.Run(() => billing.Get<Label>("lbl_FeedBack").Text));
        // After the refusal, the same new record takes another code without btn_AddNew being
        // pressed again.
        Assert.True(Code("INS"));
        Save("Insurance");
        // Each code is stored once with its description, in code order.
        Assert.Equal("CASH Cash,INS Insurance", s.Scalar("SELECT GROUP_CONCAT(bt_code, ' ', bt_description ORDER BY bt_code) FROM billingtype WHERE bt_code IN ('CASH', 'INS')"));
    }

    [Fact]
    public void NewIcd9TypedIntoTheNewRowLineIsSaved()
    {
        // The seeded row gives the grid one existing line ahead of the blank new-row line.
        s.Scalar("INSERT INTO icd (icd_code, icd_desc) VALUES ('A00', 'Cholera')");
        s.OpenMenu("ICD-9");
        Control screen = s.Screen;
        s.Run(() =>
        {
            var grid = screen.Get<C1FlexGrid>("fg_icd");
            // The blank last row; Enter moves across to the new row's description.
            grid.Select(grid.Rows.Count - 1, grid.Cols["Code"].Index);
            Type(grid, "Z99.1");
            Type(grid, "Respirator dependence");
            // UserClick.Aim returns an action for the save menu item, which is invoked at once
            // inside this UI-thread call.
            UserClick.Aim(screen.Get<MenuStrip>("menuStrip1").Items["saveToolStripMenuItem"])();
        });
        // The whole table must hold just the seeded code and the new one, so the save neither
        // loses A00 nor adds a stray row.
        Assert.Equal("A00 Cholera|Z99.1 Respirator dependence", s.Scalar("SELECT GROUP_CONCAT(icd_code, ' ', icd_desc ORDER BY icd_code SEPARATOR '|') FROM icd"));
    }

    [Fact]
    public void Icd9CodeChangedAndRowDeletedAreSaved()
    {
        s.Scalar("INSERT INTO icd (icd_code, icd_desc) VALUES ('K35', 'Appendicitis'), ('K40', 'Inguinal hernia')");
        // The K rows are removed in finally because this test's codes are fixed and not made per
        // run.
        try
        {
            s.OpenMenu("ICD-9");
            Control screen = s.Screen;
            s.Run(() =>
            {
                var grid = screen.Get<C1FlexGrid>("fg_icd");
                int code = grid.Cols["Code"].Index;
                // FindRow searches the Code column from the first data row, and selecting that
                // cell puts the grid's cursor there for Type.
                grid.Select(grid.FindRow("K35", grid.Rows.Fixed, code), code);
                // Typing over K35 changes only its code; its description stays Appendicitis.
                Type(grid, "K35.8");
                grid.Select(grid.FindRow("K40", grid.Rows.Fixed, code), code);
                // OnKeyDown is protected on Control, so a Delete key-down is sent by reflection;
                // invoked through the base MethodInfo, it still runs the grid's own override.
                typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { new KeyEventArgs(Keys.Delete) });
                UserClick.Aim(screen.Get<MenuStrip>("menuStrip1").Items["saveToolStripMenuItem"])();
            });
            // Among K codes only the renamed row may remain: K40 is gone, and K35 has become
            // K35.8.
            Assert.Equal("K35.8 Appendicitis", s.Scalar("SELECT GROUP_CONCAT(icd_code, ' ', icd_desc ORDER BY icd_code SEPARATOR '|') FROM icd WHERE icd_code LIKE 'K%'"));
        }
        finally
        {
            s.Scalar("DELETE FROM icd WHERE icd_code LIKE 'K%'");
        }
    }

    [Fact]
    public void TurnaroundLimitTypedForASeededTypeIsThereWhenTheScreenIsOpenedAgain()
    {
        // Maintenance > Priorities writes the priorities; a fresh database has none.
        s.Scalar("INSERT INTO priority (idx, code, `desc`) VALUES (9651, 'TAT', 'Turnaround')");
        // Open opens the screen anew and picks facility 1 and the seeded priority 9651 in its two
        // combos, so both visits show the same set of limits.
        Control Open()
        {
            s.OpenMenu("Turnaround Time");
            Control screen = s.Screen;
            s.Run(() => { screen.Get<xWidgets.GenericComboBoxEx>("gcb_Facilities").Set(1); screen.Get<xWidgets.GenericComboBoxEx>("gcb_Priority").Set(9651); });
            return screen;
        }
        Control tat = Open();
        // For the seeded priority the grid lists these four interval types in this order before
        // anything is typed.
        Assert.Equal(new[] { "Ordered to Collected", "Collected to Received", "Received to Verified", "Ordered to Verified" }, s.Run(() => tat.Column("fg_TurnAroundLimits", "Description")));
        s.Run(() =>
        {
            var grid = tat.Get<C1FlexGrid>("fg_TurnAroundLimits");
            // The first data row, Ordered to Collected, gets the new limit.
            grid.Select(grid.Rows.Fixed, grid.Cols["Time Limit"].Index);
            Type(grid, "0:4:30");
            // Saved twice, as a user who saves again before leaving.
            UserClick.Aim(tat.Get<Button>("btn_Save"))();
            UserClick.Aim(tat.Get<Button>("btn_Save"))();
        });
        // Reopening reads the limits back, so the first row's value shows what was saved, not what
        // was left in the edited grid.
        tat = Open();
        Assert.Equal("0:4:30", s.Run(() => tat.Column("fg_TurnAroundLimits", "Time Limit")[0]));
        // Type ids 1 to 4 each have exactly one row, so saving twice added no duplicates; 16200
        // equals 4 × 3600 + 30 × 60, which is 0:4:30 read as days, hours and minutes and counted
        // in seconds, and the untouched types hold 0.
        Assert.Equal("1 16200,2 0,3 0,4 0", s.Scalar("SELECT GROUP_CONCAT(typeid, ' ', `limit` ORDER BY typeid) FROM turnaroundtime WHERE priorityid = 9651 AND facilityid = 1 AND testid = 0"));
    }

    /// <summary>Types the text into the grid's cursor cell: its first key opens the editor, Enter closes it.</summary>
    private static void Type(C1FlexGrid grid_, string text_)
    {
        // OnKeyPress and ProcessDialogKey are protected, so they are fetched from Control by
        // reflection; MethodInfo.Invoke dispatches virtually and reaches the grid's overrides.
        const BindingFlags hidden = BindingFlags.NonPublic | BindingFlags.Instance;
        // Only the first character is pressed; it starts the editor, which the next line fills
        // with the whole text.
        typeof(Control).GetMethod("OnKeyPress", hidden).Invoke(grid_, new object[] { new KeyPressEventArgs(text_[0]) });
        // Setting Editor.Text replaces the one character already typed, so the cell ends up with
        // exactly text_.
        grid_.Editor.Text = text_;
        typeof(Control).GetMethod("ProcessDialogKey", hidden).Invoke(grid_, new object[] { Keys.Enter });
    }

    [Fact]
    public void CptOfTwoStatesListsUnderEachStateOnlyThatStatesIcds()
    {
        // One CPT with a rule in Texas (FIPS 48) and one in California (06): codes of this run's own.
        string run = Guid.NewGuid().ToString("N").Substring(0, 6), cpt = "T" + run, a = "E" + run, b = "I" + run;
        // The rows go into commonxlab, named in the query and not the session's own database,
        // which is why finally deletes them by CPT.
        s.Scalar($"INSERT INTO commonxlab.medicalnecessity (state, cpt, icd) VALUES ('48', '{cpt}', '{a}'), ('06', '{cpt}', '{b}')");
        try
        {
            // The rules as a start reads them.
            s.Run(() => MedicalNecessityModel.ReadPersistent());
            s.OpenMenu("Medical Necessity");
            Control screen = s.Screen;
            // Setting gcb_LoadState to 44 loads that state's rules into fg_Manual.
            s.Run(() => screen.Get<xWidgets.GenericComboBoxEx>("gcb_LoadState").Set(44));
            // The cpt and icds columns are read separately and matched by row index.
            string[] cpts = s.Run(() => screen.Column("fg_Manual", "cpt")), icds = s.Run(() => screen.Column("fg_Manual", "icds"));
            // Of the two rules only a may show against this CPT, so California's b must not appear
            // in the loaded state's list.
            Assert.Equal(new[] { a }, Enumerable.Range(0, cpts.Length).Where(i => cpts[i] == cpt).Select(i => icds[i]));
        }
        finally
        {
            s.Scalar($"DELETE FROM commonxlab.medicalnecessity WHERE cpt = '{cpt}'");
        }
    }

    [Fact]
    public void NewCptStoresItsListedIcdsTrimmed()
    {
        // ICDs and rules are in the server's commonxlab database (the code names it): codes of this run's own.
        string run = Guid.NewGuid().ToString("N").Substring(0, 6), cpt = "T" + run, a = "E" + run, b = "I" + run;
        // The ICDs must exist in commonxlab.icd, and the ICD cache is rebuilt right after so the
        // screen knows them.
        s.Scalar($"INSERT INTO commonxlab.icd (icd_code, icd_desc) VALUES ('{a}', 'Diabetes'), ('{b}', 'Hypertension')");
        try
        {
            s.Run(() => BuildPersistent.GetModelFunc(prineTia.Framework.kvPersistent.ICD)());
            s.OpenMenu("Medical Necessity");
            Control screen = s.Screen;
            s.Run(() =>
            {
                screen.Get<xWidgets.GenericComboBoxEx>("gcb_LoadState").Set(44);
                screen.Press("btn_AddNew");
                screen.Set("tb_CPT", cpt);
                // The list is typed with a comma and a space, which the saved rows must not keep.
                screen.Set("tb_Icd", a + ", " + b);
                screen.Press("btn_SaveUpdate");
            });
            // Texas (FIPS 48), each code as listed, without the space after the comma.
            Assert.Equal($"48 {a}|48 {b}", s.Scalar($"SELECT GROUP_CONCAT(state, ' ', icd ORDER BY icd SEPARATOR '|') FROM commonxlab.medicalnecessity WHERE cpt = '{cpt}'"));
        }
        finally
        {
            // The rules are deleted before the ICDs they name.
            s.Scalar($"DELETE FROM commonxlab.medicalnecessity WHERE cpt = '{cpt}'");
            s.Scalar($"DELETE FROM commonxlab.icd WHERE icd_code IN ('{a}', '{b}')");
        }
    }

    [Fact]
    public void NewCptAfterCancellingAnEditStoresAllItsIcds()
    {
        // CPT x has ICDs a and b; the new CPT y is given b and c.
        string run = Guid.NewGuid().ToString("N").Substring(0, 6), x = "T" + run, y = "U" + run, a = "E" + run, b = "I" + run, c = "K" + run;
        s.Scalar($"INSERT INTO commonxlab.icd (icd_code, icd_desc) VALUES ('{a}', 'Diabetes'), ('{b}', 'Hypertension'), ('{c}', 'Asthma')");
        // x starts with both a and b stored for state 48.
        s.Scalar($"INSERT INTO commonxlab.medicalnecessity (state, cpt, icd) VALUES ('48', '{x}', '{a}'), ('48', '{x}', '{b}')");
        try
        {
            // EditCpt opens x; Cancel leaves that edit before AddNew starts y, so the checks show
            // that y gets b and c in full and x keeps its own pair.
            EditCpt(x, screen =>
            {
                screen.Press("btn_Cancel");
                screen.Press("btn_AddNew");
                screen.Set("tb_CPT", y);
                screen.Set("tb_Icd", b + ", " + c);
                screen.Press("btn_SaveUpdate");
            });
            // y must hold both b and c, including b, which x also lists.
            Assert.Equal($"{b}|{c}", s.Scalar($"SELECT GROUP_CONCAT(icd ORDER BY icd SEPARATOR '|') FROM commonxlab.medicalnecessity WHERE cpt = '{y}' AND state = '48'"));
            // x is left unchanged by the cancelled edit.
            Assert.Equal($"{a}|{b}", s.Scalar($"SELECT GROUP_CONCAT(icd ORDER BY icd SEPARATOR '|') FROM commonxlab.medicalnecessity WHERE cpt = '{x}' AND state = '48'"));
        }
        finally
        {
            s.Scalar($"DELETE FROM commonxlab.medicalnecessity WHERE cpt IN ('{x}', '{y}')");
            s.Scalar($"DELETE FROM commonxlab.icd WHERE icd_code IN ('{a}', '{b}', '{c}')");
        }
    }

    [Fact]
    public void IcdTakenOffAnEditedCptIsNoLongerStored()
    {
        // CPT x has ICDs a and b; the user leaves only a in its list.
        string run = Guid.NewGuid().ToString("N").Substring(0, 6), x = "T" + run, a = "E" + run, b = "I" + run;
        s.Scalar($"INSERT INTO commonxlab.icd (icd_code, icd_desc) VALUES ('{a}', 'Diabetes'), ('{b}', 'Hypertension')");
        s.Scalar($"INSERT INTO commonxlab.medicalnecessity (state, cpt, icd) VALUES ('48', '{x}', '{a}'), ('48', '{x}', '{b}')");
        try
        {
            // Only a is left in the box, so saving must delete b's row and not just add the codes
            // that are missing.
            EditCpt(x, screen =>
            {
                screen.Set("tb_Icd", a);
                screen.Press("btn_SaveUpdate");
            });
            // Exactly a remains for x in state 48.
            Assert.Equal(a, s.Scalar($"SELECT GROUP_CONCAT(icd ORDER BY icd SEPARATOR '|') FROM commonxlab.medicalnecessity WHERE cpt = '{x}' AND state = '48'"));
        }
        finally
        {
            s.Scalar($"DELETE FROM commonxlab.medicalnecessity WHERE cpt = '{x}'");
            s.Scalar($"DELETE FROM commonxlab.icd WHERE icd_code IN ('{a}', '{b}')");
        }
    }

    [Fact]
    public void FrequencyGivenToAnImportedRuleAlreadyStoredIsSaved()
    {
        // CPT x has ICD a in Texas (FIPS 48); the sheet lists that pair again.
        string run = Guid.NewGuid().ToString("N").Substring(0, 6), x = "T" + run, a = "E" + run, xlsx = Path.Combine(s.Folder, "necessity-" + run + ".xlsx");
        // The pair is already stored, so the import meets a rule that is not new.
        s.Scalar($"INSERT INTO commonxlab.medicalnecessity (state, cpt, icd) VALUES ('48', '{x}', '{a}')");
        using (var package = new ExcelPackage(new FileInfo(xlsx)))
        {
            package.Workbook.Worksheets.Add("Map").Cells["A1:B2"].Value = new object[,] { { "CPT", "ICD" }, { x, a } };
            package.Save();
        }
        try
        {
            s.OpenMenu("Medical Necessity");
            Control screen = s.Screen;
            // The mapping grid is fetched up front so the wait below can poll its visibility.
            var grid = s.Run(() => screen.Get<C1FlexGrid>("fg_Maping"));
            s.Run(() =>
            {
                screen.Get<TabControl>("tabControl1").SelectedTab = screen.Get<TabPage>("tab_Import");
                screen.Get<ComboBox>("cb_ImportVendor").SelectedIndex = 1;
                // The file as Browse picks it: shown in the box and kept by the screen.
                screen.Set("tb_ImportFile", xlsx);
                // m_ImportFile is private, so reflection on cMedicalNecessity sets it to the same
                // path that tb_ImportFile shows.
                typeof(cMedicalNecessity).GetField("m_ImportFile", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(screen, xlsx);
                screen.Get<xWidgets.GenericComboBoxEx>("gcb_State").Set(44);
                screen.Press("btn_Import");
            });
            // The test waits for fg_Maping to become visible before it edits its rows.
            XLabSession.Until(() => s.Run(() => grid.Visible));
            s.Run(() =>
            {
                // The row is x's index in the cpt column shifted past the fixed rows, and its
                // frequency cell takes the typed value.
                grid.Select(Array.IndexOf(screen.Column("fg_Maping", "cpt"), x) + grid.Rows.Fixed, grid.Cols["frequency"].Index);
                Type(grid, "30d");
                // btn_save writes the edited mapping; the stored frequency must then be the number
                // 720, not the text 30d.
                screen.Press("btn_save");
            });
            Assert.Equal(720, Convert.ToInt32(s.Scalar($"SELECT frequency FROM commonxlab.medicalnecessity WHERE cpt = '{x}'")));
        }
        finally
        {
            s.Scalar($"DELETE FROM commonxlab.medicalnecessity WHERE cpt = '{x}'");
        }
    }

    [Fact]
    public void OpenedPriorityIsSavedWithItsNewDescription()
    {
        // The new priority code PE lets the test find its row by code.
        s.Scalar("INSERT INTO priority (idx, code, `desc`) VALUES (9661, 'PE', 'Pre-op')");
        s.OpenMenu("Priorities");
        Control screen = s.Screen;
        s.Run(() =>
        {
            var grid = screen.Get<C1FlexGrid>("fg_Priorities");
            // The grid row is the index in the code column plus the fixed rows, because grid rows
            // count the header.
            int row = Array.IndexOf(screen.Column("fg_Priorities", "code"), "PE") + grid.Rows.Fixed;
            // Clicking 3 pixels inside the cell's top-left corner lands on that row as a user's
            // click does, which opens it for editing.
            UserClick.Aim(grid, new System.Drawing.Point(grid.Cols["code"].Left + 3, grid.Rows[row].Top + 3))();
            screen.Set("tb_Desc", "Pre-operative");
            UserClick.Aim(screen.Get<Button>("btn_Save"))();
            // After the save, the gb_Priority box is hidden again.
            Assert.False(screen.Get<GroupBox>("gb_Priority").Visible);
        });
        // GROUP_CONCAT over every PE row shows a single description, so the save updated the row
        // and did not add one.
        Assert.Equal("Pre-operative", s.Scalar("SELECT GROUP_CONCAT(`desc`) FROM priority WHERE code = 'PE'"));
    }

    /// <summary>Reads the ICD and Medical Necessity caches, opens Medical Necessity on Texas, clicks the CPT's row as a user does and hands the screen to edit_ (on the UI thread).</summary>
    private void EditCpt(string cpt_, Action<Control> edit_)
    {
        // Both caches are read first so the screen lists the ICDs and rules the calling test
        // seeded.
        s.Run(() => BuildPersistent.GetModelFunc(prineTia.Framework.kvPersistent.ICD)());
        s.Run(() => MedicalNecessityModel.ReadPersistent());
        s.OpenMenu("Medical Necessity");
        Control screen = s.Screen;
        s.Run(() =>
        {
            screen.Get<xWidgets.GenericComboBoxEx>("gcb_LoadState").Set(44);
            var grid = screen.Get<C1FlexGrid>("fg_Manual");
            // The CPT's row is its index in the cpt column plus the fixed header rows.
            int row = Array.IndexOf(screen.Column("fg_Manual", "cpt"), cpt_) + grid.Rows.Fixed;
            UserClick.Aim(grid, new System.Drawing.Point(grid.Cols["cpt"].Left + 3, grid.Rows[row].Top + 3))();
            // edit_ runs inside the same UI-thread call, right after the click has opened the CPT.
            edit_(screen);
        });
    }

    // Issue 96: a rep's location in use by another rep's samples (57), the Code Map dialog (68),
    // an ICD added to an edited CPT (69).

    [Fact]
    public void LocationUsedOnlyBySamplesOfAnotherRepsPatientIsTakenOffTheRep()
    {
        // Adams and Baker both serve North Clinic, whose one sample is of a patient of Baker's.
        s.Scalar("INSERT INTO locations (loc_id, loc_code, loc_name, loc_facility) VALUES (9681, 'NRTH', 'North Clinic', 1)");
        // Two active reps, Adams and Baker, are both linked to location 9681 through
        // salesreptoloc.
        s.Scalar("INSERT INTO salesrep (idx, active, code, firstname, lastname) VALUES (9681, 1, 'ADA', 'Ann', 'Adams'), (9682, 1, 'BAK', 'Bob', 'Baker')");
        s.Scalar("INSERT INTO salesreptoloc (locId, repid) VALUES (9681, 9681), (9681, 9682)");
        // Patient M9681 belongs to rep 9682, and the sample of its visit was ordered at location
        // 9681, so the location is in use only through Baker's patient.
        s.Scalar("INSERT INTO patient (pt_mrn, pt_lname, pt_salesrep) VALUES ('M9681', 'Doe', 9682); INSERT INTO visit (v_id, v_ptmrn) VALUES ('V9681', 'M9681');"
            + " INSERT INTO samples (s_id, s_accno, s_visit, s_orderlocation) VALUES (9681, 'A9681', 'V9681', 9681)");
        // The location and sales-rep caches are rebuilt so the screen shows the seeded rows.
        s.Run(() => { BuildPersistent.GetModelFunc(prineTia.Framework.kvPersistent.LOCATION)(); BuildPersistent.GetModelFunc(prineTia.Framework.kvPersistent.SALESREP)(); });
        s.OpenMenu("Sales Reps");
        Control screen = s.Screen;
        C1FlexGrid grid = s.Run(() => screen.Get<C1FlexGrid>("fg_SalesRep"));
        // The click point for Adams is worked out once on the UI thread: 3 pixels inside the Last
        // cell of his row.
        System.Drawing.Point adams = s.Run(() => new System.Drawing.Point(grid.Cols["Last"].Left + 3, grid.Rows[Array.IndexOf(screen.Column("fg_SalesRep", "Last"), "Adams") + grid.Rows.Fixed].Top + 3));
        // The list is clicked once it is laid out to show the row.
        XLabSession.Until(() => s.Run(() => grid.Parent.ClientRectangle.Contains(grid.Left + adams.X, grid.Top + adams.Y)));
        s.Run(() =>
        {
            UserClick.Aim(grid, adams)();
            var locations = screen.Get<xWidgets.AddRemoveItems>("ar_Locations").Controls[0].Controls;
            // In ar_Locations' inner control, the second list box's first entry is selected, and
            // the "<" button then moves it across.
            locations.OfType<ListBox>().ElementAt(1).SelectedIndex = 0;
            locations.OfType<Button>().First(b => b.Text == "<").PerformClick();
        });
        // A refusal would stay in its message box.
        s.Post(s.Run(() => UserClick.Aim(screen.Get<MenuStrip>("menuStrip1").Items["saveToolStripMenuItem"])));
        // The test waits until Adams has no location rows left, which happens only if the save
        // went through.
        XLabSession.Until(() => Convert.ToInt64(s.Scalar("SELECT COUNT(*) FROM salesreptoloc WHERE repid = 9681")) == 0);
        // Baker keeps his link, since his patient's sample still uses the location.
        Assert.Equal(1L, s.Scalar("SELECT COUNT(*) FROM salesreptoloc WHERE repid = 9682"));
    }

    [Fact]
    public void CodeMapOpensWithItsMenuAndGrid()
    {
        s.OpenMenu("Code Map");
        var codeMap = s.WaitFor<xLab.ScreenControls.cCodeMapMaintenance>();
        try
        {
            // The menu must hold these four items, in this order.
            Assert.Equal(new[] { "Save (F10)", "Clear (F11)", "Import", "Help (F1)" }, s.Run(() => codeMap.Get<MenuStrip>("menuStrip1").Items.Cast<ToolStripItem>().Select(i => i.Text).ToArray()));
            // FindForm on the grid returns the Code Map form itself, so the grid sits on that form
            // and not on another window.
            Assert.Same(codeMap, s.Run(() => codeMap.Get<C1FlexGrid>("c1FlexGrid1").FindForm()));
        }
        finally
        {
            // The dialog is closed even when an assertion fails, so later tests start without it
            // open.
            s.Run(() => codeMap.Close());
        }
    }

    [Fact]
    public void IcdAddedToAnEditedCptIsStoredTrimmed()
    {
        // CPT x has ICD a; the user adds b after a comma and a space.
        string run = Guid.NewGuid().ToString("N").Substring(0, 6), x = "T" + run, a = "E" + run, b = "I" + run;
        s.Scalar($"INSERT INTO commonxlab.icd (icd_code, icd_desc) VALUES ('{a}', 'Diabetes'), ('{b}', 'Hypertension')");
        // Both ICDs exist, but at first only a is linked to x.
        s.Scalar($"INSERT INTO commonxlab.medicalnecessity (state, cpt, icd) VALUES ('48', '{x}', '{a}')");
        try
        {
            EditCpt(x, screen =>
            {
                // a stays in the box, and b follows after a comma and a space.
                screen.Set("tb_Icd", a + ", " + b);
                screen.Press("btn_SaveUpdate");
            });
            // Both codes are stored once each, without the space.
            Assert.Equal($"{a}|{b}", s.Scalar($"SELECT GROUP_CONCAT(icd ORDER BY icd SEPARATOR '|') FROM commonxlab.medicalnecessity WHERE cpt = '{x}' AND state = '48'"));
        }
        finally
        {
            s.Scalar($"DELETE FROM commonxlab.medicalnecessity WHERE cpt = '{x}'");
            s.Scalar($"DELETE FROM commonxlab.icd WHERE icd_code IN ('{a}', '{b}')");
        }
    }
}
