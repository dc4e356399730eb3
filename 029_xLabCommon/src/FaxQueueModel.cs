/*
 * Reads and writes the fax queue table. Each read builds a SQL statement on its own proxy, runs
 * it, and passes the rows to the Init extension, which turns them into FaxQueueDto objects,
 * decompresses the payload and attaches the cached device. Writes go through SetQuery, which binds
 * every column and hands over the compressed payload. The Read and ReadAll overloads differ in
 * filters and ordering: Read returns newest first, ReadAll oldest first. The ReadAll overloads all
 * forward to the one full ReadAll, where MinValue dates and null limits mean "no filter".
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using MySqlClient;
using prineTia.Connector;
using prineTia.Framework;
using xLab.Enums;

namespace xLab.Common
{
    public static class FaxQueueModelExtensions
    {
        /// <summary>
        /// Maps each row to a DTO in row order. idx must be non-null, because the cast from int?
        /// throws when it is null.
        /// </summary>
        public static void Init(this FaxQueueModel model_, DataTable dt_)
        {
            foreach (DataRow dr in dt_.Rows)
            {
                var dto = new FaxQueueDto();

                dto.idx = (int)dr.ToInt("idx");
                dto.fax_status = dr.ToDbString("fax_status");
                dto.fax_dt = dr.DbToDateTime("fax_dt");
                dto.fax_phone = dr.ToDbString("fax_phone");
                dto.fax_sid = dr.ToInt("fax_sid");
                dto.fax_destdevice = dr.ToDbString("fax_destdevice");
                dto.fax_message = dr.ToDbString("fax_message");
                dto.fax_messageUid = dr.ToDbString("fax_messageUid");
                dto.fax_facility = dr.ToInt("fax_facility");
                // A null priority becomes the zero value of kvPriority.
                dto.fax_priority = dr.ToInt("fax_priority").HasValue ? (kvPriority)dr.ToInt("fax_priority").Value : 0;
                // Looks up the device whose guid equals the destination column; device and
                // dev_facility stay null when the cache has no match.
                dto.device = DeviceModel.Persistent.Find(d => d.dev_guid == dr.ToDbString("fax_destdevice"));
                dto.dev_facility
                    = DeviceModel.Persistent.Find(d => d.dev_guid == dr.ToDbString("fax_destdevice"))?.dev_facility;

                var row = dto;
                // Stored data is compressed; callers get the decompressed bytes.
                row.fax_data = Compression.Decompress(dr.ToByte("fax_data"));
                model_.lDto.Add(row);
            }
        }
    }

    public class FaxQueueModel
    {
        #region Class Properties

        public FaxQueueDto Dto { get; set; }
        public List<FaxQueueDto> lDto { get; set; } = new List<FaxQueueDto>();

        #endregion

        #region db Methods
        /// <summary>
        /// The phone is bound as a parameter while the sid is written straight into the text. If
        /// the query fails, the method reports true, so callers treat the fax as already queued.
        /// </summary>
        public static bool IsFaxQueued(int? sid_, string phone_)
        {
            try
            {
                using (var dbSql = new MySqlClientProxy())
                {
                    var sQuery =
                        $"\r\nSelect \r\n    Count(*) \r\nfrom faxque \r\nWhere \r\n    fax_sid = {sid_}\r\nand\r\nfax_phone = {dbSql.SetAndAdd("@Phone", phone_, dbSql)}";
                    var count = dbSql.GetScalarInt(sQuery);

                    return count > 0;
                }
            }
            catch (System.Exception e)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "LocationModel-InsertOrUpdate", e.Message);
                return true;
            }
        }

        /// <summary>
        /// As with IsFaxQueued, an error counts as queued.
        /// </summary>
        public static bool IsSidQueued(int? sid_)
        {
            try
            {
                using (var dbSql = new MySqlClientProxy())
                {
                    var sQuery = $"Select Count(*) from faxque Where fax_sid = {sid_}";
                    var count = dbSql.GetScalarInt(sQuery);

                    return count > 0;
                }
            }
            catch (System.Exception e)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "LocationModel-InsertOrUpdate", e.Message);
                return true;
            }
        }

        /// <summary>
        /// When no row matches, lDto[0] throws, and the catch returns null after logging.
        /// </summary>
        public static FaxQueueDto FromId(int id_)
        {
            try
            {
                using (var dbSql = new MySqlClientProxy())
                {
                    var model = new FaxQueueModel();
                    var dt = dbSql.DtQuery($"Select * from faxque Where idx = {id_}");
                    model.Init(dt);
                    return model.lDto[0];
                }
            }
            catch (System.Exception e)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "LocationModel-InsertOrUpdate", e.Message);
                return null;
            }

        }

        /// <summary>
        /// Without a facility, QSCommonEnv.Facility is used. Both date bounds are inclusive and are
        /// embedded as MySQL datetime literals. Results come newest first, paged by offset and
        /// limit.
        /// </summary>
        public static List<FaxQueueDto> Read(DSQueueLimit limits, string[] status, DateTime from, DateTime to, int? facility)
        {
            using (var dbSql = new MySqlClientProxy())
            {
                if (!facility.HasValue)
                    facility = QSCommonEnv.Facility;

                var model = new FaxQueueModel();
                string filterDate = "WHERE fax_facility = " + facility + "\r\nAND fax_dt >= '" + from.ToMySqlDateTimeString() + "' \r\nAND fax_dt <= '" + to.ToMySqlDateTimeString() + "'";
                // An empty status array applies no status filter. Each status gets its own
                // placeholder (@Status0, @Status1, …), which are joined into an IN list.
                if (status.Length > 0)
                {
                    string filterStatus = "";
                    var i = 0;
                    foreach (var st in status)
                    {
                        var param = dbSql.SetAndAdd("@Status" + i++, st, dbSql);
                        if (string.IsNullOrEmpty(filterStatus))
                            filterStatus = param;
                        else filterStatus += "," + param;
                    }
                    filterDate += " AND fax_status IN(" + filterStatus + ") ";
                }

                var sQuery = "SELECT * FROM faxque \r\n" + filterDate + "\r\nORDER BY fax_dt DESC LIMIT " + limits.offset + "," + limits.limit;
                var dt = dbSql.DtQuery(sQuery);
                model.Init(dt);
                return model.lDto;
            }
        }

        /// <summary>
        /// Same as the dated Read, but without the date range.
        /// </summary>
        public static List<FaxQueueDto> Read(DSQueueLimit limits, string[] status, int? facility_)
        {

            using (var dbSql = new MySqlClientProxy())
            {
                if (!facility_.HasValue)
                    facility_ = QSCommonEnv.Facility;

                var model = new FaxQueueModel();

                string filterDate = string.Format("WHERE fax_facility = {0}", facility_);
                if (status.Length > 0)
                {
                    string filterStatus = "";
                    var i = 0;
                    foreach (var st in status)
                    {
                        var param = dbSql.SetAndAdd("@Status" + i++, st, dbSql);
                        if (string.IsNullOrEmpty(filterStatus))
                            filterStatus = param;
                        else filterStatus += "," + param;
                    }
                    filterDate += " AND fax_status IN(" + filterStatus + ") ";
                }

                var sQuery = string.Format(
                            "SELECT * FROM faxque \r\n{0}\r\nORDER BY fax_dt DESC LIMIT {1},{2}", filterDate, limits.offset, limits.limit);
                var dt = dbSql.DtQuery(sQuery);
                model.Init(dt);
                return model.lDto;
            }
        }
        /// <summary>
        /// Counts the rows of every facility and status.
        /// </summary>
        public static int FaxQueCount()
        {
            using (var dbSql = new MySqlClientProxy())
            {
                return dbSql.GetScalarInt($"SELECT COUNT(*) FROM faxque; ");
            }
        }
        public static List<FaxQueueDto> Read()
        {
            using (var dbSql = new MySqlClientProxy())
            {
                var model = new FaxQueueModel();

                var dt = dbSql.DtQuery("SELECT * FROM faxque ");
                model.Init(dt);
                return model.lDto;
            }
        }

        /// <summary>
        /// Binds both values as named parameters and returns the first match, or null when there is
        /// none.
        /// </summary>
        public static FaxQueueDto Read(string phone_, string messageUid, bool fIncBlob = false)
        {
            using (var dbSql = new MySqlClientProxy())
            {
                var model = new FaxQueueModel();
                var sQuery = @"Select * from faxque Where fax_phone = @Phone And fax_messageUid = @MessageUid";
                dbSql.AddWithValue("@Phone", phone_, eStringAfiOptions.SingleQuote);
                dbSql.AddWithValue("@MessageUid", messageUid, eStringAfiOptions.SingleQuote);
                var dt = dbSql.DtQuery(sQuery);
                model.Init(dt);

                if (model.lDto.Count == 0)
                    return null;
                return model.lDto[0];
            }
        }

        /// <summary>
        /// All statuses and dates for the facility, with no paging.
        /// </summary>
        public static List<FaxQueueDto> ReadAll(bool fIncBlob, int? facility_)
        {
            return ReadAll(null, DateTime.MinValue, DateTime.MinValue, null, fIncBlob, facility_);
        }

        public static List<FaxQueueDto> ReadAll(string status, bool fIncBlob, int? facility_)
        {
            return ReadAll(status, DateTime.MinValue, DateTime.MinValue, null, fIncBlob, facility_);
        }

        public static List<FaxQueueDto> ReadAll(string status, DSQueueLimit limits, bool fIncBlob, int? facility_)
        {
            return ReadAll(status, DateTime.MinValue, DateTime.MinValue, limits, fIncBlob, facility_);
        }

        public static List<FaxQueueDto> ReadAll(string status, DateTime start, DateTime end, bool fIncBlob, int? facility_)
        {
            return ReadAll(status, start, end, null, fIncBlob, facility_);
        }

        /// <summary>
        /// start equal to DateTime.MinValue turns the date filter off; end is only used together
        /// with start. Null limits means no LIMIT clause.
        /// </summary>
        public static List<FaxQueueDto> ReadAll(string status, DateTime start, DateTime end, DSQueueLimit limits, bool fIncBlob, int? facility_)
        {
            using (var dbSql = new MySqlClientProxy())
            {
                if (!facility_.HasValue)
                    facility_ = QSCommonEnv.Facility;

                var model = new FaxQueueModel();

                var sQuery =
                    "\r\nSELECT\r\n    idx, fax_status,fax_priority, fax_dt,fax_phone,fax_sid,fax_facility,\r\n    fax_destdevice,fax_message,fax_messageUid";
                // The payload column is optional, which keeps list queries small.
                if (fIncBlob) sQuery += ",fax_data";
                sQuery += " From faxque";

                var sWhere = string.Empty;
                // The None facility id means every facility, so no facility condition is added.
                if (facility_ == FacilityDto.None.fid)
                    sWhere = string.Empty;
                else sWhere = string.Format("Where fax_facility = {0}", facility_);

                // Example: status "Queued" with a start date for facility 3 gives "Where
                // fax_facility = 3 AND fax_status = @… AND fax_dt >= @… AND fax_dt <= @…". With
                // the None facility, the clause starts at "where" instead.
                if (!string.IsNullOrEmpty(status) && start != DateTime.MinValue)
                {
                    sWhere = string.IsNullOrWhiteSpace(sWhere) ? "where" : sWhere + " AND";
                    sWhere = sWhere + " fax_status = " + dbSql.SetAndAdd("@Status", status, dbSql) + " \r\nAND fax_dt >= " + dbSql.SetAndAdd("@StartDate", start, dbSql) +
                             " \r\nAND fax_dt <= " + dbSql.SetAndAdd("@EndDate", end, dbSql);
                }

                else if (!string.IsNullOrEmpty(status))
                {
                    sWhere = string.IsNullOrWhiteSpace(sWhere) ? "where" : sWhere + " AND";
                    sWhere = sWhere + " fax_status = " + dbSql.SetAndAdd("@Status", status, dbSql);
                }
                else if (start != DateTime.MinValue)
                {
                    sWhere = string.IsNullOrWhiteSpace(sWhere) ? "where" : sWhere + " AND";
                    sWhere = sWhere + " fax_dt >= " + dbSql.SetAndAdd("@StartDate", start, dbSql) +
                             " \r\nAnd fax_dt <= " + dbSql.SetAndAdd("@EndDate", end, dbSql);
                }

                sQuery = sQuery + " " + sWhere + " Order By fax_dt ASC";

                if (limits != null)
                {
                    sQuery = string.Format("{0} \r\nLIMIT {1},{2};", sQuery, limits.offset, limits.limit);
                }

                var dt = dbSql.DtQuery(sQuery);
                model.Init(dt);
                return model.lDto;
            }
        }

        /// <summary>
        /// Rewrites every column of the row with this idx, including the payload.
        /// </summary>
        public static void Update(FaxQueueDto que_)
        {
            using (var dbSql = new MySqlClientProxy())
            {
                dbSql.Update(SetQuery(que_, dbSql, "Update faxque ", false));
            }
        }

        public static void Delete(FaxQueueDto que_)
        {
            using (var dbSql = new MySqlClientProxy())
            {
                dbSql.Delete(string.Format("Delete From faxque Where idx = {0}", que_.idx));
            }
        }

        /// <summary>
        /// Returns false when an insert gives a negative idx, when an update or delete reports
        /// failure, or on an exception. Statuses other than New, Update and Delete do nothing and
        /// return true. A delete leaves Status unchanged.
        /// </summary>
        public static bool InsertOrUpdate(FaxQueueDto dto_)
        {
            try
            {
                using (var dbSql = new MySqlClientProxy())
                {
                    switch (dto_.Status)
                    {
                        case eStatus.New:
                            dto_.idx = dbSql.Insert(SetQuery(dto_, dbSql, "Insert Into faxque ", true));
                            if (dto_.idx < 0)
                                return false;
                            dto_.Status = eStatus.ReadFromDb;
                            break;

                        case eStatus.Update:
                            if (!dbSql.Update(SetQuery(dto_, dbSql, "Update faxque ", false)))
                                return false;
                            dto_.Status = eStatus.ReadFromDb;
                            break;

                        case eStatus.Delete:
                            if (!dbSql.Delete(string.Format("Delete From faxque Where idx={0}", dto_.idx)))
                                return false;
                            break;
                    }
                    return true;
                }
            }
            catch (System.Exception e)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "LocationModel-InsertOrUpdate", e.Message);
                return false;
            }
        }

        /// <summary>
        /// Copies the entry into archive_faxque and overwrites que_.idx with the id of the archive
        /// row.
        /// </summary>
        public static void InsertArchive(FaxQueueDto que_)
        {
            using (var dbSql = new MySqlClientProxy())
            {
                que_.idx = dbSql.Insert(SetQuery(que_, dbSql, "Insert Into archive_faxque ", true));
            }
        }

        private static string SetQuery(FaxQueueDto Dto_, MySqlClientProxy dbSQL, string sQuery, bool fNew)
        {
            // Clears parameters from any earlier statement on this proxy before binding.
            dbSQL.ClearParameters();
            sQuery = sQuery + " Set fax_status = " + dbSQL.SetAndAdd("@Status", Dto_.fax_status, dbSQL);
            sQuery = sQuery + " ,fax_priority = " + dbSQL.SetAndAdd("@Priority", Dto_.fax_priority, dbSQL);
            sQuery = sQuery + " ,fax_dt = " + dbSQL.SetAndAdd("@DT", Dto_.fax_dt, dbSQL);
            sQuery = sQuery + " ,fax_phone = " + dbSQL.SetAndAdd("@Phone", Dto_.fax_phone, dbSQL);
            sQuery = sQuery + " ,fax_sid = " + dbSQL.SetAndAdd("@Sid", Dto_.fax_sid, dbSQL);
            sQuery = sQuery + " ,fax_destdevice = " + dbSQL.SetAndAdd("@DestDev", Dto_.fax_destdevice, dbSQL);
            sQuery = sQuery + " ,fax_message = " + dbSQL.SetAndAdd("@Msg", Dto_.fax_message, dbSQL);
            sQuery = sQuery + " ,fax_facility = " + dbSQL.SetAndAdd("@Facility", Dto_.fax_facility, dbSQL);
            sQuery = sQuery + " ,fax_messageUid = " + dbSQL.SetAndAdd("@MessageUid", Dto_.fax_messageUid, dbSQL);

            // The payload does not go through SetAndAdd: the compressed bytes are handed to
            // ClientRequest.BinaryBlob for the @DataBlob placeholder, and a Data_Blob parameter
            // set to "true" goes with them.
            sQuery += " ,fax_data = @DataBlob";
            var byteData = Compression.Compress(Dto_.fax_data);
            dbSQL.ClientRequest.BinaryBlob = byteData;
            dbSQL.AddWithValue("Data_Blob", "true", eStringAfiOptions.SingleQuote);
            if (!fNew)
                sQuery = sQuery + " Where idx = " + dbSQL.SetAndAdd("@IDX", Dto_.idx, dbSQL);

            return sQuery;
        }
        #endregion
    }
}
