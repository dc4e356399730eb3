/*
 * Defines the records and helpers that read and write the lab's setup tables: report orders, label
 * scripts, interpretive comments, reflex rules, events, module params, order entry tests, report
 * headers and status lights. Most helpers make one Records.All, Records.Table or Records.Save call
 * with a single @P parameter. The report order, params and order entry helpers open a
 * MySqlClientProxy instead. They delete every row in scope and then reinsert the list they were
 * given, so a caller must always pass the complete set. Report orders nest: a PrintOrder holds
 * TestPo rows from xtspo, and each of those holds ResultPo rows from xrspr, keyed by order id and
 * test id.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using System.IO;
using System.Linq;
using MySqlClient;
using prineTia.Framework;
using xLab.Enums;

namespace xLabShared
{
    #region report order
    /// <summary>A result's place under its test in a report order (xrspr).</summary>
    public class ResultPo : LabRecord
    {
        /// <summary>
        /// Holds the test id (the x_pts of the parent TestPo) that the result sits under, not the
        /// id of an xtspo row; savePOall overwrites it from the parent before inserting.
        /// </summary>
        public NullableInt32Container x_tspid = new NullableInt32Container();
        public NullableInt32Container x_rs = new NullableInt32Container();
        /// <summary>
        /// The field is named x_rsorder but maps to the x_rsord column, and savePOall reads it
        /// through DbRecord.Value by that column name.
        /// </summary>
        [Column("x_rsord")] public NullableInt32Container x_rsorder = new NullableInt32Container();
        public StringContainer rs_code = new StringContainer();
        public StringContainer rs_name = new StringContainer();
    }

    /// <summary>A test's place in a report order (xtspo) with its results.</summary>
    public class TestPo : LabRecord
    {
        public NullableInt32Container x_pts = new NullableInt32Container();
        public NullableInt32Container x_ptsorder = new NullableInt32Container();
        public StringContainer ts_code = new StringContainer();
        public StringContainer ts_name = new StringContainer();
        /// <summary>
        /// Only readPrintOrder fills this list; readTestPoByTest leaves it empty.
        /// </summary>
        public List<ResultPo> resultlist = new List<ResultPo>();
    }

    /// <summary>A report order (printorder): the order tests and results are printed in.</summary>
    public class PrintOrder : LabRecord
    {
        public NullableInt32Container po_id = new NullableInt32Container();
        public StringContainer po_name = new StringContainer();
        public List<TestPo> testlist = new List<TestPo>();
    }

    public class PrintOrderHelper
    {
        /// <summary>
        /// When no printorder row matches, a blank PrintOrder is returned with po_id unset, but its
        /// tests and results are still loaded by poid_. Results cost one extra query per test, so
        /// an order with 20 tests makes 22 queries.
        /// </summary>
        public PrintOrder readPrintOrder(int poid_)
        {
            PrintOrder po = Records.All<PrintOrder>("Select * From printorder Where po_id = @P", poid_).FirstOrDefault() ?? new PrintOrder();
            // The Left Join keeps a test that has no teststatic row, with empty code and name, and
            // tests come back in their x_ptsorder position.
            po.testlist = Records.All<TestPo>("Select x_pts, x_ptsorder, ts_code, ts_name From xtspo Left Join teststatic On ts_id = x_pts Where x_pid = @P Order By x_ptsorder", poid_);
            foreach (TestPo tp in po.testlist)
            {
                // Each test gets its own proxy. The results are filtered by both order and test,
                // so that test's results in other report orders are not mixed in.
                using (var dbSQL = new MySqlClientProxy())
                {
                    dbSQL.AddWithValue("@Po", poid_);
                    dbSQL.AddWithValue("@Ts", tp.x_pts.Get());
                    tp.resultlist = DbRecord.ReadAll<ResultPo>(dbSQL.DtQuery("Select xrspr.*, rs_code, rs_name From xrspr Left Join resultstatic On rs_id = x_rs"
                        + " Where x_poid = @Po And x_tspid = @Ts Order By x_rsord"));
                }
            }
            return po;
        }

        /// <summary>The places of the test in every report order.</summary>
        public List<TestPo> readTestPoByTest(int? tsid_)
        {
            // Rows carry only the test id, its position and its code and name, with no ordering
            // applied; resultlist stays empty.
            return Records.All<TestPo>("Select x_pts, x_ptsorder, ts_code, ts_name From xtspo Left Join teststatic On ts_id = x_pts Where x_pts = @P", tsid_);
        }

        public List<ResultPo> readResultPoByTest(int? tsid_)
        {
            // Returns the test's result rows from every report order, sorted by x_rsord, with
            // x_poid filled from xrspr.*.
            return Records.All<ResultPo>("Select xrspr.*, rs_code, rs_name From xrspr Left Join resultstatic On rs_id = x_rs Where x_tspid = @P Order By x_rsord", tsid_);
        }

        /// <summary>Writes the report order's name (a new one is inserted).</summary>
        public bool savePrintOrder(PrintOrder po_)
        {
            return Records.Save("printorder", po_, "po_id");
        }

        /// <summary>Rewrites the order of the tests and results of the report order.</summary>
        public bool savePOall(PrintOrder po_)
        {
            // po_id must already hold the order's id, since all deletes and inserts are keyed on
            // it. The method returns true whenever it gets through without an exception; the
            // Insert results are not checked.
            using (var dbSQL = new MySqlClientProxy())
            {
                dbSQL.AddWithValue("@Po", po_.po_id.Get());
                // Result rows are removed before test rows, then both are rebuilt from the lists,
                // so any row missing from the lists is gone afterwards.
                dbSQL.Delete("Delete From xrspr Where x_poid = @Po");
                dbSQL.Delete("Delete From xtspo Where x_pid = @Po");
                // Items marked Delete or Deleted are skipped. Since every row was just deleted,
                // skipping them is all it takes to remove them.
                foreach (TestPo tp in po_.testlist.Where(t => t.status != eStatus.Deleted && t.status != eStatus.Delete))
                {
                    // Parameters are cleared and @Po is added again for each insert, so values
                    // from the previous row cannot leak in.
                    dbSQL.ClearParameters();
                    dbSQL.AddWithValue("@Po", po_.po_id.Get());
                    dbSQL.AddWithValue("@Ts", tp.x_pts.Get());
                    // The position is written as held, with no renumbering, so the caller is
                    // responsible for setting x_ptsorder and x_rsorder.
                    dbSQL.AddWithValue("@Order", tp.x_ptsorder.Get());
                    dbSQL.Insert("Insert Into xtspo (x_pid, x_pts, x_ptsorder) Values (@Po, @Ts, @Order)");
                    foreach (ResultPo rp in tp.resultlist.Where(r => r.status != eStatus.Deleted && r.status != eStatus.Delete))
                    {
                        // Forcing the result's test id to its parent's test id means a result
                        // moved to another test's list is stored under that test.
                        rp.x_tspid.Set(tp.x_pts.Get());
                        dbSQL.ClearParameters();
                        dbSQL.AddWithValue("@Po", po_.po_id.Get());
                        // Parameter names equal the column names, and DbRecord.Value looks each
                        // field up by that name.
                        foreach (string c in new[] { "x_tspid", "x_rs", "x_rsord" })
                            dbSQL.AddWithValue("@" + c, DbRecord.Value(rp, c));
                        dbSQL.Insert("Insert Into xrspr (x_poid, x_tspid, x_rs, x_rsord) Values (@Po, @x_tspid, @x_rs, @x_rsord)");
                    }
                }
                return true;
            }
        }
    }
    #endregion

    #region label scripts, interpretive comments, reflex rules, events, params
    /// <summary>A label layout script (lblscript).</summary>
    public class LABLESCRIPT : LabRecord
    {
        public NullableInt32Container lbl_id = new NullableInt32Container();
        public StringContainer lbl_name = new StringContainer();
        public StringContainer lbl_script = new StringContainer();
    }

    public class lblScripHelper
    {
        /// <summary>The rows of a query.</summary>
        public DataTable readDTQuery(string query_)
        {
            // No parameters are bound, so the query text runs exactly as given.
            return Records.Table(query_, null);
        }

        public LABLESCRIPT readLBLscript(int? id_)
        {
            // Returns null when no script has that id.
            return Records.All<LABLESCRIPT>("Select * From lblscript Where lbl_id = @P", id_).FirstOrDefault();
        }
    }

    /// <summary>An interpretive comment rule of a result (interpcomments).</summary>
    public class InterpComments : LabRecord
    {
        public NullableInt32Container ic_idx = new NullableInt32Container();
        public NullableInt32Container ic_rsid = new NullableInt32Container();
        public StringContainer ic_script = new StringContainer();
        public StringContainer ic_text = new StringContainer();
    }

    public class IntCmtHelper
    {
        public List<InterpComments> readIntComByRsid(int rsid_)
        {
            return Records.All<InterpComments>("Select * From interpcomments Where ic_rsid = @P Order By ic_idx", rsid_);
        }

        /// <summary>Writes the rule by its status (a new one is inserted, a deleted one removed).</summary>
        public bool writeIntCom(InterpComments comment_)
        {
            // A rule marked Delete is switched to Deleted before Records.Save, so both markings
            // reach Save as Deleted.
            if (comment_.status == eStatus.Delete) comment_.status = eStatus.Deleted;
            return Records.Save("interpcomments", comment_, "ic_idx");
        }
    }

    /// <summary>A reflex rule (reflex): a script that orders further tests.</summary>
    public class Reflex
    {
        public int? idx { get; set; }
        public string name { get; set; }
        public string script { get; set; }
        public eStatus status { get; set; }
    }

    public class ReflexHelper
    {
        public List<Reflex> ReadAll()
        {
            // ConvertToList fills the properties by column name; status is not read and keeps its
            // default.
            return Records.Table("Select idx, name, script From reflex Order By name", null).ConvertToList<Reflex>();
        }

        /// <summary>The rule of that name; one with idx -1 when there is none.</summary>
        public Reflex Read(string name_)
        {
            // The -1 sentinel still has a value, so passing the result to InsertOrUpdate takes the
            // update branch with idx -1 instead of inserting.
            return Records.Table("Select idx, name, script From reflex Where name = @P", name_).ConvertToList<Reflex>().FirstOrDefault() ?? new Reflex { idx = -1 };
        }

        /// <summary>Inserts a new rule (no idx) or updates it.</summary>
        public bool InsertOrUpdate(Reflex reflex_)
        {
            using (var dbSQL = new MySqlClientProxy())
            {
                dbSQL.AddWithValue("@Idx", reflex_.idx);
                dbSQL.AddWithValue("@Name", reflex_.name);
                dbSQL.AddWithValue("@Script", reflex_.script);
                dbSQL.AddWithValue("@Fac", GlobalData.Instance.Facility);
                // The idx decides the branch: with a value, name and script are updated and
                // facility is left as stored; without one, a row is inserted with the current
                // facility.
                if (reflex_.idx.HasValue)
                    return dbSQL.Update("Update reflex Set name = @Name, script = @Script, lastmodified = Now() Where idx = @Idx");
                int id = dbSQL.Insert("Insert Into reflex (name, script, facility, lastmodified) Values (@Name, @Script, @Fac, Now())");
                // The new id is written back, so a later save of the same object updates the row
                // rather than adding a second one.
                if (id > 0) reflex_.idx = id;
                return id > 0;
            }
        }

        public bool Delete(Reflex reflex_)
        {
            using (var dbSQL = new MySqlClientProxy())
                return dbSQL.Delete("Delete From reflex Where idx = " + dbSQL.SetAndAdd("@Idx", reflex_.idx));
        }
    }

    /// <summary>A panel read from a procedure import file: its code, name and the result codes of its IBX and PBR lines.</summary>
    public class lpPanel
    {
        public StringContainer pnlCode = new StringContainer();
        public StringContainer pnlName = new StringContainer();
        /// <summary>
        /// These lists hold the result codes found on the panel's IBX and PBR lines respectively.
        /// </summary>
        public List<string> pnlIBX = new List<string>();
        public List<string> pnlPBR = new List<string>();
        public eStatus status { get; set; }
    }

    /// <summary>A logged event (events).</summary>
    public class Events : LabRecord
    {
        public NullableInt32Container evn_idx = new NullableInt32Container();
        public DateTimeContainer evn_dt = new DateTimeContainer();
        public StringContainer evn_info = new StringContainer();
        /// <summary>
        /// The stored integer lives here under the evn_type column; the evn_type property only
        /// casts it to and from eEventType.
        /// </summary>
        [Column("evn_type")] public Int32Container evn_type_ = new Int32Container();
        public eEventType evn_type { get { return (eEventType)evn_type_.Get(); } set { evn_type_.Set((int)value); } }
    }

    public class EventHelper
    {
        /// <summary>The events of the type, newest first.</summary>
        public List<Events> readEvents(eEventType type_)
        {
            // The enum is passed as its integer to match the stored column.
            return Records.All<Events>("Select * From events Where evn_type = @P Order By evn_dt Desc", (int)type_);
        }

        public bool writeEvent(Events event_)
        {
            return Records.Save("events", event_, "evn_idx");
        }
    }

    /// <summary>Named values of a module (params).</summary>
    public class ParamHelper
    {
        public xParamDictionary ReadParams(string module_)
        {
            xParamDictionary dict = new xParamDictionary();
            // A name that appears twice keeps its last value, and a null value becomes an empty
            // string through DBNull.ToString.
            foreach (DataRow dr in Records.Table("Select name, value From params Where module = @P", module_).Rows)
                dict[dr["name"].ToString()] = dr["value"].ToString();
            return dict;
        }

        /// <summary>Replaces the module's values with the dictionary's.</summary>
        public bool InsertOrReplaceParams(xParamDictionary params_, string module_)
        {
            using (var dbSQL = new MySqlClientProxy())
            {
                dbSQL.AddWithValue("@Module", module_);
                // The result is AND-ed across the delete and every insert, so one failed insert
                // makes the result false while the other rows are still inserted. An empty
                // dictionary leaves the module with no params.
                bool ok = dbSQL.Delete("Delete From params Where module = @Module");
                foreach (var kv in params_)
                {
                    dbSQL.ClearParameters();
                    dbSQL.AddWithValue("@Module", module_);
                    dbSQL.AddWithValue("@Name", kv.Key);
                    dbSQL.AddWithValue("@Value", kv.Value);
                    ok &= dbSQL.Insert("Insert Into params (module, name, value, lastmodified) Values (@Module, @Name, @Value, Now())") > 0;
                }
                return ok;
            }
        }
    }

    /// <summary>A test offered on the order entry screen (xoets).</summary>
    public class xOets
    {
        public string xoe_tscode { get; set; }
        /// <summary>
        /// Written into the xoe_order column.
        /// </summary>
        public int xor_order { get; set; }
    }

    public class OeRequestHelper
    {
        /// <summary>Replaces the order entry test list with these tests in this order.</summary>
        public bool saveXoe(List<xOets> tests_)
        {
            using (var dbSQL = new MySqlClientProxy())
            {
                // Every row of xoets is deleted, with no facility or other filter, so the given
                // list becomes the whole table.
                bool ok = dbSQL.Delete("Delete From xoets");
                foreach (xOets t in tests_)
                {
                    dbSQL.ClearParameters();
                    dbSQL.AddWithValue("@Code", t.xoe_tscode);
                    dbSQL.AddWithValue("@Order", t.xor_order);
                    ok &= dbSQL.Insert("Insert Into xoets (xoe_tscode, xoe_order, lastmodified) Values (@Code, @Order, Now())") > 0;
                }
                return ok;
            }
        }
    }

    /// <summary>Where the report layouts are: programDataPath\Reports\&lt;report&gt;.rpt.</summary>
    public class ReportDataHelper
    {
        public string returnItemPath(ReportDataType type_)
        {
            // The enum name becomes the file name; for example, QCGraph gives
            // programDataPath\Reports\QCGraph.rpt. A null programDataPath yields the relative path
            // Reports\QCGraph.rpt.
            return Path.Combine(GlobalData.Instance.programDataPath ?? string.Empty, "Reports", type_ + ".rpt");
        }

        /// <summary>Fills the lab header fields of a report's Header row (those it has) from the facility.</summary>
        public void setReportHeader(DataRow row_, int? facility_)
        {
            DataTable dt = Records.Table("Select fname, faddr1, fcity, fstate, fzip, fphone From facilities Where fid = @P", facility_);
            // With no facility row, the header row is left untouched.
            if (dt.Rows.Count == 0) return;
            // Each pair links a header column to a facilities column. Only columns present in the
            // row's table are set, so a header without a Phone column simply skips it.
            string[,] map = { { "Facility", "fname" }, { "Address", "faddr1" }, { "City", "fcity" }, { "State", "fstate" }, { "Zip", "fzip" }, { "Phone", "fphone" } };
            for (int i = 0; i < map.GetLength(0); i++)
                if (row_.Table.Columns.Contains(map[i, 0]))
                    row_[map[i, 0]] = dt.Rows[0][map[i, 1]];
        }

        /// <summary>The QC report layout of a QC report format (PDF and NONE: the tabular one).</summary>
        public static ReportDataType FromQcType(xLab.Enums.QcReportFormats format_)
        {
            switch (format_)
            {
                case xLab.Enums.QcReportFormats.Graphic: return ReportDataType.QCGraph;
                case xLab.Enums.QcReportFormats.Tabular_Graphic: return ReportDataType.QCBoth;
                // Every other format, PDF and NONE among them, falls back to the tabular layout.
                default: return ReportDataType.QCTab;
            }
        }
    }
    #endregion

    /// <summary>A light of the status line (statusline), which a device shows its state on.</summary>
    public class StatusLine : LabRecord
    {
        public NullableInt32Container sl_idx = new NullableInt32Container();
        public StringContainer sl_name = new StringContainer();
        public StringContainer sl_text = new StringContainer();
        public StringContainer sl_dialog = new StringContainer();
        public StringContainer sl_dialogtype = new StringContainer();
        public NullableInt32Container facility = new NullableInt32Container();
    }

    public class StatusLineHelper
    {
        /// <summary>The light of that name, null when there is none.</summary>
        public StatusLine ReadStatusLine(string name_)
        {
            // When several lights share a name, the first row returned is used.
            return Records.All<StatusLine>("Select * From statusline Where sl_name = @P", name_).FirstOrDefault();
        }

        public bool WriteStatusLine(StatusLine line_)
        {
            // sl_idx is the key Records.Save uses to tell an existing light from a new one.
            return Records.Save("statusline", line_, "sl_idx");
        }
    }
}
