/*
 * Drives xLab's worklist screens end to end through the one shared XLabSession. Each test orders a
 * seeded sample (Ui.Order) or creates one on Order Entry, opens a screen through the menu, reaches
 * its private grids and buttons by reflection, types and clicks as a user would, then reads back
 * what the save wrote with Scalar or Rows. Work that returns normally goes through Run, which
 * blocks until the UI thread has done it. A click that opens a modal box goes through Post, so the
 * test thread stays free to find and answer the box with WaitFor or Ui.Answer. The database and
 * the model caches persist across tests, so rows and reloads one test makes stay for later ones,
 * and INSERT IGNORE keeps re-inserting a seeded key from failing.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using xLab;
using xLab.Common;
using Xunit;

/// <summary>
/// Joining collection "xLab" gives this class the same XLabSession as RuleTests, and xUnit runs the
/// tests of one collection one after another, never side by side on the single UI thread.
/// </summary>
[Collection("xLab")]
public class WorklistTests
{
    /// <summary>
    /// The collection fixture: the same session instance for every test of every class in the
    /// collection.
    /// </summary>
    private readonly XLabSession m_xLab;

    public WorklistTests(XLabSession xLab_)
    {
        m_xLab = xLab_;
        // xUnit builds a new instance for each test, but LoadWorklist runs its SQL and cache
        // reloads only on the first call (s_Loaded), so later constructors cost nothing.
        Ui.LoadWorklist(xLab_);
    }

    /// <summary>Opens the worklist of workstation 1 and the results of the container of sample n (ordered, then changed by the SQL, if any).</summary>
    private C1FlexGrid OpenSample(int n_, out cTestBased screen_, string change_ = null)
    {
        // Sample.sql with @N replaced by n; the asserts below rely on its ids, such as sample 9005
        // for n = 5 and result rows 9011 to 9013 for n = 1.
        Ui.Order(m_xLab, n_);
        // Runs after the order and before the screen opens, so the worklist loads the altered
        // rows.
        if (change_ != null) m_xLab.Scalar(change_);
        // The accession is "880000" plus n, so n = 5 gives "8800005".
        return OpenCup("880000" + n_, out screen_);
    }

    /// <summary>Worklists > Manual Worklist: the results of the cup of this accession.</summary>
    private C1FlexGrid OpenCup(string accno_, out cTestBased screen_)
    {
        // OpenMenu searches the strip at any depth, posts the click, then waits on an empty Run so
        // the click has been handled before Screen is read.
        m_xLab.OpenMenu("Manual Worklist");
        // The cast throws InvalidCastException if the menu showed a screen of another type.
        var screen = (cTestBased)m_xLab.Screen;
        // GetField finds only an instance field of this exact name; another name gives a null
        // FieldInfo and a NullReferenceException.
        var cups = Ui.Field<C1FlexGrid>(screen, "fg_SampleList");
        // Raises move, down and up on the Accession cell of the cup's row, selecting the cup the
        // way a mouse click does; the results grid returned below is the one for that selection.
        m_xLab.Run(() => Ui.Click(cups, Ui.Find(cups, "Accession", accno_), "Accession"));
        screen_ = screen;
        return Ui.Field<C1FlexGrid>(screen, "fg_Results");
    }

    /// <summary>
    /// Convert.ToString turns an empty cell into "", which is how an unflagged result reads here.
    /// </summary>
    private string Flag(C1FlexGrid results_, string code_) => m_xLab.Run(() => Convert.ToString(results_[Ui.Find(results_, "Code", code_), "Flag"]));

    [Fact]
    public void EnterFlagAndValidateResults()
    {
        var results = OpenSample(1, out cTestBased screen);
        // Ui.Type opens the cell's editor with the first key, sets the whole text and commits with
        // Enter; each Run returns only after that commit, so edits never overlap.
        m_xLab.Run(() => Ui.Type(results, Ui.Find(results, "Code", "GLU"), "Result", "250"));
        m_xLab.Run(() => Ui.Type(results, Ui.Find(results, "Code", "NA"), "Result", "140"));
        m_xLab.Run(() => Ui.Type(results, Ui.Find(results, "Code", "HIV"), "Result", "POS"));
        // 250 lies above the seeded glucose range, so the grid flags it H before any save, while
        // sodium at 140 gets no flag.
        Assert.Equal("H", Flag(results, "GLU"));
        Assert.Equal("", Flag(results, "NA"));
        // Validate All and Save go through Run because none of these values raises a warning box.
        m_xLab.Run(() => Ui.Field<Button>(screen, "btn_ValidateAll").PerformClick());
        m_xLab.Run(() => Ui.Field<Button>(screen, "btn_SaveCupResults").PerformClick());
        // The saved row stores N where the grid showed an empty flag, and V from Validate All.
        Assert.Equal("250|H|V", m_xLab.Scalar("SELECT CONCAT(r_raw, '|', r_refflag, '|', r_status) FROM results WHERE r_id = 9011"));
        Assert.Equal("140|N|V", m_xLab.Scalar("SELECT CONCAT(r_raw, '|', r_refflag, '|', r_status) FROM results WHERE r_id = 9012"));
        // The alpha result typed as POS is stored as raw 2 with flag A, not as the typed text.
        Assert.Equal("2|A|V", m_xLab.Scalar("SELECT CONCAT(r_raw, '|', r_refflag, '|', r_status) FROM results WHERE r_id = 9013"));
    }

    [Fact]
    public void InvalidAlphaCodeLeavesTheResultAsItWas()
    {
        var results = OpenSample(6, out cTestBased screen);
        // Posted: an unknown code raises a modal message box, and Run would block the test thread
        // until the box closed.
        m_xLab.Post(() => Ui.Type(results, Ui.Find(results, "Code", "HIV"), "Result", "XYZ"));
        // The box is found by its caption, here empty, among visible forms other than the main
        // window.
        Ui.Answer(m_xLab, "", "OK");
        // The handler puts the result back once the message box has closed.
        Ui.Until(() => m_xLab.Run(() => Convert.ToString(results[Ui.Find(results, "Code", "HIV"), "Result"])) == "");
    }

    [Fact]
    public void ATestWhoseCupResultsAreNotInYetStaysOpen()
    {
        // Sample 5 without the cup results of its chemistry test: only the HIV screen is entered, validated and saved.
        var results = OpenSample(5, out cTestBased screen, "DELETE FROM cresults WHERE cr_idx IN (9051, 9052)");
        // Only the HIV screen gets a result; the chemistry rows of sample 5 have no cup results
        // after the DELETE.
        m_xLab.Run(() => Ui.Type(results, Ui.Find(results, "Code", "HIV"), "Result", "NEG"));
        m_xLab.Run(() => Ui.Field<Button>(screen, "btn_ValidateAll").PerformClick());
        m_xLab.Run(() => Ui.Field<Button>(screen, "btn_SaveCupResults").PerformClick());
        // The chemistry order stays open, not deleted, so the sample is partly verified.
        Assert.Equal("O,V|S", m_xLab.Scalar("SELECT CONCAT((SELECT GROUP_CONCAT(o_status ORDER BY o_id) FROM orders WHERE o_sid = 9005), '|', s_status) FROM samples WHERE s_id = 9005"));
    }

    /// <summary>Patients > Order Entry: a collected and received sample of a new patient with the test of this code; its accession.</summary>
    private string OrderByScreen(string mrn_, string test_)
    {
        // Each call opens Order Entry anew, so one test can order several samples in turn.
        m_xLab.OpenMenu("Order Entry");
        Control oe = m_xLab.Screen;
        // Selects label printer 9002 before the sample is saved.
        m_xLab.Run(() => Ui.Field<xWidgets.GenericComboBoxEx>(oe, "gcb_CurrentLabelPrinter").Set(9002));
        m_xLab.Run(() =>
        {
            Ui.Field<TextBox>(oe, "tb_MRN").Text = mrn_;
            Ui.Field<TextBox>(oe, "tb_Lname").Text = "Doe";
            // The date is typed as text in month/day/year form, as the date box reads it.
            Ui.Field<xWidgets.DateTextBox>(oe, "dtb_Dob").Text = "05/06/1970";
            Ui.Field<xWidgets.LocationComboBoxEx>(oe, "lcb_Ploc").Set(1);
        });
        // Posted; the Run that follows is queued behind the click, so the sample fields are filled
        // only after Add Sample has been handled.
        m_xLab.Post(() => Ui.Field<Button>(oe, "btn_AddSample").PerformClick());
        m_xLab.Run(() =>
        {
            // The lab number is left for the save to assign; the accession is read back from the
            // database at the end.
            Ui.Field<TextBox>(oe, "tb_LabNo").Text = "<AUTO>";
            Ui.Field<TextBox>(oe, "tb_VisitId").Text = "V-" + mrn_;
            foreach (string step in new[] { "Collected", "Received" })
            {
                // Collected and Received both get today at 08:00 and the second entry (index 1) of
                // their by-user combo.
                Ui.Field<xWidgets.DateTextBox>(oe, "dtb_" + step).Text = DateTime.Today.ToString("MM/dd/yyyy");
                Ui.Field<Control>(oe, "ttb_" + step).Text = "08:00";
                Ui.Field<xWidgets.GenericComboBoxEx>(oe, "cbexg_" + step + "By").SelectedIndex = 1;
            }
            Ui.Field<CheckBox>(oe, "ckb_Collected").Checked = true;
            Ui.Field<xWidgets.LocationComboBoxEx>(oe, "lcb_Oloc").Set(1);
            var tests = Ui.Field<C1FlexGrid>(oe, "fg_LabRequest");
            // Scans every cell of the test grid row by row: index i is row i / Cols.Count and
            // column i % Cols.Count, so with 4 columns i = 9 is row 2, column 1. First throws if
            // no cell holds the code.
            int at = Enumerable.Range(0, tests.Rows.Count * tests.Cols.Count).First(i => Convert.ToString(tests[i / tests.Cols.Count, i % tests.Cols.Count]) == test_);
            // Clicking the cell that shows the code is what selects the test.
            Ui.Click(tests, at / tests.Cols.Count, at % tests.Cols.Count);
        });
        // Posted because the save may open boxes; completion is judged by the feedback label
        // starting with "Saved".
        m_xLab.Post(() => Ui.Field<ToolStripMenuItem>(oe, "saveToolStripMenuItem").PerformClick());
        Ui.Until(() => m_xLab.Run(() => Ui.Field<Label>(oe, "lbl_UserFeedback").Text).StartsWith("Saved"));
        // Each call uses its own MRN, so this finds the one sample of that patient; the cast needs
        // s_accno to come back as a string.
        return (string)m_xLab.Scalar($"SELECT s_accno FROM samples JOIN visit ON v_id = s_visit WHERE v_ptmrn = '{mrn_}'");
    }

    [Fact]
    public void CalculatedResultOfAnOrderedTestIsComputedAndSaved()
    {
        // Patients > Order Entry: the ratio test (glucose, sodium and their calculated ratio).
        string accno = OrderByScreen("CALC1", "GNR");

        // Worklists > Manual Worklist: glucose and sodium entered, the ratio computed, the cup validated and saved.
        var results = OpenCup(accno, out cTestBased screen);
        // The ratio is computed as soon as both inputs are in: 250 / 125 = 2, shown with two
        // decimals as "2.00".
        m_xLab.Run(() => Ui.Type(results, Ui.Find(results, "Code", "GLU"), "Result", "250"));
        m_xLab.Run(() => Ui.Type(results, Ui.Find(results, "Code", "NA"), "Result", "125"));
        Assert.Equal("2.00", m_xLab.Run(() => Convert.ToString(results[Ui.Find(results, "Code", "GNR"), "Result"])));
        m_xLab.Run(() => Ui.Field<Button>(screen, "btn_ValidateAll").PerformClick());
        m_xLab.Run(() => Ui.Field<Button>(screen, "btn_SaveCupResults").PerformClick());
        // r_rsid 4 is the ratio's result; MySQL returns COUNT(*) as a 64-bit integer, hence 1L.
        Assert.Equal(1L, m_xLab.Scalar($"SELECT COUNT(*) FROM results JOIN samples ON s_id = r_sid WHERE s_accno = '{accno}' AND r_rsid = 4 AND r_raw = '2.00'"));
    }

    [Fact]
    public void HighAndCriticalResultsTakeTheSeededFlags()
    {
        // Two samples of fasting glucose (70 to 99, critical 40 and 450) from Order Entry; the
        // flags and the comparisons are the seed's.
        string[] accno = { OrderByScreen("FLAG1", "FGLU"), OrderByScreen("FLAG2", "FGLU") };
        // The first sample, 130, is above the fasting range and below the critical limit, so it
        // gets H and saves without a warning.
        var results = OpenCup(accno[0], out cTestBased screen);
        m_xLab.Run(() => Ui.Type(results, Ui.Find(results, "Code", "FGLU"), "Result", "130"));
        Assert.Equal("H", Flag(results, "FGLU"));
        // UserClick.Aim gives back an action, which the trailing () runs at once on the UI thread.
        m_xLab.Run(() => UserClick.Aim(Ui.Field<Button>(screen, "btn_ValidateAll"))());
        m_xLab.Run(() => UserClick.Aim(Ui.Field<Button>(screen, "btn_SaveCupResults"))());

        // Opening the next cup reuses the same screen variable and refreshes the results grid
        // reference.
        results = OpenCup(accno[1], out screen);
        m_xLab.Run(() => Ui.Type(results, Ui.Find(results, "Code", "FGLU"), "Result", "500"));
        Assert.Equal("CH", Flag(results, "FGLU"));
        m_xLab.Run(() => UserClick.Aim(Ui.Field<Button>(screen, "btn_ValidateAll"))());
        // Run only builds the action on the UI thread; Post then queues it, so the save and the
        // Warning box it raises do not block the test thread.
        m_xLab.Post(m_xLab.Run(() => UserClick.Aim(Ui.Field<Button>(screen, "btn_SaveCupResults"))));
        // Yes on the critical warning leads to the call dialog waited for next.
        Ui.Answer(m_xLab, "Warning", "Yes");
        dCallCriticals call = m_xLab.WaitFor<dCallCriticals>();
        // Cancel leaves the call dialog without saving a call.
        m_xLab.Run(() => UserClick.Aim(Ui.Field<Button>(call, "btn_Cancel"))());
        // The cup is saved once the dialog's loop has ended.
        string saved() => string.Join(" ", m_xLab.Rows("SELECT CONCAT(r_raw, '|', r_refflag, '|', r_status) FROM results JOIN samples ON s_id = r_sid"
            + $" WHERE s_accno IN ('{accno[0]}', '{accno[1]}') ORDER BY s_accno"));
        // Waits while the second row still reads its unsaved state (empty value and flag, status
        // C); Until throws TimeoutException after about 30 s.
        Ui.Until(() => saved() != "130|H|V ||C");
        Assert.Equal("130|H|V 500|CH|V", saved());
    }

    [Fact]
    public void CallCriticalResultIntoAudit()
    {
        // Sample 2's result is saved through the critical call path and then shows in the audit
        // screen.
        var results = OpenSample(2, out cTestBased screen);
        // 450 is at or above the critical glucose limit, so the flag is CH.
        m_xLab.Run(() => Ui.Type(results, Ui.Find(results, "Code", "GLU"), "Result", "450"));
        Assert.Equal("CH", Flag(results, "GLU"));
        m_xLab.Run(() => Ui.Field<Button>(screen, "btn_ValidateAll").PerformClick());
        // Posted because the save raises the Warning answered below.
        m_xLab.Post(() => Ui.Field<Button>(screen, "btn_SaveCupResults").PerformClick());
        Ui.Answer(m_xLab, "Warning", "Yes");
        dCallCriticals call = m_xLab.WaitFor<dCallCriticals>();
        m_xLab.Run(() =>
        {
            // Clicking the phone number of the first data row picks the number the call goes to.
            Ui.Click(Ui.Field<C1FlexGrid>(call, "fg_PhoneList"), 1, "phonenumber");
            Ui.Field<RadioButton>(call, "rb_Acked").Checked = true;
            Ui.Field<TextBox>(call, "tb_AckedPerson").Text = "Dr Who";
        });
        // Run is enough here: saving the call raises no further box in this path.
        m_xLab.Run(() => Ui.Field<Button>(call, "btn_SaveCalled").PerformClick());
        // Joins the call's audit row to its result rows for sample 9002; ack 1 comes from the
        // Acknowledged radio button.
        Assert.Equal("Dr Who|Glucose|450|CH|1", m_xLab.Scalar("SELECT CONCAT(calltoname, '|', r_name, '|', r_value, '|', r_flag, '|', ack) FROM criticalcallaudit JOIN criticalresults ON audit_idx = idx WHERE sid = 9002"));

        m_xLab.OpenMenu("Critical Calls");
        var calls = (cCriticalCalls)m_xLab.Screen;
        var audit = Ui.Field<C1FlexGrid>(calls, "fg_Audit");
        m_xLab.Run(() =>
        {
            // Selects facility 1 in the audit screen's facility box.
            Ui.Field<xWidgets.GenericComboBoxEx>(calls, "gcb_Facilities").Set(1, xLab.Enums.eBsAdditions.ComboBoxTextSelect);
            Ui.Field<RadioButton>(calls, "rb_CallAudit").Checked = true;
            // The range runs from today to tomorrow so that the call made today is inside it.
            Ui.Field<Control>(calls, "dttb_Starting").Text = DateTime.Today.ToString("MM/dd/yyyy");
            Ui.Field<Control>(calls, "dttb_Ending").Text = DateTime.Today.AddDays(1).ToString("MM/dd/yyyy");
            Ui.Field<Button>(calls, "btn_DisplayAudit").PerformClick();
        });
        // Finds the row of accession 8800002 and reads who was called.
        Assert.Equal("Dr Who", m_xLab.Run(() => audit[Ui.Find(audit, "Accession", "8800002"), "Called To"]));

        // A second acknowledged result of the call, and today as the ending date: the call made today is one row.
        m_xLab.Scalar("INSERT INTO criticalresults (audit_idx, r_name, r_value, r_flag, ack) SELECT idx, 'Potassium', '6.8', 'CH', 1 FROM criticalcallaudit WHERE sid = 9002");
        // Only the ending date changes, now equal to the starting date.
        m_xLab.Run(() =>
        {
            Ui.Field<Control>(calls, "dttb_Ending").Text = DateTime.Today.ToString("MM/dd/yyyy");
            Ui.Field<Button>(calls, "btn_DisplayAudit").PerformClick();
        });
        // Counts data rows (1 to Rows.Count - 1, skipping the header row 0) with the accession:
        // two result rows of one call must still make one row.
        Assert.Equal(1, m_xLab.Run(() => Enumerable.Range(1, audit.Rows.Count - 1).Count(r => Convert.ToString(audit[r, "Accession"]) == "8800002")));
    }

    [Fact]
    public void CriticalResultOfASampleWithoutOrderLocationIsSavedWithNoCall()
    {
        // Sample 8 names no ordering location, so no call list is set up for it.
        var results = OpenSample(8, out cTestBased screen, "UPDATE samples SET s_orderlocation = NULL WHERE s_id = 9008");
        // The same critical value as sample 2, but with no ordering location.
        m_xLab.Run(() => Ui.Type(results, Ui.Find(results, "Code", "GLU"), "Result", "450"));
        Assert.Equal("CH", Flag(results, "GLU"));
        m_xLab.Run(() => Ui.Field<Button>(screen, "btn_ValidateAll").PerformClick());
        // Posted in case the save raises a box; no box is answered, and the saved row is the only
        // check.
        m_xLab.Post(() => Ui.Field<Button>(screen, "btn_SaveCupResults").PerformClick());
        // Equals is called on the literal so a null or DBNull from Scalar, before the row is
        // saved, is simply not equal.
        Ui.Until(() => "450|CH|V".Equals(m_xLab.Scalar("SELECT CONCAT(r_raw, '|', r_refflag, '|', r_status) FROM results WHERE r_id = 9081")));
    }

    [Fact]
    public void PrintWorklistAndLabelsToFiles()
    {
        // Sample 3 is put on the worklist before printing.
        Ui.Order(m_xLab, 3);
        m_xLab.OpenMenu("Manual Worklist");
        var screen = (cTestBased)m_xLab.Screen;
        // Print, without Change Output: the sample list goes to this workstation's own printer (QC's print may have written it before).
        File.Delete(Ui.PrintFile);
        // The print file is deleted first, so an existing file cannot satisfy this check.
        m_xLab.Run(() => UserClick.Aim(Ui.Field<ToolStripMenuItem>(screen, "printToolStripMenuItem"))());
        // The content must be a PDF, which starts with %PDF.
        Assert.StartsWith("%PDF", File.ReadAllText(Ui.PrintFile));

        // Posted because the label dialog is modal.
        m_xLab.Post(() => Ui.Field<ToolStripMenuItem>(screen, "LabelPrint").PerformClick());
        dWorklistLabels labels = m_xLab.WaitFor<dWorklistLabels>();
        m_xLab.Run(() =>
        {
            Ui.Field<Button>(labels, "btn_SelectAll").PerformClick();
            Ui.Field<Button>(labels, "btn_PrintLabels").PerformClick();
        });
        // Split gives one piece more than the number of "WORKLIST LABEL" occurrences: three pieces
        // mean two labels.
        Assert.Equal(2, File.ReadAllText(Ui.LabelFile).Split(new[] { "WORKLIST LABEL" }, StringSplitOptions.None).Length - 1);
    }

    [Fact]
    public void UploadToTheReferenceLabSendsTheCollectionTimeOnA24HourClock()
    {
        // Instrument 1 sends to reference lab 9001 (xLab wire messages; its device and instrument 9003); sample 4, collected at 14:20, is verified.
        m_xLab.Scalar("INSERT IGNORE INTO devices (dev_id, dev_alias, dev_name, dev_guid, dev_type, dev_status, dev_location, dev_facility) VALUES (9003, 'REFLAB', 'Reference Lab', '{8d3f4152-ae60-4fb1-c293-4a5b6c7d8e9f}', 16, 1, 1, 1)");
        // Instrument 9003 runs on device 9003; reference lab 9001 sends out through them.
        m_xLab.Scalar("INSERT IGNORE INTO instruments (inst_id, inst_devid, inst_type, inst_referenceby) VALUES (9003, 9003, 1, 1)");
        m_xLab.Scalar("INSERT IGNORE INTO referencelabs (ref_idx, code, name, facility, ref_devid, ref_outboundinst, ref_type, ref_referenceby, ref_datatype, ref_indatatype, ref_outdatatype) VALUES (9001, 'REF', 'Reference Lab', 1, 9003, 9003, 0, 1, 6, 6, 6)");
        // Sample 4 is ordered before its collection time is set.
        Ui.Order(m_xLab, 4);
        // Sets the collection time and marks the cup verified so it can be uploaded.
        m_xLab.Scalar("UPDATE samples SET s_dtcollected = '2025-06-02 14:20:00' WHERE s_id = 9004; UPDATE cups SET cup_status = 'V' WHERE cup_idx = 9004");
        // The finally clears the reference lab even when an assert fails, since later tests share
        // instrument 1 and the caches.
        try
        {
            // Names reference lab 9001 on instrument 1 and reloads the caches that hold it.
            ReferenceLab(9001);
            m_xLab.OpenMenu("Manual Worklist");
            var screen = (cTestBased)m_xLab.Screen;
            // Upload > To Reference Lab.
            m_xLab.Run(() => UserClick.Aim(Ui.Field<ToolStripMenuItem>(screen, "Upload"))());
            // The upload writes the message into dsqueue addressed to device 9003's GUID, read
            // back below.
            m_xLab.Run(() => UserClick.Aim(Ui.Field<ToolStripMenuItem>(screen, "ToReferenceLab"))());
            // The queued order message (its HL7 text): OBR-7 of the sample is its collection time, 14:20.
            FenriliaDto sent = FenriliaModel.FromQuery("SELECT * FROM dsqueue WHERE fenrilia_destdevice = '{8d3f4152-ae60-4fb1-c293-4a5b6c7d8e9f}'", true);
            // The message bytes are read as UTF-8 text; after the accession, CHEM^Chemistry, an
            // empty field and one other field comes the collection time as date, hour, minute and
            // second, with the hour written 14 rather than 02.
            Assert.Matches(@"\|8800004\|CHEM\^Chemistry\|\|[^|]*\|20250602142000\.", System.Text.Encoding.UTF8.GetString(sent.fenrilia_data));
        }
        finally
        {
            // null writes NULL into inst_reflab and reloads the same caches.
            ReferenceLab(null);
        }
    }

    /// <summary>Names the reference lab of instrument 1 (null: none) and reads the instruments and workstations again.</summary>
    private void ReferenceLab(int? id_)
    {
        // Gives "inst_reflab = 9001" for 9001 and "inst_reflab = NULL" for null.
        m_xLab.Scalar($"UPDATE instruments SET inst_reflab = {(id_?.ToString() ?? "NULL")} WHERE inst_id = 1");
        // Devices, instruments, reference labs and workstations are reloaded so the screens see
        // the new link.
        DeviceModel.ReadPersistent();
        InstrumentModel.ReadPersistent();
        ReferenceLabModel.ReadPersistent();
        WorkstationModel.ReadPersistent();
    }

    [Fact]
    public void NonNumericValueOfNumericResultIsRefused()
    {
        // One argument: the numeric result GLU, shown in the dialog's Result column.
        var values = new System.Collections.Generic.List<xLab.Common.Varg> { new xLab.Common.Varg { vType = xLab.Common.VargType.Results, vName = "GLU", vResType = "N", vDispItem = "Result" } };
        // ShowDialog blocks until the dialog closes, so it is posted and the dialog found with
        // WaitFor.
        m_xLab.Post(() => new dCalcValData(values).ShowDialog());
        dCalcValData dialog = m_xLab.WaitFor<dCalcValData>();
        var args = Ui.Field<C1FlexGrid>(dialog, "fg_args");
        // The finally closes the dialog so its modal loop ends even if an assert fails.
        try
        {
            // Posted: non-numeric text raises a message box.
            m_xLab.Post(() => Ui.Type(args, 1, "dispvalue", "abc"));
            Ui.Answer(m_xLab, "", "OK");
            // The refused text leaves the argument's value cell empty (null).
            Assert.Null(m_xLab.Run(() => args[1, "value"]));
        }
        finally
        {
            m_xLab.Run(() => dialog.Close());
        }
    }

    [Fact]
    public void TypedDobIsTheValueOfItsArgument()
    {
        // A patient argument, the date of birth.
        var dob = new xLab.Common.Varg { vType = xLab.Common.VargType.Patient, vName = "DOB", vDispItem = "DOB(" };
        m_xLab.Post(() => new dCalcValData(new System.Collections.Generic.List<xLab.Common.Varg> { dob }).ShowDialog());
        dCalcValData dialog = m_xLab.WaitFor<dCalcValData>();
        var args = Ui.Field<C1FlexGrid>(dialog, "fg_args");
        // The text is built in the application's own date format, so the dialog parses it back to
        // the same date.
        string typed = m_xLab.Run(() => prineTia.Framework.DateTimeExtensions.ToDate(new DateTime(1966, 3, 24), QSCommonEnv.DateTimeFormat));
        try
        {
            // A valid date raises no box, so Run is enough.
            m_xLab.Run(() => Ui.Type(args, 1, "dispvalue", typed));
            // Posted because Done ends the dialog's ShowDialog or, with no value, opens a message.
            m_xLab.Post(() => Ui.Field<Button>(dialog, "btn_Done").PerformClick());
            // The dialog hides once Done has accepted the values.
            Ui.Until(() => !m_xLab.Run(() => dialog.Visible));
            Assert.False(dialog.cancel);
            // The argument object passed in receives the typed text as its value.
            Assert.Equal(typed, dob.vValue);
        }
        finally
        {
            // A Done that finds no value leaves its message up.
            m_xLab.Run(() => Application.OpenForms.Cast<Form>().Where(f => f.Visible && f != m_xLab.Main && f != dialog).ToList().ForEach(f => f.Close()));
            // Closing the dialog ends the ShowDialog posted above.
            m_xLab.Run(() => dialog.Close());
        }
    }

    [Fact]
    public void QcSdOfLikeRunsIsZero()
    {
        // Control Level 2 of glucose on instrument 1, run three times today with the same value.
        m_xLab.Scalar("INSERT IGNORE INTO qcmaterial (qcm_id, qcm_name, qcm_lotno, qcm_dtstart, qcm_dtend, facility) VALUES (9002, 'Level 2', 'L2', '2020-01-01', '2099-12-31', 1)");
        // Mean 100 and 2 SD 10 for glucose on instrument 1 and workstation 1.
        m_xLab.Scalar("INSERT IGNORE INTO qcdef (qcd_id, qcd_qcmid, qcd_rsid, qcd_instid, qcd_wid, qcd_mean, qcd_2sd, qcd_dp, effectiveDate) VALUES (9002, 9002, 1, 1, 1, '100', '10', 1, '2020-01-01')");
        // Three runs one, two and three hours ago, each 100.4.
        m_xLab.Scalar("INSERT IGNORE INTO qcresults (qcr_id, qcr_qcmid, qcr_rsid, qcr_instid, qcr_dtrun, qcr_result, qcr_sd, qcr_status, qcr_user) VALUES " +
            "(9011, 9002, 1, 1, NOW() - INTERVAL 3 HOUR, '100.4', '0.4', 'A', 1), (9012, 9002, 1, 1, NOW() - INTERVAL 2 HOUR, '100.4', '0.4', 'A', 1), (9013, 9002, 1, 1, NOW() - INTERVAL 1 HOUR, '100.4', '0.4', 'A', 1)");
        // Caches reloaded and data read on the UI thread; the window from the start of yesterday
        // to now covers all three runs.
        QcDataDto qc = m_xLab.Run(() => { QcDefModel.ReadPersistent(); return QcResultsModel.readQCData(9002, 1, 1, DateTime.Today.AddDays(-1), DateTime.Now); });
        // All three runs are counted.
        Assert.Equal(3, qc.n);
        // Three equal values have no spread: each differs from their mean by 0, so the SD is 0.
        Assert.Equal(0d, qc.sd);
    }

    [Fact]
    public void RecalculateQcMean()
    {
        // The first QC definition of control 9001 for result 1 on instrument 1.
        var def = xLab.Common.QcDefModel.FromControlResultInstrument(9001, 1, 1)[0];
        // Posted because the recalculation dialog is modal.
        m_xLab.Post(() => new dQcRecalculate(def).ShowDialog());
        dQcRecalculate reset = m_xLab.WaitFor<dQcRecalculate>();
        m_xLab.Run(() =>
        {
            // Reset starts two days back, with a reason and the second output choice.
            Ui.Field<xWidgets.DateTextBox>(reset, "dtb_Start").Datetime = DateTime.Today.AddDays(-2);
            Ui.Field<TextBox>(reset, "tb_Reason").Text = "New lot";
            Ui.Field<ComboBox>(Ui.Field<SelectQcOutput>(reset, "ctl_SelectOutput"), "cb_OutPut").SelectedIndex = 1;
        });
        // Start and print, then again with another mean: each printed reset stores its mean.
        foreach (string mean in new[] { "103", "104" })
        {
            m_xLab.Run(() =>
            {
                // Ui.Enter sets the text and raises OnValidating, so the box's own validation
                // takes the value.
                Ui.Enter(Ui.Field<xWidgets.decimalTextBox>(reset, "ntb_NewMean"), mean);
                Ui.Field<Button>(reset, "btn_StartReset").PerformClick();
            });
            // The viewer shown by Start Reset holds the report to print.
            var viewer = Ui.Field<GhostViewer.gViewer>(reset, "gViewer1");
            Assert.True(m_xLab.Run(() => viewer.Visible));
            // The print button is found by its Tag, "Print", among the viewer's tool strip
            // buttons.
            ToolStripButton print = m_xLab.Run(() => Ui.Field<ToolStrip>(viewer, "toolStrip1").Items.OfType<ToolStripButton>().First(b => Equals(b.Tag, "Print")));
            // Posted because printing opens the printer selection dialog.
            m_xLab.Post(() => print.PerformClick());
            var printer = m_xLab.WaitFor<xLab.dSelectPrinter>();
            m_xLab.Run(() =>
            {
                // The first printer in the list is taken.
                Ui.Field<ListBox>(printer, "lb_Printers").SelectedIndex = 0;
                Ui.Field<Button>(printer, "btn_OK").PerformClick();
            });
            // Waits until the newest definition of control 9001 holds the mean with two decimals,
            // so "103" reads "103.00".
            Ui.Until(() => (mean + ".00").Equals(m_xLab.Scalar("SELECT qcd_mean FROM qcdef WHERE qcd_qcmid = 9001 ORDER BY qcd_id DESC LIMIT 1")));
        }
        // Done may show only once the printed reset is stored, so the test waits for it.
        Ui.Until(() => m_xLab.Run(() => Ui.Field<Button>(reset, "btn_Done").Visible));
        m_xLab.Run(() => Ui.Field<Button>(reset, "btn_Done").PerformClick());
        // The second reset's mean is the one left in force.
        Assert.Equal("104.00", m_xLab.Scalar("SELECT qcd_mean FROM qcdef WHERE qcd_qcmid = 9001 ORDER BY qcd_id DESC LIMIT 1"));
        Assert.Equal("New lot", m_xLab.Scalar("SELECT comment FROM qcdcomments WHERE qcm_id = 9001"));
        Assert.Equal("1|-9", m_xLab.Scalar("SELECT GROUP_CONCAT(qcr_sd ORDER BY qcr_id SEPARATOR '|') FROM qcresults WHERE qcr_qcmid = 9001"));
    }

    [Fact]
    public void ReferenceLabDownloadAndLabelsListTheContainerOfTheSentSample()
    {
        // Reference lab workstation 9301 (SpecNet; its instrument and device 9301) under Worklists; sample 9, its cup on that workstation, is sent to it, and sample 1, whose cup is on workstation 1.
        Ui.Order(m_xLab, 9);
        // Adds a reference lab device, instrument and workstation, a menu item under parent 3
        // granted to group 1, moves sample 9's cup to that workstation, and queues samples 9009
        // and 9001 for the instrument.
        m_xLab.Scalar("INSERT IGNORE INTO devices (dev_id, dev_alias, dev_name, dev_guid, dev_type, dev_status, dev_location, dev_facility) VALUES (9301, 'REFLAB1', 'Reference Lab 1', '{9e4f5263-bf71-4a0c-93a4-5b6c7d8e9fa0}', 16, 1, 1, 1);"
            + " INSERT IGNORE INTO instruments (inst_id, inst_devid, inst_type, inst_referenceby) VALUES (9301, 9301, 3, 1);"
            + " INSERT IGNORE INTO workstations (w_id, w_code, w_name, w_instrument, w_facility, w_status, w_type, w_referenceby, w_labelprinter, w_labelscript, w_labelscount) VALUES (9301, 'REF1', 'Reference Lab 1', 9301, 1, 1, 17, 1, 9002, 9002, 1);"
            + " INSERT IGNORE INTO mainmenu (m_id, m_Text, m_Item, m_Type, m_Parent, m_FormID) VALUES (9301, 'Reference Lab 1', 'cRefLabWorkstation', 'C', 3, 9301);"
            + " INSERT IGNORE INTO xgrptomenu (x_id, x_grp, x_menu) VALUES (9301, 1, 9301);"
            + " UPDATE cups SET cup_wid = 9301, cup_instrument = 9301 WHERE cup_idx = 9009;"
            + " INSERT IGNORE INTO refsamples (idx, instid, sid, status) VALUES (9301, 9301, 9009, ''), (9302, 9301, 9001, '')");
        // Device, instrument and workstation caches are reloaded to include 9301.
        DeviceModel.ReadPersistent();
        InstrumentModel.ReadPersistent();
        WorkstationModel.ReadPersistent();
        // The new menu row appears only in a menu built at login, so the test logs out and back
        // in.
        m_xLab.OpenMenu("Log Out");
        Assert.True(m_xLab.LogIn("admin", "admin"));
        // Opens the new workstation's screen from the rebuilt menu.
        m_xLab.OpenMenu("Reference Lab 1");
        var screen = (cRefLabWorkstation)m_xLab.Screen;
        // Download and Print Labels, as their strip items do.
        foreach (string handler in new[] { "download_Click", "LabelPrint_Click" })
            m_xLab.Post(() => typeof(cRefLabWorkstation).GetMethod(handler, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(screen, new object[] { null, EventArgs.Empty }));
        // Both handlers were posted, so both dialogs are open before they are found.
        Form download = m_xLab.WaitFor<dReDownload>(), labels = m_xLab.WaitFor<dWorklistLabels>();
        // Waits until each grid has its header and one data row: only sample 9, whose cup is on
        // workstation 9301, is listed.
        Ui.Until(() => m_xLab.Run(() => Ui.Field<C1FlexGrid>(download, "fg_ReDownload").Rows.Count == 2 && Ui.Field<C1FlexGrid>(labels, "fg_ReDownload").Rows.Count == 2));
        Assert.Equal("9009 C8800009", m_xLab.Run(() => Ui.Field<C1FlexGrid>(download, "fg_ReDownload")[1, "cup_idx"] + " " + Ui.Field<C1FlexGrid>(labels, "fg_ReDownload")[1, "ContainerId"]));
        // Closing both dialogs ends their modal loops for the tests that follow.
        m_xLab.Run(() => { labels.Close(); download.Close(); });
    }

    // Issue 96: a cleared result, Cancel of the limit cutoff dialog, a second QC reset.

    [Fact]
    public void ClearedResultIsSavedAsCleared()
    {
        // Sample 7's glucose is set and then cleared.
        var results = OpenSample(7, out cTestBased screen);
        // The row is found once and reused for both edits.
        int glu = m_xLab.Run(() => Ui.Find(results, "Code", "GLU"));
        m_xLab.Run(() => Ui.Type(results, glu, "Result", "250"));
        // A single space clears the cell.
        m_xLab.Run(() => Ui.Type(results, glu, "Result", " "));
        // Saved without Validate All.
        m_xLab.Run(() => Ui.Field<Button>(screen, "btn_SaveCupResults").PerformClick());
        // The cleared result saves with an empty value and status C in both the result and the cup
        // result.
        Assert.Equal("|C|C", m_xLab.Scalar("SELECT CONCAT(r_raw, '|', r_status, '|', cr_rstatus) FROM results JOIN cresults ON cr_rid = r_id WHERE r_id = 9071"));
        // The unverified cup is taken off the worklist again (status O), as PrintWorklistAndLabelsToFiles counts the worklist's cups.
        m_xLab.Scalar("UPDATE cups SET cup_status = 'O' WHERE cup_idx = 9007");
    }

    [Fact]
    public void LimitCutoffCancelDiscardsAndFinishKeepsTheEdit()
    {
        // A drug result (type 11) with a stored cut-off for serum of 50 on instrument 1 and 60 by default.
        m_xLab.Scalar("INSERT IGNORE INTO resultstatic (rs_id, rs_code, rs_name, rs_type, rs_dp) VALUES (9581, 'THC', 'Cannabinoids', 11, 0);"
            + " INSERT IGNORE INTO limitcutoffvalues (idx, rsid, devid, sampletype, cutoff) VALUES (9581, 9581, 1, 1, 50), (9582, 9581, -3, 1, 60)");
        // Caches read on the UI thread; thc holds the cut-off objects the dialog edits.
        ResultsDto thc = m_xLab.Run(() => { LimitsAndCutoffModel.ReadPersistent(); ResultsModel.ReadPersistent(); return ResultsModel.FromId(9581); });
        // The same edits are made twice, once ended by Cancel and once by Finish.
        foreach (string button in new[] { "btn_Cancel", "btn_Finish" })
        {
            // Posted because the cut-off dialog is modal.
            m_xLab.Post(() => new dLimitCutoff(thc, true).ShowDialog());
            dLimitCutoff dialog = m_xLab.WaitFor<dLimitCutoff>();
            m_xLab.Run(() =>
            {
                var devices = Ui.Field<C1FlexGrid>(dialog, "fg_Devices");
                var limits = Ui.Field<C1FlexGrid>(dialog, "fg_LimitCutoff");
                // Clicks each device row and types its serum cut-off: 20 on the instrument, 30 by
                // default.
                foreach (var (device, cutoff) in new[] { ("Manual Instrument1", "20"), ("Default", "30") })
                {
                    Ui.Click(devices, Ui.Find(devices, "name", device), "name");
                    Ui.Type(limits, Ui.Find(limits, "sampletype", "Serum"), "cutoff", cutoff);
                }
                // Run returns after the button has closed the dialog.
                Ui.Field<Button>(dialog, button).PerformClick();
            });
            // Cancel keeps the stored 50 and 60; Finish writes 20 and 30 into the same objects.
            Assert.Equal(button == "btn_Cancel" ? 50m : 20m, thc.LimitCutoffValues.Single(l => l.Idx == 9581).Cutoff);
            Assert.Equal(button == "btn_Cancel" ? 60m : 30m, thc.LimitCutoffValues.Single(l => l.Idx == 9582).Cutoff);
        }
    }

    // Issue 98 (find 90): QC results edited before and after a sort of their grid.

    [Fact]
    public void QcResultsEditedAroundASortAreEachStored()
    {
        // A cup of control Level 3 on workstation 1: a sodium point, then a glucose point, neither run yet.
        m_xLab.Scalar("INSERT IGNORE INTO qcmaterial (qcm_id, qcm_name, qcm_lotno, qcm_dtstart, qcm_dtend, facility) VALUES (9701, 'Level 3', 'L3', '2020-01-01', '2099-12-31', 1);"
            + " INSERT IGNORE INTO qcdef (qcd_id, qcd_qcmid, qcd_rsid, qcd_instid, qcd_wid, qcd_mean, qcd_2sd, qcd_dp, effectiveDate) VALUES (9701, 9701, 2, 1, 1, '140', '4', 0, '2020-01-01'), (9702, 9701, 1, 1, 1, '100', '10', 0, '2020-01-01');"
            + " INSERT IGNORE INTO qccup (qcc_id, qcc_qcmid, qcc_status, qcc_wid, qcc_instid, qcc_dtcreated, qcc_referenceby) VALUES (9701, 9701, 'O', 1, 1, NOW(), 1);"
            + " INSERT IGNORE INTO qccresults (qccr_id, qccr_qccid, qccr_rsid, qccr_status) VALUES (9701, 9701, 2, 'O'), (9702, 9701, 1, 'O')");
        // QC material and definition caches reloaded on the UI thread to include control 9701.
        m_xLab.Run(() => { QcMaterialModel.ReadPersistent(); QcDefModel.ReadPersistent(); });
        m_xLab.OpenMenu("Manual Worklist");
        var screen = (cTestBased)m_xLab.Screen;
        // Switches to the QC tab, where the QC cups and their results show.
        m_xLab.Run(() => Ui.Field<TabControl>(screen, "tab_Control").SelectedTab = Ui.Field<TabPage>(screen, "tab_QC"));
        var cups = Ui.Field<C1FlexGrid>(screen, "fg_QCCups");
        var results = Ui.Field<C1FlexGrid>(screen, "fg_QCResults");
        // Selecting the Level 3 cup shows its sodium and glucose points.
        m_xLab.Run(() => Ui.Click(cups, Ui.Find(cups, "Control", "Level 3"), "Control"));
        // Sodium is entered, the grid is sorted by code (glucose first), then glucose is entered and the cup saved.
        m_xLab.Run(() => Ui.Type(results, Ui.Find(results, "Code", "NA"), "Result", "141"));
        // A click on the header row (0) of Code sorts the grid by code.
        m_xLab.Run(() => Ui.Click(results, 0, "Code"));
        // After the sort, glucose sits in the first data row.
        Assert.Equal(1, m_xLab.Run(() => Ui.Find(results, "Code", "GLU")));
        // Typed by position, so the edit lands on whatever row the sort put first.
        m_xLab.Run(() => Ui.Type(results, 1, "Result", "101"));
        m_xLab.Run(() => Ui.Field<Button>(screen, "btn_SaveCupResults").PerformClick());
        // Ordered by id, sodium (9701) holds 141 and glucose (9702) holds 101, each with status E:
        // every value went to its own row despite the sort.
        Assert.Equal("141|E 101|E", string.Join(" ", m_xLab.Rows("SELECT CONCAT(qccr_result, '|', qccr_status) FROM qccresults WHERE qccr_qccid = 9701 ORDER BY qccr_id")));
    }
}
