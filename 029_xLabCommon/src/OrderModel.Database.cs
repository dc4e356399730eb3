/*
 * Turns joined order rows into OrderDto objects and saves orders back to MySQL according to each
 * dto's status. Initialize keeps one row per o_id and builds each dto through create. It then adds
 * container, AOE, out-list, ICD and result data, sorts by Porder and stores the list in a shared
 * static field that GetOrders returns. The write methods switch on eStatus. New inserts and takes
 * the returned id, Update rewrites by o_id, and Delete removes the order and its ooutlist rows,
 * with child records saved afterwards. Write failures are logged and kept in the static Status
 * instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Dt = xLab.Enums;
using WebPortal.Types;
using static xLab.Common.QSCommonEnv;
using MySqlClient;
using xLab.Enums;
using prineTia.Framework;
using System.Linq;

namespace xLab.Common
{
    public class OrderModel
    {
        /// <summary>
        /// Shared error state for the write methods. DeleteOrder, InsertOrUpdateAll and
        /// InsertOrUpdate replace it on entry, but UpdateOrderBilled only writes to it on failure,
        /// so after a successful billing update it can still hold an earlier error.
        /// </summary>
        public static DataBaseStatus Status = new DataBaseStatus();
        /// <summary>
        /// Shared across all callers and threads: every Initialize call replaces this field with a
        /// new list, so a list returned earlier may be stale after a later call.
        /// </summary>
        static List<OrderDto> orders = new List<OrderDto>();

        public OrderDto Dto { get; set; }
        public List<OrderDto> lDto { get; set; } = new List<OrderDto>();
        public OrderModel()
        {
        }

        /// <summary>
        /// Maps one row to a dto marked Unchanged, so a later save skips it unless its status is
        /// changed. The column o_verifiedby fills o_verifyedby and o_editby fills o_editedby, so
        /// renaming either side breaks the mapping silently.
        /// </summary>
        static OrderDto create(DataRow dr)
        {
            // Two lookups run for every row. The container details come from the test's primary
            // container, not from the row's o_containerid.
            var TestDto = Common.TestModel.FromTid(dr.ToInt("o_testid"));
            var container = ContainerModel.FromId(TestDto.ts_primarycontainer);
            OrderDto dto = new OrderDto()
            {
                o_id = dr.ToInt("o_id"),
                o_containerid = dr.ToInt("o_containerid"),
                o_status = dr.ToDbString("o_status"),
                o_dtordered = dr.DbToDateTime("o_dtordered"),
                o_collected = dr.ToBool("o_collected"),
                o_orderedby = dr.ToInt("o_orderedby"),
                o_dtcollected = dr.DbToDateTime("o_dtcollected"),
                o_collectedby = dr.ToInt("o_collectedby"),
                o_dtstarted = dr.DbToDateTime("o_dtstarted"),
                o_startedby = dr.ToInt("o_startedby"),
                o_dtverified = dr.DbToDateTime("o_dtverified"),
                o_verifyedby = dr.ToInt("o_verifiedby"),
                o_dtedited = dr.DbToDateTime("o_dtedited"),
                o_editedby = dr.ToInt("o_editby"),
                o_sid = dr.ToInt("o_sid"),
                o_testid = dr.ToInt("o_testid"),
                o_vid = dr.ToDbString("o_vid"),
                o_billed = dr.ToBool("o_billed"),
                o_dtbilled = dr.DbToDateTime("o_dtbilled"),
                o_reviewed = dr.ToBool("o_reviewed"),
                o_dtreviewed = dr.DbToDateTime("o_dtreviewed"),
                o_reviewedby = dr.ToInt("o_reviewedby"),
                o_priority = dr.ToDbString("o_priority"),
                o_final = dr.ToBool("o_final"),
                o_placer = dr.ToDbString("o_placer"),
                o_reflab = dr.ToInt("o_reflab"),
                Status = eStatus.Unchanged,
                ts_name = TestDto.ts_name,
                ts_code = TestDto.ts_code,
                TestId = TestDto.ts_id,
                SampleTypeId = container.SampleTypeId,
                SampleType = container.SampleTypeName,
                cs_name = container.Name,
                cs_notes = container.Notes,
            };
            // Porder is set only when the row carries a facility. The facility's default
            // print-order parameter and the test id select the position, and a missing value falls
            // back to 1.
            if(dr.ToInt("pt_facility") != null)
            {
                dto.Porder = PrintOrderModel.TestOrder(SysParamsModel.GetParam(SysParamsModel.SYSDefaultPO, dr.ToInt("pt_facility")).sys_int, dr.ToInt("o_testid"));
                if (!dto.Porder.HasValue) dto.Porder = 1;
            }

            return dto;

        }


        /// <summary>
        /// dtOrders may hold several rows per order, one per result r_id. For rows (o_id 5, r_id
        /// 10), (5, 11), (5, null) and (6, null), two dtos are built. Order 5 gets a two-row result
        /// table, while order 6 gets no out list, ICD list or results. The method throws on failure
        /// instead of using Status.
        /// </summary>
        public static List<OrderDto> Initialize(DataTable dtOrders, eModelFlags flags)
        {

            var result = new List<OrderDto>();
            // Keeps the first row seen for each o_id, so order-level columns are read from that
            // row only.
            var distinctOrders = dtOrders.AsEnumerable().Distinct(new DataRowComparer("o_id")).ToList();
            // Returns a new empty list, also stored as the shared list, when the table has no rows.
            if (distinctOrders.Count == 0) { orders = result; return result; }
            foreach (var order in distinctOrders)
            {
                OrderDto dto = create(order);
                dto.Conainer = SampleContainerModel.FromIdx(dto.o_containerid);
                dto.AoeList.AddRange(AoeOrderModel.FromOid(dto.o_id));
                // Selects this order's rows that have a result id, one per r_id. Rows with a null
                // r_id are dropped here, even though they still produced the dto above.
                var porders = dtOrders.AsEnumerable().Where(o => o.Field<int?>("r_id").HasValue && o.Field<int?>("o_id") == order.ToInt("o_id")).Distinct(new DataRowComparer("r_id"));
                if (porders.Any())
                {
                    // CopyToDataTable throws on an empty sequence, which the Any check above rules
                    // out.
                    var opord = porders.CopyToDataTable();
                    // The out list, ICD list and results are read only for orders that have at
                    // least one result row.
                    dto.OutList.AddRange(OOutListModel.ReadByOid(order.ToInt("o_id")));
                    if (flags.HasFlag(eModelFlags.Icd))
                    {
                        dto.ICDlist.AddRange(OrderIcdModel.FromOrder(dto));
                    }
                    if (flags.HasFlag(eModelFlags.Results))
                    {
                        dto.Results.AddRange(DResultsModel.Initialize(opord));
                    }
                }
                
                result.Add(dto);
            }
            // OrderBy is stable and places null Porder values before numbers. Orders with equal
            // positions keep their table order.
            var sorted = result.OrderBy(x => x.Porder).ToList();
            orders = sorted;
            return sorted;
        }


        /// <summary>
        /// Resets Status and returns true unless the try block throws. In that case the message is
        /// logged and stored in Status, and the method returns false.
        /// </summary>
        public static bool DeleteOrder(OrderDto dto)
        {
            Status = new DataBaseStatus();
            try
            {
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    foreach (var res in dto.Results)
                    {
                    }


                    foreach (var icd in dto.ICDlist)
                    {
                    }

                    foreach (var ool in dto.OutList)
                    {
                    }

                }

            }
            catch (Exception ex)
            {

                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "PatientModel-Read", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "OrderModel-DeleteOrder, " + ex.Message;
                return false;

            }
            return true;
        }


        /// <summary>
        /// Saves every order of the sample over one connection. An exception ends the loop: orders
        /// handled earlier stay written and marked Unchanged, while later ones keep their status.
        /// </summary>
        public static void InsertOrUpdateAll(SampleDto sampledto)
        {


            try
            {

                Status = new DataBaseStatus();
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    foreach (var itm in sampledto.SampleOrders)
                    {
                        // Drops parameters left by the previous order so they don't leak into this
                        // order's command.
                        dbSQL.ClearParameters();
                        switch (itm.Status)

                        {

                            case Dt.eStatus.New:
                                itm.o_sid = sampledto.s_id;
                                // Resolves the container by matching GUIDs within this sample.
                                // Without a match, o_containerid keeps its current value.
                                SampleContainerDto con_ = sampledto.containerList.Find(c => c.guid == itm.containerGUID);
                                if (con_ != null) itm.o_containerid = con_.cont_idx;
                                // Only a positive id counts as success. Otherwise the order stays
                                // New and none of its children are saved.
                                itm.o_id = dbSQL.Insert(SetQuery(itm, dbSQL, "Insert Into orders ", true));
                                if (itm.o_id > 0)
                                {
                                    itm.Status = eStatus.Unchanged;

                                    
                                    // Merges Icds into ICDlist by code. If ICDlist holds A and
                                    // Icds holds A, B, B, only one B is added, because the second
                                    // B finds the first.
                                    foreach (var ico in itm.Icds)
                                    {
                                        if (itm.ICDlist.Find(ic => ic.x_icd == ico.x_icd) != null)
                                        { }
                                        else
                                        {
                                           itm.ICDlist.Add(new OrderIcdDto() { x_icd = ico.x_icd, x_oid = itm.o_id });
                                        }
                                    }
                                    // Stamps the new id on every entry, including those that were
                                    // in ICDlist before the merge.
                                    foreach(var ic in itm.ICDlist) ic.x_oid = itm.o_id;
                                    OrderIcdModel.InsertOrUpdate(itm.ICDlist);
                                    foreach (var ao in itm.AoeList) ao.oid = itm.o_id;
                                    AoeOrderModel.InsertOrUpdate(itm.AoeList);
                                    UpdateOutRequirements(itm, dbSQL);
                                }
                                break;
                            

                            case Dt.eStatus.Update:

                                if (dbSQL.Update(SetQuery(itm, dbSQL, "Update orders ", false)))
                                {
                                    itm.Status = eStatus.Unchanged;
                                    foreach (var ic in itm.ICDlist) ic.x_oid = itm.o_id;
                                    OrderIcdModel.InsertOrUpdate(itm.ICDlist);
                                    foreach (var ao in itm.AoeList) ao.oid = itm.o_id;
                                    AoeOrderModel.InsertOrUpdate(itm.AoeList);
                                    UpdateOutRequirements(itm, dbSQL);
                                }
                                break;
                            // The ooutlist rows go only when the order row was deleted. The ICD
                            // and AOE entries are marked Delete and saved whether or not that
                            // happened, and the order's own status is left as Delete.
                            case Dt.eStatus.Delete:
                                {
                                    if (dbSQL.Delete(string.Format("Delete From orders Where o_id={0}", itm.o_id)))
                                    {
                                        if (itm.o_id != -1)
                                            dbSQL.Delete(string.Format("Delete From ooutlist Where oo_oid = {0}", itm.o_id));
                                    }
                                }
                                

                                foreach (var ic in itm.ICDlist) ic.Status = eStatus.Delete;
                                OrderIcdModel.InsertOrUpdate(itm.ICDlist);
                                foreach (var ao in itm.AoeList) ao.Status = eStatus.Delete;
                                AoeOrderModel.InsertOrUpdate(itm.AoeList);
                                break;
                            // Unchanged orders resave only their ICD list; the AOE and out lists
                            // are not written.
                            case Dt.eStatus.Unchanged:

                                OrderIcdModel.InsertOrUpdate(itm.ICDlist);
                                break;
                           


                        }



                    }
                }
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "OrderModel-InsertOrUpdateAll", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "OrderModel-InsertOrUpdateAll, " + ex.Message;
            }


        }



        /// <summary>
        /// Sets o_billed through bound parameters and returns the Update result. Any exception
        /// returns false and is recorded in Status.
        /// </summary>
        public static bool UpdateOrderBilled(int oid_, bool billed_)
        {
            try
            {
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    string ion_billsql = @"
UPDATE `orders`
SET `o_billed` = @Bill
WHERE
    `o_id` = @IDX";
                    dbSQL.ClearParameters();
                    dbSQL.SetAndAdd("@Bill", billed_, dbSQL);
                    dbSQL.SetAndAdd("@IDX", oid_, dbSQL);
                    return dbSQL.Update(ion_billsql);

                }
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "OrderModel-UpdateOrder", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "OrderModel-InsertOrUpdateAll, " + ex.Message;

            }
            return false;
        }

        /// <summary>
        /// Single-order counterpart of InsertOrUpdateAll. It sets neither o_sid nor the container
        /// and merges no Icds. It neither stamps the new id on ICD entries nor touches the AOE
        /// list; the ICD list is saved as given.
        /// </summary>
        public static void InsertOrUpdate(OrderDto dto_)
        {
            try
            {

                Status = new DataBaseStatus();
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {

                    switch (dto_.Status)

                    {

                        case Dt.eStatus.New:

                            // No trailing space is needed in the prefix, because SetQuery begins
                            // its fragment with " Set".
                            dto_.o_id = dbSQL.Insert(SetQuery(dto_, dbSQL, "Insert Into orders", true));
                            if (dto_.o_id > 0)
                            {
                                dto_.Status = eStatus.Unchanged;
                                OrderIcdModel.InsertOrUpdate(dto_.ICDlist);
                                UpdateOutRequirements(dto_, dbSQL);
                            }
                            break;
                        case Dt.eStatus.Update:

                            if (dbSQL.Update(SetQuery(dto_, dbSQL, "Update orders ", false)))
                            {
                                dto_.Status = eStatus.Unchanged;
                                OrderIcdModel.InsertOrUpdate(dto_.ICDlist);
                                UpdateOutRequirements(dto_, dbSQL);
                            }
                            break;
                        case Dt.eStatus.Delete:
                            {
                                if(dbSQL.Delete(string.Format("Delete From orders Where o_id={0}", dto_.o_id)))
                                {
                                    if(dto_.o_id != -1)
                                        dbSQL.Delete(string.Format("Delete From ooutlist Where oo_oid = {0}",dto_.o_id));
                                }
                                    
                            }
                           
                            foreach(var ic in dto_.ICDlist) ic.Status = eStatus.Delete;
                            OrderIcdModel.InsertOrUpdate(dto_.ICDlist);
                            break;
                        case Dt.eStatus.Unchanged:

                            OrderIcdModel.InsertOrUpdate(dto_.ICDlist);
                            break;


                    }
                }

            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "OrderModel-InsertOrUpdate", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "OrderModel-InsertOrUpdate, " + ex.Message;
            }
        }

        /// <summary>
        /// Copies the order id onto every out-list entry before saving the whole list, so new
        /// entries refer to an order inserted just before.
        /// </summary>
        static void UpdateOutRequirements(OrderDto dto_, MySqlClientProxy dbSQL) 
        {
            
            foreach (var oo in dto_.OutList)
            {
                oo.oo_oid = dto_.o_id;
            }
            OOutListModel.InsertOrUpdateAll(dto_.OutList);


        }


        /// <summary>
        /// Builds MySQL's "INSERT ... SET" or "UPDATE ... SET" form. The value returned by each
        /// SetAndAdd is concatenated in as that column's placeholder. Parameters are cleared first
        /// so the command carries only this order's values. Inserts leave o_id out, so the database
        /// assigns it. For fNew false, "Update orders " becomes "Update orders  Set o_containerid =
        /// ... ,o_reflab = ... WHERE o_id = ...".
        /// </summary>
        static string SetQuery(OrderDto Dto, MySqlClientProxy dbSQL, string sQuery, bool fNew)
        {
            dbSQL.ClearParameters();
            sQuery += " Set o_containerid = " + dbSQL.SetAndAdd("@Containerid", Dto.o_containerid, dbSQL);
            sQuery += " ,o_status = " + dbSQL.SetAndAdd("@Status", Dto.o_status, dbSQL);
            sQuery += " ,o_dtordered = " + dbSQL.SetAndAdd("@DtOrdered", Dto.o_dtordered, dbSQL);
            sQuery += " ,o_orderedby = " + dbSQL.SetAndAdd("@Orderedby", Dto.o_orderedby, dbSQL);
            sQuery += " ,o_dtcollected = " + dbSQL.SetAndAdd("@DtCollected", Dto.o_dtcollected, dbSQL);
            sQuery += " ,o_collected = " + dbSQL.SetAndAdd("@Collected", Dto.o_collected, dbSQL);
            sQuery += " ,o_collectedby = " + dbSQL.SetAndAdd("@Collectedby", Dto.o_collectedby, dbSQL);
            sQuery += " ,o_dtstarted = " + dbSQL.SetAndAdd("@DTstarted", Dto.o_dtstarted, dbSQL);
            sQuery += " ,o_startedby = " + dbSQL.SetAndAdd("@Startedby", Dto.o_startedby, dbSQL);
            sQuery += " ,o_dtverified = " + dbSQL.SetAndAdd("@DTverified", Dto.o_dtverified, dbSQL);
            sQuery += " ,o_verifiedby = " + dbSQL.SetAndAdd("@Verifiedby", Dto.o_verifyedby, dbSQL);
            sQuery += " ,o_dtedited = " + dbSQL.SetAndAdd("@DTedited", Dto.o_dtedited, dbSQL);
            sQuery += " ,o_editby = " + dbSQL.SetAndAdd("@Editby", Dto.o_editedby, dbSQL);
            sQuery += " ,o_sid = " + dbSQL.SetAndAdd("@Sid", Dto.o_sid, dbSQL);
            sQuery += " ,o_testid = " + dbSQL.SetAndAdd("@Testid", Dto.o_testid, dbSQL);
            sQuery += " ,o_billed = " + dbSQL.SetAndAdd("@Billed", Dto.o_billed, dbSQL);
            sQuery += " ,o_dtbilled = " + dbSQL.SetAndAdd("@DTbilled", Dto.o_dtbilled, dbSQL);
            sQuery += " ,o_vid = " + dbSQL.SetAndAdd("@Vid", Dto.o_vid, dbSQL);
            sQuery += " ,o_reviewed = " + dbSQL.SetAndAdd("@Reviewed", Dto.o_reviewed, dbSQL);
            sQuery += " ,o_dtreviewed = " + dbSQL.SetAndAdd("@DTReviewed", Dto.o_dtreviewed, dbSQL);
            sQuery += " ,o_reviewedby = " + dbSQL.SetAndAdd("@ReviededBy", Dto.o_reviewedby, dbSQL);
            sQuery += " ,o_priority = " + dbSQL.SetAndAdd("@Priority", Dto.o_priority, dbSQL);
            sQuery += " ,o_final = " + dbSQL.SetAndAdd("@Final", Dto.o_final, dbSQL);
            sQuery += " ,o_placer = " + dbSQL.SetAndAdd("@Placer", Dto.o_placer, dbSQL);
            sQuery += " ,o_reflab = " + dbSQL.SetAndAdd("@RefLab", Dto.o_reflab, dbSQL);
            
            if (!fNew) sQuery += " WHERE o_id = " + dbSQL.SetAndAdd("@IDX", Dto.o_id, dbSQL);
            return sQuery;

        }

        /// <summary>
        /// Returns the shared list from the most recent Initialize, whatever instance calls it. It
        /// is the same list object, so changes made through it are seen by every caller.
        /// </summary>
        public List<OrderDto> GetOrders()
        {
            return orders;
        }

        
    }


    /// <summary>
    /// One row of the drug table, with its drug orders and analyte attached when loaded through
    /// Init.
    /// </summary>
    public class DrugsDto
    {
        public int? sdrug_idx { get; set; }
        public int? sdrug_rsid { get; set; }
        public string sdrug_detectionwin { get; set; }
        public string sdrug_noana_rx { get; set; }
        public string sdrug_norx_ana { get; set; }
        public int? sdrug_drgf_idx { get; set; }
        public bool sdrug_isparent { get; set; }
        public int? sdrug_hrs { get; set; }
        public int? sdrug_dectrnglow { get; set; }
        public int? sdrug_dectrnghigh { get; set; }
        public int? sdrug_order { get; set; }
        public DateTime lastmodified { get; set; }
        public List<DrugOrderDto> DrugOrder { get; set; }
        public Enums.eStatus Status { get; set; }
        public ResultsDto analyte { get; set; }
        /// <summary>
        /// Starts empty; Init does not fill it.
        /// </summary>
        public List<CutOffDto> cutoffList = new List<CutOffDto>();
    }

    public class CutOffDto
    {

        public int? cutoff_dsrug_idx { get; set; }
        public int? cutoff_st_idx { get; set; }

        public decimal? cutoff_value { get; set; }

        public Enums.eStatus Status { get; set; }


    }


    public static class PainManagementModelExtensions
    {
        /// <summary>
        /// Appends one DrugsDto per row to the model's lDto without clearing entries already there.
        /// Each row runs two more lookups, one by sdrug_idx for drug orders and one by sdrug_rsid
        /// for the analyte. The rows are added in table order.
        /// </summary>
        public static void Init(this PainManagementModel model_, DataTable dt_)
        {
            foreach (DataRow r in dt_.Rows)
            {
                model_.lDto.Add(new DrugsDto()
                {
                    sdrug_idx = r.ToInt("sdrug_idx"),
                    sdrug_rsid = r.ToInt("sdrug_rsid"),
                    sdrug_detectionwin = r.ToDbString("sdrug_detectionwin"),
                    sdrug_noana_rx = r.ToDbString("sdrug_noana_rx"),
                    sdrug_norx_ana = r.ToDbString("sdrug_norx_ana"),
                    sdrug_drgf_idx = r.ToInt("sdrug_drgf_idx"),
                    sdrug_isparent = r.ToBool("sdrug_isparent"),
                    sdrug_hrs = r.ToInt("sdrug_hrs"),
                    sdrug_dectrnglow = r.ToInt("sdrug_dectrnglow"),
                    sdrug_dectrnghigh = r.ToInt("sdrug_dectrnghigh"),
                    sdrug_order = r.ToInt("sdrug_order"),
                    lastmodified = r.DbToDateTime("lastmodified"),
                    DrugOrder = DrugOrderModel.FromMetabolite(r.ToInt("sdrug_idx"), false),
                    analyte = ResultsModel.FromId(r.ToInt("sdrug_rsid"), false),

                });
            }

        }


    }

}
