/*
 * Keeps an in-memory copy of the qcdef table in the static Persistent list, sorted by
 * effectiveDate, and answers lookups from it. ReadPersistent replaces the list from the database.
 * The Read and From methods filter it by material, instrument and result ids, and Effective picks
 * the entry in force on a given day. InsertOrUpdate writes one DTO according to its Status and
 * only patches Persistent and broadcasts after the database call succeeds, so the cache follows
 * the table without a reload.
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
    public class QcDefModel
    {
        /// <summary>
        /// Holds the newest lastmodified among the rows last read. It is MinValue before any read,
        /// after Reset, or when the table was empty.
        /// </summary>
        private static DateTime DbLastModified = DateTime.MinValue;
        /// <summary>
        /// Per-instance list filled while reading; ReadPersistent copies it into Persistent.
        /// </summary>
        public List<QcDefDto> lDto = new List<QcDefDto>();
        /// <summary>
        /// Shared cache of qcdef rows, kept ascending by effectiveDate. Effective and AddPersistent
        /// both rely on that order.
        /// </summary>
        static public List<QcDefDto> Persistent = new List<QcDefDto>();
        public static void Reset()
        {
            DbLastModified = DateTime.MinValue;
            Persistent.Clear();
        }
        /// <summary>
        /// Expects defs ascending by effectiveDate, as Persistent is. It walks from the end and
        /// returns the latest entry whose effectiveDate day is on or before the datapoint's day,
        /// ignoring times of day. With dates d1 &lt; d2 &lt; d3 and a datapoint between d2 and d3,
        /// d3 is skipped and d2 is returned. An empty list, or a datapoint earlier than every date,
        /// gives null. A single-entry list returns that entry whatever its date.
        /// </summary>
        public static QcDefDto Effective(DateTime datapoint, List<QcDefDto> defs)
        {
            QcDefDto def = null;
            if (defs.Count == 0) return null;
            if(defs.Count==1) return defs[0];
            for( int i = defs.Count; i > 0; i--)
            {
                if (defs[i - 1].effectiveDate.Date <= datapoint.Date)
                {
                    def = defs[i - 1];
                    break;
                }
            }
            return def;
        }
        public static List<QcDefDto> ReadPersistent()
        {
            try
            {
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    QcDefModel model = new QcDefModel();

                    // Reset before querying. If the query throws, the mark stays at MinValue while
                    // Persistent keeps its previous contents.
                    DbLastModified = DateTime.MinValue;

                    DataTable dt = dbSQL.DtQuery(@"
SELECT 
    * 
FROM 
    `qcdef`
ORDER BY `effectiveDate`");

                    if (dt.Rows.Count > 0)
                    {
                        // DataTable.Compute takes the column maximum. It yields DBNull when every
                        // lastmodified is null, and then the current time is used.
                        object lastModifiedResult = dt.Compute("MAX(lastmodified)", null);
                        DbLastModified = (lastModifiedResult == DBNull.Value) ? DateTime.Now : (DateTime)lastModifiedResult;

                        model.Init(dt);
                    }
                    // Persistent is replaced by a new list rather than cleared, so references to
                    // the previous list keep the old rows.
                    Persistent = model.lDto.ToList();
                    return Persistent;
                }
            }
            catch (Exception e)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "QcDef-Persistent", e.Message);
                return new List<QcDefDto>();
            }
        }
        /// <summary>
        /// These filters compare int? values, so a null argument matches only rows whose id is
        /// null. Each call returns a new list.
        /// </summary>
        public static List<QcDefDto> ReadByMaterial(int? materialId_)
        {
            return Persistent.FindAll(d => d.qcd_qcmid == materialId_);
        }
        public static List<QcDefDto> ReadByInstrument(int? instId_)
        {
            return Persistent.FindAll(d => d.qcd_instid == instId_);
        }
        public static List<QcDefDto> ReadControlInstrument(int? qcmId_, int? instId_)
        {
            return Persistent.FindAll(d => d.qcd_qcmid == qcmId_ && d.qcd_instid == instId_);
        }
        /// <summary>
        /// An id of 0 acts as a wildcard for its column, which gives four cases. Null is not 0, so
        /// qcmId_ null with instId_ 0 takes the second branch and keeps only rows whose qcd_qcmid
        /// is null. Each result is then deduplicated with the QcDefSelector comparer.
        /// </summary>
        public static List<QcDefDto> FromControlInstrument(int? qcmId_, int? instId_)
        {
            if (qcmId_ == 0 && instId_ == 0)
            {
                return Persistent
                        .Select(p => p)
                        .ToList()
                        .Distinct(new QcDefSelector())
                        .ToList();
            }
            if (qcmId_ != 0 && instId_ == 0)
            {
                return Persistent
                        .Where(p => p.qcd_qcmid == qcmId_)
                        .Select(p => p)
                        .ToList()
                        .Distinct(new QcDefSelector())
                        .ToList();
            }
            if (qcmId_ == 0 && instId_ != 0)
            {
                return Persistent
                        .Where(p => p.qcd_instid == instId_)
                        .Select(p => p)
                        .ToList()
                        .Distinct(new QcDefSelector())
                        .ToList();
            }
            return Persistent
                      .Where(p => p.qcd_instid == instId_ && p.qcd_qcmid == qcmId_)
                        .Select(p => p)
                        .ToList()
                        .Distinct(new QcDefSelector())
                        .ToList();
        }
        /// <summary>
        /// All three ids must match, with null matching null.
        /// </summary>
        public static List<QcDefDto> FromControlResultInstrument(int? qcmId_, int? rsid_, int? instId_)
        {
            return Persistent.FindAll(p => p.qcd_qcmid == qcmId_ && p.qcd_instid == instId_ && p.qcd_rsid == rsid_);
        }
        /// <summary>
        /// Builds a combo box over list that shows ResultCode, with ResultCode and ResultName
        /// columns and qcd_id as the value. Non-empty override strings replace those defaults.
        /// </summary>
        public static xWidgets.ExCb MakeCbOptions(int? facility, List<QcDefDto> list, string DisplayMember = "", string DropDownColumns = "",
            string DropDownColumnsHeaders = "", List<QcDefDto> opts = null)
        {
            xWidgets.ExCb dd = new xWidgets.ExCb()
            {
                DisplayMember = "ResultCode",
                ValueMember = "qcd_id",
                DropDownColumns = "ResultCode,ResultName",
                DropDownColumnsHeaders = "Code\r\nName",
                FacilityCol = "",
                FacilityId = null
            };

            // Without opts, the option ids hold the facility Select id and the extra binding item
            // is QcDefDto.Select. Otherwise the given items serve as the extra binding items, and
            // their qcd_id values become the option ids.
            if (opts == null)
            {
                dd.Opts = new List<int> { FacilityDto.Select.fid.Value };
                dd.Bs = xWidgets.ModelBs.MakeBs<QcDefDto>(list, new List<QcDefDto> { QcDefDto.Select });
            }
            else
            {
                List<int> lo = new List<int>();
                foreach (QcDefDto td in opts)
                {
                    lo.Add((int)td.qcd_id);
                }

                dd.Opts = lo;

                dd.Bs = xWidgets.ModelBs.MakeBs<QcDefDto>(list, opts);
            }
            if (!String.IsNullOrEmpty(DisplayMember)) dd.DisplayMember = DisplayMember;
            if (!String.IsNullOrEmpty(DropDownColumns)) dd.DropDownColumns = DropDownColumns;
            if (!String.IsNullOrEmpty(DropDownColumnsHeaders)) dd.DropDownColumnsHeaders = DropDownColumnsHeaders;
            return dd;
        }
        /// <summary>
        /// Acts on Status. Inserting and Updating stamp lastmodified before the query is built, so
        /// database and cache carry the same time. Any other status skips the switch and returns
        /// true with no database work. Exceptions, including those thrown by the cache helpers, are
        /// logged and give false.
        /// </summary>
        public static bool InsertOrUpdate(QcDefDto dto_)
        {
            try
            {
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    switch (dto_.Status)
                    {
                        case eStatus.Inserting:
                            dto_.lastmodified = DateTime.Now;
                            dto_.qcd_id = dbSQL.Insert(setQuery(dto_, dbSQL, "Insert Into qcdef ", true));
                            // Insert returns the new id. A negative value means failure; the DTO
                            // keeps its Inserting status and the cache is untouched.
                            if (dto_.qcd_id < 0) return false;
                            dto_.Status = eStatus.Active;
                            AddPersistent(dto_);
                            break;

                        case eStatus.Updating:
                            dto_.lastmodified = DateTime.Now;
                            if (!dbSQL.Update(setQuery(dto_, dbSQL, "Update qcdef ", false))) return false;
                            dto_.Status = eStatus.Active;
                            UpdatePersistent(dto_);
                            break;

                        case eStatus.Deleting:
                            // The id is formatted straight into the statement, and no parameters
                            // are set for the delete.
                            if (!dbSQL.Delete(String.Format("Delete From qcdef Where qcd_id={0}", dto_.qcd_id))) return false;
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
        /// Builds one SET list for both statements, since MySQL accepts INSERT ... SET. Each
        /// SetAndAdd registers a parameter, and its returned text is appended after the column
        /// name. ClearParameters runs first so parameters from earlier calls on the proxy are not
        /// carried over. Only updates (fNew false) get a WHERE on qcd_id.
        /// </summary>
        static string setQuery(QcDefDto Dto_, MySqlClientProxy dbSQL, string sQuery, bool fNew)
        {
            dbSQL.ClearParameters();
            sQuery += " Set qcd_qcmid = " + dbSQL.SetAndAdd("@qcd_qcmid", Dto_.qcd_qcmid, dbSQL, eStringAfiOptions.TrimEnd);
            sQuery += " ,qcd_rsid = " + dbSQL.SetAndAdd("@qcd_rsid", Dto_.qcd_rsid, dbSQL, eStringAfiOptions.TrimEnd);
            sQuery += " ,qcd_instid = " + dbSQL.SetAndAdd("@qcd_instid", Dto_.qcd_instid, dbSQL, eStringAfiOptions.TrimEnd);
            sQuery += " ,qcd_mean = " + dbSQL.SetAndAdd("@qcd_mean", Dto_.qcd_mean, dbSQL, eStringAfiOptions.TrimEnd);
            sQuery += " ,qcd_2sd = " + dbSQL.SetAndAdd("@qcd_2sd", Dto_.qcd_2sd, dbSQL, eStringAfiOptions.TrimEnd);
            sQuery += " ,qcd_amean = " + dbSQL.SetAndAdd("@qcd_amean", Dto_.qcd_amean, dbSQL, eStringAfiOptions.TrimEnd);
            sQuery += " ,qcd_a2sd = " + dbSQL.SetAndAdd("@qcd_a2sd", Dto_.qcd_a2sd, dbSQL, eStringAfiOptions.TrimEnd);
            sQuery += " ,qcd_dp = " + dbSQL.SetAndAdd("@qcd_dp", Dto_.qcd_dp, dbSQL, eStringAfiOptions.TrimEnd);
            sQuery += " ,lastmodified = " + dbSQL.SetAndAdd("@DTlastModified", Dto_.lastmodified, dbSQL, eStringAfiOptions.TrimEnd);
            sQuery += " ,effectiveDate = " + dbSQL.SetAndAdd("@EffectiveDate", Dto_.effectiveDate, dbSQL, eStringAfiOptions.TrimEnd);

            if (!fNew) sQuery += " Where qcd_id = " + dbSQL.SetAndAdd("@ID", Dto_.qcd_id, dbSQL, eStringAfiOptions.TrimEnd);
            return sQuery;
        }
        private static void AddPersistent(QcDefDto dto_)
        {
            // The item is placed after the last entry whose effectiveDate is not later than its
            // own, so Persistent stays sorted by effectiveDate.
            int pos = Persistent.FindIndex(i => i.effectiveDate > dto_.effectiveDate);
            // Ties go after existing entries. With dates d1, d2, d2, d3, a new d2 finds index 3
            // and lands after both d2 rows. When no entry is later, pos is -1 and the item is
            // appended.
            Persistent.Insert(pos < 0 ? Persistent.Count : pos, dto_);
            PersistentBroadcast.Broadcast(kvPersistent.Qcdef);
        }
        private static void DeletePersistent(QcDefDto dto_)
        {
            // List.Remove matches through the DTO type's equality and removes the first match. If
            // nothing matches, the list is unchanged, yet the broadcast still fires.
            Persistent.Remove(dto_);
            PersistentBroadcast.Broadcast(kvPersistent.Qcdef);
        }
        private static void UpdatePersistent(QcDefDto dto_)
        {
            // If no cached entry has this id, FindIndex gives -1 and RemoveAt throws.
            // InsertOrUpdate then logs and returns false, although the database update has already
            // run. Removing and re-adding repositions the entry when its effectiveDate changed.
            int idx = Persistent.FindIndex(i => i.qcd_id == dto_.qcd_id);
            Persistent.RemoveAt(idx);
            AddPersistent(dto_);
        }
    }
}
