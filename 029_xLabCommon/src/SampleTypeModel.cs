/*
 * Keeps a process-wide cache of sample types in the static Persistent list. ReadPersistent fills
 * it from the sampletype table ordered by st_desc. InsertOrUpdate writes new, changed or deleted
 * rows back, and after each successful write a cache helper updates Persistent in the same order
 * and broadcasts kvPersistent.SampleType. The lookups FromId, FromCode and FromDataRow search only
 * that list, so they find nothing until ReadPersistent has run. Database errors are logged and
 * recorded in the static Status instead of being thrown.
 */
using MySqlClient;
using System.Data;
using System.Linq;
using prineTia.Framework;
using xLab.Enums;
using System;
using System.Collections.Generic;

namespace xLab.Common
{
    public class SampleTypeModel
    {
        /// <summary>
        /// Clears the cache and the remembered newest lastModified, so every lookup returns null
        /// until ReadPersistent fills Persistent again.
        /// </summary>
        public static void Reset()
        {
            DbLastModified = DateTime.MinValue;
            SampleTypeModel.Persistent.Clear();
        }
        /// <summary>
        /// Builds a standalone model from any query; unlike ReadPersistent it leaves Persistent and
        /// DbLastModified untouched.
        /// </summary>
        public static SampleTypeModel FromQuery(MySqlClientProxy dbSQL_, string query_)
        {
            SampleTypeModel model = new SampleTypeModel();
            DataTable dt = dbSQL_.DtQuery(query_);
            model.Init(dt);
            return model;
        }

        /// <summary>
        /// List.Find returns null when no cached entry has this st_idx.
        /// </summary>
        public static SampleTypeDto FromId(int? id_)
        {
            return Persistent.Find(l => l.st_idx == id_);
        }
        public static SampleTypeDto FromCode(string code_)
        {
            return Persistent.Find(p => p.st_code == code_);
        }

        /// <summary>
        /// Status is replaced first, so after a successful call it holds a fresh DataBaseStatus. If
        /// anything throws, the error is logged and an empty list is returned while Persistent
        /// keeps its previous contents.
        /// </summary>
        public static List<SampleTypeDto> ReadPersistent()
        {
            try
            {
                Status = new DataBaseStatus();

                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    SampleTypeModel data_ = new SampleTypeModel();
                    DbLastModified = DateTime.MinValue;

                    DataTable dt = dbSQL.DtQuery("Select * from sampletype Order By st_desc");
                    if (dt.Rows.Count > 0)
                    {
                        // Takes MAX over the lastModified column. When every row holds NULL,
                        // Compute gives DBNull and the current time is used instead. An empty
                        // table leaves DbLastModified at MinValue and makes Persistent empty.
                        object ob = dt.Compute("MAX(lastModified)", null);
                        DbLastModified = ob == DBNull.Value ? DateTime.Now : (DateTime)ob;
                        data_.Init(dt);
                    }

                    // ToList gives Persistent its own list, so later cache edits do not change
                    // data_.lDto.
                    Persistent = data_.lDto.ToList();
                    return Persistent;
                }
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "SampleTypeModel-Persistent", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "SampleTypeModel-Persistent, " + ex.Message;
                return new List<SampleTypeDto>();
            }
        }

        /// <summary>
        /// Matches on the row's st_idx only; the other columns of dr are ignored.
        /// </summary>
        public static SampleTypeDto FromDataRow(DataRow dr)
        {
            return Persistent.Find(p => p.st_idx == dr.ToInt("st_idx"));
        }

        public static DataTable ToDataTable(string name = "")
        {
            return Persistent.ToDataTable(name);
        }

        /// <summary>
        /// Writes dto_ according to its Status and mirrors the change into Persistent only after
        /// the database call succeeded. Any other Status does nothing and still returns true.
        /// </summary>
        public static bool InsertOrUpdate(SampleTypeDto dto_)
        {
            try
            {
                Status = new DataBaseStatus();
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    switch (dto_.Status)
                    {
                        case (eStatus.New):
                            dto_.lastmodified = DateTime.Now;
                            // Insert returns the new key; a negative value means failure, which
                            // returns false with the cache untouched.
                            dto_.st_idx = dbSQL.Insert(setQuery(dto_, dbSQL, "Insert Into sampletype ", true));
                            if (dto_.st_idx < 0) return false;
                            dto_.Status = eStatus.ReadOnly;
                            AddPersistent(dto_);
                            break;
                        case (eStatus.Modified):
                            dto_.lastmodified = DateTime.Now;
                            if (dbSQL.Update(setQuery(dto_, dbSQL, "Update sampletype ", false)) == false) return false;
                            dto_.Status = eStatus.ReadOnly;
                            UpdatePersistent(dto_);
                            break;
                        case (eStatus.Deleted):
                            // Deleted rows are matched by st_idx. On success the cached entry is
                            // dropped and the object's Status is left as Deleted.
                            if (dbSQL.Delete($"Delete From sampletype Where st_idx={dto_.st_idx}") == false) return false;
                            DeletePersistent(dto_);
                            break;
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "SampleTypeModel-InsertOrUpdate", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "SampleTypeModel-InsertOrUpdate, " + ex.Message;
                return false;
            }
        }

        public SampleTypeDto Dto { get; set; } 

        public List<SampleTypeDto> lDto { get; set; } = new List<SampleTypeDto>();

        public SampleTypeModel()
        {

        }


        private static void AddPersistent(SampleTypeDto dto_)
        {
            Persistent.Add(dto_);
            // Re-sorting after each add keeps Persistent in the st_desc order that ReadPersistent
            // loads it in.
            Persistent.Sort((x, y) => x.st_desc.CompareTo(y.st_desc));
            PersistentBroadcast.Broadcast(kvPersistent.SampleType);
        }
        /// <summary>
        /// Removes the first entry equal to dto_ under the list's equality, unlike
        /// UpdatePersistent, which matches on st_idx.
        /// </summary>
        private static void DeletePersistent(SampleTypeDto dto_)
        {
            Persistent.Remove(dto_);
            PersistentBroadcast.Broadcast(kvPersistent.SampleType);
        }
        /// <summary>
        /// FindIndex gives -1 when st_idx is not cached; nothing is removed then and the entry is
        /// simply added.
        /// </summary>
        private static void UpdatePersistent(SampleTypeDto dto_)
        {
            int index = Persistent.FindIndex(i => i.st_idx == dto_.st_idx);
            if (index >= 0) Persistent.RemoveAt(index);
            AddPersistent(dto_);
        }
        /// <summary>
        /// Parameters are cleared first so values from an earlier query on the same proxy do not
        /// carry over. For an update the result reads "Update sampletype  Set st_code = … ,st_desc
        /// = … ,lastmodified = … Where st_idx = …", each value being the text SetAndAdd returns. An
        /// insert gets the same Set list with no Where.
        /// </summary>
        internal static string setQuery(SampleTypeDto Dto_, MySqlClientProxy dbSQL, string sQuery, bool fNew)
        {
            dbSQL.ClearParameters();
            sQuery += " Set st_code = " + dbSQL.SetAndAdd("@Code", Dto_.st_code, dbSQL, eStringAfiOptions.None);
            sQuery += " ,st_desc = " + dbSQL.SetAndAdd("@Desc", Dto_.st_desc, dbSQL, eStringAfiOptions.None);
            sQuery += " ,lastmodified = " + dbSQL.SetAndAdd("@DTlastmodified", Dto_.lastmodified, dbSQL, eStringAfiOptions.None);

            if (!fNew) sQuery += " Where st_idx = " + dbSQL.SetAndAdd("@IDX", Dto_.st_idx, dbSQL, eStringAfiOptions.None);
            return sQuery;
        }

        /// <summary>
        /// Newest lastModified seen by ReadPersistent; DateTime.MinValue after Reset or an empty
        /// read.
        /// </summary>
        private static DateTime DbLastModified = DateTime.MinValue;
        /// <summary>
        /// Public and static, so any code can replace or edit this shared cache directly.
        /// </summary>
        public static List<SampleTypeDto> Persistent = new List<SampleTypeDto>();
        public static DataBaseStatus Status = new DataBaseStatus();

    }
}
