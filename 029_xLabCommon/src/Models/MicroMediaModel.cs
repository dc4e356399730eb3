/*
 * Keeps an in-memory cache of m_media rows, sorted by code, in the static Persistent list and
 * writes media changes back to MySQL. ReadPersistent replaces the cache from the database. Read
 * and the lookups serve only from the cache, so nothing is found before ReadPersistent has run.
 * Each successful insert, update or delete also edits the cache in place and broadcasts
 * kvPersistent.MediaType through PersistentBroadcast.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using MySqlClient;

using prineTia.Framework;

using xLab.Enums;

namespace xLab.Common.Models
{
    /// <summary>
    /// One m_media row. Status tells InsertOrUpdate which statement to run, and a newly constructed
    /// object starts as New.
    /// </summary>
    public class MicroMediaDto
    {
        public int? m_idx { get; set; }
        public string m_code { get; set; } = string.Empty;
        public string m_name { get; set; } = string.Empty;
        public DateTime lastmodified { get; set; } = DateTime.MinValue;
        public eStatus Status { get; set; } = eStatus.New;
    }
    public static class MicroMediaModelExtensions
    {
        public static void Init(this MicroMediaModel model_, DataTable dt_)
        {
            // Appends one DTO per table row to lDto without clearing the list first, and marks
            // each DTO InSync because it mirrors the database.
            foreach (DataRow rData in dt_.Rows)
            {
                model_.lDto.Add(new MicroMediaDto
                {
                    m_idx = rData.ToInt("m_idx"),
                    m_code = rData.ToDbString("m_code"),
                    m_name = rData.ToDbString("m_name"),
                    lastmodified = rData.DbToDateTime("lastmodified"),
                    Status = eStatus.InSync
                });
            }
        }
    }
    public class MicroMediaModel
    {
        public MicroMediaDto Dto { get; set; }

        public List<MicroMediaDto> lDto = new List<MicroMediaDto>();
        public static MicroMediaModel Create()
        {
            return new MicroMediaModel();
        }


        #region Persistency

        /// <summary>
        /// Shared by every caller in the process. ReadPersistent swaps in a new list, while the
        /// write methods change the existing list in place.
        /// </summary>
        public static List<MicroMediaDto> Persistent = new List<MicroMediaDto>();
        private static DateTime DbLastModified = DateTime.MinValue;

        /// <summary>
        /// Loads all media ordered by m_code, records the newest lastmodified in DbLastModified,
        /// and replaces Persistent with the loaded rows. An empty table gives an empty cache and
        /// leaves DbLastModified as it was. On an error the failure is logged, an empty list is
        /// returned, and Persistent keeps its old contents.
        /// </summary>
        public static List<MicroMediaDto> ReadPersistent()
        {
            try
            {
                using (MySqlClient.MySqlClientProxy dbSQL = new MySqlClient.MySqlClientProxy())
                {
                    MicroMediaModel model = new MicroMediaModel();
                    string query = $@"
SELECT
    *
FROM
    m_media
ORDER BY m_code";
                    DataTable dt = dbSQL.DtQuery(query);
                    if (dt.Rows.Count > 0)
                    {
                        var maxModified = dt.Compute("MAX(lastmodified)", null);
                        // MAX over a column that holds only nulls yields DBNull, and in that case
                        // the current time is stored instead.
                        DbLastModified = maxModified == System.DBNull.Value ? DateTime.Now : (DateTime)maxModified;
                        model.Init(dt);
                    }

                    Persistent = model.lDto.ToList();
                    return Persistent;
                }
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "TestModel-Persistent", ex.Message);
                return new List<MicroMediaDto>();
            }
        }
        /// <summary>
        /// Returns the cache list itself rather than a copy, so callers see later edits to the
        /// cache.
        /// </summary>
        public static List<MicroMediaDto> Read()
        {
            return Persistent;
        }

        public static MicroMediaDto FromIdx(int? idx_)
        {
            // List.Find returns null when no entry matches, and a null idx_ matches entries whose
            // m_idx is null.
            return Persistent.Find(p => p.m_idx == idx_);
        }
        public static MicroMediaDto FromCode(string code_)
        {
            return Persistent.Find(p => p.m_code == code_);
        }

        /// <summary>
        /// Stamps lastmodified before building the query, so the database row and the cached object
        /// carry the same time. The cache is edited only after the database call succeeds. Any
        /// failure, including a thrown one, is logged and reported as false.
        /// </summary>
        private static bool InsertOrUpdate(MySqlClient.MySqlClientProxy dbSQL, MicroMediaDto dto_)
        {
            try
            {
                switch (dto_.Status)
                {
                    case eStatus.New:
                        dto_.lastmodified = DateTime.Now;
                        dto_.m_idx = dbSQL.Insert(SetQuery(dto_, dbSQL, "Insert Into m_media ", true));
                        if (dto_.m_idx < 0) { throw new Exception($"Failed to Insert: {dto_.m_idx}"); }

                        dto_.Status = eStatus.InSync;

                        AddPersistent(dto_);
                        break;
                    case eStatus.Modified:
                        dto_.lastmodified = DateTime.Now;

                        if (!dbSQL.Update(SetQuery(dto_, dbSQL, "Update m_media ", false)))
                        {
                            throw new Exception($"Failed to Update: {dto_.m_idx}");
                        }

                        dto_.Status = eStatus.InSync;

                        UpdatePersistent(dto_);
                        break;
                    // List.Remove below compares by reference because MicroMediaDto does not
                    // override Equals, so only this same instance is dropped from Persistent.
                    case eStatus.Deleted:
                        if (!dbSQL.Delete(string.Format("Delete From m_media Where m_idx = {0}", dto_.m_idx)))
                        {
                            throw new Exception("Failed to Delete: " + dto_.m_code);
                        }

                        DeletePersistent(dto_);
                        break;
                }
                return true;
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "BillingTypeModel-InsertOrUpdate", ex.Message);
                return false;
            }
        }
        public static bool InsertOrUpdate(MicroMediaDto dto_)
        {
            using (MySqlClient.MySqlClientProxy dbSQL = new MySqlClient.MySqlClientProxy())
            {
                return InsertOrUpdate(dbSQL, dto_);
            }
        }
        /// <summary>
        /// Writes all items over one connection and stops at the first failure, returning false;
        /// items already written stay written and cached.
        /// </summary>
        public static bool InsertOrUpdate(List<MicroMediaDto> ldto_)
        {
            using (MySqlClient.MySqlClientProxy dbSQL = new MySqlClient.MySqlClientProxy())
            {
                foreach (MicroMediaDto dto in ldto_)
                {
                    if (!InsertOrUpdate(dbSQL, dto)) { return false; }
                }
            }
            return true;
        }
        /// <summary>
        /// For an insert the Where on m_idx is left off, which gives an INSERT ... SET statement.
        /// </summary>
        private static string SetQuery(MicroMediaDto Dto_, MySqlClient.MySqlClientProxy dbSQL, string qString_, bool fNew)
        {
            dbSQL.ClearParameters();
            qString_ = qString_ + " Set m_code = " + dbSQL.SetAndAdd("@Code", Dto_.m_code, dbSQL);
            qString_ = qString_ + " ,m_name =  " + dbSQL.SetAndAdd("@Name", Dto_.m_name, dbSQL);
            qString_ = qString_ + " ,lastmodified =  " + dbSQL.SetAndAdd("@DTlastmodified", Dto_.lastmodified, dbSQL);

            if (!fNew) qString_ = qString_ + " Where m_idx = " + dbSQL.SetAndAdd("@IDX", Dto_.m_idx, dbSQL);

            return qString_;
        }

        private static void AddPersistent(MicroMediaDto dto_)
        {
            Persistent.Add(dto_);
            // Re-sorting keeps Persistent in m_code order, the same order ReadPersistent loads it
            // in.
            Persistent.Sort((x, y) => x.m_code.CompareTo(y.m_code));

            PersistentBroadcast.Broadcast(kvPersistent.MediaType);
        }
        private static void DeletePersistent(MicroMediaDto dto_)
        {
            Persistent.Remove(dto_);

            PersistentBroadcast.Broadcast(kvPersistent.MediaType);
        }
        private static void UpdatePersistent(MicroMediaDto dto_)
        {
            // Removes the cached entry with the same m_idx and then adds the passed object in its
            // place, re-sorted in case m_code changed.
            int indx = Persistent.FindIndex(i => i.m_idx == dto_.m_idx);
            Persistent.RemoveAt(indx);

            AddPersistent(dto_);
        }

        #endregion

    }
}
