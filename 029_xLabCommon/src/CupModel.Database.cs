/*
 * Loads cups, with their ctests and cresults, from wide MySQL LEFT JOIN queries and writes cup
 * trees back according to each DTO's eStatus. The read paths run one joined query and split the
 * flat rows into distinct cups, ctests and cresults with DataRowComparer and the create* mappers,
 * then attach each cup's container through SampleContainerModel. The write paths act on a cup's
 * Status (Add, OnlyChanged, Deleted) and then on its children's, over one MySqlClientProxy. They
 * build parameterized SET clauses through SetQuery, SetCtQuery and SetCrQuery, each of which
 * clears the proxy's parameters first. Most methods log a failure and record it in the static
 * Status field instead of throwing, so callers check the return value and Status. CrStatus folds
 * the per-row result statuses into one composite status per result.
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using prineTia.Framework;
using xLab.Common;
using xLab.Enums;
using MySqlClient;
using static xLab.Common.QSCommonEnv;
using WebPortal.Types;

namespace xLab.Common
{
    /// <summary>
    /// The database-facing members are all static; the only instance state is Dto and lDto, and the
    /// readers use a fresh instance's lDto as the list they fill and return.
    /// </summary>
    public class CupModel
    {
        /// <summary>
        /// GetCups returns this list object itself, so a change made by one caller shows up for
        /// every other caller.
        /// </summary>
        public static List<CupDto> Cups = new List<CupDto>();
        /// <summary>
        /// Outcome of the latest database call, shared by all callers. Most public methods replace
        /// it with a new DataBaseStatus on entry and set Error plus a message in their catch block,
        /// so it only describes the most recent call.
        /// </summary>
        public static DataBaseStatus Status = new DataBaseStatus();
        public CupDto Dto { get; set; }


        public static CupModel Create() => new CupModel();
        /// <summary>
        /// Scratch list that the FromQuery overloads fill; they hand this same list object to the
        /// caller, who owns it from then on.
        /// </summary>
        public List<CupDto> lDto { get; set; } = new List<CupDto>();
        public CupModel()
        {
 
        }

        public static List<CupDto> GetCups()
        {
           // Returns the shared static list, not a copy.
           return Cups;
        }


        /// <summary>
        /// Maps one joined row to a CupDto with the row-extension converters; ctlist, crlist and
        /// container stay empty here and are filled by the caller from other rows.
        /// </summary>
        private static CupDto createCup(DataRow dr)
        {
            CupDto cup = new CupDto()
            {
                cup_idx = dr.ToInt("cup_idx"),
                cup_sid = dr.ToInt("cup_sid"),
                cup_container = dr.ToInt("cup_container"),
                cup_id = dr.ToDbString("cup_id"),
                cup_seq = dr.ToDbString("cup_seq"),
                cup_traycup = dr.ToDbString("cup_traycup"),
                cup_wid = dr.ToInt("cup_wid"),
                cup_dtcollected = dr.DbToDateTime("cup_dtcollected"),
                cup_collected = dr.ToBool("cup_collected"),
                cup_status = dr.ToDbString("cup_status"),
                cup_stype = dr.ToInt("cup_stype"),
                res_composit = dr.ToDbString("res_composit"),
                cup_referenceby = dr.ToInt("cup_referenceby"),
                cup_instrument = dr.ToInt("cup_instrument"),
                cup_containerid = dr.ToInt("cup_containerid"),
                Status = eStatus.None,  // None indicate this record was loaded from database
            };
            return cup;
        }
        /// <summary>
        /// Maps the ctests columns of one joined row; the callers pass only rows whose ct_tsid is
        /// not null.
        /// </summary>
        private static CtestsDto createCtest(DataRow dr)
        {
            CtestsDto ctest = new CtestsDto()
            {
                ct_idx = dr.ToInt("ct_idx"),
                ct_tsid = dr.ToInt("ct_tsid"),
                ct_oid = dr.ToInt("ct_oid"),
                ct_cup = dr.ToInt("ct_cup"),
                ct_dwn = dr.ToDbString("ct_dwn"),
                ct_status = dr.ToDbString("ct_status"),
                ct_wid = dr.ToInt("ct_wid"),
                ct_dtdwn = dr.DbToDateTime("ct_dtdwn"),
                Status = eStatus.None,  // None indicate this record was loaded from database
            };
            return ctest;
        }
        /// <summary>
        /// Besides mapping the cresults columns, this runs one TestModel.FromRid call per row for
        /// cr_rsid and copies that result's rs_type, rs_code and rs_name onto the cresult.
        /// </summary>
        private static CresultsDto createCresult(System.Data.DataRow dr)
        {
            var rsult = TestModel.FromRid(dr.ToInt("cr_rsid"), false);
            CresultsDto cresult = new CresultsDto()
            {
                cr_idx = dr.ToInt("cr_idx"),
                cr_cup = dr.ToInt("cr_cup"),
                cr_rid = dr.ToInt("cr_rid"),
                cr_status = dr.ToDbString("cr_status"),
                cr_dwn = dr.ToDbString("cr_dwn"),
                cr_rsid = dr.ToInt("cr_rsid"),
                cr_rstatus = dr.ToDbString("cr_rstatus"),
                cr_wid = dr.ToInt("cr_wid"),
                cr_comment = dr.ToDbString("cr_comment"),
                cr_refrng = dr.ToDbString("cr_refrng"),
                cr_resflag = dr.ToDbString("cr_resflag"),
                cr_units = dr.ToDbString("cr_units"),
                cr_ctest = dr.ToInt("cr_ctest"),
                cr_raw = dr.ToDbString("cr_raw"),
                cr_dtdwn = dr.DbToDateTime("cr_dtdwn"),
                cr_resultrequired = dr.ToBool("cr_resultrequired"),
                rs_type = rsult.rs_type,
                rs_code = rsult.rs_code,
                rs_name = rsult.rs_name,

                Status = eStatus.None,  // None indicate this record was loaded from database
            };
            return cresult;
        }


        /// <summary>
        /// Runs the query and returns the raw joined DataTable, handing the cups built from it back
        /// through list. list is created first, so it is empty but never null when there are no
        /// rows or when an exception occurs; on an exception the returned table is a new empty one
        /// and Status is set to Error.
        /// </summary>
        public static DataTable FromQuery(string sQuery_, out List<CupDto> list)
        {
            list = new List<CupDto>();
            CupModel cx;

            try
            {
                Status = new DataBaseStatus();
                // Each read opens its own MySqlClientProxy, which is disposed when the using block
                // ends.
                using (var dbSQL = new MySqlClient.MySqlClientProxy())
                {
                    cx = new CupModel();
                    cx.lDto.Clear();

                    DataTable dt = dbSQL.DtQuery(sQuery_);
                    // With no rows the raw empty table comes back and list stays the empty list
                    // created above.
                    if (dt.Rows.Count == 0)
                        return dt;

                    // The two LEFT JOINs repeat a cup once per ctest and cresult pair. For
                    // example, a cup with 2 ctests and 3 cresults yields 6 rows, and this step
                    // keeps one of them per cup_idx. Rows with a null cup_idx are skipped.
                    var cupDt = dt.AsEnumerable().Where(d => d.Field<int?>("cup_idx") != null).Distinct(new DataRowComparer(new string[] { "cup_idx" })).CopyToDataTable();

                    foreach (DataRow dr in cupDt.Rows)
                    {
                        var cup = createCup(dr);
                        cx.lDto.Add(cup);

                        // Distinct on ct_tsid keeps one ctest per test for this cup, because the
                        // result join repeats every ctest once per cresult. A cup with no ctests
                        // gets an empty table, so it still loads with an empty list.
                        var ctRows = dt.AsEnumerable().Where(d => d.Field<int?>("ct_tsid") != null && d.Field<int?>("cup_idx") == cup.cup_idx)
                                                    .Distinct(new DataRowComparer(new string[] { "ct_tsid" })).ToList();
                        var ctDt = ctRows.Any() ? ctRows.CopyToDataTable() : new DataTable();
                        foreach (DataRow dr1 in ctDt.Rows)
                        {
                            cup.ctlist.Add(createCtest(dr1));
                        }

                        // Distinct on cr_rid removes duplicates caused by the ctest join. As with
                        // ctests, a cup with no results gets an empty list.
                        var crRows = dt.AsEnumerable().Where(d => d.Field<int?>("cr_idx") != null && d.Field<int?>("cup_idx") == cup.cup_idx)
                                                    .Distinct(new DataRowComparer(new string[] { "cr_rid" })).ToList();
                        var crDt = crRows.Any() ? crRows.CopyToDataTable() : new DataTable();
                        foreach (DataRow dr2 in crDt.Rows)
                        {
                            var rsult = createCresult(dr2);
                            cup.crlist.Add(createCresult(dr2));
                        }
                        
                        // Each cup triggers its own container query, here after its children are
                        // loaded.
                        cup.container = SampleContainerModel.FromCupId(cup.cup_idx);
                    }
                    // list is replaced only on success; every other exit leaves the empty list
                    // created at the start.
                    list = cx.lDto;
                    return dt;
                }
            }
            catch (Exception ex)
            {
                // The failure is logged and recorded in Status and turned into an empty table
                // instead of reaching the caller.
                xLog.logEvnt(xLogger.ErrorType.Database, "CupModel-FromQuery", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "CupModel-FromQuery, " + ex.Message;

                return new DataTable();
            }
        }

        /// <summary>
        /// This is the list-returning reader used by most of the other readers. When fCheckLocked
        /// is true it drops cups whose sample is locked. When dto_ is given, cresults are
        /// restricted to and enriched from the sample's own result list. It returns an empty list
        /// when there are no rows, when every cup is skipped, or on an exception, in which case
        /// Status is set to Error.
        /// </summary>
        public static List<CupDto> FromQuery(string query, bool fCheckLocked = true, SampleDto dto_ = null)
        {
            CupModel cx;

            try
            {
                Status = new DataBaseStatus();
                using (var dbSQL = new MySqlClient.MySqlClientProxy())
                {
                    cx = new CupModel();
                    cx.lDto.Clear();

                    DataTable dt = dbSQL.DtQuery(query);
                    if (dt.Rows.Count == 0)
                        return new List<CupDto>();

                    var cupDt = dt.AsEnumerable().Where(d => d.Field<int?>("cup_idx") != null).Distinct(new DataRowComparer(new string[] { "cup_idx" })).CopyToDataTable();

                    foreach (DataRow dr in cupDt.Rows)
                    {
                        var cup = createCup(dr);
                        if (fCheckLocked) {
                            // A locked sample's cup is skipped before its container is loaded or
                            // it is added, so the caller never sees it.
                            if (LockingModel.IsLocked(cup.cup_sid, LockType.LSample)) {
                                continue;
                            }
                        }
                        // Unlike the DataTable overload, this attaches the container before the
                        // children are read.
                        cup.container = SampleContainerModel.FromCupId(cup.cup_idx);
                        cx.lDto.Add(cup);

                        // This starts as an empty table because CopyToDataTable throws on a
                        // sequence with no rows; the Any check below decides whether to copy.
                        DataTable ctDt = new DataTable();
                        // Keeps one row per ct_tsid for this cup, because each ctest appears once
                        // for every joined cresult.
                        IEnumerable<DataRow> tmp = dt.AsEnumerable().Where(d => d.Field<int?>("ct_tsid") != null && d.Field<int?>("cup_idx") == cup.cup_idx)
                                                    .Distinct(new DataRowComparer(new string[] { "ct_tsid" }));
                        if (tmp.Any()) {
                            ctDt = tmp.CopyToDataTable();
                        }
                        foreach (DataRow dr1 in ctDt.Rows)
                        {
                            cup.ctlist.Add(createCtest(dr1));
                        }

                        DataTable crDt = new DataTable();
                        // Keeps one row per cr_rid for this cup, which collapses the copies
                        // produced by the ctests join.
                        var tmp1 = dt.AsEnumerable().Where(d => d.Field<int?>("cr_idx") != null && d.Field<int?>("cup_idx") == cup.cup_idx)
                                                    .Distinct(new DataRowComparer(new string[] { "cr_rid" }));
                        if (tmp1.Any()) {
                            crDt = tmp1.CopyToDataTable();
                        }

                        foreach (DataRow dr2 in crDt.Rows)
                        {
                            // Without a sample, every distinct cresult is kept with the rs_ values
                            // that createCresult took from TestModel.
                            if (dto_ == null)
                            {
                                var rsult = createCresult(dr2);
                                cup.crlist.Add(createCresult(dr2));
                            }
                            else
                            {
                                // With a sample, a cresult is kept only if the sample's resultList
                                // has an entry whose r_id equals cr_rid. For example, with
                                // resultList holding r_id 5 and 7, a row with cr_rid 9 is dropped.
                                // The matched entry then replaces rs_code, rs_name and rs_type and
                                // becomes resultdata.
                                var resultData = dto_.resultList.Find(r => r.r_id == dr2.ToInt("cr_rid"));
                                if (resultData != null) {
                                    var cresult = createCresult(dr2);
                                    cresult.rs_code = resultData.rs_code;
                                    cresult.rs_name = resultData.rs_name;
                                    cresult.rs_type = (int)resultData.r_type;
                                    cresult.resultdata = resultData;

                                    cup.crlist.Add(cresult);
                                }
                            }
                        }
                    }
                    return cx.lDto;
                }
            }
            catch (Exception ex)
            {
                xLog.logEvnt(xLogger.ErrorType.Database, "CupModel-FromQuery", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "CupModel-FromQuery, " + ex.Message;

                return new List<CupDto>();
            }
        }

        /// <summary>
        /// Loads every cup of the sample without the lock check, with cresults matched against
        /// dto_.resultList. The ct.ct_idx IS NOT NULL condition leaves out cups that have no
        /// ctests.
        /// </summary>
        public static List<CupDto> Initialize(SampleDto dto_)
        {
            var query = string.Format("Select *\r\nFrom cups c\r\nLeft Join ctests ct on ct.ct_cup = c.cup_idx\r\nLeft Join cresults cr on cr.cr_cup = c.cup_idx\r\nLEFT JOIN results r ON r_id = cr.cr_rid\r\nwhere c.cup_sid = {0}\r\nAND ct.ct_idx IS NOT NULL\r\nOrder By c.cup_idx, ct.ct_idx, cr.cr_idx", dto_.s_id);
            return FromQuery(query, false, dto_);
        }
        /// <summary>
        /// Finds a cup by its container text on one instrument, and what it returns tells the cases
        /// apart. It returns null when the instrument's reference mode is not handled or nothing
        /// matches. It returns a new empty CupDto on an exception, with Status set to Error.
        /// Otherwise it returns the mapped cup.
        /// </summary>
        public static CupDto ReadCupSid(string container_, InstrumentDto inst_)
        {
            try
            {
                Status = new DataBaseStatus();
                CupDto cup = null;
                using (var dbSQL = new MySqlClient.MySqlClientProxy())
                {
                    // Uses the same four-table join as the other readers; only the WHERE clause
                    // built below differs.
                    var sQuery = "Select *\r\nFrom cups c\r\nLeft Join ctests ct on ct.ct_cup = c.cup_idx\r\nLeft Join cresults cr on cr.cr_cup = c.cup_idx\r\nLEFT JOIN results r ON r_id = cr.cr_rid\r\n";

                    var sLine = "WHERE ";
                    // The instrument's reference mode picks the cups column compared with
                    // container_: Accession, Container and Sequence use cup_id, while TrayCup uses
                    // cup_traycup.
                    switch ((WorkstationRefBy)inst_.inst_referenceby)
                    {
                        case WorkstationRefBy.Accession:
                        case WorkstationRefBy.Container:
                        case WorkstationRefBy.Sequence:
                            sLine += " `cup_id` = @Container\r\nAND\r\n    `cup_instrument` = @Instrument\r\n";
                            break;
                        case WorkstationRefBy.TrayCup:
                            sLine += " `cup_traycup` = @Container\r\nAND\r\n    `cup_instrument` = @Instrument\r\n";
                            break;
                        default:

                            // Any other mode returns before a query is run.
                            return null;
                    }
                    sQuery += sLine;


                    // The container text and instrument id go in as parameters, so container_ is
                    // not placed into the SQL text.
                    dbSQL.ClearParameters();
                    dbSQL.SetAndAdd("@Container", container_, dbSQL);
                    dbSQL.SetAndAdd("@Instrument", inst_.inst_id, dbSQL);

                    DataTable dt = dbSQL.DtQuery(sQuery);
                    
                    if (dt.Rows.Count == 0) {
                        return null;
                    }

                    var cupDt = dt.AsEnumerable().Where(d => d.Field<int?>("cup_idx") != null).Distinct(new DataRowComparer(new string[] { "cup_idx" })).CopyToDataTable();

                    // cup is reassigned for each distinct cup_idx, so when several cups match, the
                    // one from the last distinct row is returned; the query has no ORDER BY to fix
                    // which one that is.
                    foreach (DataRow dr in cupDt.Rows)
                    {
                        cup = createCup(dr);

                        var ctRows = dt.AsEnumerable().Where(d => d.Field<int?>("ct_tsid") != null && d.Field<int?>("cup_idx") == cup.cup_idx)
                                                    .Distinct(new DataRowComparer(new string[] { "ct_tsid" })).ToList();
                        var ctDt = ctRows.Any() ? ctRows.CopyToDataTable() : new DataTable();
                        foreach(DataRow dr1 in ctDt.Rows)
                        {
                            cup.ctlist.Add(createCtest(dr1));
                        }

                        var crRows = dt.AsEnumerable().Where(d => d.Field<int?>("cr_idx") != null && d.Field<int?>("cup_idx") == cup.cup_idx)
                                                    .Distinct(new DataRowComparer(new string[] { "cr_rid" })).ToList();
                        var crDt = crRows.Any() ? crRows.CopyToDataTable() : new DataTable();
                        foreach (DataRow dr2 in crDt.Rows)
                        {
                            cup.crlist.Add(createCresult(dr2));
                        }
                        cup.container = SampleContainerModel.FromCupId(cup.cup_idx);
                    }
                    return cup;
                }
            }
            catch (Exception ex)
            {
                xLog.logEvnt(xLogger.ErrorType.Database, "CupModel-ReadCupSid", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "CupModel-ReadCupSid, " + ex.Message;

                return new CupDto();
            }
        }


        /// <summary>
        /// Loads one cup by cup_idx through the list FromQuery without a sample, so its cresults
        /// carry the TestModel values. A new empty CupDto, not null, comes back when no row
        /// matches, when the cup's sample is locked and fCheckLock is true, or when the query
        /// fails.
        /// </summary>
        public static CupDto FromId(int? id_, bool fCheckLock = true)
        {
            var query = string.Format("Select *\r\nFrom cups c\r\nLeft Join ctests ct on ct.ct_cup = c.cup_idx\r\nLeft Join cresults cr on cr.cr_cup = c.cup_idx\r\nLEFT JOIN results r ON r_id = cr.cr_rid\r\nwhere c.cup_idx = {0}\r\nOrder By c.cup_idx, ct.ct_idx, cr.cr_idx", id_);
            var list = FromQuery(query, fCheckLock);
            if (list.Count == 0)
                return new CupDto();
            else
                return list[0];
        }

        /// <summary>
        /// Reads a workstation's cups whose status differs from status_. Because status_ is placed
        /// into the SQL text, its backslashes and single quotes are doubled first. A null status_
        /// leaves an empty string literal in the comparison.
        /// </summary>
        public static List<CupDto> ReadWorkstationCups(WorkstationDto dtoWs, string status_)
        {
            var sQuery = string.Format("Select *\r\nFrom cups c\r\nLeft Join ctests ct on ct.ct_cup = c.cup_idx\r\nLeft Join cresults cr on cr.cr_cup = c.cup_idx\r\nLEFT JOIN results r ON r_id = cr.cr_rid\r\nwhere c.cup_wid = {0}\r\nAnd c.cup_status != '{1}' \r\nOrder By c.cup_idx, ct.ct_idx, cr.cr_idx",
                dtoWs.Id, status_?.Replace("\\", "\\\\").Replace("'", "''"));
            return FromQuery(sQuery);
        }

        /// <summary>
        /// Builds the query for this reader. It keeps rows whose cr_dtdwn still equals the fixed
        /// literal, whose container's cont_dtReceived differs from it, and whose cr_rstatus is
        /// neither O nor D. It also requires a non-null cr_rid, a workstation type equal to one of
        /// the two formatted values, and an instrument with no inst_reflab. The rows then go
        /// through the list FromQuery with its default lock check.
        /// </summary>
        public static List<CupDto> ReadCupsToDownload()
        {
            try
            {
                Status = new DataBaseStatus();
                using (var dbSQL = new MySqlClient.MySqlClientProxy())
                {
                    var sQuery = string.Format("SELECT c.*,\r\n" +
                                               "cr.cr_idx, cr.cr_cup, cr.cr_rid, cr.cr_status, cr.cr_dtdwn, cr.cr_rsid,cr_resultrequired,\r\n" +
                                               "cr.cr_rstatus, cr.cr_wid, cr.cr_comment, cr.cr_refrng, cr.cr_resflag,\r\n" +
                                               "cr.cr_units, cr.cr_ctest, cr.cr_raw, cr.cr_dwn,\r\n" +
                                               "ws.w_id,ws.w_code,ws.w_name, ws.w_instrument,ws.w_type,ws.w_status,ws.w_facility,ws.w_download,ws.w_referenceby,ws.w_sampletype,\r\n" +
                                               "ins.inst_id,ins.inst_type,inst_referenceby,ins.inst_attributes,ins.inst_devid,ins.inst_wstype,\r\n" +
                                               "ct.*\r\n" +
                                               "    FROM cups AS c\r\n" +
                                               "    LEFT JOIN ctests ct ON ct.ct_cup = c.cup_idx\r\n" +
                                               "    LEFT JOIN cresults AS cr ON cr.cr_cup = c.cup_idx \r\n" +
                                               "    LEFT JOIN workstations AS ws ON ws.w_id = c.cup_wid \r\n" +
                                               "    LEFT JOIN instruments AS ins ON ins.inst_id = c.cup_instrument\r\n" +
                                               "    LEFT JOIN container ctr ON ctr.cont_id = c.cup_id\r\n" +
                                               "    WHERE cr.cr_dtdwn = '0001-01-01 00:00:00'\r\n" +
                                               "    AND ctr.cont_dtReceived != '0001-01-01 00:00:00'\r\n" +
                                               "    AND cr.cr_rstatus NOT IN ('O','D')\r\n" +
                                               "    AND cr.cr_rid IS NOT NULL\r\n" +
                                               "    AND ws.w_type IN ({0},{1})\r\n" +
                                               "    AND ins.inst_reflab IS NULL", 1, 2);
                    // FromQuery opens its own connection and catches its own errors, so a failure
                    // there sets Status and yields an empty list rather than reaching the catch
                    // below.
                    return FromQuery(sQuery);
                }
            }
            catch (Exception ex)
            {
                xLog.logEvnt(xLogger.ErrorType.Database, "CupModel-ReadCupsToDownload", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "CupModel-ReadCupsToDownload, " + ex.Message;

                return new List<CupDto>();
            }
        }

        /// <summary>
        /// Counts the ctests rows for the test that join to a cup and returns true for any count
        /// above zero. There is no try/catch here, so a database error reaches the caller and
        /// Status is not touched.
        /// </summary>
        public static bool AnyCupsContainTest(int? testid)
        {
            using (var dbSQL = new MySqlClient.MySqlClientProxy())
            {
                var sQuery = string.Format("\r\nSELECT\r\nCOUNT(*)\r\nFROM\r\ncups c\r\nLEFT JOIN ctests ct ON ct.ct_cup = c.cup_idx\r\nWHERE ct.ct_tsid = {0}\r\n", testid);
                if (dbSQL.GetScalarInt(sQuery) > 0)
                    return true;

                return false;
            }
        }

        /// <summary>
        /// Groups the cup's cresults by cr_rsid and returns one entry per group. Each entry holds
        /// the composite status, folded from the group's cr_rstatus values by
        /// CresultCompositStatus, and that method's raw value when the composite is S.
        /// </summary>
        public static List<ResultCompositStatus> CupResultCompositStatus(CupDto cup)
        {
            List<ResultCompositStatus> list = new List<ResultCompositStatus>();
            // get distinct result
            DataTable cupDt = cup.crlist.ToDataTable();
            // One row per cr_rsid serves as the group key; the filter below collects the whole
            // group for that key.
            DataTable resultDt = cupDt.AsEnumerable().Distinct(new DataRowComparer(new string[] { "cr_rsid" })).CopyToDataTable();

            string status = string.Empty;
            foreach (DataRow dr in resultDt.Rows)
            {
                string msg = "Cup:" + cup.cup_id + " Result:" + dr.ToDbString("rs_code");
                var tmp = cupDt.AsEnumerable()
                        .Where(r => r.Field<int>("cr_rsid") == dr.ToInt("cr_rsid"))
                        .CopyToDataTable();

                string value;
                status = CresultCompositStatus(tmp, out value);
                list.Add(new ResultCompositStatus() { cr_rsid = dr.ToInt("cr_rsid"), value = value, CompositStatus = status });
                
            }
            return list;
        }

        /// <summary>
        /// Folds the rows' cr_rstatus values in row order through CrStatus, starting from O. Value_
        /// is set only when the final status is S, taken from cr_raw of the first row whose
        /// cr_rstatus is S; in every other case it stays empty.
        /// </summary>
        public static string CresultCompositStatus(DataTable dt_, out string Value_)
        {
            Value_ = string.Empty;
            string status = "O";
            foreach (DataRow dr in dt_.Rows)
            {
                status =  CrStatus(status, dr.ToDbString("cr_rstatus"));
            }

            if (status == "S")
            {
                var rows = dt_.Select("cr_rstatus = 'S'");
                if (rows.Length != 0)
                    Value_ = rows[0].ToDbString("cr_raw");
            }
            return status;
        }

        /// <summary>
        /// Combines the running composite with one row's status. O and D never change it, and C
        /// replaces only O. S replaces O, C or D. V always wins, and R wins unless the composite is
        /// already V. An unlisted status leaves it unchanged. Examples: C, S, R goes O to C to S to
        /// R; S then C stays S; V then R stays V.
        /// </summary>
        private static string CrStatus(string composit, string status)
        {
            switch (status)
            {
                case "O":
                    return composit;
                case "C":
                    if (composit == "O")
                        return status;
                    break;
                case "S":
                    if (composit == "O" || composit == "C" || composit == "D")
                        return status;
                    break;
                case "D":
                    return composit;
                case "R":
                    if (composit == "V")
                        return composit;
                    else
                        return status;
                case "V":
                    return status;
            }
            return composit;
        }
        /// <summary>
        /// Marks a cup, and the orders and results that only this cup carries, as deleted in the
        /// patient's in-memory sample, then saves the whole sample through
        /// SampleModel.InsertOrUpdate. Nothing happens if no visit of dtoPatient_ has a sample
        /// whose s_id equals the cup's cup_sid.
        /// </summary>
        public static void DeleteCup(CupDto dto_, PatientDto dtoPatient_, bool fRemoveAll = false)
        {
            SampleDto sample = null;
            foreach (VisitDto visit in dtoPatient_.Visits)
            {
                sample = visit.Samples.Find(s => s.s_id == dto_.cup_sid);
                if (sample != null)
                {
                    break;
                }
            }
            if (sample == null)
                return;

            // For a sample whose s_status is U, affected orders and results get eStatus.Deleted;
            // otherwise they get eStatus.Changed. In both cases their own status field is set to
            // D.
            bool fOrdered = (sample.s_status == "U");

            // Mark Cup Tests as not Ordered .. IF only in this cup
            foreach (CtestsDto test in dto_.ctlist)
            {
                OrderDto orderDto = sample.SampleOrders.Find(o => o.o_id == test.ct_oid);
                if (orderDto != null)
                {
                    // An order stays if another cup of the sample has a ctest for the same test
                    // whose ct_status is not D, unless fRemoveAll forces deletion. Orders are
                    // found by ct_oid, so a ctest with no matching order is left untouched.
                    if (!otherCupsContainTest(sample, test.ct_tsid, dto_.cup_idx) || fRemoveAll) {
                        orderDto.o_status = "D";
                        test.Status = eStatus.Deleted;
                        test.ct_status = "D";
                        if (fOrdered)
                            orderDto.Status = eStatus.Deleted;
                        else
                            orderDto.Status = eStatus.Changed;
                    }
                }
            }
            // only remove result if not in another cup
            foreach (CresultsDto result in dto_.crlist)
            {
                // Results are matched by r_rsid against cr_rsid and skipped when the sample has no
                // such result.
                var dtoResult = sample.resultList.Find(r => r.r_rsid == result.cr_rsid);
                if (dtoResult == null)
                    continue;

                if (!OtherCupsContainResult(sample, result.cr_rsid, dto_.cup_idx) || fRemoveAll) {
                    dtoResult.r_status = "D";
                    if (fOrdered)
                        dtoResult.Status = eStatus.Deleted;
                    else
                        dtoResult.Status = eStatus.Changed;
                }
            }

            // The sample's own copy is looked up by cup_idx because dto_ need not be the same
            // object as the entry in sample.cuplist; only the entry in the list is marked Deleted.
            CupDto cup = sample.cuplist.Find(c => c.cup_idx == dto_.cup_idx);
            if (cup != null) {
                cup.Status = eStatus.Deleted;
            }
            sample.Status = eStatus.Changed;

            // When no cup in the sample is left undeleted, the sample's s_status becomes C.
            CupDto nonDeletedCup = sample.cuplist.Find(c => c.Status != eStatus.Deleted);
            if (nonDeletedCup == null)
                sample.s_status = "C";
            SampleModel.InsertOrUpdate(sample);
        }
        /// <summary>
        /// Writes only the cups row, through an UPDATE keyed on cup_idx. Ctests, cresults and the
        /// container are not touched, and no Status flags change. It returns false and sets Status
        /// on an exception.
        /// </summary>
        public static bool UpdateCupOnly(CupDto dto)
        {
            try
            {
                Status = new DataBaseStatus();
                using (var dbSQL = new MySqlClient.MySqlClientProxy())
                {
                    return dbSQL.Update(SetQuery(dto, dbSQL, "Update cups ", false));
                }
            }
            catch (Exception ex)
            {
                xLog.logEvnt(xLogger.ErrorType.Database, "CupModel-UpdateCupOnly", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "CupModel-UpdateCupOnly, " + ex.Message;
                return false;
            }
        }
        /// <summary>
        /// Saves every cup of the sample over one connection, acting on each cup's Status. Any
        /// exception, including the ones thrown here when a child write fails, is logged and turned
        /// into false. Cups handled before the failure stay written.
        /// </summary>
        public static bool InsertOrUpdate(SampleDto dtoSample)
        {
            try
            {
                using (var dbSQL = new MySqlClient.MySqlClientProxy())
                {
                    int Count = dtoSample.cuplist.Count;
                    for (int num = 0; (num) < (Count); num = num + 1)
                    {
                        // Parameters are cleared for each cup so values from the previous cup's
                        // statements do not carry over.
                        dbSQL.ClearParameters();
                        var dto_ = dtoSample.cuplist[num];
                        switch (dto_.Status)
                        {
                            case eStatus.Add:
                                // A new cup takes the sample's s_id as its cup_sid before its
                                // identifiers are derived.
                                dto_.cup_sid = dtoSample.s_id;
                                switch ((WorkstationRefBy)dto_.cup_referenceby)
                                {
                                    // Accession mode reuses the sample's accession number as
                                    // cup_id.
                                    case WorkstationRefBy.Accession:
                                        dto_.cup_id = dtoSample.s_accno;
                                        break;
                                    // Container mode copies cont_id, cont_idx and cont_contid from
                                    // the sample container whose guid matches the cup's
                                    // container_guid. If none matches, the exception aborts the
                                    // rest of the save.
                                    case WorkstationRefBy.Container:
                                        SampleContainerDto container = null;
                                        if (dto_.cup_container == null)
                                        {
                                            container = dtoSample.containerList.Find(c => c.guid == dto_.container_guid);

                                            
                                        }
                                        else
                                        {
                                            container = dtoSample.containerList.Find(c => c.guid == dto_.container_guid);
                                        }

                                        if (container == null) throw new Exception("Failed to find container");
                                        dto_.cup_id = container.cont_id;
                                        dto_.cup_containerid = container.cont_idx;
                                        dto_.cup_container = container.cont_contid;

                                        break;
                                    // Sequence and TrayCup leave cup_id as the caller set it.
                                    case WorkstationRefBy.Sequence:
                                        break;
                                    case WorkstationRefBy.TrayCup:
                                        break;
                                }
                                // This runs for every reference mode, not only Container. If no
                                // container has this cup's guid, the cup keeps its cup_containerid.
                                var SampleContainer = dtoSample.containerList.Find(c => c.guid == dto_.container_guid);
                                dto_.cup_containerid = SampleContainer?.cont_idx ?? dto_.cup_containerid;
                                // Insert returns the new cup_idx. A negative value throws into the
                                // catch, and zero returns false without handling the remaining
                                // cups.
                                dto_.cup_idx = dbSQL.Insert(SetQuery(dto_, dbSQL, "Insert Into cups ", true));
                                if (dto_.cup_idx < 0)
                                    throw new Exception("Failed to Insert Cup: " + dto_.cup_id);

                                if (dto_.cup_idx > 0)
                                {
                                    dto_.Status = eStatus.None;
                                    // Each child is stamped with the new cup_idx before it is
                                    // written so that its foreign key points at this cup; cresults
                                    // are written before ctests.
                                    foreach (CresultsDto result in dto_.crlist)
                                    {
                                        result.cr_cup = dto_.cup_idx;
                                        if (!InsertOrUpdateCresults(result, dbSQL)) {
                                            throw new Exception("Failed to Insert Cresult");
                                        }
                                    }
                                    foreach (CtestsDto ct in dto_.ctlist)
                                    {
                                        ct.ct_cup = dto_.cup_idx;
                                        // Each ctest takes the o_id of the sample order whose
                                        // o_testid equals its ct_tsid; with no match it keeps its
                                        // current ct_oid.
                                        var orderDto = dtoSample.SampleOrders.Find(o => o.o_testid == ct.ct_tsid);
                                        if (orderDto != null)
                                            ct.ct_oid = orderDto.o_id;
                                        if (!InsertOrUpdateCtests(ct, dbSQL)) {
                                            throw new Exception("Failed to Insert Ctest");
                                        }

                                    }
                                    // The container is saved only after every child write has
                                    // succeeded.
                                    SampleContainerModel.InsertOrUpdate(dto_.container);
                                    dto_.Status = eStatus.None;
                                }
                                else
                                    return false;
                                break;
                            // An update rewrites the cups row, then stamps cup_idx onto every
                            // child before writing them; a false Update returns false at once.
                            case eStatus.OnlyChanged:
                                if (dbSQL.Update(SetQuery(dto_, dbSQL, "Update cups ", false)))
                                {
                                    updateCupChildren(dto_);
                                    foreach (CresultsDto result in dto_.crlist)
                                    {
                                        if (!InsertOrUpdateCresults(result, dbSQL)) { 
                                            throw new Exception("Failed to Update Cresult");
                                        }
                                    }
                                    foreach (CtestsDto ct in dto_.ctlist)
                                    {
                                        if (!InsertOrUpdateCtests(ct, dbSQL)) {
                                            throw new Exception("Failed to Update CTest");
                                        }
                                    }

                                    dto_.Status = eStatus.None;
                                }
                                else
                                   return false;
                                break;
                            case eStatus.None:
                                break;
                            // Only the cups row is deleted here; the children are not written for
                            // a deleted cup, and its Status stays Deleted.
                            case eStatus.Deleted:
                                dbSQL.Delete(string.Format("Delete From cups Where cup_idx={0}", dto_.cup_idx));
                                break;
                            case eStatus.Unknown:
                                break;
                        }
                    }
                    // Returns true once every cup has been handled; cups with None or Unknown
                    // status are left alone.
                    return true;
                }
            }
            catch (Exception ex)
            {
                xLog.logEvnt(xLogger.ErrorType.Database, "CupModel-InsertOrUpdate", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "CupModel-InsertOrUpdate, " + ex.Message;
                return false;
            }
        }
        /// <summary>
        /// Saves a single cup with the same Status handling as the sample-wide overload, with these
        /// differences. Container mode draws a new cup_id from AutoNumberModel.GetNextCup for the
        /// cup's workstation instead of reading a sample container. Ctest order ids are not filled
        /// in. The container is saved on update but not on insert. Deleted returns the result of
        /// the DELETE.
        /// </summary>
        public static bool InsertOrUpdate(CupDto dto_, SampleDto dtoSample)
        {
            try
            {
                Status = new DataBaseStatus();
                using (var dbSQL = new MySqlClient.MySqlClientProxy())
                {

                    switch (dto_.Status)
                    {
                        case eStatus.Add:
                            dto_.cup_sid = dtoSample.s_id;
                            switch ((WorkstationRefBy)dto_.cup_referenceby)
                            {
                                case WorkstationRefBy.Accession:
                                    dto_.cup_id = dtoSample.s_accno;
                                    break;
                                case WorkstationRefBy.Container:
                                    dto_.cup_id = AutoNumberModel.GetNextCup(dto_.cup_wid);
                                    break;
                                case WorkstationRefBy.Sequence:
                                    break;
                                case WorkstationRefBy.TrayCup:
                                    break;
                            }
                            // Insert returns the new cup_idx; a value below zero throws into the
                            // catch, and zero returns false.
                            dto_.cup_idx = dbSQL.Insert(SetQuery(dto_, dbSQL, "Insert Into cups ", true));
                            if (dto_.cup_idx < 0)
                                throw new Exception("Failed to Insert Cup: " + dto_.cup_id);

                            if (dto_.cup_idx > 0)
                            {
                                dto_.Status = eStatus.None;

                                foreach (CresultsDto result in dto_.crlist)
                                {
                                    result.cr_cup = dto_.cup_idx;
                                    if (!InsertOrUpdateCresults(result, dbSQL)) {
                                        throw new Exception("Failed to Insert Cresult");
                                    }
                                }
                                foreach(CtestsDto ct in dto_.ctlist)
                                {
                                    ct.ct_cup = dto_.cup_idx;
                                    if (!InsertOrUpdateCtests(ct, dbSQL)) {
                                        throw new Exception("Failed to Insert Ctest");
                                    }
                                        
                                }
                                dto_.Status = eStatus.None;
                            }
                            else
                                return false;
                            break;
                        case eStatus.OnlyChanged:
                            if (dbSQL.Update(SetQuery(dto_, dbSQL, "Update cups ", false)))
                            {
                                updateCupChildren(dto_);

                                foreach (CresultsDto result in dto_.crlist)
                                {
                                    if (!InsertOrUpdateCresults(result, dbSQL)) {
                                        throw new Exception("Failed to Update Cresult");
                                    }
                                }
                                foreach (CtestsDto ct in dto_.ctlist)
                                {
                                    if (!InsertOrUpdateCtests(ct, dbSQL)) {
                                        throw new Exception("Failed to Update CTest");
                                    }
                                } 

                                SampleContainerModel.InsertOrUpdate(dto_.container);
                                dto_.Status = eStatus.None;
                            }
                            else
                                return false;
                            break;
                        case eStatus.None:
                            break;
                        case eStatus.Deleted:
                            return dbSQL.Delete(string.Format("Delete From cups Where cup_idx={0}", dto_.cup_idx));
                        case eStatus.Unknown:
                            break;
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                xLog.logEvnt(xLogger.ErrorType.Database, "CupModel-InsertOrUpdate", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "CupModel-InsertOrUpdate, " + ex.Message;
                return false;
            }
        }


        /// <summary>
        /// Deletes the cups rows one by one and stops at the first DELETE that fails, while earlier
        /// rows stay deleted. There is no return value, so callers read Status to learn of a
        /// failure.
        /// </summary>
        public static void Delete(List<CupDto> dtoList)
        {
            try
            {
                Status = new DataBaseStatus();
                using (var dbSQL = new MySqlClient.MySqlClientProxy())
                {
                    foreach (CupDto dto in dtoList)
                    {
                        if (!dbSQL.Delete(string.Format("Delete From cups Where cup_idx={0} ", dto.cup_idx)))
                            throw new Exception("Failed to Delete Cup " + dto.cup_id);
                    }
                }
            }
            catch (Exception ex)
            {
                xLog.logEvnt(xLogger.ErrorType.Database, "CupModel-Delete", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "CupModel-Delete, " + ex.Message;
            }
        }
        /// <summary>
        /// Copies the cup's cup_idx into every ctest's ct_cup and every cresult's cr_cup, so that
        /// children attached to an existing cup are written against it.
        /// </summary>
        private static void updateCupChildren(CupDto dtoCup)
        {
            foreach (var ct in dtoCup.ctlist)
                ct.ct_cup = dtoCup.cup_idx;

            foreach (var cr in dtoCup.crlist)
                cr.cr_cup = dtoCup.cup_idx;
        }

        /// <summary>
        /// Returns true when a cup of the sample other than cupIdx_ holds a cresult for result_
        /// whose cr_status is not D; the cup being removed is skipped by its cup_idx.
        /// </summary>
        private static bool OtherCupsContainResult(SampleDto sample_, int? result_, int? cupIdx_)
        {
            foreach (var cup in sample_.cuplist)
            {
                if (cup.cup_idx == cupIdx_)
                    continue;

                if (cup.crlist.Find(cr => cr.cr_rsid == result_ && cr.cr_status != "D") != null)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The same check for ctests: another cup holds a ctest whose ct_tsid equals test and whose
        /// ct_status is not D.
        /// </summary>
        private static bool otherCupsContainTest(SampleDto sample,  int? test, int? cupIdx_)
        {
            foreach(var cup in sample.cuplist)
            {
                if (cup.cup_idx == cupIdx_)
                    continue;

                if (cup.ctlist.Find(ct => ct.ct_tsid == test && ct.ct_status != "D") != null)
                    return true;
            }
            return false;
        }


        /// <summary>
        /// Writes one cresult on the caller's connection and throws on failure, so the calling cup
        /// save aborts into its catch. Add stores the new cr_idx and resets Status to None.
        /// OnlyChanged resets Status after a successful update. Deleted removes the row by cr_idx
        /// and keeps its Status. Other statuses do nothing.
        /// </summary>
        private static bool InsertOrUpdateCresults(CresultsDto dto_, MySqlClientProxy dbSQL)
        {
            dbSQL.ClearParameters();
            switch (dto_.Status)
            {
                case eStatus.Add:
                    dto_.cr_idx = dbSQL.Insert(SetCrQuery(dto_, dbSQL, "Insert Into cresults ", true));
                    if (dto_.cr_idx < 0)
                        throw new Exception("Failed to Insert Cresults");
                    dto_.Status = eStatus.None;
                    break;
                case eStatus.OnlyChanged:
                    if (!dbSQL.Update(SetCrQuery(dto_, dbSQL, "Update cresults ", false)))
                        throw new Exception("Failed to Update Cresults");
                    dto_.Status = eStatus.None;
                    break;
                case eStatus.Deleted:
                    if (!dbSQL.Delete(string.Format("Delete From cresults Where cr_idx = {0}", dto_.cr_idx)))
                        throw new Exception("Failed to Delete Cresults");
                    return true;
                default:
                    return true;
            }
            return true;
        }
    /// <summary>
    /// A standalone variant with its own connection, which returns false instead of throwing and
    /// sets Status only when an exception occurs. Statuses other than Add, OnlyChanged and Deleted
    /// return true without writing.
    /// </summary>
    public static bool InsertOrUpdateCresults(CresultsDto dto_)
        {
            try
            {
                Status = new DataBaseStatus();
                using (var dbSQL = new MySqlClient.MySqlClientProxy())
                {
                    switch (dto_.Status)
                    {
                        case eStatus.Add:
                            dto_.cr_idx = dbSQL.Insert(SetCrQuery(dto_, dbSQL, "Insert Into cresults ", true));
                            if (dto_.cr_idx < 0)
                                return false;
                            dto_.Status = eStatus.None;
                            break;
                        case eStatus.OnlyChanged:
                            if (!dbSQL.Update(SetCrQuery(dto_, dbSQL, "Update cresults ", false)))
                                return false;
                            dto_.Status = eStatus.None;
                            break;
                        case eStatus.Deleted:
                           return dbSQL.Delete(string.Format("Delete From cresults Where cr_idx = {0}",dto_.cr_idx));
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                xLog.logEvnt(xLogger.ErrorType.Database, "CupModel-InsertOrUpdateCresults", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "CupModel-InsertOrUpdateCresults, " + ex.Message;
                return false;
            }
        }
        /// <summary>
        /// The ctest counterpart of the private cresults writer: it shares the caller's connection
        /// and throws when an insert or update fails. The delete passes ct_idx as a parameter and
        /// returns the Delete result instead of throwing.
        /// </summary>
        private static bool InsertOrUpdateCtests(CtestsDto dto_, MySqlClientProxy dbSQL)
        {
            dbSQL.ClearParameters();
            switch (dto_.Status)
            {
                case eStatus.Add:
                    dto_.ct_idx = dbSQL.Insert(SetCtQuery(dto_, dbSQL, "Insert Into ctests ", true));
                    if (dto_.ct_idx < 0)
                        throw new Exception("Failed to Insert Ctest");
                    dto_.Status = eStatus.None;
                    break;
                case eStatus.OnlyChanged:
                    if(!dbSQL.Update(SetCtQuery(dto_, dbSQL, "Update ctests ", false)))
                        throw new Exception("Failed to Update Ctest");
                    break;
                case eStatus.Deleted:
                    string sQuery_ = "\r\nDELETE\r\nFROM\r\n    ctests\r\nWHERE\r\n    ct_idx = @IDX";
                    dbSQL.ClearParameters();
                    dbSQL.SetAndAdd("@IDX", dto_.ct_idx, dbSQL);
                    return dbSQL.Delete(sQuery_);
                default:
                    return true;
            }
            return true;
        }
        /// <summary>
        /// A standalone ctest writer with its own connection. OnlyChanged returns the Update result
        /// directly, Add resets Status to None only after a non-negative ct_idx, and exceptions
        /// become false with Status set.
        /// </summary>
        public static bool InsertOrUpdateCtests(CtestsDto dto_)
        {
            try
            {
                Status = new DataBaseStatus();
                using (var dbSQL = new MySqlClient.MySqlClientProxy())
                {
                    switch (dto_.Status)
                    {
                        case eStatus.Add:
                            dto_.ct_idx = dbSQL.Insert(SetCtQuery(dto_, dbSQL, "Insert Into ctests ", true));
                            if (dto_.ct_idx < 0)
                                return false;
                            dto_.Status = eStatus.None;
                            break;
                        case eStatus.OnlyChanged:
                            return dbSQL.Update(SetCtQuery(dto_, dbSQL, "Update ctests ", false));
                        case eStatus.Deleted:
                            string sQuery_ = "\r\nDELETE\r\nFROM\r\n    ctests\r\nWHERE\r\n    ct_idx = @IDX";
                            dbSQL.ClearParameters();
                            dbSQL.SetAndAdd("@IDX", dto_.ct_idx, dbSQL);
                            return dbSQL.Delete(sQuery_);
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                xLog.logEvnt(xLogger.ErrorType.Database, "CupModel-InsertOrUpdateCtests", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "CupModel-InsertOrUpdateCtests, " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Copies every cresult field. resultdata is copied through DResultsModel.Clone.
        /// </summary>
        public static CresultsDto Clone(CresultsDto dto) {
            // cr_idx and Status are copied as well, so the clone refers to the same database row
            // and carries the same pending change.
            CresultsDto cr = new CresultsDto()
            {
                cr_idx = dto.cr_idx,
                cr_cup = dto.cr_cup,
                cr_rid = dto.cr_rid,
                cr_status = dto.cr_status,
                cr_dwn = dto.cr_dwn,
                cr_rsid = dto.cr_rsid,
                cr_rstatus = dto.cr_rstatus,
                cr_wid = dto.cr_wid,
                cr_comment = dto.cr_comment,
                cr_refrng = dto.cr_refrng,
                cr_resflag = dto.cr_resflag,
                cr_units = dto.cr_units,
                cr_ctest = dto.cr_ctest,
                cr_raw = dto.cr_raw,
                cr_dtdwn = dto.cr_dtdwn,
                cr_resultrequired = dto.cr_resultrequired,
                rs_type = dto.rs_type,
                rs_name = dto.rs_name,
                rs_code = dto.rs_code,
                Status = dto.Status,
                resultdata = DResultsModel.Clone(dto.resultdata)
            };
            return cr;
        }

        /// <summary>
        /// Builds an INSERT ... SET or UPDATE ... SET statement for the cups columns; each
        /// SetAndAdd call registers a parameter, and the text it returns is placed in as the value.
        /// With fNew false a WHERE on cup_idx is appended. With fNew true cup_idx is not written,
        /// and the caller takes it from Insert's return value.
        /// </summary>
        private static string SetQuery(CupDto Dto, MySqlClientProxy dbSQL, string sQuery, bool fNew)
        {
            // The clear comes first because the same proxy carries parameters from earlier
            // statements, and the builders reuse names such as @Status, @Wid and @IDX.
            dbSQL.ClearParameters();
            sQuery = sQuery + " Set cup_sid = " + dbSQL.SetAndAdd("@Sid", Dto.cup_sid, dbSQL);
            sQuery = sQuery + " ,cup_container =  " + dbSQL.SetAndAdd("@Container", Dto.cup_container, dbSQL);
            sQuery = sQuery + " ,cup_stype =  " + dbSQL.SetAndAdd("@Stype", Dto.cup_stype, dbSQL);
            sQuery = sQuery + " ,cup_id =  " + dbSQL.SetAndAdd("@Cupid", Dto.cup_id, dbSQL);
            sQuery = sQuery + " ,cup_seq =  " + dbSQL.SetAndAdd("@Cupseq", Dto.cup_seq, dbSQL);
            sQuery = sQuery + " ,cup_traycup =  " + dbSQL.SetAndAdd("@Traycup", Dto.cup_traycup, dbSQL);
            sQuery = sQuery + " ,cup_wid =  " + dbSQL.SetAndAdd("@Wid", Dto.cup_wid, dbSQL);
            sQuery = sQuery + " ,cup_status =  " + dbSQL.SetAndAdd("@Status", Dto.cup_status, dbSQL);
            sQuery = sQuery + " ,cup_referenceby =  " + dbSQL.SetAndAdd("@Referenceby", Dto.cup_referenceby, dbSQL);
            sQuery = sQuery + " ,cup_dtcollected =  " + dbSQL.SetAndAdd("@Dtcollected", Dto.cup_dtcollected, dbSQL);
            sQuery = sQuery + " ,cup_collected =  " + dbSQL.SetAndAdd("@Collected", Dto.cup_collected, dbSQL);
            sQuery = sQuery + " ,cup_instrument =  " + dbSQL.SetAndAdd("@Instrument", Dto.cup_instrument, dbSQL);
            sQuery = sQuery + " ,cup_containerid =  " + dbSQL.SetAndAdd("@ContainerId", Dto.cup_containerid, dbSQL);
            if (!fNew)
                sQuery = sQuery + " Where cup_idx =  " + dbSQL.SetAndAdd("@IDX", Dto.cup_idx, dbSQL);
            return sQuery;
        }
        /// <summary>
        /// The same pattern for ctests: ct_oid is written, and ct_idx appears only in the WHERE
        /// clause of an update.
        /// </summary>
        private static string SetCtQuery(CtestsDto Dto, MySqlClientProxy dbSQL, string sQuery, bool fNew)
        {
            dbSQL.ClearParameters();
            sQuery = sQuery + " Set ct_tsid = " + dbSQL.SetAndAdd("@Testid", Dto.ct_tsid, dbSQL);
            sQuery = sQuery + " ,ct_cup =  " + dbSQL.SetAndAdd("@CupId", Dto.ct_cup, dbSQL);
            sQuery = sQuery + " ,ct_dwn =  " + dbSQL.SetAndAdd("@Dwn", Dto.ct_dwn, dbSQL);
            sQuery = sQuery + " ,ct_status =  " + dbSQL.SetAndAdd("@Status", Dto.ct_status, dbSQL);
            sQuery = sQuery + " ,ct_wid =  " + dbSQL.SetAndAdd("@Wid", Dto.ct_wid, dbSQL);
            sQuery = sQuery + " ,ct_oid =  " + dbSQL.SetAndAdd("@Oid", Dto.ct_oid, dbSQL);
            sQuery = sQuery + " ,ct_dtdwn =  " + dbSQL.SetAndAdd("@DTdwn", Dto.ct_dtdwn, dbSQL);            
            if (!fNew)
                sQuery = sQuery + " Where ct_idx =  " + dbSQL.SetAndAdd("@IDX", Dto.ct_idx, dbSQL);
            return sQuery;
        }
        /// <summary>
        /// The same pattern for cresults. Only cr_ columns are written; rs_type, rs_code, rs_name
        /// and resultdata are filled on read and never stored by this builder.
        /// </summary>
        private static string SetCrQuery(CresultsDto Dto, MySqlClientProxy dbSQL, string sQuery, bool fNew)
        {
            dbSQL.ClearParameters();
            sQuery = sQuery + " Set cr_cup = " + dbSQL.SetAndAdd("@Cupid", Dto.cr_cup, dbSQL);
            sQuery = sQuery + " ,cr_rid =  " + dbSQL.SetAndAdd("@Rid", Dto.cr_rid, dbSQL);
            sQuery = sQuery + " ,cr_status =  " + dbSQL.SetAndAdd("@Status", Dto.cr_status, dbSQL);
            sQuery = sQuery + " ,cr_dwn =  " + dbSQL.SetAndAdd("@Dwn", Dto.cr_dwn, dbSQL);
            sQuery = sQuery + " ,cr_rsid =  " + dbSQL.SetAndAdd("@Rsid", Dto.cr_rsid, dbSQL);
            sQuery = sQuery + " ,cr_rstatus =  " + dbSQL.SetAndAdd("@Rstatus", Dto.cr_rstatus, dbSQL);
            sQuery = sQuery + " ,cr_wid =  " + dbSQL.SetAndAdd("@Wid", Dto.cr_wid, dbSQL);
            sQuery = sQuery + " ,cr_comment =  " + dbSQL.SetAndAdd("@Comment", Dto.cr_comment, dbSQL);
            sQuery = sQuery + " ,cr_refrng =  " + dbSQL.SetAndAdd("@RefRng", Dto.cr_refrng, dbSQL);
            sQuery = sQuery + " ,cr_resflag =  " + dbSQL.SetAndAdd("@ResFlag", Dto.cr_resflag, dbSQL);
            sQuery = sQuery + " ,cr_units =  " + dbSQL.SetAndAdd("@Units", Dto.cr_units, dbSQL);
            sQuery = sQuery + " ,cr_ctest =  " + dbSQL.SetAndAdd("@Ctest", Dto.cr_ctest, dbSQL);
            sQuery = sQuery + " ,cr_raw =  " + dbSQL.SetAndAdd("@Craw", Dto.cr_raw, dbSQL);
            sQuery = sQuery + " ,cr_dtdwn =  " + dbSQL.SetAndAdd("@DTdwn", Dto.cr_dtdwn, dbSQL);
            sQuery = sQuery + " ,cr_resultrequired =  " + dbSQL.SetAndAdd("@Required", Dto.cr_resultrequired, dbSQL);
            if (!fNew)
                sQuery = sQuery + " Where cr_idx =  " + dbSQL.SetAndAdd("@IDX", Dto.cr_idx, dbSQL);
            return sQuery;
        }
    }
}
