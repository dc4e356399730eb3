/*
 * Keeps a static in-memory cache of drug rows, read from drugstatic joined to resultstatic, and
 * keeps it in step with single-row writes. ReadPersistent fills Persistent through an instance's
 * lDto. FromId and FromRid search the cache. InsertOrUpdate writes one DrugsDto according to its
 * Status and then adds, replaces or removes it in the cache, broadcasting ePainManagementModel
 * after each cache change. Status is shared by both database calls and describes only the most
 * recent one.
 */
using static MySqlClient.MySqlClientProxy;
using prineTia.Framework;
using MySqlClient;
using System.Collections.Generic;
using System;
using System.Data;
using System.Linq;
using xLab.Enums;

namespace xLab.Common
{
    public class PainManagementModel 
    {

        #region Read Persitent

        /// <summary>
        /// Reset to DateTime.MinValue at the start of every read, then set to the latest
        /// lastmodified among the rows, or to the current time when no row has one.
        /// </summary>
        private static DateTime DbLastModified = DateTime.MinValue;
        /// <summary>
        /// A successful read assigns a new list here, so a caller holding the old list no longer
        /// sees later cache changes.
        /// </summary>
        public static List<DrugsDto> Persistent = new List<DrugsDto>();
        /// <summary>
        /// A new instance is created at the start of ReadPersistent and InsertOrUpdate, and it is
        /// set to Error with the message only when that call throws.
        /// </summary>
        public static DataBaseStatus Status = new DataBaseStatus();
        /// <summary>
        /// Clears the existing list in place, unlike ReadPersistent, which swaps in a new one.
        /// </summary>
        public static void Reset()
        {
            DbLastModified = DateTime.MinValue;
            Persistent.Clear();
        }
     
        /// <summary>
        /// Runs the full query on every call, with no lastmodified filter, and orders rows by
        /// sdrug_idx. On an exception it returns a fresh empty list and leaves Persistent as it
        /// was.
        /// </summary>
        public static List<DrugsDto> ReadPersistent()
        {

            try
            {
                Status = new DataBaseStatus();
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    PainManagementModel model = new PainManagementModel();

             
                    DbLastModified = DateTime.MinValue;

                    DataTable dataTable = dbSQL.DtQuery($@"SELECT rs.rs_code, rs.rs_name,
                    ds.*
                    FROM drugstatic ds
                    LEFT JOIN resultstatic rs ON rs.rs_id = ds.sdrug_rsid
                    ORDER BY ds.sdrug_idx ");

                    if (dataTable.Rows.Count > 0)
                    {
                        // Compute gives DBNull when the table has rows but every lastmodified is
                        // null.
                        object lastModifiedObj = dataTable.Compute("MAX(lastmodified)", null);

                        // The cast assumes the column comes back as DateTime.
                        DbLastModified = lastModifiedObj == DBNull.Value ? DateTime.Now : (DateTime)lastModifiedObj;

                        model.Init(dataTable);
                    }
                    // With no rows, lDto stays empty, so the cache becomes an empty list.
                    Persistent = model.lDto.ToList();
                    return Persistent;
                }
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "PainManagementModel-Persistent", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "PainManagementModel-Persistent, " + ex.Message;
                return new List<DrugsDto>();
            }
     
        }

        /// <summary>
        /// With fRead set, the cache is reloaded first. Find returns the default value when no drug
        /// has that index.
        /// </summary>
        public static DrugsDto FromId(int? Id_, bool fRead = false)
        {
            if (fRead) ReadPersistent();
            return Persistent.Find(d => d.sdrug_idx == Id_);
        }

        /// <summary>
        /// Searches the cache without reloading it and returns the first drug with that result id
        /// when several share one.
        /// </summary>
        public static DrugsDto FromRid(int? Rid_)
        {
                    return Persistent.Find(r => r.sdrug_rsid == Rid_);
        }

        #endregion

        #region Basic functions

        public DrugsDto Dto
        { get; set; }

        public static PainManagementModel Create()
        { return new PainManagementModel(); }

        #endregion
        #region Persitent
        public List<DrugsDto> lDto = new List<DrugsDto>();

        #endregion


        #region DbOperations

        /// <summary>
        /// Stamps lastmodified before writing and returns sdrug_idx, or null after an exception. A
        /// Status other than New, Modified or Deleted makes no database call.
        /// </summary>
        public static int? InsertOrUpdate(DrugsDto dto_)
        {
            try
            {
                Status = new DataBaseStatus();
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    dto_.lastmodified = DateTime.Now;

                    switch (dto_.Status)
                    {
                        case eStatus.New:

                            // SetQuery with fNew leaves out the WHERE clause. Status becomes Ok
                            // only for a positive returned id, but the DTO is cached in both
                            // cases.
                            dto_.sdrug_idx = dbSQL.Insert(SetQuery(dto_, dbSQL, $@"Insert Into drugstatic ", true));
                            if (dto_.sdrug_idx > 0) dto_.Status = eStatus.Ok;
                            AddPersistent(dto_);
                            break;
                        case eStatus.Modified:
                            // A false result leaves Status at Modified and the cache untouched.
                            if (dbSQL.Update(SetQuery(dto_, dbSQL, $@"Update drugstatic ")))
                            {
                                dto_.Status = eStatus.Ok;
                                UpdatePersistent(dto_);
                            }
                            break;
                        case eStatus.Deleted:
                            // The cache entry is removed with List.Remove, which compares entries
                            // using DrugsDto's Equals.
                            if (dbSQL.Delete($"Delete From drugstatic Where sdrug_idx = " + dbSQL.SetAndAdd("@IDX", dto_.sdrug_idx))) DeletePersistent(dto_);
                            break;
                    }
                    return dto_.sdrug_idx;
                }
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "PainManagementModel-InsertOrUpdate", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "PainManagementModel-InsertOrUpdate, " + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Appends a SET list of every writable column to sQuery and registers each value as a
        /// named parameter on dbSQL. The WHERE on sdrug_idx is added only for updates.
        /// </summary>
        private static string SetQuery(DrugsDto Dto, MySqlClientProxy dbSQL, string sQuery, bool fNew = false)
        {
            sQuery += " Set sdrug_rsid = " + dbSQL.SetAndAdd("@Rsid", Dto.sdrug_rsid);
            sQuery += ",sdrug_detectionwin = " + dbSQL.SetAndAdd("@DectWin", Dto.sdrug_detectionwin);
            sQuery += ",sdrug_noana_rx = " + dbSQL.SetAndAdd("@NoAna", Dto.sdrug_noana_rx);
            sQuery += ",sdrug_norx_ana = " + dbSQL.SetAndAdd("@NoRs", Dto.sdrug_norx_ana);
            sQuery += ",sdrug_drgf_idx = " + dbSQL.SetAndAdd("@FamIdx", Dto.sdrug_drgf_idx);
            sQuery += ",sdrug_dectrnglow = " + dbSQL.SetAndAdd("@DWlow", Dto.sdrug_dectrnglow);
            sQuery += ",sdrug_dectrnghigh = " + dbSQL.SetAndAdd("@DWhigh", Dto.sdrug_dectrnghigh);
            sQuery += ",sdrug_isparent = " + dbSQL.SetAndAdd("@Parent", Dto.sdrug_isparent);
            sQuery += ",sdrug_hrs = " + dbSQL.SetAndAdd("@Hrs", Dto.sdrug_hrs);
            sQuery += ",sdrug_order = " + dbSQL.SetAndAdd("@Order", Dto.sdrug_order);
            sQuery += ",lastmodified = " + dbSQL.SetAndAdd("@lastmodified", Dto.lastmodified);
            if (!fNew) sQuery += " Where sdrug_idx = " + dbSQL.SetAndAdd("@IDX", Dto.sdrug_idx);
            return sQuery;
        }


        #endregion

        #region Persistent Operations
        /// <summary>
        /// Every cache change broadcasts the same key, so listeners learn that the cache changed
        /// but not which drug.
        /// </summary>
        private static void AddPersistent(DrugsDto dto_)
        {
            Persistent.Add(dto_);
            PersistentBroadcast.Broadcast(kvPersistent.ePainManagementModel);
        }

        private static void DeletePersistent(DrugsDto dto_)
        {
            Persistent.Remove(dto_);
            PersistentBroadcast.Broadcast(kvPersistent.ePainManagementModel);
        }

        /// <summary>
        /// Replaces by index, so the updated drug moves to the end of the list and the cache no
        /// longer follows sdrug_idx order. FindIndex gives -1 when the index is absent, and
        /// the drug is then only added.
        /// </summary>
        private static void UpdatePersistent(DrugsDto dto_)
        {
            int index = Persistent.FindIndex(i => i.sdrug_idx == dto_.sdrug_idx);
            if (index >= 0) Persistent.RemoveAt(index);
            AddPersistent(dto_);
        }


        #endregion


    }
}
