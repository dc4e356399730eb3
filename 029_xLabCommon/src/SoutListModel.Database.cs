/*
 * Reads and writes the soutlist table, which holds one output row per sample and output device,
 * with an output type, a report type and a send time in so_dt. A so_dt of DateTime.MinValue marks
 * a row with no send time yet: ReadNotSent selects those rows, SetSoutReportedDateTime stamps
 * them, and ResetReportedDateTime and SampleAmendedChanges set rows back to it. Each static method
 * opens its own MySqlClientProxy and binds parameters for its statements; reads map rows through
 * setClass, and writes build their SET clause through SetQuery. In InsertOrUpdate,
 * InsertOrUpdateAll and SetSoutReported, an entry's eStatus picks insert, update or delete.
 * Methods with a try block log exceptions and record them in the shared static Status instead of
 * throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using prineTia.Framework;
using MySqlClient;
using xLab.Enums;

namespace xLab.Common
{
    public class SoutListModel
    {
        /// <summary>
        /// Shared by every call on every instance. Most methods with a try block replace it with a
        /// fresh DataBaseStatus at the start, but InsertOrUpdateAll, UpdateSoutList,
        /// SetSoutReportedDateTime and ResetReportedDateTime do not, so a caller must read it
        /// straight after the call it cares about, before another call overwrites it.
        /// </summary>
        public static DataBaseStatus Status = new DataBaseStatus();
        /// <summary>
        /// Instance list that FromDt fills through Init; Dto is the single entry that
        /// SetSoutReportedDateTime and ResetReportedDateTime load before calling Update.
        /// </summary>
        public List<SoutListDto> lDto { get; set; } = new List<SoutListDto>();
        public SoutListDto Dto { get; set; }
        public SoutListModel() { }

        static internal string    InitQuery(SoutListDto sout, MySqlClientProxy dbSQL, string select, bool fNew)
        {
            string sQuery = select + " set so_devid=@Devid,so_sid=@SID,so_dt=@Date,so_outtype=@OutType,so_rpttype=@ReportType";
            if (!fNew) sQuery += " Where so_sid=@SID And so_devid=@Devid And so_idx = @IDX";

            dbSQL.AddWithValue("@IDX"       , sout.so_idx);
            dbSQL.AddWithValue("@Devid"     , sout.so_devid);
            dbSQL.AddWithValue("@SID"       , sout.so_sid);
            dbSQL.AddWithValue("@Date"      , sout.so_dt);
            dbSQL.AddWithValue("@OutType"   , sout.so_outtype);
            dbSQL.AddWithValue("@ReportType", sout.so_rpttype);

            return sQuery;
        }

        /// <summary>
        /// For each output device, if the sample has a Report row with a send time, ensures an
        /// Ammended row is pending. One is inserted when none exists; otherwise the existing one is
        /// set back to MinValue and saved as DirtyRecord. Read returns an empty list on a database
        /// error, so a failed read simply skips that device.
        /// </summary>
        public static void SampleAmendedChanges(int sid_)
        {
            var devices = DeviceModel.ReadAllOutputDevices();
            foreach(var device in devices)
            {
                var soutlistAll = Read(sid_, device.dev_id);
                if (soutlistAll.Count > 0)
                {
                    // A so_dt greater than MinValue means a send time was recorded; only whether a
                    // match exists matters.
                    var resultitem = soutlistAll.Find(s => s.so_outtype == OutType.Report && s.so_dt > DateTime.MinValue);
                    if (resultitem != null)
                    {
                        //test if ammended exist already
                        var ammitem = soutlistAll.Find(s => s.so_outtype == OutType.Ammended );
                        if( ammitem == null)
                        {
                            InsertNewAmended(sid_, device.dev_id);
                        }
                        else
                        {
                            // MinValue returns the amended row to the unsent state that
                            // ReadNotSent selects, and DirtyRecord makes InsertOrUpdate run an
                            // UPDATE keyed on so_idx.
                            ammitem.so_dt = DateTime.MinValue;
                            ammitem.Status = eStatus.DirtyRecord;
                            InsertOrUpdate(ammitem);
                        }
                    }
                }
            }
        }

        public static void SampleStatusChanged(SampleDto sample, string previous_, bool fReverseAction = false)
        {
        }

        /// <summary>
        /// A new model is filled from the table through Init, and its lDto is returned as a new
        /// list.
        /// </summary>
        public static List<SoutListDto> FromDt(DataTable dt_)
        {
            SoutListModel model_ = new SoutListModel();
            model_.Init(dt_);
            return model_.lDto.ToList();
        }

        /// <summary>
        /// Returns one device's rows whose so_dt still equals MinValue; on error it returns an
        /// empty list and sets Status to Error.
        /// </summary>
        public static List<SoutListDto> ReadNotSent(int? devid_)
        {
            try
            {
                Status = new DataBaseStatus();
                using (var dbSQL = new MySqlClientProxy())
                {
                    List<SoutListDto> lDto = new List<SoutListDto>();
                    string sQuery = @"
SELECT * FROM
    `soutlist`
WHERE
    `so_devid` = @DEVID
AND
    `so_dt` = @DT";

                    dbSQL.ClearParameters();
                    dbSQL.SetAndAdd("@DEVID", devid_);
                    // MinValue is the value SampleAmendedChanges and ResetReportedDateTime write,
                    // so equality here selects the rows that have no send time.
                    dbSQL.SetAndAdd("@DT", DateTime.MinValue);

                    DataTable dt = dbSQL.DtQuery(sQuery);
                    return SoutListModel.FromDt(dt);
                }
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "SoutListModel-Read", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "SoutListModel-Read, " + ex.Message;
                return new List<SoutListDto>();
            }
        }

        static public List<SoutListDto> Read(int sid, int? devid, bool fAll = false)
        { 
            try
            {
                Status = new DataBaseStatus();
                using (var dbSQL = new MySqlClientProxy())
                {
                    string sQuery = string.Empty;
                    List<SoutListDto> lDto = new List<SoutListDto>();
                    if (fAll)
                    {
                        sQuery = "Select * from soutlist Where so_sid=@SID Order By so_dt ASC;";
                    }
                    else
                    {
                        sQuery = "Select * from soutlist Where so_sid=@SID And so_devid = @Devid;";
                    }
                    dbSQL.AddWithValue("@SID", sid);
                    dbSQL.AddWithValue("@Devid", devid);
                    DataTable dt = dbSQL.DtQuery(sQuery);
                    // setClass casts each column directly, so a NULL or differently typed column
                    // throws into the catch, which discards rows already mapped and returns an
                    // empty list.
                    foreach (DataRow row in dt.Rows)  lDto.Add(setClass(row));
                    return lDto;
                }
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "SoutListModel-Read", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "SoutListModel-Read, " + ex.Message;
                return new List<SoutListDto>();
            }
        }

        /// <summary>
        /// True when at least one of the sample's rows, on any device, has a send time other than
        /// MinValue. On error it returns false, which a caller can only tell apart from "no dated
        /// row" by checking Status.
        /// </summary>
        static  public bool WasReported(int? sid_)
        {
            try
            {
                Status = new DataBaseStatus();
                using (var dbSQL = new MySqlClientProxy())
                {
                    
                    // '0001-01-01 00:00:00' is DateTime.MinValue, so this counts the dated rows;
                    // the ORDER BY has no effect on a COUNT.
                    string sQuery = @"Select Count(*) from soutlist 
                    Where so_sid = @Sid 
                    And so_dt != '0001-01-01 00:00:00' 
                    Order By so_dt DESC";

                    dbSQL.AddWithValue("@SID", sid_);
                    if (dbSQL.GetScalarInt(sQuery) > 0) return true;
                    return false;
                }
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "SoutListModel-WasReported", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "SoutListModel-WasReported, " + ex.Message;
                return false;
            }
        }
        /// <summary>
        /// Deletes every row of one sample on one device, whatever its type or send time.
        /// </summary>
        static public void Remove(int? devid_,int sid_)
        {
            try
            {
                Status = new DataBaseStatus();
                using (var dbSQL = new MySqlClientProxy())
                {
                    string sQuery = "Delete From soutlist Where so_devid = @Devid AND so_sid = @SID;";
                    dbSQL.AddWithValue("@Devid", devid_);
                    dbSQL.AddWithValue("@SID", sid_);
                    dbSQL.Delete(sQuery);
                }
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "SoutListModel-Remove", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "SoutListModel-Remove, " + ex.Message;
            }
        }

        /// <summary>
        /// Deletes the device's rows across all samples; the text written to the log and Status
        /// says "Remove".
        /// </summary>
        static public void Delete(int? devid_)
        {
            try
            {
                Status = new DataBaseStatus();
                using (var dbSQL = new MySqlClientProxy())
                {
                    string sQuery = "Delete From soutlist Where so_devid = @Devid;";
                    dbSQL.AddWithValue("@Devid", devid_);
                    dbSQL.Delete(sQuery);
                }
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "SoutListModel-Remove", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "SoutListModel-Remove, " + ex.Message;
            }
        }

        /// <summary>
        /// Adds a Report row for the sample on the device through AddNew; InsertNewAmended does the
        /// same with OutType.Ammended.
        /// </summary>
        static public void InsertNew(int? sid_, int? devid_)
        {
            var model_ = new SoutListModel();
            model_.AddNew(sid_, OutType.Report, devid_);
        }

        static public void InsertNewAmended(int? sid_, int? devid_)
        {
            var model_ = new SoutListModel();
            model_.AddNew(sid_, OutType.Ammended, devid_);
        } 
        /// <summary>
        /// Saves each entry in sampledto.soutList over one shared connection according to its
        /// Status: new entries are inserted under the sample's s_id, dirty ones updated by so_idx,
        /// and deleted ones removed by so_idx. Entries in other states are passed over. An
        /// exception ends the loop in the catch, leaving earlier entries written and later ones
        /// untouched.
        /// </summary>
        public static void InsertOrUpdateAll(SampleDto sampledto)
        {
            try
            {
                using (var dbSQL = new MySqlClientProxy())
                {
                    foreach (var Dto in sampledto.soutList)
                    {
                        // Clears what the previous entry bound, because the Deleted branch only
                        // adds @IDX and does not go through SetQuery.
                        dbSQL.ClearParameters();
                        switch (Dto.Status)
                        {
                            case eStatus.NewRecord:
                                {
                                    DeviceDto Device_ = DeviceModel.FromId(Dto.so_devid);
                                    // The continue statements inside this switch apply to the
                                    // enclosing foreach. A RefLab entry is skipped when the sample
                                    // has no reference lab or the lab is not found, and an
                                    // OnlinePortal entry when no portal client matches the order
                                    // location. Skipped entries keep NewRecord, and other device
                                    // types go straight to the insert.
                                    switch (Device_.dev_type)
                                    {
                                        case kvDeviceType.RefLab:
                                            if (sampledto.s_referencelab == null) continue;
                                            var ReferenceLab_ = ReferenceLabModel.FromId(sampledto.s_referencelab);
                                            if (ReferenceLab_ == null) continue;
                                            break;
                                        case kvDeviceType.OnlinePortal:
                                            if (sampledto.s_orderlocation == null) continue;
                                            var ClientDto_ = PortalClientModel.FromLocation(sampledto.s_orderlocation, Device_);
                                            if (ClientDto_ == null) continue;
                                            break;
                                    }

                                    Dto.so_sid = sampledto.s_id;
                                    // Insert returns the new key. Only a positive key marks the
                                    // entry EntryExist; with 0 or less the entry stays NewRecord
                                    // and is inserted again on the next save.
                                    Dto.so_idx = dbSQL.Insert(SetQuery(Dto, dbSQL, "Insert Into soutlist ", true));
                                    if (Dto.so_idx > 0)
                                    {
                                        Dto.Status = eStatus.EntryExist;
                                    }
                                    break;
                                }
                            case eStatus.DirtyRecord:
                                {
                                    DeviceDto Device_ = DeviceModel.FromId(Dto.so_devid);
                                    // Same destination check as for new entries; a skipped entry
                                    // stays DirtyRecord and is not written.
                                    switch (Device_.dev_type)
                                    {
                                        case kvDeviceType.RefLab:
                                            if (sampledto.s_referencelab == null) continue;
                                            var ReferenceLab_ = ReferenceLabModel.FromId(sampledto.s_referencelab);
                                            if (ReferenceLab_ == null) continue;
                                            break;
                                        case kvDeviceType.OnlinePortal:
                                            if (sampledto.s_orderlocation == null) continue;
                                            var ClientDto_ = PortalClientModel.FromLocation(sampledto.s_orderlocation, Device_);
                                            if (ClientDto_ == null) continue;
                                            break;
                                    }
                                    
                                    dbSQL.Update(SetQuery(Dto, dbSQL, "Update soutlist ", false));
                                    break;
                                }
                            case eStatus.Deleted:
                                {
                                    // The delete relies only on so_idx, and the entry's Status is
                                    // left as Deleted afterwards.
                                    dbSQL.AddWithValue("@IDX", Dto.so_idx);
                                    dbSQL.Delete("Delete from soutlist Where so_idx = @IDX");
                                    break;
                                }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "SoutListModel-InserOrUpdateAll", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "SoutListModel-InserOrUpdateAll, " + ex.Message;
            }
        }
        /// <summary>
        /// Saves one entry by its Status on a fresh connection, without the destination checks that
        /// InsertOrUpdateAll makes. A successful insert stores the new key in so_idx and marks the
        /// entry EntryExist.
        /// </summary>
        public static void InsertOrUpdate(SoutListDto Dto_)
        {
            try
            {
                Status = new DataBaseStatus();

                using (var dbSQL = new MySqlClientProxy())
                {
                    switch (Dto_.Status)
                    {
                        case eStatus.NewRecord:
                            {
                                Dto_.so_idx = dbSQL.Insert(SetQuery(Dto_, dbSQL, "Insert Into soutlist ", true));
                                if (Dto_.so_idx > 0)
                                {
                                    Dto_.Status = eStatus.EntryExist;
                                }
                                break;
                            }
                        case eStatus.DirtyRecord:
                            {
                                dbSQL.Update(SetQuery(Dto_, dbSQL, "Update soutlist ", false));
                                break;
                            }
                        case eStatus.Deleted:
                            {
                                dbSQL.AddWithValue("@IDX", Dto_.so_idx);
                                dbSQL.Delete("Delete from soutlist Where so_idx = @IDX");
                                break;
                            }
                    }
                }
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "SoutListModel-InsertOrUpdate", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "SoutListModel-InsertOrUpdate, " + ex.Message;
            }
        }

        /// <summary>
        /// Finds the sample's latest send time over all devices and returns that row's output type
        /// through otype; with no dated rows it returns MinValue and OutType.Unknown. There is no
        /// try block, so database errors reach the caller and Status is left unchanged.
        /// </summary>
        public static DateTime GetLastReported(int sid_, out OutType otype)
        {
            using (var dbSQL = new MySqlClientProxy())
            {
                otype = OutType.Unknown;
                DateTime last_dt = DateTime.MinValue;
                string sQuery = "Select * from soutlist Where so_sid=@SID And so_dt != '0001-01-01 00:00:00' Order By so_dt DESC;";
                dbSQL.AddWithValue("@SID", sid_);
                DataTable dt = dbSQL.DtQuery(sQuery);
                if (dt.Rows.Count != 0)
                {
                    // Rows are sorted newest first, so row 0 holds the latest send time; ties come
                    // in whatever order the database returns.
                    SoutListDto dto = setClass(dt.Rows[0]);
                    last_dt = dto.so_dt;
                    otype = dto.so_outtype;
                }
                return last_dt;
            }
        }

        /// <summary>
        /// Like GetLastReported but limited to one device and one output type, and it returns only
        /// the date: MinValue when that pair has no dated row. Exceptions are not caught here
        /// either.
        /// </summary>
        public static DateTime GetSoutLastReported(int sid_, int device_,OutType type_)
        {
            using (var dbSQL = new MySqlClientProxy())
            {
                DateTime last_dt = DateTime.MinValue;
                string sQuery = "Select * from soutlist Where so_sid=@SID And so_devid = @Devid And so_dt != '0001-01-01 00:00:00' And so_outtype = @RType Order By so_dt DESC;";
                dbSQL.AddWithValue("@SID", sid_);
                dbSQL.AddWithValue("@Devid", device_);
                dbSQL.AddWithValue("@RType", type_);
                DataTable dt = dbSQL.DtQuery(sQuery);
                if (dt.Rows.Count != 0)
                {
                    SoutListDto dto = setClass(dt.Rows[0]);
                    last_dt = dto.so_dt;
                }
                return last_dt;
            }
        }

        /// <summary>
        /// Finds samples not marked 'D', collected after datetime and with no soutlist row yet for
        /// the device, optionally only from one order location. It inserts a Report row for each
        /// and advances the progress bar; with no such samples it returns before touching the bar.
        /// </summary>
        public static void UpdateSoutList(int? devid_, DateTime datetime, ProgressBar pb, LocationDto location = null)
        {
            try
            {
                var model_ = new SoutListModel();
                using (var dbSQL = new MySqlClientProxy())
                {
                    
                    // The device condition sits in the ON clause, so a sample lacking a row for
                    // this device gets a NULL so_idx and is kept by the WHERE; rows for other
                    // devices do not exclude it.
                    string sQuery = @"
SELECT 
    s.s_id
FROM
    samples s
LEFT JOIN soutlist so ON so.so_sid = s.s_id AND so.so_devid = @Devid
WHERE 
    s.s_status != 'D' 
AND 
    s.s_dtcollected > @Date
AND
    so.so_idx IS NULL";

                    dbSQL.ClearParameters();
                    dbSQL.SetAndAdd("@Devid", devid_);
                    dbSQL.SetAndAdd("@Date",datetime);

                    if (location != null)
                    {
                        // Appended after the last condition, so it extends the WHERE with one more
                        // AND.
                        sQuery += @"
AND
    s.s_orderlocation = @Location";
                        dbSQL.SetAndAdd("@Location", location.loc_id);
                    }

                    DataTable dt = dbSQL.DtQuery(sQuery);

                    if (dt.Rows.Count == 0) return;
                    // Example: 3 matching samples set Maximum to 3, and the loop steps Value from
                    // 0 to 3, one step per inserted row; the bar stays visible afterwards.
                    pb.Minimum = 0;
                    pb.Maximum = dt.Rows.Count;
                    pb.Value = 0;
                    pb.Visible = true;

                    foreach (DataRow row in dt.Rows)
                    {
                        // Each insert goes through InsertNew, apart from this query's connection,
                        // with OutType.Report.
                        InsertNew(row.ToInt("s_id"), devid_);
                        pb.Value++;
                    }


                }
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "SoutListModel-Read", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "SoutListModel-Read, " + ex.Message;
            }
        }

        /// <summary>
        /// NewRecord entries are inserted and DirtyRecord entries updated. Each becomes EntryExist
        /// only when its write reports success, and any other status does nothing.
        /// </summary>
        public static void SetSoutReported(SoutListDto dto_)
        {
            try
            {
                Status = new DataBaseStatus();

                using (var dbSQL = new MySqlClientProxy())
                {
                    switch (dto_.Status)
                    {
                        case eStatus.NewRecord:
                            {
                                dto_.so_idx = dbSQL.Insert(SetQuery(dto_, dbSQL, "Insert Into soutlist ", true));
                                if (dto_.so_idx  > 0) dto_.Status = eStatus.EntryExist;
                                break;
                            }
                        case eStatus.DirtyRecord:
                            {
                                if (dbSQL.Update(SetQuery(dto_, dbSQL, "Update soutlist ", false))) dto_.Status = eStatus.EntryExist;
                                break;
                            }
                    }
                }
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "SoutListModel-SetSoutReported", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "SoutListModel-SetSoutReported, " + ex.Message;
            }

        }


        /// <summary>
        /// Returns the send time of the sample's row for the device, creating the row first if none
        /// exists. A time still at MinValue is stamped with DateTime.Now, so the first call records
        /// the time and later calls return that same time. On any error it returns MinValue.
        /// </summary>
        public static DateTime SetSoutReportedDateTime(int sid,int devid)
        {
            var dt = DateTime.MinValue;

            try
            {
                var model_ = new SoutListModel();
                using (var dbSQL = new MySqlClientProxy())
                {
                    string sQuery = @"
SELECT
    * 
FROM
    soutlist 
WHERE
    so_sid=@SID 
AND
    so_devid = @Devid;
";
                    dbSQL.ClearParameters();
                    dbSQL.SetAndAdd("@SID", sid);
                    dbSQL.SetAndAdd("@Devid", devid);

                    List<SoutListDto> list = dbSQL.DtQuery(sQuery).ConvertToList<SoutListDto>();
                    if (list.Count == 0)
                    {
                        // The new row is written to the database and read back into model_.Dto.
                        InsertNew(sid, devid);
                        // Read returns an empty list on failure; indexing it then throws, and the
                        // catch returns MinValue.
                        model_.Dto = Read(sid, devid)[0];
                    }
                    else
                    {
                        // If the pair has several rows, only the first one returned is used.
                        model_.Dto = list[0];
                    }

                    // Example: a row at MinValue gets the current time and is saved through
                    // Update, while a row that already has a time is returned without a write.
                    if (model_.Dto.so_dt == DateTime.MinValue)
                    {
                        model_.Dto.so_dt = DateTime.Now;
                        model_.Update();
                    }

                    dt = model_.Dto.so_dt;
                }
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "SoutListModel-InserOrUpdateAll", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "SoutListModel-InserOrUpdateAll, " + ex.Message;
            }

            return dt;
        }

        /// <summary>
        /// Sets the first row of the sample on the device back to MinValue and saves it, undoing
        /// SetSoutReportedDateTime; nothing happens when no row exists.
        /// </summary>
        public static void ResetReportedDateTime(int sid, int devid)
        {
            try
            {
                var model_ = new SoutListModel();
                using (var dbSQL = new MySqlClientProxy())
                {
                    string sQuery = @"
SELECT
    * 
FROM
    soutlist 
WHERE
    so_sid=@SID 
AND
    so_devid = @Devid;
";
                    dbSQL.ClearParameters();
                    dbSQL.SetAndAdd("@SID", sid);
                    dbSQL.SetAndAdd("@Devid", devid);

                    List<SoutListDto> list = dbSQL.DtQuery(sQuery).ConvertToList<SoutListDto>();
                    if (list.Count > 0)
                    {
                        model_.Dto = list[0];
                        model_.Dto.so_dt = DateTime.MinValue;
                        model_.Update();
                    }
                }
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "SoutListModel-InserOrUpdateAll", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "SoutListModel-InserOrUpdateAll, " + ex.Message;
            }
        }

        /// <summary>
        /// Uses direct casts, so every column must be non-NULL and of the cast type, and the enum
        /// casts do not check for a defined member. Status is EntryExist because the row is already
        /// stored.
        /// </summary>
        private static SoutListDto setClass(DataRow row)
        {
            SoutListDto Dto_ = new SoutListDto
            {
                so_idx      = (int) row["so_idx"],
                so_devid    = (int) row["so_devid"],
                so_sid      = (int) row["so_sid"],
                so_dt       = (DateTime) row["so_dt"],
                so_outtype  = (OutType) row["so_outtype"],
                so_rpttype  = (OutRptType) row["so_rpttype"],
                Status      = eStatus.EntryExist
            };
            return Dto_;
        }

        /// <summary>
        /// Clears the proxy's parameters, then adds one SET assignment per column, splicing in the
        /// text SetAndAdd returns for each bound value; MySQL accepts this SET form after both
        /// INSERT INTO and UPDATE. Example: the prefix "Update soutlist " with fNew false yields
        /// "Update soutlist  Set so_sid = …, so_outtype = …, so_rpttype = … Where so_idx = …",
        /// which changes only that row.
        /// </summary>
        private static string SetQuery(SoutListDto Dto, MySqlClientProxy dbSQL, string sQuery, bool fNew)
        {
            dbSQL.ClearParameters();
            sQuery = sQuery + " Set so_sid = " + dbSQL.SetAndAdd("@Sid",Dto.so_sid);
            sQuery = sQuery + ", so_devid = " + dbSQL.SetAndAdd("@Devid",Dto.so_devid);
            sQuery = sQuery + ", so_dt = " + dbSQL.SetAndAdd("@DT",Dto.so_dt);
            sQuery = sQuery + ", so_outtype = " + dbSQL.SetAndAdd("@Otype",Dto.so_outtype);
            sQuery = sQuery + ", so_rpttype = " + dbSQL.SetAndAdd("@Rtype",Dto.so_rpttype);
            if (!fNew) sQuery = sQuery + " Where so_idx = " + dbSQL.SetAndAdd("@IDX", Dto.so_idx);
            return sQuery;
        }
    }
}
