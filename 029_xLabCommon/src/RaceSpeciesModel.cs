/*
 * Keeps a process-wide cache of race and species entries from the racestatic table and answers
 * lookups from it. ReadPersistent loads the whole table into the static Persistent list, and the
 * Find-based lookups, the combo-box builder and the DataTable export all read that list, so they
 * return nothing until a load has run. InsertOrUpdate writes one entry to the database according
 * to its Status, then patches the cache in place, re-sorts it and broadcasts a change. Every
 * database method replaces the shared Status object first, so it reports only the most recent
 * call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using MySqlClient;
using prineTia.Framework;
using prineTia.Connector;
using xLab.Enums;
using Newtonsoft.Json;
using System.Runtime.CompilerServices;
using xWidgets;

namespace xLab.Common
{
    public class RaceSpeciesModel
    {

        public RaceSpeciesDto Dto { get; set; }

        public static RaceSpeciesModel Create() => new RaceSpeciesModel();

        /// <summary>
        /// Holds the newest lastmodified seen in the last load; Reset puts it back to MinValue
        /// while emptying the cache.
        /// </summary>
        static DateTime DbLastModified = DateTime.MinValue;

        /// <summary>
        /// ReadPersistent reads this list after calling Init on the query result and copies it into
        /// Persistent.
        /// </summary>
        public List<RaceSpeciesDto> lDto = new List<RaceSpeciesDto>();

        /// <summary>
        /// Shared cache holding races and species together, told apart by sr_type; it is loaded in
        /// sr_desc order but re-sorted by sr_code whenever an entry is added or updated.
        /// </summary>
        public static List<RaceSpeciesDto> Persistent = new List<RaceSpeciesDto>();

        public static DataBaseStatus Status = new DataBaseStatus();
        public static void Reset() { DbLastModified = DateTime.MinValue; Persistent.Clear(); }

        public static List<RaceSpeciesDto> ReadPersistent()
        {
            try
            {
                // A fresh status on each call clears an earlier error as soon as another database
                // call starts.
                Status = new DataBaseStatus();
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    RaceSpeciesModel model = new RaceSpeciesModel();
                    DbLastModified = DateTime.MinValue;
                    DataTable dt = dbSQL.DtQuery(@"Select * From racestatic
                                            Order By sr_desc");
                    // With no rows, Init is skipped, the cache becomes empty and DbLastModified
                    // stays at MinValue.
                    if (dt.Rows.Count > 0)
                    {
                        // MAX gives DBNull when every lastmodified is null, and the current time
                        // is used then.
                        object objGetDt = dt.Compute("MAX(lastmodified)", null);
                        DbLastModified = Convert.IsDBNull(objGetDt) ? DateTime.Now : (DateTime)objGetDt;
                        model.Init(dt);
                    }
                    // ToList gives Persistent its own list, separate from the model's lDto.
                    Persistent = model.lDto.ToList();
                    return Persistent;
                }
            }
            catch (Exception exw)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "RaceSpeciesModel-Persistent", exw.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "RaceSpeciesModel-Persistent, " + exw.Message;
                // On failure Persistent keeps its previous contents; only the returned list is
                // empty.
                return new List<RaceSpeciesDto>();
            }
        }
        /// <summary>
        /// Matches on sr_idx only, so it returns the cached entry for the row's id whatever the
        /// row's other columns hold, or null when that id is not cached.
        /// </summary>
        public static RaceSpeciesDto FromDataRow(DataRow dr) => Persistent.Find(p => p.sr_idx == dr.ToInt("sr_idx"));

        /// <summary>
        /// Builds a combo-box descriptor over either races or species. Without opts, the only extra
        /// option is the Select placeholder; with opts, their sr_idx values become Opts and they
        /// are passed to MakeBs in its place. Columns default to code and description, and each
        /// string argument replaces its default only when non-empty, e.g. DisplayMember "sr_code"
        /// shows codes instead of descriptions.
        /// </summary>
        public static ExCb MakeCbOptions(RaceType type, int? facility = null, string DisplayMember = "", string DropDownColumns = "", string DropDownColumnsHeaders = "", List<RaceSpeciesDto> opts = null)
        {
            ExCb cb = new ExCb
            {
                DisplayMember = "sr_desc",
                ValueMember = "sr_idx",
                DropDownColumns = "sr_code,sr_desc",
                DropDownColumnsHeaders = "Code\r\nDescription",
                FacilityId = null,
                FacilityCol = "facility",
            };
            if (opts == null)
            {
                cb.Opts = new List<int>() { RaceSpeciesDto.Select.sr_idx.Value };
                if(type== RaceType.Race)
                    cb.Bs = ReadRaces().MakeBs(new List<RaceSpeciesDto>() { RaceSpeciesDto.Select });
                else
                    cb.Bs = ReadSpecies().MakeBs(new List<RaceSpeciesDto>() { RaceSpeciesDto.Select });
            }
            else
            {
                List<int> l = new List<int>();
                foreach (RaceSpeciesDto dto in opts) l.Add(dto.sr_idx.Value);
                cb.Opts = l;
                if (type == RaceType.Race)
                    cb.Bs = ReadRaces().MakeBs(opts);
                else
                    cb.Bs = ReadSpecies().MakeBs(opts);
            }
            if (!string.IsNullOrEmpty(DisplayMember)) cb.DisplayMember = DisplayMember;
            if (!string.IsNullOrEmpty(DropDownColumns)) cb.DropDownColumns = DropDownColumns;
            if (!string.IsNullOrEmpty(DropDownColumnsHeaders)) cb.DropDownColumnsHeaders = DropDownColumnsHeaders;
            return cb;
        }
        /// <summary>
        /// Matching is by code alone; when a race and a species share a code, the first in cache
        /// order is returned.
        /// </summary>
        public static RaceSpeciesDto FromCode(string code_, RaceType type_ = RaceType.Race) => Persistent.Find(r => r.sr_code == code_);
        public static RaceSpeciesDto FromId(int? id_, RaceType type_ = RaceType.Race) => Persistent.Find(r => r.sr_idx == id_);
        /// <summary>
        /// Checks three tables in turn and stops at the first reference found: patients by pt_race,
        /// then reference ranges and delta ranges by species. A database failure also returns true,
        /// the same answer as a found reference.
        /// </summary>
        public static bool IsUsed(int idx)
        {
            try
            {
                Status = new DataBaseStatus();
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    //  create the patient query
                    string sQry = $"Select Count(*) from patient Where pt_race={idx}";
                    if (dbSQL.GetScalarInt(sQry) != 0) return true;
                    sQry = $"Select Count(*) from refrngnum Where refrng_species={idx}";
                    if (dbSQL.GetScalarInt(sQry) != 0) return true;
                    sQry = $"Select Count(*) From deltarng Where delta_species={idx}";
                    if (dbSQL.GetScalarInt(sQry) != 0) return true;
                    return false;
                }
            }
            catch (Exception exw)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "RaceSpeciesModel-IsUsed", exw.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "RaceSpeciesModel-IsUsed, " + exw.Message;
                return true;
            }
        }

        /// <summary>
        /// True when any cached entry, race or species, has this code.
        /// </summary>
        public static bool Exists(string code_)
        {
            RaceSpeciesDto dto = Persistent.Find(r => r.sr_code == code_);
            return dto == null ? false : true;
        }
        public static List<RaceSpeciesDto> ReadRaces() => Persistent.FindAll(r => r.sr_type == RaceType.Race);
        public static List<RaceSpeciesDto> ReadSpecies() => Persistent.FindAll(r => r.sr_type == RaceType.Species);


        /// <summary>
        /// Unlike FromId, this also requires the type to match, so an id of the other type gives
        /// null.
        /// </summary>
        public static RaceSpeciesDto Read(int? Id_, RaceType type_) => Persistent.Find(s => s.sr_idx == Id_ && s.sr_type == type_);
        public static List<RaceSpeciesDto> ReadAll(RaceType type_) => Persistent.FindAll(s => s.sr_type == type_);

        /// <summary>
        /// Saves one entry according to its Status: New inserts and takes the returned id, Update
        /// rewrites the row by sr_idx, and Delete removes it. Any other status returns true without
        /// touching the database. After each successful write the cache is patched so it stays in
        /// step without a reload. Returns false on a failed write or an exception.
        /// </summary>
        public static bool InsertOrUpdate(RaceSpeciesDto itm)
        {
            try
            {
                Status = new DataBaseStatus();
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    switch (itm.Status)
                    {
                        case eStatus.New:
                            itm.sr_idx = dbSQL.Insert(setQuery(itm, dbSQL, "Insert Into racestatic ", true));
                            // A negative id from Insert means the row was not added; the entry
                            // then stays New and out of the cache.
                            if (itm.sr_idx < 0) return false;
                            itm.Status = eStatus.Original;
                            AddPersistent(itm);
                            break;
                        case eStatus.Update:
                            if (!dbSQL.Update(setQuery(itm, dbSQL, "Update racestatic ", false))) return false;
                            itm.Status = eStatus.Original;
                            UpdatePersistent(itm);
                            break;
                        case eStatus.Delete:
                            if (!dbSQL.Delete($"Delete From racestatic where sr_idx={itm.sr_idx}")) return false;
                            DeletePersistent(itm);
                            return true;
                    }
                    return true;
                }
            }
            catch (Exception exw)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "RaceSpeciesModel-InsertOrUpdate", exw.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "RaceSpeciesModel-InsertOrUpdate, " + exw.Message;
                return false;
            }
        }
        public static DataTable ToDataTable(string name = "") => Persistent.ToDataTable(name);

        /// <summary>
        /// Builds one SET list for both statements, e.g. "Insert Into racestatic  Set sr_code =
        /// ..." for a new entry; only updates gain the Where on sr_idx, so an insert never carries
        /// an id.
        /// </summary>
        static string setQuery(RaceSpeciesDto Dto_, MySqlClientProxy dbSQL, string qString_, bool fNew)
        {
            qString_ = qString_ + " Set sr_code = " + dbSQL.SetAndAdd("@Code", Dto_.sr_code, dbSQL);
            qString_ = qString_ + " ,sr_desc =  " + dbSQL.SetAndAdd("@Desc", Dto_.sr_desc, dbSQL);
            qString_ = qString_ + " ,lastmodified =  " + dbSQL.SetAndAdd("@DTlastmodified", Dto_.lastmodified, dbSQL);
            qString_ = qString_ + " ,sr_type =  " + dbSQL.SetAndAdd("@SrType", Dto_.sr_type, dbSQL);
            if (!fNew) qString_ = qString_ + " Where sr_idx = " + dbSQL.SetAndAdd("@IDX", Dto_.sr_idx, dbSQL);
            return qString_;
        }
        /// <summary>
        /// Appending and then sorting by sr_code keeps the cache ordered by code after every
        /// change; subscribers are then notified through the RaceModel broadcast.
        /// </summary>
        static void AddPersistent(RaceSpeciesDto dto_)
        {
            Persistent.Add(dto_);
            Persistent.Sort(delegate (RaceSpeciesDto x, RaceSpeciesDto y)
            {
                return x.sr_code.CompareTo(y.sr_code);
            });
            PersistentBroadcast.Broadcast(kvPersistent.RaceModel);
        }

        static void DeletePersistent(RaceSpeciesDto dto_)
        {
            Persistent.Remove(dto_);
            PersistentBroadcast.Broadcast(kvPersistent.RaceModel);
        }

        /// <summary>
        /// Replaces the cached entry that has the same sr_idx with the passed object, then goes
        /// through AddPersistent, so the list is re-sorted and one broadcast is sent.
        /// </summary>
        static void UpdatePersistent(RaceSpeciesDto dto_)
        {
            int index_ = Persistent.FindIndex(i => i.sr_idx == dto_.sr_idx);
            Persistent.RemoveAt(index_);
            AddPersistent(dto_);
        }

    }

}
