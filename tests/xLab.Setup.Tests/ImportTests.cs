/*
 * Checks the Setup import dialogs. Each test writes a source file (LabPak export text, an xlsx
 * built with EPPlus, or a CSV) into the session folder, opens the dialog from its menu entry,
 * points its path box at the file and steps through its buttons. It then reads the saved rows back
 * with GROUP_CONCAT ordered by code and compares them as one string. Import<T> and
 * ImportPhysiciansXlsx hold the shared steps: dialogs are opened by a posted click or OpenMenu,
 * found with WaitFor, and worked on the UI thread through s.Run.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using OfficeOpenXml;
using xLab;
using xLab.Common;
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
        // An MSH header line, then one LOC line per location carrying its code and name.
        File.WriteAllLines(Path.Combine(folder, "Locations.exp"), new[] { "MSH|^~\\&|LABPAK|LOCATIONS", "LOC|1|NW|Northwest Clinic", "LOC|2|SE|Southeast Clinic" });
        s.OpenMenu("Locations");
        dImportLocation locations = s.WaitFor<dImportLocation>();
        // The three steps are pressed in this order within one Run.
        s.Run(() => { locations.Set("tb_path", folder); locations.Press("btn_Step1Next"); locations.Press("btn_Step2Next"); locations.Press("btn_Finish"); });
        Assert.Equal("Northwest Clinic,Southeast Clinic", s.Scalar("SELECT GROUP_CONCAT(loc_name ORDER BY loc_code) FROM locations WHERE loc_code IN ('NW', 'SE')"));

        // The columns map in sheet order: Code to doc_code, Last, First, and NPI to doc_upin.
        dImportPhysiciansXls physicians = ImportPhysiciansXlsx("physicians.xlsx", new object[,] { { "Code", "Last", "First", "NPI" }, { "DRH", "House", "Gregory", "1234567890" }, { "DRW", "Wilson", "James", "2345678901" } },
            "doc_code", "doc_lname", "doc_fname", "doc_upin");
        s.Run(() => physicians.Press("btn_Save"));
        Assert.Equal("DRH House 1234567890,DRW Wilson 2345678901", s.Scalar("SELECT GROUP_CONCAT(doc_code, ' ', doc_lname, ' ', doc_upin ORDER BY doc_code) FROM physicians WHERE doc_code LIKE 'DR%'"));
    }

    [Fact]
    public void PhysiciansFromAnXlsxGetCodesMadeFromTheirNames()
    {
        dImportPhysiciansXls physicians = ImportPhysiciansXlsx("physicians-named.xlsx", new object[,] { { "Last", "First", "NPI" }, { "Hale", "Gina", "3456789012" }, { "Hart", "Gus", "4567890123" } },
            "doc_lname", "doc_fname", "doc_upin");
        // Create code makes the codes instead of reading them from a column.
        s.Run(() => physicians.Get<RadioButton>("rb_CreateCode").Checked = true);
        // Save: each code is made of the initials; the second, whose initials are taken, is numbered.
        s.Post(() => physicians.Press("btn_Save"));
        // COUNT(*) comes back as a long, which is why it is compared with 2L.
        XLabSession.Until(() => s.Scalar("SELECT COUNT(*) FROM physicians WHERE doc_upin IN ('3456789012', '4567890123')").Equals(2L));
        // Hale Gina gives HG; Hart Gus has the same initials and so gets HG1.
        Assert.Equal("HG Hale,HG1 Hart", s.Scalar("SELECT GROUP_CONCAT(doc_code, ' ', doc_lname ORDER BY doc_code) FROM physicians WHERE doc_upin IN ('3456789012', '4567890123')"));
    }

    /// <summary>Writes an xlsx of cells_, opens Physicians (xlsx) on it, imports it and maps its columns to fields_.</summary>
    private dImportPhysiciansXls ImportPhysiciansXlsx(string file_, object[,] cells_, params string[] fields_)
    {
        string xlsx = Path.Combine(s.Folder, file_);
        using (var package = new ExcelPackage(new FileInfo(xlsx)))
        {
            ExcelWorksheet sheet = package.Workbook.Worksheets.Add("Physicians");
            // EPPlus cells start at 1, hence r + 1 and c + 1; row 0 of cells_ becomes the header
            // row.
            for (int r = 0; r < cells_.GetLength(0); r++)
                for (int c = 0; c < cells_.GetLength(1); c++)
                    sheet.Cells[r + 1, c + 1].Value = cells_[r, c];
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
            // Row i + 1 of the mapping grid gets fields_[i], so fields_ must follow the sheet's
            // column order.
            for (int i = 0; i < fields_.Length; i++)
                map[i + 1, "Physician Field"] = fields_[i];
        });
        return physicians;
    }

    /// <summary>Writes a LabPak export folder of one file and clicks Utilities > Import > text_.</summary>
    private T Import<T>(string text_, string file_, params string[] lines_) where T : Form
    {
        string folder = Path.Combine(s.Folder, text_);
        Directory.CreateDirectory(folder);
        File.WriteAllLines(Path.Combine(folder, file_), lines_);
        // A depth-first search of the menu tree for the first item titled Import; it returns null
        // when there is none, and the next line then throws.
        ToolStripMenuItem Find(ToolStripItemCollection items_) => items_.OfType<ToolStripMenuItem>().Select(i => i.Text == "Import" ? i : Find(i.DropDownItems)).FirstOrDefault(i => i != null);
        // Single throws unless exactly one item under Import carries text_.
        ToolStripItem item = s.Run(() => Find(((MenuStrip)s.Main.Controls["xMainMenu"].Controls["ts_MainMenu"]).Items).DropDownItems.OfType<ToolStripItem>().Single(i => i.Text == text_));
        // Posted because the item opens its dialog modally; WaitFor then picks the dialog up.
        s.Post(() => item.PerformClick());
        T dialog = s.WaitFor<T>();
        // The folder, not the file, goes into tb_path.
        s.Run(() => dialog.Set("tb_path", folder));
        return dialog;
    }

    [Fact]
    public void CommentsFromALabPakExport()
    {
        dImportComments comments = Import<dImportComments>("Comments", "Comments.exp", "MSH|^~\\&|LABPAK|COMMENTS", "CMT|1|0|HEM|Hemolyzed", "CMT|2|0|LIP|Lipemic");
        s.Run(() => { comments.Press("btn_Step1Next"); comments.Press("btn_Step2Next"); comments.Press("btn_Finish"); });
        Assert.Equal("HEM Hemolyzed,LIP Lipemic", s.Scalar("SELECT GROUP_CONCAT(cmt_code, ' ', cmt_cmt ORDER BY cmt_code) FROM comments WHERE cmt_code IN ('HEM', 'LIP')"));
    }

    [Fact]
    public void ProceduresFromALabPakExport()
    {
        dImportProcedures procedures = Import<dImportProcedures>("Procedures", "Procedures.exp", "MSH|^~\\&|LABPAK|TEST||2",
            "OBR|1|||ALB|Albumin", "RES|1|1||ALB|Albumin|g/dL|1", "OBR|2|||NA|Sodium", "RES|2|1||NA|Sodium|mmol/L|1");
        // Procedures pass through web and progress steps besides the two steps the other imports
        // use.
        s.Run(() => { procedures.Press("btn_WebNext"); procedures.Press("btn_Step1Next"); procedures.Press("btn_ProgressNext"); procedures.Press("btn_Step2Next"); procedures.Press("btn_Finish"); });
        Assert.Equal("ALB Albumin g/dL,NA Sodium mmol/L", s.Scalar("SELECT GROUP_CONCAT(rs_code, ' ', rs_name, ' ', rs_units ORDER BY rs_code) FROM resultstatic WHERE rs_code IN ('ALB', 'NA')"));
    }

    [Fact]
    public void RacesFromALabPakExportAreSavedAsRaces()
    {
        dImportRace races = Import<dImportRace>("Races", "Race.exp", "MSH|^~\\&|LABPAK|RACE", "RAC|1|ASN|Asian", "RAC|2|PAC|Pacific Islander");
        s.Run(() => { races.Press("btn_Step1Next"); races.Press("btn_Step2Next"); races.Press("btn_Finish"); });
        // sr_type must be the Race value of RaceType.
        Assert.Equal($"ASN Asian {(int)xLab.Enums.RaceType.Race},PAC Pacific Islander {(int)xLab.Enums.RaceType.Race}", s.Scalar("SELECT GROUP_CONCAT(sr_code, ' ', sr_desc, ' ', sr_type ORDER BY sr_code) FROM racestatic WHERE sr_code IN ('ASN', 'PAC')"));
    }

    [Fact]
    public void GenesFromACsvBecomeTestsInTheChosenContainer()
    {
        s.Scalar("INSERT INTO testgroup (gcode, gname) VALUES ('Genetics', 'Genetics')");
        // Reloads the test groups, so the dialog sees the Genetics group just inserted.
        TestGroupModel.ReadPersistent();
        string csv = Path.Combine(s.Folder, "genes.csv");
        // The first two fields of each line become the test code and the result code, as the final
        // assertion checks.
        File.WriteAllLines(csv, new[] { "BRCA1,NM_007294,81162", "BRCA2,NM_000059,81163" });
        s.OpenMenu("Genes");
        dImportGenes genes = s.WaitFor<dImportGenes>();
        s.Run(() =>
        {
            // What Browse does once the file is picked.
            genes.Set("tb_CsvFile", csv);
            genes.Get<Button>("btn_Import").Enabled = true;
            genes.Press("btn_Import");
        });
        // No container chosen yet: the new tests wait for one.
        Assert.Equal(new[] { "-1", "-1" }, s.Run(() => genes.Column("fg_Tests", "containerid")));
        // Container 103 is chosen as the default and given to the waiting tests on Save.
        s.Run(() => { genes.Get<xWidgets.GenericComboBoxEx>("gcb_DefaultContainer").Set(103); genes.Press("btn_Save"); });
        Assert.Equal("BRCA1 103 NM_007294,BRCA2 103 NM_000059", s.Scalar("SELECT GROUP_CONCAT(ts_code, ' ', ts_primarycontainer, ' ', rs_code ORDER BY ts_code) FROM teststatic JOIN xtsrs ON x_ts = ts_id JOIN resultstatic ON rs_id = x_rs WHERE ts_code LIKE 'BRCA%'"));
    }
}
