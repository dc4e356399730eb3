/*
 * Caches the billschedule table in the static Persistent list and writes batches of changes back
 * to it. ReadPersistent and Read both run a query, pass the DataTable to the Init extension, which
 * maps each row to a DTO marked read, and return the resulting list. Only ReadPersistent stores
 * its result in Persistent. InsertOrUpdate walks a list of DTOs on one connection, dispatching on
 * each Status to SQL built by SetQuery, then patching Persistent and broadcasting BILLSCHEDULE.
 * The static Status object is reset at the start of each database method and holds the error
 * message when one fails.
 */
using MySqlClient;
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Data.SqlTypes;
using System.Data;
using prineTia.Framework;
using xLab.Enums;
using static xLab.Common.QSCommonEnv;
using DataRowExtensions = prineTia.Framework.DataRowExtensions;

namespace xLab.Common
{
    public class FeeScheduleDto
    {
        public int? bs_id { get; set; }
        public int? bs_billtype { get; set; }
        public int? bs_item { get; set; }
        public BillItemType bs_itemtype { get; set; }
        public decimal? bs_cost { get; set; }
        public decimal? bs_price { get; set; }
        public decimal? bs_workload { get; set; }
        public int? bs_facility { get; set; }
        public eStatus Status { get; set; }
        public DateTime lastmodified { get; set; } = DateTime.MinValue;

        public FeeScheduleDto() { }

    }
    public static class FeeScheduleModelExtensions
    {
        /// <summary>
        /// Appends to lDto without clearing it. Each row's DTO is marked read, so a later
        /// InsertOrUpdate makes no change for it unless its Status is set to something else.
        /// </summary>
        public static void Init(this FeeScheduleModel model_, DataTable dt_)
        {
            foreach (DataRow dr in dt_.Rows)
            {
                model_.lDto.Add(new FeeScheduleDto
                {
                    bs_id = DataRowExtensions.ToInt(dr, "bs_id",true),
                    bs_billtype = DataRowExtensions.ToInt(dr, "bs_billtype", true),
                    bs_item = DataRowExtensions.ToInt(dr, "bs_item", true),
                    bs_itemtype = (BillItemType)DataRowExtensions.ToInt(dr, "bs_itemtype", true),
                    bs_cost = DataRowExtensions.ToDecimal(dr, "bs_cost"),
                    bs_price = DataRowExtensions.ToDecimal(dr, "bs_price"),
                    bs_workload = DataRowExtensions.ToDecimal(dr, "bs_workload"),
                    bs_facility = DataRowExtensions.ToInt(dr, "bs_facility",true),
                    lastmodified = DataRowExtensions.DbToDateTime(dr, "lastmodified"),
                    Status = eStatus.read
                });
            }
        }

    }
    public class FeeScheduleModel
    {
        private static DateTime DbLastModified = DateTime.MinValue;
        /// <summary>
        /// Replaced at the start of each ReadPersistent, Read or InsertOrUpdate, so it reflects
        /// only the most recent of those calls.
        /// </summary>
        public static DataBaseStatus Status = new DataBaseStatus();
        public static List<FeeScheduleDto> Persistent = new List<FeeScheduleDto>();
        public static List<FeeScheduleDto> CurrentFacility = new List<FeeScheduleDto>();
        /// <summary>
        /// On failure the error is logged and recorded in Status. The existing Persistent is
        /// returned unchanged rather than an empty list.
        /// </summary>
        public static List<FeeScheduleDto> ReadPersistent()
        {
            try
            {
                Status = new DataBaseStatus();
                using (var dbSQL = new MySqlClientProxy())
                {
                    DataTable dt = dbSQL.DtQuery("Select * from billschedule");
                    FeeScheduleModel model = Create();
                    model.Init(dt);
                    Persistent = model.lDto.ToList();
                    return Persistent;
                }
            }
            catch (Exception ex) { xLog.logEvnt(xLogger.ErrorType.Database, "FeeScheduleModel-Read", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "FeeScheduleModel-Read, " + ex.Message;
                return Persistent;
            }

        }
        public static void BuildFacilityPersistent(int? facility_)
        {
            
        }
        /// <summary>
        /// Fetches only the rows for one bill type and facility and returns them without touching
        /// Persistent. On failure it returns an empty list, with the error recorded in Status.
        /// </summary>
        public static List<FeeScheduleDto> Read(int? bt,int? facility_)
        {
            try
            {
                Status = new DataBaseStatus();
                using (var dbSQL = new MySqlClientProxy())
                {
                    string sQuery = @"
SELECT
    `bs_id`,`bs_billtype`,`bs_itemtype`,
    `bs_item`,`bs_cost`,
    `bs_price`,`bs_workload`,
    `bs_facility`,`lastmodified`
FROM `billschedule` 
WHERE
    `bs_billtype` = @BillType
AND
    `bs_facility` = @Facility
";
                    dbSQL.ClearParameters();
                    dbSQL.SetAndAdd("@Billtype", bt, dbSQL);
                    dbSQL.SetAndAdd("@Facility", facility_, dbSQL);
                    DataTable dt = dbSQL.DtQuery(sQuery);
                    FeeScheduleModel model = Create();
                    model.Init(dt);
                    return model.lDto.ToList();
                }
            }
            catch (Exception ex) { xLog.logEvnt(xLogger.ErrorType.Database, "FeeScheduleModel-Read", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "FeeScheduleModel-Read, " + ex.Message;
                return new List<FeeScheduleDto>();
            }

        }
        /// <summary>
        /// Searches the cache only and returns null when no entry has that bs_id.
        /// </summary>
        public static FeeScheduleDto FromId(int? idx_)
        {
            return Persistent.Find(f=> f.bs_id==idx_);
        }
        /// <summary>
        /// Handles ldto_ in order and returns false at the first failed insert or update. Earlier
        /// items stay written and cached, because nothing here rolls them back. Returns true once
        /// every item is handled, and an empty list also returns true.
        /// </summary>
        public static bool InsertOrUpdate(List<FeeScheduleDto> ldto_)
        {
            try
            {
                Status = new DataBaseStatus();
                using (var dbSQL = new MySqlClientProxy())
                {
                    foreach (var dto_ in ldto_)
                    {
                        // Parameters are cleared for each item so one DTO's values don't carry
                        // into the next statement on the shared proxy.
                        dbSQL.ClearParameters();
                        switch (dto_.Status)
                        {
                            case eStatus.insert:
                                {
                                    dto_.bs_id = dbSQL.Insert(SetQuery(dto_, dbSQL, "Insert Into billschedule ", true));
                                    if (dto_.bs_id < 0) return false;
                                    // Setting Status back to read means passing the same DTO again
                                    // makes no further change.
                                    dto_.Status = eStatus.read;
                                    AddPersistent(dto_);
                                    break;
                                }
                            case eStatus.update:
                                {
                                    // Update reports success as a bool, so a false result ends the
                                    // batch before the cache is touched.
                                    if (!dbSQL.Update(SetQuery(dto_, dbSQL, "Update billschedule ", false))) return false;
                                    dto_.Status = eStatus.read;
                                    UpdatePersistent(dto_);
                                    break;
                                }
                            case eStatus.delete:
                                {
                                    string sQuery = "Delete From billschedule Where bs_id=@IDX";
                                    dbSQL.AddWithValue("@Idx", dto_.bs_id, eStringAfiOptions.QpiNone);
                                    dbSQL.Delete(sQuery);
                                    // DeletePersistent removes by reference, so dto_ must be the
                                    // same instance held in Persistent for its cache entry to be
                                    // dropped.
                                    DeletePersistent(dto_);
                                    break;
                                }

                        }

                    }
                    return true;
                }
            }
            catch (Exception ex) { xLog.logEvnt(xLogger.ErrorType.Database, "FeeScheduleModel-InsertOrUpdate", ex.Message); 
                Status.Status = eDbStatus.Error;
                Status.Message = "FeeScheduleModel-InsertOrUpdate, " + ex.Message;
                return false;
            }

        }

        /// <summary>
        /// Converts a list through the framework's list-to-DataTable extension, passing the
        /// optional table name through.
        /// </summary>
        public static DataTable ToDataTable(List<FeeScheduleDto> ldto_, string name="" )
        {
            return ldto_.ToDataTable(name);
        }
        /// <summary>
        /// Puts every column into one SET clause after the given statement head. The WHERE on bs_id
        /// is added only when fNew is false, which is the update case.
        /// </summary>
        private static string  SetQuery(FeeScheduleDto Dto_, MySqlClientProxy dbSQL, string sQuery, bool fNew)
        {
            
            dbSQL.ClearParameters();
            sQuery += $" Set bs_billtype = " + dbSQL.SetAndAdd("@BillType", Dto_.bs_billtype, dbSQL);
            sQuery += $" ,bs_item = " + dbSQL.SetAndAdd("@Itm", Dto_.bs_item, dbSQL);
            sQuery += $" ,bs_itemtype = " + dbSQL.SetAndAdd("@ItemType", Dto_.bs_itemtype, dbSQL);
            sQuery += $" ,bs_cost = " + dbSQL.SetAndAdd("@Cost", Dto_.bs_cost, dbSQL);
            sQuery += $" ,bs_price = " + dbSQL.SetAndAdd("@Price", Dto_.bs_price, dbSQL);
            sQuery += $" ,bs_workload = " + dbSQL.SetAndAdd("@Workload", Dto_.bs_workload, dbSQL);
            sQuery += $" ,bs_facility = " + dbSQL.SetAndAdd("@Facility", Dto_.bs_facility, dbSQL);
            sQuery += $" ,lastmodified = " + dbSQL.SetAndAdd("@DTlastmodified", Dto_.lastmodified, dbSQL);
            if (!fNew) sQuery += $" Where bs_id = " + dbSQL.SetAndAdd("@IDX", Dto_.bs_id, dbSQL);
            return sQuery;
        }
        private static void AddPersistent(FeeScheduleDto dto_)
        {
            Persistent.Add(dto_);
            PersistentBroadcast.Broadcast(kvPersistent.BILLSCHEDULE);
        }
        private static void DeletePersistent(FeeScheduleDto dto_)
        {
            Persistent.Remove(dto_);
            PersistentBroadcast.Broadcast(kvPersistent.BILLSCHEDULE);
        }
        /// <summary>
        /// Removes the entry with the matching bs_id and re-adds dto_ at the end, broadcasting
        /// through AddPersistent. The bs_id must already be cached, or RemoveAt(-1) throws;
        /// InsertOrUpdate catches that and returns false.
        /// </summary>
        private static void UpdatePersistent(FeeScheduleDto dto_)
        {
            int idx = Persistent.FindIndex(i => i.bs_id == dto_.bs_id);
            Persistent.RemoveAt(idx);
            AddPersistent(dto_);
        }
        public FeeScheduleDto Dto { get; set; }
        /// <summary>
        /// Used by both read paths, so each call starts from its own empty lDto.
        /// </summary>
        public static FeeScheduleModel Create() => new FeeScheduleModel();
        public List<FeeScheduleDto> lDto = new List<FeeScheduleDto>();

        public FeeScheduleModel() { }

    }
}
