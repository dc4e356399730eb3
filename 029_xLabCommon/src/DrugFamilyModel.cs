/*
 * Keeps a process-wide cache of drugfamily table rows and writes single changes back to that
 * table. ReadPersistent fills the static Persistent list, and the lookup methods search only that
 * list. InsertOrUpdate applies the DTO's eStatus to the table, then patches the list through
 * private helpers that broadcast the Metabolic_Class key. Failures are logged and recorded in the
 * shared static Status instead of being thrown, so callers must check Status after a read or save.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using prineTia.Framework;
using xLab.Enums;

#nullable enable

namespace xLab.Common
{
    public class DrugFamilyModel
    {
        public DrugFamilyDto? Dto { get; set; }

        public static DrugFamilyModel Create() => new DrugFamilyModel();

        /// <summary>
        /// Instance list that Init fills from a DataTable; ReadPersistent copies it into the shared
        /// cache.
        /// </summary>
        public List<DrugFamilyDto> lDto = new List<DrugFamilyDto>();

        #region "Singleton"

        public DrugFamilyModel() : base()
        {

        }

        /// <summary>
        /// Holds the newest lastmodified from the last read that returned rows; it is MinValue
        /// after Reset.
        /// </summary>
        private static DateTime DbLastModified = DateTime.MinValue;

        #endregion

        #region " All/Dto"

        /// <summary>
        /// Empties the cache, so FromId and FromDataRow return null until ReadPersistent runs
        /// again.
        /// </summary>
        public static void Reset()
        {
            DbLastModified = DateTime.MinValue;
            Persistent.Clear();
        }


        public static List<DrugFamilyDto> ReadPersistent()
        {
            try
            {
                // Status is replaced at the start of each read, which clears an Error left by
                // earlier calls.
                Status = new DataBaseStatus();

                using MySqlClient.MySqlClientProxy dbSQL = new MySqlClient.MySqlClientProxy();

                DrugFamilyModel M_ = new DrugFamilyModel();

                string sQuery = "Select * From drugfamily Order By drgf_name";
                DataTable dt = dbSQL.DtQuery(sQuery);

                // With zero rows the cache is left as it was, and the old entries are still
                // returned.
                if (dt.Rows.Count > 0)
                {
                    object max = dt.Compute("MAX(lastmodified)", null);
                    // Compute yields DBNull when every lastmodified is null, and the current time
                    // is used then.
                    DbLastModified = (max == DBNull.Value) ? DateTime.Now : (DateTime)max;

                    M_.Init(dt);
                    Persistent = M_.lDto.ToList();
                }

                // The cache itself stays in name order from the query; only the returned copy is
                // sorted by drgf_order.
                return Persistent.OrderBy(x => x.drgf_order).ToList();
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "DrugFamilyModel-Persistent", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "DrugFamilyModel-Persistent, " + ex.Message;
                // On failure Persistent keeps its previous contents; only the returned list is
                // empty.
                return new List<DrugFamilyDto>();
            }
        }

        #endregion

        #region " FromDataRow/Id/Value"

        public static DrugFamilyDto? FromDataRow(DataRow dr)
        {
            // Uses only the row's drgf_idx column to find the cached entry, and returns null when
            // no cached entry has that id.
            return Persistent.Find(p => p.drgf_idx == dr.ToInt("drgf_idx", true));
        }

        public static DrugFamilyDto? FromId(int? id_)
        {
            return Persistent.Find(df => df.drgf_idx == id_);
        }

        #endregion


        #region " ToDataTable"
        public static DataTable ToDataTable(string name = "")
        {
            return Persistent.ToDataTable(name);
        }


        #endregion

        #region " Set/AfterSet"

        #endregion

        #region " InsertOrUpdate/isReferenced/CheckExists/Delete"

        /// <summary>
        /// Status is not reset here, so an Error from an earlier call stays visible after a
        /// successful save. Statuses not handled by the switch, such as Normal, change nothing.
        /// </summary>
        public static void InsertOrUpdate(DrugFamilyDto dto_)
        {
            try
            {
                using MySqlClient.MySqlClientProxy dbSQL = new MySqlClient.MySqlClientProxy();

                switch (dto_.Status)
                {
                    case eStatus.New:
                        // lastmodified must be stamped before SetQuery, because SetQuery writes
                        // the DTO's current value into the statement.
                        dto_.lastmodified = DateTime.Now;
                        // The id returned by Insert becomes the key that the cache and later
                        // updates use; a negative value counts as failure.
                        dto_.drgf_idx = dbSQL.Insert(SetQuery(dto_, dbSQL, "Insert Into drugfamily ", true));
                        if (dto_.drgf_idx < 0) throw new Exception("Failed to Insert Drug Class: " + dto_.drgf_name);
                        dto_.Status = eStatus.Normal;
                        AddPersistent(dto_);
                        break;
                    case eStatus.Modified:
                        dto_.lastmodified = DateTime.Now;
                        if (!dbSQL.Update(SetQuery(dto_, dbSQL, "Update drugfamily ", false))) throw new Exception("Failed to Update Drug Class: " + dto_.drgf_name);
                        dto_.Status = eStatus.Normal;
                        // If the id is missing from the cache, FindIndex returns -1 and RemoveAt
                        // throws. The catch then reports Error even though the table row was
                        // already changed.
                        UpdatePersistent(dto_);
                        break;
                    case eStatus.Deleted:
                        if (!dbSQL.Delete("Delete from drugfamily Where drgf_idx = " + dbSQL.SetAndAdd("@IDX", dto_.drgf_idx))) throw new Exception("Failed to Insert Drug Class: " + dto_.drgf_name);
                        // The row is removed from the table before the cache entry is removed.
                        DeletePersistent(dto_);
                        break;
                }
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "DrugFamilyModel-Persistent", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "DrugFamilyModel-Persistent, " + ex.Message;
            }
        }


        private static string SetQuery(DrugFamilyDto Dto_, MySqlClient.MySqlClientProxy dbSQL, string sQuery, bool fNew)
        {

            // Clears earlier parameters so that only the ones added below go with this statement.
            dbSQL.ClearParameters();

            sQuery += " Set drgf_name = " + dbSQL.SetAndAdd("@Name", Dto_.drgf_name!);
            sQuery += ",drgf_order = " + dbSQL.SetAndAdd("@Order", Dto_.drgf_order);
            sQuery += ",lastmodified = " + dbSQL.SetAndAdd("@LastModified", Dto_.lastmodified);

            // Inserts get no Where clause. An update comes out as "Update drugfamily  Set
            // drgf_name = ...,drgf_order = ...,lastmodified = ... Where drgf_idx = ...", with each
            // value supplied by a SetAndAdd call.
            if (!fNew) sQuery += " Where drgf_idx = " + dbSQL.SetAndAdd("@IDX", Dto_.drgf_idx!);

            return sQuery;
        }

        private static void AddPersistent(DrugFamilyDto dto_)
        {
            Persistent.Add(dto_);
            // Re-sorts the whole list by name after each add; a cached entry with a null name
            // makes the comparison throw.
            Persistent.Sort((x, y) => x.drgf_name!.CompareTo(y.drgf_name));
            // Listeners are notified after every add, including the re-add inside
            // UpdatePersistent.
            PersistentBroadcast.Broadcast(kvPersistent.Metabolic_Class);
        }

        private static void DeletePersistent(DrugFamilyDto dto_)
        {
            Persistent.Remove(dto_);
            PersistentBroadcast.Broadcast(kvPersistent.Metabolic_Class);
        }

        private static void UpdatePersistent(DrugFamilyDto dto_)
        {
            // Matches by id rather than by reference, so a different object with the same id
            // replaces the cached one.
            int idx = Persistent.FindIndex(i => i.drgf_idx == dto_.drgf_idx);
            Persistent.RemoveAt(idx);
            AddPersistent(dto_);
        }




        #endregion
        #region "Memory"

        /// <summary>
        /// Shared by all callers and replaced wholesale on each read that returns rows. Drug orders
        /// resolve DrugFamily from this list, so families must be loaded first.
        /// </summary>
        public static List<DrugFamilyDto> Persistent = new List<DrugFamilyDto>();

        public static DataBaseStatus Status = new DataBaseStatus();

        #endregion
        #region "Error/Status"



        #endregion


    }
}
#nullable disable
