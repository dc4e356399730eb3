/*
 * Loads and saves rows of the container table as SampleContainerDto objects. Each read (FromIdx,
 * FromId, FromCupId, FromSid) opens its own MySqlClientProxy, binds one parameter, runs a SELECT
 * and maps the rows into a throwaway model's lDto through the Init extension, which marks every
 * mapped DTO Edit. Writes dispatch on a DTO's Status: New gets a fresh cont_id and is inserted,
 * Update rewrites the row keyed by cont_idx, Delete removes it, and SetQuery builds the column
 * list shared by insert and update. Failures are logged and recorded in the static Status field,
 * which every caller shares and each read resets first. CreateNewContainer and Clone build DTOs in
 * memory without touching the database.
 */
using MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using prineTia.Framework;
using xLab.Enums;

#nullable enable

namespace xLab.Common
{
    public static class SampleContainerModelExtensions
    {
        /// <summary>
        /// Appends one DTO per row of dt_ to model_.lDto and returns the same model, so a call can
        /// be chained. Existing list entries are kept, and an empty table leaves the list
        /// unchanged. Columns are read by name, so this mapping, the single-row overload below and
        /// SetQuery must all change together when a column is added, or values will not round-trip.
        /// </summary>
        public static SampleContainerModel Init(this SampleContainerModel model_, DataTable dt_)
        {
            foreach (DataRow dr in dt_.Rows)
            {
                // Edit marks the DTO as matching the stored row; Write has no case for Edit, so
                // such a DTO is skipped until a caller sets Update or Delete.
                model_.lDto.Add(new SampleContainerDto()
                {
                    cont_idx = dr.ToInt("cont_idx"),
                    cont_id = dr.ToDbString("cont_id"),
                    cont_sid = dr.ToInt("cont_sid"),
                    cont_contid = dr.ToInt("cont_contid"),
                    facility = dr.ToInt("facility"),
                    cont_dtrequested = dr.DbToDateTime("cont_dtrequested"),
                    cont_dtcollected = dr.DbToDateTime("cont_dtcollected"),
                    cont_collected = dr.ToBool("cont_collected"),
                    cont_bycollected = dr.ToInt("cont_bycollected"),
                    cont_dtuploaded = dr.DbToDateTime("cont_dtuploaded"),
                    cont_reflab = dr.ToInt("cont_reflab"),
                    cont_dtshipped = dr.DbToDateTime("cont_dtshipped"),
                    cont_shippedby = dr.ToInt("cont_shippedby"),
                    cont_shippingmethod = dr.ToInt("cont_shippingmethod"),
                    cont_trackingno = dr.ToDbString("cont_trackingno"),
                    cont_vol = dr.ToDecimal("cont_vol"),
                    cont_usedvol = dr.ToDecimal("cont_usedvol"),
                    cont_dtreceived = dr.DbToDateTime("cont_dtreceived"),
                    cont_receivedby = dr.ToInt("cont_receivedby"),
                    cont_dtordered = dr.DbToDateTime("cont_dtordered"),
                    cont_orderedby = dr.ToInt("cont_orderedby"),
                    cont_dtstarted = dr.DbToDateTime("cont_dtstarted"),
                    cont_dtverified = dr.DbToDateTime("cont_dtverified"),
                    cont_byverified = dr.ToInt("cont_byverified"),
                    cont_dtreported = dr.DbToDateTime("cont_dtreported"),
                    cont_dtstored = dr.DbToDateTime("cont_dtstored"),
                    cont_bystored = dr.ToInt("cont_bystored"),
                    cont_freezer = dr.ToDbString("cont_freezer"),
                    cont_rack = dr.ToDbString("cont_rack"),
                    cont_rackposition = dr.ToDbString("cont_rackposition"),
                    cont_site = dr.ToInt("cont_site"),
                    cont_comment = dr.ToDbString("cont_comment"),
                    Status = eStatus.Edit

                });
            }
            return model_;
        }

        /// <summary>
        /// Maps a single row into model_.Dto, replacing any earlier value; it reads the same
        /// columns as the table overload and also marks the result Edit.
        /// </summary>
        public static void Init(this SampleContainerModel model_, DataRow dr)
        {
            model_.Dto =new SampleContainerDto()
            {
                cont_idx = dr.ToInt("cont_idx"),
                cont_id = dr.ToDbString("cont_id"),
                cont_sid = dr.ToInt("cont_sid"),
                cont_contid = dr.ToInt("cont_contid"),
                facility = dr.ToInt("facility"),
                cont_dtrequested = dr.DbToDateTime("cont_dtrequested"),
                cont_dtcollected = dr.DbToDateTime("cont_dtcollected"),
                cont_collected = dr.ToBool("cont_collected"),
                cont_bycollected = dr.ToInt("cont_bycollected"),
                cont_dtuploaded = dr.DbToDateTime("cont_dtuploaded"),
                cont_reflab = dr.ToInt("cont_reflab"),
                cont_dtshipped = dr.DbToDateTime("cont_dtshipped"),
                cont_shippedby = dr.ToInt("cont_shippedby"),
                cont_shippingmethod = dr.ToInt("cont_shippingmethod"),
                cont_trackingno = dr.ToDbString("cont_trackingno"),
                cont_vol = dr.ToDecimal("cont_vol"),
                cont_usedvol = dr.ToDecimal("cont_usedvol"),
                cont_dtreceived = dr.DbToDateTime("cont_dtreceived"),
                cont_receivedby = dr.ToInt("cont_receivedby"),
                cont_dtordered = dr.DbToDateTime("cont_dtordered"),
                cont_orderedby = dr.ToInt("cont_orderedby"),
                cont_dtstarted = dr.DbToDateTime("cont_dtstarted"),
                cont_dtverified = dr.DbToDateTime("cont_dtverified"),
                cont_byverified = dr.ToInt("cont_byverified"),
                cont_dtreported = dr.DbToDateTime("cont_dtreported"),
                cont_dtstored = dr.DbToDateTime("cont_dtstored"),
                cont_bystored = dr.ToInt("cont_bystored"),
                cont_freezer = dr.ToDbString("cont_freezer"),
                cont_rack = dr.ToDbString("cont_rack"),
                cont_rackposition = dr.ToDbString("cont_rackposition"),
                cont_site = dr.ToInt("cont_site"),
                cont_comment = dr.ToDbString("cont_comment"),
                Status=eStatus.Edit
            };
    }

    }


    /// <summary>
    /// An instance carries query results, either a list in lDto or a single row in Dto, while the
    /// static members do all database work on short-lived connections.
    /// </summary>
    public class SampleContainerModel
    {
        /// <summary>
        /// Looks a container up by its primary key cont_idx. When no row matches, or an exception
        /// occurs, it returns a new empty DTO rather than null, so callers must inspect the fields
        /// to tell a miss from a hit.
        /// </summary>
        public static SampleContainerDto? FromIdx(int? id_)
        {
            try
            {
                // Resetting the shared Status here means an error left by an earlier call is
                // cleared once this lookup starts.
                Status = new DataBaseStatus();
                using (MySqlClientProxy dbSql = new MySqlClientProxy())
                {
                    SampleContainerModel model = new SampleContainerModel();
                    
                    string sQuery = @"
SELECT
    * 
FROM
    container 
WHERE
    cont_idx = @IDX
";
                    dbSql.ClearParameters();
                    // The key is bound as a parameter instead of being concatenated into the SQL
                    // text.
                    dbSql.SetAndAdd("@IDX", id_, dbSql);
                    DataTable dt = dbSql.DtQuery(sQuery);
                    model.Init(dt);
                    if (model.lDto.Count == 0) return new SampleContainerDto();
                    return model.lDto[0];
                }
            }
            catch (Exception ex)
            {
                // Errors are logged, copied into Status as Error with the message, and swallowed;
                // the caller receives an empty DTO, not an exception.
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "SampleContainerModel-FromSid", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "SampleContainerModel-FromSid, " + ex.Message;
                return new SampleContainerDto();
            }
        }

        /// <summary>
        /// Same flow as FromIdx but matches the string cont_id, the number assigned when a
        /// container is first written. If several rows share that id, only the first one returned
        /// is used.
        /// </summary>
        public static SampleContainerDto? FromId(string id_)
        {
            try
            {
                Status = new DataBaseStatus();
                using (MySqlClientProxy dbSql = new MySqlClientProxy())
                {
                    SampleContainerModel model = new SampleContainerModel();

                    string sQuery = @"
SELECT
    * 
FROM
    container 
WHERE
    cont_id = @ID
";
                    dbSql.ClearParameters();
                    dbSql.SetAndAdd("@ID", id_, dbSql);
                    DataTable dt = dbSql.DtQuery(sQuery);
                    model.Init(dt);
                    if (model.lDto.Count == 0) return new SampleContainerDto();
                    return model.lDto[0];
                }
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "SampleContainerModel-FromSid", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "SampleContainerModel-FromSid, " + ex.Message;
                return new SampleContainerDto();
            }
        }


        /// <summary>
        /// Finds the container belonging to a cup by joining the cup's sample and container type
        /// onto the container table. Because the join is LEFT, a cup with no matching container
        /// still yields one row of NULL container columns, which Init maps into a DTO; the
        /// empty-DTO fallback is reached only when no cup has this index. When several containers
        /// match, only the first is returned.
        /// </summary>
        public static SampleContainerDto? FromCupId(int? cupid_)
        {
            try
            {
                Status = new DataBaseStatus();
                using (MySqlClientProxy dbSql = new MySqlClientProxy())
                {
                    SampleContainerModel model = new SampleContainerModel();
                    string sQuery = @"
SELECT
sc.*
FROM cups c
LEFT JOIN container sc ON sc.cont_sid = c.cup_sid AND sc.cont_contid = c.cup_container
WHERE
    c.cup_idx = @CUPIDX
";
                    dbSql.ClearParameters();
                    dbSql.SetAndAdd("@CUPIDX", cupid_, dbSql);
                    DataTable dt = dbSql.DtQuery(sQuery);
                    model.Init(dt);
                    if (model.lDto.Count == 0) return new SampleContainerDto();
                    return model.lDto[0];
                }
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "SampleContainerModel-FromSid", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "SampleContainerModel-FromSid, " + ex.Message;
                return new SampleContainerDto();
            }
        }

        /// <summary>
        /// Returns every container row for a sample. A null id returns an empty list at once,
        /// without touching the database or resetting Status; errors also yield an empty list.
        /// </summary>
        public static List<SampleContainerDto> FromSid(int? sid_)
        {
            if(!sid_.HasValue) return new List<SampleContainerDto>();
            try
            {
                Status = new DataBaseStatus();
                using(MySqlClientProxy dbSql=new MySqlClientProxy())
                {
                    SampleContainerModel model = new SampleContainerModel();
                    string sQuery = @"
SELECT
    * 
FROM
    container 
WHERE
    cont_sid = @SID
";
                    dbSql.ClearParameters();
                    dbSql.SetAndAdd("@SID", sid_, dbSql);
                    DataTable dt = dbSql.DtQuery(sQuery);
                    model.Init(dt);
                    return model.lDto.ToList();
                }
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "SampleContainerModel-FromSid", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "SampleContainerModel-FromSid, " + ex.Message;
                return new List<SampleContainerDto>();
            }
        }


        /// <summary>
        /// Applies one DTO's pending change on the caller's connection and returns whether it
        /// succeeded. It has no try/catch, so exceptions reach the caller. New and Update DTOs
        /// become Edit on success; a deleted DTO keeps Status Delete; any other status does nothing
        /// and returns true.
        /// </summary>
        private static bool Write(MySqlClientProxy dbSQL, SampleContainerDto Dto)
        {
            switch (Dto.Status)
            {
                case eStatus.New:
                    // cont_id is filled in before SetQuery runs so the new number is part of the
                    // INSERT.
                    Dto.cont_id = AutoNumberModel.GetNextContainer();
                    // The value returned by Insert is stored as the row key, and only a value
                    // above zero counts as success; otherwise the DTO stays New and false is
                    // returned.
                    Dto.cont_idx = dbSQL.Insert(SetQuery(Dto, dbSQL, "Insert Into container ", true));
                    if (Dto.cont_idx > 0)
                        Dto.Status = eStatus.Edit;
                    else return false;
                    break;
                case eStatus.Update:
                    if (dbSQL.Update(SetQuery(Dto, dbSQL, "Update container ", false)))
                        Dto.Status = eStatus.Edit;
                    else return false;
                    break;
                case eStatus.Delete:
                    // Parameters are cleared because this delete binds only @IDX and must not
                    // carry values from an earlier statement.
                    dbSQL.ClearParameters();
                    dbSQL.SetAndAdd("@IDX", Dto.cont_idx, dbSQL);
                    return dbSQL.Delete("Delete From container Where cont_idx=@IDX");
            }
            return true;
        }

        /// <summary>
        /// Saves one DTO on its own connection using the same Status dispatch as Write, but catches
        /// exceptions, logs them, sets Status to Error and returns false. Status is not reset on
        /// entry, so after a success it may still show an older error; rely on the return value.
        /// Unlike InsertOrUpdateAll, it does not set cont_sid for a New DTO, so the caller must.
        /// </summary>
        public static bool InsertOrUpdate(SampleContainerDto Dto)
        {
            try
            {
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {

                    switch (Dto.Status)
                    {
                        case eStatus.New:
                            Dto.cont_id = AutoNumberModel.GetNextContainer();
                            Dto.cont_idx = dbSQL.Insert(SetQuery(Dto, dbSQL, "Insert Into container ", true));
                            if (Dto.cont_idx > 0)
                                Dto.Status = eStatus.Edit;
                            else return false;
                            break;
                        case eStatus.Update:
                            if (dbSQL.Update(SetQuery(Dto, dbSQL, "Update container ", false)))
                                Dto.Status = eStatus.Edit;
                            else return false;
                            break;
                        case eStatus.Delete:
                            dbSQL.ClearParameters();
                            dbSQL.SetAndAdd("@IDX", Dto.cont_idx, dbSQL);
                            return dbSQL.Delete("Delete From container Where cont_idx=@IDX");
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "SampleContainerModel-InsertOrUpdateAll", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "SampleContainerModel-InsertOrInsertOrUpdateAllUpdate, " + ex.Message;
                return false;
            }
        }
        /// <summary>
        /// Copies the listed fields into a new DTO, leaving cont_idx, facility and Status at the
        /// DTO's defaults. cont_id and guid are copied too, so the copy shares the original's guid;
        /// if the copy is later written as New, Write replaces cont_id with a fresh number.
        /// </summary>
        public static SampleContainerDto Clone(SampleContainerDto other_)
        {
            return new SampleContainerDto()
            {
                cont_id = other_.cont_id,
                cont_sid = other_.cont_sid,
                cont_contid = other_.cont_contid,
                cont_dtrequested = other_.cont_dtrequested,
                cont_dtcollected = other_.cont_dtcollected,
                cont_collected = other_.cont_collected,
                cont_bycollected = other_.cont_bycollected,
                cont_dtuploaded = other_.cont_dtuploaded,
                cont_reflab = other_.cont_reflab,
                cont_dtshipped = other_.cont_dtshipped,
                cont_shippedby = other_.cont_shippedby,
                cont_shippingmethod = other_.cont_shippingmethod,
                cont_trackingno = other_.cont_trackingno,
                cont_vol = other_.cont_vol,
                cont_usedvol = other_.cont_usedvol,
                cont_dtreceived = other_.cont_dtreceived,
                cont_receivedby = other_.cont_receivedby,
                cont_dtordered = other_.cont_dtordered,
                cont_orderedby = other_.cont_orderedby,
                cont_dtstarted = other_.cont_dtstarted,
                cont_dtverified = other_.cont_dtverified,
                cont_byverified = other_.cont_byverified,
                cont_dtreported = other_.cont_dtreported,
                cont_dtstored = other_.cont_dtstored,
                cont_bystored = other_.cont_bystored,
                cont_freezer = other_.cont_freezer,
                cont_rack = other_.cont_rack,
                cont_rackposition = other_.cont_rackposition,
                cont_site = other_.cont_site,
                cont_comment = other_.cont_comment,
                guid = other_.guid
            };
        }
        /// <summary>
        /// Writes every container of a sample on one connection, in list order. New items are first
        /// tied to the sample through s_id. The loop stops at the first failed write and returns
        /// false, leaving later items unwritten with their statuses unchanged; exceptions are
        /// logged, set Status to Error and also return false.
        /// </summary>
        public static bool InsertOrUpdateAll(SampleDto dtoSample)
        {
            try
            {
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    foreach (SampleContainerDto item in dtoSample.containerList)
                    {
                        dbSQL.ClearParameters();
                        if (item.Status == eStatus.New)
                            item.cont_sid = dtoSample.s_id;
                        if (!Write(dbSQL, item)) return false;
                    }
                    return true;
                }

            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "SampleContainerModel-InsertOrUpdateAll", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "SampleContainerModel-InsertOrInsertOrUpdateAllUpdate, " + ex.Message;
                return false;
            }

        }
        /// <summary>
        /// Builds an unsaved container for a sample and a test. The container type comes from the
        /// test's primary container, the used volume from the test volume, and the full volume from
        /// the container definition when one is found. Collection flag, time and user are copied
        /// only when the sample is marked collected. cont_idx and cont_id are assigned only when
        /// the DTO is written, so the fresh guid is what identifies it until then.
        /// </summary>
        public static SampleContainerDto CreateNewContainer(SampleDto sample_, TestsDto test_)
        {
            SampleContainerDto dto = new SampleContainerDto();
            dto.cont_sid = sample_.s_id;
            dto.cont_contid = test_.ts_primarycontainer;
            dto.cont_usedvol = test_.ts_volume;
            dto.Status = eStatus.New;
            // When no container definition is found, cont_vol keeps the DTO's default value.
            ContainerDto? ct = ContainerModel.FromId(dto.cont_contid);
            if (ct != null)
                dto.cont_vol = ct.Volume;
            if (sample_.s_collected)
            {
                dto.cont_collected = true;
                dto.cont_dtcollected = sample_.s_dtcollected;
                dto.cont_bycollected = sample_.s_bycollected;
            }
            else dto.cont_collected = false;
            dto.guid = Guid.NewGuid().ToString();
            return dto;
        }
        /// <summary>
        /// Single row set by the DataRow overload of Init.
        /// </summary>
        public SampleContainerDto? Dto { get; set; }
        public static SampleContainerModel Create() => new();

        /// <summary>
        /// Static, so every caller and thread shares one result holder; it reflects the most recent
        /// operation that touched it, with reads resetting it and writes only setting it on error.
        /// </summary>
        public static DataBaseStatus Status = new();
        /// <summary>
        /// Filled by the DataTable overload of Init, which appends rather than replaces.
        /// </summary>
        public List<SampleContainerDto> lDto { get; set; } = new List<SampleContainerDto>();
        public SampleContainerModel() { }

        /// <summary>
        /// Appends a Set clause to the statement head in sQuery, writing each column name followed
        /// by the text SetAndAdd returns for that value. Parameters are cleared first so only this
        /// statement's values are bound. cont_idx is never in the Set list. For example, with head
        /// "Update container " and fNew false, the result is "Update container  Set cont_id = ...
        /// ,cont_comment = ... Where cont_idx = ...".
        /// </summary>
        private static string SetQuery(SampleContainerDto Dto,MySqlClientProxy dbSQL, string sQuery, bool fNew)
        {
            dbSQL.ClearParameters();
            sQuery += " Set cont_id = " + dbSQL.SetAndAdd("@Id", Dto.cont_id, dbSQL);
            sQuery += " ,cont_sid =  " + dbSQL.SetAndAdd("@Sid", Dto.cont_sid, dbSQL);
            sQuery += " ,cont_contid =  " + dbSQL.SetAndAdd("@ContId", Dto.cont_contid, dbSQL);
            sQuery += " ,facility =  " + dbSQL.SetAndAdd("@Facility", Dto.facility, dbSQL);
            sQuery += " ,cont_dtcollected =  " + dbSQL.SetAndAdd("@DTCollected", Dto.cont_dtcollected, dbSQL);
            sQuery += " ,cont_dtrequested =  " + dbSQL.SetAndAdd("@DTRequested", Dto.cont_dtrequested, dbSQL);
            sQuery += " ,cont_collected =  " + dbSQL.SetAndAdd("@Collected", Dto.cont_collected, dbSQL);
            sQuery += " ,cont_bycollected =  " + dbSQL.SetAndAdd("@ByCollected", Dto.cont_bycollected, dbSQL);
            sQuery += " ,cont_dtuploaded =  " + dbSQL.SetAndAdd("@Uploaded", Dto.cont_dtuploaded, dbSQL);
            sQuery += " ,cont_reflab =  " + dbSQL.SetAndAdd("@RefLab", Dto.cont_reflab, dbSQL);
            sQuery += " ,cont_dtshipped =  " + dbSQL.SetAndAdd("@DTShipped", Dto.cont_dtshipped, dbSQL);
            sQuery += " ,cont_shippedby =  " + dbSQL.SetAndAdd("@ShippedBy", Dto.cont_shippedby, dbSQL);
            sQuery += " ,cont_shippingmethod =  " + dbSQL.SetAndAdd("@ShipMethod", Dto.cont_shippingmethod, dbSQL);
            sQuery += " ,cont_trackingno =  " + dbSQL.SetAndAdd("@TrackingNo", Dto.cont_trackingno, dbSQL);
            sQuery += " ,cont_vol =  " + dbSQL.SetAndAdd("@Vol", Dto.cont_vol, dbSQL);
            sQuery += " ,cont_usedvol =  " + dbSQL.SetAndAdd("@UsedVol", Dto.cont_usedvol, dbSQL);
            sQuery += " ,cont_dtreceived =  " + dbSQL.SetAndAdd("@DTReceived", Dto.cont_dtreceived, dbSQL);
            sQuery += " ,cont_receivedby =  " + dbSQL.SetAndAdd("@Receivedby", Dto.cont_receivedby, dbSQL);
            sQuery += " ,cont_dtordered =  " + dbSQL.SetAndAdd("@DTOrdered", Dto.cont_dtordered, dbSQL);
            sQuery += " ,cont_orderedby =  " + dbSQL.SetAndAdd("@Orderedby", Dto.cont_orderedby, dbSQL);
            sQuery += " ,cont_dtstarted =  " + dbSQL.SetAndAdd("@DTStarted", Dto.cont_dtstarted, dbSQL);
            sQuery += " ,cont_dtverified =  " + dbSQL.SetAndAdd("@DTVerified", Dto.cont_dtverified, dbSQL);
            sQuery += " ,cont_byverified =  " + dbSQL.SetAndAdd("@Verifiedby", Dto.cont_byverified, dbSQL);
            sQuery += " ,cont_dtreported =  " + dbSQL.SetAndAdd("@DTReported", Dto.cont_dtreported, dbSQL);
            sQuery += " ,cont_dtstored =  " + dbSQL.SetAndAdd("@DTStored", Dto.cont_dtstored, dbSQL);
            sQuery += " ,cont_bystored =  " + dbSQL.SetAndAdd("@Storedby", Dto.cont_bystored, dbSQL);
            sQuery += " ,cont_freezer =  " + dbSQL.SetAndAdd("@Freezer", Dto.cont_freezer, dbSQL);
            sQuery += " ,cont_rack =  " + dbSQL.SetAndAdd("@Rack", Dto.cont_rack, dbSQL);
            sQuery += " ,cont_rackposition =  " + dbSQL.SetAndAdd("@RackPos", Dto.cont_rackposition, dbSQL);
            sQuery += " ,cont_site =  " + dbSQL.SetAndAdd("@Site", Dto.cont_site, dbSQL);
            sQuery += " ,cont_comment =  " + dbSQL.SetAndAdd("@Comment", Dto.cont_comment, dbSQL);
            // With fNew false the Where clause limits the update to the DTO's own row; with fNew
            // true it is omitted because the statement is an insert.
            if (!fNew) sQuery += " Where cont_idx =  " + dbSQL.SetAndAdd("@IDX", Dto.cont_idx, dbSQL);
            return sQuery;
        }

    }
}
