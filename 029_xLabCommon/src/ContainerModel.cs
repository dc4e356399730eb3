/*
 * Keeps an in-memory cache of container types with their collection sites and writes changes back
 * to MySQL. ReadPersistent replaces the static Persistent list from containerstatic joined to
 * sampletype, then loads each type's sites through ContainerSiteModel.Read. The lookups and the
 * combo-box builder search only that list, so they find nothing until it has run. InsertOrUpdate
 * chooses insert or update from the DTO's Status, writes its sites on the same proxy, then updates
 * Persistent and broadcasts the change.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using prineTia.Framework;
using MySqlClient;
using xLab.Enums;
using xWidgets;
using xLab.BsModel;

namespace xLab.Common
{
    /// <summary>
    /// A new instance starts as configured, so InsertOrUpdate inserts it; lastmodified is stamped
    /// with the creation time.
    /// </summary>
    public class ContainerDto
    {
        public int? Id { get; set; } = null;
        public string Code { get; set; } = string.Empty;
        public string Name { get; set; } = string.Empty;
        public string Notes { get; set; } = string.Empty;
        public Decimal? Volume { get; set; } = null;
        public int? SampleType { get; set; } = null;
        public bool Require_Site { get; set; } = false;
        public int? NoOfLabels { get; set; } = null;
        public eStatus Status { get; set; } = eStatus.configured;
        public int? Count { get; set; } = null;
        public Decimal? UsedVolume { get; set; } = null;
        public DateTime lastmodified { get; set; } = DateTime.Now;
        public string SampleTypeCode { get; set; } = string.Empty;
        public string SampleTypeName { get; set; } = string.Empty;
        public int? SampleTypeId { get; set; } = null;
        /// <summary>
        /// Filled by ReadPersistent and written by UpdateChildren. It is a public field, not a
        /// property.
        /// </summary>
        public List<ContainerSiteDto> CollectionSites = new List<ContainerSiteDto>();

        /// <summary>
        /// Shared placeholder entries with fixed negative Ids; MakeCbOptions uses Select (Id -2) as
        /// the default option. They are static and mutable, so any change to one is seen
        /// everywhere.
        /// </summary>
        public static ContainerDto Select = new ContainerDto { Id = -2, Code = BSModel.FromType(eBsAdditions.Select), Name = "Select Container Type" };
        public static ContainerDto New = new ContainerDto { Id = -1, Code = BSModel.FromType(eBsAdditions.New), Name = "New Container Type" };
        public static ContainerDto Default = new ContainerDto { Id = -3, Code = BSModel.FromType(eBsAdditions.Default), Name = "Default Container Type" };
        public static ContainerDto None = new ContainerDto { Id = -4, Code = BSModel.FromType(eBsAdditions.None), Name = "" };
    }
    public static class ContainerModelExtensions
    {
        /// <summary>
        /// Appends one fromdb DTO per row. SampleType and SampleTypeId hold the same value unless
        /// the sampletype join found no row, in which case SampleTypeId is null.
        /// </summary>
        public static void Init(this ContainerModel model_, DataTable dt_)
        {
            foreach (DataRow dr in dt_.Rows)
            {
                model_.lDto.Add(new ContainerDto()
                {
                    Id = dr.ToInt("cs_id"),
                    Code = dr.ToDbString("cs_code"),
                    Name = dr.ToDbString("cs_name"),
                    Notes = dr.ToDbString("cs_notes"),
                    Volume = dr.ToDecimal("cs_volume"),
                    SampleType = dr.ToInt("cs_type"),
                    NoOfLabels = dr.ToInt("cs_labels"),
                    Require_Site = dr.ToBool("cs_requiresite"),
                    lastmodified = dr.DbToDateTime("lastmodified"),
                    SampleTypeCode = dr.ToDbString("st_code"),
                    SampleTypeName = dr.ToDbString("st_desc"),
                    SampleTypeId = dr.ToInt("st_idx"),
                    Status = eStatus.fromdb
                });
            }
        }
    }

    public class ContainerModel
    {
        /// <summary>
        /// Process-wide cache behind every lookup here. ReadPersistent replaces it unsorted;
        /// AddPersistent re-sorts it by Code.
        /// </summary>
        public static List<ContainerDto> Persistent = new List<ContainerDto>();
        static DateTime DbLastModified = DateTime.MinValue;

        public static DataBaseStatus Status = new DataBaseStatus();

        public ContainerDto Dto { get; set; }
        public List<ContainerDto> lDto { get; set; } = new List<ContainerDto>();
        /// <summary>
        /// Reloads the whole cache; no rows leave Persistent empty. On an exception the previous
        /// Persistent is kept and an empty list is returned with Status set to error.
        /// </summary>
        public static List<ContainerDto> ReadPersistent()
        {
            try
            {
                Status = new DataBaseStatus();
                using (var dbSQL = new MySqlClientProxy())
                {
                    var model = new ContainerModel();
                    var query = @"
SELECT 
    cs.cs_id,cs.cs_code,cs.cs_name,cs.cs_notes,
    cs.cs_type,cs.cs_volume,cs.cs_labels,cs.lastmodified,cs_requiresite,
    st.st_idx,st.st_code,st.st_desc
FROM
    containerstatic cs
LEFT JOIN sampletype st on st.st_idx = cs.cs_type
";
                    var dt = dbSQL.DtQuery(query);
                    if (dt.Rows.Count > 0)
                    {
                        // If every row's lastmodified is null, Compute returns DBNull and the
                        // current time is used instead.
                        var temp = dt.Compute("MAX(lastmodified)", null);
                        DbLastModified = temp == DBNull.Value ? DateTime.Now : (DateTime)temp;
                        model.Init(dt);

                        foreach (ContainerDto dto in model.lDto)
                        {
                            // Runs one query per container type. A failed read is logged inside
                            // Read and gives no sites, not an error here.
                            var l = ContainerSiteModel.Read((int)dto.Id);
                            dto.CollectionSites.AddRange(l);
                        }
                    }
                    // ToList makes Persistent a separate list from the model's lDto, though both
                    // hold the same DTO objects.
                    Persistent = model.lDto.ToList();
                    return Persistent;
                }
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "ContainerModel-Persistent", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "ContainerModel-Persistent, " + ex.Message;
                return new List<ContainerDto>();
            }
        }
        /// <summary>
        /// Matches the row's "id" column against cached Ids; gives null when nothing is cached
        /// under that Id.
        /// </summary>
        public static ContainerDto FromDataRow(DataRow dr)
        {
            return Persistent.Find(p => p.Id == dr.ToInt("id"));
        }
        /// <summary>
        /// Builds combo-box settings backed by Persistent. With no opts, only Select (-2) is added
        /// as an extra option. Otherwise each given DTO's Id is listed; for example, opts of Select
        /// and None give Opts [-2, -4]. Non-empty arguments then override the defaults.
        /// </summary>
        public static ExCb MakeCbOptions(int? facility, string DisplayMember = "", string DropDownColumns = "", string DropDownColumnsHeaders = "", List<ContainerDto> opts = null)
        {
            var value = new ExCb
            {
                DisplayMember = "Name",
                ValueMember = "Id",
                DropDownColumns = "Code,Name",
                DropDownColumnsHeaders = "Code\r\nName",
                FacilityCol = "facility",
                FacilityId = facility
            };
            if (opts == null)
            {
                value.Opts = new List<int>() { ContainerDto.Select.Id.Value };
                value.Bs = ModelBs.MakeBs(Persistent, new List<ContainerDto>() { ContainerDto.Select });
            }
            else
            {
                var oSmp = new List<int>();
                foreach (var ss in opts)
                {
                    oSmp.Add(ss.Id.Value);
                }
                value.Opts = oSmp;
                value.Bs = ModelBs.MakeBs(Persistent, opts);
            }

            if (!String.IsNullOrEmpty(DisplayMember)) value.DisplayMember = DisplayMember;
            if (!String.IsNullOrEmpty(DropDownColumns)) value.DropDownColumns = DropDownColumns;
            if (!String.IsNullOrEmpty(DropDownColumnsHeaders)) value.DropDownColumnsHeaders = DropDownColumnsHeaders;
            return value;
        }
        public static ContainerDto FromId(int? Id_)
        {
            return Persistent.Find(c => c.Id == Id_);
        }
        public static ContainerDto FromCode(string code_)
        {
            return Persistent.Find(c => c.Code == code_);
        }
        /// <summary>
        /// Gives an empty string when the Id is not cached.
        /// </summary>
        public static string SampleTypeFromContainer(int? contId_)
        {
            var cont = Persistent.Find(p => p.Id == contId_);
            if (cont == null) return string.Empty;
            return cont.SampleTypeCode;
        }
        /// <summary>
        /// Only configured (insert) and changed (update) DTOs are written. Any other Status skips
        /// the switch, so a DTO already marked fromdb returns true with no database work.
        /// Exceptions are logged, set Status to error and return false; writes already made are not
        /// undone.
        /// </summary>
        public static bool InsertOrUpdate(ContainerDto Dto_)
        {
            try
            {
                Status = new DataBaseStatus();
                using (var dbSQL = new MySqlClientProxy())
                {
                    switch (Dto_.Status)
                    {
                        case eStatus.configured:
                            {
                                DbLastModified = DateTime.Now;
                                // The new row's id becomes Dto_.Id and is copied into each site as
                                // contid before the sites are written. A negative id aborts
                                // through the catch block.
                                Dto_.Id = dbSQL.Insert(setupContainerQuery(Dto_, dbSQL, "Insert Into containerstatic ", true));
                                if (Dto_.Id < 0) throw new Exception("Failed to Insert Container: " + Dto_.Code);
                                Dto_.Status = eStatus.fromdb;
                                foreach (var dto in Dto_.CollectionSites)
                                {
                                    dto.contid = Dto_.Id;
                                    UpdateChildren(dto, dbSQL);
                                }
                                // The cache is changed only after the row and its sites have been
                                // written.
                                AddPersistent(Dto_);
                            }
                            break;
                        case eStatus.changed:
                            {
                                // The WHERE clause uses Dto_.Id, so a changed DTO must already
                                // carry its database id.
                                var ok = dbSQL.Update(setupContainerQuery(Dto_,dbSQL,"Update containerstatic ",false));
                                if (!ok) throw new Exception("Failed to Update Container: " + Dto_.Code);

                                Dto_.Status = eStatus.fromdb;

                                foreach (var dto in Dto_.CollectionSites)
                                {
                                    dto.contid = Dto_.Id;
                                    UpdateChildren(dto, dbSQL);
                                }
                                UpdatePersistent(Dto_);
                            }
                            break;
                    }
                    return Dto_.Status == eStatus.fromdb ? true : false;
                }
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database,"DrugFamilyModel-Persistent", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "DrugFamilyModel-Persistent, " + ex.Message;
                return false;
            }
        }
        /// <summary>
        /// Configured sites are inserted and become fromdb only when a positive idx comes back;
        /// delete sites are removed by idx; other statuses are ignored. A failed insert leaves the
        /// site configured, so a later save tries it again.
        /// </summary>
        static void UpdateChildren(ContainerSiteDto dto_, MySqlClientProxy dbSQL)
        {
            switch (dto_.Status)
            {
                case eStatus.configured:
                    {
                        var q2 = @"
INSERT INTO
    containersite
SET
    `contid` = @Contid,
    `code` = @Code,
    `desc` = @Desc,
    `requirecmt` = @ReqCmt";
                        // Clears parameters left by the container statement or the previous site,
                        // since the same proxy is reused and names such as @Code repeat.
                        dbSQL.ClearParameters();
                        dbSQL.SetAndAdd("@Contid", dto_.contid, dbSQL);
                        dbSQL.SetAndAdd("@Code", dto_.code, dbSQL);
                        dbSQL.SetAndAdd("@Desc", dto_.desc, dbSQL);
                        dbSQL.SetAndAdd("@ReqCmt", dto_.requirecmt, dbSQL);
                        dto_.idx = dbSQL.Insert(q2);
                        if (dto_.idx > 0) dto_.Status = eStatus.fromdb;
                    }
                    break;
                case eStatus.delete:
                    {
                        var q2 = @"
DELETE FROM
    containersite
WHERE
    `idx` = @IDX
";
                        dbSQL.ClearParameters();
                        dbSQL.SetAndAdd("@IDX", dto_.idx, dbSQL);
                        dbSQL.Delete(q2);

                    }
                    break;
            }
        }
        public static DataTable ToDataTable(string name = "") { return Persistent.ToDataTable(name); }
        static void AddPersistent(ContainerDto dto_)
        {
            Persistent.Add(dto_);
            // string.CompareTo sorts by culture rules. The broadcast then tells listeners that the
            // Container cache changed.
            Persistent.Sort((x, y) => x.Code.CompareTo(y.Code));
            PersistentBroadcast.Broadcast(kvPersistent.Container);
        }
        static void DeletePersistent(ContainerDto dto_)
        {
            Persistent.Remove(dto_);
            PersistentBroadcast.Broadcast(kvPersistent.Container);
        }
        static void UpdatePersistent(ContainerDto dto_)
        {
            // Expects the Id to be cached. If it is not, FindIndex gives -1 and RemoveAt throws,
            // which InsertOrUpdate reports as an error after the database update has already
            // succeeded.
            var cdto = Persistent.FindIndex(i => i.Id == dto_.Id);
            Persistent.RemoveAt(cdto);
            AddPersistent(dto_);
        }
        /// <summary>
        /// Appends a MySQL SET list to the given INSERT or UPDATE prefix, registering each value on
        /// dbSQL through SetAndAdd and appending the text it returns. With fNew false, a WHERE on
        /// cs_id limits the update to this row. The statement must run on the same proxy so those
        /// parameters are present.
        /// </summary>
        internal static string setupContainerQuery(ContainerDto Dto_, MySqlClientProxy dbSQL, string query, bool fNew)
        {
            query += " Set cs_code = " + dbSQL.SetAndAdd("@Code", Dto_.Code, dbSQL);
            query += " ,cs_name =  " + dbSQL.SetAndAdd("@Name", Dto_.Name, dbSQL);
            query += " ,cs_notes =  " + dbSQL.SetAndAdd("@cs_notes", Dto_.Notes, dbSQL);
            query += " ,cs_volume =  " + dbSQL.SetAndAdd("@cs_volume", Dto_.Volume, dbSQL);
            query += " ,cs_type =  " + dbSQL.SetAndAdd("@cs_type", Dto_.SampleType, dbSQL);
            query += " ,cs_labels =  " + dbSQL.SetAndAdd("@cs_labels", Dto_.NoOfLabels, dbSQL);
            query += " ,cs_requiresite =  " + dbSQL.SetAndAdd("@cs_ReqSite", Dto_.Require_Site, dbSQL);
            query += " ,lastmodified =  " + dbSQL.SetAndAdd("@DTlastmodified", Dto_.lastmodified, dbSQL);
            if (!fNew) query += " Where cs_id =  " + dbSQL.SetAndAdd("@IDX", Dto_.Id, dbSQL);

            return query;
        }
    }

    public class ContainerSiteDto
    {
        public int? idx { get; set; } = null;
        public int? contid { get; set; } = null;
        public string code { get; set; } = string.Empty;
        public string desc { get; set; } = string.Empty;
        public bool requirecmt { get; set; } = false;

        public eStatus Status { get; set; } = eStatus.configured;

    }
    public static class ContainerSiteModelExtensions
    {
        /// <summary>
        /// Adds one fromdb site per containersite row.
        /// </summary>
        public static void Init(this ContainerSiteModel model_, DataTable dt_)
        {
            foreach (DataRow dr in dt_.Rows)
            {
                model_.lDto.Add(new ContainerSiteDto()
                {
                    idx = dr.ToInt("idx"),
                    contid = dr.ToInt("contid"),
                    code = dr.ToDbString("code"),
                    desc = dr.ToDbString("desc"),
                    requirecmt = dr.ToBool("requirecmt"),
                    Status = eStatus.fromdb
                });
            }
        }
    }
    public class ContainerSiteModel
    {
        /// <summary>
        /// Reads every site whose contid matches. Errors are logged and give an empty list without
        /// setting any Status.
        /// </summary>
        public static List<ContainerSiteDto> Read(int contIdx_)
        {
            try
            {
                using (var dbSQL = new MySqlClientProxy())
                {
                    var model = new ContainerSiteModel();
                    var query = $@"
SELECT
    *
FROM
    containersite
WHERE
    `contid` = {contIdx_}";
                    var dt = dbSQL.DtQuery(query);
                    model.Init(dt);
                    return model.lDto;
                }
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "SampleContainerModel-FromSid", ex.Message);
                return new List<ContainerSiteDto>();
            }
        }
        public ContainerSiteDto Dto { get; set; }
        public List<ContainerSiteDto> lDto { get; set; } = new List<ContainerSiteDto>();
        public static ContainerSiteModel Create() => new ContainerSiteModel();

    }
}
