/*
 * Holds qcmap rows in the static Persistent list. Each row ties an instrument id and a material id
 * to a range bounded by low and high string values. ReadPersistent loads the table through the
 * Init extension, and the Read methods and FromMapInstrument filter the cache. InsertOrUpdate
 * writes a DTO according to its Status, then updates the cache and broadcasts. FromMapInstrument
 * finds the first range for an instrument that contains a given value, comparing numerically when
 * both sides are whole numbers.
 */
using MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using prineTia.Framework;
using xLab.Enums;

namespace xLab.Common
{
    public class QcMapDto
	{
        public int? qcmap_id { get; set; } = null;
        public int? qcmap_instid { get; set; } = null;
        /// <summary>
        /// Low bound used by FromMapInstrument; both bounds are inclusive strings that may hold
        /// numeric or non-numeric values.
        /// </summary>
        public string qcmap_cupl { get; set; } = string.Empty;
        public string qcmap_cuph { get; set; } = string.Empty;
        public int? qcmap_qcmid { get; set; } = null;
        public DateTime lastmodified { get; set; } = DateTime.MinValue;
        /// <summary>
        /// Starts as New. Init marks rows read from the table Active, and InsertOrUpdate acts only
        /// on Inserting, Updating and Deleting.
        /// </summary>
        public eStatus Status { get; set; } = eStatus.New;

    }
    public static class QcMapModelExtensions
    {
        /// <summary>
        /// Appends one Active DTO per row to lDto without clearing it first, so calling it twice on
        /// the same model duplicates entries.
        /// </summary>
        public static void Init(this QcMapModel model_, System.Data.DataTable dt_)
        {
            foreach (System.Data.DataRow dr in dt_.Rows)
            {
                model_.lDto.Add(new QcMapDto
                {
                    qcmap_id = dr.ToInt("qcmap_id", true),
                    qcmap_instid = dr.ToInt("qcmap_instid", true),
                    qcmap_cupl = dr.ToDbString("qcmap_cupl"),
                    qcmap_cuph = dr.ToDbString("qcmap_cuph"),
                    qcmap_qcmid = dr.ToInt("qcmap_qcmid", true),
                    lastmodified = dr.DbToDateTime("lastmodified"),
                    Status = eStatus.Active
                });
            }
        }
    }
    public class QcMapModel
    {
        private static DateTime DbLastModified = DateTime.MinValue;
        public List<QcMapDto> lDto = new List<QcMapDto>();
        static public List<QcMapDto> Persistent = new List<QcMapDto>();
        public static void Reset()
        {
            DbLastModified = DateTime.MinValue;
            Persistent.Clear();
        }
        public static List<QcMapDto> ReadPersistent()
        {
            try
            {
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    QcMapModel model = new QcMapModel();

                    DbLastModified = DateTime.MinValue;

                    // There is no ORDER BY, so the cache follows the order the server returns, and
                    // later inserts go to the end.
                    DataTable dt = dbSQL.DtQuery("Select * from qcmap ");

                    if (dt.Rows.Count > 0)
                    {
                        object lastModifiedResult = dt.Compute("MAX(lastmodified)", null);
                        DbLastModified = (lastModifiedResult == DBNull.Value) ? DateTime.Now : (DateTime)lastModifiedResult;

                        model.Init(dt);
                    }
                    // A new list replaces Persistent. If an exception is thrown before this point,
                    // the old list stays and an empty list is returned.
                    Persistent = model.lDto.ToList();
                    return Persistent;
                }
            }
            catch (Exception e)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "QcMaterial-Persistent", e.Message);
                return new List<QcMapDto>();
            }
        }
        public static List<QcMapDto> ReadByMaterial(int? meterialId_)
        {
            return Persistent.FindAll(m => m.qcmap_qcmid == meterialId_);
        }
        public static List<QcMapDto> ReadByinst(int? instId_)
        {
            return Persistent.FindAll(m => m.qcmap_instid == instId_);
        }
        public static List<QcMapDto> ReadByInstMaterial(int? instId_, int? materialId_)
        {
            return Persistent.FindAll(m => m.qcmap_instid == instId_ && m.qcmap_qcmid == materialId_);
        }
        public static bool InsertOrUpdate(QcMapDto dto_)
        {
            try
            {
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    switch (dto_.Status)
                    {
                        case eStatus.Inserting:
                            dto_.lastmodified = DateTime.Now;
                            dto_.qcmap_id = dbSQL.Insert(setQuery(dto_, dbSQL, "Insert Into qcmap ", true));
                            // A negative id from Insert reports failure, and the cache is left
                            // untouched.
                            if (dto_.qcmap_id < 0) return false;
                            dto_.Status = eStatus.Active;
                            AddPersistent(dto_);
                            break;

                        case eStatus.Updating:
                            dto_.lastmodified = DateTime.Now;
                            if (!dbSQL.Update(setQuery(dto_, dbSQL, "Update qcmap ", false))) return false;
                            dto_.Status = eStatus.Active;
                            UpdatePersistent(dto_);
                            break;

                        case eStatus.Deleting:
                            if (!dbSQL.Delete(String.Format("Delete From qcmap Where qcmap_id={0}", dto_.qcmap_id))) return false;
                            DeletePersistent(dto_);
                            break;
                    }
                    return true;
                }

            }
            catch (Exception e)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "qcmaterialModel-InsertOrUpdate", e.Message);
                return false;
            }
        }
        /// <summary>
        /// Returns the first entry in list order whose range holds map_, so with overlapping ranges
        /// the earlier cached entry wins. For map_ "15" with bounds "10" and "20", both comparisons
        /// are numeric and the entry matches. A null instId_ matches only entries with a null
        /// instrument id.
        /// </summary>
        public static QcMapDto FromMapInstrument(string map_, int? instId_)
        {
            List<QcMapDto> ld = Persistent.FindAll(m => m.qcmap_instid == instId_);
            if (ld.Count == 0) return null;

            foreach (QcMapDto dt in ld)
            {
                // Whole-number values are compared numerically, others with culture-sensitive
                // string comparison; the bounds are inclusive.
                if (CompareCup(map_, dt.qcmap_cupl) >= 0 && CompareCup(map_, dt.qcmap_cuph) <= 0)
                {
                    return dt;
                }
            }
            return null;
        }
        /// <summary>
        /// Uses the same SET list for both statements: parameters are cleared first, and the WHERE
        /// on qcmap_id is added only for updates.
        /// </summary>
        static string setQuery(QcMapDto Dto_, MySqlClientProxy dbSQL, string sQuery, bool fNew)
        {
            dbSQL.ClearParameters();
            sQuery += " Set qcmap_instid = " + dbSQL.SetAndAdd("@qcmap_instid", Dto_.qcmap_instid, dbSQL, eStringAfiOptions.TrimEnd);
            sQuery += " ,qcmap_cupl = " + dbSQL.SetAndAdd("@qcmap_cupl", Dto_.qcmap_cupl, dbSQL, eStringAfiOptions.TrimEnd);
            sQuery += " ,qcmap_cuph = " + dbSQL.SetAndAdd("@qcmap_cuph", Dto_.qcmap_cuph, dbSQL, eStringAfiOptions.TrimEnd);
            sQuery += " ,qcmap_qcmid = " + dbSQL.SetAndAdd("@qcmap_qcmid", Dto_.qcmap_qcmid, dbSQL, eStringAfiOptions.TrimEnd);
            sQuery += " ,lastmodified = " + dbSQL.SetAndAdd("@DTlastModified", Dto_.lastmodified, dbSQL, eStringAfiOptions.TrimEnd);

            if (!fNew) sQuery += " Where qcmap_id = " + dbSQL.SetAndAdd("@ID", Dto_.qcmap_id, dbSQL, eStringAfiOptions.TrimEnd);
            return sQuery;
        }
        /// <summary>
        /// Returns only the sign of the comparison. Both strings must parse as long for the numeric
        /// path, so "007" and "7" compare equal. "9" against "A1" falls back to string.Compare,
        /// where null sorts before any string.
        /// </summary>
        private static int CompareCup(string a_, string b_)
        {
            long a, b;
            if (long.TryParse(a_, out a) && long.TryParse(b_, out b)) return a.CompareTo(b);
            return string.Compare(a_, b_);
        }
        private static void AddPersistent(QcMapDto dto_)
        {
            // Appends at the end without regard to any order, then broadcasts under the Qcmap key.
            Persistent.Add(dto_);
            PersistentBroadcast.Broadcast(kvPersistent.Qcmap);
        }
        private static void DeletePersistent(QcMapDto dto_)
        {
            Persistent.Remove(dto_);
            PersistentBroadcast.Broadcast(kvPersistent.Qcmap);
        }
        private static void UpdatePersistent(QcMapDto dto_)
        {
            // With no cached entry of this id, RemoveAt(-1) throws and InsertOrUpdate returns
            // false after the database was already updated. Re-adding moves the entry to the end
            // of the list.
            int idx = Persistent.FindIndex(i => i.qcmap_id == dto_.qcmap_id);
            Persistent.RemoveAt(idx);
            AddPersistent(dto_);
        }
    }
}
