/*
 * Caches drugorder rows, each linking a drug family (class_idx) to a metabolite at a position, and
 * saves single changes. ReadPersistent loads the static Persistent list, and FromMetabolite and
 * FromClass filter it. InsertOrUpdate writes a New or Modified DTO, patches the list and, unless
 * told not to, broadcasts MetabolicOrder once at the end. Errors are logged into the shared Status
 * instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using prineTia.Framework;
using xLab.Enums;

namespace xLab.Common
{
    public class DrugOrderModel
    {

        public DrugOrderDto? Dto { get; set; }
        public static DrugOrderModel Create() => new DrugOrderModel();

        public List<DrugOrderDto> lDto = new List<DrugOrderDto>();

        #region "Singleton"

        public DrugOrderModel() : base()
        {

        }

        private static DateTime DbLastModified = DateTime.MinValue;

        #endregion

        #region " All/Dto"

        /// <summary>
        /// Only resets the timestamp; unlike the family model, the cached list is kept.
        /// </summary>
        public static void Reset()
        {
            DbLastModified = DateTime.MinValue;
        }

        public static DrugOrderDto? FromId(int idx_)
        {
            return Persistent.Find(p => p.idx == idx_);
        }


        public static List<DrugOrderDto> ReadPersistent()
        {
            try
            {
                Status = new DataBaseStatus();

                using MySqlClient.MySqlClientProxy dbSQL = new MySqlClient.MySqlClientProxy();

                DrugOrderModel M_ = new DrugOrderModel();

                // order is a reserved word in SQL, so the column name is backquoted.
                string sQuery = "Select * From drugorder Order By `order`";
                DataTable dt = dbSQL.DtQuery(sQuery);

                if (dt.Rows.Count > 0)
                {
                    object? max = dt.Compute("MAX(lastmodified)", null);
                    DbLastModified = (max == DBNull.Value) ? DateTime.Now : (DateTime)max;

                    M_.Init(dt);
                    Persistent = M_.lDto.ToList();
                }

                // Returns the cache list itself, so any change a caller makes to it changes the
                // cache too.
                return Persistent;
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "DrugOrderModel-Persistent", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "DrugOrderModel-Persistent, " + ex.Message;
                return new List<DrugOrderDto>();
            }
        }


        #endregion

        #region " FromDataRow/Id/Value"

        public static List<DrugOrderDto> FromMetabolite(int? idx_, bool fRead = false)
        {
            // Read errors are swallowed into Status, so the filter still runs on whatever the
            // cache holds.
            if (fRead) ReadPersistent();
            return Persistent.FindAll(d => d.Metabolite_idx == idx_);
        }

        public static List<DrugOrderDto> FromClass(DrugFamilyDto Dto_)
        {
            List<DrugOrderDto> lRv = Persistent.FindAll(d => d.class_idx == Dto_.drgf_idx);
            // OrderBy puts entries with a null Order first.
            return lRv.OrderBy(x => x.Order).ToList();
        }


        #endregion


        #region " ToDataTable"



        #endregion

        #region " Set/AfterSet"

        #endregion

        #region " InsertOrUpdate/isReferenced/CheckExists/Delete"

        /// <summary>
        /// Pass fBroadCast false to save several orders and broadcast once afterwards. Deleted or
        /// Normal DTOs do nothing and trigger no broadcast.
        /// </summary>
        public static void InsertOrUpdate(DrugOrderDto dto_, bool fBroadCast = true)
        {
            try
            {
                bool acted = false;

                using (MySqlClient.MySqlClientProxy dbSQL = new MySqlClient.MySqlClientProxy())
                {

                    switch (dto_.Status)
                    {
                        case eStatus.New:
                            // SetQuery writes DateTime.Now as lastmodified but leaves the DTO's
                            // own lastmodified unchanged, so the cached copy keeps its old value.
                            dto_.idx = dbSQL.Insert(SetQuery(dto_, "Insert Into drugorder ", dbSQL, true));
                            if (dto_.idx < 0) throw new Exception("Failed to Insert: ");

                            // The DTO enters the cache while its Status is still New and becomes
                            // Normal just after.
                            AddPersistent(dto_);
                            dto_.Status = eStatus.Normal;
                            acted = true;
                            break;
                        case eStatus.Modified:
                            if (!dbSQL.Update(SetQuery(dto_, "Update drugorder ", dbSQL, false))) throw new Exception("Failed to Delete: ");

                            UpdatePersistent(dto_);
                            dto_.Status = eStatus.Normal;
                            acted = true;
                            break;
                    }
                }

                // Runs after the proxy is disposed, and only when a row was actually written.
                if (acted && fBroadCast) PersistentBroadcast.Broadcast(kvPersistent.MetabolicOrder);
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "DrugOrderModel-InsertOrUpdate", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "DrugOrderModel- InsertOrUpdate, " + ex.Message;
            }
        }

        private static string SetQuery(DrugOrderDto Dto_, string sQuery, MySqlClient.MySqlClientProxy dbSQL, bool fNew)
        {
            sQuery += " Set class_idx = " + dbSQL.SetAndAdd("@Class", Dto_.class_idx);
            sQuery += " ,`Metabolite_idx` = " + dbSQL.SetAndAdd("@Met", Dto_.Metabolite_idx);
            sQuery += " ,`Order` = " + dbSQL.SetAndAdd("@Order", Dto_.Order);
            sQuery += " ,`lastmodified` = " + dbSQL.SetAndAdd("@xLastModified", DateTime.Now);

            // Only updates get a Where clause keyed on idx; inserts take their id from Insert.
            if (!fNew) sQuery += " Where idx = " + dbSQL.SetAndAdd("@xIDX", Dto_.idx);

            return sQuery;
        }


        private static void AddPersistent(DrugOrderDto dto_)
        {
            Persistent.Add(dto_);
            // Sorts by Order value, and a null Order throws. List.Sort is unstable, so entries
            // with equal Order can change places.
            Persistent.Sort((x, y) => { return x.Order!.Value.CompareTo(y.Order!.Value); });
        }

        private static void DeletePersistent(DrugOrderDto dto_)
        {
            // Removes the entry from the cache without broadcasting.
            Persistent.Remove(dto_);
        }

        private static void UpdatePersistent(DrugOrderDto dto_)
        {
            // If the id is missing, FindIndex gives -1 and RemoveAt throws. InsertOrUpdate then
            // reports Error although the table was already updated.
            int idx = Persistent.FindIndex(i => i.idx == dto_.idx);
            Persistent.RemoveAt(idx);
            AddPersistent(dto_);
        }


        #endregion
        #region "Memory"

        /// <summary>
        /// Shared cache, replaced wholesale by each read that returns rows; with zero rows the
        /// previous contents stay.
        /// </summary>
        public static List<DrugOrderDto> Persistent = new List<DrugOrderDto>();

        public static DataBaseStatus Status = new DataBaseStatus();

        #endregion


    }
}
