/*
 * Uses the shared LabelsDb fixture to print a patient's sample labels to the file the label
 * printer writes to, and to render a requisition report to PDF. Each test creates its patient
 * through the fixture with a distinct MRN and accession number, because the db collection shares
 * one database.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using xLab.Common;
using xLab.Enums;
using xLab.Labels;
using xLab.Requisition;
using Xunit;

[Collection("db")]
public class JobTests
{
    private readonly LabelsDb m_Db;

    public JobTests(LabelsDb db_)
    {
        m_Db = db_;
    }

    [Fact]
    public void SampleLabelsGoToTheLabelPrinter()
    {
        PatientDto patient = m_Db.NewPatient("MRN-LBL", "4711");
        VisitDto visit = patient.Visits[0];

        // As order entry's doLabels does after a save.
        var labels = new Labels(patient, visit, visit.Samples[0]);
        string error;
        // An empty error string means success, both for creating and for printing.
        List<string> zpl = labels.ZplLabels(eLabelCreateType.All, out error);
        Assert.Equal("", error);
        Assert.Equal("", labels.PrintLabels(zpl));

        // Field origins step down by the 22-dot font height, from 5 to 27 to 49; the barcode and
        // the container text both start at y 49.
        string label = "^XA\n^FO10,5^A0,22,22^FDDoe,Jane F^FS\n^FO10,27^A0,22,22^FD00004711^FS\n^FO10,49^BY2,3.0^B3N,N,40,Y^FD4711^FS\n"
            + "^FO10,49^A0,22,22^FDRED[GLUT]^FS\n^XZ\n";
        // The container type asks for two labels.
        Assert.Equal(label + label, File.ReadAllText(m_Db.PrinterFile).Replace("\r", ""));
    }

    [Fact]
    public void RequisitionRendersToPdf()
    {
        m_Db.NewPatient("MRN-REQ", "4712");
        // The patient is read back by accession number, so the report sees what was stored rather
        // than the object that NewPatient returned.
        PatientDto patient = PatientModel.Read("4712", ePatientRead.SampleAccno, eModelFlags.All);

        using (Stream pdf = Render.RenderRequisition("100", "Requisition.rpt", patient))
        {
            string file = Path.Combine(m_Db.Folder, "requisition.pdf");
            using (FileStream f = File.Create(file))
                pdf.CopyTo(f);
            // Decoding as ASCII lets the checks search the PDF bytes for plain strings.
            string text = Encoding.ASCII.GetString(File.ReadAllBytes(file));
            Assert.StartsWith("%PDF", text);
            Assert.Contains("Bay Clinic", text);
            Assert.Contains("Doe", text);
            Assert.Contains("Glucose test", text);
            Assert.Contains("No Primary Insurance Specified", text);
        }
    }
}
