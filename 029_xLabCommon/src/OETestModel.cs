/*
 * Keeps a process-wide cache of the xoets rows and writes changes to them back through
 * MySqlClientProxy. ReadPersistent loads the whole table into a fresh model through the Init
 * extension and replaces Persistent with a copy of that model's list. Read, ReadTests4Facility and
 * Exists answer from the cache alone. InsertOrUpdate and Delete run SQL first, then mirror each
 * change into Persistent through the private Add, Update and DeletePersistent helpers, and
 * broadcast the xoets key so other listeners can react.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using prineTia.Framework;
using MySqlClient;
using xLab.Enums;

//===================================================
namespace xLab.Common
{
    public static class OETestModelExtensions
    {
        public static void Init(this OETestModel model_, DataTable dt_)
        {
            foreach (DataRow dr in dt_.Rows)
            {
                // When the table holds duplicate xoe_idx values, the first row wins and later ones
                // are skipped; the lookup is linear, so n rows cost up to n² comparisons.
                if (model_.lDto.Find((o) => o.xoe_idx == dr.ToInt("xoe_idx", true)) != null)
                    continue;

                model_.lDto.Add(new OETestDto()
                {
                    xoe_idx = dr.ToInt("xoe_idx", true),
                    xoe_tscode = dr.ToDbString("xoe_tscode"),
                    xoe_order = dr.ToInt("xoe_order",true),
                    xoe_facility = dr.ToInt("xoe_facility", true),
                    xoe_tab = dr.ToInt("xoe_tab", true),
                    xoe_tsname = dr.ToDbString("xoe_tsname"),
                    xoe_allowpriority = dr.ToBool("xoe_allowpriority"),
                    xoe_requires_approval = dr.ToBool("xoe_requires_approval"),
                    lastmodified = dr.DbToDateTime("lastmodified"),
                    Status = eStatus.NoChange
                });
            }
        }
    }
    public class OETestModel 
    {
        public OETestDto Dto { get; set; }

        /// <summary>
        /// Holds the newest lastmodified from the last load, or MinValue after Reset or an empty
        /// table.
        /// </summary>
        static DateTime DbLastModified = DateTime.MinValue;
        /// <summary>
        /// Read returns new lists from FindAll, but the DTO objects inside them are the same
        /// instances held here.
        /// </summary>
        public static List<OETestDto> Persistent = new List<OETestDto>();
        public static void Reset() { DbLastModified = DateTime.MinValue;  Persistent.Clear(); }
        public static List<OETestDto> ReadPersistent()
        {
            try
            {
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    OETestModel model = new OETestModel();
                    // Cleared before the query so an empty table leaves MinValue rather than a
                    // stale value.
                    DbLastModified = DateTime.MinValue;
                    DataTable dt = dbSQL.DtQuery("Select * from xoets");
                    if (dt.Rows.Count > 0)
                    {
                        // Compute yields DBNull when every lastmodified is null, and DateTime.Now
                        // is used instead.
                        object lastmodified = dt.Compute("MAX(lastmodified)", null);
                        DbLastModified = lastmodified == DBNull.Value ? DateTime.Now : (DateTime)lastmodified;
                        model.Init(dt);
                    }
                    // Persistent becomes a new list instance; the returned reference is that
                    // shared list, not a copy.
                    Persistent = model.lDto.ToList();
                    return Persistent;
                }
            }
            catch (Exception ex)
            {
                // On failure Persistent keeps its previous contents and the caller gets an empty
                // list.
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database,"OETestModel-Persistent", ex.Message);
                return new List<OETestDto>();
            }
        }
        public static List<TestsDto> ReadTests4Facility(int? facility_)
        {
            List<TestsDto> lsDto = new List<TestsDto>();
            // A null facility_ throws InvalidOperationException at this cast.
            List<OETestDto> lDto = Read((int)facility_);
            foreach (OETestDto dto in lDto)
            {
                // Adds one entry per cached row, in ascending xoe_order.
                lsDto.Add(TestModel.FromTcode(dto.xoe_tscode));
            }
            return lsDto;
        }
        public static List<OETestDto> Read(int facility_)
        {
            List<OETestDto> ldto = Persistent.FindAll((o) => o.xoe_facility == facility_);
            // Sorts ascending, e.g. orders 3, 1, 2 become 1, 2, 3; an entry with a null xoe_order
            // throws here.
            ldto.Sort((x, y) => x.xoe_order.Value.CompareTo(y.xoe_order.Value));
            return ldto;
        }
        public static List<OETestDto> Clone(List<OETestDto> list)
        {
            List<OETestDto> cloneList = new List<OETestDto>();

            foreach (OETestDto dto_ in list)
                cloneList.Add(dto_.Clone(dto_));

            return cloneList;
        }
        //==========================================
        public static bool Exists(string test_)
        {
            // Exact string match against every facility's entries, not just one facility.
            return Persistent.Find((o) => o.xoe_tscode == test_) != null;
        }
        //==========================================
        public static void Delete(int facility_)
        {
            try
            {
                // Gathered before the SQL runs so the same entries can be dropped from the cache
                // afterwards.
                List<OETestDto> ldto = Persistent.FindAll((o) => o.xoe_facility == facility_);

                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    string sQuery = @"
DELETE FROM
    `xoets`
WHERE
    `xoe_facility` = @Facility";

                    dbSQL.ClearParameters();
                    dbSQL.SetAndAdd("@Facility", facility_, dbSQL);
                    dbSQL.Delete(sQuery);

                    foreach (OETestDto dto in ldto)
                        OETestModel.DeletePersistent(dto);

                    // Broadcasts even when no cached entry matched the facility.
                    PersistentBroadcast.Broadcast(kvPersistent.xoets);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so the caller gets no failure signal.
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database,"DefaultsModel-InsertOrUpdate", ex.Message);
            }
        }
        public static void InsertOrUpdate(List<OETestDto> lDto_)
        {
            try
            {
                // Lets the broadcast happen once, after the loop, and only if some DTO was
                // written.
                bool fChanged = false;

                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    foreach (OETestDto dto in lDto_)
                    {
                        dbSQL.ClearParameters();

                        // NoChange and any other status are skipped without touching the database.
                        switch (dto.Status)
                        {
                            case eStatus.New:
                                dto.lastmodified = DateTime.Now;
                                // The returned id becomes xoe_idx; a negative id throws, which
                                // stops the loop with earlier DTOs already written and cached and
                                // no broadcast sent.
                                dto.xoe_idx = dbSQL.Insert(SetQuery(dto, dbSQL, @"Insert Into xoets ", true));
                                if (dto.xoe_idx < 0)
                                    throw new Exception("Failed to insert into xoets");
                                dto.Status = eStatus.NoChange;
                                OETestModel.AddPersistent(dto);
                                fChanged = true;
                                break;
                            case eStatus.Changed:
                                dto.lastmodified = DateTime.Now;
                                if (!dbSQL.Update(SetQuery(dto, dbSQL, @"Update xoets ", false)))
                                    throw new Exception("Failed to update xoets");
                                dto.Status = eStatus.NoChange;
                                OETestModel.UpdatePersistent(dto);
                                fChanged = true;
                                break;
                            case eStatus.Delete:
                                // The delete is keyed on xoe_idx alone, bound as a parameter.
                                if (!dbSQL.Delete(@"Delete from xoets Where xoe_idx = " + dbSQL.SetAndAdd("@IDX", dto.xoe_idx, dbSQL)))
                                    throw new Exception("Failed to Delete from xoets");
                                // The DTO keeps its Delete status after removal.
                                OETestModel.DeletePersistent(dto);
                                fChanged = true;
                                break;
                        }
                    }
                    if (fChanged)
                        PersistentBroadcast.Broadcast(kvPersistent.xoets);
                }
            }
            catch (Exception ex)
            {
                // Earlier DTOs in the list stay committed and cached even though the failure skips
                // the broadcast.
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database,"FacilityModel-Persistent", ex.Message);
            }
        }
        //==========================================
        private static void AddPersistent(OETestDto dto_)
        {
            Persistent.Add(dto_);
        }
        private static void DeletePersistent(OETestDto dto_)
        {
            // Matches on xoe_idx rather than reference; an id that is not cached is ignored.
            int ip = Persistent.FindIndex((i) => i.xoe_idx == dto_.xoe_idx);
            if (ip >= 0)
                Persistent.RemoveAt(ip);
        }
        private static void UpdatePersistent(OETestDto dto_)
        {
            int ip = Persistent.FindIndex((i) => i.xoe_idx == dto_.xoe_idx);
            // FindIndex returns -1 for an id that is not cached, and RemoveAt then throws
            // ArgumentOutOfRangeException; a found entry is re-added at the end of the list.
            Persistent.RemoveAt(ip);
            AddPersistent(dto_);
        }
        /// <summary>
        /// Appends a Set clause of parameter placeholders to the given INSERT or UPDATE prefix;
        /// parameters added to dbSQL before this call are cleared.
        /// </summary>
        private static string SetQuery(OETestDto Dto_, MySqlClientProxy dbSQL, string sQuery, bool fNew)
        {
            dbSQL.ClearParameters();

            sQuery += " Set xoe_tscode = " + dbSQL.SetAndAdd("@Tcode", Dto_.xoe_tscode, dbSQL);
            sQuery += " ,xoe_tsname = " + dbSQL.SetAndAdd("@Tname", Dto_.xoe_tsname, dbSQL);
            sQuery += " ,xoe_allowpriority = " + dbSQL.SetAndAdd("@AllowPriority", Dto_.xoe_allowpriority, dbSQL);
            sQuery += " ,xoe_requires_approval = " + dbSQL.SetAndAdd("@RequireApp", Dto_.xoe_requires_approval, dbSQL);
            sQuery += " ,xoe_order = " + dbSQL.SetAndAdd("@Order", Dto_.xoe_order, dbSQL);
            sQuery += " ,xoe_facility = " + dbSQL.SetAndAdd("@Facility", Dto_.xoe_facility, dbSQL);
            sQuery += " ,xoe_tab = " + dbSQL.SetAndAdd("@Tab", Dto_.xoe_tab, dbSQL);
            sQuery += " ,lastmodified = " + dbSQL.SetAndAdd("@DTlastmodified", Dto_.lastmodified, dbSQL);

            // Inserts carry no Where clause and never set xoe_idx, so the database assigns it.
            if (!fNew)
                sQuery += " Where xoe_idx=" + dbSQL.SetAndAdd("@IDX", Dto_.xoe_idx, dbSQL);

            return sQuery;
        }
        //======================================================================
        //================= === INSTANCE STUFF BELOW THIS POINT ================
        //======================================================================
        public static OETestModel Create()
        {
            return new OETestModel();
        }
        /// <summary>
        /// Working list filled by Init; ReadPersistent copies it into Persistent.
        /// </summary>
        public List<OETestDto> lDto = new List<OETestDto>();
    }
}
