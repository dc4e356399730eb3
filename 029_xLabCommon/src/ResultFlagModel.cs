/*
 * Keeps a process-wide, in-memory cache of result flags read from the flagstatic table and answers
 * lookups by id, code and display text within a facility. ReadPersistent must run first: every
 * lookup searches the static Persistent list and finds nothing while it is empty. InsertOrUpdate
 * writes each New or Updt flag through SetQuery and then patches the cache, which is kept sorted
 * by rfs_code. ReadPersistent catches database errors and reports them through the static Status
 * object, while InsertOrUpdate lets exceptions propagate.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using MySqlClient;
using xWidgets;
using prineTia.Framework;
using xLab.Enums;
using static xLab.Common.QSCommonEnv;

namespace xLab.Common
{
    public class ResultFlagModel
    {
        /// <summary>
        /// Holds the newest lastmodified among the loaded rows, or MinValue when no rows were
        /// loaded. Reset and each ReadPersistent clear it first.
        /// </summary>
        static DateTime DbLastModified = DateTime.MinValue;
        /// <summary>
        /// Empties the cache; lookups return nothing until ReadPersistent runs again.
        /// </summary>
        public static void Reset()
        {
            DbLastModified = DateTime.MinValue;
            Persistent.Clear();
        }
        /// <summary>
        /// Builds a new list whose items come from calling Clone on each element, so adding or
        /// removing items does not affect other_.
        /// </summary>
        public static List<ResultFlagDto> Clone(List<ResultFlagDto> other_)
        {
            List<ResultFlagDto> clone_ = new List<ResultFlagDto>();
            foreach (ResultFlagDto dto in other_)
                clone_.Add(dto.Clone(dto));
            return clone_;
        }
        /// <summary>
        /// Shared by all callers. ReadPersistent replaces the list object, so a reference taken
        /// earlier keeps the old contents.
        /// </summary>
        public static List<ResultFlagDto> Persistent = new List<ResultFlagDto>();
        public static List<ResultFlagDto> ReadPersistent()
        {
            try
            {
                // Each load starts with a fresh Status, which drops any error left from an earlier
                // call.
                Status = new DataBaseStatus();
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    ResultFlagModel mdl = new ResultFlagModel();
                    DbLastModified = DateTime.MinValue;
                    string sQuery = "Select * From flagstatic ";
                    DataTable dt = dbSQL.DtQuery(sQuery);
                    if (dt.Rows.Count > 0)
                    {
                        // MAX over a column that is null in every row yields DBNull, and the
                        // current time is used instead; three rows all with null lastmodified give
                        // DateTime.Now.
                        object m = dt.Compute("MAX(lastmodified)", null);
                        DbLastModified = m == DBNull.Value ? DateTime.Now : (DateTime)m;
                        mdl.Init(dt);
                    }
                    // With zero rows Init is skipped and lDto stays empty, so the cache becomes an
                    // empty list.
                    Persistent = mdl.lDto.ToList();
                    return Persistent;
                }
            }
            catch (Exception err_)
            {
                // On failure the cache is left as it was, and the caller gets an empty list rather
                // than Persistent.
                xLog.logEvnt(xLogger.ErrorType.Database, "ResultFlagModel-Persistent", err_.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "ResultFlagModel-Persistent, " + err_.Message;
                return new List<ResultFlagDto>();
            }
        }
        public static List<ResultFlagDto> FromFacility(int? facility_)
        {
            // Equality on int? means a null facility_ matches only flags whose facility is also
            // null.
            return Persistent.FindAll(f => f.facility == facility_);
        }
        public static int? FromCodeToIdx(string code_, int? facility_)
        {
            ResultFlagDto dto = Persistent.Find(c => c.rfs_code == code_ && c.facility == facility_);
            return dto == null ? null : dto.rfs_id;
        }
        public static ResultFlagDto FromIdToDto(int? id_, int? facility_)
        {
            // A missing facility is looked up as -3, so unlike the other lookups this one never
            // matches flags with a null facility.
            if (!facility_.HasValue)
                facility_ = -3;
            ResultFlagDto f = Persistent.Find(c => c.rfs_id == id_ && c.facility == facility_);
            return f == null ? null : f;
        }
        public static string FromId(int? id_, int? facility_)
        {
            ResultFlagDto f = FromIdToDto(id_, facility_);
            // Returns null when no flag is found, whereas FromCode and FromDisp return an empty
            // string.
            return f == null ? null : f.rfs_disp;
        }
        public static string FromCode(string code_, int? facility_)
        {
            ResultFlagDto f = Persistent.Find(c => c.rfs_code == code_ && c.facility == facility_);
            return f == null ? string.Empty : f.rfs_disp;
        }
        public static string FromDisp(string disp_, int? facility_)
        {
            ResultFlagDto f = Persistent.Find(d => d.rfs_disp == disp_ && d.facility == facility_);
            return f == null ? string.Empty : f.rfs_code;
        }
        /// <summary>
        /// Matches on rfs_id alone, across all facilities, so the first cached flag with that id
        /// wins.
        /// </summary>
        public static ResultFlagDto FromDataRow(DataRow dr)
        {
            return Persistent.Find(p => p.rfs_id == dr.ToInt("rfs_id", true));
        }
        /// <summary>
        /// Builds a combo box bound to the cached flags, filtered by facility when one is given.
        /// The DisplayMember and column arguments replace the defaults only when they are
        /// non-empty.
        /// </summary>
        public static ExCb MakeCbOptions(int? facility, string DisplayMember = "", string DropDownColumns = "", string DropDownColumnsHeaders = "", List<ResultFlagDto> opts = null)
        {
            ExCb cb = new ExCb
            {
                DisplayMember = "rfs_description",
                ValueMember = "rfs_id",
                DropDownColumns = "rfs_disp,rfs_description",
                DropDownColumnsHeaders = "Code\r\nName",
                FacilityCol = "facility",
                FacilityId = facility
            };
            List<ResultFlagDto> lDto = Persistent;
            if (facility.HasValue)
                lDto = Persistent.FindAll(p => p.facility == facility);
            // Without opts, the box gets the single Select entry as its extra option. With opts,
            // each entry's id becomes an option, and an entry with a null rfs_id throws
            // InvalidOperationException.
            if (opts == null)
            {
                cb.Opts = new List<int> { ResultFlagDto.Select.rfs_id.Value };
                cb.Bs = ModelBs.MakeBs(lDto, new List<ResultFlagDto> { ResultFlagDto.Select });
            }
            else
            {
                List<int> lId = new List<int>();
                foreach (ResultFlagDto dto in opts)
                    lId.Add(dto.rfs_id.Value);
                cb.Opts = lId;
                cb.Bs = ModelBs.MakeBs(lDto, opts);
            }
            if (!string.IsNullOrEmpty(DisplayMember))
                cb.DisplayMember = DisplayMember;
            if (!string.IsNullOrEmpty(DropDownColumns))
                cb.DropDownColumns = DropDownColumns;
            if (!string.IsNullOrEmpty(DropDownColumnsHeaders))
                cb.DropDownColumnsHeaders = DropDownColumnsHeaders;

            return cb;
        }
        /// <summary>
        /// Appends a SET clause to the given INSERT or UPDATE prefix, with every value bound as a
        /// parameter, and adds the WHERE on rfs_id only for updates. Parameters are cleared first
        /// so that values bound for an earlier flag on the same connection do not carry over.
        /// </summary>
        static string SetQuery(ResultFlagDto Dto_, MySqlClientProxy dbSQL, string sQuery, bool fNew)
        {
            dbSQL.ClearParameters();
            sQuery += " Set rfs_code = " + dbSQL.SetAndAdd("@Addr1", Dto_.rfs_code, dbSQL) ;
            sQuery += " ,rfs_description = " + dbSQL.SetAndAdd("@Addr2", Dto_.rfs_description, dbSQL);
            sQuery += " ,rfs_disp = " + dbSQL.SetAndAdd("@loc_city", Dto_.rfs_disp, dbSQL);
            sQuery += " ,rfs_composit = " + dbSQL.SetAndAdd("@lCode", Dto_.rfs_composit, dbSQL);
            sQuery += " ,lastmodified = " + dbSQL.SetAndAdd("@Country", Dto_.lastmodified, dbSQL);
            sQuery += " ,facility = " + dbSQL.SetAndAdd("@Email", Dto_.facility, dbSQL);
            if (!fNew)
                sQuery += " Where rfs_id = " + dbSQL.SetAndAdd("@ID", Dto_.rfs_id, dbSQL);
            return sQuery;
        }
        /// <summary>
        /// Walks the list in order and returns false at the first failed write; the flags before it
        /// are already saved, marked Clean and placed in the cache. Flags in any other state, Delt
        /// included, are skipped.
        /// </summary>
        public static bool InsertOrUpdate(List<ResultFlagDto> lDto)
        {
            using (MySqlClientProxy dbSQL = new MySqlClientProxy())
            {
                int itemCount = lDto.Count;
                for (int i = 0; i < itemCount; i++)
                {
                    ResultFlagDto dto = lDto[i];
                    dbSQL.ClearParameters();
                    switch (dto.Status)
                    {
                        case eStatus.New:
                            dto.rfs_id = dbSQL.Insert(SetQuery(dto, dbSQL, "Insert Into flagstatic ", true));
                            // A negative id from Insert marks failure. The id is already stored on
                            // the flag, and the flag stays New.
                            if (dto.rfs_id < 0)
                                return false;
                            dto.Status = eStatus.Clean;
                            AddPersistent(dto);
                            break;
                        case eStatus.Updt:
                            if (!dbSQL.Update(SetQuery(dto, dbSQL, "Update flagstatic ", false)))
                                return false;
                            dto.Status = eStatus.Clean;
                            UpdatePersistent(dto);
                            break;
                        default:
                            break;
                    }
                }
                return true;
            }
        }

        static void AddPersistent(ResultFlagDto dto_)
        {
            Persistent.Add(dto_);
            // Sorting after every add keeps the cache ordered by code; a null rfs_code can make
            // the comparison throw NullReferenceException.
            Persistent.Sort((x, y) => x.rfs_code.CompareTo(y.rfs_code));
        }
        static void DeletePersistent(ResultFlagDto dto_)
        {
            Persistent.Remove(dto_);
        }
        static void UpdatePersistent(ResultFlagDto dto_)
        {
            // If no cached flag has this id, FindIndex returns -1 and RemoveAt throws
            // ArgumentOutOfRangeException.
            int p = Persistent.FindIndex(i => i.rfs_id == dto_.rfs_id);
            Persistent.RemoveAt(p);
            AddPersistent(dto_);
        }
        public ResultFlagDto Dto { get; set; }
        public List<ResultFlagDto> lDto { get; set; } = new List<ResultFlagDto>();
        /// <summary>
        /// Shared status of the last ReadPersistent; InsertOrUpdate never touches it.
        /// </summary>
        public static DataBaseStatus Status = new DataBaseStatus();
    }

}
