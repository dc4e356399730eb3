/*
 * Keeps a static cache of all tests, each loaded with its ordered result definitions from the
 * result cache, and answers lookups from it. ReadPersistent rebuilds the cache from teststatic
 * joined to the primary container. The From lookups and the combo-box builder search only that
 * list, so they find nothing until it has run. InsertOrUpdate saves a test and its result links by
 * Status, and the two list writers save reference ranges and limit cut-offs entry by entry.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using MySqlClient;
using prineTia.Framework;
using xLab.Enums;

namespace xLab.Common
{
    /// <summary>
    /// Cache of the tests (teststatic with their sample type), each with the results it reports.
    /// </summary>
    public class TestModel
    {
        /// <summary>
        /// Values are fixed numbers listed out of numeric order: Calculated is 3 though it is
        /// written after Comment, which is 5.
        /// </summary>
        public enum eResultTypes
        {
            None = 0,
            Numeric = 1,
            Alpha = 2,
            Comment = 5,
            Calculated = 3,
            // The drug types (ResultTypes.Threshold, Drug), whose cut-offs and limits are read.
            Image = 11,
            ImageRef = 10,
        }

        /// <summary>
        /// Replaced whole by ReadPersistent and appended to by InsertOrUpdate; every instance
        /// shares it.
        /// </summary>
        public static List<TestsDto> Persistent = new List<TestsDto>();
        /// <summary>
        /// lDto collects the tests that ReadPersistent loads before they become the cache.
        /// </summary>
        public TestsDto Dto { get; set; }
        public List<TestsDto> lDto { get; set; } = new List<TestsDto>();

        public static List<TestsDto> ReadPersistent()
        {
            try
            {
                using (var dbSQL = new MySqlClientProxy())
                {
                    var model = new TestModel();
                    model.Init(dbSQL.DtQuery(@"Select ts.*, cs.cs_notes, cs.cs_type
From teststatic ts
Left Join containerstatic cs On cs.cs_id = ts.ts_primarycontainer
Order By ts.ts_code"));
                    // One query per test fills its result list.
                    foreach (var test in model.lDto)
                        test.resultsList = readAllResultsForTest(test.ts_id);
                    // The cache is swapped only after every test has its results; on a failure the
                    // old list stays and is returned.
                    Persistent = model.lDto;
                }
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "TestModel-Persistent", ex.Message);
            }
            return Persistent;
        }

        /// <summary>The results of a test (xtsrs) in their order, from the result cache.</summary>
        public static List<ResultsDto> readAllResultsForTest(int? tsid_)
        {
            using (var dbSQL = new MySqlClientProxy())
            {
                dbSQL.ClearParameters();
                var dt = dbSQL.DtQuery("Select x_rs From xtsrs Where x_ts = " + dbSQL.SetAndAdd("@Tsid", tsid_, dbSQL) + " Order By x_order");
                // Ids for which ResultsModel.FromId gives null are dropped; the rest keep their
                // x_order.
                return dt.AsEnumerable().Select(r => ResultsModel.FromId(r.ToInt("x_rs"))).Where(r => r != null).ToList();
            }
        }

        /// <summary>
        /// FromTid and FromTcode return null when no cached test matches; the result lookups go to
        /// ResultsModel.
        /// </summary>
        public static TestsDto FromTid(int? tsid_, bool fRead = false) => Persistent.Find(t => t.ts_id == tsid_);
        public static TestsDto FromTcode(string code_, bool fRead = false) => Persistent.Find(t => t.ts_code == code_);
        public static ResultsDto FromRid(int? rsid_, bool fRead = false) => ResultsModel.FromId(rsid_, fRead);
        public static ResultsDto FromResCode(string code_, bool fRead = false) => ResultsModel.FromCode(code_);

        /// <summary>The tests a workstation runs, as the options of a test combo box (by code).</summary>
        public static xWidgets.ExCb MakeCbTests(WorkstationDto workstation_)
        {
            // Only tests whose id appears in the workstation's testlist are offered; the two
            // header lines match the two drop-down columns.
            return new xWidgets.ExCb
            {
                DisplayMember = "ts_code", ValueMember = "ts_id", DropDownColumns = "ts_code,ts_name", DropDownColumnsHeaders = "Code\r\nName",
                Bs = xWidgets.ModelBs.MakeBs(Persistent.FindAll(t => workstation_.testlist.Find(w => w.TestId == t.ts_id) != null), null)
            };
        }

        /// <summary>Reads the tests again (the cache too).</summary>
        public static List<TestsDto> Read() => ReadPersistent();

        /// <summary>
        /// Saves a test by its Status: a new one is inserted with the links to its results
        /// (xtsrs, in list order) and added to the cache; a modified one has its columns updated.
        /// False (logged) when the statement fails.
        /// </summary>
        public static bool InsertOrUpdate(TestsDto dto_)
        {
            try
            {
                using (var dbSQL = new MySqlClientProxy())
                {
                    // The DTO is stamped first so that the saved time and the object agree.
                    dto_.ts_lastmodified = DateTime.Now;
                    string set = " Set ts_code = " + dbSQL.SetAndAdd("@Code", dto_.ts_code) + ", ts_name = " + dbSQL.SetAndAdd("@Name", dto_.ts_name)
                        + ", ts_type = " + dbSQL.SetAndAdd("@Type", dto_.ts_type) + ", ts_volume = " + dbSQL.SetAndAdd("@Volume", dto_.ts_volume)
                        + ", ts_primarycontainer = " + dbSQL.SetAndAdd("@Container", dto_.ts_primarycontainer) + ", ts_alqcontainer = " + dbSQL.SetAndAdd("@Aliquot", dto_.ts_alqcontainer)
                        + ", ts_confidential = " + dbSQL.SetAndAdd("@Confidential", dto_.ts_confidential) + ", ts_cpt = " + dbSQL.SetAndAdd("@Cpt", dto_.ts_cpt)
                        + ", ts_billcode = " + dbSQL.SetAndAdd("@BillCode", dto_.ts_billcode) + ", ts_note = " + dbSQL.SetAndAdd("@Note", dto_.ts_note)
                        + ", ts_uid = " + dbSQL.SetAndAdd("@Uid", dto_.ts_uid) + ", ts_loinc = " + dbSQL.SetAndAdd("@Loinc", dto_.ts_loinc)
                        + ", ts_noreport = " + dbSQL.SetAndAdd("@NoReport", dto_.ts_noreport) + ", ts_group = " + dbSQL.SetAndAdd("@Group", dto_.ts_group)
                        + ", ts_frequency = " + dbSQL.SetAndAdd("@Frequency", dto_.ts_frequency) + ", ts_preliminary = " + dbSQL.SetAndAdd("@Prelim", dto_.ts_preliminary)
                        + ", ts_prelimtext = " + dbSQL.SetAndAdd("@PrelimText", dto_.ts_prelimtext) + ", ts_DOHreporting = " + dbSQL.SetAndAdd("@Doh", dto_.ts_DOHreporting)
                        + ", ts_device_ident = " + dbSQL.SetAndAdd("@DevIdent", dto_.ts_device_ident) + ", ts_bloodcoll_required = " + dbSQL.SetAndAdd("@Coll", dto_.ts_bloodcoll_required)
                        + ", ts_supporticd = " + dbSQL.SetAndAdd("@Icd", dto_.ts_supporticd) + ", ts_lastmodified = " + dbSQL.SetAndAdd("@Modified", dto_.ts_lastmodified);
                    // Only New inserts and only Modified updates. A modified test's xtsrs links
                    // are not rewritten, and any other Status writes nothing yet still returns
                    // true.
                    if (dto_.Status == eStatus.New)
                    {
                        // Insert returns the new id; a negative id throws, and the catch turns
                        // that into a logged false.
                        dto_.ts_id = dbSQL.Insert("Insert Into teststatic" + set);
                        if (dto_.ts_id < 0) throw new Exception("Failed to Insert: " + dto_.ts_code);
                        for (int i = 0; i < dto_.resultsList.Count; i++)
                        {
                            // Clearing drops the teststatic parameters, so each link binds only
                            // its own three. x_order counts from 1, e.g. three results get 1, 2
                            // and 3.
                            dbSQL.ClearParameters();
                            dbSQL.Insert("Insert Into xtsrs Set x_ts = " + dbSQL.SetAndAdd("@Ts", dto_.ts_id) + ", x_rs = " + dbSQL.SetAndAdd("@Rs", dto_.resultsList[i].rs_id) + ", x_order = " + dbSQL.SetAndAdd("@Order", i + 1));
                        }
                        // The same instance joins the cache, so later edits to it show in lookups.
                        Persistent.Add(dto_);
                    }
                    else if (dto_.Status == eStatus.Modified && !dbSQL.Update("Update teststatic" + set + " Where ts_id = " + dbSQL.SetAndAdd("@Id", dto_.ts_id)))
                        throw new Exception("Failed to Update: " + dto_.ts_code);
                    // Reset to Init, so a repeated call writes nothing until the status changes
                    // again.
                    dto_.Status = eStatus.Init;
                    return true;
                }
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "TestModel-InsertOrUpdate", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Writes the default reference ranges of a result (refrngnum) by their Status: New ones
        /// are inserted (and get their ids), Modified ones updated, Deleted ones removed.
        /// </summary>
        public static void InsertOrUpdateDefaults(List<ReferenceRangesDto> ranges_)
        {
            // Database errors are not caught here, and statuses are left as they are, so the
            // caller must reset them before calling again or New ranges are inserted twice.
            using (var dbSQL = new MySqlClientProxy())
            {
                foreach (ReferenceRangesDto r in ranges_)
                {
                    // Each range starts from an empty parameter list, since the same names are
                    // bound again.
                    dbSQL.ClearParameters();
                    string set = " Set refrng_dev = " + dbSQL.SetAndAdd("@Dev", r.refrng_dev) + ", refrng_rsid = " + dbSQL.SetAndAdd("@Rs", r.refrng_rsid)
                        + ", refrng_species = " + dbSQL.SetAndAdd("@Species", r.refrng_species) + ", refrng_agehigh = " + dbSQL.SetAndAdd("@AgeHigh", r.refrng_agehigh)
                        + ", refrng_agelow = " + dbSQL.SetAndAdd("@AgeLow", r.refrng_agelow) + ", refrng_criticalhigh = " + dbSQL.SetAndAdd("@CritHigh", r.refrng_criticalhigh)
                        + ", refrng_criticallow = " + dbSQL.SetAndAdd("@CritLow", r.refrng_criticallow) + ", refrng_high = " + dbSQL.SetAndAdd("@High", r.refrng_high)
                        + ", refrng_low = " + dbSQL.SetAndAdd("@Low", r.refrng_low) + ", refrng_sex = " + dbSQL.SetAndAdd("@Sex", r.refrng_sex);
                    // Other statuses are skipped.
                    if (r.Status == eStatus.New)
                        r.refrng_id = dbSQL.Insert("Insert Into refrngnum" + set);
                    else if (r.Status == eStatus.Modified)
                        dbSQL.Update("Update refrngnum" + set + " Where refrng_id = " + dbSQL.SetAndAdd("@Id", r.refrng_id));
                    else if (r.Status == eStatus.Deleted)
                        dbSQL.Delete("Delete From refrngnum Where refrng_id = " + dbSQL.SetAndAdd("@Id", r.refrng_id));
                }
            }
        }

        /// <summary>
        /// Writes the default limits and cut-offs of a result (limitcutoffvalues) by their Status:
        /// Adding ones are inserted (and get their ids), Modified ones updated, Deleted ones removed.
        /// </summary>
        public static void InsertOrUpdateLimitCutoff(List<LimitCutoffValuesDto> limits_)
        {
            // Same pattern as the reference ranges, except that new entries are marked Adding, not
            // New; errors propagate and statuses stay unchanged.
            using (var dbSQL = new MySqlClientProxy())
            {
                foreach (LimitCutoffValuesDto l in limits_)
                {
                    dbSQL.ClearParameters();
                    string set = " Set rsid = " + dbSQL.SetAndAdd("@Rs", l.Rsid) + ", devid = " + dbSQL.SetAndAdd("@Dev", l.Devid)
                        + ", sampletype = " + dbSQL.SetAndAdd("@SampleType", l.SampleType) + ", cutoff = " + dbSQL.SetAndAdd("@Cutoff", l.Cutoff)
                        + ", upperlimit = " + dbSQL.SetAndAdd("@Limit", l.UpperLimit);
                    if (l.Status == eStatus.Adding)
                        l.Idx = dbSQL.Insert("Insert Into limitcutoffvalues" + set);
                    else if (l.Status == eStatus.Modified)
                        dbSQL.Update("Update limitcutoffvalues" + set + " Where idx = " + dbSQL.SetAndAdd("@Id", l.Idx));
                    else if (l.Status == eStatus.Deleted)
                        dbSQL.Delete("Delete From limitcutoffvalues Where idx = " + dbSQL.SetAndAdd("@Id", l.Idx));
                }
            }
        }
    }
}
