/*
 * Keeps a process-wide cache of m_smear rows, loaded by ReadPersistent and looked up by Read,
 * ReadByCode and ById. InsertOrUpdate writes DTO changes back to the table. After each write it
 * patches the static Persistent list and broadcasts the MicroSmear key. The Init extension turns
 * query rows into DTOs already marked Persisted. Lookups such as ById return nothing until
 * ReadPersistent has run.
 */
using MySqlClient;
using static xLab.Common.QSCommonEnv;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using prineTia.Framework;
using xLab.Enums;

namespace xLab.Common.Models
{
    public static class MicroSmearModelExtensions
    {
        /// <summary>
        /// Appends one DTO per row to the model's lDto without clearing it first, so calling it
        /// twice on the same model duplicates the rows. Every DTO starts as Persisted because it
        /// came straight from the table.
        /// </summary>
        public static void Init(this MicroSmearModel model_, DataTable dt_)
        {
            foreach (DataRow dtRow in dt_.Rows)
            {
                model_.lDto.Add(new MicroSmearDto
                {
                    smr_idx = dtRow.ToInt("smr_idx", true),
                    smr_code = dtRow.ToDbString("smr_code"),
                    smr_name = dtRow.ToDbString("smr_name"),
                    smr_class = dtRow.ToDbString("smr_class"),
                    lastmodified = dtRow.DbToDateTime("lastmodified"),
                    Status = eStatus.Persisted
                });
            }
        }
    }

    public class MicroSmearDto
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        int? atn = null;
        public int? smr_idx { get => atn; set => atn = value; }

        public string smr_code { get; set; } = string.Empty;
        public string smr_name { get; set; } = string.Empty;
        public string smr_class { get; set; } = string.Empty;

        /// <summary>
        /// DateTime.MinValue marks a DTO whose change time has not been read or stamped yet.
        /// </summary>
        public DateTime lastmodified { get; set; } = DateTime.MinValue;

        //non-DTO
        public eStatus Status { get; set; } = eStatus.New;
    }

    public class MicroSmearModel
    {
        public MicroSmearDto Dto { get; set; }
        public static List<MicroSmearDto> Persistent = new List<MicroSmearDto>();

        /// <summary>
        /// Replaces Persistent with a copy of the rows read in smr_code order. An empty table gives
        /// an empty cache and keeps DbLastModified. A failure is logged and returns a fresh empty
        /// list, while the previous cache stays in place.
        /// </summary>
        public static List<MicroSmearDto> ReadPersistent()
        {
            try
            {
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    MicroSmearModel Model = new MicroSmearModel();
                    string qString_ = @"
SELECT
    *
FROM
    m_smear
ORDER BY smr_code";

                    DataTable dTable_ = dbSQL.DtQuery(qString_);
                    if (dTable_.Rows.Count > 0)
                    {
                        // When every lastmodified is null, Compute yields DBNull and the current
                        // time is stored instead.
                        object dt = dTable_.Compute("MAX(lastmodified)", null);
                        DbLastModified = dt == DBNull.Value ? DateTime.Now : (DateTime)dt;
                        Model.Init(dTable_);
                    }

                    Persistent = Model.lDto.ToList();
                    return Persistent;
                }
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "TestModel-Persistent", ex.Message);
                return new List<MicroSmearDto>();
            }
        }

        /// <summary>
        /// Hands out the live cache rather than a copy, so edits by the caller change it for all
        /// readers.
        /// </summary>
        public static List<MicroSmearDto> Read()
        {
            return Persistent;
        }

        public static MicroSmearDto ReadByCode(string code_)
        {
            return Persistent.Find(p => p.smr_code == code_);
        }

        /// <summary>
        /// A null idx_ matches the first cached entry whose smr_idx is also null; no match returns
        /// null.
        /// </summary>
        public static MicroSmearDto ById(int? idx_)
        {
            return Persistent.Find(p => p.smr_idx == idx_);
        }

        public List<MicroSmearDto> lDto = new List<MicroSmearDto>();
        public static MicroSmearModel Create() => new MicroSmearModel();
        static DateTime DbLastModified = DateTime.MinValue;

        public MicroSmearModel() { }

        #region INSERT OR UPDATE

        /// <summary>
        /// Builds the SET list for both INSERT and UPDATE, passing each column through SetAndAdd.
        /// Parameters are cleared first because the list overload reuses one proxy for several
        /// DTOs. Only an update (fNew false) adds the WHERE on smr_idx, so an insert sets every
        /// listed column and lets the database assign the key.
        /// </summary>
        private static string SetQuery(MicroSmearDto Dto_,
                                              MySqlClientProxy dbSQL,
                                              string qString_,
                                              bool fNew)
        {
            dbSQL.ClearParameters();

            qString_ += " Set smr_code = " + dbSQL.SetAndAdd("@Code", Dto_.smr_code, dbSQL);
            qString_ += " ,smr_name =  " + dbSQL.SetAndAdd("@Name", Dto_.smr_name, dbSQL);
            qString_ += " ,smr_class =  " + dbSQL.SetAndAdd("@Class", Dto_.smr_class, dbSQL);
            qString_ += " ,lastmodified =  " + dbSQL.SetAndAdd("@DTlastmodified", Dto_.lastmodified, dbSQL);

            if (!fNew)
                qString_ += " Where smr_idx = " + dbSQL.SetAndAdd("@IDX", Dto_.smr_idx, dbSQL);

            return qString_;
        }

        /// <summary>
        /// Re-sorting after the add keeps the same smr_code order that the load query returns. Any
        /// entry with a null smr_code can make the comparison throw.
        /// </summary>
        static void AddPersistent(MicroSmearDto dto_)
        {
            MicroSmearModel.Persistent.Add(dto_);

            MicroSmearModel.Persistent.Sort((x, y) => x.smr_code.CompareTo(y.smr_code));

            PersistentBroadcast.Broadcast(kvPersistent.MicroSmear);
        }

        /// <summary>
        /// MicroSmearDto has no Equals override, so only the very instance held in the cache is
        /// removed. Any other object leaves the cache unchanged but still triggers the broadcast.
        /// </summary>
        static void DeletePersistent(MicroSmearDto dto_)
        {
            MicroSmearModel.Persistent.Remove(dto_);

            PersistentBroadcast.Broadcast(kvPersistent.MicroSmear);
        }

        static void UpdatePersistent(MicroSmearDto dto_)
        {
            // The entry is matched by smr_idx, the key the database update uses, so an edited
            // code still finds it.
            int idx = MicroSmearModel.Persistent.FindIndex(i => i.smr_idx == dto_.smr_idx);
            // Re-adding rather than replacing in place lets AddPersistent restore the order after
            // smr_code edits.
            MicroSmearModel.Persistent.RemoveAt(idx);
            AddPersistent(dto_);
        }

        /// <summary>
        /// Acts on New, Changed and Deleted; for any other Status nothing is written and the result
        /// is true. Each failure raises an exception that is logged and turned into false, so
        /// callers only see the boolean.
        /// </summary>
        static bool InsertOrUpdate(MySqlClientProxy dbSQL, MicroSmearDto dto_)
        {
            try
            {
                switch (dto_.Status)
                {
                    case eStatus.New:

                        // The stamp is set before SetQuery so the stored lastmodified and the
                        // cached DTO agree.
                        dto_.lastmodified = DateTime.Now;
                        dto_.smr_idx = (int?)dbSQL.Insert(SetQuery(dto_, dbSQL, "Insert Into m_smear ", true));

                        // A null or negative key from Insert is treated as a failed insert.
                        if (dto_.smr_idx == null || dto_.smr_idx < 0)
                            throw new Exception(string.Format("Failed to Insert: {0}", dto_.smr_idx));

                        // Status changes and the cache is updated only once the insert has
                        // succeeded.
                        dto_.Status = eStatus.Persisted;
                        AddPersistent(dto_);
                        break;

                    case eStatus.Changed:

                        dto_.lastmodified = DateTime.Now;

                        if (!dbSQL.Update(SetQuery(dto_, dbSQL, "Update m_smear ", false)))
                            throw new Exception(string.Format("Failed to Update: {0}", dto_.smr_idx));

                        dto_.Status = eStatus.Persisted;
                        UpdatePersistent(dto_);
                        break;

                    case eStatus.Deleted:

                        if (!dbSQL.Delete(string.Format("Delete From m_smear Where smr_idx = {0}", dto_.smr_idx)))
                            throw new Exception(string.Format("Failed to Delete: {0}", dto_.smr_idx));

                        // The DTO keeps Status Deleted after removal.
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

        public static bool InsertOrUpdate(MicroSmearDto dto_)
        {
            using (MySqlClientProxy dbSQL = new MySqlClientProxy())
            {
                return InsertOrUpdate(dbSQL, dto_);
            }
        }

        /// <summary>
        /// One proxy serves the whole list. Processing halts at the first failure, and rows already
        /// handled stay written and cached. An empty list returns true.
        /// </summary>
        public static bool InsertOrUpdate(List<MicroSmearDto> ldto_)
        {
            using (MySqlClientProxy dbSQL = new MySqlClientProxy())
            {
                foreach (MicroSmearDto dto in ldto_)
                {
                    if (!InsertOrUpdate(dbSQL, dto)) return false;
                }
            }

            return true;

        }

        #endregion
    }
}
