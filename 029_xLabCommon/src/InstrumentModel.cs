/*
 * Loads instruments from MySQL, together with their test and result mappings, into a static
 * in-memory cache, and writes instrument and mapping changes back to the database. ReadPersistent
 * runs one wide LEFT JOIN query and regroups its flat rows into InstrumentDto objects, each
 * holding TestEquateDto and ResultEquateDto lists, and then replaces Persistent. The lookup
 * methods search only that cache and do not query the database. InsertOrUpdate, Delete and the
 * equate writers choose an INSERT, UPDATE or DELETE from each object's eStatus and then patch the
 * cache, which broadcasts a change notice. Every database entry point first replaces the shared
 * Status, so callers read Status after a call to learn whether it failed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using xLab.Enums;
using Newtonsoft.Json;
using prineTia.Framework;
using Newtonsoft.Json.Linq;
using MySqlClient;
using xWidgets;


namespace xLab.Common
{
    public class InstrumentModel
    {
        //======= Static Control ============================
        static DateTime DbLastModified = DateTime.MinValue;
        /// <summary>
        /// Shared cache of all instruments. ReadPersistent replaces the whole list object, so a
        /// reference kept from before a reload points at the old list.
        /// </summary>
        public static List<InstrumentDto> Persistent = new List<InstrumentDto>();

        /// <summary>
        /// Replaced with a fresh status at the start of each database operation and set to Error
        /// with the exception message when that operation fails.
        /// </summary>
        public static DataBaseStatus Status = new DataBaseStatus();

        /// <summary>
        /// Clears the cache in place, so existing references to Persistent see it become empty, and
        /// marks the last-modified stamp as unknown.
        /// </summary>
        public static void Reset()
        {
            DbLastModified = DateTime.MinValue;
            Persistent.Clear();
        }
        /// <summary>
        /// Rebuilds the cache from one query. Its joins multiply rows: an instrument with two
        /// mapped tests that each have three mapped results yields six rows, and the Distinct steps
        /// below fold them back into one instrument with two tests. On any exception the error is
        /// logged, Status becomes Error and an empty list is returned, and Persistent keeps its
        /// previous contents.
        /// </summary>
        public static List<InstrumentDto> ReadPersistent()
        {
            try
            {
                Status = new DataBaseStatus();
                string query = @"
SELECT 
inst.inst_id,inst.inst_type,inst.inst_referenceby,
inst.inst_attributes, inst_reflab,
inst.inst_devid, inst_dl_devid, inst.inst_wstype,inst.lastmodified,
dev.dev_name,
ts.ts_code, ts.ts_name, ts_group, te.tsid AS 'te_tsid',te.instid AS 'te_instid',te.icode AS 'te_icode',
te.download AS 'te_download',te.teid AS 'te_teid', te.type AS 'te_type', ts_primarycontainer,
st.st_idx,st.st_code, st.st_desc,
re.rsid AS 're_rsid',re.type AS 're_type',
rs.rs_code, rs.rs_name, re.instid AS 're_instid',re.icode AS 're_icode',re.download AS 're_download',re.reid AS 're_reid',
rt.rts_name,rt.rts_code,
xts.x_rs
FROM instruments inst
LEFT JOIN devices dev ON dev.dev_id = inst.inst_devid
LEFT JOIN testequate te ON te.instid = inst.inst_id AND te.type = 0
LEFT JOIN teststatic ts ON ts.ts_id = te.tsid 
LEFT JOIN xtsrs xts ON xts.x_ts = ts_id 
LEFT JOIN resultequate re ON re.instid = inst.inst_id AND re.type = 0 AND re.rsid = xts.x_rs
LEFT JOIN resultstatic rs ON rs.rs_id = re.rsid
LEFT JOIN resulttypesstatic rt ON rt.rts_id = rs.rs_type
LEFT JOIN containerstatic cs ON cs.cs_id = ts.ts_primarycontainer
LEFT JOIN sampletype st ON st.st_idx = cs.cs_type
ORDER BY dev.dev_alias,te.tsid,re.rsid";

                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    InstrumentModel instModel = new InstrumentModel();
                    // Reset before the query so that a failed or empty read leaves the stamp at
                    // MinValue.
                    DbLastModified = DateTime.MinValue;
                    DataTable dt = dbSQL.DtQuery(query);
                    if (dt.Rows.Count > 0)
                    {
                        var maxlastmod = dt.Compute("MAX(lastmodified)", null);
                        // When rows exist but every lastmodified is NULL, the current time is used
                        // as the stamp.
                        DbLastModified = (maxlastmod == DBNull.Value ? DateTime.Now : (DateTime)maxlastmod);

                        // Anonymous types compare by value, so Distinct leaves one entry per
                        // inst_id.
                        var lId = dt.AsEnumerable().
                            Select(r => new { inst = r.Field<int?>("inst_id") }).
                            Distinct().ToList();              // Get the distinct instrument list

                        foreach (var inst in lId)               // Make the arry of instruments, that is instruments, test requests
                        {
                            // Copies this instrument's rows into their own table; the instrument
                            // fields are then taken from its first row, as they repeat on every
                            // row.
                            var brs = dt.AsEnumerable().Where(r => r.Field<int?>("inst_id") == inst.inst).CopyToDataTable(); // that is result request storage
                            InstrumentDto dto = instModel.Init(brs.Rows[0]);    // instrument
                            // Rows with no test (ts_code null, from a failed LEFT JOIN) are
                            // dropped. Distinct over all the projected fields merges the copies
                            // that the result joins create for the same test.
                            var ltest = brs.AsEnumerable().Where(t => t.Field<string>("ts_code") != null).
                                Select(r => new
                                {
                                    tsid = r.Field<int?>("te_tsid"),
                                    teid = r.Field<int?>("te_teid"),
                                    instid = r.Field<int?>("te_instid"),
                                    type = r.Field<int?>("te_type"),
                                    icode = r.Field<string>("te_icode"),
                                    download = r.Field<bool>("te_download"),
                                    code = r.Field<string>("ts_code"),
                                    name = r.Field<string>("ts_name"),
                                    group = r.Field<int?>("ts_group"),
                                    idx = r.Field<int?>("st_idx")
                                }).Distinct().ToList();
                            if (ltest.Count > 0)
                            {
                                // Turned into a DataTable so that each test can be read with the
                                // same DataRow helpers that CreateTE uses.
                                var te_ = ltest.ToDataTable();

                                foreach (DataRow te in te_.Rows)
                                {
                                    // Gathers the distinct result mappings that belong to this
                                    // test by matching ts_code, skipping rows whose resultequate
                                    // join found nothing.
                                    var lre = brs.AsEnumerable().Where(t => t.Field<string>("ts_code") == te.ToDbString("ts_code") &&
                                            t.Field<int?>("re_rsid") != null && t.Field<int?>("inst_id") == inst.inst).
                                        Select(r => new
                                        {
                                            rsid = r.Field<int?>("re_rsid"),
                                            reid = r.Field<int?>("re_reid"),
                                            instid = r.Field<int?>("re_instid"),
                                            type = r.Field<int?>("re_type"),
                                            icode = r.Field<string>("re_icode"),
                                            download = r.Field<bool>("re_download"),
                                            code = r.Field<string>("rs_code"),
                                            name = r.Field<string>("rs_name"),
                                            rtstring = r.Field<string>("rts_code")
                                        }).Distinct().ToList();

                                    TestEquateDto test = CreateTE(te);
                                    var lre_ = lre.ToDataTable();
                                    if (lre_.Rows.Count > 0)
                                    {
                                        foreach (DataRow rdr in lre_.Rows)
                                        {
                                            // A result mapping already attached to this test is
                                            // skipped, so each rsid appears at most once per test.
                                            if ((test.resultEquate.Find(re => re.rsid == rdr.ToInt("re_rsid", true)) != null)) continue;
                                            ResultEquateDto rEqu = CreateRE(rdr);
                                            test.resultEquate.Add(rEqu);
                                            // The instrument-wide list keeps one entry per rsid
                                            // across all tests. If rsid 7 appears under tests A
                                            // and B, both tests get their own object, and only A's
                                            // object is added to dto.ResultEqu.
                                            if ((dto.ResultEqu.Find(re => re.rsid == rdr.ToInt("re_rsid", true)) != null)) continue;
                                            dto.ResultEqu.Add(rEqu);
                                        }
                                    }

                                    dto.TestEqu.Add(test);
                                }
                            }
                        }
                    }
                    // Gives each device a back-reference to its instrument, so the two can be
                    // reached from either side.
                    foreach (InstrumentDto dto_ in instModel.lDto)
                        if (dto_.Device != null) dto_.Device.instrument = dto_;
                    // The model object's lDto list becomes the new cache.
                    Persistent = instModel.lDto;
                    return Persistent;
                }
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "InstrumentModel-Persistent", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "InstrumentModel-Persistent, " + ex.Message;
                return new List<InstrumentDto>();
            }
        }
        /// <summary>
        /// Finds the cached instrument whose inst_id matches the row's inst_id column; returns null
        /// when there is none.
        /// </summary>
        public static InstrumentDto FromDataRow(DataRow dr)
        {
            return Persistent.Find(i => i.inst_id == dr.ToInt("inst_id", true));
        }

        /// <summary>
        /// Builds combo-box settings for choosing an instrument. Here a null facility means all
        /// cached instruments; otherwise only those with a matching dev_facility are listed. The
        /// three string arguments replace the default display member and drop-down columns only
        /// when they are non-empty.
        /// </summary>
        public static ExCb MakeCbOptions(int? facility, string DisplayMember = "", string DropDownColumns = "", string DropDownColumnsHeaders = "", List<InstrumentDto> opts = null)
        {
            ExCb cbopt = new ExCb
            {
                DisplayMember = "dev_name",
                ValueMember = "inst_id",
                DropDownColumns = "dev_name,FacilityName,FacilityAddress,FacilityCity,FacilityState",
                DropDownColumnsHeaders = "Instrument\r\nFacility\r\nAddress\r\nCity\r\nState",
                FacilityCol = "dev_facility",
                FacilityId = facility
            };

            List<InstrumentDto> lopts = new List<InstrumentDto>();

            if (facility == null)
                lopts = Persistent;
            else
                lopts = Persistent.FindAll(l => l.dev_facility == facility);

            // With no opts, the option ids hold only the id of InstrumentDto.Select, and that
            // entry is also passed to MakeBs as the extra list; otherwise the ids and the extra
            // list come from opts.
            if (opts == null)
            {
                var lInst_ = Read(facility);
                cbopt.Opts = new List<int>() { InstrumentDto.Select.inst_id.Value };
                cbopt.Bs = ModelBs.MakeBs(lopts, new List<InstrumentDto>() { InstrumentDto.Select } );
            }
            else
            {
                var lopt_ = new List<int>();
                foreach (InstrumentDto dto_ in opts)
                {
                    lopt_.Add(dto_.inst_id.Value);
                }
                cbopt.Opts = lopt_;
                cbopt.Bs = ModelBs.MakeBs(lopts, opts);
            }
            // Options
            if (!string.IsNullOrEmpty(DisplayMember)) cbopt.DisplayMember = DisplayMember;
            if (!string.IsNullOrEmpty(DropDownColumns)) cbopt.DropDownColumns = DropDownColumns;
            if (!string.IsNullOrEmpty(DropDownColumnsHeaders)) cbopt.DropDownColumnsHeaders = DropDownColumnsHeaders;
            return cbopt;
        }
        /// <summary>
        /// Matches facility with ==, so a null facility_ does not mean every facility, and
        /// instruments whose Device is null are compared through a null device type.
        /// </summary>
        public static List<InstrumentDto> ReadByType(kvDeviceType type_,int? facility_)
        {
            return Persistent.FindAll(p => p.dev_facility == facility_ && p.Device?.dev_type == type_);
        }
        /// <summary>
        /// Returns the first cached instrument bound to the device id, or null.
        /// </summary>
        public static InstrumentDto ReadByDevice(int? devid_)
        {
            return Persistent.Find(inst => inst.inst_devid == devid_);
        }
        /// <summary>
        /// Unlike MakeCbOptions, a null facility_ here is compared as a value and does not select
        /// every instrument.
        /// </summary>
        public static List<InstrumentDto> Read(int? facility_)
        {
            return Persistent.FindAll(p => p.dev_facility == facility_);
        }
        /// <summary>
        /// Looks up by the dev_alias property of the cached instrument; returns null when no alias
        /// matches.
        /// </summary>
        public static InstrumentDto FromAlias(string alias_)
        {
            return Persistent.Find(p => p.dev_alias == alias_);
        }
        /// <summary>
        /// Searches by the guid of the attached device; instruments without a device are skipped by
        /// the null-conditional access.
        /// </summary>
        public static InstrumentDto ReadByGuid(string guid_)
        {
            return Persistent.Find(inst => inst.Device?.dev_guid == guid_);
        }
        /// <summary>
        /// Returns the first cached instrument whose inst_reflab equals refId_.
        /// </summary>
        public static InstrumentDto FromRefLabId(int? refId_)
        {
            return Persistent.Find(p => p.inst_reflab == refId_);
        }
        /// <summary>
        /// Cache lookup by primary key; returns null when the id is not loaded.
        /// </summary>
        public static InstrumentDto ReadInstrument(int? instId_)
        {
            return Persistent.Find(inst => inst.inst_id == instId_);
        }

        /// <summary>
        /// Finds the instrument in the cache first, then its test mapping with the given test id.
        /// </summary>
        public static TestEquateDto TestEquFromId(int? tsid_, int? instrument_)
        {
            InstrumentDto dto_ = Persistent.Find(p => p.inst_id == instrument_);
            return dto_.TestEqu.Find(t => t.tsid == tsid_);
        }

        /// <summary>
        /// Removes the instrument's result mappings, then its test mappings, then the instrument
        /// row itself, so no mapping rows are left pointing at a missing instrument. Errors are
        /// logged and recorded in Status and are not rethrown.
        /// </summary>
        public static void Delete(InstrumentDto Dto)
        {
            try
            {
                Status = new DataBaseStatus();
                // It has to be a delete cascade operation...
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    string query = string.Format("Delete From resultequate Where instid = {0}", Dto.inst_id);
                    dbSQL.Delete(query);
                    query = string.Format("Delete From testequate Where instid = {0}", Dto.inst_id);
                    dbSQL.Delete(query);
                    query = string.Format("Delete From instruments Where inst_id = {0}", Dto.inst_id);
                    dbSQL.Delete(query);
                    // The device is kept but marked Deleted and saved, rather than removed. The
                    // cached instrument with this id is then removed.
                    Dto.Device.Status = eStatus.Deleted;
                    DeviceModel.InsertOrUpdate(Dto.Device);
                    DeletePersistent(Persistent.Find(i => i.inst_id == Dto.inst_id));
                }
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "InstrumentModel-Delete", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "InstrumentModel-Delete, " + ex.Message;
            }

        }
        /// <summary>
        /// Acts on Dto.Status. New inserts the row, takes the generated id and adds the object to
        /// the cache. Modified stamps lastmodified, updates the row and replaces the cached entry.
        /// Deleted removes only the instruments row and leaves the cache as it is. Ok and None do
        /// nothing and return true. With fIncludeEquate the test and result mappings are written
        /// through the same connection.
        /// </summary>
        public static bool InsertOrUpdate(InstrumentDto Dto, bool fIncludeEquate = false)
        {
            try
            {
                Status = new DataBaseStatus();
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    switch (Dto.Status)
                    {
                        case eStatus.New:
                            // Insert returns the new key; a negative value is treated as failure,
                            // and false is returned before the status or the cache are touched.
                            Dto.inst_id = dbSQL.Insert(setInstrumentQuery(Dto, dbSQL, "Insert Into instruments ", true));
                            if (Dto.inst_id < 0) return false;
                            Dto.Status = eStatus.Ok;
                            // Runs after inst_id is known, because writeAllEquate copies that id
                            // into every mapping; its result is not checked here.
                            if (fIncludeEquate) writeAllEquate(Dto, dbSQL);
                            AddPersistent(Dto);
                            break;
                        case eStatus.Modified:
                            // Stamped before the query is built, so the new time is what gets
                            // stored.
                            Dto.lastmodified = DateTime.Now;
                            if (!dbSQL.Update(setInstrumentQuery(Dto, dbSQL, "Update instruments ", false))) return false;
                            Dto.Status = eStatus.Ok;
                            if (fIncludeEquate) writeAllEquate(Dto, dbSQL);
                            UpdatePersistent(Dto);
                            break;
                        case eStatus.Ok:
                            break;
                        case eStatus.Deleted:
                            return dbSQL.Delete(string.Format("Delete From instruments where inst_id = {0}",Dto.inst_id));
                        case eStatus.None:
                            break;
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "InstrumentModel-InsertOrUpdate", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "InstrumentModel-InsertOrUpdate, " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Writes one result mapping on its own connection, following the mapping's eStatus; the
        /// cache is not changed.
        /// </summary>
        public static bool WriteResultEquate(ResultEquateDto result_)
        {
            using (MySqlClientProxy dbSQL = new MySqlClientProxy())
            {
                return writeEquate(result_, dbSQL, EquateObjType.Result);
            }
        }
        /// <summary>
        /// Writes one test mapping on its own connection, following the mapping's eStatus; the
        /// cache is not changed.
        /// </summary>
        public static bool WriteTestEquate(TestEquateDto test_)
        {
            using (MySqlClientProxy dbSQL = new MySqlClientProxy())
            {
                return writeEquate(test_, dbSQL, EquateObjType.Test);
            }
        }

        /// <summary>
        /// Refreshes the display codes and names of each mapping from the test, result and
        /// result-type caches, which must already hold every referenced id. ResultTypeString is set
        /// to rts_name here.
        /// </summary>
        private static void UpdateInternal(InstrumentDto dto_)
        {
            foreach (var teq in dto_.TestEqu)
            {
                TestsDto test = TestModel.Persistent.Find(t => t.ts_id == teq.tsid);
                teq.TestCode = test.ts_code;
                teq.TestName = test.ts_name;
            }
            foreach (var req in dto_.ResultEqu)
            {
                var result = ResultsModel.Persistent.Find(r => r.rs_id == req.rsid);
                req.ResultCode = result.rs_code;
                req.ResultName = result.rs_name;
                req.ResultTypeString = ResultTypeModel.Persistent.Find(rt => rt.rts_id == result.rs_type).rts_name;
            }
        }
        /// <summary>
        /// Every cache change goes through this method or DeletePersistent, so listeners always get
        /// a PersistentInstrument broadcast after the change.
        /// </summary>
        private static void AddPersistent(InstrumentDto dto_)
        {
            Persistent.Add(dto_);
            UpdateInternal(dto_);
            PersistentBroadcast.Broadcast(kvPersistent.PersistentInstrument);
        }
        private static void DeletePersistent(InstrumentDto dto_)
        {

            // Removes by object reference; Delete passes the cached instance found by id, not the
            // caller's copy.
            Persistent.Remove(dto_);
            PersistentBroadcast.Broadcast(kvPersistent.PersistentInstrument);
        }
        /// <summary>
        /// Replaces the cached entry that has the same inst_id. The new object is appended through
        /// AddPersistent, so it moves to the end of the list and its names are refreshed.
        /// </summary>
        private static void UpdatePersistent(InstrumentDto dto_)
        {
            int idx = Persistent.FindIndex(i => i.inst_id == dto_.inst_id);
            Persistent.RemoveAt(idx);
            AddPersistent(dto_);
        }

        /// <summary>
        /// Instance state used only through the constructor; the static members keep the cache.
        /// </summary>
        public InstrumentDto Dto { get; set; }

        /// <summary>
        /// Collects the instruments built during a ReadPersistent call; that list then becomes
        /// Persistent.
        /// </summary>
        public List<InstrumentDto> lDto { get; set; } = new List<InstrumentDto>();

        public InstrumentModel()
        {
        }

        /// <summary>
        /// Maps the te_- and ts_-prefixed columns of a joined or projected row into a test mapping
        /// marked Ok, because it came from the database.
        /// </summary>
        internal static TestEquateDto CreateTE(DataRow dr)
        {
            return new TestEquateDto
            {
                teid = dr.ToInt("te_teid", true),
                instid = dr.ToInt("te_instid", true),
                type = dr.ToInt("te_type", true),
                tsid = dr.ToInt("te_tsid", true),
                icode = dr.ToDbString("te_icode"),
                download = dr.ToBool("te_download"),
                Status = eStatus.Ok,
                TestCode = dr.ToDbString("ts_code"),
                TestName = dr.ToDbString("ts_name"),
                sampleTypeIdx = dr.ToInt("st_idx", true),

                TestGroup = dr.ToInt("ts_group", true)
            };
        }
        /// <summary>
        /// Maps the re_- and rs_-prefixed columns into a result mapping marked Ok; ResultTypeString
        /// takes rts_code here.
        /// </summary>
        internal static ResultEquateDto CreateRE(DataRow dr)
        {
            return new ResultEquateDto
            {
                reid = dr.ToInt("re_reid", true),
                instid = dr.ToInt("re_instid", true),
                type = dr.ToInt("re_type", true),
                rsid = dr.ToInt("re_rsid", true),
                icode = dr.ToDbString("re_icode"),
                download = dr.ToBool("re_download"),
                Status = eStatus.Ok,
                ResultCode = dr.ToDbString("rs_code"),
                ResultName = dr.ToDbString("rs_name"),
                ResultTypeString = dr.ToDbString("rts_code")
            };
        }

        /// <summary>
        /// Copies the instrument id into every mapping first, so mappings of a newly inserted
        /// instrument point at its new key. All tests are written before any results, and it stops
        /// at the first failed write and returns false, leaving the remaining mappings unwritten.
        /// </summary>
        private static bool writeAllEquate(InstrumentDto Dto, MySqlClientProxy dbSQL)
        {
            bool fRet = true;
            foreach (TestEquateDto t in Dto.TestEqu)
            {
                t.instid = Dto.inst_id;
                if (!writeEquate(t, dbSQL, EquateObjType.Test))
                {
                    return false;
                }
            }
            foreach (ResultEquateDto r in Dto.ResultEqu)
            {
                r.instid = Dto.inst_id;
                if (!writeEquate(r, dbSQL, EquateObjType.Result)) return false;
            }
            return fRet;
        }
        /// <summary>
        /// Builds "Insert into resultequate Set ..." or "Update resultequate Set ... Where reid =
        /// ..." with one parameter per column. Parameters are cleared first, because the same proxy
        /// is reused for each write in a batch.
        /// </summary>
        private static string setResultEquateQuery(ResultEquateDto Dto, MySqlClientProxy dbSQL, string query, bool fNew)
        {
            dbSQL.ClearParameters();
            query += " Set instid = " + dbSQL.SetAndAdd("@Rinstid", Dto.instid, dbSQL);
            query += " ,rsid =  " + dbSQL.SetAndAdd("@Rrsid", Dto.rsid, dbSQL);
            query += " ,`type` =  " + dbSQL.SetAndAdd("@RType", Dto.type, dbSQL);
            query += " ,icode =  " + dbSQL.SetAndAdd("@Ricode", Dto.icode, dbSQL);
            query += " ,download =  " + dbSQL.SetAndAdd("@Rdownload", Dto.download, dbSQL);
            if (!fNew)
            {
                query += " Where reid = " + dbSQL.SetAndAdd("@IDX", Dto.reid, dbSQL);
            }
            return query;
        }
        /// <summary>
        /// Same pattern for testequate; an update is keyed by teid.
        /// </summary>
        private static string setTestEquateQuery(TestEquateDto Dto, MySqlClientProxy dbSQL, string query, bool fNew)
        {
            dbSQL.ClearParameters();
            query += " Set instid = " + dbSQL.SetAndAdd("@Rinstid", Dto.instid, dbSQL);
            query += " ,`type` =  " + dbSQL.SetAndAdd("@RType", Dto.type, dbSQL);
            query += " ,tsid =  " + dbSQL.SetAndAdd("@Rrsid", Dto.tsid, dbSQL);
            query += " ,icode =  " + dbSQL.SetAndAdd("@Ricode", Dto.icode, dbSQL);
            query += " ,download =  " + dbSQL.SetAndAdd("@Rdownload", Dto.download, dbSQL);
            if (!fNew)
            {
                query += " Where teid = " + dbSQL.SetAndAdd("@IDX", Dto.teid, dbSQL);
            }
            return query;
        }
        /// <summary>
        /// Same pattern for the instruments table; the Where on inst_id is added only for updates,
        /// and an insert gets its key from the database.
        /// </summary>
        private static string setInstrumentQuery(InstrumentDto Dto, MySqlClientProxy dbSQL, string query, bool fNew)
        {
            dbSQL.ClearParameters();
            query += " Set inst_devid = " + dbSQL.SetAndAdd("@Idevid", Dto.inst_devid, dbSQL);
            query += " ,inst_dl_devid =  " + dbSQL.SetAndAdd("@IDlDev", Dto.inst_dl_devid, dbSQL);
            query += " ,inst_type =  " + dbSQL.SetAndAdd("@Itype", Dto.inst_type, dbSQL);
            query += " ,inst_wstype =  " + dbSQL.SetAndAdd("@IWStype", Dto.inst_wstype, dbSQL);
            query += " ,inst_referenceby =  " + dbSQL.SetAndAdd("@Referenceby", Dto.inst_referenceby, dbSQL);
            query += " ,inst_reflab =  " + dbSQL.SetAndAdd("@RefLab", Dto.inst_reflab, dbSQL);
            query += " ,inst_attributes =  " + dbSQL.SetAndAdd("@Attributes", Dto.inst_attributes, dbSQL);
            query += " ,lastmodified =  " + dbSQL.SetAndAdd("@DTlastmodified", Dto.lastmodified, dbSQL);
            if (!fNew)
            {
                query += " Where inst_id = " + dbSQL.SetAndAdd("@IDX", Dto.inst_id, dbSQL);
            }
            return query;
        }
        /// <summary>
        /// Chooses a test or a result mapping from type, then acts on its eStatus just as
        /// InsertOrUpdate does for instruments: a New row takes its generated key, and New or
        /// Modified rows become Ok only after a write that succeeds. Deleted returns the delete
        /// result without changing the status.
        /// </summary>
        private static bool writeEquate(object equate_, MySqlClientProxy dbSQL, EquateObjType type)
        {
            switch (type)
            {
                case EquateObjType.Test:
                    TestEquateDto test_ = (TestEquateDto)equate_;
                    switch (test_.Status)
                    {
                        case eStatus.New:

                            test_.teid = dbSQL.Insert(setTestEquateQuery(test_, dbSQL, "Insert Into testequate ", true));
                            if (test_.teid < 0) return false;
                            test_.Status = eStatus.Ok;
                            break;
                        case eStatus.Modified:
                            if (!dbSQL.Update(setTestEquateQuery(test_, dbSQL, "Update testequate ", false))) return false;
                            test_.Status = eStatus.Ok;
                            break;
                        case eStatus.Ok:
                            break;
                        case eStatus.Deleted:
                            return dbSQL.Delete(string.Format("Delete From testequate Where teid = {0}", test_.teid));
                        case eStatus.None:
                            break;
                    }
                    break;
                case EquateObjType.Result:
                    ResultEquateDto result_ = (ResultEquateDto)equate_;
                    switch (result_.Status)
                    {
                        case eStatus.New:

                            result_.reid = dbSQL.Insert(setResultEquateQuery(result_, dbSQL, "Insert into resultequate ", true));
                            if (result_.reid < 0) return false;
                            result_.Status = eStatus.Ok;
                            break;
                        case eStatus.Modified:
                            if (!dbSQL.Update(setResultEquateQuery(result_, dbSQL, "Update resultequate ", false))) return false;
                            result_.Status = eStatus.Ok;
                            break;
                        case eStatus.Ok:
                            break;
                        case eStatus.Deleted:
                            return dbSQL.Delete(string.Format("Delete From resultequate Where reid = {0}", result_.reid));
                        case eStatus.None:
                            break;
                    }
                    break;
            }
            return true;
        }

        /// <summary>
        /// Selects which mapping kind writeEquate casts to; None matches no case, so writeEquate
        /// returns true without writing anything.
        /// </summary>
        private enum EquateObjType
        {
            None,
            Test,
            Result
        }
    }

}
