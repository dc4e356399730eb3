/*
 * Loads reference-lab records from MySQL into a static cached list and writes edits back.
 * ReadPersistent joins each lab with its medication equates. For each lab it then fetches its AOE
 * questions, their Cb options and the routing rules of its device, and replaces Persistent with
 * the result. The Read and From* lookups and MakeCbOptions read only that cache. InsertOrUpdate
 * writes a lab and its child rows according to each object's eStatus, stores new database ids back
 * on the objects, then puts the lab into the cache and broadcasts the change; the static Status
 * carries the last database error.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using xLab.Enums;
using prineTia.Framework;
using MySQLhelper = MySqlClient.MySqlClientProxy;
using xLab.Types;
using xWidgets;
using System.Diagnostics.Eventing.Reader;

namespace xLab.Common
{
    public class ReferenceLabModel
    {
        /// <summary>
        /// Collects the labs built during one ReadPersistent call before they become the cache.
        /// </summary>
        public List<ReferenceLabDto> lDto { get; set; } = new List<ReferenceLabDto>();
        public ReferenceLabModel()
        {
        }
        public ReferenceLabDto Dto { get; set; }
        /// <summary>
        /// Newest lastmodified among the rows of the last successful read. It is DateTime.MinValue
        /// when the query returned no rows, and DateTime.Now when every lastmodified was null.
        /// </summary>
        private static DateTime DbLastModified = DateTime.MinValue;
        /// <summary>
        /// Cache shared by all lookups. ReadPersistent replaces it wholesale, and AddPersistent and
        /// UpdatePersistent edit it in place.
        /// </summary>
        public static List<ReferenceLabDto> Persistent = new List<ReferenceLabDto>();
        /// <summary>
        /// Error state of the last read or write. The read methods reset it at their start, while
        /// InsertOrUpdate only sets it when an exception is caught.
        /// </summary>
        public static DataBaseStatus Status = new DataBaseStatus();
        /// <summary>
        /// Rebuilds the cache from the database and returns it. On any exception it logs, marks
        /// Status as Error and returns an empty list, leaving Persistent as it was.
        /// </summary>
        public static List<ReferenceLabDto> ReadPersistent()
        {
            try
            {
                Status = new DataBaseStatus();
                string query = @"
SELECT
    r.*,
    me.meidx,me.medidx,me.reflabidx,me.code
FROM 
    referencelabs r
LEFT JOIN reflabmedequate me ON me.reflabidx = r.ref_idx;
";
                using (MySQLhelper si = new MySQLhelper())
                {
                    // xMod serves only to call Init and to gather the built labs in its lDto list.
                    ReferenceLabModel xMod = new ReferenceLabModel();
                    DbLastModified = DateTime.MinValue;
                    // The LEFT JOIN yields one row per lab and medication equate, or one row with
                    // null equate columns for a lab without any. With no rows the loop is skipped,
                    // and Persistent ends up empty.
                    DataTable dt = si.DtQuery(query);
                    if (dt.Rows.Count > 0)
                    {
                        // MAX ignores nulls and returns DBNull only when every lastmodified value
                        // is null.
                        var m = dt.Compute("MAX(lastmodified)", null);
                        DbLastModified = (m == DBNull.Value) ? DateTime.Now : (DateTime)(m);
                        // Anonymous types compare by value, so Distinct leaves one entry per
                        // ref_idx; for example, rows with ref_idx 7, 7, 8 give {7} and {8}.
                        var list = dt.AsEnumerable().Select(r => new { Iid = r.Field<int?>("ref_idx") }).Distinct().ToList();
                        foreach (var inst in list)
                        {
                            // Each subtable has at least one row because its id came from dt, so
                            // CopyToDataTable has a non-empty source and Rows[0] exists. The lab's
                            // own fields repeat on every joined row, so the first row is enough
                            // for Init.
                            DataTable iSubTable = dt.AsEnumerable().Where(r => r.Field<int?>("ref_idx") == inst.Iid).CopyToDataTable();
                            ReferenceLabDto z = xMod.Init(iSubTable.Rows[0]);
                            xMod.lDto.Add(z);
                            // The test and result equates come from the lab's instrument object
                            // and are copied into the lab's own lists.
                            foreach (TestEquateDto te in z.instrument.TestEqu)
                            {
                                z.TestEqu.Add(te);
                            }
                            foreach (ResultEquateDto re in z.instrument.ResultEqu)
                            {
                                z.ResultEqu.Add(re);
                            }
                            // Every subtable row is one medication equate. For example, lab 7 with
                            // two joined rows gives two MedEquateDto, each marked None because it
                            // was just loaded.
                            foreach (DataRow dr in iSubTable.Rows)
                            {
                                // A lab with no medication equates has a single row whose meidx is
                                // null. Skipping it leaves MedicationEqu empty rather than holding
                                // a blank entry.
                                if (dr.ToInt("meidx") == null) continue;
                                z.MedicationEqu.Add(new MedEquateDto()
                                {
                                    meidx = dr.ToInt("meidx"),
                                    medidx = dr.ToInt("medidx"),
                                    reflabidx = dr.ToInt("reflabidx"),
                                    code = dr.ToDbString("code"),
                                    Status = eStatus.None
                                });
                            }
                            query = @"
SELECT 
    *
FROM
    reflabaoe
WHERE
    reflab_id = @RefLabId
";
                            // The same helper runs every query in the loop, so parameters from the
                            // previous statement are cleared before the next one is bound.
                            si.ClearParameters();
                            si.SetAndAdd("@RefLabId", id_: z.ref_idx, si: si);
                            List<RefLabAoeDto> rda = si.DtQuery(query).ConvertTo<RefLabAoeDto>();
                            foreach (RefLabAoeDto aoe in rda)
                            {
                                aoe.Status = eStatus.None;
                                z.Aoe.Add(aoe);
                                // Only AOE entries of type Cb have option rows, so only they
                                // trigger a reflabcb query, keyed by aoe_idx.
                                if (aoe.type == eRefLabAoeType.Cb)
                                {
                                    query = @"
SELECT
    *
FROM
    reflabcb
WHERE
    reflabaoe_id = @RefLabAoe
";
                                    si.ClearParameters();
                                    si.SetAndAdd("@RefLabAoe", id_: aoe.aoe_idx, si: si);
                                    List<RefLabCbDto> rcb = si.DtQuery(query).ConvertTo<RefLabCbDto>();
                                    foreach (RefLabCbDto cb in rcb)
                                    {
                                        cb.Status = eStatus.None;
                                        aoe.Cb.Add(cb);
                                    }
                                }
                            }
                            // Routing rules are keyed by the lab's device id, not the lab id.
                            query = @"
SELECT
*
FROM routingrules 
WHERE deviceid = @DevId";
                            si.ClearParameters();
                            // z.Device must be non-null here, since its dev_id is bound as the
                            // rule filter.
                            si.SetAndAdd("@DevId", id_: z.Device.dev_id, si: si);
                            List<RefLabRuleDTO> rds = si.DtQuery(query).ConvertTo<RefLabRuleDTO>();
                            foreach (RefLabRuleDTO rd in rds)
                            {
                                rd.Status = eStatus.None;
                                z.Rules.Add(rd);
                            }
                        }
                    }
                    // Sets each device's back reference to its lab once all labs are built.
                    foreach (var z in xMod.lDto)
                        z.Device.referencelab = z;

                    // ToList gives Persistent its own list, separate from xMod.lDto.
                    Persistent = xMod.lDto.ToList();
                    return Persistent;
                }
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "InstrumentModel-Persistent", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "InstrumentModel-Persistent, " + ex.Message;
                return new List<ReferenceLabDto>();
            }
        }
        /// <summary>
        /// With a null facility the cached list itself is returned, not a copy. Otherwise FindAll
        /// returns a new list of the labs whose facility equals the given id.
        /// </summary>
        public static List<ReferenceLabDto> Read(int? facility_)
        {
            if (facility_ == null) return Persistent;

            return Persistent.FindAll(p => p.facility == facility_);
        }

        /// <summary>
        /// Returns the first cached lab with this ref_idx, or null when none matches. Like the
        /// other From* lookups it reads only the cache, so it reflects the last ReadPersistent plus
        /// later cache edits.
        /// </summary>
        public static ReferenceLabDto FromId(int? id_)
        {
            return Persistent.Find(p => p.ref_idx == id_);
        }
        /// <summary>
        /// Matches on ref_outboundinst, and gives null when no cached lab has that outbound device.
        /// </summary>
        public static ReferenceLabDto FromOutboundDeviceId(int? outboundDevice_)
        {
            return Persistent.Find(p => p.ref_outboundinst == outboundDevice_);
        }
        /// <summary>
        /// Matches on the id of the lab's Device object rather than on the stored ref_devid value.
        /// </summary>
        public static ReferenceLabDto FromDevid(int? id_)
        {
            return Persistent.Find(p => p.Device.dev_id == id_);
        }
        /// <summary>
        /// Returns the first cached lab whose TestEqu holds a test with tsid equal to testid_, or
        /// null; labs with a null TestEqu list are skipped. For example, if labs 3 and 5 both
        /// equate test 12 and lab 3 comes first in Persistent, FromTid(12) returns lab 3.
        /// </summary>
        public static ReferenceLabDto FromTid(int? testid_)
        {
            List<ReferenceLabDto> rtn = new List<ReferenceLabDto>();
            IEnumerable<ReferenceLabDto> allTests =
                                        from d in Persistent
                                        where d.TestEqu != null && d.TestEqu.Any(s => s.tsid == testid_)
                                        select d;
            if (allTests.Any())
            {
                rtn = allTests.ToList();
            }
            if (rtn.Count == 0) return null;
            return rtn[0];
        }

        /// <summary>
        /// Builds combo-box settings for picking a reference lab. Values are ref_idx, the text is
        /// name, and the drop-down shows five columns whose five headers are separated by CRLF.
        /// </summary>
        public static ExCb MakeCbOptions(int? facility, string DisplayMember = "",
            string DropDownColumns = "", string DropDownColumnsHeaders = "",
            List<ReferenceLabDto> opts = null)
        {
            ExCb rtn = new ExCb()
            {
                DisplayMember = "name",
                ValueMember = "ref_idx",
                DropDownColumns = "code,name,addr1,city,state",
                DropDownColumnsHeaders = "code\r\nName\r\nAddress\r\nCity\r\nState",
                FacilityCol = "facility",
                FacilityId = null
            };
            // Without opts, the ReferenceLabDto.Select entry is the only extra option and its
            // ref_idx goes into Opts. With opts, every given lab's ref_idx goes into Opts and the
            // given list is passed instead.
            if (opts == null)
            {
                rtn.Opts = new List<int>() { (int)ReferenceLabDto.Select.ref_idx };
                rtn.Bs = ModelBs.MakeBs<ReferenceLabDto>(Read(facility),
                          new List<ReferenceLabDto>() { ReferenceLabDto.Select });
            }
            else
            {
                List<int> casops = new List<int>();
                foreach (var zzop in opts) casops.Add((int)zzop.ref_idx);
                rtn.Opts = casops;
                rtn.Bs = ModelBs.MakeBs<ReferenceLabDto>(Read(facility), opts);
            }
            // Overrides come after the data source is built and replace a default only when the
            // argument is non-empty.
            if (!string.IsNullOrEmpty(DisplayMember)) rtn.DisplayMember = DisplayMember;
            if (!string.IsNullOrEmpty(DropDownColumns)) rtn.DropDownColumns = DropDownColumns;
            if (!string.IsNullOrEmpty(DropDownColumnsHeaders)) rtn.DropDownColumnsHeaders = DropDownColumnsHeaders;
            return rtn;

        }
        /// <summary>
        /// Returns the cups that still have result rows to download, as built by
        /// CupModel.FromQuery. On an exception it logs, sets Status to Error and returns an empty
        /// list.
        /// </summary>
        public static List<CupDto> ReadCupsToDownload()
        {
            try
            {
                Status = new DataBaseStatus();
                using (MySQLhelper si = new MySQLhelper())
                {
                    // The WHERE tests on cr and ws columns drop any cup whose LEFT JOIN found no
                    // cresults or workstation row, because comparisons with NULL fail. Only
                    // results with a cr_dtdwn of 0001-01-01, an rstatus other than 'O' or 'D', and
                    // a workstation whose w_type is -1 are kept.
                    string iQry = @"SELECT c.*,
cr.cr_idx, cr.cr_cup, cr.cr_rid, cr.cr_status, cr.cr_dtdwn, cr.cr_rsid,cr_resultrequired,
cr.cr_rstatus, cr.cr_wid, cr.cr_comment, cr.cr_refrng, cr.cr_resflag,
cr.cr_units, cr.cr_ctest, cr.cr_raw, cr.cr_dwn,
ws.w_id,ws.w_code,ws.w_name, ws.w_instrument,ws.w_type,ws.w_status,ws.w_facility,ws.w_download,ws.w_referenceby,ws.w_sampletype,
ins.inst_id,ins.inst_type,inst_referenceby,ins.inst_attributes,ins.inst_devid,ins.inst_wstype,
ct.*
    FROM cups AS c
    LEFT JOIN ctests ct ON ct.ct_cup = c.cup_idx
    LEFT JOIN cresults AS cr ON cr.cr_cup = c.cup_idx 
    LEFT JOIN workstations AS ws ON ws.w_id = c.cup_wid 
    LEFT JOIN instruments AS ins ON ins.inst_id = c.cup_instrument
    WHERE cr.cr_dtdwn = '0001-01-01 00:00:00'
    AND cr.cr_rstatus NOT IN ('O','D')
    AND ws.w_type = -1";
                    return CupModel.FromQuery(iQry,true);

                }


            }

            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "RefLabModel-ReadCupsToDownload", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "RefLabModel-ReadCupsToDownload, " + ex.Message;
                return new List<CupDto>();
            }
        }
        /// <summary>
        /// Tells writeEquate which DTO type to cast its object argument to and which table to
        /// write.
        /// </summary>
        private enum eEquateObjType
        {
            None = 0,
            Test,
            Result,
            Medications
        }

        /// <summary>
        /// Saves a lab according to its Status, returning false when the main row or an AOE or
        /// option write fails. Any status other than New or Modified writes nothing and returns
        /// true. New database ids are stored back on the objects, and written children are reset to
        /// None, so saving again does not insert them twice.
        /// </summary>
        public static bool InsertOrUpdate(ReferenceLabDto Dto_)
        {
            try
            {
                using (MySQLhelper dbSQL = new MySQLhelper())
                {

                    switch (Dto_.Status)
                    {
                        case eStatus.New:
                            // lastmodified and ref_devid are set before setQuery copies them into
                            // the SQL.
                            Dto_.lastmodified = DateTime.Now;
                            Dto_.ref_devid = Dto_.Device.dev_id;
                            Dto_.ref_idx = dbSQL.Insert(setQuery(Dto_, dbSQL, "INSERT INTO referencelabs ", true));
                            // A failed insert returns before any child row is written or the cache
                            // changes.
                            if (Dto_.ref_idx < 1) return false;
                            Dto_.Status = eStatus.None;

                            // Children need the lab's new id, so they are written only after the
                            // lab insert has returned it.
                            foreach (MedEquateDto med in Dto_.MedicationEqu)
                            {
                                med.reflabidx = Dto_.ref_idx;
                                writeEquate(med, dbSQL, eEquateObjType.Medications);
                            }

                            // For a new lab only AOE entries marked New are written, and a Cb
                            // entry's options go in after it because they need its new aoe_idx. A
                            // failed AOE or option insert returns false at once, skipping the
                            // rules and the cache.
                            foreach (RefLabAoeDto aoe_ in Dto_.Aoe)
                            {
                                if (aoe_.Status == eStatus.New)
                                {
                                    aoe_.reflab_id = Dto_.ref_idx;
                                    // Insert returns the new aoe_idx; zero or less counts as
                                    // failure.
                                    aoe_.aoe_idx = dbSQL.Insert(SetAoeQuery(aoe_, dbSQL, "INSERT INTO reflabaoe ", true));
                                    if (aoe_.aoe_idx > 0) aoe_.Status = eStatus.None; else return false;
                                    if (aoe_.type == eRefLabAoeType.Cb)
                                    {
                                        foreach (RefLabCbDto cb in aoe_.Cb)
                                        {
                                            cb.reflabaoe_id = aoe_.aoe_idx;
                                            cb.cb_idx = dbSQL.Insert(SetCbQuery(cb, dbSQL, "INSERT INTO reflabcb ", true));
                                            if (cb.cb_idx > 0) cb.Status = eStatus.None; else return false;
                                        }

                                    }
                                }
                            }

                            // Rules take the device id as their key. A failed rule insert or
                            // update keeps the rule's old status without failing the save, and a
                            // deleted rule keeps its Deleted status.
                            foreach (RefLabRuleDTO rule_ in Dto_.Rules)
                            {
                                switch (rule_.Status)
                                {
                                    case eStatus.New:
                                        rule_.deviceid = Dto_.Device.dev_id;
                                        rule_.idx = dbSQL.Insert(SetRuleQuery(rule_, dbSQL, "INSERT INTO routingrules ", true));
                                        if (rule_.idx > 0) rule_.Status = eStatus.None;
                                        break;

                                    case eStatus.Modified:
                                        if (dbSQL.Update(SetRuleQuery(rule_, dbSQL, "Update routingrules ", false))) rule_.Status = eStatus.None;
                                        break;

                                    case eStatus.Deleted:
                                        string sqlDeleteRecord = @"
DELETE FROM routingrules
WHERE
    idx = @IDX
";
                                        dbSQL.ClearParameters();
                                        dbSQL.SetAndAdd("@IDX", id_: rule_.idx, si: dbSQL);
                                        dbSQL.Delete(sqlDeleteRecord);
                                        break;
                                }
                            }
                            // The cache stores Dto_ itself, so later changes to its objects show
                            // through the cache.
                            AddPersistent(Dto_);
                            break;

                        case eStatus.Modified:
                            Dto_.lastmodified = DateTime.Now;
                            // The update is matched on ref_idx, so Dto_ must already carry the id
                            // it was given on insert.
                            if (!dbSQL.Update(setQuery(Dto_, dbSQL, "UPDATE referencelabs ", false))) return false;

                            foreach (MedEquateDto med in Dto_.MedicationEqu)
                            {
                                med.reflabidx = Dto_.ref_idx;
                                writeEquate(med, dbSQL, eEquateObjType.Medications);
                            }


                            // AOE handling by status: New inserts the entry and its options, and
                            // Modified updates it and applies each option's own status. Deleted
                            // removes its options and then the entry itself. Entries marked None
                            // are left alone.
                            foreach (RefLabAoeDto aoe_ in Dto_.Aoe)
                            {
                                if (aoe_.Status == eStatus.New)
                                {
                                    aoe_.reflab_id = Dto_.ref_idx;
                                    aoe_.aoe_idx = dbSQL.Insert(SetAoeQuery(aoe_, dbSQL, "INSERT INTO reflabaoe ", true));
                                    if (aoe_.aoe_idx > 0) aoe_.Status = eStatus.None; else return false;
                                    if (aoe_.type == eRefLabAoeType.Cb)
                                    {
                                        foreach (RefLabCbDto cb in aoe_.Cb)
                                        {
                                            cb.reflabaoe_id = aoe_.aoe_idx;
                                            cb.cb_idx = dbSQL.Insert(SetCbQuery(cb, dbSQL, "INSERT INTO reflabcb ", true));
                                            if (cb.cb_idx > 0) cb.Status = eStatus.None; else return false;
                                        }

                                    }
                                }
                                else if (aoe_.Status == eStatus.Modified)
                                {
                                    aoe_.reflab_id = Dto_.ref_idx;
                                    // reflab_id is set from the lab before the update, so the row
                                    // stays tied to this lab.
                                    if (dbSQL.Update(SetAoeQuery(aoe_, dbSQL, "Update reflabaoe ", false))) aoe_.Status = eStatus.None; else return false;
                                    if (aoe_.type == eRefLabAoeType.Cb)
                                    {
                                        foreach (RefLabCbDto cb in aoe_.Cb)
                                        {
                                            // Options of a modified AOE follow their own status,
                                            // and options marked None are skipped.
                                            switch (cb.Status)
                                            {
                                                case eStatus.New:
                                                    cb.reflabaoe_id = aoe_.aoe_idx;
                                                    cb.cb_idx = dbSQL.Insert(SetCbQuery(cb, dbSQL, "INSERT INTO reflabcb ", true));
                                                    if (cb.cb_idx > 0) cb.Status = eStatus.None; else return false;
                                                    break;

                                                case eStatus.Modified:
                                                    cb.reflabaoe_id = aoe_.aoe_idx;
                                                    if (dbSQL.Update(SetCbQuery(cb, dbSQL, "UPDATE reflabcb ", false))) cb.Status = eStatus.None; else return false;
                                                    break;

                                                case eStatus.Deleted:
                                                    if (aoe_.type == eRefLabAoeType.Cb)
                                                    {
                                                        string sqlDeleteRecord = @"
DELETE FROM
    `reflabcb`
WHERE
    `cb_idx` = @IDX
";
                                                        dbSQL.ClearParameters();
                                                        dbSQL.SetAndAdd("@IDX", id_: cb.cb_idx, si: dbSQL);
                                                        dbSQL.Delete(sqlDeleteRecord);
                                                    }

                                                    break;
                                            }
                                        }
                                    }
                                }
                                else if (aoe_.Status == eStatus.Deleted)
                                {
                                    // Options are removed before their AOE row, so no reflabcb row
                                    // is left naming a removed aoe_idx.
                                    foreach (RefLabCbDto cb in aoe_.Cb)
                                    {
                                        if (aoe_.type == eRefLabAoeType.Cb)
                                        {
                                            string sqlDeleteRecord = @"
DELETE FROM
    `reflabcb`
WHERE
    `cb_idx` = @IDX
";
                                            dbSQL.ClearParameters();
                                            dbSQL.SetAndAdd("@IDX", id_: cb.cb_idx, si: dbSQL);
                                            dbSQL.Delete(sqlDeleteRecord);
                                        }
                                    }
                                    string sqlDeleteRecordminor = @"
DELETE FROM
    `reflabaoe`
WHERE
    `aoe_idx` = @IDX
";
                                    dbSQL.ClearParameters();
                                    dbSQL.SetAndAdd("@IDX", id_: aoe_.aoe_idx, si: dbSQL);
                                    dbSQL.Delete(sqlDeleteRecordminor);
                                }
                            }
                            // Replaces the cached entry before the rules are written. Because the
                            // cache holds Dto_, the rule status changes below still show in it.
                            UpdatePersistent(Dto_);
                            foreach (RefLabRuleDTO rule_ in Dto_.Rules)
                            {
                                switch (rule_.Status)
                                {
                                    case eStatus.New:
                                        rule_.deviceid = Dto_.Device.dev_id;
                                        rule_.idx = dbSQL.Insert(SetRuleQuery(rule_, dbSQL, "INSERT INTO routingrules ", true));
                                        if (rule_.idx > 0) rule_.Status = eStatus.None;
                                        break;

                                    case eStatus.Modified:
                                        if (dbSQL.Update(SetRuleQuery(rule_, dbSQL, "Update routingrules ", false))) rule_.Status = eStatus.None;
                                        break;

                                    case eStatus.Deleted:
                                        string sqlDeleteRecord = @"
DELETE FROM routingrules
WHERE
    idx = @IDX
";
                                        dbSQL.ClearParameters();
                                        dbSQL.SetAndAdd("@IDX", id_: rule_.idx, si: dbSQL);
                                        dbSQL.Delete(sqlDeleteRecord);
                                        break;
                                }
                            }
                            break;
                    }
                }
            }

            catch (Exception ex)
            {
                // Uses the same log tag and message prefix as ReadPersistent.
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "InstrumentModel-Persistent", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "InstrumentModel-Persistent, " + ex.Message;
                return false;

            }
            return true;
        }

        private static void UpdateLists(ReferenceLabDto Dto_, MySQLhelper dbSQL)
        {
            foreach (TestEquateDto tDto in Dto_.TestEqu)
            {
                switch (tDto.Status)
                {
                    case eStatus.New:
                        break;

                }
            }
        }

        /// <summary>
        /// Builds a test equate from a row whose joined columns carry te_, ts_ and st_ prefixes,
        /// marked None as loaded from the database.
        /// </summary>
        internal static TestEquateDto CreateTE(DataRow dr)
        {
            TestEquateDto x = new TestEquateDto()
            {
                teid = dr.ToInt("te_teid"),
                instid = dr.ToInt("te_instid"),
                type = dr.ToInt("te_type"),
                tsid = dr.ToInt("te_tsid"),
                icode = dr.ToDbString("te_icode"),
                download = dr.ToBool("te_download"),
                Status = eStatus.None,
                TestCode = dr.ToDbString("ts_code"),
                TestName = dr.ToDbString("ts_name"),
                sampleTypeIdx = dr.ToInt("st_idx"),
                TestGroup = dr.ToInt("ts_group")
            }; return x;
        }
        /// <summary>
        /// Builds a result equate from re_, rs_ and rts_ prefixed columns, marked None.
        /// </summary>
        internal static ResultEquateDto CreateRE(DataRow dr)
        {
            ResultEquateDto x = new ResultEquateDto()
            {
                reid = dr.ToInt("re_reid"),
                instid = dr.ToInt("re_instid"),
                type = dr.ToInt("re_type"),
                rsid = dr.ToInt("re_rsid"),
                icode = dr.ToDbString("re_icode"),
                download = dr.ToBool("re_download"),
                Status = eStatus.None,
                ResultCode = dr.ToDbString("rs_code"),
                ResultName = dr.ToDbString("rs_name"),
                ResultTypeString = dr.ToDbString("rts_code")
            }; return x;
        }

        /// <summary>
        /// Builds a medication equate from the same unprefixed columns ReadPersistent reads, marked
        /// None.
        /// </summary>
        internal static MedEquateDto CreateME(DataRow dr)
        {

            MedEquateDto x = new MedEquateDto()
            {
                meidx = dr.ToInt("meidx"),
                medidx = dr.ToInt("medidx"),
                reflabidx = dr.ToInt("reflabidx"),
                code = dr.ToDbString("code"),
                Status = eStatus.None
            };
            return x;
        }
        /// <summary>
        /// Appends the reflabcb SET clause to the given INSERT or UPDATE prefix; with fNew false, a
        /// WHERE on cb_idx limits it to one row. Parameters are cleared first, so names from the
        /// previous statement on this helper cannot clash. The parameter names are only
        /// placeholders, and the column each one binds to comes from the SET text. For example,
        /// "INSERT INTO reflabcb " becomes INSERT INTO reflabcb Set reflabaoe_id = …, `key` = …,
        /// `value` = ….
        /// </summary>
        private static string SetCbQuery(RefLabCbDto Dto, MySQLhelper dbSQL, string query, bool fNew)
        {
            dbSQL.ClearParameters();
            query += " Set reflabaoe_id = " + dbSQL.SetAndAdd("@Guid", Dto.reflabaoe_id, si: dbSQL);
            query += " ,`key` =  " + dbSQL.SetAndAdd("@Alias", Dto.key, si: dbSQL);
            query += " ,`value` = " + dbSQL.SetAndAdd("@DataType", Dto.value, si: dbSQL);
            if (!fNew)
            {
                query += " Where cb_idx = " + dbSQL.SetAndAdd("@IDX", Dto.cb_idx, si: dbSQL);
            }

            return query;
        }

        /// <summary>
        /// Same pattern for reflabaoe, covering question, type, default value and required flag;
        /// the UPDATE form is limited by aoe_idx.
        /// </summary>
        private static string SetAoeQuery(RefLabAoeDto Dto, MySQLhelper dbSQL, string query, bool fNew)
        {
            dbSQL.ClearParameters();
            query += " Set reflab_id = " + dbSQL.SetAndAdd("@Guid", Dto.reflab_id, si: dbSQL);
            query += " ,question =  " + dbSQL.SetAndAdd("@Alias", Dto.question, si: dbSQL);
            query += " ,`type` = " + dbSQL.SetAndAdd("@DataType", Dto.type, si: dbSQL);
            query += " ,defaultvalue = " + dbSQL.SetAndAdd("@InDataType", Dto.defaultvalue, si: dbSQL);
            query += " ,required = " + dbSQL.SetAndAdd("@OutDataType", Dto.required, si: dbSQL);
            if (!fNew)
            {
                query += " Where aoe_idx = " + dbSQL.SetAndAdd("@IDX", Dto.aoe_idx, si: dbSQL);
            }

            return query;
        }
        /// <summary>
        /// Same pattern for routingrules; the UPDATE form is limited by idx.
        /// </summary>
        private static string SetRuleQuery(RefLabRuleDTO Dto, MySQLhelper dbSQL, string query, bool fNew)
        {
            dbSQL.ClearParameters();
            query += " Set testid = " + dbSQL.SetAndAdd("@Test", Dto.testid, si: dbSQL);
            query += " ,rule_type =  " + dbSQL.SetAndAdd("@Type", Dto.rule_type, si: dbSQL);
            query += " ,rule_itm =  " + dbSQL.SetAndAdd("@Itm", Dto.rule_itm, si: dbSQL);
            query += " ,deviceid =  " + dbSQL.SetAndAdd("@Devid", Dto.deviceid, si: dbSQL);
            if (!fNew)
            {
                query += " Where idx = " + dbSQL.SetAndAdd("@IDX", Dto.idx, si: dbSQL);
            }

            return query;
        }
        /// <summary>
        /// Builds the SET list for every written referencelabs column except ref_idx, which appears
        /// only in the UPDATE's WHERE; on insert, the new ref_idx comes back from Insert. It reads
        /// lastmodified and ref_devid as they stand on the DTO, so callers set them first.
        /// </summary>
        internal static string setQuery(ReferenceLabDto Dto, MySQLhelper dbSQL, string query, bool fNew)
        {
            dbSQL.ClearParameters();
            query += " Set ref_type = " + dbSQL.SetAndAdd("@Guid", Dto.ref_type, si: dbSQL);
            query += " ,ref_referenceby =  " + dbSQL.SetAndAdd("@Alias", Dto.ref_referenceby, si: dbSQL);
            query += " ,ref_datatype = " + dbSQL.SetAndAdd("@DataType", Dto.ref_datatype, si: dbSQL);
            query += " ,ref_indatatype = " + dbSQL.SetAndAdd("@InDataType", Dto.ref_indatatype, si: dbSQL);
            query += " ,ref_outdatatype = " + dbSQL.SetAndAdd("@OutDataType", Dto.ref_outdatatype, si: dbSQL);
            query += " ,ref_attributes =  " + dbSQL.SetAndAdd("@Status", Dto.ref_attributes, si: dbSQL);
            query += " ,filefolder = " + dbSQL.SetAndAdd("@Location", Dto.filefolder, si: dbSQL);
            query += " ,ref_devid =  " + dbSQL.SetAndAdd("@DType", Dto.ref_devid, si: dbSQL);
            query += " ,facility = " + dbSQL.SetAndAdd("@Parent", Dto.facility, si: dbSQL);
            query += " ,code = " + dbSQL.SetAndAdd("@Code", Dto.code, si: dbSQL);
            query += " ,name =  " + dbSQL.SetAndAdd("@Name", Dto.name, si: dbSQL);
            query += " ,addr1 = " + dbSQL.SetAndAdd("@Addr1", Dto.addr1, si: dbSQL);
            query += " ,addr2 =  " + dbSQL.SetAndAdd("@Addr2", Dto.addr2, si: dbSQL);
            query += " ,city = " + dbSQL.SetAndAdd("@City", Dto.city, si: dbSQL);
            query += " ,state =  " + dbSQL.SetAndAdd("@State", Dto.state, si: dbSQL);
            query += " ,zip = " + dbSQL.SetAndAdd("@Zip", Dto.zip, si: dbSQL);
            query += " ,email =  " + dbSQL.SetAndAdd("@Email", Dto.email, si: dbSQL);
            query += " ,weburl = " + dbSQL.SetAndAdd("@WebUrl", Dto.weburl, si: dbSQL);
            query += " ,contact =  " + dbSQL.SetAndAdd("@Contact", Dto.contact, si: dbSQL);
            query += " ,phone = " + dbSQL.SetAndAdd("@Phone", Dto.phone, si: dbSQL);
            query += " ,lastmodified =  " + dbSQL.SetAndAdd("@DTlastmodified", Dto.lastmodified, si: dbSQL);
            query += " ,ref_inboundinst =  " + dbSQL.SetAndAdd("@Inboundinst", Dto.ref_inboundinst, si: dbSQL);
            query += " ,ref_outboundinst =  " + dbSQL.SetAndAdd("@Outboundinst", Dto.ref_outboundinst, si: dbSQL);
            query += " ,uploadtype =  " + dbSQL.SetAndAdd("@UploadType", Dto.uploadtype, si: dbSQL);
            if (!fNew)
            {
                query += " Where ref_idx = " + dbSQL.SetAndAdd("@IDX", Dto.ref_idx, si: dbSQL);
            }

            return query;
        }
        /// <summary>
        /// Writes one equate row according to its Status and returns false when the write fails;
        /// None writes nothing and returns true. A successful insert stores the new id, and insert
        /// or update resets the status to None, while a delete leaves it Deleted. The object must
        /// match type because the cast is unchecked.
        /// </summary>
        private static bool writeEquate(object equate_, MySQLhelper dbSQL, eEquateObjType type)
        {
            switch (type)
            {
                case eEquateObjType.Test:
                    TestEquateDto te = (TestEquateDto)equate_;
                    switch (te.Status)
                    {
                        case (eStatus.New):
                            te.teid = dbSQL.Insert(setTestEquateQuery(te, dbSQL, "Insert Into testequate ", true));
                            // Only ids below zero count as failure here, so an id of 0 passes.
                            if (te.teid < 0) return false;
                            te.Status = eStatus.None;
                            break;
                        case (eStatus.Modified):
                            if (!dbSQL.Update(setTestEquateQuery(te, dbSQL, "Update testequate ", false))) return false;
                            te.Status = eStatus.None;
                            break;
                        case (eStatus.Deleted):
                            dbSQL.ClearParameters();
                            if (!dbSQL.Delete("Delete From testequate Where teid = " + dbSQL.SetAndAdd("@IDX", te.teid, si: dbSQL))) return false;
                            break;
                    }
                    break;
                case eEquateObjType.Result:
                    ResultEquateDto re = (ResultEquateDto)equate_;
                    switch (re.Status)
                    {
                        case (eStatus.New):
                            re.reid = dbSQL.Insert(setResultEquateQuery(re, dbSQL, "Insert into resultequate ", true));
                            if (re.reid < 0) return false;
                            re.Status = eStatus.None;
                            break;
                        case (eStatus.Modified):
                            if (!dbSQL.Update(setResultEquateQuery(re, dbSQL, "Update resultequate ", false))) return false;
                            re.Status = eStatus.None;
                            break;
                        case (eStatus.Deleted):
                            dbSQL.ClearParameters();
                            if (!dbSQL.Delete("Delete From resultequate Where reid = " + dbSQL.SetAndAdd("@IDX", re.reid, si: dbSQL))) return false;
                            break;

                    }
                    break;
                case eEquateObjType.Medications:
                    MedEquateDto m = (MedEquateDto)equate_;
                    switch (m.Status)
                    {
                        case (eStatus.New):
                            m.meidx = dbSQL.Insert(SetMedEquateQuery(m, dbSQL, "Insert into reflabmedequate ", true));
                            if (m.meidx < 0) return false;
                            m.Status = eStatus.None;
                            break;
                        case (eStatus.Modified):
                            if (!dbSQL.Update(SetMedEquateQuery(m, dbSQL, "Update reflabmedequate ", false))) return false;
                            m.Status = eStatus.None;
                            break;
                        case (eStatus.Deleted):
                            dbSQL.ClearParameters();
                            if (!dbSQL.Delete("Delete From reflabmedequate Where meidx = " + dbSQL.SetAndAdd("@IDX", m.meidx, si: dbSQL))) return false;
                            break;

                    }
                    break;
            }


            return true;
        }
        /// <summary>
        /// SET list for reflabmedequate; the UPDATE form is limited by meidx.
        /// </summary>
        private static string SetMedEquateQuery(MedEquateDto Dto, MySQLhelper dbSQL, string query, bool fNew)
        {
            dbSQL.ClearParameters();
            query += " SET reflabidx =  " + dbSQL.SetAndAdd("@RlabIdx", Dto.reflabidx, si: dbSQL);
            query += " ,code =  " + dbSQL.SetAndAdd("@RCode", Dto.code, si: dbSQL);
            query += " ,medidx =  " + dbSQL.SetAndAdd("@Medidx", Dto.medidx, si: dbSQL);
            if (!fNew)
            {
                query += " Where meidx = " + dbSQL.SetAndAdd("@IDX", Dto.meidx, si: dbSQL);
            }

            return query;
        }
        /// <summary>
        /// SET list for resultequate; the UPDATE form is limited by reid.
        /// </summary>
        private static string setResultEquateQuery(ResultEquateDto Dto, MySQLhelper dbSQL, string query, bool fNew)
        {
            dbSQL.ClearParameters();
            query += " Set instid = " + dbSQL.SetAndAdd("@Rinstid", Dto.instid, si: dbSQL);
            query += " ,rsid =  " + dbSQL.SetAndAdd("@Rrsid", Dto.rsid, si: dbSQL);
            query += " ,`type` =  " + dbSQL.SetAndAdd("@Type", Dto.type, si: dbSQL);
            query += " ,icode =  " + dbSQL.SetAndAdd("@Ricode", Dto.icode, si: dbSQL);
            query += " ,download =  " + dbSQL.SetAndAdd("@Rdownload", Dto.download, si: dbSQL);
            if (!fNew)
            {
                query += " Where reid = " + dbSQL.SetAndAdd("@IDX", Dto.reid, si: dbSQL);
            }

            return query;
        }
        /// <summary>
        /// SET list for testequate; the UPDATE form is limited by teid.
        /// </summary>
        private static string setTestEquateQuery(TestEquateDto Dto, MySQLhelper dbSQL, string query, bool fNew)
        {
            dbSQL.ClearParameters();
            query += " Set instid = " + dbSQL.SetAndAdd("@Rinstid", Dto.instid, si: dbSQL);
            query += " ,`type` =  " + dbSQL.SetAndAdd("@Rtype", Dto.type, si: dbSQL);
            query += " ,tsid =  " + dbSQL.SetAndAdd("@Rrsid", Dto.tsid, si: dbSQL);
            query += " ,icode =  " + dbSQL.SetAndAdd("@Ricode", Dto.icode, si: dbSQL);
            query += " ,download =  " + dbSQL.SetAndAdd("@Rdownload", Dto.download, si: dbSQL);
            if (!fNew)
            {
                query += " Where teid = " + dbSQL.SetAndAdd("@IDX", Dto.teid, si: dbSQL);
            }

            return query;
        }

        /// <summary>
        /// Fills the display fields of the lab's test and result equates from the test, result and
        /// result-type caches, matching by tsid, rsid and rs_type. Those caches must already hold
        /// every referenced entry.
        /// </summary>
        private static void UpdateInternal(ReferenceLabDto dto_)
        {
            foreach (TestEquateDto teq in dto_.TestEqu)
            {
                TestsDto test = TestModel.Persistent.Find(t => t.ts_id == teq.tsid);
                teq.TestCode = test.ts_code;
                teq.TestName = test.ts_name;
            }
            foreach (ResultEquateDto req in dto_.ResultEqu)
            {
                ResultsDto result = ResultsModel.Persistent.Find(r => r.rs_id == req.rsid);
                req.ResultCode = result.rs_code;
                req.ResultName = result.rs_name;
                req.ResultTypeString = ResultTypeModel.Persistent.Find(rt => rt.rts_id == result.rs_type).rts_name;
            }
        }

        /// <summary>
        /// Appends the lab to the cache, refreshes its equate display fields and broadcasts the
        /// ReferenceLab change.
        /// </summary>
        private static void AddPersistent(ReferenceLabDto dto_)
        {
            ReferenceLabModel.Persistent.Add(dto_);
            UpdateInternal(dto_);
            PersistentBroadcast.Broadcast(kvPersistent.ReferenceLab);
        }
        /// <summary>
        /// Removes the given lab from the cache and broadcasts the change.
        /// </summary>
        private static void DeletePersistent(ReferenceLabDto dto_)
        {
            ReferenceLabModel.Persistent.Remove(dto_);
            PersistentBroadcast.Broadcast(kvPersistent.ReferenceLab);
        }

        /// <summary>
        /// Replaces the cached lab with the same ref_idx by removing it and appending dto_, so the
        /// entry moves to the end. With labs 1, 2, 3 cached, updating lab 2 gives 1, 3, 2.
        /// </summary>
        private static void UpdatePersistent(ReferenceLabDto dto_)
        {
            int idx = Persistent.FindIndex(i => i.ref_idx == dto_.ref_idx);
            Persistent.RemoveAt(idx);
            AddPersistent(dto_);
        }
    }
}
