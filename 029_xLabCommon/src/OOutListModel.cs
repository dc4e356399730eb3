/*
 * Reads and writes rows of the ooutlist table. Each row links an order (oo_oid) and an output
 * device (oo_devid) to a report timestamp oo_dt, an out type and a report type, and a
 * DateTime.MinValue timestamp ('0001-01-01 00:00:00' in SQL) marks an output that is still
 * pending. Each method that queries directly opens its own MySqlClientProxy in a using block.
 * Readers hand query rows to a throwaway OOutListModel and read the result back through Dto or
 * lDto, while writers build their INSERT or UPDATE through setupQuery, which also loads the
 * parameters onto that same proxy. Failures are logged and stored in the shared static Status
 * instead of being thrown, except in Insert, whose exceptions reach AddNew, OrderAmendedChanged
 * and SetDevice_ReportedDateTime. ResetReportedDateTime, SetOoutReportedDateTime,
 * OrderAmendedChanged and UpdateOlist are built from Read, AddNew, Insert and Update.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using MySqlClient;
using xLab.Common;
using prineTia.Framework;
using static xLab.Common.QSCommonEnv;
using xLab.Enums;
using xLab.BsModel;
using xWidgets;

namespace xLab.Common
{
    /// <summary>
    /// Database work happens in static members. Instances are created inside the readers only as
    /// holders for what Init produces from a row or table.
    /// </summary>
    public class OOutListModel
    {
        /// <summary>
        /// Single-row result. It has no initializer, so a reader that skips Init returns it exactly
        /// as constructed.
        /// </summary>
        public OOutListDto Dto { get; set; }
        /// <summary>
        /// Multi-row result. It starts as an empty list, so a reader that skips Init on an empty
        /// table still returns a list rather than null.
        /// </summary>
        public List<OOutListDto> lDto { get; set; } = new List<OOutListDto>();

        /// <summary>
        /// Returns the first pending row for one order on one device. Callers must handle two
        /// different empty results: Dto as constructed when nothing matches, and a new blank
        /// OOutListDto when the query fails.
        /// </summary>
        public static OOutListDto GetOoutNotReported(int oid_, int device_)
        {
            try
            {
                // Status is replaced at the start, so after this call it reflects only this call's
                // outcome.
                Status = new DataBaseStatus();

                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {

                    OOutListModel restul = new OOutListModel();
                    // The literal date equals DateTime.MinValue, so only rows never reported
                    // match. There is no ORDER BY, so if several pending rows exist, the database
                    // decides which one comes first.
                    string sQuery = @"Select * from ooutlist Where oo_oid = @Oid 
                    And oo_devid = @Devid 
                    And oo_dt = '0001-01-01 00:00:00'";

                    dbSQL.AddWithValue("@Oid", oid_, eStringAfiOptions.AppendSQL);
                    dbSQL.AddWithValue("@Devid", device_, eStringAfiOptions.AppendSQL);
                    DataTable dt = dbSQL.DtQuery(sQuery);
                    if (dt.Rows.Count > 0)
                    {
                        // Only row 0 is used. Any further pending rows for the same order and
                        // device are ignored.
                        restul.Init(dt.Rows[0]);
                    }
                    return restul.Dto;
                }
            }
            catch (Exception ex)
            {
                xLog.logEvnt(xLogger.ErrorType.Database, "OOutListModel-GetOoutNotReported", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "OOutListModel-GetOoutNotReported, " + ex.Message;
                return new OOutListDto();
            }
        }

        /// <summary>
        /// Writes every field of the given DTO, oo_dt included, to the row whose oo_idx it carries.
        /// The caller sets the timestamp before calling, because Update does not change it.
        /// </summary>
        public static void SetOoutReported(OOutListDto so)
        {
            OOutListModel.Update(so);
        }

        /// <summary>
        /// Marks as pending again every output row of one device under the sample's valid orders.
        /// Read(sid) supplies the order ids, and each row's oo_dt is set back to MinValue and saved
        /// one by one.
        /// </summary>
        public static void ResetReportedDateTime(int sid, int devid)
        {
            foreach (int oid in Read(sid))
            {
                List<OOutListDto> lOut = OOutListModel.Read(oid, devid, false);
                foreach (OOutListDto dto in lOut)
                {
                    // After this write the row matches the '0001-01-01' filter again, so
                    // GetOoutNotReported will return it and WasReported stops counting it.
                    dto.oo_dt = DateTime.MinValue;
                    OOutListModel.Update(dto);
                }
            }
        }

        /// <summary>
        /// Queues an OrderAmendByUser output for the order on each output device from DeviceModel,
        /// unless such an output is already pending there.
        /// </summary>
        public static void OrderAmendedChanged(int oid_)
        {
            List<DeviceDto> ld = DeviceModel.ReadAllOutputDevices();
            foreach (DeviceDto dto in ld)
            {
                List<OOutListDto> o = OOutListModel.Read(oid_, dto.dev_id);
                // Duplicate guard. If the device already has an OrderAmendByUser row with oo_dt
                // still MinValue, a second pending row would repeat the same output, so the device
                // is skipped. An already reported amendment row does not block a new one.
                OOutListDto e = o.Find(s => s.oo_dt == DateTime.MinValue && s.oo_outtype == OutType.OrderAmendByUser);
                if (null != e)
                {
                    continue;
                }
                // dev_id.Value throws if the device id is null. AddNew goes through Insert, which
                // has no catch, so a database error here leaves the loop and reaches the caller.
                AddNew(oid_, OutType.OrderAmendByUser, dto.dev_id.Value);
            }
        }

        /// <summary>
        /// True as soon as any device has a non-pending row for the order. On a query error it
        /// returns false, which callers cannot tell apart from "never reported" without checking
        /// Status.
        /// </summary>
        public static bool WasReported(int oid_)
        {
            try
            {
                Status = new DataBaseStatus();

                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {

                    string sQuery = @"Select * from ooutlist where oo_oid = @Oid 
                        And oo_dt != '0001-01-01 00:00:00' 
                        Order By oo_dt DESC";
                    dbSQL.AddWithValue("@Oid", oid_, eStringAfiOptions.AppendSQL);
                    DataTable dt = dbSQL.DtQuery(sQuery);
                    if (dt.Rows.Count > 0)
                        return true;
                    return false;
                }
            }
            catch (Exception ex)
            {
                xLog.logEvnt(xLogger.ErrorType.Database, "OOutListModel-WasReported", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "OOutListModel-WasReported, " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Returns the newest oo_dt for one order on one device. Pending rows are not filtered out,
        /// but MinValue sorts last under DESC, so it is returned only when every row is pending or
        /// none exist. Example: rows dated 10:00 and MinValue return 10:00.
        /// </summary>
        public static DateTime GetOoutLastReported(int oid_, int dev_)
        {
            try
            {
                Status = new DataBaseStatus();

                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {

                    OOutListModel res = new OOutListModel();
                    string sQuery = @"Select * from ooutlist where oo_oid = @Oid 
                    And oo_devid = @Devid 
                    Order By oo_dt DESC";
                    dbSQL.AddWithValue("@Oid", oid_, eStringAfiOptions.AppendSQL);
                    dbSQL.AddWithValue("@Devid", dev_, eStringAfiOptions.AppendSQL);
                    DataTable dt = dbSQL.DtQuery(sQuery);
                    if (dt.Rows.Count == 0)
                        return DateTime.MinValue;

                    res.Init(dt.Rows[0]);
                    return res.Dto.oo_dt;
                }
            }
            catch (Exception ex)
            {
                xLog.logEvnt(xLogger.ErrorType.Database, "OOutListModel-GetOoutLastReported(oid,dev)", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "OOutListModel-GetOoutLastReported(oid,dev), " + ex.Message;
                return DateTime.MinValue;
            }
        }

        //This function returns Ooutlist report date time by s-id
        public static DateTime GetOoutLastReported(int sid_, out OutType otype)
        {
            // Only rows with a real date are queried, and within each order the latest row is
            // taken. The greatest of these dates over all valid orders of the sample is returned,
            // or MinValue if none exist.
            try
            {
                Status = new DataBaseStatus();
                otype = OutType.None;
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    otype = OutType.None;
                    DateTime dt_ = DateTime.MinValue;
                    // Only orders with o_status 'V' take part; orders with any other status are
                    // ignored.
                    string sQuery_ = @"Select o_id From orders 
                    Where o_sid = @Sid And o_status = 'V'";
                    dbSQL.AddWithValue("@Sid", sid_, eStringAfiOptions.AppendSQL);

                    OOutListModel OoutList_ = new OOutListModel();

                    foreach (DataRow Order_ in dbSQL.DtQuery(sQuery_).Rows)
                    {
                        // The proxy still holds @Sid and, from the previous pass, @Oid. Clearing
                        // the parameters first means each pass binds exactly one @Oid for its own
                        // order.
                        dbSQL.ClearParameters();

                        string sQuery = @"Select * from ooutlist 
                        where oo_oid = @Oid 
                        And oo_dt != '0001-01-01 00:00:00' 
                        Order By oo_dt DESC";
                        dbSQL.AddWithValue("@Oid", (int)Order_["o_id"], eStringAfiOptions.AppendSQL);
                        DataTable dt = dbSQL.DtQuery(sQuery);
                        if (dt.Rows.Count == 0)
                            continue;

                        // The Init result is appended to lDto. The next line reads the date back
                        // from Dto, so the two must come from the same row.
                        OoutList_.lDto.Add(OoutList_.Init(dt.Rows[0]));

                        DateTime dt_test = OoutList_.Dto.oo_dt;

                        // Keeps the maximum date seen so far. Example: orders whose latest reports
                        // are 10:00 and then 12:00 give dt_ = 10:00 on the first pass, because dt_
                        // is still MinValue, and 12:00 on the second, because it is later.
                        if ((dt_test != DateTime.MinValue) && (dt_ == DateTime.MinValue)) dt_ = dt_test;
                        else if (dt_test != DateTime.MinValue && dt_ != DateTime.MinValue && DateTime.Compare(dt_test, dt_) == 1)
                        {
                            dt_ = dt_test;
                        }
                    }
                    if (OoutList_.lDto.Count > 0)
                    {
                        // otype comes from Dto as left by the last Init in the loop, that is, from
                        // the last order processed that had a reported row. That is not
                        // necessarily the order whose date was kept in dt_.
                        otype = OoutList_.Dto.oo_outtype;
                    }
                    return dt_;
                }
            }
            catch (Exception ex)
            {
                xLog.logEvnt(xLogger.ErrorType.Database, "OOutListModel-GetOoutLastReported(sid,type)", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "OOutListModel-GetOoutLastReported(sid,type), " + ex.Message;
                otype = OutType.None;
                return DateTime.MinValue;
            }
        }

        /// <summary>
        /// Works only on the order's in-memory OutList, with no query and no change to Status.
        /// Example: entries dated MinValue, 08:00 and 11:00 leave 08:00 and 11:00 after the filter,
        /// sort to 11:00 first, and return 11:00.
        /// </summary>
        public static DateTime GetPreviouslyReported(OrderDto dtoOrder_)
        {
            List<OOutListDto> lo = dtoOrder_.OutList.FindAll(oo => oo.oo_dt != DateTime.MinValue);
            Sort(ref lo, e => e.oo_dt, SortDirection.Descending);
            if (lo.Count == 0)
                return DateTime.MinValue;
            return lo[0].oo_dt;
        }


        /// <summary>
        /// Returns the newest real report date for the order across all devices, or MinValue if
        /// none exists or the query fails.
        /// </summary>
        public static DateTime GetOoutPreviouslyReported(int oid_)
        {
            try
            {

                Status = new DataBaseStatus();

                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {

                    DateTime dt_ = DateTime.MinValue;
                    OOutListModel res = new OOutListModel();
                    string sQuery = @"Select * from ooutlist where oo_oid = @Oid 
                    And oo_dt != '0001-01-01 00:00:00' 
                    Order By oo_dt DESC";

                    dbSQL.AddWithValue("@Oid", oid_, eStringAfiOptions.AppendSQL);
                    DataTable dt = dbSQL.DtQuery(sQuery);

                    if (dt.Rows.Count == 0)
                        return DateTime.MinValue;

                    res.Init(dt.Rows[0]);
                    return res.Dto.oo_dt;
                }
            }
            catch (Exception ex)
            {
                xLog.logEvnt(xLogger.ErrorType.Database, "OOutListModel-GetOoutPreviouslyReported", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "OOutListModel-GetOoutPreviouslyReported, " + ex.Message;
                return DateTime.MinValue;
            }
        }

        /// <summary>
        /// Pending rows are not filtered out here, and MinValue sorts last under DESC. Example: a
        /// reported row at 09:00 and one pending row put the pending row at index 1, so the call
        /// returns MinValue rather than 09:00.
        /// </summary>
        public static DateTime GetOoutPreviouslyReported(int oid_, int dev_)
        {
            try
            {

                Status = new DataBaseStatus();

                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {

                    DateTime dt_ = DateTime.MinValue;
                    string sQuery = @"Select * from ooutlist 
                    Where oo_oid = @Oid 
                    And oo_devid = @Devid 
                    Order By oo_dt DESC";

                    dbSQL.AddWithValue("@Oid", oid_, eStringAfiOptions.AppendSQL);
                    dbSQL.AddWithValue("@Devid", dev_, eStringAfiOptions.AppendSQL);
                    DataTable dt = dbSQL.DtQuery(sQuery);

                    OOutListModel res = new OOutListModel();

                    if (dt.Rows.Count > 0)
                    {
                        // Rows are ordered by oo_dt DESC, so index 0 is the latest. One row
                        // returns it, two rows return the earlier one, and three or more return
                        // the second-latest row.
                        switch (dt.Rows.Count)
                        {
                            case 1:
                                res.Init(dt.Rows[0]);
                                dt_ = res.Dto.oo_dt;
                                break;
                            default:
                                // Example with four rows dated d4>d3>d2>d1, in that order:
                                // index 1 holds d3, so d3 is returned.
                                res.Init(dt.Rows[1]);
                                dt_ = res.Dto.oo_dt;
                                break;
                        };
                    };

                    return dt_;
                }
            }
            catch (Exception ex)
            {
                xLog.logEvnt(xLogger.ErrorType.Database, "OOutListModel-GetOoutPreviouslyReported(oid,dev)", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "OOutListModel-GetOoutPreviouslyReported(oid,dev), " + ex.Message;
                return DateTime.MinValue;
            }
        }

        /// <summary>
        /// Turns an already loaded table into DTOs without touching the database or Status.
        /// </summary>
        public static List<OOutListDto> Initialize(DataTable dtOout)
        {
            OOutListModel result = new OOutListModel();
            result.Init(dtOout);
            return result.lDto;
        }

        /// <summary>
        /// Loads every output row of one order, for all devices and in database order, with no date
        /// filter.
        /// </summary>
        public static List<OOutListDto> ReadByOid(int? oid_)
        {
            try
            {
                Status = new DataBaseStatus();

                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {

                    OOutListModel res = new OOutListModel();

                    string sQuery_ = @"
SELECT
    oo.*
FROM
    ooutlist oo
WHERE oo.oo_oid = @OID

";
                    dbSQL.ClearParameters();

                    dbSQL.AddWithValue("@OID", oid_, eStringAfiOptions.AppendSQL);

                    DataTable dt = dbSQL.DtQuery(sQuery_);

                    // Init is skipped on an empty table, and the empty lDto created with the
                    // instance is returned.
                    if (dt.Rows.Count > 0)
                        res.Init(dt);

                    return res.lDto;
                }
            }
            catch (Exception ex)
            {
                // The error text reuses the Read(oid,dev) label, so log searches for that label
                // also match failures from here and from ReadBySid.
                xLog.logEvnt(xLogger.ErrorType.Database, "OOutListModel-Read(oid,dev)", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "OOutListModel-Read(oid,dev), " + ex.Message;
                return new List<OOutListDto>();
            }
        }

        /// <summary>
        /// Loads output rows for every order of a sample, whatever the order's status, unlike
        /// Read(sid), which keeps only 'V' orders.
        /// </summary>
        public static List<OOutListDto> ReadBySid(int? sid_)
        {
            try
            {
                Status = new DataBaseStatus();

                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {

                    OOutListModel res = new OOutListModel();

                    // Because of the LEFT JOINs, a sample with no orders, or an order with no
                    // output rows, still yields a row with NULL oo columns. The oo_idx IS NOT NULL
                    // condition drops those rows, so Init sees only real output rows.
                    string sQuery_ = @"
SELECT
    oo.*
FROM
    samples s
LEFT JOIN orders o ON o.o_sid = s.s_id
LEFT JOIN ooutlist oo ON oo.oo_oid = o.o_id
WHERE s.s_id = @SID
AND oo.oo_idx IS NOT NULL
";
                    dbSQL.ClearParameters();

                    dbSQL.AddWithValue("@SID", sid_, eStringAfiOptions.AppendSQL);

                    DataTable dt = dbSQL.DtQuery(sQuery_);

                    if (dt.Rows.Count > 0)
                        res.Init(dt);

                    return res.lDto;
                }
            }
            catch (Exception ex)
            {
                xLog.logEvnt(xLogger.ErrorType.Database, "OOutListModel-Read(oid,dev)", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "OOutListModel-Read(oid,dev), " + ex.Message;
                return new List<OOutListDto>();
            }
        }

        /// <summary>
        /// With fAll false it returns the order's rows for one device. With fAll true it returns
        /// the rows for all devices and devid_ is not used.
        /// </summary>
        public static List<OOutListDto> Read(int oid_, int? devid_, Boolean fAll = false)
        {
            try
            {

                Status = new DataBaseStatus();

                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {

                    OOutListModel res = new OOutListModel();
                    string sQuery = string.Empty;

                    if (fAll)
                        sQuery = @"Select * from ooutlist Where oo_oid=@OID 
                        Order By oo_dt ASC;";
                    else
                        sQuery = @"Select * from ooutlist Where oo_oid=@OID 
                        And oo_devid = @Devid 
                        Order By oo_dt ASC;";

                    dbSQL.ClearParameters();
                    dbSQL.AddWithValue("@OID", oid_, eStringAfiOptions.AppendSQL);
                    // @Devid is bound even when the fAll query does not reference it, so the two
                    // query texts can share one parameter setup.
                    dbSQL.AddWithValue("@Devid", devid_, eStringAfiOptions.AppendSQL);

                    // ASC ordering puts pending MinValue rows first. GetDevice_ReportedDateTime
                    // and SetDevice_ReportedDateTime both depend on this when they take the first
                    // element.
                    DataTable dt = dbSQL.DtQuery(sQuery);

                    res.Init(dt);
                    return res.lDto;
                }
            }
            catch (Exception ex)
            {
                xLog.logEvnt(xLogger.ErrorType.Database, "OOutListModel-Read(oid,dev)", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "OOutListModel-Read(oid,dev), " + ex.Message;
                return new List<OOutListDto>();
            }
        }

        /// <summary>
        /// Returns the ids of the sample's orders with status 'V'. It is the order source for
        /// ResetReportedDateTime and SetOoutReportedDateTime.
        /// </summary>
        public static List<int> Read(int sid_)
        {
            try
            {
                // Status is not replaced here, so unless this call fails it keeps whatever an
                // earlier call left.
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {

                    List<int> restul = new List<int>();
                    // The o_status condition in WHERE removes the NULL row that the LEFT JOIN
                    // would give a sample without orders, so such a sample yields an empty list.
                    string sQuery = @"SELECT o_id FROM Samples LEFT JOIN orders ON o_sid = s_id WHERE s_id = @SID AND o_status = 'V' ";

                    dbSQL.AddWithValue("@SID", sid_, eStringAfiOptions.AppendSQL);
                    foreach (DataRow dtr in dbSQL.DtQuery(sQuery).Rows)
                        restul.Add(dtr.ToInt("o_id", true).Value);

                    return restul;
                }
            }
            catch (Exception ex)
            {
                xLog.logEvnt(xLogger.ErrorType.Database, "OOutListModel-Read(sid)", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "OOutListModel-Read(sid), " + ex.Message;
                return new List<int>();
            }
        }

        /// <summary>
        /// Saves the sample's output list according to each DTO's Status: New is inserted, Modified
        /// is updated and Deleted is removed by oo_idx. Other statuses are passed over.
        /// </summary>
        public static void InsertOrUpdate(SampleDto sampledto)
        {
            try
            {

                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {

                    // scan all required output
                    foreach (OOutListDto Dto in sampledto.ooutList)
                    {

                        switch (Dto.Status)
                        {
                            case eStatus.New:

                                // Any continue inside the switch skips to the next DTO and leaves
                                // this one's Status as New, so nothing is written for it.
                                DeviceDto ldevNew = DeviceModel.FromId(Dto.oo_devid);
                                if (null == ldevNew) continue;

                                // Laboratory devices need the sample's reference lab to resolve,
                                // and Portal devices need a portal client for the sample's order
                                // location. Devices of any other type go straight to the insert.
                                switch (ldevNew.dev_type)
                                {
                                    case kvDeviceType.Laboratory:
                                        if (!sampledto.s_referencelab.HasValue) continue;
                                        ReferenceLabDto drefNew_ = ReferenceLabModel.FromId(sampledto.s_referencelab);
                                        if (null == drefNew_) continue;
                                        break;
                                    case kvDeviceType.Portal:
                                        if (!sampledto.s_orderlocation.HasValue) continue;
                                        PortalClientDto pordNew = PortalClientModel.FromLocation(sampledto.s_orderlocation, ldevNew);
                                        if (null == pordNew) continue;
                                        break;
                                }

                                dbSQL.ClearParameters();
                                // setupQuery runs before Insert as its argument, so the parameters
                                // are already bound when the statement executes. The DTO becomes
                                // Current only when the returned key is positive.
                                Dto.oo_idx = dbSQL.Insert(setupQuery(Dto, dbSQL, "Insert INto ooutlist ", true));
                                if (Dto.oo_idx > 0)
                                    Dto.Status = eStatus.Current;
                                break;

                            case eStatus.Modified:

                                // Same device checks as for New. A DTO that fails them stays
                                // Modified and is not written.
                                DeviceDto ldevMod = DeviceModel.FromId(Dto.oo_devid);
                                if (null == ldevMod) continue;

                                switch (ldevMod.dev_type)
                                {
                                    case kvDeviceType.Laboratory:
                                        if (!sampledto.s_referencelab.HasValue) continue;
                                        ReferenceLabDto drefMod_ = ReferenceLabModel.FromId(sampledto.s_referencelab);
                                        if (null == drefMod_) continue;
                                        break;
                                    case kvDeviceType.Portal:
                                        if (!sampledto.s_orderlocation.HasValue) continue;
                                        PortalClientDto pordMod = PortalClientModel.FromLocation(sampledto.s_orderlocation, ldevMod);
                                        if (null == pordMod) continue;
                                        break;

                                }
                                dbSQL.ClearParameters();
                                if (dbSQL.Update(setupQuery(Dto, dbSQL, "Update ooutlist ", false)))
                                    Dto.Status = eStatus.Current;
                                break;

                            // The row is deleted by its key, but the DTO keeps Status Deleted, so
                            // a later pass over the same list would issue the delete again.
                            case eStatus.Deleted:
                                dbSQL.ClearParameters();
                                dbSQL.AddWithValue("@IDX", Dto.oo_idx, eStringAfiOptions.AppendSQL);
                                dbSQL.Delete("Delete from ooutlist Where oo_idx = @IDX");

                                DeviceDto Dev = DeviceModel.FromId(Dto.oo_devid);
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // This method does not replace Status at its start, so Status shows an error only
                // if this call or an earlier one failed.
                xLog.logEvnt(xLogger.ErrorType.Database, "OOutListModel-InserOrUpdate", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "OOutListModel-InserOrUpdate, " + ex.Message;
            }
        }

        /// <summary>
        /// Like InsertOrUpdate(SampleDto) but without the device checks. Deleted and every other
        /// status besides New and Modified are ignored.
        /// </summary>
        public static void InsertOrUpdateAll(List<OOutListDto> lDto)
        {
            try
            {
                Status = new DataBaseStatus();

                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {

                    // scan all required output
                    foreach (OOutListDto Dto in lDto)
                    {
                        dbSQL.ClearParameters();
                        switch (Dto.Status)
                        {
                            case eStatus.New:
                                Dto.oo_idx = dbSQL.Insert(setupQuery(Dto, dbSQL, "Insert INto ooutlist ", true));
                                if (Dto.oo_idx > 0)
                                    Dto.Status = eStatus.Current;
                                break;

                            case eStatus.Modified:
                                if (dbSQL.Update(setupQuery(Dto, dbSQL, "Update ooutlist ", false)))
                                    Dto.Status = eStatus.Current;
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                xLog.logEvnt(xLogger.ErrorType.Database, "OOutListModel-InserOrUpdateAll", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "OOutListModel-InserOrUpdateAll, " + ex.Message;
            }
        }

        /// <summary>
        /// Handles one DTO. Any status other than New or Modified does nothing.
        /// </summary>
        public static void InsertOrUpdate(OOutListDto Dto_)
        {
            try
            {

                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {

                    // scan all required output

                    switch (Dto_.Status)
                    {
                        case eStatus.New:

                            Dto_.oo_idx = dbSQL.Insert(setupQuery(Dto_, dbSQL, "Insert INto ooutlist ", true));
                            if (Dto_.oo_idx > 0)
                                Dto_.Status = eStatus.Current;
                            break;

                        case eStatus.Modified:

                            if (dbSQL.Update(setupQuery(Dto_, dbSQL, "Update ooutlist ", false)))
                                Dto_.Status = eStatus.Current;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                xLog.logEvnt(xLogger.ErrorType.Database, "OOutListModel-InserOrUpdate", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "OOutListModel-InserOrUpdate, " + ex.Message;
            }
        }

        /// <summary>
        /// Has no try/catch and does not touch Status, so database errors reach the caller. Only
        /// oo_idx is set from the returned key; the DTO's Status is left as it was.
        /// </summary>
        public static void Insert(OOutListDto oo_)
        {
            using (MySqlClientProxy dbSQL = new MySqlClientProxy())
            {
                oo_.oo_idx = dbSQL.Insert(setupQuery(oo_, dbSQL, "Insert INto ooutlist ", true));
            }
        }

        /// <summary>
        /// Updates by oo_idx whatever the DTO's Status says, and marks it Current only when the
        /// proxy reports success. An oo_idx that matches no row is not detected here.
        /// </summary>
        public static void Update(OOutListDto oout_)
        {
            try
            {
                Status = new DataBaseStatus();

                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    if (dbSQL.Update(setupQuery(oout_, dbSQL, "Update ooutlist ", false)))
                        oout_.Status = eStatus.Current;
                }
            }
            catch (Exception ex)
            {
                xLog.logEvnt(xLogger.ErrorType.Database, "OOutListModel-Insert", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "OOutListModel-insert, " + ex.Message;
            }
        }

        /// <summary>
        /// Creates a pending output row: oo_dt is MinValue and the report type is InitAsNotPrinted.
        /// Insert fills in oo_idx, but the new DTO is not returned.
        /// </summary>
        public static void AddNew(int? oid_, OutType type_, int? dev_)
        {
            OOutListDto o = new OOutListDto()
            {
                oo_oid = oid_,
                oo_devid = dev_,
                oo_dt = DateTime.MinValue,
                oo_outtype = type_,
                oo_rpttype = OutRptType.InitAsNotPrinted
            };
            OOutListModel.Insert(o);
        }

        public static void Remove(int? devid_, int oid_)
        {
            try
            {
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    string sQuery = @"Delete From ooutlist Where oo_devid = @Devid AND oo_oid = @SID;";
                    dbSQL.AddWithValue("@Devid", devid_, eStringAfiOptions.AppendSQL);
                    dbSQL.AddWithValue("@SID", oid_, eStringAfiOptions.AppendSQL);
                    dbSQL.Delete(sQuery);
                }
            }
            catch (Exception ex)
            {
                xLog.logEvnt(xLogger.ErrorType.Database, "OOutListModel-Remove", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "OOutListModel-Remove, " + ex.Message;
            }
        }

        /// <summary>
        /// Deletes the device's rows for every order at once.
        /// </summary>
        public static void Delete(int? devid_)
        {
            try
            {
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    string sQuery = @"Delete From ooutlist Where oo_devid = @Devid;";
                    dbSQL.AddWithValue("@Devid", devid_, eStringAfiOptions.AppendSQL);
                    dbSQL.Delete(sQuery);
                }
            }
            catch (Exception ex)
            {
                xLog.logEvnt(xLogger.ErrorType.Database, "OOutListModel-Remove", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "OOutListModel-Remove, " + ex.Message;
            }
        }

        /// <summary>
        /// Creates a pending LabRequest row for the device on each order that has no row for that
        /// device yet, that is not in status 'D' and that was collected after the given date. The
        /// optional location narrows this to samples ordered from that location. The bar advances
        /// by one per order.
        /// </summary>
        public static void UpdateOlist(int? devid_, DateTime datetime, ProgressBar pb, LocationDto location = null)
        {
            try
            {

                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    // The device condition sits in the JOIN clause, not in WHERE, so orders with
                    // rows only for other devices still appear. oo.oo_oid IS NULL then keeps
                    // exactly the orders with no row for this device.
                    string sQuery = @"
SELECT 
    o.o_id, oo.oo_oid
FROM 
    orders o
LEFT JOIN ooutlist oo ON oo.oo_oid = o.o_id AND oo.oo_devid = @Devid
Left Join samples s ON s.s_id = o.o_sid
WHERE 
    o_status != 'D' 
AND 
    o_dtcollected > @Date
AND
    oo.oo_oid IS NULL";

                    dbSQL.ClearParameters();

                    dbSQL.SetAndAdd("@Devid", devid_, dbSQL);
                    dbSQL.SetAndAdd("@Date", datetime, dbSQL);

                    if (location != null)
                    {
                        // This is appended after the base WHERE, so it is ANDed onto it. It must
                        // stay the last clause added to the text.
                        sQuery += @"
AND
    s.s_orderlocation = @OrderLoc";
                        dbSQL.SetAndAdd("@OrderLoc", location.loc_id, dbSQL);
                    }

                    DataTable dt = dbSQL.DtQuery(sQuery);

                    // With nothing to add, the method returns before the progress bar is touched,
                    // so its visibility stays as the caller left it.
                    if (dt.Rows.Count == 0)
                        return;

                    pb.Minimum = 0;
                    pb.Maximum = dt.Rows.Count;
                    pb.Value = 0;
                    pb.Visible = true;

                    foreach (DataRow order in dt.Rows)
                    {
                        // Insert errors are caught by this method's catch. The orders before the
                        // failure keep their new rows, and the bar stays part-filled.
                        OOutListModel.AddNew(order.ToInt("o_id", true), OutType.LabRequest, devid_);
                        pb.Value++;
                    }
                }
            }
            catch (Exception ex)
            {
                xLog.logEvnt(xLogger.ErrorType.Database, "SoutListModel-Read", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "SoutListModel-Read, " + ex.Message;
            }
        }

        /// <summary>
        /// Returns the earliest real report date for the device across the sample's orders. If none
        /// exists it returns the current time, and on a query error it returns MinValue.
        /// </summary>
        public static DateTime GetDevice_Reported(int devid_, int sid_)
        {
            try
            {
                Status = new DataBaseStatus();

                string sQuery = @"Select oo_dt
                From orders
                Left Join ooutlist on oo_oid = o_id
                Where o_sid = @Sid
                And oo_devid = @Devid
                And oo_dt != '0001-01-01 00:00:00'
                Order by oo_dt ASC";

                // DateTime.Now is the no-rows result, not MinValue, so callers cannot use MinValue
                // to tell "never reported" here.
                DateTime dt = DateTime.Now;

                using (MySqlClientProxy db = new MySqlClientProxy())
                {
                    db.AddWithValue("@Sid", sid_, eStringAfiOptions.AppendSQL);
                    db.AddWithValue("@Devid", devid_, eStringAfiOptions.AppendSQL);
                    DataTable dtx = db.DtQuery(sQuery);
                    if (dtx.Rows.Count > 0)
                        dt = (DateTime)dtx.Rows[0]["oo_dt"];

                    return dt;
                }
            }
            catch (Exception ex)
            {
                xLog.logEvnt(xLogger.ErrorType.Database, "OOutListModel-GetDevice_Reported", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "OOutListModel-GetDevice_Reported, " + ex.Message;
                return DateTime.MinValue;
            }
        }

        /// <summary>
        /// Returns the earliest real report date for the order. With the default fAll true, Read
        /// ignores devid_, so the date may come from any device; passing false limits it to devid_.
        /// </summary>
        public Boolean GetDevice_ReportedDateTime(int devid_, int oid_, out DateTime datetime_, Boolean fAll = true)
        {

            datetime_ = DateTime.MinValue;

            List<OOutListDto> lo = OOutListModel.Read(oid_, devid_, fAll);
            if (lo.Count == 0)
            {
                datetime_ = DateTime.MinValue;
                return false;
            }

            List<OOutListDto> lDtos = lo.FindAll(so => so.oo_dt != DateTime.MinValue);
            if (lDtos.Count == 0)
                return false;

            // The list keeps Read's ascending order. Example: MinValue, 08:00 and 11:00 filter to
            // 08:00 and 11:00, and 08:00 is returned with true.
            datetime_ = lDtos[0].oo_dt;
            return true;
        }

        /// <summary>
        /// With no row for the order and device, it inserts a WasPrinted / WasManualPrint row
        /// carrying the given date. If rows exist, it changes the date only when fUpdate is true;
        /// otherwise nothing happens.
        /// </summary>
        public static void SetDevice_ReportedDateTime(int devid_, int oid_, DateTime datetime_, Boolean fUpdate = false)
        {
            List<OOutListDto> lo = OOutListModel.Read(oid_, devid_, false);
            if (lo.Count == 0)
            {
                OOutListDto dto = new OOutListDto()
                {
                    oo_oid = oid_,
                    oo_devid = devid_,
                    oo_dt = datetime_,
                    oo_outtype = OutType.WasPrinted,
                    oo_rpttype = OutRptType.WasManualPrint
                };
                // Insert has no catch, so a database error here propagates to the caller.
                OOutListModel.Insert(dto);
            }
            else
            {
                if (fUpdate)
                {
                    // Because of the ascending order, lo[0] is a pending row if one exists, or
                    // else the earliest reported row. Only that one row is updated.
                    OOutListDto dto = lo[0];
                    dto.oo_dt = datetime_;
                    dto.Status = eStatus.Modified;
                    OOutListModel.Update(dto);
                }
            }
        }

        /// <summary>
        /// Stamps the current time on the device's rows for each valid order of the sample,
        /// inserting a manual-print row where none exists. DateTime.Now is read once per order, so
        /// the stamps can differ slightly.
        /// </summary>
        public static void SetOoutReportedDateTime(int sid, int devid)
        {
            OOutListModel olst = new OOutListModel();
            try
            {
                List<int> lOid = OOutListModel.Read(sid);
                foreach (int oid in lOid)
                {
                    OOutListModel.SetDevice_ReportedDateTime(devid, oid, DateTime.Now, true);
                }
            }
            catch (Exception ex)
            {
                xLog.logEvnt(xLogger.ErrorType.Database, "OOutListModel-Read(sid)", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "OOutListModel-Read(sid), " + ex.Message;
            }
        }

        private static string setupQuery(OOutListDto sout, MySqlClientProxy dbSQL, string sQuery, bool fNew)
        {
            sQuery += " set oo_devid=@Devid,oo_oid=@OID,oo_dt=@Date,oo_outtype=@OutType,oo_rpttype=@ReportType";
            if (!fNew) sQuery += " Where oo_idx = @IDX";

            // Clearing here lets callers reuse one proxy across DTOs without binding a parameter
            // name twice.
            dbSQL.ClearParameters();

            dbSQL.AddWithValue("@Devid", sout.oo_devid, eStringAfiOptions.AppendSQL);
            dbSQL.AddWithValue("@OID", sout.oo_oid, eStringAfiOptions.AppendSQL);
            dbSQL.AddWithValue("@Date", sout.oo_dt, eStringAfiOptions.AppendSQL);
            dbSQL.AddWithValue("@OutType", sout.oo_outtype, eStringAfiOptions.AppendSQL);
            dbSQL.AddWithValue("@ReportType", sout.oo_rpttype, eStringAfiOptions.AppendSQL);
            // @IDX is bound for inserts too, where the text never uses it, so one binding sequence
            // serves both statements.
            dbSQL.AddWithValue("@IDX", sout.oo_idx, eStringAfiOptions.AppendSQL);
            return sQuery;
        }

        /// <summary>
        /// One status shared by every static method. Many methods replace it at their start, so it
        /// usually describes only the last call.
        /// </summary>
        public static DataBaseStatus Status = new DataBaseStatus();

        #region -  sorts  -

        public enum SortDirection { Ascending, Descending };


        /// <summary>
        /// OrderBy builds a new list, so the caller's variable is reassigned through ref. Ties keep
        /// their relative order, because LINQ ordering is stable.
        /// </summary>
        private static void Sort<TKey>(ref List<OOutListDto> list, Func<OOutListDto, TKey> sorter_, SortDirection direction)
        {
            if (direction == SortDirection.Ascending)
                list = list.OrderBy(sorter_).ToList();
            else
                list = list.OrderByDescending(sorter_).ToList();
        }

        #endregion -  sorts  -

    }

    /// <summary>
    /// Property bag with nullable ids, a timestamp, a reason text and an eStatus value; it has no
    /// behavior of its own.
    /// </summary>
    public class OrderCancelDto
    {
        public int? idx { get; set; }
        public DateTime cancel_timestamp { get; set; }
        public int? cancel_by { get; set; }
        public string cancel_reason { get; set; }
        public int? cancel_orderid { get; set; }
        public int? cancel_sid { get; set; }
        public eStatus Status { get; set; }
    }
}
