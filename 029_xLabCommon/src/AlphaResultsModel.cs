/*
 * Caches alpha result codes joined to their cross-reference rows in two static lists and answers
 * lookups from them. ReadPersistent must run before the lookups: it reloads the static code cache,
 * queries the join, lets Init turn each row into a DTO and a view, and then replaces Persistent
 * and PersistentView. The From methods filter those lists by result id, device id, code,
 * description or id. InsertOrUpdate writes a new code row and its cross-reference row to the
 * database without touching either cached list, and Exists queries the table directly.
 */
using MySqlClient;

using System;
using System.Collections.Generic;
using System.Data;

using prineTia.Framework;

using xLab.Enums;

namespace xLab.Common
{
    public class AlphaResultsModel
    {
        public static void ReadPersistent()
        {
            // AlphaStaticModel's cache is reloaded first on every call of this method.
            AlphaStaticModel.ReadPersistent();
            using (MySqlClientProxy dbSQL = new MySqlClientProxy())
            {
                // A fresh model starts with empty lists, so an empty result set replaces both
                // caches with empty lists instead of keeping the old entries.
                AlphaResultsModel model = new AlphaResultsModel();

                // LEFT JOIN keeps cross-ref rows whose code row is missing; Init then skips
                // them because their ars_id is null.
                string sQuery = "SELECT xr.*, ars.*" + "\r\n" +
                                "FROM xrsars xr" + "\r\n" +
                                "LEFT JOIN alpharesultstatic ars ON ars.ars_id = xr.x_arsid";

                DataTable dt = dbSQL.DtQuery(sQuery);
                if (dt.Rows.Count > 0)
                {
                    if (dt.Rows.Count > 0)
                    {
                        model.Init(dt);
                    }
                }

                // Both lists come from the same Init pass, which adds one DTO and one view per
                // kept row, so entry n of Persistent and entry n of PersistentView describe the
                // same row.
                Persistent = model.lDto;
                PersistentView = model.vDto;
            }
        }

        public AlphaResultsDto Dto { get; set; }
        public List<AlphaResultsDto> lDto { get; set; } = new List<AlphaResultsDto>();
        public List<AlphaResultView> vDto { get; set; }  = new List<AlphaResultView>();

        /// <summary>
        /// Copies the list one level deep: each view goes through AlphaResultView.Clone, so the
        /// list and the views are new, but each clone still shares its CrossRef object with its
        /// source.
        /// </summary>
        public static List<AlphaResultView> Clone(List<AlphaResultView> other_)
        {
            List<AlphaResultView> cloneOut = new List<AlphaResultView>();

            foreach (AlphaResultView r_ in other_) cloneOut.Add(r_.Clone());

            return cloneOut;
        }


        /// <summary>
        /// Returns every cached DTO whose cross-reference has the given result id. Passing null
        /// returns the entries whose x_rsid is null, since nullable equality treats two nulls as
        /// equal.
        /// </summary>
        public static List<AlphaResultsDto> FromRsid(int? rsid_)
        {
            return Persistent.FindAll(delegate (AlphaResultsDto dto) { return dto.CrossRef.x_rsid == rsid_; });
        }

        /// <summary>
        /// Filters the cache on both result id and device id, then copies each match's x_flagid
        /// into ars_flag. The returned objects are the cached instances, so this also changes the
        /// entries in Persistent. For example, a DTO loaded with ars_flag 1 and x_flagid 4 reads
        /// ars_flag 4 afterwards, for every later caller.
        /// </summary>
        public static List<AlphaResultsDto> FromResultDevice(int? rsid_, int? devid_)
        {
            // cross-ref

            List<AlphaResultsDto> lOut =
                Persistent.FindAll(delegate (AlphaResultsDto r) { return r.CrossRef.x_devid == devid_ && r.CrossRef.x_rsid == rsid_; });

            // set flags
            // if flag id number is assigned, then reflect in flags

            foreach (AlphaResultsDto r in lOut) r.ars_flag = r.CrossRef.x_flagid;

            return lOut;

        }

        /// <summary>
        /// Narrows by result id and device id, then returns the first match on the exact code, or
        /// null when none matches. Unlike FromResultDevice, it leaves ars_flag as loaded.
        /// </summary>
        public static AlphaResultsDto FromResultDeviceCode(int? rsid, int? devid, string code)
        {
            List<AlphaResultsDto> l = Persistent.FindAll(delegate (AlphaResultsDto r) { return r.CrossRef.x_devid == devid && r.CrossRef.x_rsid == rsid; });

            // The code comparison is ordinal and case-sensitive, as string == is in C#.
            return l.Find(delegate (AlphaResultsDto r) { return r.ars_code == code; });
        }


        /// <summary>
        /// For a New DTO, performs two inserts: first the code row in alpharesultstatic, then a
        /// cross-reference row in xrsars that points at the new ars_id. It returns true only when
        /// both inserts yield a positive key. Modified and every other status return true without a
        /// database call. The cached lists are not updated, so lookups see the new entry only after
        /// ReadPersistent runs again.
        /// </summary>
        public static bool InsertOrUpdate(AlphaResultsDto dto_)
        {
            try
            {
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    switch (dto_.Status)
                    {
                        case eStatus.New:

                            // insert static

                            string sQuery = "\r\n" +
                                    "INSERT INTO\r\n" +
                                    "    `alpharesultstatic`\r\n" +
                                    "Set \r\n" +
                                    "    `ars_code` = @Code,\r\n" +
                                    "    `ars_desc` = @Desc,\r\n" +
                                    "    `ars_flag` = @Flag\r\n" +
                                    "    "
                                    ;

                            // Each statement starts from an empty parameter set, so it binds only
                            // the names it adds itself.
                            dbSQL.ClearParameters();
                            dbSQL.SetAndAdd("@Code", dto_.ars_code, dbSQL);
                            dbSQL.SetAndAdd("@Desc", dto_.ars_desc, dbSQL);
                            dbSQL.SetAndAdd("@Flag", dto_.ars_flag, dbSQL);

                            // Insert's return value becomes the new ars_id. When that value is not
                            // positive, the cross-reference insert is skipped and the method
                            // returns false; a null key also fails the check, because null > 0 is
                            // false.
                            dto_.ars_id = dbSQL.Insert(sQuery);
                            if (dto_.ars_id > 0)
                            {
                                // Status becomes InSync as soon as the code row has a key, before
                                // the cross-reference insert runs. A later call with this DTO
                                // therefore takes the non-New path and returns true without
                                // writing anything.
                                dto_.Status = eStatus.InSync;

                                // insert cross-ref

                                sQuery = "\r\n" +
                                    "INSERT INTO\r\n" +
                                    "    `xrsars`\r\n" +
                                    "SET\r\n" +
                                    "    `x_rsid` = @Rsid,\r\n" +
                                    "    `x_arsid` = @ARsid,\r\n" +
                                    "    `x_flagid` = @Flag,\r\n" +
                                    "    `x_devid` = @Devid";

                                dbSQL.ClearParameters();
                                dbSQL.ClearParameters();
                                dbSQL.SetAndAdd("@Rsid", dto_.CrossRef.x_rsid, dbSQL);
                                // The cross-reference row gets the key just returned above, not
                                // CrossRef.x_arsid, so x_arsid on the DTO is left as it was.
                                dbSQL.SetAndAdd("@ARsid", dto_.ars_id, dbSQL);
                                dbSQL.SetAndAdd("@Flag", dto_.CrossRef.x_flagid, dbSQL);
                                dbSQL.SetAndAdd("@Devid", dto_.CrossRef.x_devid, dbSQL);

                                // The cross-reference key is stored back on the DTO, and a
                                // positive key is the only way this branch returns true.
                                dto_.CrossRef.x_idx = dbSQL.Insert(sQuery);

                                if (dto_.CrossRef.x_idx > 0) return true;
                            }

                            return false;

                        case eStatus.Modified:
                            return true;
                    }

                    return true;
                }
            }
            catch (Exception o)
            {
                // Any exception is logged as a database error and reported as false. The DTO keeps
                // whatever ids and status it had reached before the exception.
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "TestModel-InsertOrUpdate", o.Message);
                return false;
            }
        }
        /// <summary>
        /// Returns the cross-reference of the first cached DTO with the given ars_id. The result is
        /// the cached object itself, so changes to it show in Persistent.
        /// </summary>
        public static AlphaCrossRefDto FromAlphaResult(int? ar_)
        {
            AlphaResultsDto dto = Persistent.Find(delegate (AlphaResultsDto p) { return p.ars_id == ar_; });

            return dto.CrossRef;
        }

        /// <summary>
        /// Filters the view cache on ResultId, which Init copied from x_rsid, so this selects the
        /// same rows as FromRsid but returns them as views.
        /// </summary>
        public static List<AlphaResultView> ViewFromRsid(int? rsid_)
        {
            return PersistentView.FindAll(delegate (AlphaResultView v) { return v.ResultId == rsid_; });
        }

        /// <summary>
        /// Returns the first view with the exact code, or null. Each cross-reference row has its
        /// own view, so when a code is linked to several result ids, only the view for the first of
        /// those rows in query order is returned.
        /// </summary>
        public static AlphaResultView FromAlphaCode(string code_)
        {
            return PersistentView.Find(delegate (AlphaResultView v) { return v.ars_code == code_; });
        }
        /// <summary>
        /// Uses the same first-match rule as FromAlphaCode, applied to the description.
        /// </summary>
        public static AlphaResultView FromAlphaDesc(string desc_)
        {
            return PersistentView.Find(delegate (AlphaResultView v) { return v.ars_desc == desc_; });
        }
        /// <summary>
        /// Maps an id to its code through the first view that has that ars_id.
        /// </summary>
        public static string FromAlphaId(int? id_)
        {
            AlphaResultView view = PersistentView.Find(delegate (AlphaResultView v) { return v.ars_id == id_; });

            return view.ars_code;
        }
        /// <summary>
        /// Queries the database instead of the cache, so a code inserted since the last
        /// ReadPersistent is counted.
        /// </summary>
        public static bool Exists(string code_)
        {
            using (MySqlClientProxy dbSQL = new MySqlClientProxy())
            {
                int count = 0;

                dbSQL.ClearParameters();

                string sQuery = "\r\n" +
                    "SELECT \r\n" +
                    "    Count(*)\r\n" +
                    "FROM\r\n" +
                    "    alpharesultstatic\r\n" +
                    "WHERE\r\n" +
                    "    ars_code = " + dbSQL.SetAndAdd("@Code", code_, dbSQL);

                count = dbSQL.GetScalarInt(sQuery);

                // Any positive count gives true; for example, two rows sharing the code give a
                // count of 2.
                return count > 0 ? true : false;
            }
        }
        /// <summary>
        /// These static caches are replaced whole by ReadPersistent, and the lookups hand out
        /// references into them.
        /// </summary>
        public static List<AlphaResultsDto> Persistent = new List<AlphaResultsDto>();
        public static List<AlphaResultView> PersistentView = new List<AlphaResultView>();
    }
    public static class AlphaResultsModelExtensions
    {
        /// <summary>
        /// Adds one DTO and one matching view per row that has a non-null ars_id, in table order,
        /// so the two lists stay index-aligned.
        /// </summary>
        public static void Init(this AlphaResultsModel model_, DataTable dt)
        {
            foreach (DataRow r_ in dt.Rows)
            {
                if (!r_.ToInt("ars_id").HasValue) continue;

                // x_arsid is read from the joined ars_id column. For kept rows it equals
                // xr.x_arsid because of the join condition.
                AlphaResultsDto dto = new AlphaResultsDto()
                {
                    ars_id = r_.ToInt("ars_id").Value,
                    ars_code = r_.ToDbString("ars_code"),
                    ars_desc = r_.ToDbString("ars_desc"),
                    ars_flag = r_.ToInt("ars_flag"),
                    Status = eStatus.InSync,
                    CrossRef = new AlphaCrossRefDto()
                    {
                        x_idx = r_.ToInt("x_idx"),
                        x_arsid = r_.ToInt("ars_id"),
                        x_devid = r_.ToInt("x_devid"),
                        x_flagid = r_.ToInt("x_flagid"),
                        x_rsid = r_.ToInt("x_rsid"),
                        Status = eStatus.InSync
                    }
                };

                model_.lDto.Add(dto);

                // The view gets its own new AlphaCrossRefDto with copied ids. Unlike
                // AlphaResultView.Clone, it therefore shares no object with the DTO in lDto.
                AlphaResultView view = new AlphaResultView()
                {
                    ars_code = dto.ars_code,
                    ars_desc = dto.ars_desc,
                    ars_id = dto.ars_id,
                    ResultId = dto.CrossRef.x_rsid,
                    Status = eStatus.InSync,
                    CrossRef = new AlphaCrossRefDto()
                    {
                        x_rsid = dto.CrossRef.x_rsid,
                        x_arsid = dto.CrossRef.x_arsid,
                        x_devid = dto.CrossRef.x_devid,
                        x_flagid = dto.CrossRef.x_flagid,
                        x_idx = dto.CrossRef.x_idx,
                        Status = eStatus.InSync
                    }
                };

                model_.vDto.Add(view);
            }
        }

    }
}
