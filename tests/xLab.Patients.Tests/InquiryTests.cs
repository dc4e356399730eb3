using System;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using CommonControls;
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
            Ui.Field<ToolStripMenuItem>(inquiry, "clearToolStripMenuItem1").PerformClick();
            var find = Ui.Field<xFindPatient>(inquiry, "xFindPatient1");
            var grid = Ui.Field<C1FlexGrid>(find, "fg_Patients");
            Ui.Type(box_(find), text_);
            Ui.Click(grid, 1, 3);
            Ui.Click(grid, 1, 1);
        });
        return inquiry;
    }

    private static string Label(cNewPatientInquiry inquiry_) => Ui.Field<Label>(inquiry_, "lbl_Type").Text;

    [Fact]
    public void FindsAPatientByNameAndByMrnAndPrintsTheReport()
    {
        PatientsData.Sample(s, "IQ100", "Quill", "Amy", "IQA1");
        PatientsData.Workstation(s);
        cNewPatientInquiry inquiry = Find(f => Ui.Field<TextBox>(f, "tb_Name"), "Quill");
        Assert.Equal("FINAL REPORT", s.Run(() => Label(inquiry)));
        Assert.True(s.Run(() => Ui.Field<GroupBox>(inquiry, "gb_Viewer").Visible));
        Assert.Equal(PatientsData.PrinterFile(s), s.Run(() => Ui.Field<TextBox>(inquiry, "tb_currentPrinter").Text));
        s.Run(() => Ui.Field<ToolStripMenuItem>(inquiry, "PrintF2ToolStripMenuItem").PerformClick());

        Find(f => Ui.Field<TextBox>(f, "tb_MRN"), "IQ100");
        Assert.Equal("FINAL REPORT", s.Run(() => Label(inquiry)));
        s.Run(() => Ui.Field<ToolStripMenuItem>(inquiry, "PrintF2ToolStripMenuItem").PerformClick());

        // Each print is a completed print job of the sample report on the local printer's queue;
        // the printer's file holds the report.
        Assert.StartsWith("%PDF", System.IO.File.ReadAllText(PatientsData.PrinterFile(s)));
        Assert.Equal(2L, Convert.ToInt64(s.Scalar($"SELECT COUNT(*) FROM dsqueue WHERE fenrilia_messagetype = 1 AND fenrilia_status = 6 AND fenrilia_destdevice = '{PatientsData.PrinterGuid}' AND LENGTH(fenrilia_data) > 0")));
    }

    [Fact]
    public void ReportsOnlyVerifiedResultsAndCallsAPartlyVerifiedSampleInterim()
    {
        PatientsData.Workstation(s);
        PatientsData.Sample(s, "IQ200", "Quartz", "Ben", "IQB1", "S", "O");
        cNewPatientInquiry inquiry = Find(f => Ui.Field<TextBox>(f, "tb_MRN"), "IQ200");
        Assert.Equal("Selected patient sample has no validated results available to report", s.Run(() => Label(inquiry)));
        Assert.False(s.Run(() => Ui.Field<GroupBox>(inquiry, "gb_Viewer").Visible));

        s.Scalar("UPDATE orders JOIN samples ON s_id = o_sid SET o_status = 'V' WHERE s_accno = 'IQB1'");
        Find(f => Ui.Field<TextBox>(f, "tb_MRN"), "IQ200");
        Assert.Equal("INTRIM REPORT (Not all results have been verified)", s.Run(() => Label(inquiry)));
        Assert.True(s.Run(() => Ui.Field<GroupBox>(inquiry, "gb_Viewer").Visible));
    }
}
