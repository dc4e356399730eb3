using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using xLab;
using xLab.Common;
using xWidgets;
using Xunit;

/// <summary>
/// The order entry's jobs from xLab's start: Patients > Order Entry, the label printer chosen,
/// then the screen's own controls, menu and dialogs.
/// </summary>
[Collection("xLab")]
public class OrderEntryTests : IDisposable
{
    private readonly XLabSession m_xLab;
    private Exception m_Fault;

    public OrderEntryTests(XLabSession xLab_)
    {
        m_xLab = xLab_;
        OeData.Load(m_xLab);
    }

    /// <summary>Leaves no box open and the screen cleared (a dirty screen asks before the menu opens another).</summary>
    public void Dispose()
    {
        m_xLab.Run(() =>
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal).ToList())
                f.Close();
        });
        if (m_xLab.Screen is cOrderEntry)
            Menu("clearToolStripMenuItem");
    }

    [Fact]
    public void NewPatientWithVisitSampleAndTwoTestsIsSaved()
    {
        string accno = NewPatient("OE1001", "OEGLU", "OENA");

        // The Sex box lists the seed's sexes; F, picked there, is stored, and so are the location and then its physician picked by their rows' text. The tests ticked are those the README's statements put on the worklist.
        // The list shows each row's columns in its table's order (ColumnNames is empty), the first two at "20;150": the code and its description.
        Assert.Equal("F Female,M Male,U Unknown", m_xLab.Run(() => string.Join(",", Find<MultiColumnComboBox>("mcb_Sex").Items.Cast<System.Data.DataRowView>().Select(r => string.Join(" ", r.Row.ItemArray.Take(2))))));
        Assert.Equal("Doe|Jane|1970-05-06|F|941|941", m_xLab.Scalar("SELECT CONCAT_WS('|', pt_lname, pt_fname, DATE(pt_dob), pt_sex, pt_primarylocation, pt_primaryphysician) FROM patient WHERE pt_mrn = 'OE1001'"));
        // The lists the system draws (the designer's ItemHeight 13) have room in a row for their text as Mono lays it out, whole lines only.
        Assert.Equal("", m_xLab.Run(() => string.Join(",", new[] { "lcb_Ploc", "pcb_Doc", "cbx_PrimaryRelationship", "cbx_SecondaryRelationship", "cbx_GuarRelationship", "cbexg_OrderedBy", "cbexg_CollectedBy", "cbexg_ReceivedBy" }
            .Select(Find<GenericComboBoxEx>).Where(cb => !RowsShowText(cb)).Select(cb => cb.Name))));
        Assert.Equal("V-OE1001|O", m_xLab.Scalar($"SELECT CONCAT_WS('|', s_visit, s_status) FROM samples JOIN visit ON v_id = s_visit AND v_ptmrn = 'OE1001' WHERE s_accno = '{accno}'"));
        Assert.Equal("OEGLU:O,OENA:O", Orders(accno));
        Assert.Equal("Saved Patient MRN: OE1001 Name: Jane Doe Lab No: " + accno, Text<Label>("lbl_UserFeedback"));
        Assert.Null(m_Fault);
    }

    [Fact]
    public void NewPatientKeepsTheSeedsEthnicGroupVisitTypeRelationshipAndVolumeUnit()
    {
        // No location: the patient takes the screen's facility.
        OpenOrderEntry();
        m_xLab.Run(() => { Find<TextBox>("tb_MRN").Text = "OE1010"; Pick(Find<GenericComboBoxEx>("cbx_EthnicGroup"), "Not Hispanic"); });
        Post(() => Find<Button>("btn_AddSample").PerformClick());
        m_xLab.Run(() =>
        {
            Find<TextBox>("tb_LabNo").Text = "<AUTO>";
            Find<TextBox>("tb_VisitId").Text = "V-OE1010";
            Pick(Find<GenericComboBoxEx>("gcb_VisitType"), "Outpatient");
            Pick(Find<GenericComboBoxEx>("cbx_GuarRelationship"), "SP");
            Find<TextBox>("tb_Volume").Text = "2";
            Pick(Find<MultiColumnComboBox>("mcb_VolumeUnits"), "mL");
        });
        ClickCell(Find<C1FlexGrid>("fg_LabRequest"), "OEGLU");
        Menu("saveToolStripMenuItem");

        // The billing type is its own list's (left at Select, -2), not the visit type's.
        Assert.Equal("1|N|O|-2|SP|mL|2.0000", m_xLab.Scalar("SELECT CONCAT_WS('|', pt_facility, e_code, vt_code, v_billtype, rel_code, s_volunit, s_vol) FROM patient JOIN ethnicgroup ON e_idx = pt_ethnicgroup"
            + " JOIN visit ON v_ptmrn = pt_mrn JOIN visittypestatic ON vt_id = v_type JOIN visitins ON vins_vid = v_id JOIN relationships ON rel_id = vins_grelationship JOIN samples ON s_visit = v_id WHERE pt_mrn = 'OE1010'"));
        Assert.Null(m_Fault);
    }

    [Fact]
    public void NewPatientsWithAutoMrnAndBlankVisitTakeTheCountersNumbers()
    {
        var saved = new System.Collections.Generic.List<string[]>();
        for (int i = 0; i < 2; i++)
        {
            NewPatient("<AUTO>", "OEGLU");
            // The MRN and visit counters' last numbers are the patient's and its visit's, which holds the sample.
            string[] row = ((string)m_xLab.Scalar("SELECT CONCAT_WS('|', pt_mrn, v_id, s_accno) FROM patient JOIN visit ON v_ptmrn = pt_mrn JOIN samples ON s_visit = v_id"
                + " JOIN autonum m ON m.an_id = 'MRN' AND m.an_num = pt_mrn JOIN autonum v ON v.an_id = 'VISIT' AND v.an_num = v_id")).Split('|');
            Assert.Equal($"Saved Patient MRN: {row[0]} Name: Jane Doe Lab No: {row[2]}", Text<Label>("lbl_UserFeedback"));
            saved.Add(row);
        }
        Assert.True(saved[0][0] != saved[1][0] && saved[0][1] != saved[1][1]);
        // The first patient keeps its visit and sample.
        Assert.Equal(string.Join("|", saved[0]), m_xLab.Scalar($"SELECT CONCAT_WS('|', v_ptmrn, v_id, s_accno) FROM visit JOIN samples ON s_visit = v_id WHERE s_accno = '{saved[0][2]}'"));
        Assert.Null(m_Fault);
    }

    [Fact]
    public void FoundAgainASampleTakesATestAndCancelsOneWithItsReason()
    {
        string accno = NewPatient("OE1003", "OEGLU", "OENA");
        FindAgain(accno);
        Assert.Equal($"EDITING: MRN OE1003, Patient Jane Doe VISIT:V-OE1003, SAMPLE:{accno}", Text<Label>("lbl_UserFeedback"));

        ClickCell(Find<C1FlexGrid>("fg_LabRequest"), "OEK");
        ClickCell(Find<C1FlexGrid>("fg_LabRequest"), "OENA");
        var cancel = m_xLab.WaitFor<dCanceledOrder>();
        // A cancel needs a reason.
        m_xLab.Run(() => ((Button)cancel.Controls.Find("btn_Save", true)[0]).PerformClick());
        Assert.True(m_xLab.Run(() => cancel.Visible && cancel.Controls.Find("lbl_error", true)[0].Visible));
        m_xLab.Run(() =>
        {
            cancel.Controls.Find("rtb_Reason", true)[0].Text = "Ordered twice";
            ((Button)cancel.Controls.Find("btn_Save", true)[0]).PerformClick();
        });
        // The screen takes the reason once the dialog's loop has ended.
        Until(() => m_xLab.Scalar("SELECT COUNT(*) FROM ordercancelhistory").Equals(1L));
        Menu("saveToolStripMenuItem");

        Assert.Equal("OEGLU:O,OEK:O,OENA:D", Orders(accno));
        Assert.Equal("Ordered twice|1", m_xLab.Scalar($"SELECT CONCAT_WS('|', cancel_reason, cancel_by) FROM ordercancelhistory JOIN orders ON o_id = cancel_orderid JOIN samples ON s_id = o_sid WHERE s_accno = '{accno}'"));
        // The sample's one cup (the worklist's and the label's) holds the tests the orders hold.
        Assert.Equal("OEGLU:O,OEK:O", string.Join(",", m_xLab.Rows($"SELECT CONCAT(ts_code, ':', ct_status) FROM ctests JOIN cups ON cup_idx = ct_cup JOIN samples ON s_id = cup_sid JOIN teststatic ON ts_id = ct_tsid WHERE s_accno = '{accno}' ORDER BY ts_code")));
        // Each test's result is on the sample once; the cancelled test's leaves the cup.
        Assert.Equal("OEGLU:O,OEK:O,OENA:D", string.Join(",", m_xLab.Rows($"SELECT CONCAT(rs_code, ':', r_status) FROM results JOIN samples ON s_id = r_sid JOIN resultstatic ON rs_id = r_rsid WHERE s_accno = '{accno}' ORDER BY rs_code")));
        Assert.Equal("OEGLU:O,OEK:O", string.Join(",", m_xLab.Rows($"SELECT CONCAT(rs_code, ':', cr_rstatus) FROM cresults JOIN cups ON cup_idx = cr_cup JOIN samples ON s_id = cup_sid JOIN resultstatic ON rs_id = cr_rsid WHERE s_accno = '{accno}' ORDER BY rs_code")));
        FindAgain(accno);
        File.Delete(OeData.PrinterFile);
        Post(() => Find<Button>("btn_LabelPrint").PerformClick());
        m_xLab.Run(() => { });
        Assert.Contains("^FDRED[OEGLU][OEK]^FS", File.ReadAllText(OeData.PrinterFile));
        Assert.Null(m_Fault);
    }

    [Fact]
    public void FoundAgainASampleWhoseTestIsOnTwoWorklistsKeepsOneCupOnEach()
    {
        string accno = NewPatient("OE1011", "OECA");
        string Cups() => string.Join(",", m_xLab.Rows($"SELECT CONCAT(w_code, ':', COUNT(*)) FROM cups JOIN samples ON s_id = cup_sid JOIN workstations ON w_id = cup_wid WHERE s_accno = '{accno}' GROUP BY w_code ORDER BY w_code"));
        Assert.Equal("MAN1:1,MAN2:1", Cups());
        // Each save of the found sample applies the rules again.
        for (int i = 0; i < 2; i++)
        {
            FindAgain(accno);
            Menu("saveToolStripMenuItem");
            Assert.Equal("MAN1:1,MAN2:1", Cups());
        }
        Assert.Null(m_Fault);
    }

    [Fact]
    public void DeletedPanelWhoseTestIsOffTheWorklistsStaysDeletedWhenReselected()
    {
        // Two panels of the found sample, each holding OEGLU and a test no order-entry tab lists
        // (so taking one off deselects no test: the other still holds them).
        m_xLab.Scalar("INSERT INTO teststatic (ts_id, ts_code, ts_name, ts_type, ts_primarycontainer) VALUES (9415, 'OEPNX', 'Not ordered', 1, 101)");
        m_xLab.Scalar("INSERT INTO panels (pan_id, pan_code, pan_name, facility) VALUES (9415, 'OEPAN', 'Order panel', 1), (9416, 'OEPAN2', 'Order panel 2', 1)");
        m_xLab.Scalar("INSERT INTO xpantotest (x_panid, x_testid) VALUES (9415, 9411), (9415, 9415), (9416, 9411), (9416, 9415)");
        m_xLab.Run(() => PanelModel.ReadPersistent());
        string accno = NewPatient("OE1012", "OEGLU");
        m_xLab.Scalar($"INSERT INTO xpantosid (xpan_id, xpan_sid) SELECT pan_id, s_id FROM samples, panels WHERE s_accno = '{accno}' AND pan_id IN (9415, 9416)");
        FindAgain(accno);
        m_xLab.Run(() => Find<TabControl>("tabContol_OrderEntry").SelectedTab = Find<TabPage>("tab_Sample"));
        ClickCell(Find<C1FlexGrid>("fg_Panels"), "Order panel");
        ClickCell(Find<C1FlexGrid>("fg_Panels"), "Order panel");
        // "One or more Tests in Order panel are not assigned to a Worklist, you cannot select Order panel"
        Form warning = WaitForBox("Warning");
        m_xLab.Run(() => warning.Controls.OfType<Button>().Single(b => b.Text.Replace("&", "") == "OK").PerformClick());
        var sample = (SampleDto)typeof(cOrderEntry).GetField("m_Sample", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(m_xLab.Screen);
        Assert.Equal(xLab.Enums.eStatus.Deleted, m_xLab.Run(() => sample.panels.Single(p => p.xpan_id == 9415).Status));
        Assert.Null(m_Fault);
    }

    [Fact]
    public void LabelsOfAFoundSampleGoToTheLabelPrinter()
    {
        string accno = NewPatient("OE1004", "OEGLU", "OENA");
        FindAgain(accno);
        File.Delete(OeData.PrinterFile);

        Post(() => Find<Button>("btn_LabelPrint").PerformClick());
        m_xLab.Run(() => { });

        // One container (one cup) of the seeded Red top with the two tests; the type asks for one label.
        Assert.Equal($"^XA\n^FO10,5^A0,22,22^FDDoe,Jane^FS\n^FO10,27^A0,22,22^FD{accno.PadLeft(8, '0')}^FS\n^FO10,49^A0,22,22^FDRED[OEGLU][OENA]^FS\n^XZ\n",
            File.ReadAllText(OeData.PrinterFile).Replace("\r", ""));
        Assert.Null(m_Fault);
    }

    [Fact]
    public void EmptyRequiredFieldIsRefused()
    {
        // The facility's order entry asks for the patient's location (no error text of its own).
        m_xLab.Scalar("INSERT INTO defaults (def_group, def_field, def_type, def_errortext, def_order, def_required, def_visable, def_facility) VALUES ('PATIENT', 'pt_primarylocation', 'lcb', '', 1, 1, 1, 1)");
        m_xLab.Run(() => DefaultsModel.ReadPersistent());
        try
        {
            OpenOrderEntry();
            m_xLab.Run(() => { Find<TextBox>("tb_MRN").Text = "OE1005"; Find<TextBox>("tb_Lname").Text = "Doe"; });

            m_xLab.Run(() => Find<TabControl>("tabContol_OrderEntry").SelectedTab = Find<TabPage>("tab_Sample"));
            Assert.Equal("tabPage_Demographics|Please check for Errors|Location Required", m_xLab.Run(() => Find<TabControl>("tabContol_OrderEntry").SelectedTab.Name
                + "|" + Text<Label>("lbl_ErrorFeedback") + "|" + ((ErrorProvider)typeof(cOrderEntry).GetField("err", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(m_xLab.Screen)).GetError(Find<Control>("lcb_Ploc"))));
            Menu("saveToolStripMenuItem");
            Assert.Equal(0L, m_xLab.Scalar("SELECT COUNT(*) FROM patient WHERE pt_mrn = 'OE1005'"));
        }
        finally
        {
            m_xLab.Scalar("DELETE FROM defaults");
            m_xLab.Run(() => DefaultsModel.ReadPersistent());
        }
        Assert.Null(m_Fault);
    }

    [Fact]
    public void NewPatientWithAnMrnInUseIsRefusedUnlessEdited()
    {
        NewPatient("OE1006", "OEGLU");

        OpenOrderEntry();
        m_xLab.Run(() => { Find<TextBox>("tb_MRN").Text = "OE1006"; Find<LocationComboBoxEx>("lcb_Ploc").Set(OeData.LocationId); });
        Menu("saveToolStripMenuItem", false);
        // "Entered MRN exists for another patient.  Do you wish to edit this patient?"
        Form ask = WaitForBox("Warning");
        m_xLab.Run(() => ask.Controls.OfType<Button>().Single(b => b.Text.Replace("&", "") == "No").PerformClick());
        m_xLab.Run(() => { });

        Assert.Equal(1L, m_xLab.Scalar("SELECT COUNT(*) FROM patient WHERE pt_mrn = 'OE1006'"));
        Assert.Equal("OE1006", Text<TextBox>("tb_MRN"));
        Assert.Null(m_Fault);
    }

    [Fact]
    public void RejectedSampleKeepsItsReasonAndReportAndTheEditedOne()
    {
        string accno = NewPatient("OE1007", "OEGLU", "OENA");
        FindAgain(accno);
        Assert.Equal("Reject Sample", Reject("OK"));
        Reason("Hemolyzed");

        Assert.Equal("V", m_xLab.Scalar($"SELECT s_status FROM samples WHERE s_accno = '{accno}'"));
        Assert.Equal("OEGLU:D,OENA:D,SampReject:V", Orders(accno));
        Assert.Equal("OEGLU:D:,OENA:D:,_reject:V:Hemolyzed", string.Join(",", m_xLab.Rows($"SELECT CONCAT_WS(':', rs_code, r_status, IFNULL(r_comment, '')) FROM results JOIN samples ON s_id = r_sid JOIN resultstatic ON rs_id = r_rsid WHERE s_accno = '{accno}' ORDER BY rs_code")));
        Assert.Equal(0L, m_xLab.Scalar($"SELECT COUNT(*) FROM cups JOIN samples ON s_id = cup_sid WHERE s_accno = '{accno}'"));
        Assert.Contains("Hemolyzed", Attachment(accno));

        FindAgain(accno);
        Assert.Equal("Edit Reject Message", Reject(null));
        Reason("Clotted", "Hemolyzed");
        Assert.Contains("Clotted", Attachment(accno));
        FindAgain(accno);
        Reject(null);
        Reason(null, "Clotted");
        Assert.Null(m_Fault);
    }

    [Fact]
    public void IcdRemovedFromAFoundSampleStaysRemoved()
    {
        // The ICD list is in the server's commonxlab database (the code names it): codes of this run's own.
        string run = Guid.NewGuid().ToString("N").Substring(0, 6), a = "E" + run, b = "I" + run, c = "Z" + run;
        m_xLab.Scalar($"INSERT INTO commonxlab.icd (icd_code, icd_desc) VALUES ('{a}', 'Diabetes'), ('{b}', 'Hypertension'), ('{c}', 'Examination')");
        try
        {
            m_xLab.Run(() => BuildPersistent.GetModelFunc(prineTia.Framework.kvPersistent.ICD)());
            string accno = NewPatient("OE1008", "OEGLU");
            FindAgain(accno);
            Icds(a, b);
            Menu("saveToolStripMenuItem");
            FindAgain(accno);
            Icds(b, c);
            Assert.Equal($"{a},{c}", SampleIcds());
            Menu("saveToolStripMenuItem");

            Assert.Equal($"{a},{c}", string.Join(",", m_xLab.Rows($"SELECT x_icd FROM xsamptoicd JOIN samples ON s_id = x_sid WHERE s_accno = '{accno}' ORDER BY x_icd")));
            FindAgain(accno);
            Assert.Equal($"{a},{c}", SampleIcds());
        }
        finally
        {
            m_xLab.Scalar($"DELETE FROM commonxlab.icd WHERE icd_code IN ('{a}', '{b}', '{c}')");
        }
        Assert.Null(m_Fault);
    }

    [Fact]
    public void FoundSampleMedicationIsRemovedAndAnotherReinstated()
    {
        // Pain management on: the sample tab shows the Medications box.
        m_xLab.Scalar("UPDATE sysparms SET sys_bool = 1 WHERE sys_key = 'UsePM' AND facility = 1");
        m_xLab.Run(() => SysParamsModel.ReadPersistent());
        try
        {
            string accno = NewPatient("OE1009", "OEGLU");
            m_xLab.Scalar("INSERT INTO medication (pmed_idx, pmed_name) VALUES (9411, 'Oxycodone'), (9412, 'Ibuprofen')");
            m_xLab.Scalar($"INSERT INTO sampledrug (sd_mid, sd_hrs, sd_sid) SELECT pmed_idx, 12, s_id FROM medication, samples WHERE pmed_idx IN (9411, 9412) AND s_accno = '{accno}'");
            FindAgain(accno);
            var meds = Find<C1FlexGrid>("fg_Meds");
            // The ICD box lies over it until Medications is clicked.
            m_xLab.Run(() => UserClick.Aim(Find<Control>("link_Medications"))());
            foreach (var (med, button) in new[] { ("Oxycodone", "btn_RemoveMedication"), ("Ibuprofen", "btn_RemoveMedication"), ("Ibuprofen", "btn_ResinstateMedication") })
            {
                ClickCell(meds, med);
                m_xLab.Run(() => UserClick.Aim(Find<Button>(button))());
            }
            Menu("saveToolStripMenuItem");

            Assert.Equal("Ibuprofen", string.Join(",", m_xLab.Rows($"SELECT pmed_name FROM sampledrug JOIN medication ON pmed_idx = sd_mid JOIN samples ON s_id = sd_sid WHERE s_accno = '{accno}'")));
        }
        finally
        {
            m_xLab.Scalar("UPDATE sysparms SET sys_bool = 0 WHERE sys_key = 'UsePM' AND facility = 1");
            m_xLab.Run(() => SysParamsModel.ReadPersistent());
        }
        Assert.Null(m_Fault);
    }

    [Fact]
    public void PatientsWithNullZipSsnAndPhonesLoadAndTheFilledOnesAreReadable()
    {
        // As the imports and the portal write them: one patient without zip, SSN and phones, one
        // with them and a sample whose visit has no visitins row.
        m_xLab.Scalar("INSERT INTO patient (pt_mrn, pt_lname, pt_fname, pt_dob, pt_sex, pt_facility, pt_primarylocation) VALUES ('OE5001', 'Null', 'Nora', '1980-02-03', 'F', 1, 941)");
        m_xLab.Scalar("INSERT INTO patient (pt_mrn, pt_lname, pt_fname, pt_dob, pt_sex, pt_facility, pt_primarylocation, pt_zip, pt_ssn, pt_hphone, pt_wphone, pt_cell) VALUES ('OE5002', 'Full', 'Fred', '1975-07-08', 'M', 1, 941, '62701', '123456789', '2175550101', '2175550102', '2175550103')");
        m_xLab.Scalar("INSERT INTO visit (v_id, v_ptmrn) VALUES ('V-OE5002', 'OE5002')");
        m_xLab.Scalar("INSERT INTO samples (s_accno, s_visit, s_status) VALUES ('OE5002S', 'V-OE5002', 'O')");
        m_xLab.Scalar("INSERT INTO orders (o_sid, o_testid, o_status, o_vid) SELECT s_id, 9411, 'O', s_visit FROM samples WHERE s_accno = 'OE5002S'");
        OpenOrderEntry();

        FindAgain("OE5002S");
        Assert.Equal("EDITING: MRN OE5002, Patient Fred Full VISIT:V-OE5002, SAMPLE:OE5002S", Text<Label>("lbl_UserFeedback"));
        Assert.Equal("OE5002S|OEGLU", m_xLab.Run(() => Find<TextBox>("tb_LabNo").Text + "|" + Find<C1FlexGrid>("fg_TestICD")[1, "Test"]));
        Assert.Equal("62701-,123-45-6789,(217) 555-0101,(217) 555-0102,(217) 555-0103", m_xLab.Run(() => string.Join(",", new[] { "mtb_zip", "mtb_ssn", "mtb_hphone", "mtb_wphone", "mtb_cell" }.Select(Find<MaskedTextBox>)
            .Select(b => b.Text + (b.ForeColor.ToArgb() == b.BackColor.ToArgb() ? " unseen" : "")))));
        Menu("clearToolStripMenuItem");

        FindAgain("OE5001", "tb_MRN", 2);
        // A patient without visits gets a new one; the sample is added when asked: Yes, clicked
        // until the box closes (a whole run once left it open after one click).
        Form ask = WaitForBox("Warning");
        Until(() => m_xLab.Run(() => { if (ask.Visible) ask.Controls.OfType<Button>().Single(b => b.Text.Replace("&", "") == "Yes").PerformClick(); return !ask.Visible; }));
        // Under load the closed box's loop runs queued calls before the sample is added: wait for it.
        Until(() => Text<Label>("lbl_sampaction") == "New Sample");
        Post(() => Find<TabControl>("tabContol_OrderEntry").SelectedTab = Find<TabPage>("tab_Sample"));
        m_xLab.Run(() =>
        {
            Find<TextBox>("tb_LabNo").Text = "<AUTO>";
            Find<TextBox>("tb_VisitId").Text = "V-OE5001";
            Find<DateTextBox>("dtb_Collected").Text = "03/15/2024";
            Find<TimeTextBox>("ttb_Collected").Text = "09:30";
            Find<GenericComboBoxEx>("cbexg_CollectedBy").Set(1);
            Find<CheckBox>("ckb_Collected").Checked = true;
        });
        ClickCell(Find<C1FlexGrid>("fg_LabRequest"), "OEGLU");
        Menu("saveToolStripMenuItem");
        // The cleared screen keeps Collected ticked for the next new sample; the other jobs enter theirs uncollected.
        m_xLab.Run(() => Find<CheckBox>("ckb_Collected").Checked = false);

        Assert.Equal("1|2024-03-15 09:30:00", m_xLab.Scalar("SELECT CONCAT_WS('|', s_collected, s_dtcollected) FROM samples JOIN visit ON v_id = s_visit WHERE v_ptmrn = 'OE5001'"));
        Assert.Null(m_Fault);
    }

    // ---- driving the screen ----

    private void OpenOrderEntry()
    {
        m_xLab.OpenMenu("Order Entry");
        Assert.IsType<cOrderEntry>(m_xLab.Screen);
        // Choosing the workstation's label printer builds the screen.
        m_xLab.Run(() => Find<GenericComboBoxEx>("gcb_CurrentLabelPrinter").Set(OeData.PrinterId));
    }

    /// <summary>Enters a new patient with a visit and a sample of these tests, saves it, and gives the sample's accession.</summary>
    private string NewPatient(string mrn_, params string[] tests_)
    {
        OpenOrderEntry();
        m_xLab.Run(() =>
        {
            Find<TextBox>("tb_MRN").Text = mrn_;
            Find<TextBox>("tb_Lname").Text = "Doe";
            Find<TextBox>("tb_Fname").Text = "Jane";
            Find<DateTextBox>("dtb_Dob").Text = "05/06/1970";
            Find<MultiColumnComboBox>("mcb_Sex").SelectedValue = "F";
            Pick(Find<LocationComboBoxEx>("lcb_Ploc"), "OECLIN");
            Pick(Find<PhysicianComboBoxEx>("pcb_Doc"), "OEDOC");
        });
        Post(() => Find<Button>("btn_AddSample").PerformClick());
        m_xLab.Run(() =>
        {
            Find<TextBox>("tb_LabNo").Text = "<AUTO>";
            // An <AUTO> patient's Visit ID is left blank.
            Find<TextBox>("tb_VisitId").Text = mrn_ == "<AUTO>" ? "" : "V-" + mrn_;
        });
        foreach (string test in tests_)
            ClickCell(Find<C1FlexGrid>("fg_LabRequest"), test);
        Menu("saveToolStripMenuItem");
        return (string)m_xLab.Scalar($"SELECT s_accno FROM samples JOIN visit ON v_id = s_visit WHERE v_ptmrn = '{mrn_}'");
    }

    /// <summary>Picks the row that shows this text, as a user picks by sight.</summary>
    private static void Pick(ComboBox cb_, string text_) => cb_.SelectedIndex = cb_.Items.Cast<object>().Select(cb_.GetItemText).ToList().IndexOf(text_);

    /// <summary>Whether a row of the list has room for a line of text as Mono draws a system-drawn row (StringFormatFlags.LineLimit: whole lines or nothing).</summary>
    private static bool RowsShowText(ComboBox cb_)
    {
        using (var g = cb_.CreateGraphics())
        using (var format = new System.Drawing.StringFormat(System.Drawing.StringFormatFlags.LineLimit))
        {
            g.MeasureString("Order Clinic", cb_.Font, new System.Drawing.SizeF(cb_.DropDownWidth, cb_.ItemHeight), format, out int chars, out int lines);
            return lines > 0;
        }
    }

    /// <summary>LookUp (F3): finds the sample by its accession (or the patient by another box, its column col_) and ticks it.</summary>
    private void FindAgain(string accno_, string box_ = "tb_Accession", int col_ = 3)
    {
        Menu("lookupF3ToolStripMenuItem", false);
        var lookup = m_xLab.WaitFor<dPatientSampleLookup>();
        Control tb = m_xLab.Run(() => lookup.Controls.Find(box_, true).Single());
        var fg = (C1FlexGrid)m_xLab.Run(() => lookup.Controls.Find("fg_Patients", true).Single());
        // Entering a search box starts the search over: type once the box has the focus, until the grid lists the sample.
        Until(() => m_xLab.Run(() => tb.Focus() && tb.Focused));
        Until(() => m_xLab.Run(() => { if (tb.Text != accno_) tb.Text = accno_; return fg.Rows.Count > 1 && Convert.ToString(fg[1, col_]) == accno_; }));
        ClickCell(fg, 1, 1);
        Until(() => Text<Label>("lbl_UserFeedback").StartsWith("EDITING"));
    }

    /// <summary>Clicks Reject Sample where it shows (its text before the click); "OK" answers the warning a first rejection gives.</summary>
    private string Reject(string warning_)
    {
        m_xLab.Run(() => Find<TabControl>("tabContol_OrderEntry").SelectedTab = Find<TabPage>("tab_Sample"));
        string text = Text<Button>("btn_RejectSample");
        Post(m_xLab.Run(() => UserClick.Aim(Find<Button>("btn_RejectSample"))));
        if (warning_ != null)
        {
            Form box = WaitForBox("WARNING");
            m_xLab.Run(() => box.Controls.OfType<Button>().Single(b => b.Text.Replace("&", "") == warning_).PerformClick());
        }
        return text;
    }

    /// <summary>In the reason's editor: checks the reason it shows, then enters a new one with OK, which saves and clears the screen (null: cancels).</summary>
    private void Reason(string reason_, string shown_ = "")
    {
        var editor = m_xLab.WaitFor<dTextEditor>();
        TextBox tb = m_xLab.Run(() => (TextBox)editor.Controls.Find("tb_Text", true).Single());
        Assert.Equal(shown_, m_xLab.Run(() => tb.Text));
        Post(() =>
        {
            if (reason_ != null) tb.Text = reason_;
            ((Button)editor.Controls.Find(reason_ != null ? "btn_OK" : "btn_Cancel", true).Single()).PerformClick();
        });
        if (reason_ != null)
            Until(() => Text<Label>("lbl_UserFeedback") == "");
    }

    /// <summary>The sample's attached rejection report (its PDF's bytes as text).</summary>
    private string Attachment(string accno_) => System.Text.Encoding.ASCII.GetString(File.ReadAllBytes(Path.Combine(m_xLab.Folder,
        ((string)m_xLab.Scalar($"SELECT file FROM samplepdf WHERE `key` = '{accno_}' AND file LIKE '%RejectedSample.pdf'")).TrimStart('/'))));

    /// <summary>Add/Remove ICD, clicked where it shows: ticks or unticks these codes, then OK.</summary>
    private void Icds(params string[] codes_)
    {
        m_xLab.Run(() => Find<TabControl>("tabContol_OrderEntry").SelectedTab = Find<TabPage>("tab_Sample"));
        string shown = SampleIcds();
        Post(m_xLab.Run(() => UserClick.Aim(Find<Button>("btn_AddRemoveIcd"))));
        var pick = m_xLab.WaitFor<SelectDeselectIcdCode>();
        m_xLab.Run(() =>
        {
            var clb = (CheckedListBox)pick.Controls.Find("clb_Icd", true).Single();
            foreach (string code in codes_)
            {
                int i = clb.Items.Cast<IcdDto>().ToList().FindIndex(d => d.icd_code == code);
                clb.SetItemChecked(i, !clb.GetItemChecked(i));
            }
        });
        Post(m_xLab.Run(() => UserClick.Aim(pick.Controls.Find("btn_OK", true).Single())));
        // The box shows the change once the dialog's loop has ended.
        Until(() => SampleIcds() != shown);
    }

    /// <summary>The codes the sample's ICD box shows.</summary>
    private string SampleIcds() => m_xLab.Run(() =>
    {
        var fg = Find<C1FlexGrid>("fg_SampleIcd");
        return string.Join(",", Enumerable.Range(1, fg.Rows.Count - 1).SelectMany(r => new[] { fg[r, 1], fg[r, 2] }).Select(Convert.ToString).Where(t => t != ""));
    });

    /// <summary>The message box of this title (waits up to 30 s).</summary>
    private Form WaitForBox(string title_)
    {
        Form box = null;
        Until(() => (box = m_xLab.Run(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Text == title_))) != null);
        return box;
    }

    private static void Until(Func<bool> done_)
    {
        for (int i = 0; !done_(); i++, System.Threading.Thread.Sleep(100))
            if (i == 300) throw new TimeoutException("xLab did not get there in 30 s");
    }

    private string Orders(string accno_) => string.Join(",", m_xLab.Rows($"SELECT CONCAT(ts_code, ':', o_status) FROM orders JOIN samples ON s_id = o_sid JOIN teststatic ON ts_id = o_testid WHERE s_accno = '{accno_}' ORDER BY ts_code"));

    private T Find<T>(string name_) where T : Control => m_xLab.Run(() => (T)m_xLab.Screen.Controls.Find(name_, true).Single());

    private string Text<T>(string name_) where T : Control => m_xLab.Run(() => Find<T>(name_).Text);

    /// <summary>Clicks a menu item of the screen's tool strip; waits unless it opens a dialog.</summary>
    private void Menu(string item_, bool wait_ = true)
    {
        var item = m_xLab.Run(() => Find<MenuStrip>("menuStrip1").Items.Find(item_, true).Single());
        Post(() => item.PerformClick());
        if (wait_) m_xLab.Run(() => { });
    }

    /// <summary>Queues a user action; an exception it throws fails the test (Post alone would hide it).</summary>
    private void Post(Action action_) => m_xLab.Post(() => { try { action_(); } catch (Exception e) { m_Fault = m_Fault ?? e; } });

    private void ClickCell(C1FlexGrid fg_, string text_)
    {
        var at = m_xLab.Run(() => Enumerable.Range(0, fg_.Rows.Count).SelectMany(r => Enumerable.Range(0, fg_.Cols.Count).Select(c => new[] { r, c }))
            .First(rc => Convert.ToString(fg_[rc[0], rc[1]]) == text_));
        ClickCell(fg_, at[0], at[1]);
    }

    /// <summary>Moves the mouse over the grid until it is on the cell, and clicks there.</summary>
    private void ClickCell(C1FlexGrid fg_, int row_, int col_)
    {
        Action<string, MouseEventArgs> mouse = (m, a) => typeof(Control).GetMethod(m, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(fg_, new object[] { a });
        var at = m_xLab.Run(() =>
        {
            for (int y = 1; y < fg_.Height; y += 3)
                for (int x = 1; x < fg_.Width; x += 5)
                {
                    mouse("OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, x, y, 0));
                    if (fg_.MouseRow == row_ && fg_.MouseCol == col_) return new[] { x, y };
                }
            throw new Exception($"No cell {row_},{col_}");
        });
        Post(() =>
        {
            mouse("OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, at[0], at[1], 0));
            mouse("OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, at[0], at[1], 0));
        });
        m_xLab.Run(() => { });
    }
}
