/*
 * Tests the patient Inquiry screen: finding a patient by name or MRN, the report label shown for
 * the sample's result state, and printing to a chosen report printer. Data is seeded through
 * PatientsData and SQL, and the persistent caches are reloaded so the screen sees the new rows.
 * Find reopens and clears the screen before each search. Print reads back the text of the PDF the
 * numbered printer wrote, so the asserts match report rows as pipe-separated text.
 */
using System;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using CommonControls;
using CommonLib;
using prineTia.Framework;
using xLab;
using xLab.Common;
using Xunit;

[Collection("xLab")]
public class InquiryTests
{
    private readonly XLabSession s;

    public InquiryTests(XLabSession s_)
    {
        s = s_;
    }

    /// <summary>Clears the screen, finds the patient by name (or MRN), opens its sample in the grid and checks it: the screen renders the report.</summary>
    private cNewPatientInquiry Find(Func<xFindPatient, TextBox> box_, string text_)
    {
        s.OpenMenu("Inquiry");
        var inquiry = (cNewPatientInquiry)s.Screen;
        s.Run(() =>
        {
            // Clearing first drops the previous patient, so a second Find on the same screen
            // starts fresh.
            Ui.Field<ToolStripMenuItem>(inquiry, "clearToolStripMenuItem1").PerformClick();
            var find = Ui.Field<xFindPatient>(inquiry, "xFindPatient1");
            var grid = Ui.Field<C1FlexGrid>(find, "fg_Patients");
            Ui.Type(box_(find), text_);
            Ui.Click(grid, 1, 3);
            Ui.Click(grid, 1, 1);
        });
        return inquiry;
    }

    /// <summary>
    /// lbl_Type holds either the report kind or the reason there is nothing to report.
    /// </summary>
    private static string Label(cNewPatientInquiry inquiry_) => Ui.Field<Label>(inquiry_, "lbl_Type").Text;

    /// <summary>Output (F2), clicked where it shows; the text of the PDF that report printer n_ wrote.</summary>
    private string Print(cNewPatientInquiry inquiry_, int n_ = 1)
    {
        s.Run(() => UserClick.Aim(Ui.Field<ToolStripMenuItem>(inquiry_, "PrintF2ToolStripMenuItem"))());
        // n_ picks which report printer's output file is read; 2 is the printer added in Change
        // Output.
        return PatientsData.PrinterText(s, n_);
    }

    [Fact]
    public void FindsAPatientByNameAndByMrnAndPrintsTheReport()
    {
        int a = PatientsData.Sample(s, "IQ100", "Quill", "Amy", "IQA1");
        int b = PatientsData.Sample(s, "IQ101", "Quince", "Bob", "IQA2");
        // Two result codes are linked to test 9501 in order 1 and 2. Each sample gets a verified
        // value for both, with different numbers, so each print can be told apart.
        s.Scalar("INSERT INTO resultstatic (rs_id, rs_code, rs_name, rs_type) VALUES (9501, 'GLUR', 'Glucose', 1), (9502, 'INSR', 'Insulin', 1)");
        s.Scalar("INSERT INTO xtsrs (x_ts, x_rs, x_order) VALUES (9501, 9501, 1), (9501, 9502, 2)");
        s.Scalar($"INSERT INTO results (r_sid, r_rsid, r_status, r_raw, r_units, r_range, r_refflag) VALUES ({a}, 9501, 'V', '142', 'mg/dL', '70-99', 'H'), ({a}, 9502, 'V', '8.5', 'uIU/mL', '2-25', 'N'),"
            + $" ({b}, 9501, 'V', '61', 'mg/dL', '70-99', 'L'), ({b}, 9502, 'V', '30.2', 'uIU/mL', '2-25', 'H')");
        // The result definitions and the TEST cache are reloaded so the screen sees the new
        // resultstatic and xtsrs rows.
        ResultsModel.ReadPersistent();
        PatientsData.Reload(kvPersistent.TEST);
        PatientsData.Workstation(s);
        cNewPatientInquiry inquiry = Find(f => Ui.Field<TextBox>(f, "tb_Name"), "Quill");
        Assert.Equal("FINAL REPORT", s.Run(() => Label(inquiry)));
        Assert.True(s.Run(() => Ui.Field<GroupBox>(inquiry, "gb_Viewer").Visible));
        // The current printer box starts with the file name of report printer 1.
        Assert.Equal(PatientsData.PrinterFile(s), s.Run(() => Ui.Field<TextBox>(inquiry, "tb_currentPrinter").Text));
        string text = Print(inquiry);
        Assert.Contains("Glucose | 142 | mg/dL | 70-99 | H | V", text);
        Assert.Contains("Insulin | 8.5 | uIU/mL | 2-25 | N | V", text);
        // The other patient's insulin value must be absent, so each report holds only its own
        // sample.
        Assert.DoesNotContain("30.2", text);

        Find(f => Ui.Field<TextBox>(f, "tb_MRN"), "IQ101");
        Assert.Equal("FINAL REPORT", s.Run(() => Label(inquiry)));
        text = Print(inquiry);
        Assert.Contains("Glucose | 61 | mg/dL | 70-99 | L | V", text);
        Assert.Contains("Insulin | 30.2 | uIU/mL | 2-25 | H | V", text);
        Assert.DoesNotContain("142", text);

        // Each print is a completed print job of the sample report on the local printer's queue.
        Assert.Equal(2L, Convert.ToInt64(s.Scalar($"SELECT COUNT(*) FROM dsqueue WHERE fenrilia_messagetype = 1 AND fenrilia_status = 6 AND fenrilia_destdevice = '{PatientsData.PrinterGuid}' AND LENGTH(fenrilia_data) > 0")));
    }

    [Fact]
    public void PrintsToThePrinterChosenInChangeOutput()
    {
        PatientsData.Sample(s, "IQ300", "Quay", "Cy", "IQC1");
        PatientsData.Workstation(s);
        // Adds a second report printer named after printer file 2. INSERT IGNORE skips a repeat of
        // the fixed id instead of raising an error. The doubled braces in the interpolated string
        // produce literal braces around the GUID.
        s.Scalar($"INSERT IGNORE INTO devices (dev_id, dev_alias, dev_name, dev_guid, dev_type, dev_status, dev_location, dev_facility) VALUES (9503, 'RPT2', '{PatientsData.PrinterFile(s, 2)}', '{{0a1b2c3d-4e5f-4a6b-8c7d-9e0f1a2b3c4d}}', 7, 1, 1, 1)");
        s.Scalar("INSERT IGNORE INTO reportprinters (rpd_id, rpd_devid, rpd_online) VALUES (9503, 9503, 1)");
        // The DEVICES and REPORT_PRINTERS caches are reloaded so the print dialog lists the new
        // printer.
        PatientsData.Reload(kvPersistent.DEVICES, kvPersistent.REPORT_PRINTERS);
        cNewPatientInquiry inquiry = Find(f => Ui.Field<TextBox>(f, "tb_MRN"), "IQ300");

        // Change Output: printer B is clicked in the list and chosen with OK.
        s.Post(s.Run(() => UserClick.Aim(Ui.Field<Button>(inquiry, "btn_ChangeOutput"))));
        var devices = Ui.Field<C1FlexGrid>(s.WaitFor<dPrintDialog>(), "fg_device");
        int row = 0;
        // Polls until printer 2's row shows in the list; FindRow gives -1 while it is missing.
        PatientsData.Until(() => (row = s.Run(() => devices.FindRow(PatientsData.PrinterFile(s, 2), 1, devices.Cols.IndexOf("dName"), false))) > 0);
        s.Run(() => Ui.Click(devices, row, devices.Cols.IndexOf("dName")));
        s.Run(() => UserClick.Aim(Ui.Field<Button>(devices.FindForm(), "btn_OK"))());
        // Waits for OK to put printer 2's file name in the current printer box; only then does
        // Print read printer 2's output.
        PatientsData.Until(() => s.Run(() => Ui.Field<TextBox>(inquiry, "tb_currentPrinter").Text) == PatientsData.PrinterFile(s, 2));
        Assert.Contains("IQC1", Print(inquiry, 2));
    }

    [Fact]
    public void ReportsOnlyVerifiedResultsAndCallsAPartlyVerifiedSampleInterim()
    {
        PatientsData.Workstation(s);
        PatientsData.Sample(s, "IQ200", "Quartz", "Ben", "IQB1", "S", "O");
        cNewPatientInquiry inquiry = Find(f => Ui.Field<TextBox>(f, "tb_MRN"), "IQ200");
        Assert.Equal("Selected patient sample has no validated results available to report", s.Run(() => Label(inquiry)));
        Assert.False(s.Run(() => Ui.Field<GroupBox>(inquiry, "gb_Viewer").Visible));

        // Setting this sample's orders to status V turns the label from no results to the interim
        // text and shows the viewer.
        s.Scalar("UPDATE orders JOIN samples ON s_id = o_sid SET o_status = 'V' WHERE s_accno = 'IQB1'");
        // Find runs again so the screen reloads the sample after the database change.
        Find(f => Ui.Field<TextBox>(f, "tb_MRN"), "IQ200");
        Assert.Equal("INTRIM REPORT (Not all results have been verified)", s.Run(() => Label(inquiry)));
        Assert.True(s.Run(() => Ui.Field<GroupBox>(inquiry, "gb_Viewer").Visible));
    }
}
