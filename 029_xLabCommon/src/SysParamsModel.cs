/*
 * Keeps the sysparms table in the static Persistent list, answers typed lookups by key and
 * facility from that list, and writes inserts and edits back through parameterized statements.
 * ReadPersistent replaces the cache, records the newest lastmodified, and sets the short date and
 * time patterns on both DateTimeFormat and QSCommonEnv.DateTimeFormat. InsertOrUpdate saves rows
 * and then adds or replaces them in the cache, broadcasting kvPersistent.SysParams once per call
 * when something was written. AddOrUpdate only changes the cache, marking saved rows as Edit for a
 * later InsertOrUpdate. Database failures in the read and save methods are logged and put in the
 * shared Status instead of thrown.
 */
using MySqlClient;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using prineTia.Framework;
using xLab.Enums;

namespace xLab.Common
{
    public class SysParamsModel
    {
        ///=============================================
        public static DataBaseStatus Status = new DataBaseStatus();
        ///=============================================
        public static string SYSprinter { get { return "Printer"; } set { } }
        /// <summary>
        /// Each key property returns a fixed sys_key text and its setter discards the value it is
        /// given. Lookups compare sys_key with ordinal, case-sensitive ==, so each text must match
        /// the stored rows exactly. SetDateTimeFormat reads this key and the time format key.
        /// </summary>
        public static string SYSdateformat { get { return "DateFormat"; } set { } }
        public static string SYStimeformat { get { return "TimeFormat"; } set { } }
        public static string SYSlogo { get { return "Logo"; } set { } }
        public static string SYSupdateCheck { get { return "UpdateCheck"; } set {} }
        public static string SYSBackupCheck {  get { return "BackupCheck"; } set { } }
        public static string SYSDefaultPO { get { return "DefaultPO"; } set {} }
        public static string SYSCollectAll { get { return "CollectAll"; } set { } }
        public static string SYSRequired { get { return "Required"; } set { } }
        public static string SYSSelected { get { return "Selected"; } set { } }
        public static string SYSReportOptions { get { return "ReportOption"; } set { } }
        public static string SYSUseVisit { get { return "UseVisit"; } set { } }
        public static string SYSUsePM { get { return "UsePM"; } set { } }
        public static string SYSUseRefRng {  get { return "UseRefRng"; } set{ } }
        public static string SYSReportCriticalFlags { get { return "CriticalFlag"; } set { } }
        public static string SysReportAbnormalFlags { get { return "AbnormalFlag"; } set { } }
        ///=============================================
        public static string SysReportScreenFlags {  get { return "ScreenFlags"; } set { } }
        public static string SysBaseFooter { get { return "BaseFooter"; } set { } }
        public static string SysDrugFooter { get { return "DrugFooter"; } set { } }
        public static string SysSignatureFooter { get { return "SigFooter"; } set { } }
        public static string SysThFooter { get { return "ThFooter"; } set { } }
        public static string SysSendFooter {  get { return "SendFooter"; } set { } }
        ///=============================================
        public static string SysBaseReport { get { return "BaseReport"; } set { } }
        public static string SysBaseInclude { get { return "BaseInc"; } set { } }
        public static string SysDrugInclude { get { return "DrugInc"; } set { } }
        public static string SysThIncluder { get { return "ThInc"; } set { } }
        public static string SysSignatureInclude { get { return "SigInc"; } set { } }
        public static string SysMedCarryForward { get { return "MedForward"; } set { } }
        public static string SysInsCarryForward { get { return "InsForward"; } set { } }
        public static string SYSReqMedication { get { return "MedRequire"; } set { } }
        public static string SYSOutputSummary { get { return "SummaryIfConfirm"; } set { } }
        public static string SysConsistentScreen { get { return "Consitentonscreen"; } set { } }
        public static string SysRequireIcd { get { return "RequireIcd"; } set { } }
        /// <summary>
        /// Read by IsMedicalNecessityEnabled for one facility, with no fallback to the default
        /// rows.
        /// </summary>
        public static string SysEnableMedicalNec { get { return "EnableMedicalNec"; } set { } }
        public static string SysRequireScan { get { return "RequireScan"; } set { } }
        public static string SysReportPractice { get { return "PracticeAddr"; } set { } }
        public static string SysReportReview { get { return "ReportReview"; } set { } }
        public static string SysLocFacilitySpecific {  get { return "LocFacilityS"; } set { } }
        //-------------------------------------
        private static DateTime DbLastModified = DateTime.MinValue;
        /// <summary>
        /// Shared format kept in step with QSCommonEnv.DateTimeFormat by SetDateTimeFormat.
        /// </summary>
        public static DateTimeFormatInfo DateTimeFormat = new DateTimeFormatInfo();
        /// <summary>
        /// Cached rows for every facility, with facility -3 holding the default set. ReadPersistent
        /// assigns a new list here, so a reference taken earlier still points at the old list.
        /// Reset empties the current list in place.
        /// </summary>
        public static List<SysParamDto> Persistent = new List<SysParamDto>();
        //---------------------------------------
        public SysParamDto Dto { get; set; }
        /// <summary>
        /// Filled by SysParamsModelExtensions.Init during ReadPersistent and then copied into
        /// Persistent.
        /// </summary>
        public List<SysParamDto> lDto { get; set; } = new List<SysParamDto>();

        public SysParamsModel() { }
        public static SysParamsModel Create() => new SysParamsModel();
        /// <summary>
        /// After this, lookups return their empty, zero or false results until ReadPersistent runs
        /// again.
        /// </summary>
        public static void Reset()
        {
            DbLastModified = DateTime.MinValue;
            Persistent.Clear();
        }
        /// <summary>
        /// Calls dto.Clone(dto) on each entry and keeps the input order. The facility-copy methods
        /// then change facility and Status on the returned entries. A null list throws.
        /// </summary>
        public static List<SysParamDto> Clone(List<SysParamDto> other_)
        {
            var results = new List<SysParamDto>();
            foreach (var dto in other_)
            {
                results.Add(dto.Clone(dto));
            }
            return results;
        }

        /// <summary>
        /// Loads every sysparms row, rebuilds the cache and refreshes the date and time patterns.
        /// On failure it returns an empty list and leaves Persistent unchanged, because the
        /// exception comes before the assignment.
        /// </summary>
        public static List<SysParamDto> ReadPersistent()
        {
            try
            {
                Status = new DataBaseStatus();
                using (var dbSQL = new MySqlClientProxy())
                {
                    var Model = new SysParamsModel();
                    // Cleared before the query, so an empty table leaves it at MinValue.
                    DbLastModified = DateTime.MinValue;
                    var dTable = dbSQL.DtQuery("SELECT * FROM sysparms ");
                    if (dTable.Rows.Count > 0)
                    {
                        // DataTable.Compute gives DBNull when no row has a lastmodified value, and
                        // the current local time is used instead.
                        var maxTime = dTable.Compute("MAX(lastmodified)", null);
                        DbLastModified = maxTime == DBNull.Value ? DateTime.Now : (DateTime)maxTime;
                        SysParamsModelExtensions.Init(Model, dTable);
                    }
                    // Assigned even when the table is empty, so an empty table gives an empty
                    // cache.
                    Persistent = Model.lDto.ToList();
                    // Has to come after Persistent is set, because it reads the format keys from
                    // the cache.
                    SetDateTimeFormat();
                    return Persistent;
                }
            }
            catch (Exception eLog)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "SysParamsModel-Persistent", eLog.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "SysParamsModel-Persistent, " + eLog.Message;
                return new List<SysParamDto>();
            }
        }
        /// <summary>
        /// True when at least one cached row has this facility. A null facility matches rows whose
        /// facility is null, through lifted == on int?.
        /// </summary>
        public static bool HasFacilityPersistent(int? facility)
        {
            return Persistent.FindAll(p => p.facility == facility).Count > 0 ? true : false;
        }
        /// <summary>
        /// Returns a new list, but its entries are the same row objects held in Persistent. Changes
        /// to them show up in the cache.
        /// </summary>
        public static List<SysParamDto> ReadSysParams(int? Facility_)
        {
            return Persistent.FindAll(p => p.facility == Facility_);
        }
        public static SysParamDto GetParam(List<SysParamDto> list_, string key_)
        {
            return list_.Find(l => l.sys_key == key_);
        }
        public static string ParamString(List<SysParamDto> list_, string key_)
        {
            var dto = list_.Find(l => l.sys_key == key_);
            if (dto == null) return string.Empty; else return dto.sys_string;
        }
        /// <summary>
        /// Returns 0 when the key is missing. When a row exists but its sys_int is null, .Value
        /// throws InvalidOperationException.
        /// </summary>
        public static int ParamInt(List<SysParamDto> list_, string key_)
        {
            var dto = list_.Find(l => l.sys_key == key_);
            if (dto == null) return 0; else return dto.sys_int.Value;
        }
        public static bool ParamBool(List<SysParamDto> list_, string key_)
        {
            var dto = list_.Find(l => l.sys_key == key_);
            if (dto == null) return false; else return dto.sys_bool;
        }
        /// <summary>
        /// Returns the rows cached under facility -3. CreateDefaults4Facility copies these as the
        /// starting set for a new facility.
        /// </summary>
        private static List<SysParamDto> ReadDefault()
        {
            var Model = new SysParamsModel();
            Model.lDto = Persistent.FindAll(p => p.facility == -3);
            return Model.lDto;
        }
        public static bool HasFacility(int? facility_)
        {
            var ffound = Persistent.Find(p => p.facility == facility_);
            if (ffound == null) return false; else return true;
        }
        /// <summary>
        /// Copies every cached row of the main facility for type_ to facility_ and inserts the
        /// copies as new rows. For example, a main facility with 12 cached rows leads to 12 INSERTs
        /// and one broadcast. The database assigns new sys_id values, because SetQuery leaves
        /// sys_id out on insert.
        /// </summary>
        public static void CreateFacilityDefaultsFrom(FacilityTypes type_, int? facility_)
        {
            //-------------------------------
            var mainFacility = FacilityModel.FromType((int)type_);
            var found = Persistent.FindAll(p => p.facility == mainFacility.fid);
            var clones = Clone(found);
            foreach (var clone in clones)
            {
                clone.facility = facility_;
                clone.Status = eStatus.Insert;
            }
            //-------------------------------
            InsertOrUpdate(clones);
        }
        /// <summary>
        /// Same as CreateFacilityDefaultsFrom, except the source is the facility -3 default rows.
        /// </summary>
        public static void CreateDefaults4Facility(int? facility_)
        {
            var clones = Clone(ReadDefault());
            foreach (var clone in clones)
            {
                clone.facility = facility_;
                clone.Status = eStatus.Insert;
            }
            InsertOrUpdate(clones);
        }
        /// <summary>
        /// Gives false when this facility has no EnableMedicalNec row. It does not fall back to the
        /// -3 defaults.
        /// </summary>
        public static bool IsMedicalNecessityEnabled(int? facility_)
        {
            var dto = GetParam(SysEnableMedicalNec, facility_);
            if (dto == null) return false;
            return dto.sys_bool;
        }
        /// <summary>
        /// Both facility and key must match, and a null facility only matches rows whose facility
        /// is null. Returns null when nothing matches, and the typed readers below turn that into
        /// an empty string, 0 or false.
        /// </summary>
        public static SysParamDto GetParam(string key_, int? facility_)
        {
            return Persistent.Find(p => p.facility == facility_ && p.sys_key == key_);
        }
        public static string ParamString(string key_, int? Facility_)
        {
            var dto = GetParam(key_, Facility_);
            if (dto == null) return string.Empty;
            return dto.sys_string;
        }
        public static int ParamInt(string key_, int? Facility_)
        {
            var dto = GetParam(key_, Facility_);
            if (dto == null) return 0;
            return dto.sys_int.Value;
        }
        public static bool ParamBool(string key_, int? Facility_)
        {
            var dto = GetParam(key_, Facility_);
            if (dto == null) return false;
            return dto.sys_bool;
        }
        /// <summary>
        /// Saves every row in order over one connection. Insert rows get their new sys_id, Edit
        /// rows are updated by sys_id, and rows with any other Status are skipped. For example,
        /// rows with the statuses Insert, Edit and Persistent lead to two statements and one
        /// broadcast. The cache is only changed after the loop, and only for rows whose write
        /// succeeded.
        /// </summary>
        public static void InsertOrUpdate(List<SysParamDto> ldto_)
        {
            try
            {
                Status = new DataBaseStatus();
                var LastModified = false;
                var lAdd = new List<SysParamDto>();
                var lUpdate = new List<SysParamDto>();
                using (var dbSQL = new MySqlClientProxy())
                {
                    var iCount = ldto_.Count;
                    for (int i = 0; i < iCount; i++)
                    {
                        var dto = ldto_[i];
                        dbSQL.ClearParameters();
                        switch (dto.Status)
                        {
                            case eStatus.Insert:
                                // Insert returns the new id, and a value above zero counts as
                                // success. On failure the returned value stays in sys_id and the
                                // row keeps its Insert status.
                                dto.sys_id = dbSQL.Insert(SetQuery(dto, dbSQL, "INSERT INTO sysparms ", true));
                                if (dto.sys_id > 0)
                                {
                                    dto.Status = eStatus.Persistent;
                                    LastModified = true;
                                    lAdd.Add(dto);
                                }
                                break;
                            case eStatus.Edit:
                                if (dbSQL.Update(SetQuery(dto, dbSQL, "UPDATE sysparms ", false)))
                                {
                                    dto.Status = eStatus.Persistent;
                                    LastModified = true;
                                    lUpdate.Add(dto);
                                }
                                break;
                        }
                    }
                    // An exception anywhere in the loop skips this cache update, even for rows
                    // already written to the database. It is logged and Status is set to Error.
                    if (LastModified)
                    {
                        // AddPersistent skips a row that is already cached, which is the case for
                        // a row created by AddOrUpdate.
                        foreach (var dto in lAdd)
                            AddPersistent(dto);
                        // Replaces the cached entry that has the same sys_id. An entry with no
                        // match makes RemoveAt throw, and the catch below handles it.
                        foreach (var dto in lUpdate)
                            UpdatePersistent(dto);
                        PersistentBroadcast.Broadcast(kvPersistent.SysParams);
                    }
                }
            }
            catch (Exception eLog)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "ParamSysModel-Persistent", eLog.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "ParamSysModel-Persistent, " + eLog.Message;
            }
        }
        /// <summary>
        /// Saves one row the same way as the list overload and broadcasts once when the write
        /// succeeded.
        /// </summary>
        public static void InsertOrUpdate(SysParamDto dto_)
        {
            try
            {
                var LastModified = false;
                Status = new DataBaseStatus();
                using (var dbSQL = new MySqlClientProxy())
                {
                    switch (dto_.Status)
                    {
                        case eStatus.Insert:
                            dto_.sys_id = dbSQL.Insert(SetQuery(dto_, dbSQL, "Insert Into sysparms ", true));
                            // A result of zero or less is a failed insert, as in the list
                            // overload: the row stays in Insert status and is not cached.
                            if (dto_.sys_id <= 0) return;
                            dto_.Status = eStatus.Persistent;
                            LastModified = true;
                            AddPersistent(dto_);
                            break;
                        case eStatus.Edit:
                            if (dbSQL.Update(SetQuery(dto_, dbSQL, "Update sysparms ", false)))
                            {
                                LastModified = true;
                                UpdatePersistent(dto_);
                            }
                            break;
                    }
                    if (LastModified) PersistentBroadcast.Broadcast(kvPersistent.SysParams);
                }
            }
            catch (Exception eLog)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "SysParamsModel-InsertOrUpdate", eLog.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "SysParamsModel-InsertOrUpdate, " + eLog.Message;
            }
        }
        /// <summary>
        /// Changes only the cache and writes nothing to sysparms. An existing row gets the new
        /// value in the typed field that matches the value's runtime type. Otherwise a new row for
        /// this key and facility is created and cached.
        /// </summary>
        public static SysParamDto AddOrUpdate(string key, object value, int? Facility_)
        {
            var dto = GetParam(key, Facility_);
            if (dto == null)
            {
                dto = new SysParamDto();
                dto.sys_key = key;
                dto.facility = Facility_;
                // Exact runtime type checks: a boxed int matches, but a long or short falls
                // through to "Invalid value type". A null value throws NullReferenceException at
                // GetType. For example, (SYSdateformat, "dd/MM/yyyy", 5) sets only sys_string.
                if (value.GetType() == typeof(string))
                    dto.sys_string = (string)value;
                else if (value.GetType() == typeof(int))
                    dto.sys_int = (int)value;
                else if (value.GetType() == typeof(bool))
                    dto.sys_bool = (bool)value;
                else if (value.GetType() == typeof(decimal))
                    dto.sys_decimal = (decimal)value;
                else
                    throw new Exception("Invalid value type");
                AddPersistent(dto);
                return dto;
            }
            else
            {
                // Only saved rows become Edit. A row still in Insert status stays that way, so
                // InsertOrUpdate inserts it rather than updating it.
                if (dto.Status == eStatus.Persistent) dto.Status = eStatus.Edit;
                if (value.GetType() == typeof(string))
                    dto.sys_string = (string)value;
                else if (value.GetType() == typeof(int))
                    dto.sys_int = (int)value;
                else if (value.GetType() == typeof(bool))
                    dto.sys_bool = (bool)value;
                else if (value.GetType() == typeof(decimal))
                    dto.sys_decimal = (decimal)value;
                else
                    throw new Exception("Invalid value type");
                // Re-adds the row at the end of Persistent. This is looked up by sys_id; a
                // cached row not yet saved has no id of its own and is matched as the same object.
                UpdatePersistent(dto);
                return dto;
            }
        }
        /// <summary>
        /// Takes the first cached row for each key from any facility, because the search does not
        /// filter by facility.
        /// </summary>
        private static void SetDateTimeFormat()
        {
            var dtDate = Persistent.Find(s => s.sys_key == SYSdateformat);
            if (dtDate == null)
            {
                // With no date format row, both format objects fall back to month/day/year.
                QSCommonEnv.DateTimeFormat.ShortDatePattern = "MM/dd/yyyy";
                DateTimeFormat.ShortDatePattern = "MM/dd/yyyy";
            }
            else
            {
                QSCommonEnv.DateTimeFormat.ShortDatePattern = dtDate.sys_string;
                DateTimeFormat.ShortDatePattern = dtDate.sys_string;
            }
            var dtTime = Persistent.Find(s => s.sys_key == SYStimeformat);
            if (dtTime == null)
            {
                QSCommonEnv.DateTimeFormat.ShortTimePattern = "HH:mm";
                DateTimeFormat.ShortTimePattern = "HH:mm";
            }
            else
            {
                // Only "AM/PM" (12-hour with designator) and "24 hour" change the time pattern.
                // Any other stored text leaves the previous ShortTimePattern in place on both
                // format objects.
                switch (dtTime.sys_string)
                {
                    case "AM/PM":
                        QSCommonEnv.DateTimeFormat.ShortTimePattern = "hh:mm tt";
                        DateTimeFormat.ShortTimePattern = "hh:mm tt";
                        break;
                    case "24 hour":
                        QSCommonEnv.DateTimeFormat.ShortTimePattern = "HH:mm";
                        DateTimeFormat.ShortTimePattern = "HH:mm";
                        break;
                }
            }
        }
        /// <summary>
        /// Builds a MySQL statement of the form "INSERT INTO ... SET col = ..." or "UPDATE ...
        /// SET", with the same eight columns in both. The text that each SetAndAdd call returns is
        /// appended after its column name. Only updates get a WHERE clause on sys_id, so inserts
        /// leave the id to the database.
        /// </summary>
        private static string SetQuery(SysParamDto Dto, MySqlClientProxy dbSQL, string sQuery, bool fNew)
        {
            // Clears the parameters first, so parameters from the previous row in the list
            // overload's loop are not carried over.
            dbSQL.ClearParameters();
            sQuery += " Set sys_bool = " + dbSQL.SetAndAdd("@Bool", Dto.sys_bool, dbSQL);
            sQuery += " ,sys_decimal = " + dbSQL.SetAndAdd("@Decimel", Dto.sys_decimal, dbSQL);
            sQuery += " ,sys_field = " + dbSQL.SetAndAdd("@Field", Dto.sys_field, dbSQL);
            sQuery += " ,sys_int = " + dbSQL.SetAndAdd("@Int", Dto.sys_int, dbSQL);
            sQuery += " ,sys_string = " + dbSQL.SetAndAdd("@String", Dto.sys_string, dbSQL);
            sQuery += " ,sys_type = " + dbSQL.SetAndAdd("@Type", Dto.sys_type, dbSQL);
            sQuery += " ,sys_key = " + dbSQL.SetAndAdd("@Key", Dto.sys_key, dbSQL);
            sQuery += " ,facility = " + dbSQL.SetAndAdd("@Facility", Dto.facility, dbSQL);
            if (!fNew) sQuery += " Where sys_id=" + dbSQL.SetAndAdd("@IDX", Dto.sys_id, dbSQL) + " ";
            return sQuery;
        }
        /// <summary>
        /// A row that AddOrUpdate has cached already is not added a second time.
        /// </summary>
        private static void AddPersistent(SysParamDto dto_)
        {
            if (!Persistent.Contains(dto_)) Persistent.Add(dto_);
        }
        /// <summary>
        /// A row not yet saved (no sys_id, or the -1 of a failed insert) is found as the same
        /// object. If no cached row matches, FindIndex returns -1 and RemoveAt throws.
        /// </summary>
        private static void UpdatePersistent(SysParamDto dto_)
        {
            //-------------------------
            var indexOf = Persistent.FindIndex(i => dto_.sys_id > 0 ? i.sys_id == dto_.sys_id : i == dto_);
            Persistent.RemoveAt(indexOf);
            // If the removed entry was a different object with the same sys_id, the passed object
            // takes its place, and later lookups return it.
            AddPersistent(dto_);
        }
    }
}
