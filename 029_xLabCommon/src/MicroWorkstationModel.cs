/*
 * Keeps a static in-memory cache of micro workstations, each with the tests and results linked to
 * it, answers lookups from that cache, and writes changes back to MySQL. ReadPersistent rebuilds
 * the whole cache from one joined query, and the Read*, FromCode and worklist methods then filter
 * that list without touching the database. InsertOrUpdate and Delete write first and only then
 * patch Persistent through AddPersistent, UpdatePersistent or DeletePersistent, which broadcast
 * the change. The lookups see only what ReadPersistent or these write methods have put in
 * Persistent. InstrumentModel.Persistent must be loaded before ReadPersistent so that instruments
 * can be attached.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using prineTia.Framework;
using xLab.Enums;
using xLab.Types;
using xWidgets;

namespace xLab.Common
{
    /// <summary>
    /// Almost everything here is static and shares Persistent and Status; an instance is only used
    /// inside ReadPersistent, where its lDto list collects the rebuilt cache.
    /// </summary>
    public class MicroWorkstationModel
    {
        public MicroWorkstationDto Dto { get; set; }
        public static MicroWorkstationModel Create() => new MicroWorkstationModel();
        /// <summary>
        /// ReadPersistent assigns this list object itself to Persistent, so after a load the cache
        /// and this instance's list are the same object.
        /// </summary>
        public List<MicroWorkstationDto> lDto = new List<MicroWorkstationDto>();
        public MicroWorkstationModel()
        {
        }
        // Class variables
        private static DateTime DbLastModified = DateTime.MinValue;
        /// <summary>
        /// Shared cache read by every lookup. AddPersistent re-sorts it by Name, so after any
        /// insert or update its order can differ from the order the load produced.
        /// </summary>
        public static List<MicroWorkstationDto> Persistent = new List<MicroWorkstationDto>();
        /// <summary>
        /// Replaced with a fresh object at the start of each database method; a catch block then
        /// sets Error and a message prefixed with the method's label.
        /// </summary>
        public static DataBaseStatus Status = new DataBaseStatus();

        /// <summary>
        /// Clearing the list in place also empties any list a caller got back from ReadPersistent
        /// or from ReadWorkstations for a super user, because those are this same object.
        /// </summary>
        public static void Reset()
        {
            MicroWorkstationModel.DbLastModified = DateTime.MinValue;
            MicroWorkstationModel.Persistent.Clear();
        }

        /// <summary>
        /// Because both cross-reference tables are left-joined on w_id, a workstation with 2 tests
        /// and 3 results comes back as 2 × 3 = 6 rows. The loop below collapses them into one DTO
        /// with 2 tests and 3 results. A workstation with no links gives one row with null link
        /// columns and empty lists.
        /// </summary>
        public static List<MicroWorkstationDto> ReadPersistent()
        {

            String query;
            List<MicroWorkstationDto> workstationDtos;

            try
            {
                // A fresh status keeps an error from an earlier call from being reported for this
                // one.
                Status = new DataBaseStatus();

                // Ordering by ts_code and rs_code makes each workstation's rows, and so its
                // testlist and resultList, come out in code order, since rows are filtered in
                // table order below.
                query =
                @"
SELECT
    ws.w_id,ws.w_code,ws.w_name,ws.w_instrument,ws.w_status,ws.w_facility,
    ws.w_download,ws.w_referenceby,ws.w_sampletype,ws.w_type,ws.lastmodified,
    ws.w_labelprinter, ws.w_labelscript, ws.w_labelscount,
    ins.inst_id,ins.inst_type,ins.inst_referenceby,ins.inst_attributes,ins.inst_devid,ins.inst_wstype,
    wst.x_testid,wst.x_wstotestid,wst.x_wid,
    wsr.x_rsid,wsr.x_id,wsr.x_wid,
    ts.ts_code,ts.ts_name,
    rs.rs_code, rs.rs_name,
    f.fcode,f.fname,f.ftype
From m_workstations ws
Left Join instruments ins on ins.inst_id = ws.w_instrument
Left Join m_xref_wstotest wst on wst.x_wid = ws.w_id
Left Join m_xwsres wsr on wsr.x_wid = ws.w_id
Left Join teststatic ts on ts.ts_id = wst.x_testid
Left Join resultstatic rs on rs.rs_id = wsr.x_rsid
LEFT JOIN facilities f ON f.fid = ws.w_facility
order by ws.w_code,ts.ts_code,rs.rs_code";

                // The using block disposes the proxy even when the query throws and control jumps
                // to the catch.
                using (MySqlClient.MySqlClientProxy dbSql = new MySqlClient.MySqlClientProxy())
                {
                    // Create a new empty Doto collection
                    MicroWorkstationModel workstationModel = MicroWorkstationModel.Create();

                    // Reset before the query so an empty result leaves the timestamp at MinValue.
                    MicroWorkstationModel.DbLastModified = DateTime.MinValue;

                    // Dto Read implementation
                    DataTable dtData = dbSql.DtQuery(query);
                    // With no rows, Compute and the grouping are skipped and Persistent becomes an
                    // empty list.
                    if (dtData.Rows.Count > 0)
                    {
                        // MAX over every row of the join; if every lastmodified is null, Compute
                        // yields DBNull and the current time is used instead.
                        object dateTimeVariable = dtData.Compute("MAX(lastmodified)", null);
                        MicroWorkstationModel.DbLastModified = dateTimeVariable == DBNull.Value
                            ? DateTime.Now
                            : (DateTime)dateTimeVariable;

                        // Grouping is by w_code alone. If two workstations shared a code, the
                        // first row's header columns would be used and their tests and results
                        // would merge into one DTO.
                        var lWorkstations = dtData.AsEnumerable().Select(r => new { ws = r.Field<String>("w_code") }).Distinct().ToList();
                        foreach (var ws in lWorkstations)
                        {
                            // This set is never empty, because the code was taken from these same
                            // rows, so CopyToDataTable has rows and Rows[0] exists.
                            DataTable dtp = dtData.AsEnumerable().Where(r => r.Field<String>("w_code") == ws.ws).CopyToDataTable();
                            // The header columns repeat on every row of a workstation, so the
                            // first row is enough for them.
                            DataRow dr = dtp.Rows[0];

                            // Loaded DTOs start as NoChanges, so InsertOrUpdate writes nothing for
                            // them until a caller marks them Changed.
                            MicroWorkstationDto workstation = new MicroWorkstationDto
                            {
                                Id = dr.ToInt("w_id", true),
                                Code = dr.ToDbString("w_code"),
                                Name = dr.ToDbString("w_name"),
                                InstrumentId = dr.ToInt("w_instrument", true),
                                DownloadType = (WorkstationDownloadType)dr.ToInt("w_type", true),
                                WsStatus = (WorkstationStatus)dr.ToInt("w_status", true),
                                WsFacility = dr.ToInt("w_facility", true),
                                Download = dr.ToBool("w_download"),
                                SampleType = dr.ToInt("w_sampletype", true),
                                ReferenceBy = (WorkstationRefBy)dr.ToInt("w_referenceby", true),
                                lastmodified = dr.DbToDateTime("lastmodified"),
                                Facility = dr.ToDbString("fname"),
                                w_labelprinter = dr.ToInt("w_labelprinter", true),
                                w_labelscript = dr.ToInt("w_labelscript", true),
                                w_labelscount = dr.ToInt("w_labelscount", true),
                                Status = eStatus.NoChanges
                            };
                            // The DTO is added before its lists are filled; the lists are filled
                            // through the same reference, so the cached entry ends up complete.
                            workstationModel.lDto.Add(workstation);

                            // If the instrument cache has no matching inst_id, Instrument keeps
                            // its default value.
                            InstrumentDto instrumentDto = InstrumentModel.Persistent.Find(i => i.inst_id == workstation.InstrumentId);
                            if (instrumentDto != null)
                                workstation.Instrument = instrumentDto;

                            // Each joined row can add at most one test and one result.
                            foreach (DataRow row in dtp.Rows)
                            {
                                // A null x_testid means the left join found no test for this row.
                                // The Find skips a test that repeats because the row also carries
                                // a different result.
                                if (row.ToInt("x_testid") != null && workstation.testlist.Find(ts => ts.TestId == row.ToInt("x_testid", true)) == null)
                                {
                                    MicroWorkstationTestsDto ts = new MicroWorkstationTestsDto
                                    {
                                        WsToTestId = row.ToInt("x_wstotestid", true),
                                        WsId = row.ToInt("x_wid", true).Value,
                                        TestId = row.ToInt("x_testid", true).Value,
                                        Status = eStatus.NoChanges,
                                        TestCode = row.ToDbString("ts_code"),
                                        TestName = row.ToDbString("ts_name"),
                                    };
                                    workstation.testlist.Add(ts);
                                }

                                // Duplicates are detected by ResultId (x_rsid), not by the link
                                // row id x_id.
                                if (row.ToInt("x_rsid") != null && workstation.resultList.Find(rs => rs.ResultId == row.ToInt("x_rsid", true)) == null)
                                {
                                    MicroWorkstationResultsDto rs = new MicroWorkstationResultsDto
                                    {
                                        Id = row.ToInt("x_id", true),
                                        WsId = row.ToInt("x_wid", true),
                                        ResultId = row.ToInt("x_rsid", true),
                                        Status = eStatus.NoChanges,
                                        ResultCode = row.ToDbString("rs_code"),
                                        ResultName = row.ToDbString("rs_name"),
                                    };
                                    workstation.resultList.Add(rs);
                                }
                            }
                        }
                    }

                    // Update Persistent
                    Persistent = workstationModel.lDto;
                    // Callers get the cache list itself, so changes they make to it change
                    // Persistent.
                    workstationDtos = Persistent;
                }

            }
            catch (Exception exc)
            {
                // If the query or the row mapping throws, the method returns an empty list, but
                // Persistent was not reassigned and keeps its previous contents.
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "WorkstationModel-Persistent", exc.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "WorkstationModel-Persistent, " + exc.Message;
                workstationDtos = new List<MicroWorkstationDto>();
            }
            return workstationDtos;

        } // Persistent
        /// <summary>
        /// Builds combo-box settings whose rows are the workstations cached for one facility. Any
        /// non-empty DisplayMember, DropDownColumns or DropDownColumnsHeaders replaces the matching
        /// default, and an empty string keeps it.
        /// </summary>
        public static ExCb MakeCbOptions(int? facility, String DisplayMember = "", string DropDownColumns = "", string DropDownColumnsHeaders="", List<MicroWorkstationDto> opts = null)
        {
            ExCb cb = new ExCb()
            {
                DisplayMember = "Name",
                ValueMember = "Id",
                DropDownColumns = "Code,Name,FacilityName,FacilityAddress,FacilityCity,FacilityState",
                DropDownColumnsHeaders = "Code\r\nWorkstation\r\nFacility\r\nAddress\r\nCity\r\nState",
                FacilityCol = "WsFacility",
                FacilityId=facility
            };
            // Without opts, the binding source gets the MicroWorkstationDto.Select entry as
            // MakeBs's extra list, and Opts holds only that entry's Id.
            if (opts == null)
            {
                List<MicroWorkstationDto> all = MicroWorkstationModel.Read(facility);
                cb.Opts = new List<int> { MicroWorkstationDto.Select.Id.Value };
                cb.Bs = all.MakeBs<MicroWorkstationDto>(new List<MicroWorkstationDto>() { MicroWorkstationDto.Select });
            }
            else
            {
                // With opts, Opts holds each given DTO's Id, and opts becomes MakeBs's extra list;
                // a DTO with a null Id makes .Value throw here.
                List<int> bopts = new List<int>();
                foreach (MicroWorkstationDto bgw in opts)
                {
                    bopts.Add(bgw.Id.Value);
                }
                cb.Opts = bopts;
                cb.Bs = MicroWorkstationModel.Read(facility).MakeBs<MicroWorkstationDto>(opts);
            }
            if (!string.IsNullOrEmpty(DisplayMember))
                cb.DisplayMember = DisplayMember;
            if(!string.IsNullOrEmpty(DropDownColumns))
                cb.DropDownColumns = DropDownColumns;
            if (!string.IsNullOrEmpty(DropDownColumnsHeaders))
                cb.DropDownColumnsHeaders = DropDownColumnsHeaders;
            return cb;
        }
        /// <summary>
        /// Nullable equality means Read(null) returns only workstations whose WsFacility is null,
        /// not all workstations.
        /// </summary>
        public static List<MicroWorkstationDto> Read(int? facility_)
        {
            return MicroWorkstationModel.Persistent.FindAll(p => p.WsFacility == facility_);
        }
        /// <summary>
        /// Same nullable matching as Read: a null instrument id matches workstations with no
        /// instrument.
        /// </summary>
        public static List<MicroWorkstationDto> ReadByInstrument(int? instrument_)
        {
            return MicroWorkstationModel.Persistent.FindAll(ws => ws.InstrumentId == instrument_);
        }
        /// <summary>
        /// Linear scan of the cache; results keep the cache's order.
        /// </summary>
        public static List<MicroWorkstationDto> ReadByTest(int testid_)
        {
            List<MicroWorkstationDto> worklist = new List<MicroWorkstationDto>();
            foreach (MicroWorkstationDto ws in MicroWorkstationModel.Persistent)
            {
                if (ws.testlist.Find(tl=>tl.TestId==testid_)!=null)
                    worklist.Add(ws);
            }
            return worklist;
        }
        /// <summary>
        /// Plain string == comparison, so the match is exact and case-sensitive.
        /// </summary>
        public static bool ExistsFromCode(String code_)
        {
            return (MicroWorkstationModel.Persistent.Find(p => p.Code == code_) != null);
        }
        /// <summary>
        /// Returns the first cached entry with that Id, or null when there is none.
        /// </summary>
        public static MicroWorkstationDto ReadWorkstation(int? wid_)
        {
            return MicroWorkstationModel.Persistent.Find(ws => ws.Id == wid_);
        }
        /// <summary>
        /// Same exact, case-sensitive match as ExistsFromCode, but returns the first match or null.
        /// </summary>
        public static MicroWorkstationDto FromCode(String code_)
        {
            return MicroWorkstationModel.Persistent.Find(p => p.Code == code_);
        }

        /// <summary>
        /// A super user gets the cache list itself. Other users get a new filtered list, using the
        /// same null-matching rule as Read.
        /// </summary>
        public static List<MicroWorkstationDto> ReadWorkstations(int? user_, int? facility_)
        {
            if (UserModel.IsSuperUser(user_))
            {
                return MicroWorkstationModel.Persistent;
            }
            else
                return MicroWorkstationModel.Persistent.FindAll(p => p.WsFacility == facility_);
        }

        /// <summary>
        /// Gives the workstations that carry the test and are in the caller's facility or, when the
        /// test is in the common lab, in the common lab's facility. Example: facility_ = 2 and
        /// common lab facility 5 keep workstations in facility 2 or 5. A workstation in facility 3
        /// is skipped, and when the test is not in the common lab only facility 2 counts.
        /// </summary>
        public static List<MicroWorkstationDto> Worklist4TestFacility(TestsDto testDto, int? facility_)
        {
            CommonLabDto clDto = CommonLabModel.Persistent.Find(c => c.Test == testDto.ts_id);
            int? testFacility = clDto != null ? clDto.Facility : -1;  // -1 means it's not in common lab

            List<MicroWorkstationDto> worklist = new List<MicroWorkstationDto>();
            foreach (MicroWorkstationDto ws in MicroWorkstationModel.Persistent)
            {
                // The if/else below has no braces and is the body of this if, so it only runs for
                // workstations outside facility_.
                if (ws.WsFacility != facility_) // can be equal if comes from worklist selection
                    if (testFacility == -1)
                    {
                        continue;
                    }
                    else
                    {
                        if (ws.WsFacility != testFacility)
                            continue;
                    }

                if (ws.testlist.Find(t => t.TestId == testDto.ts_id) != null)
                    worklist.Add(ws);
            }
            return worklist;
        }
        /// <summary>
        /// True as soon as the facility rules above leave at least one workstation that carries the
        /// test.
        /// </summary>
        public static bool TestOnAnyWorklist(TestsDto testDto, int? facility_)
        {
            List<MicroWorkstationDto> worklist = MicroWorkstationModel.Worklist4TestFacility(testDto, facility_);
            if (worklist.Count == 0)
                return false;
            return true;
        }
        /// <summary>
        /// Counts how many distinct non-comment results of the test appear on any of the qualifying
        /// workstations. Example: results A, B and C plus a comment, with A and B on one
        /// workstation and C on another, give 3 == 3 and return true. A test with only comment
        /// results compares 0 with 0 and is true whenever some workstation carries the test.
        /// </summary>
        public static bool AllResultsOnAnyWorklist(TestsDto testDto, int? facility_)
        {
            List<MicroWorkstationDto> worklist = MicroWorkstationModel.Worklist4TestFacility(testDto, facility_);
            if (worklist.Count == 0)
                return false;
            else
            {
                List<int> rsCounter = new List<int>();
                List<ResultsDto> results = testDto.resultsList.FindAll(r=>r.rs_type != (int)TestModel.eResultTypes.Comment); // Except Comments
                foreach (ResultsDto res in results)
                {
                    foreach (MicroWorkstationDto ws in worklist)
                    {
                        MicroWorkstationResultsDto rs = ws.resultList.Find(r => r.ResultId == res.rs_id);
                        if (rs != null)
                        {
                            // The list holds distinct rs_id values, so a result found on several
                            // workstations is counted once.
                            if(!rsCounter.Contains(res.rs_id.Value))
                                rsCounter.Add(res.rs_id.Value);
                        }
                    }
                    // Stops scanning once every result has been found; the check after the loop
                    // gives the same answer.
                    if (results.Count == rsCounter.Count)
                        break;
                }
                return results.Count == rsCounter.Count;
            }
        }
        /// <summary>
        /// Only m_workstations is touched here. The cache is updated only when the delete reports
        /// success, and failures are reported through Status, not a return value.
        /// </summary>
        public static void Delete(MicroWorkstationDto ws)
        {
            try
            {
                Status = new DataBaseStatus();

                using (MySqlClient.MySqlClientProxy dbSql = new MySqlClient.MySqlClientProxy())
                {
                    // This removes the m_workstations row and then the cached entry.
                    String query = String.Format("Delete From m_workstations where w_id = {0}", ws.Id);
                    // The cached instance is looked up by Id, so the cached entry is removed even
                    // when ws is a different object with the same Id.
                    if (dbSql.Delete(query))
                        DeletePersistent(ReadWorkstation(ws.Id));
                }

            }
            catch (Exception exc)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "WorkstationModel-Delete", exc.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "WorkstationModel-Delete, " + exc.Message;
            }
        } // Delete
        /// <summary>
        /// Does the work according to ws_.Status. New inserts the row and writes the linked tests
        /// and results using the new Id. Changed updates the row, writes the links and replaces the
        /// cache entry. Any other status writes nothing and returns true, even when its lists hold
        /// changes.
        /// </summary>
        public static bool InsertOrUpdate(MicroWorkstationDto ws_)
        {
            try
            {
                Status = new DataBaseStatus();

                using (MySqlClient.MySqlClientProxy dbSql = new MySqlClient.MySqlClientProxy())
                {
                    // Status is set to NoChanges before the links are written. If a link write
                    // then fails, calling again with the same object takes no branch and returns
                    // true.
                    switch (ws_.Status)
                    {
                        case eStatus.New:
                            {
                                // Id must be assigned before writeWSTests and writeWSResults,
                                // because they copy it into each new link row.
                                ws_.Id = dbSql.Insert(MicroWorkstationModel.setWSQuery(ws_, dbSql, "Insert Into m_workstations ", true));
                                if (ws_.Id < 0) return false;
                                ws_.Status = eStatus.NoChanges;

                                if (!MicroWorkstationModel.writeWSTests(ws_, dbSql))
                                    return false;
                                if (!MicroWorkstationModel.writeWSResults(ws_, dbSql))
                                    return false;

                                AddPersistent(ws_);
                                break;
                            }
                        case eStatus.Changed:
                            {
                                if (!dbSql.Update(MicroWorkstationModel.setWSQuery(ws_, dbSql, "Update m_workstations ", false))) return false;
                                ws_.Status = eStatus.NoChanges;

                                if (!MicroWorkstationModel.writeWSTests(ws_, dbSql))
                                    return false;
                                if (!MicroWorkstationModel.writeWSResults(ws_, dbSql))
                                    return false;

                                // This throws when no cached entry has this Id. The catch then
                                // returns false, although the database writes have already been
                                // done.
                                UpdatePersistent(ws_);
                                break;
                            }
                    }

                    return true;
                }

            }
            catch (Exception exc)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "WorkstationModel-InsertOrUpdate", exc.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "WorkstationModel-InsertOrUpdate, " + exc.Message;
                return false;
            }
        }
        /// <summary>
        /// The same column=value list serves both INSERT ... SET and UPDATE ... SET. fNew leaves
        /// out the WHERE clause, and ClearParameters drops parameters left on the proxy by the
        /// previous statement.
        /// </summary>
        private static String setWSQuery(MicroWorkstationDto localWS, MySqlClient.MySqlClientProxy dbSQL, string query, bool fNew)
        {
            dbSQL.ClearParameters();

            query = query + " Set w_code = " + dbSQL.SetAndAdd("@Wcode", localWS.Code, dbSQL, eStringAfiOptions.None);
            query = query + " ,w_name = " + dbSQL.SetAndAdd("@Wname", localWS.Name, dbSQL, eStringAfiOptions.None);
            query = query + " ,w_instrument = " + dbSQL.SetAndAdd("@Winstrument", localWS.InstrumentId, dbSQL, eStringAfiOptions.None);
            query = query + " ,w_type = " + dbSQL.SetAndAdd("@Wtype", localWS.DownloadType, dbSQL, eStringAfiOptions.None);
            query = query + " ,w_status = " + dbSQL.SetAndAdd("@Wstatus", localWS.WsStatus, dbSQL, eStringAfiOptions.None);
            query = query + " ,w_facility = " + dbSQL.SetAndAdd("@Wfacility", localWS.WsFacility, dbSQL, eStringAfiOptions.None);
            query = query + " ,w_download = " + dbSQL.SetAndAdd("@Wdownload", localWS.Download, dbSQL, eStringAfiOptions.None);
            query = query + " ,w_sampletype = " + dbSQL.SetAndAdd("@Sampletype", localWS.SampleType, dbSQL, eStringAfiOptions.None);
            query = query + " ,w_referenceby = " + dbSQL.SetAndAdd("@Wreferenceby", localWS.ReferenceBy, dbSQL, eStringAfiOptions.None);
            query = query + " ,w_labelprinter = " + dbSQL.SetAndAdd("@LblPrint", localWS.w_labelprinter, dbSQL, eStringAfiOptions.None);
            query = query + " ,w_labelscript = " + dbSQL.SetAndAdd("@LblScript", localWS.w_labelscript, dbSQL, eStringAfiOptions.None);
            query = query + " ,w_labelscount = " + dbSQL.SetAndAdd("@LblCount", localWS.w_labelscount, dbSQL, eStringAfiOptions.None);

            if (!fNew)
                query = query + " Where w_id = " + dbSQL.SetAndAdd("@IDX", localWS.Id, dbSQL, eStringAfiOptions.None);

            return query;
        }
        /// <summary>
        /// Writes each result link according to its own Status; the first failing statement returns
        /// false and leaves the remaining links unwritten.
        /// </summary>
        private static bool writeWSResults(MicroWorkstationDto localWS, MySqlClient.MySqlClientProxy dbSQL)
        {
            // The loop runs over a copy because Deleted entries are removed from resultList inside
            // it; removing from the list being enumerated would throw.
            foreach (MicroWorkstationResultsDto result in localWS.resultList.ToList())
            {
                dbSQL.ClearParameters();

                switch (result.Status)
                {
                    case eStatus.New:
                        {
                            // Copying the parent Id here points new links at a workstation that
                            // was only just inserted.
                            result.WsId = localWS.Id;
                            // The insert result is stored in Id, and an update is matched by Id
                            // through @ID.
                            result.Id = dbSQL.Insert(MicroWorkstationModel.setWSResultQuery(result, dbSQL, "Insert into m_xwsres ", true));
                            if (result.Id == -1) return false;

                            result.Status = eStatus.NoChanges;
                            break;
                        }
                    case eStatus.Changed:
                        {
                            if (!dbSQL.Update(MicroWorkstationModel.setWSResultQuery(result, dbSQL, "Update m_xwsres", false))) return false;

                            result.Status = eStatus.NoChanges;
                            break;
                        }
                    // NoChanges and TransmitionPending write nothing and leave the entry as it is.
                    case eStatus.NoChanges: break;
                    // The entry leaves the in-memory list only after the database delete succeeds;
                    // a failed delete returns false and keeps it.
                    case eStatus.Deleted: if (!dbSQL.Delete(String.Format("Delete From m_xwsres Where x_id={0}", result.Id))) return false; localWS.resultList.Remove(result); break;
                    case eStatus.TransmitionPending: break;
                }
            }
            return true;
        }
        /// <summary>
        /// Same pattern as writeWSResults, applied to the test links keyed by WsToTestId.
        /// </summary>
        private static bool writeWSTests(MicroWorkstationDto localWS, MySqlClient.MySqlClientProxy dbSQL)
        {
            foreach (MicroWorkstationTestsDto test in localWS.testlist.ToList())
            {
                dbSQL.ClearParameters();
                switch (test.Status)
                {
                    case eStatus.New:
                        {
                            test.WsId = localWS.Id;
                            // The returned key is stored in WsToTestId, which later updates and
                            // deletes of this link use.
                            test.WsToTestId = dbSQL.Insert(MicroWorkstationModel.setWSTestQuery(test, dbSQL, "Insert Into m_xref_wstotest ", true));
                            if (test.WsToTestId < 0) return false;

                            test.Status = eStatus.NoChanges;

                            break;
                        }
                    case eStatus.Changed:
                        {
                            if (!dbSQL.Update(MicroWorkstationModel.setWSTestQuery(test, dbSQL, "Update m_xref_wstotest ", false))) return false;

                            test.Status = eStatus.NoChanges;
                            break;
                        }
                    case eStatus.NoChanges: break;
                    case eStatus.Deleted: if (!dbSQL.Delete(String.Format("Delete From m_xref_wstotest Where x_wstotestid={0}", test.WsToTestId))) return false; localWS.testlist.Remove(test); break;
                    case eStatus.TransmitionPending: break;

                }
            }
            return true;
        }
        private static String setWSTestQuery(MicroWorkstationTestsDto test_, MySqlClient.MySqlClientProxy dbSQL, string query, bool fNew)
        {
            query = string.Format("{0} Set x_wid = @Xwid,", query);
            query = string.Format("{0} x_testid = @Xtestid", query);
            if (!fNew) query = string.Format("{0} Where x_wstotestid= @ID", query);

            dbSQL.ClearParameters();
            dbSQL.AddWithValue("@Xwid", test_.WsId, eStringAfiOptions.UseNumbers);
            dbSQL.AddWithValue("@Xtestid", test_.TestId, eStringAfiOptions.UseNumbers);
            dbSQL.AddWithValue("@ID", test_.WsToTestId, eStringAfiOptions.UseNumbers);

            return query;
        }
        /// <summary>
        /// Unlike setWSTestQuery, this method does not clear parameters itself and relies on the
        /// ClearParameters call in writeWSResults. The "{0} set" format adds the space that "Update
        /// m_xwsres" lacks.
        /// </summary>
        private static String setWSResultQuery(MicroWorkstationResultsDto result_, MySqlClient.MySqlClientProxy dbSQL, string query, bool fNew)
        {
            query = string.Format("{0} set x_wid = @Xwid,", query);
            query = string.Format("{0} x_rsid = @XRsid", query);

            if (!fNew) query = string.Format("{0} Where x_id = @ID", query);

            dbSQL.AddWithValue("@Xwid", result_.WsId, eStringAfiOptions.UseNumbers);
            dbSQL.AddWithValue("@XRsid", result_.ResultId, eStringAfiOptions.UseNumbers);
            dbSQL.AddWithValue("@ID", result_.Id, eStringAfiOptions.UseNumbers);

            return query;
        }
        /// <summary>
        /// Appending and then sorting the whole list by Name (culture-aware string CompareTo) keeps
        /// the cache in name order after each write.
        /// </summary>
        private static void AddPersistent(MicroWorkstationDto dto_)
        {
            MicroWorkstationModel.Persistent.Add(dto_);
            MicroWorkstationModel.Persistent.Sort((x, y) => x.Name.CompareTo(y.Name));
            // Notifica a los modulos sobre los cambios
            PersistentBroadcast.Broadcast(kvPersistent.Workstation);
        }
        /// <summary>
        /// Removal is by reference. The broadcast is sent even when the entry was not in the list.
        /// </summary>
        private static void DeletePersistent(MicroWorkstationDto dto_)
        {
            MicroWorkstationModel.Persistent.Remove(dto_);
            // Notifica a los modulos sobre los cambios
            PersistentBroadcast.Broadcast(kvPersistent.Workstation);
        }
        /// <summary>
        /// The cache then holds the caller's object instead of the old one. AddPersistent re-sorts
        /// the list and broadcasts; if no entry has this Id, FindIndex gives -1 and RemoveAt
        /// throws.
        /// </summary>
        private static void UpdatePersistent(MicroWorkstationDto dto_)
        {
            int index = MicroWorkstationModel.Persistent.FindIndex(i => i.Id == dto_.Id);
            MicroWorkstationModel.Persistent.RemoveAt(index);
            MicroWorkstationModel.AddPersistent(dto_);
        }
    }
}
