/*
 * Keeps a static in-memory cache of workstations. ReadPersistent fills it from one joined MySQL
 * query, grouping the rows by workstation code into DTOs that carry their test and result link
 * lists. The lookup methods only filter that cache and never touch the database. InsertOrUpdate
 * and Delete write the workstation row and its link rows through one proxy, driven by each DTO's
 * Status. They then change the cache and broadcast the change. Failures are logged and recorded in
 * the shared static Status rather than thrown, and ReadPersistent must run before any lookup
 * returns data.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using MySqlClient;
using Newtonsoft.Json;
using prineTia.Connector.ClientSocket;
using prineTia.Framework;
using xLab.Enums;
using xWidgets;

using static xLab.Common.QSCommonEnv;
namespace xLab.Common
{
    public class WorkstationModel
    {
        /// <summary>
        /// Set by ReadPersistent to the newest lastmodified value among the loaded rows, or to the
        /// current time when every such value is null; it stays MinValue when no rows load.
        /// </summary>
        private static DateTime DbLastModified { get; set; } = DateTime.MinValue;

        /// <summary>
        /// After this call, every lookup returns nothing until ReadPersistent runs again.
        /// </summary>
        public static void Reset()
        {
            DbLastModified = DateTime.MinValue;
            Persistent.Clear();
        }

        /// <summary>
        /// Replaced with a fresh instance at the start of each database method, so it reflects only
        /// the most recent call; callers read it after a false or empty return.
        /// </summary>
        public static DataBaseStatus Status = new DataBaseStatus();
        /// <summary>
        /// ReadPersistent replaces this list as a whole, while the Add, Update and Delete helpers
        /// change it in place. AddPersistent re-sorts it by Name, but a fresh load leaves it in
        /// workstation-code order.
        /// </summary>
        public static List<WorkstationDto> Persistent = new List<WorkstationDto>();

        public WorkstationDto Dto { get; set; }
        public static WorkstationModel Create() => new WorkstationModel();

        /// <summary>
        /// Working list used by ReadPersistent to collect DTOs before they are copied into
        /// Persistent.
        /// </summary>
        public List<WorkstationDto> lDto = new List<WorkstationDto>();

        public WorkstationModel() { }

        public static List<WorkstationDto> ReadPersistent()
        {
            try
              {
                Status = new DataBaseStatus();
                // The left joins yield one row per workstation, test link and result link
                // combination. A workstation with no links still yields one row, with null link
                // columns.
                const string query = @"
SELECT
    ws.w_id,ws.w_code,ws.w_name,ws.w_instrument,ws.w_status,ws.w_facility,ws.w_allowaddtests,
    ws.w_download,ws.w_referenceby,ws.w_sampletype,ws.w_type,ws.lastmodified,
    ws.w_labelprinter, ws.w_labelscript, ws.w_labelscount,
    ins.inst_id,ins.inst_type,ins.inst_referenceby,ins.inst_attributes,ins.inst_devid,ins.inst_wstype,
    wst.x_testid,wst.x_wstotestid,wst.x_wid,
    wsr.x_rsid,wsr.x_id,wsr.x_wid,
    ts.ts_code,ts.ts_name,
    rs.rs_code, rs.rs_name,
    f.fcode,f.fname,f.ftype
From workstations ws
Left Join instruments ins on ins.inst_id = ws.w_instrument
Left Join xref_wstotest wst on wst.x_wid = ws.w_id
Left Join xwsres wsr on wsr.x_wid = ws.w_id
Left Join teststatic ts on ts.ts_id = wst.x_testid
Left Join resultstatic rs on rs.rs_id = wsr.x_rsid
LEFT JOIN facilities f ON f.fid = ws.w_facility
order by ws.w_code,ts.ts_code,rs.rs_code";

                using (var dbSQL = new MySqlClientProxy())
                {
                    var result = new WorkstationModel();

                    // Reset before querying, so an empty table leaves the timestamp at MinValue.
                    DbLastModified = DateTime.MinValue;

                    var dt = dbSQL.DtQuery(query);
                    if (dt.Rows.Count > 0)
                    {
                        // MAX skips nulls; when every value is null, Compute returns DBNull.
                        var dtmax = dt.Compute("MAX(lastmodified)", null);
                        DbLastModified = dtmax == DBNull.Value ? DateTime.Now : (DateTime)dtmax;

                        // Anonymous types compare by value, so Distinct leaves one entry per code.
                        // Workstations sharing a code are merged into a single DTO built from the
                        // first row of the group.
                        var codel = dt.AsEnumerable().Select(
                            r => new { ws = r.Field<string>("w_code") }).Distinct().ToList();
                        foreach (var ws in codel)
                        {
                            // The group is never empty, because its code was taken from dt itself.
                            DataTable dtgroup = dt.AsEnumerable().Where(r => r.Field<string>("w_code") == ws.ws).CopyToDataTable();
                            var dtr = dtgroup.Rows[0];

                            // Workstation columns repeat on every row of the group, so the first
                            // row is enough. A null w_type, w_status or w_referenceby makes .Value
                            // throw, which sends the whole load to the catch block.
                            var wsDto = new WorkstationDto()
                            {
                                Id = dtr.ToInt("w_id"),
                                Code = dtr.ToDbString("w_code"),
                                Name = dtr.ToDbString("w_name"),
                                InstrumentId = dtr.ToInt("w_instrument"),
                                DownloadType = (WorkstationDownloadType)dtr.ToInt("w_type").Value,
                                WsStatus = (WorkstationStatus)dtr.ToInt("w_status").Value,
                                WsFacility = dtr.ToInt("w_facility"),
                                Download = dtr.ToBool("w_download"),
                                SampleType = dtr.ToInt("w_sampletype"),
                                ReferenceBy = (WorkstationRefBy)dtr.ToInt("w_referenceby").Value,
                                lastmodified = dtr.ToDbDateTime("lastmodified"),
                                Facility = dtr.ToDbString("fname"),
                                w_labelprinter = dtr.ToInt("w_labelprinter"),
                                w_labelscript = dtr.ToInt("w_labelscript"),
                                w_labelscount = dtr.ToInt("w_labelscount"),
                                w_allowaddtests = dtr.ToBool("w_allowaddtests"),
                                Status = eStatus.Read
                            };
                            result.lDto.Add(wsDto);

                            // Instrument is linked only when InstrumentModel's cache is already
                            // loaded and holds a matching id.
                            var insdto = InstrumentModel.Persistent.Find(inst => inst.inst_id == wsDto.InstrumentId);
                            if (insdto != null)
                            {
                                wsDto.Instrument = insdto;
                            }

                            foreach (DataRow row in dtgroup.Rows)
                            {
                                // A row without a test link is skipped whole, including its result
                                // columns.
                                if (row.ToInt("x_testid") == null) continue;

                                // The join produces a cross product, so duplicates are skipped.
                                // For example, 2 tests × 3 results give 6 rows, which become 2
                                // test entries and 3 result entries.
                                if (wsDto.testlist.Find(ts => ts.TestId == row.ToInt("x_testid")) == null)
                                {
                                    var wsTestDto = new WorkstationTestsDto()
                                    {
                                        WsToTestId = row.ToInt("x_wstotestid"),
                                        WsId = row.ToInt("x_wid").Value,
                                        TestId = row.ToInt("x_testid").Value,
                                        Status = eStatus.Read,
                                        TestCode = row.ToDbString("ts_code"),
                                        TestName = row.ToDbString("ts_name")
                                    };
                                    wsDto.testlist.Add(wsTestDto);
                                }

                                if (wsDto.resultList.Find(rs => rs.ResultId == row.ToInt("x_rsid")) == null)
                                {
                                    var wsResultsDto = new WorkstationResultsDto()
                                    {
                                        Id = row.ToInt("x_id"),
                                        WsId = row.ToInt("x_wid"),
                                        ResultId = row.ToInt("x_rsid"),
                                        Status = eStatus.Read,
                                        ResultCode = row.ToDbString("rs_code"),
                                        ResultName = row.ToDbString("rs_name")
                                    };
                                    wsDto.resultList.Add(wsResultsDto);
                                }

                            }
                        }
                    }

                    // ToList makes Persistent a separate list from result.lDto.
                    Persistent = result.lDto.ToList();
                    return Persistent;
                }
              }
              catch (Exception ex)
              {
                xLog.logEvnt(xLogger.ErrorType.Database, "WorkstationModel-Persistent", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "WorkstationModel-Persistent, " + ex.Message;
                // On failure Persistent keeps its previous contents. The caller receives an empty
                // list and the error details in Status.
                return new List<WorkstationDto>();
              }
        }

        /// <summary>
        /// The comparison is on int?, so passing null returns the workstations whose InstrumentId
        /// is null.
        /// </summary>
        public static List<WorkstationDto> ReadByInstrument(int? instrument_)
        {
            return Persistent.FindAll(ws => ws.InstrumentId == instrument_);
        }

        public static List<WorkstationDto> ReadByTest(int testid_)
        {
            var rl = new List<WorkstationDto>();
            foreach (var ws in Persistent)
            {
                if (ws.testlist.Find(tl => tl.TestId == testid_) != null)
                    rl.Add(ws);
            }
            return rl;
        }

        /// <summary>
        /// Returns null when no cached workstation has this id.
        /// </summary>
        public static WorkstationDto ReadWorkstation(int? wid_)
        {
            return Persistent.Find(ws => ws.Id == wid_);
        }

        public static List<WorkstationDto> ReadWorkstations(int? user_, int? facility_)
        {
            // A super user receives the cache list itself, not a copy. Others get the workstations
            // of their facility, and a null facility matches workstations whose WsFacility is
            // null.
            if (UserModel.IsSuperUser(user_)) return Persistent;
            return Persistent.FindAll(p => p.WsFacility == facility_);
        }

        /// <summary>
        /// Builds combo box settings that display Name and store Id, with Code, Name and Facility
        /// as dropdown columns; CRLF separates the three headers. WorkstationDto.Select is passed
        /// as an extra entry alongside the cache, and its Id goes into Opts.
        /// </summary>
        public static ExCb MakeCbOptions()
        {
            var cb = new ExCb
            { DisplayMember = "Name", ValueMember = "Id", DropDownColumns = "Code,Name,Facility", DropDownColumnsHeaders = "Code\r\nName\r\nFacility", FacilityCol = "facility", FacilityId = null };

            cb.Opts = new List<int> { WorkstationDto.Select.Id.Value };
            cb.Bs = ModelBs.MakeBs(Persistent,
                                  new List<WorkstationDto> { WorkstationDto.Select });

            return cb;
        }

        /// <summary>
        /// Keeps each cached workstation that runs the test and passes the facility check. The
        /// check passes when no facility is given, when the workstation is at facility_, or when it
        /// is at the facility of the test's CommonLabModel entry. Example: with facility_ = 2 and a
        /// common-lab facility of 5, workstations at 2 or 5 qualify and one at 3 is skipped; with
        /// no entry found, lfacility is -1 and only facility 2 qualifies.
        /// </summary>
        public static List<WorkstationDto> Worklist4TestFacility(TestsDto testDto, int? facility_ = null)
        {
            var cl = CommonLabModel.Persistent.Find(c => c.Test == testDto.ts_id);

            var lfacility = cl != null ? cl.Facility : -1;
            var wsDto = new List<WorkstationDto>();
            foreach (var wsitem in Persistent)
            {
                if((facility_.HasValue) && (wsitem.WsFacility != facility_))
                {
                    if((lfacility == -1)||(wsitem.WsFacility != lfacility)) continue;
                }
                if (wsitem.testlist.Find(t => t.TestId == testDto.ts_id) != null)
                    wsDto.Add(wsitem);
            }
            return wsDto;
        }

        /// <summary>
        /// True when at least one workstation passes Worklist4TestFacility's test and facility
        /// filter.
        /// </summary>
        public static bool TestOnAnyWorklist(TestsDto testDto, int? facility_)
        {
            List<WorkstationDto> wsTestList = Worklist4TestFacility(testDto, facility_);
            if (wsTestList.Count == 0) return false;
            return true;
        }

        /// <summary>
        /// True when the workstation's test links include testId_; the id is int?, so a null id
        /// matches only a link whose TestId compares equal to null.
        /// </summary>
        public static bool WorkListRunsTest(WorkstationDto Dto_, int? testId_)
        {
            return Dto_.testlist.Find(t => t.TestId == testId_) != null;
        }

        /// <summary>
        /// Resolves one TestsDto per test link through TestModel.FromTid, in testlist order.
        /// </summary>
        public static List<TestsDto> WorkListAllTests (WorkstationDto dto_)
        {
            var ll = new List<TestsDto>();
            foreach (var t in dto_.testlist)
            {
                ll.Add(TestModel.FromTid(t.TestId));
            }
            return ll;
        }

        /// <summary>
        /// Counts the test's results, other than those with rs_type 3, that appear on at least one
        /// qualifying workstation. Coverage may be split across workstations: with results A and B,
        /// ws1 holding A and ws2 holding B gives true. If there are qualifying workstations but no
        /// counted results, both counts are 0 and the method returns true.
        /// </summary>
        public static bool AllResultsOnAnyWorklist(TestsDto testDto, int? facility_)
        {
            var wsTestList = Worklist4TestFacility(testDto, facility_);
            if (wsTestList.Count == 0) return false;

            var allWsResultIdList = new List<int>();

            var resultsList = testDto.resultsList.FindAll(r => r.rs_type != 3);
            foreach (var res in resultsList)
            {
                foreach (var ws in wsTestList)
                {
                    var wsRes = ws.resultList.Find(r => r.ResultId == res.rs_id);
                    if (wsRes != null)
                    {
                        // Each result id is counted once, however many workstations carry it.
                        if (!allWsResultIdList.Contains(res.rs_id.Value))
                            allWsResultIdList.Add(res.rs_id.Value);
                    }
                }

                // Stops early once every counted result has been found.
                if(resultsList.Count == allWsResultIdList.Count) { break; }
            }
            return resultsList.Count == allWsResultIdList.Count;
        }

        /// <summary>
        /// Removes the link rows before the workstation row. All three run on one proxy with no
        /// transaction shown, and the workstation is then removed from the cache.
        /// </summary>
        public static void Delete(WorkstationDto ws)
        {
            try
            {
                Status = new DataBaseStatus();
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    dbSQL.Delete($"Delete From xref_wstotest Where x_wid = {ws.Id}");
                    dbSQL.Delete($"Delete From xwsres Where x_wid = {ws.Id}");
                    dbSQL.Delete($"Delete From workstations where w_id = {ws.Id}");
                    // Reached only when none of the three deletes throws. List.Remove matches by
                    // Equals, so ws must be the cached instance or equal to it.
                    DeletePersistent(ws);
                }
            }
            catch (Exception ex)
            {
                xLog.logEvnt(xLogger.ErrorType.Database, "WorkstationModel-Delete", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "WorkstationModel-Delete, " + ex.Message;
            }
        }// end of Delete

        /// <summary>
        /// A New DTO is inserted and receives its generated id, which its link rows then use. It is
        /// marked Read and added to the cache. A Write DTO is updated and its links are written
        /// before the cache entry is replaced. Any other status writes nothing and returns true. A
        /// false return part-way leaves the earlier writes in the database, skips the cache change,
        /// and does not set Status to Error.
        /// </summary>
        public static bool InsertOrUpdate(WorkstationDto ws_)
        {
            try
            {
                Status = new DataBaseStatus();
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    switch (ws_.Status)
                    {
                        case eStatus.New:
                            {
                                ws_.Id = dbSQL.Insert(setWSQuery(ws_, dbSQL, "Insert Into workstations ", true));
                                // A negative id is treated as a failed insert.
                                if (ws_.Id < 0) return false;
                                if (!writeWSTests(ws_, dbSQL)) return false;
                                if (!writeWSResults(ws_, dbSQL)) return false;

                                ws_.Status = eStatus.Read;
                                AddPersistent(ws_);
                                break;
                            }

                        case eStatus.Write:
                            {
                                if (!dbSQL.Update(setWSQuery(ws_, dbSQL, "Update workstations ", false))) return false;
                                ws_.Status = eStatus.Read;
                                if (!writeWSTests(ws_, dbSQL)) return false;
                                if (!writeWSResults(ws_, dbSQL)) return false;

                                UpdatePersistent(ws_);
                                break;
                            }
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                xLog.logEvnt(xLogger.ErrorType.Database, "WorkstationModel-InsertOrUpdate", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "WorkstationModel-InsertOrUpdate, " + ex.Message;
                return false;
            }
        }// end of InsertOrUpdate

        /// <summary>
        /// Builds an assignment list of the form "col = param" from each SetAndAdd result. With
        /// "Insert Into workstations " this uses MySQL's INSERT ... SET form. An update also
        /// appends a WHERE on w_id.
        /// </summary>
        static string setWSQuery(WorkstationDto localWS, MySqlClientProxy dbSQL, string query, bool fNew)
        {
            // Clears parameters left over from any earlier command on the shared proxy.
            dbSQL.ClearParameters();

            query += " Set w_code = " + dbSQL.SetAndAdd("@Wcode", localWS.Code, dbSQL);
            query += " ,w_name = " + dbSQL.SetAndAdd("@Wname", localWS.Name, dbSQL);
            query += " ,w_instrument = " + dbSQL.SetAndAdd("@Winstrument", localWS.InstrumentId, dbSQL);
            query += " ,w_type = " + dbSQL.SetAndAdd("@Wtype", localWS.DownloadType, dbSQL);
            query += " ,w_status = " + dbSQL.SetAndAdd("@Wstatus", localWS.WsStatus, dbSQL);
            query += " ,w_facility = " + dbSQL.SetAndAdd("@Wfacility", localWS.WsFacility, dbSQL);
            query += " ,w_download = " + dbSQL.SetAndAdd("@Wdownload", localWS.Download, dbSQL);
            query += " ,w_sampletype = " + dbSQL.SetAndAdd("@Sampletype", localWS.SampleType, dbSQL);
            query += " ,w_referenceby = " + dbSQL.SetAndAdd("@Wreferenceby", localWS.ReferenceBy, dbSQL);
            query += " ,w_labelprinter = " + dbSQL.SetAndAdd("@LblPrint", localWS.w_labelprinter, dbSQL);
            query += " ,w_labelscript = " + dbSQL.SetAndAdd("@LblScript", localWS.w_labelscript, dbSQL);
            query += " ,w_labelscount = " + dbSQL.SetAndAdd("@LblCount", localWS.w_labelscount, dbSQL);
            query += " ,w_allowaddtests = " + dbSQL.SetAndAdd("@AddTest", localWS.w_allowaddtests, dbSQL);

            if(!fNew) query += " Where w_id = " + dbSQL.SetAndAdd("@IDX", localWS.Id, dbSQL);
            return query;
        }// end of setWSQuery

        /// <summary>
        /// Iterates over a copy, because the Delete case removes items from resultList; removing
        /// while looping over the list itself would throw InvalidOperationException. Processing
        /// stops at the first failure, and items handled before it keep their new Status.
        /// </summary>
        static bool writeWSResults(WorkstationDto localWS, MySqlClientProxy dbSQL)
        {
            foreach(var rs in localWS.resultList.ToList())
            {
                dbSQL.ClearParameters();
                switch (rs.Status)
                {
                    case eStatus.New:
                        {
                            // Copies the parent id first, so links of a just-inserted workstation
                            // point at its new row.
                            rs.WsId = localWS.Id;
                            rs.Id = dbSQL.Insert(setWSResultQuery(rs, dbSQL, "Insert into xwsres ", true));
                            if (rs.Id == -1) return false;
                            rs.Status = eStatus.Read;
                            break;
                        }
                    case eStatus.Write:
                        {
                            if (!dbSQL.Update(setWSResultQuery(rs, dbSQL, "Update xwsres", false))) return false;
                            rs.Status = eStatus.Read;
                            break;
                        }
                    case eStatus.Read: break;
                    case eStatus.Delete:
                        {
                            if( !dbSQL.Delete($"Delete From xwsres Where x_id={rs.Id}")) return false;
                            // Removed from the list only after the database delete succeeds.
                            localWS.resultList.Remove(rs);
                            break;
                        }
                    default: break;
                }
            }
            return true;
        } // end of writeWSResults
        
        /// <summary>
        /// Same pattern as writeWSResults, applied to the test links and xref_wstotest; it also
        /// iterates a copy so that the Delete case can remove items.
        /// </summary>
        static bool writeWSTests(WorkstationDto localWS, MySqlClientProxy dbSQL)
        {
            foreach (var test in localWS.testlist.ToList())
            {
                dbSQL.ClearParameters();
                switch (test.Status)
                {
                    case eStatus.New:
                        {
                            test.WsId = localWS.Id;
                            test.WsToTestId = dbSQL.Insert(setWSTestQuery(test, dbSQL, "Insert Into xref_wstotest ", true));
                            if (test.WsToTestId < 0) return false;
                            test.Status = eStatus.Read;
                            break;
                        }

                    case eStatus.Write:
                        {
                            if (!dbSQL.Update(setWSTestQuery(test, dbSQL, "Update xref_wstotest ", false))) return false;
                            test.Status = eStatus.Read;
                            break;
                        }

                    case eStatus.Read: break;
                    case eStatus.Delete:
                        {
                            if (!dbSQL.Delete($"Delete From xref_wstotest Where x_wstotestid={test.WsToTestId}")) return false;
                            localWS.testlist.Remove(test);
                            break;
                        }
                    default: break;
                }
            }
            return true;
        }

        private static string setWSTestQuery(WorkstationTestsDto test_, MySqlClientProxy dbSQL, string query, bool fNew)
        {
            query = $"{query} Set x_wid = @Xwid,";
            query = $"{query} x_testid = @Xtestid";

            if (!fNew) query = $"{query} Where x_wstotestid= @ID";

            dbSQL.ClearParameters();
            dbSQL.AddWithValue("@Xwid", test_.WsId);
            dbSQL.AddWithValue("@Xtestid", test_.TestId);
            dbSQL.AddWithValue("@ID", test_.WsToTestId);

            return query;
        }

        private static string setWSResultQuery(WorkstationResultsDto result_, MySqlClientProxy dbSQL, string query, bool fNew)
        {
            query = $"{query} set x_wid = @Xwid,";
            query = $"{query} x_rsid = @XRsid";

            if (!fNew) query = $"{query} Where x_id = @ID";

            dbSQL.AddWithValue("@Xwid", result_.WsId);
            dbSQL.AddWithValue("@XRsid", result_.ResultId);
            dbSQL.AddWithValue("@ID", result_.Id);

            return query;
        }// end of setWSResultQuery

        /// <summary>
        /// Re-sorts the whole cache by Name with CompareTo, which throws if the Name on the left
        /// side is null. It then broadcasts the workstation cache change.
        /// </summary>
        private static void AddPersistent(WorkstationDto dto_)
        {
            Persistent.Add(dto_);
            Persistent.Sort((x, y) => x.Name.CompareTo(y.Name));
            PersistentBroadcast.Broadcast(kvPersistent.eWorkstation);
        }

        private static void DeletePersistent(WorkstationDto dto_)
        {
            Persistent.Remove(dto_);
            PersistentBroadcast.Broadcast(kvPersistent.eWorkstation);
        }// end of DeletePersistent

        /// <summary>
        /// If no cached entry has this Id, FindIndex returns -1 and RemoveAt throws
        /// ArgumentOutOfRangeException. InsertOrUpdate catches it and returns false even though the
        /// database write is done.
        /// </summary>
        private static void UpdatePersistent(WorkstationDto dto_)
        {
            var index = Persistent.FindIndex(i => i.Id == dto_.Id);
            Persistent.RemoveAt(index);
            AddPersistent(dto_);
        }// end of UpdatePersistent

    }// End of class

}// End of Namespace
