using System.IO;
using System.Linq;
using xLab.Common;

/// <summary>
/// The rows the order-entry jobs need beside the seed, in the test's database: three tests in the
/// seeded Red top (a result each, linked as Procedures links them) put on the seed's manual
/// worklist by the README's two statements, in the facility's order-entry Lab tab, a label script
/// for its instrument, a label printer whose device is a file, a location and a physician linked
/// to it in phytolocs (as TallaVik's import links them), and a fourth test put on the manual
/// worklist and on a second one of the facility. The caches are read
/// again as the program's refresh does.
/// </summary>
public static class OeData
{
    public const int PrinterId = 941;
    public const int LocationId = 941;
    public static string PrinterFile;
    private static bool s_Loaded;

    public static void Load(XLabSession s_)
    {
        if (s_Loaded) return;
        s_Loaded = true;
        PrinterFile = Path.Combine(s_.Folder, "labelprinter.zpl");
        s_.Scalar("INSERT INTO teststatic (ts_id, ts_code, ts_name, ts_type, ts_primarycontainer, ts_volume) VALUES (9411, 'OEGLU', 'Glucose', 1, 101, 100), (9412, 'OENA', 'Sodium', 1, 101, 100), (9413, 'OEK', 'Potassium', 1, 101, 100)");
        s_.Scalar("INSERT INTO resultstatic (rs_id, rs_code, rs_name, rs_type) VALUES (9411, 'OEGLU', 'Glucose', 1), (9412, 'OENA', 'Sodium', 1), (9413, 'OEK', 'Potassium', 1)");
        s_.Scalar("INSERT INTO xtsrs (x_ts, x_rs) VALUES (9411, 9411), (9412, 9412), (9413, 9413)");
        // The README's two statements (Database), taken as they stand, with each test's code for GLU.
        string worklist = string.Concat(File.ReadAllLines(Path.Combine(TestDatabase.Root, "README.md")).Select(l => l.Trim()).Where(l => l.StartsWith("INSERT INTO xref_wstotest") || l.StartsWith("INSERT INTO xwsres")));
        foreach (string code in new[] { "OEGLU", "OENA", "OEK" })
            s_.Scalar(worklist.Replace("'GLU'", $"'{code}'"));
        s_.Scalar("INSERT INTO teststatic (ts_id, ts_code, ts_name, ts_type, ts_primarycontainer, ts_volume) VALUES (9414, 'OECA', 'Calcium', 1, 101, 100)");
        s_.Scalar("INSERT INTO resultstatic (rs_id, rs_code, rs_name, rs_type) VALUES (9414, 'OECA', 'Calcium', 1)");
        s_.Scalar("INSERT INTO xtsrs (x_ts, x_rs) VALUES (9414, 9414)");
        s_.Scalar("INSERT INTO workstations (w_id, w_code, w_name, w_instrument, w_facility, w_status, w_type, w_referenceby, w_download, w_labelscount, w_allowaddtests, lastmodified) VALUES (942, 'MAN2', 'Manual Worklist 2', 1, 1, 1, 3, 1, 0, 1, 1, NOW())");
        s_.Scalar("INSERT INTO xref_wstotest (x_wid, x_testid) VALUES (1, 9414), (942, 9414)");
        s_.Scalar("INSERT INTO xwsres (x_wid, x_rsid) VALUES (1, 9414), (942, 9414)");
        s_.Scalar("INSERT INTO xoets (xoe_facility, xoe_tab, xoe_tscode, xoe_tsname, xoe_order) VALUES (1, 1, 'OEGLU', 'Glucose', 0), (1, 1, 'OENA', 'Sodium', 1), (1, 1, 'OEK', 'Potassium', 2), (1, 1, 'OECA', 'Calcium', 3)");
        s_.Scalar("INSERT INTO lblscript (lbl_facility, lbl_inst, lbl_name, lbl_script) VALUES (1, 1, 'Specimen', 'PatName(12,''PLNFN'')\nLabNo(8,''RJZF'')\nTube() TestList(3)')");
        s_.Scalar("INSERT INTO devices (dev_id, dev_alias, dev_name, dev_type, dev_status, dev_location, dev_dir, dev_facility) VALUES (941, 'OELBL', '" + PrinterFile + "', 8, 1, 1, 2, 1)");
        s_.Scalar("INSERT INTO labels (lpd_id, lpd_devid, lpd_model) VALUES (941, 941, 'ZPL')");
        s_.Scalar("INSERT INTO locations (loc_id, loc_code, loc_name, loc_facility) VALUES (941, 'OECLIN', 'Order Clinic', 1)");
        s_.Scalar("INSERT INTO physicians (doc_id, doc_code, doc_lname, doc_fname, active, doc_facility, lastmodified) VALUES (941, 'OEDOC', 'Order', 'Olga', 1, 1, NOW())");
        s_.Scalar("INSERT INTO phytolocs (docid, locId) VALUES (941, 941)");
        s_.Run(() =>
        {
            ResultsModel.ReadPersistent();
            foreach (var read in BuildPersistent.ModelDict.Values)
                read();
            QSCommonEnv.xClientFlags = QSCommonEnv.XLABELS;
        });
    }
}
