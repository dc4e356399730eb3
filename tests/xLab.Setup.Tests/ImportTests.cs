using System.IO;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using OfficeOpenXml;
using xLab;
using Xunit;

[Collection("xLab")]
public class ImportTests
{
    private readonly XLabSession s;

    public ImportTests(XLabSession s_)
    {
        s = s_;
    }

    [Fact]
    public void LocationsFromALabPakExportAndPhysiciansFromAnXlsx()
    {
        string folder = Path.Combine(s.Folder, "LabPakExport");
        Directory.CreateDirectory(folder);
        File.WriteAllLines(Path.Combine(folder, "Locations.exp"), new[] { "MSH|^~\\&|LABPAK|LOCATIONS", "LOC|1|NW|Northwest Clinic", "LOC|2|SE|Southeast Clinic" });
        s.OpenMenu("Locations");
        dImportLocation locations = s.WaitFor<dImportLocation>();
        s.Run(() => { locations.Set("tb_path", folder); locations.Press("btn_Step1Next"); locations.Press("btn_Step2Next"); locations.Press("btn_Finish"); });
        Assert.Equal("Northwest Clinic,Southeast Clinic", s.Scalar("SELECT GROUP_CONCAT(loc_name ORDER BY loc_code) FROM locations WHERE loc_code IN ('NW', 'SE')"));

        string xlsx = Path.Combine(s.Folder, "physicians.xlsx");
        using (var package = new ExcelPackage(new FileInfo(xlsx)))
        {
            ExcelWorksheet sheet = package.Workbook.Worksheets.Add("Physicians");
            object[,] cells = { { "Code", "Last", "First", "NPI" }, { "DRH", "House", "Gregory", "1234567890" }, { "DRW", "Wilson", "James", "2345678901" } };
            for (int r = 0; r < 3; r++)
                for (int c = 0; c < 4; c++)
                    sheet.Cells[r + 1, c + 1].Value = cells[r, c];
            package.Save();
        }
        s.OpenMenu("Physicians (xlsx)");
        dImportPhysiciansXls physicians = s.WaitFor<dImportPhysiciansXls>();
        s.Run(() =>
        {
            // What Browse does once the file is picked.
            physicians.Set("tb_path", xlsx);
            physicians.Get<Button>("btn_Import").Enabled = true;
            physicians.Press("btn_Import");
            C1FlexGrid map = physicians.Get<C1FlexGrid>("fg_Mapping");
            string[] fields = { "doc_code", "doc_lname", "doc_fname", "doc_upin" };
            for (int i = 0; i < 4; i++)
                map[i + 1, "Physician Field"] = fields[i];
            physicians.Press("btn_Save");
        });
        Assert.Equal("DRH House 1234567890,DRW Wilson 2345678901", s.Scalar("SELECT GROUP_CONCAT(doc_code, ' ', doc_lname, ' ', doc_upin ORDER BY doc_code) FROM physicians WHERE doc_code LIKE 'DR%'"));
    }
}
