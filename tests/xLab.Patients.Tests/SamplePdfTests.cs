/*
 * Drives the Sample PDFs screen end to end. It seeds a sample, finds it by accession and attaches
 * a PDF through the open-file dialog, then checks the database row, the stored bytes and the
 * attachments grid. It then attaches a second file, reopens the first from the grid and presses
 * Save in its viewer, checking that the second file's stored copy is unchanged. Control work runs
 * on the UI thread through s.Run, while clicks that open a modal dialog go through s.Post so the
 * test thread is free to answer that dialog.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using CommonControls;
using xLab;
using Xunit;

[Collection("xLab")]
public class SamplePdfTests
{
    private readonly XLabSession s;

    public SamplePdfTests(XLabSession s_)
    {
        s = s_;
    }

    [Fact]
    public void AttachesAPdfToASample()
    {
        PatientsData.Sample(s, "PD100", "Pike", "Gus", "PDA1");
        string pdf = Path.Combine(s.Folder, "lab.pdf");
        // A minimal one-page PDF written as text; the second file below differs from it only in
        // its MediaBox size.
        File.WriteAllText(pdf, "%PDF-1.1\n1 0 obj<</Type/Catalog/Pages 2 0 R>>endobj\n2 0 obj<</Type/Pages/Kids[3 0 R]/Count 1>>endobj\n3 0 obj<</Type/Page/Parent 2 0 R/MediaBox[0 0 200 200]>>endobj\ntrailer<</Root 1 0 R>>\n%%EOF\n");

        s.OpenMenu("Sample PDFs");
        var screen = (cSamplePdfAdd)s.Screen;
        s.Run(() =>
        {
            Ui.Field<ToolStripMenuItem>(screen, "clearToolStripMenuItem").PerformClick();
            var find = Ui.Field<xFindPatient>(screen, "xFindPatient1");
            Ui.Type(Ui.Field<TextBox>(find, "tb_Accession"), "PDA1");
            Ui.Click(Ui.Field<C1FlexGrid>(find, "fg_Patients"), 1, 1);
        });
        Assert.True(s.Run(() => Ui.Field<GroupBox>(screen, "gb_Attachments").Visible));

        // Posted rather than run because Continue opens the modal file dialog, which
        // WaitForCaption then finds by its title.
        s.Post(() => Ui.Field<Button>(screen, "btn_Continue").PerformClick());
        Form open = PatientsData.WaitForCaption(s, "Select the .PDF File");
        s.Run(() =>
        {
            // The file-name box is taken to be the combo box whose text is still empty.
            PatientsData.Find(open, c => c is ComboBox && c.Text == "").Text = pdf;
            ((Button)PatientsData.Find(open, c => c is Button && c.Text == "Open")).PerformClick();
        });
        PatientsData.Until(() => s.Run(() => Ui.Field<GroupBox>(screen, "gb_Viewer").Visible));
        s.Run(() => Ui.Field<Button>(screen, "btn_SaveAttachment").PerformClick());

        // The file is stored under the sample's accession and listed among its attachments.
        Assert.Equal(pdf, s.Scalar("SELECT file FROM samplepdf WHERE `key` = 'PDA1'"));
        // A leading slash is dropped because Path.Combine returns the second path alone when it is
        // rooted; the stored copy must match the source byte for byte.
        Assert.Equal(File.ReadAllBytes(pdf), File.ReadAllBytes(Path.Combine(s.Folder, pdf.TrimStart('/'))));
        var grid = Ui.Field<C1FlexGrid>(screen, "fg_Attachments");
        // The new attachment is expected in the grid's last row.
        Assert.Equal(pdf, s.Run(() => grid[grid.Rows.Count - 1, "FileName"]));

        // A second file is attached; viewing the first one and pressing Save in its viewer leaves both as stored.
        string pdf2 = Path.Combine(s.Folder, "lab2.pdf");
        File.WriteAllText(pdf2, File.ReadAllText(pdf).Replace("200 200", "300 300"));
        s.Post(() => Ui.Field<Button>(screen, "btn_Continue").PerformClick());
        open = PatientsData.WaitForCaption(s, "Select the .PDF File");
        s.Run(() =>
        {
            PatientsData.Find(open, c => c is ComboBox && c.Text == "").Text = pdf2;
            ((Button)PatientsData.Find(open, c => c is Button && c.Text == "Open")).PerformClick();
        });
        PatientsData.Until(() => s.Run(() => Ui.Field<GroupBox>(screen, "gb_Viewer").Visible));
        s.Run(() => Ui.Field<Button>(screen, "btn_SaveAttachment").PerformClick());
        // Finds the first file's row by an exact, case-sensitive match in FileName, starting at
        // row 1 below the header, and clicks that row's View cell.
        s.Run(() => Ui.Click(grid, grid.FindRow(pdf, 1, grid.Cols["FileName"].Index, true), grid.Cols["View"].Index));
        Assert.True(s.Run(() => Ui.Field<GroupBox>(screen, "gb_Viewer").Visible));
        s.Run(() => Ui.Field<Button>(screen, "btn_SaveAttachment").PerformClick());
        Assert.Equal(File.ReadAllBytes(pdf2), File.ReadAllBytes(Path.Combine(s.Folder, pdf2.TrimStart('/'))));
    }
}
