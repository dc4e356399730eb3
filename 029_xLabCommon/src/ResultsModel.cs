/*
 * Keeps a static in-memory cache of result definitions loaded from the resultstatic table. Lookup
 * methods (by id, code, type, data row) and the range readers query that cache, or the caches of
 * the related range, limit and alpha models, without touching the database. ReadPersistent must
 * run first: it reloads every result row, fills the related models' caches, and attaches to each
 * result the range, limit, alpha or calculation data its type needs. Update writes columns to the
 * database only, while Insert also adds a copy to the cache and broadcasts the change through
 * AddPersistent.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Data;
using System.Collections.Generic;
using Newtonsoft.Json;
using MySqlClient;

using xLab.Enums;
using prineTia.Framework;
using xLab.Common;
using xWidgets;

namespace xLab.Common;
public class ResultsModel {
    public ResultsDto Dto { get; set; }
    public List<ResultsDto> lDto { get; set; } = new List<ResultsDto>();

    /// <summary>
    /// Lower bound for the lastmodified filter in ReadPersistent; set to the newest lastmodified of
    /// the last load.
    /// </summary>
    static DateTime DbLastModified = DateTime.MinValue;
    /// <summary>
    /// Shared cache read by every lookup in this class; ReadPersistent replaces it with a new list.
    /// </summary>
    public static List<ResultsDto> Persistent = new List<ResultsDto>();
    
    public static void Reset() {
        DbLastModified = DateTime.MinValue;
        Persistent.Clear();
    }
    
    /// <summary>
    /// Clears the cache and resets DbLastModified to MinValue before querying, so the WHERE clause
    /// matches every row and the whole table is reloaded. The cleared list is the same object
    /// earlier Read callers hold, so they see it empty afterwards.
    /// </summary>
    public static List<ResultsDto> ReadPersistent() {
        using (MySqlClientProxy m = new MySqlClientProxy()) {
            ResultsModel resultsModel = new ResultsModel();

            Persistent.Clear();
            DbLastModified = DateTime.MinValue;
            if (Persistent.Count > 0) resultsModel.lDto = Persistent.ToList();

            string selectSql = @"SELECT rs.*, rt.*
FROM resultstatic rs
LEFT JOIN resulttypesstatic rt ON rt.rts_id = rs.rs_type
WHERE (rs.lastmodified >= '" + DbLastModified.ToMySqlDateTimeString() + @"' OR rs.lastmodified IS NULL)";

            DataTable dt = m.DtQuery(selectSql);
            // The row check matters because CopyToDataTable throws on an empty sequence; with at
            // least one row, the de-duplicated set also has at least one.
            if (dt.Rows.Count > 0) {
                object maxDate = dt.Compute("MAX(lastmodified)", null);
                // MAX ignores nulls, so when every row has a null lastmodified the result is
                // DBNull and the current time is stored instead.
                DbLastModified = maxDate == DBNull.Value ? DateTime.Now : (DateTime)maxDate;

                // Rows are de-duplicated with a comparer built on rs_id before they are turned
                // into DTOs.
                DataTable distinctTable = dt.AsEnumerable().Distinct(new DataRowComparer(["rs_id"])).CopyToDataTable();

                if (distinctTable.Rows.Count > 0) {
                    // The related models are loaded before the loop below, because their FromRsid
                    // lookups read their own caches.
                    ReferenceRangeModel.ReadPersistent();
                    DeltaRangeModel.ReadPersistent();
                    LimitsAndCutoffModel.ReadPersistent();
                    AlphaResultsModel.ReadPersistent();

                    resultsModel.Init(distinctTable);

                    foreach (var i in resultsModel.lDto) {
                        // rs_type is read with .Value, so each loaded row needs a type; types
                        // without a case here get no extra data attached.
                        TestModel.eResultTypes type = (TestModel.eResultTypes)i.rs_type.Value;
                        switch (type) {
                            case TestModel.eResultTypes.ImageRef:
                            case TestModel.eResultTypes.Image:
                                List<LimitCutoffValuesDto> lcv = LimitsAndCutoffModel.FromRsid(i.rs_id);
                                i.LimitCutoffValues.AddRange(lcv);
                                break;
                            case TestModel.eResultTypes.Numeric:
                                List<ReferenceRangesDto> reRange = ReferenceRangeModel.FromRsid(i.rs_id);
                                i.referenceRangeList.AddRange(reRange);
                                List<DeltaRangesDto> deltaRange = DeltaRangeModel.FromRsid(i.rs_id);
                                i.deltaRangeList.AddRange(deltaRange);
                                break;
                            case TestModel.eResultTypes.Alpha:
                                List<AlphaResultView> arv = AlphaResultsModel.ViewFromRsid(i.rs_id);
                                i.alphaResultList.AddRange(arv);
                                break;
                            case TestModel.eResultTypes.Calculated:
                                i.calculation = CalculatedModel.FromRsid(i.rs_id);
                                break;
                        }
                    }
                }
            }

            // The new list replaces the cache, so the cache is empty if the query returned no
            // rows.
            Persistent = resultsModel.lDto;
            return Persistent;
        }
    }

    public static List<ResultsDto> Read() {
        return Persistent;
    }

    public static ResultsDto FromDataRow(DataRow dr) {
        return Persistent.Find(p => p.rs_id == dr.ToInt("rs_id", true));
    }

    /// <summary>
    /// Starts from defaults showing rs_name, storing rs_id and listing code and name columns; each
    /// display argument overrides its default only when it is non-empty.
    /// </summary>
    public static ExCb MakeCbOptions(int? facility, string DisplayMember = "", string DropDownColumns = "", string DropDownColumnsHeaders="", 
                                     List<ResultsDto> opts = null) {
        ExCb cbOptions = new ExCb() {
            DisplayMember = "rs_name",
            ValueMember = "rs_id",
            DropDownColumns = "rs_code,rs_name",
            DropDownColumnsHeaders = "Code\r\nName",
            FacilityId = null,
            FacilityCol = string.Empty
        };

        // With no options given, Opts holds only the id of the ResultsDto.Select entry; otherwise
        // it holds the rs_id of each given option.
        if (opts == null) {
            cbOptions.Opts = new List<int>() {
                ResultsDto.Select.rs_id.Value
            };
            cbOptions.Bs = ModelBs.MakeBs(Persistent, new List<ResultsDto>() { ResultsDto.Select });
        } else {
            List<int> _opts = new List<int>();
            foreach (var o in opts) _opts.Add(o.rs_id.Value);
            cbOptions.Opts = _opts;
            cbOptions.Bs = ModelBs.MakeBs(Persistent, opts);
        }

        if (!string.IsNullOrEmpty(DisplayMember))
            cbOptions.DisplayMember = DisplayMember;

        if (!string.IsNullOrEmpty(DropDownColumns))
            cbOptions.DropDownColumns = DropDownColumns;

        if (!string.IsNullOrEmpty(DropDownColumnsHeaders))
            cbOptions.DropDownColumnsHeaders = DropDownColumnsHeaders;

        return cbOptions;
    }


    /// <summary>
    /// With fRead set, the whole cache is reloaded from the database before the lookup.
    /// </summary>
    public static ResultsDto FromId(int? Id_, bool fRead = false) {
        if (fRead) ReadPersistent();

        return Persistent.Find(r => r.rs_id == Id_);
    }

    public static ResultsDto FromCode(string code_) {
        return Persistent.Find(r => r.rs_code == code_);
    }

    public static List<ResultsDto> ReadByType(ResultTypes type_) {
        return Persistent.FindAll(r => r.rs_type == (int)type_);
    }

    /// <summary>
    /// A code that maps to 0 gives an empty list. A null from FromCode passes the &lt; 1 test,
    /// because a lifted comparison with null is false, and then matches cached results whose
    /// rs_type is null.
    /// </summary>
    public static List<ResultsDto> ReadByType(string resultType_) {
        int? intType = ResultTypeModel.FromCode(resultType_);

        if (intType < 1) return new List<ResultsDto>();

        return Persistent.FindAll(r => r.rs_type == intType);
    }

    /// <summary>
    /// Device matching is exact, so a null deviceId_ matches only ranges with a null device.
    /// Results are ordered by lower age.
    /// </summary>
    public static List<ReferenceRangesDto> ReadReferenceRanges(int? rsid_, int? deviceId_) {
        List<ReferenceRangesDto> list = ReferenceRangeModel.Persistent.FindAll(r => r.refrng_rsid == rsid_ && r.refrng_dev == deviceId_);
        return list.OrderBy(ag => ag.refrng_agelow).ToList();
    }

    /// <summary>
    /// Sex matches exactly or by the "U" entry, and a range with no species applies to any species.
    /// For example, sex "M" and species 2 select rows with sex M or U and species null or 2.
    /// </summary>
    public static List<ReferenceRangesDto> ReadReferenceRanges(int? rsid_, int age_, string sex_, int? species_) {
        List<ReferenceRangesDto> selected = ReferenceRangeModel.Persistent
            .Where(rr => rr.refrng_rsid == rsid_ && (rr.refrng_sex == sex_ || rr.refrng_sex == "U") && (!rr.refrng_species.HasValue || rr.refrng_species == species_))
            .ToList();

        List<ReferenceRangesDto> orderedSelected = selected.OrderBy(ag => ag.refrng_agelow).ToList();

        return orderedSelected;
    }

    /// <summary>
    /// Writes only units, LOINC fields, the exclude flag and a fresh lastmodified; the cached entry
    /// is not changed. Any exception is logged and gives false.
    /// </summary>
    public static bool Update(ResultsDto dto) {
        try {
            using (MySqlClientProxy mdc = new MySqlClientProxy()) {
                string updateSql = @"
UPDATE 
    `resultstatic`
SET
    `rs_units` = @Units,
    `rs_loinc` = @Loinc,
    `rs_loinctext` = @LoincText,
    `lastmodified` = @LastModified,
    `rs_excludefromdoh` = @Exclude
WHERE
    `rs_id` = @IDX
";
                mdc.ClearParameters();
                mdc.SetAndAdd("@Units", dto.rs_units, mdc);
                mdc.SetAndAdd("@Loinc", dto.rs_loinc, mdc);
                mdc.SetAndAdd("@LoincText", dto.rs_loinctext, mdc);
                mdc.SetAndAdd("@Exclude", dto.rs_excludefromdoh, mdc);
                mdc.SetAndAdd("@LastModified", DateTime.Now, mdc);
                mdc.SetAndAdd("@IDX", dto.rs_id, mdc);

                return mdc.Update(updateSql);
            }
        } catch (Exception e) {
            QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "TestModel-InsertOrUpdate", e.Message);
            return false;
        }
    }

    public static int? Insert(ResultDto dto) {
        try {
            using (MySqlClientProxy mdc = new MySqlClientProxy()) {
                string insertSql = @"
INSERT INTO
    resultstatic
SET
    `rs_code` = @RCode,
    `rs_name` = @RName,
    `rs_type` = @RType,
    `rs_dp` = @DP,
    `lastmodified` = @LastModified,
    `rs_excludefromdoh` = @Exclude
";
                mdc.ClearParameters();
                mdc.SetAndAdd("@RCode", dto.rs_code, mdc);
                mdc.SetAndAdd("@RName", dto.rs_name, mdc);
                mdc.SetAndAdd("@RType", dto.rs_type, mdc);
                mdc.SetAndAdd("@DP", dto.rs_dp, mdc);
                mdc.SetAndAdd("@Exclude", dto.rs_excludefromdoh, mdc);
                mdc.SetAndAdd("@LastModified", DateTime.Now, mdc);

                // When a result with the same code already exists, its id is returned and no row
                // is inserted.
                ResultsDto rexist = TestModel.FromResCode(dto.rs_code);
                if (rexist != null)
                    return rexist.rs_id;

                dto.rs_id = mdc.Insert(insertSql);
                // An id below 1 is turned into an exception, which the catch logs before returning
                // null.
                if (dto.rs_id < 1) {
                    throw new Exception("Failed to insert result " + dto.rs_code);
                }
                dto.Status = eStatus.Added;
                // rs_type is copied into the cached entry, so ReadByType sees it before the next
                // ReadPersistent.
                ResultsDto newDto = new ResultsDto() {
                    rs_id = dto.rs_id,
                    rs_type = dto.rs_type,
                    rs_code = dto.rs_code,
                    rs_name = dto.rs_name,
                    rs_dp = dto.rs_dp,
                    rs_excludefromdoh = dto.rs_excludefromdoh,
                    lastmodified = DateTime.Now,
                    Status = eStatus.Added
                };
                AddPersistent(newDto);
                return dto.rs_id;
            }
        } catch (Exception e) {
            QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "TestModel-InsertOrUpdate", e.Message);
            return null;
        }
    }

    /// <summary>
    /// Both rsid and facility must match exactly; results are ordered by lower age.
    /// </summary>
    public static List<DeltaRangesDto> ReadDeltaRanges(int? rsid_, int? facility_) {
        List<DeltaRangesDto> list = DeltaRangeModel.Persistent.Where(rr => rr.delta_rsid == rsid_ && rr.delta_facility == facility_).ToList();

        return list.OrderBy(ag => ag.delta_agelow).ToList();
    }

    public static List<DeltaRangesDto> ReadDeltaRanges(int? rsid_, int age_, string sex_, int? race_, int? facility_) {
        // Without a race value, only ranges with no species qualify. With one, ranges for that
        // species and species-less ranges both qualify.
        if (race_ == null) {
            List<DeltaRangesDto> unsorted = DeltaRangeModel.Persistent
                .Where(rr => rr.delta_rsid == rsid_ && rr.delta_sex == sex_ && rr.delta_species == null && rr.delta_facility == facility_)
                .ToList();

            return unsorted.OrderBy(ag => ag.delta_agelow).ToList();
        } else {
            List<DeltaRangesDto> unsorted = DeltaRangeModel.Persistent
                .Where(rr => rr.delta_rsid == rsid_ && rr.delta_sex == sex_ && (rr.delta_species == null || rr.delta_species == race_)
                                                                                && rr.delta_facility == facility_)
                .ToList();

            return unsorted.OrderBy(ag => ag.delta_agelow).ToList();
        }
    }

    /// <summary>
    /// Falls back in steps: rows for the exact device, else the rows with no device, else an empty
    /// list. For example, rsid 5 on device 7 with no device-7 rows returns rsid 5's device-null
    /// rows.
    /// </summary>
    public static List<LimitCutoffValuesDto> ReadLimitCutoff(int? rsid_, int? device_) {
        // Early exit when the result has no limit rows at all.
        if (LimitsAndCutoffModel.Persistent.FindAll(l => l.Rsid == rsid_).Count == 0)
            return new List<LimitCutoffValuesDto>();

        List<LimitCutoffValuesDto> unsorted = LimitsAndCutoffModel.Persistent.FindAll(l => l.Rsid == rsid_ && l.Devid == device_);

        if (unsorted.Count == 0) {
            List<LimitCutoffValuesDto> dflt = LimitsAndCutoffModel.Persistent.FindAll(l => l.Rsid == rsid_ && l.Devid == null);
            if (dflt.Count > 0) return dflt;

            return new List<LimitCutoffValuesDto>();
        }
        return unsorted;
    }

    /// <summary>
    /// Same fallback as the overload above, with every step also restricted to the given sample
    /// type.
    /// </summary>
    public static List<LimitCutoffValuesDto> ReadLimitCutoff(int? rsid_, int? device_, int? sampleType_) {
        if (LimitsAndCutoffModel.Persistent.FindAll(l => l.Rsid == rsid_ && l.SampleType == sampleType_).Count == 0)
            return new List<LimitCutoffValuesDto>();

        List<LimitCutoffValuesDto> unsorted = LimitsAndCutoffModel.Persistent.FindAll(l => l.Rsid == rsid_ && l.Devid == device_ && 
                                                                                                           l.SampleType == sampleType_);

        if (unsorted.Count == 0) {
            List<LimitCutoffValuesDto> dflt = LimitsAndCutoffModel.Persistent.FindAll(l => l.Rsid == rsid_ && l.Devid == null && 
                                                                                                            l.SampleType == sampleType_);
            if (dflt.Count > 0) return dflt;

            return new List<LimitCutoffValuesDto>();
        }
        return unsorted;
    }

    public static List<AlphaResultView> ReadAlphaRanges(int? rsid_, int? device_, bool fDefault = false) {
        // Rows for the exact device, and the default rows (device -3) only when fDefault is set.
        return AlphaResultsModel.PersistentView.FindAll(v => v.ResultId == rsid_ && (v.CrossRef.x_devid == device_ || (v.CrossRef.x_devid == -3 && fDefault)));
    }

    /// <summary>
    /// Each cache change broadcasts RESULTSPG so listeners can refresh.
    /// </summary>
    static void AddPersistent(ResultsDto dto_) {
        Persistent.Add(dto_);
        PersistentBroadcast.Broadcast(kvPersistent.RESULTSPG);
    }

    static void DeletePersistent(ResultsDto dto_) {
        Persistent.Remove(dto_);
        PersistentBroadcast.Broadcast(kvPersistent.RESULTSPG);
    }

    /// <summary>
    /// Removes the entry with the same rs_id and appends dto_ at the end of the list, so its
    /// position changes; the broadcast comes from AddPersistent.
    /// </summary>
    static void UpdatePersistent(ResultsDto dto_) {
        int index = Persistent.FindIndex(i => i.rs_id == dto_.rs_id);
        Persistent.RemoveAt(index);
        AddPersistent(dto_);
    }
}
