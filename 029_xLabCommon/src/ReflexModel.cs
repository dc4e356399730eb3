/*
 * Keeps reflex rules from the reflex table in a static cache, Persistent, which the lookup methods
 * and the combo box builder read. ReadPersistent replaces the cache with a fresh copy of all rows.
 * InsertOrUpdate writes one rule, then adds it to the cache or replaces it there and broadcasts
 * kvPersistent.Reflex so subscribers can refresh. Each database method first resets the shared
 * Status and, after logging an exception, records it there as an error. Until ReadPersistent or
 * InsertOrUpdate fills the cache, the From lookups return null and MakeCbOptions offers only
 * sentinel entries.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using prineTia.Framework;
using MySqlClient;
using prineTia;
using prineTia.Global;
using static xLab.Common.QSCommonEnv;
using xLab.Enums;
using xWidgets;

namespace xLab.Common
{
    public class ReflexDto
    {
        public int? facility { get; set; }

        public int? idx { get; set; } = -1; 
        public string name { get; set; } = string.Empty;
        public string script { get; set; } = string.Empty;

        /// <summary>
        /// SetQuery writes this value unchanged; rows loaded by Init keep the MaxValue default
        /// because Init does not read lastmodified.
        /// </summary>
        public DateTime lastmodified { get; set; } = DateTime.MaxValue;

        public eStatus Status { get; set; } = eStatus.NEW;

        /// <summary>
        /// Sentinel entries for list controls, with negative idx values; New shares -1 with a fresh
        /// DTO, so passing it to InsertOrUpdate takes the insert path.
        /// </summary>
        public static ReflexDto Select = new ReflexDto() { idx = -2, name = "<Select>", facility = -1 };

        public static ReflexDto New = new ReflexDto() { idx = -1, name = "<New>", facility = -1 };

        public static ReflexDto Default = new ReflexDto() { idx = -3, name = "Default Reflex Rule", facility = -1 };
    }
    public static class ReflexModelExtensions
    {
        /// <summary>
        /// Appends one EXISTING DTO per row to lDto without clearing it first, taking idx, name,
        /// script and facility from the columns of the same names.
        /// </summary>
        public static void Init(this ReflexModel model_, DataTable dt_)
        {
            foreach (DataRow dr in dt_.Rows)
            {
                model_.lDto.Add(new ReflexDto()
                {
                    idx = dr.ToInt("idx"), name = dr.ToDbString("name"),
                    script = dr.ToDbString("script"), facility = dr.ToInt("facility"),
                    Status = eStatus.EXISTING
                });
            }
        }
    }   
    public class ReflexModel
    {
        /// <summary>
        /// Empties the cache in place, so lists obtained earlier from Persistent are cleared too;
        /// ReadPersistent instead swaps in a new list.
        /// </summary>
        public static void Reset() { DbLastModified = DateTime.MinValue; Persistent.Clear(); }
        public static List<ReflexDto> ReadPersistent()
        {
            try
            {
                Status = new DataBaseStatus();

                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    ReflexModel model = new ReflexModel();
                    DbLastModified = DateTime.MinValue;

                    DataTable dt = dbSQL.DtQuery("Select * From reflex");

                    if (dt.Rows.Count > 0)
                    {
                        // DbLastModified becomes the newest lastmodified value, or the current
                        // time when every row's value is null; with no rows it stays MinValue.
                        var maxlastmodified = dt.Compute("MAX(lastmodified)", null);
                        DbLastModified = (maxlastmodified == DBNull.Value) ? (DateTime.Now) : (DateTime)maxlastmodified;
                        model.Init(dt);
                    }

                    // Assigns a new list, so a failure before this point keeps the previous cache,
                    // while a successful read that finds no rows leaves the cache empty.
                    Persistent = model.lDto.ToList();

                    return Persistent;
                }
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "ReflexModel-Persistent", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "ReflexModel-Persistent, " + ex.Message;
                return new List<ReflexDto>();
            }
        }
        public static ReflexDto FromDataRow(DataRow dr)
        {

            // Find returns null when no cached rule has the row's idx; FromName below compares
            // names exactly, including case.
            return Persistent.Find(p => (p.idx) == dr.ToInt("idx"));

        }
        public static ReflexDto FromName(string name_)
        {
            return Persistent.Find(p => (p.name) == name_);
        }
        public static ReflexDto FromId(int id_)
        {
            return Persistent.Find(p => p.idx == id_);
        }
        public static void Delete(ReflexDto Dto_)
        {
            try
            {
                Status = new DataBaseStatus();
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    // Only the database row is removed; the cached entry stays in Persistent until
                    // the next ReadPersistent.
                    dbSQL.Delete(string.Format("Delete From reflex Where idx = {0}", Dto_.idx));
                }
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "ReflexModel-Delete", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "ReflexModel-Delete, " + ex.Message;
            }
        }
        public static ExCb MakeCbOptions(int? facility, string DisplayMember="", string DropDownColumns="", string DropDownColumnsHeaders="",List<ReflexDto> opts=null)
        {
            ExCb ocb = new ExCb()
            {
                DisplayMember = "name",
                ValueMember = "idx",
                DropDownColumns = "name",
                DropDownColumnsHeaders = "Rule Name",
                FacilityCol = "facility",
                FacilityId = facility,
                Opts = new List<int>() { ReflexDto.Select.idx.Value }
            };


            List<ReflexDto> lb = new List<ReflexDto>();
            // A null facility offers every cached rule; otherwise only rules whose facility equals
            // it are offered, so rules with a null facility are left out.
            if (facility == null) lb = Persistent;
            else lb = Persistent.FindAll(l => l.facility == facility);

            // Without opts, the Select sentinel (idx -2) goes into the binding source and into
            // Opts; otherwise the given extra entries are used, and their idx values, which must
            // not be null, fill Opts.
            if (opts==null)
            {
                ocb.Opts = new List<int>() { ReflexDto.Select.idx.Value };
                ocb.Bs = ModelBs.MakeBs<ReflexDto>(lb,new List<ReflexDto>() { ReflexDto.Select});
            }
            else
            {

                List<int> lopts = new List<int>();
                foreach (var o in opts) { lopts.Add(o.idx.Value); }
                ocb.Opts = lopts;
                ocb.Bs = ModelBs.MakeBs<ReflexDto>(lb,opts);
            }


            if (!string.IsNullOrEmpty(DisplayMember)) ocb.DisplayMember = DisplayMember;
            if (!string.IsNullOrEmpty(DropDownColumns)) ocb.DropDownColumns = DropDownColumns;
            if (!string.IsNullOrEmpty(DropDownColumnsHeaders)) ocb.DropDownColumnsHeaders = DropDownColumnsHeaders;
            return ocb;

        }
        public static ReflexDto InsertOrUpdate(ReflexDto Dto_)
        {
            try
            {
                Status = new DataBaseStatus();
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    // Since we keep track in the manner of read and write
                    // we do not need to read the last db entry to monitor changes.
                    if (Dto_.idx == -1)
                    {
                        // Example: a new rule with idx -1 takes the id the database returns, say
                        // 17, and is appended to Persistent; a negative result returns null and
                        // leaves the cache unchanged.
                        Dto_.idx = dbSQL.Insert(SetQuery(Dto_,dbSQL, "Insert Into reflex ", true));
                        if (Dto_.idx < 0) return null;

                        AddPersistent(Dto_);
                        return Dto_;
                    }
                    else
                    {
                        // Returns null before the cache is touched; null covers both a false from
                        // Update and an exception, and only an exception sets Status to an error.
                        if (!dbSQL.Update(SetQuery(Dto_,dbSQL, "Update reflex ",false))) return null;
                        UpdatePersistent(Dto_);
                        return Dto_;
                    }
                }
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "ReflexModel-InsertOrUpdate", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "ReflexModel-InsertOrUpdate, " + ex.Message;
                return null;
            }
        }
        /// <summary>
        /// Clears earlier parameters, then lists the four stored columns; the idx condition is
        /// added only for updates, so inserts leave idx to the database.
        /// </summary>
        private static string SetQuery(ReflexDto Dto_, MySqlClientProxy dbSQL, string sQuery,  bool fNew)
        {
            dbSQL.ClearParameters();

            sQuery += " Set `name` = " + dbSQL.SetAndAdd("@Name", Dto_.name, dbSQL);
            sQuery += " ,script = " + dbSQL.SetAndAdd("@Script", Dto_.script, dbSQL);
            sQuery += " ,lastmodified = " + dbSQL.SetAndAdd("@DTLastModified", Dto_.lastmodified, dbSQL);
            sQuery += " ,facility = " + dbSQL.SetAndAdd("@Facility", Dto_.facility, dbSQL);

            if (!fNew) sQuery += " Where idx = " + dbSQL.SetAndAdd("@IDX", Dto_.idx, dbSQL);

            return sQuery;
        }
        static DateTime DbLastModified = DateTime.MinValue;
        public static List<ReflexDto> Persistent = new List<ReflexDto>();
        public static DataBaseStatus Status = new DataBaseStatus();
        static void AddPersistent(ReflexDto dto_)
        {
            Persistent.Add(dto_);
            // Update anyone subscribing.
            PersistentBroadcast.Broadcast(kvPersistent.Reflex);
        }
        static void DeletePersistent(ReflexDto dto_)
        {
            Persistent.Remove(dto_);

            // Update anyone subscribing.
            PersistentBroadcast.Broadcast(kvPersistent.Reflex);
        }
        /// <summary>
        /// Replaces the cached entry that has the same idx with the given object and moves it to
        /// the end of the list; an entry with that idx must already be cached.
        /// </summary>
        static void UpdatePersistent(ReflexDto dto_)
        {
            int iN = Persistent.FindIndex(i => i.idx == dto_.idx);
            Persistent.RemoveAt(iN);
            AddPersistent(dto_);
        }
        public static ReflexModel Create() => new ReflexModel();
        public ReflexModel() { }
        public ReflexDto Dto { get; set; }
        public List<ReflexDto> lDto = new List<ReflexDto>();
    }
}
