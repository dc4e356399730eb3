/*
 * Loads every panel with its linked tests from the database into a shared static cache, answers
 * lookups from that cache, and writes panel changes back. ReadPersistent must run first to fill
 * Persistent, since FromId, FromCode and Read only search that list and never query.
 * InsertOrUpdate picks its SQL from the DTO's Status. It then keeps Persistent in step through
 * AddPersistent and DeletePersistent, each of which broadcasts kvPersistent.Panel after changing
 * the list. The static Status field is reset at the start of each database call and carries the
 * message when one fails.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using MySqlClient;
using prineTia.Framework;
using xLab.Enums;

namespace xLab.Common
{
    public class PanelModel
    {
        #region UTILITY
        /// <summary>
        /// Maps one joined row to a panel DTO marked None, so it counts as unchanged until an edit
        /// sets another status; ReadPersistent then fills its test list.
        /// </summary>
        static PanelDto PanelModelcreate(System.Data.DataRow dr)
        {
            PanelDto dto_ = new PanelDto()
            {
                pan_id = dr.ToInt("pan_id"),
                pan_code = dr.ToDbString("pan_code"),
                pan_cpt = dr.ToDbString("pan_cpt"),
                pan_loinc = dr.ToDbString("pan_loinc"),
                pan_name = dr.ToDbString("pan_name"),
                pan_uid = dr.ToDbString("pan_uid"),
                lastmodified = dr.DbToDateTime("lastmodified"),
                facility = dr.ToInt("facility"),
                Status = eStatus.None,
            };
            return dto_;
        }
        /// <summary>
        /// Builds a test DTO from only the three ts_ columns of a joined row, also marked None.
        /// </summary>
        static PanelTestDto PanelTestModelcreate(System.Data.DataRow dr)
        {
            PanelTestDto dto_ = new PanelTestDto()
            {
                ts_id = dr.ToInt("ts_id"),
                ts_code = dr.ToDbString("ts_code"),
                ts_name = dr.ToDbString("ts_name"),
                Status = eStatus.None,
            };
            return dto_;
        }
        #endregion UTILITY  

        #region PERSISTENT
        static DateTime DbLastModified = DateTime.MinValue;
        /// <summary>
        /// Shared by all callers and replaced by a new list on each successful ReadPersistent, so
        /// references taken earlier keep the old contents.
        /// </summary>
        public static List<PanelDto> Persistent = new List<PanelDto>();
        public static DataBaseStatus Status = new DataBaseStatus();

        /// <summary>
        /// Unlike Read, a null facility_ is compared as a value here rather than ignored; returns
        /// null when no cached panel matches.
        /// </summary>
        public static PanelDto FromId(int id_, int? facility_)
        {
            return Persistent.Find(p =>
                        p.pan_id == id_ && p.facility == facility_);
        }
        /// <summary>
        /// Matches on code alone across all facilities and returns the first hit in cache order, or
        /// null when none matches.
        /// </summary>
        public static PanelDto FromCode(string code_)
        {
            return Persistent.Find(p => p.pan_code == code_);
        }
        /// <summary>
        /// Get a list of Panels from the Persistent layer, optionally filtered by facility.
        /// </summary>
        /// <returns>A list of panels</returns>
        public static List<PanelDto> Read(int? facility_)
        {
            // Returns the cache list itself, so a caller that adds or removes items changes the
            // cache.
            if (facility_ == null) return Persistent;
            // FindAll returns a new list, though the DTOs in it are the cached objects.
            return Persistent.FindAll(p => p.facility == facility_);
        }
        /// <summary>
        /// Rebuilds the cache from one joined query and returns it, or returns an empty list on
        /// failure, in which case Persistent keeps what it held before the exception.
        /// </summary>
        public static List<PanelDto> ReadPersistent()
        {
            try
            {
                Status = new DataBaseStatus();
                List<PanelDto> l = new List<PanelDto>();

                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    PanelModel panModel1 = new PanelModel();
                    DbLastModified = DateTime.MinValue;
                    // The left joins keep a panel with no linked tests as one row with null test
                    // columns, and a panel with n tests yields n rows repeating its own columns;
                    // ORDER BY fixes cache order by pan_code and each panel's tests by ts_code.
                    string sQuery = @"SELECT p.pan_id,p.pan_code,p.pan_name,p.pan_cpt,
p.pan_loinc,p.pan_uid,p.lastmodified,p.facility,
ts.ts_id, ts.ts_code, ts.ts_name
FROM panels p
LEFT JOIN xpantotest ptt ON ptt.x_panid = p.pan_id
Left JOIN teststatic ts ON ts.ts_id = ptt.x_testid
ORDER BY p.pan_code,ts.ts_code";
                    var tbl_ = dbSQL.DtQuery(sQuery);
                    var data_ = tbl_.AsEnumerable().Where(p=>p.Field<int?>("pan_id")!=null).Select(p => new { pid = p.Field<int?>("pan_id") }).ToList();
                    // Distinct on the anonymous type compares by value, so pidI holds each pan_id
                    // once, in the order the rows came back.
                    var pidI = data_.AsEnumerable().Distinct().ToList();
                    foreach (var itm in pidI)
                    {
                        // Each panel rescans the whole result table for its rows; CopyToDataTable
                        // never gets an empty sequence here because the id came from this same
                        // table.
                        var pTable = tbl_.AsEnumerable().Where(d => d.Field<int>("pan_id") == itm.pid).CopyToDataTable();
                        // The panel columns repeat on every row of that panel, so the first row is
                        // enough to build it.
                        var Pdto = PanelModelcreate(pTable.Rows[0]);
                        // A panel with no tests has a single null-joined row, which adds no test.
                        foreach (System.Data.DataRow dr in pTable.Rows)
                        {
                            if (dr.IsNull("ts_id")) continue;
                            var tDto = PanelTestModelcreate(dr);
                                Pdto.testlist.Add(tDto);
                        }
                        panModel1.lDto.Add(Pdto);
                    }
                    // The panels are gathered on a throwaway instance's lDto and then copied into
                    // a fresh list for Persistent.
                    Persistent = panModel1.lDto.ToList();
                    return Persistent;
                }
            }
            catch (Exception ex_)
            {
                // Callers learn of the failure only through Status or the empty result.
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "PanelModel-Persistent", ex_.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "PanelModel-Persistent, " + ex_.Message;
                return new List<PanelDto>();
            }
        }

        #region INSERT/UPDATE
        /// <summary>
        /// Writes the panel according to dto_.Status and returns its pan_id, or null when an
        /// exception was caught and Status holds the message; a DTO with any other status only has
        /// its lastmodified stamped.
        /// </summary>
        public static int? InsertOrUpdate(PanelDto dto_)
        {
            try
            {
                Status = new DataBaseStatus();
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    // Stamped before the switch, so a delete or an unchanged DTO also gets the
                    // current time.
                    dto_.lastmodified = DateTime.Now;
                    switch (dto_.Status)
                    {
                        case eStatus.NEW:
                            // SetQuery with fNew true builds an insert without pan_id, the id
                            // returned by Insert is stored on the DTO, and links are written only
                            // when that id is positive.
                            dto_.pan_id = dbSQL.Insert(SetQuery(dto_, dbSQL, "Insert Into panels ", true));
                            if (dto_.pan_id > 0)
                            {
                                dto_.Status = eStatus.None;

                                foreach (PanelTestDto tDto in dto_.testlist)
                                {
                                    // Every link statement reuses the parameter names @IDX and
                                    // @ID, so parameters are cleared before each one.
                                    dbSQL.ClearParameters();
                                    dbSQL.Insert(@"Insert Into xpantotest
                                            Set x_panid = " + dbSQL.SetAndAdd("@IDX", dto_.pan_id) + @",
                                            x_testid = " + dbSQL.SetAndAdd("@ID", tDto.ts_id));
                                    tDto.Status = eStatus.None;
                                }
                                // The caller's own object goes into the cache here.
                                AddPersistent(dto_);
                            }
                            break;
                        case eStatus.UPDATED:
                            // The cache gets this copy and not dto_; the loop below adds the
                            // tests that remain linked to it.
                            var tDto_ = dto_.CloneRoot(dto_);
                            // Links are touched only when the panel update reports success.
                            if (dbSQL.Update(SetQuery(dto_, dbSQL, "Update panels ", false)))
                            {
                                dto_.Status = eStatus.None;
                                for (int i = 0; i < dto_.testlist.Count; i++)
                                {
                                    PanelTestDto item = dto_.testlist[i];

                                    // NEW links are inserted and kept on the copy, DELETED links
                                    // are removed from xpantotest and left off it (they stay in
                                    // dto_.testlist marked DELETED), and any other status is kept;
                                    // tests A None, B NEW and C DELETED leave the cached copy with
                                    // A and B.
                                    if (item.Status == eStatus.NEW)
                                    {
                                        dbSQL.ClearParameters();
                                        dbSQL.Insert(@"Insert Into xpantotest
                                            Set x_panid = " + dbSQL.SetAndAdd("@IDX", dto_.pan_id) + @",
                                            x_testid = " + dbSQL.SetAndAdd("@ID", item.ts_id));
                                        item.Status = eStatus.None;
                                        tDto_.testlist.Add(item);
                                    }
                                    else if (item.Status == eStatus.DELETED)
                                    {
                                        dbSQL.ClearParameters();
                                        dbSQL.Delete(@"DELETE FROM xpantotest
                                            WHERE x_panid = " + dbSQL.SetAndAdd("@IDX", dto_.pan_id) + @"
                                            AND
                                            x_testid = " + dbSQL.SetAndAdd("@ID", item.ts_id) + "");
                                    }
                                    else
                                    {
                                        tDto_.testlist.Add(item);
                                    }
                                }
                                // Removes the cached entry with this pan_id and adds the copy, so
                                // the cached entry changes object identity.
                                Persistent.RemoveAll(p => p.pan_id == dto_.pan_id);
                                // AddPersistent appends, so the updated panel moves to the end of
                                // the cache and out of pan_code order.
                                AddPersistent(tDto_);
                            }
                            break;
                        case eStatus.DELETED:
                            // The panel row is deleted first, and its link rows are deleted only
                            // when that succeeds.
                            if (dbSQL.Delete("Delete From panels Where pan_id = " + dbSQL.SetAndAdd("@IDX", dto_.pan_id)))
                            {
                                foreach (PanelTestDto item in dto_.testlist)
                                {
                                    dbSQL.Delete(@"Delete From xpantotest 
                                                Where x_testid = " + dbSQL.SetAndAdd("@ID", item.ts_id) + @"
                                                AND
                                                x_panid = " + dbSQL.SetAndAdd("@IDX", dto_.pan_id));
                                }
                                // List.Remove matches by Equals, so dto_ must be the cached
                                // object, or equal to it, for the entry to leave the cache.
                                DeletePersistent(dto_);
                            }
                            break;
                    }
                    return dto_.pan_id;
                }
            }
            catch (Exception ex_)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "Panel-InsertOrUpdate", ex_.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "PainManagementModel-InsertOrUpdate, " + ex_.Message;
                // The default of int? is null, which callers see in place of a pan_id.
                return default;
            }
        }
        /// <summary>
        /// Appends a MySQL Set clause over the seven panel columns to sQuery, which callers pass as
        /// an insert or update prefix; with fNew false a Where on pan_id is added, and with true
        /// pan_id is left out so the database supplies it.
        /// </summary>
        static string SetQuery(PanelDto Dto, MySqlClientProxy dbSQL, string sQuery, bool fNew)
        {
            sQuery = sQuery + " Set pan_code = " + dbSQL.SetAndAdd("@Code", Dto.pan_code);
            sQuery = sQuery + ",pan_name = " + dbSQL.SetAndAdd("@Name", Dto.pan_name);
            sQuery = sQuery + ",pan_uid = " + dbSQL.SetAndAdd("@Uid", Dto.pan_uid);
            sQuery = sQuery + ",pan_loinc = " + dbSQL.SetAndAdd("@Loinc", Dto.pan_loinc);
            sQuery = sQuery + ",pan_cpt = " + dbSQL.SetAndAdd("@Cpt", Dto.pan_cpt);
            sQuery = sQuery + ",lastmodified = " + dbSQL.SetAndAdd("@lastmodified", Dto.lastmodified);
            sQuery = sQuery + ",facility = " + dbSQL.SetAndAdd("@Facility", Dto.facility);
            if (!fNew)
                sQuery = sQuery + " Where pan_id = " + dbSQL.SetAndAdd("@IDX", Dto.pan_id);
            return sQuery;
        }
        /// <summary>
        /// Builds the same kind of Set clause for a test's id, code and name.
        /// </summary>
        static string SetXquery(PanelTestDto Dto, MySqlClientProxy dbSQL, string sQuery)
        {
            sQuery = sQuery + " Set ts_id = " + dbSQL.SetAndAdd("@ID", Dto.ts_id);
            sQuery = sQuery + ",ts_code = " + dbSQL.SetAndAdd("@Code", Dto.ts_code);
            sQuery = sQuery + ",ts_name = " + dbSQL.SetAndAdd("@Name", Dto.ts_name);
            return sQuery;
        }
        #endregion // INSERT/UPDATE

        #region PERSISTENCE LAYER
        /// <summary>
        /// Appends first and then notifies listeners with the Panel key.
        /// </summary>
        private static void AddPersistent(PanelDto dto_)
        {
            Persistent.Add(dto_);
            PersistentBroadcast.Broadcast(kvPersistent.Panel);
        }
        private static void DeletePersistent(PanelDto dto_)
        {
            Persistent.Remove(dto_);
            PersistentBroadcast.Broadcast(kvPersistent.Panel);
        }
        /// <summary>
        /// Replaces the entry with the same pan_id by moving dto_ to the end of the list; such an
        /// entry must be cached, because FindIndex returns -1 otherwise and RemoveAt rejects that
        /// index.
        /// </summary>
        private static void UpdatePersistent(PanelDto dto_)
        {
            int idx_ = Persistent.FindIndex(i => i.pan_id == dto_.pan_id);
            Persistent.RemoveAt(idx_);
            AddPersistent(dto_);
        }
        #endregion // PERSISTENCE LAYER
        #endregion // PERSISTENT

        public PanelDto Dto { get; set; }
        public static PanelModel Create() { return new PanelModel(); }
         /// <summary>
         /// Instance list that ReadPersistent fills before copying it into Persistent.
         /// </summary>
         public List<PanelDto> lDto = new List<PanelDto>();
    }
}
