/*
 * Drives three Order Entry Utilities dialogs end to end and checks the database rows they leave.
 * Each test seeds data through SQL or the models, then opens its dialog with Open. Open reopens
 * Order Entry, sets the label printer and clicks the menu item. The test then drives controls
 * looked up by name with Find. Work on controls goes through m_xLab.Run. A click that raises a
 * modal form is handed to Post instead, so the test keeps running and then waits for the form with
 * WaitFor or WaitForCaption.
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
/// Order Entry > Utilities from xLab's start: the LabPak patients import, the purge of old samples
/// and the HL7 orders import, each dialog's buttons clicked where they show.
/// </summary>
[Collection("xLab")]
public class UtilitiesTests
{
    private readonly XLabSession m_xLab;

    public UtilitiesTests(XLabSession xLab_)
    {
        m_xLab = xLab_;
        // xUnit builds a new instance of the class for each test, so this load runs before every
        // test here, and Open reads OeData.PrinterId after it.
        OeData.Load(m_xLab);
    }

    [Fact]
    public void LabPakPatientsAreImportedFromAnExportFolderHoldingTheFile()
    {
        // One folder lacks Patients.exp, to get the refusal; the other holds the file the import
        // reads.
        string empty = Path.Combine(m_xLab.Folder, "NoExport"), export = Path.Combine(m_xLab.Folder, "LabPakExport");
        Directory.CreateDirectory(empty);
        Directory.CreateDirectory(export);
        File.WriteAllLines(Path.Combine(export, "Patients.exp"), new[] { "MSH|^~\\&|LABPAK|PATIENTS",
            "PID|1||LP1001||Smith^Anna^B||19800102|F|||12 Main St^^Springfield^IL^62701||2175550101",
            "PID|2||LP1002||Jones^Ben||19751231|M|||34 Oak Ave^Apt 2^Dover^DE^19901||3025550102",
            "PID|3||LP1003||Twice^Tom||19700101|M" });
        // LP1003 already exists under the last name Already. The final query expects it to stay
        // that way with no other field filled, so the import must leave an existing MRN untouched.
        m_xLab.Scalar("INSERT INTO patient (pt_mrn, pt_lname) VALUES ('LP1003', 'Already')");
        var dialog = Open<dImportPatients>("labPakDemographicsToolStripMenuItem");

        m_xLab.Run(() => Find(dialog, "tb_path").Text = empty);
        // UserClick.Aim returns an action, invoked elsewhere with (). Run only builds it and Post
        // fires it without waiting, because the refusal box is modal and would block a Run.
        m_xLab.Post(m_xLab.Run(() => UserClick.Aim(Find(dialog, "btn_Step1Next"))));
        // The refusal comes as a form with an empty caption; its text is read from that form's
        // msgbox_text field.
        Form refused = m_xLab.WaitForCaption("");
        Assert.Equal(empty + " has been found but the required file: Patients.exp is missing", m_xLab.Run(() => Ui.Field<string>(refused, "msgbox_text")));
        m_xLab.Run(() => refused.Close());

        m_xLab.Run(() => Find(dialog, "tb_path").Text = export);
        // Each step is clicked inside its own Run, so the steps happen in order; on success none
        // of them leaves a modal form open.
        foreach (string button in new[] { "btn_Step1Next", "btn_Step2Next", "btn_Finish" })
            m_xLab.Run(() => UserClick.Aim(Find(dialog, button))());
        m_xLab.Run(() => { });
        // Finish reports success: the caller shows no problem.
        Assert.False(m_xLab.Run(() => Application.OpenForms.Cast<Form>().Any(f => f.Visible && f.Modal)));
        // Rows are in MRN order. Each PID row fills last, first and middle name, then a yyyymmdd
        // birth date (19800102 becomes 1980-01-02), then sex, first address line, city, state, zip
        // and home phone. CONCAT_WS skips NULLs, so LP1003 shows only Already. Jones's empty
        // middle field means pt_mi holds an empty string, not NULL.
        Assert.Equal("LP1001|Smith|Anna|B|1980-01-02|F|12 Main St|Springfield|IL|62701|2175550101,LP1002|Jones|Ben||1975-12-31|M|34 Oak Ave|Dover|DE|19901|3025550102,LP1003|Already",
            m_xLab.Scalar("SELECT GROUP_CONCAT(CONCAT_WS('|', pt_mrn, pt_lname, pt_fname, pt_mi, DATE(pt_dob), pt_sex, pt_addr1, pt_city, pt_state, pt_zip, pt_hphone) ORDER BY pt_mrn) FROM patient WHERE pt_mrn LIKE 'LP%'"));
    }

    [Fact]
    public void PurgeRemovesTheSamplesCollectedBeforeTheDateWithTheirRowsAndKeepsThePatient()
    {
        // A sample collected in 1999 and one collected now, saved as the order entry saves them.
        m_xLab.Run(() =>
        {
            // One unsaved patient carries both visits and is saved by InsertOrUpdate in each pass
            // of the loop.
            var patient = new PatientDto { pt_mrn = "PG1", pt_lname = "Purge", pt_facility = 1 };
            // The year names both the visit and the accession, so the second sample's accession
            // follows the current year. 1999 falls before the purge date set below, and
            // DateTime.Now falls after it.
            foreach (DateTime collected in new[] { new DateTime(1999, 6, 1), DateTime.Now })
            {
                VisitDto visit = VisitModel.AddNewVisit(patient);
                visit.v_id = "V-PG" + collected.Year;
                SampleDto sample = SampleModel.AddNewSample(visit);
                sample.s_accno = "PG" + collected.Year;
                sample.s_visit = visit.v_id;
                sample.s_collected = true;
                sample.s_dtcollected = collected;
                SampleModel.AddOrderToSample(sample, 9411, 1);
                BusinessRules.ApplyBusinessRules(patient, visit, sample);
                // Both saves must succeed for each year; the sample's InsertOrUpdate returns a
                // count, which must be above zero.
                Assert.True(PatientModel.InsertOrUpdate(patient) && SampleModel.InsertOrUpdate(sample) > 0);
            }
        });
        // Each sample's id and its cup's.
        string[][] ids = new[] { "PG1999", "PG" + DateTime.Now.Year }.Select(a => ((string)m_xLab.Scalar($"SELECT CONCAT(s_id, ' ', cup_idx) FROM samples JOIN cups ON cup_sid = s_id WHERE s_accno = '{a}'")).Split(' ')).ToArray();
        var dialog = Open<dPurge>("purgeSamplesToolStripMenuItem");

        // Only the 1999 sample was collected before this date, so exactly one sample is purged.
        m_xLab.Run(() => ((DateTimePicker)Find(dialog, "dtp_Purge")).Value = new DateTime(2000, 1, 1));
        m_xLab.Run(() => UserClick.Aim(Find(dialog, "btn_purge"))());
        Assert.Equal("1 Samples Purged", m_xLab.Run(() => Find(dialog, "lbl_Purged").Text));
        // For one [s_id, cup_idx] pair, Rows counts the sample, its orders, containers, results
        // and cups by sample id, then its ctests and cresults by cup id, joined with commas. Each
        // sample was saved with one order, so a kept sample gives seven ones and a purged one
        // seven zeros.
        string Rows(string[] id_) => (string)m_xLab.Scalar($"SELECT CONCAT_WS(',', (SELECT COUNT(*) FROM samples WHERE s_id = {id_[0]}), (SELECT COUNT(*) FROM orders WHERE o_sid = {id_[0]}), "
            + $"(SELECT COUNT(*) FROM container WHERE cont_sid = {id_[0]}), (SELECT COUNT(*) FROM results WHERE r_sid = {id_[0]}), (SELECT COUNT(*) FROM cups WHERE cup_sid = {id_[0]}), "
            + $"(SELECT COUNT(*) FROM ctests WHERE ct_cup = {id_[1]}), (SELECT COUNT(*) FROM cresults WHERE cr_cup = {id_[1]}))");
        Assert.Equal("0,0,0,0,0,0,0", Rows(ids[0]));
        Assert.Equal("1,1,1,1,1,1,1", Rows(ids[1]));
        // The patient stays even though its 1999 sample is gone.
        Assert.Equal(1L, m_xLab.Scalar("SELECT COUNT(*) FROM patient WHERE pt_mrn = 'PG1'"));
        m_xLab.Run(() => UserClick.Aim(Find(dialog, "btn_Close"))());
    }

    [Fact]
    public void Hl7OrderFilesBecomePatientsSamplesAndOrdersAndAnUnknownTestIsReported()
    {
        string folder = Path.Combine(m_xLab.Folder, "Hl7Orders");
        Directory.CreateDirectory(folder);
        // As Manual Worklist > Upload > To Reference Lab writes them: segments end in CR.
        string Message(string pid_, string accno_, string collected_, params string[] tests_) => string.Join("\r", new[] { "MSH|^~\\&|xLab|1|REFLAB|2|20240105103000||ORM^O01|1|P|2.3", pid_, "ORC|NW|" + accno_ }
            .Concat(tests_.Select((t, i) => $"OBR|{i + 1}||{accno_}|{t}|0|20240105100000|{collected_}"))) + "\r";
        File.WriteAllText(Path.Combine(folder, "a.hl7"), Message("PID|1||HL1001||Hill^Hank^R||19600315|M", "HL70001", "20240105093000", "OEGLU^Glucose", "OENA^Sodium"));
        // b.hl7 has an empty collection time and one undefined code, to exercise the uncollected
        // sample and the skip.
        File.WriteAllText(Path.Combine(folder, "b.hl7"), Message("PID|1||HL1002||Vale^Vera||19880720|F", "HL70002", "", "OEK^Potassium", "NOPE^Unknown"));
        var dialog = Open<dImportHL7>("importHL7FilesToolStripMenuItem");

        m_xLab.Run(() => Find(dialog, "tb_path").Text = folder);
        m_xLab.Run(() => UserClick.Aim(Find(dialog, "btn_Import"))());
        // The undefined code is reported in the progress box, naming the file and the accession,
        // and only that test is dropped.
        Assert.Contains("b.hl7: test code NOPE of HL70002 is not defined, skipped", m_xLab.Run(() => Find(dialog, "rtb_progress").Text));
        Assert.Equal("HL1001 Hill Hank 1960-03-15 M,HL1002 Vale Vera 1988-07-20 F", m_xLab.Scalar("SELECT GROUP_CONCAT(pt_mrn, ' ', pt_lname, ' ', pt_fname, ' ', DATE(pt_dob), ' ', pt_sex ORDER BY pt_mrn) FROM patient WHERE pt_mrn LIKE 'HL%'"));
        // HL70001 is collected (1), at the OBR-7 time, with both tests. HL70002 is not collected
        // (0), keeps DateTime.MinValue's date and time, and holds only OEK because NOPE was
        // skipped.
        Assert.Equal("HL1001 HL70001 1 2024-01-05 09:30:00 OEGLU,HL1001 HL70001 1 2024-01-05 09:30:00 OENA,HL1002 HL70002 0 0001-01-01 00:00:00 OEK",
            m_xLab.Scalar("SELECT GROUP_CONCAT(v_ptmrn, ' ', s_accno, ' ', s_collected, ' ', s_dtcollected, ' ', ts_code ORDER BY s_accno, ts_code) FROM samples JOIN visit ON v_id = s_visit JOIN orders ON o_sid = s_id JOIN teststatic ON ts_id = o_testid WHERE v_ptmrn LIKE 'HL%'"));
        m_xLab.Run(() => UserClick.Aim(Find(dialog, "btn_Close"))());

        // Order Entry's LookUp (F3) finds a sample by its accession; ticking its row loads it (one
        // not collected, as the order entry tests' new samples are not).
        m_xLab.Post(m_xLab.Run(() => UserClick.Aim(((MenuStrip)Find(m_xLab.Screen, "menuStrip1")).Items["lookupF3ToolStripMenuItem"])));
        var lookup = m_xLab.WaitFor<dPatientSampleLookup>();
        Control accession = m_xLab.Run(() => Find(lookup, "tb_Accession"));
        var samples = (C1FlexGrid)m_xLab.Run(() => Find(lookup, "fg_Patients"));
        // Retries until the accession box actually holds focus, since the dialog may still be
        // loading.
        Ui.Until(() => m_xLab.Run(() => accession.Focus() && accession.Focused));
        // The text is set only when it differs, so retries don't retype it. The loop ends once the
        // grid has a row below its header row.
        Ui.Until(() => m_xLab.Run(() => { if (accession.Text != "HL70002") accession.Text = "HL70002"; return samples.Rows.Count > 1; }));
        // The click lands three pixels inside column 1 of the first data row, which is the tick
        // cell.
        m_xLab.Run(() => UserClick.Aim(samples, new System.Drawing.Point(samples.Cols[1].Left + 3, samples.Rows[1].Top + 3))());
        // Waits for the feedback label to name the loaded accession before the patient part is
        // checked.
        Ui.Until(() => m_xLab.Run(() => Find(m_xLab.Screen, "lbl_UserFeedback").Text).EndsWith("SAMPLE:HL70002"));
        Assert.StartsWith("EDITING: MRN HL1002, Patient Vera Vale", m_xLab.Run(() => Find(m_xLab.Screen, "lbl_UserFeedback").Text));
        // Clear empties the Order Entry screen after the check.
        m_xLab.Run(() => ((ToolStripMenuItem)((MenuStrip)Find(m_xLab.Screen, "menuStrip1")).Items["clearToolStripMenuItem"]).PerformClick());
    }

    /// <summary>
    /// Opens Order Entry (the label printer chosen builds the screen) and clicks Utilities > item_
    /// where they show; gives the dialog.
    /// </summary>
    private T Open<T>(string item_) where T : Form
    {
        m_xLab.OpenMenu("Order Entry");
        // Selects the label printer by OeData.PrinterId before Utilities is used.
        m_xLab.Run(() => ((xWidgets.GenericComboBoxEx)Find(m_xLab.Screen, "gcb_CurrentLabelPrinter")).Set(OeData.PrinterId));
        var utilities = m_xLab.Run(() => (ToolStripMenuItem)((MenuStrip)Find(m_xLab.Screen, "menuStrip1")).Items["importToolStripMenuItem"]);
        // The first click only opens the Utilities drop-down. The item click is posted because
        // each item opens a modal dialog.
        m_xLab.Run(() => UserClick.Aim(utilities)());
        m_xLab.Post(m_xLab.Run(() => UserClick.Aim(utilities.DropDownItems[item_])));
        return m_xLab.WaitFor<T>();
    }

    /// <summary>
    /// Single throws unless exactly one control at any depth under root_ has this name, so a
    /// missing or duplicated name fails at once.
    /// </summary>
    private static Control Find(Control root_, string name_) => root_.Controls.Find(name_, true).Single();
}
