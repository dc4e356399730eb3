/*
 * Keeps the relationships table in a static cache, Persistent, which serves code, description and
 * id lookups, a combo box of relationships and a DataTable copy. ReadPersistent replaces the cache
 * with all rows in query order, resets Status first and records any exception there. The private
 * AddPersistent and UpdatePersistent keep the list sorted by rel_code and broadcast
 * kvPersistent.Relationships after each change.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using prineTia.Framework;
using MySqlClient;
using prineTia;
using prineTia.Global;
using static xLab.Common.QSCommonEnv;
using xLab.Enums;
using xWidgets;

namespace xLab.Common
{
    public class RelationshipDto
    {
        public int rel_id { get; set; } = -1;

        public string rel_code { get; set; } = string.Empty;

        public string rel_codecode { get; set; } = string.Empty;

        /// <summary>
        /// Set when the DTO is created; Init overwrites it with the row's value.
        /// </summary>
        public DateTime lastmodified { get; set; } = DateTime.Now;

        public eStatus Status { get; set; } = eStatus.NEW;

        /// <summary>
        /// Sentinel entries for list controls, with negative rel_id values; rel_code comes from
        /// BSModel.FromType for the matching eBsAdditions value.
        /// </summary>
        public static RelationshipDto Select = new RelationshipDto() { rel_id = -2, rel_code = BsModel.BSModel.FromType(eBsAdditions.Select), rel_codecode = "Select Relationship" };

        public static RelationshipDto New = new RelationshipDto() { rel_id = -1, rel_code = BsModel.BSModel.FromType(eBsAdditions.New), rel_codecode = "New Relationship" };

        public static RelationshipDto Default = new RelationshipDto() { rel_id = -3, rel_code = BsModel.BSModel.FromType(eBsAdditions.Default), rel_codecode = "Default Relationship" };
    }
    public static class RelationshipModelExtensions
    {
        public static void Init(this RelationshipModel model_, DataTable dt_)
        {
            foreach (DataRow dr in dt_.Rows)
            {
                model_.lDto.Add(new RelationshipDto()
                    {
                    rel_id = dr.ToInt("rel_id", false).Value,
                    rel_code = dr.ToDbString("rel_code"),
                    rel_codecode = dr.ToDbString("rel_codecode"),
                    lastmodified = dr.DbToDateTime("lastmodified"),
                    Status = eStatus.EXISTING
                });
            }
        }
    }
    public class RelationshipModel
    {
        public static void Reset() { DbLastModified = DateTime.MinValue; Persistent.Clear(); }
        public static List<RelationshipDto> ReadPersistent()
        {
            try
            {
                Status = new DataBaseStatus();

                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    RelationshipModel model = new RelationshipModel();
                    DbLastModified = DateTime.MinValue;

                    DataTable dt = dbSQL.DtQuery("Select * from relationships");

                    if (dt.Rows.Count > 0)
                    {
                        // The newest lastmodified across the rows, or the current time when all of
                        // them are null; MinValue remains when the table is empty.
                        var maxlastmodified = dt.Compute("MAX(lastmodified)", null);
                        DbLastModified = (maxlastmodified == DBNull.Value) ? (DateTime.Now) : (DateTime)maxlastmodified;
                        model.Init(dt);
                    }

                    Persistent = model.lDto.ToList();

                    return Persistent;
                }
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "RelationshipModel-Persistent", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "RelationshipModel-Persistent, " + ex.Message;
                return new List<RelationshipDto>();
            }
        }
        public static List<RelationshipDto> Read()
        {
            // Returns the cache itself, not a copy, so changes to the result change Persistent.
            return Persistent;
        }
        public static RelationshipDto FromDataRow(DataRow dr)
        {

            return Persistent.Find(p => (p.rel_id) == dr.ToInt("rel_id"));
        }
        public static ExCb MakeCbOptions(int? facility,string DisplayMember="",string DropDownColumns="",string DropDownColumnsHeaders="")
        {
            ExCb ocb = new ExCb()
            {
                DisplayMember = "rel_code",
                ValueMember = "rel_id",
                DropDownColumns ="rel_codecode,rel_code",
                DropDownColumnsHeaders= "Code\r\nDescription",
                FacilityCol = "facility",
                FacilityId = facility,
                Opts = new List<int>() { RelationshipDto.Select.rel_id},
                Bs = ModelBs.MakeBs<RelationshipDto>(Persistent,new List<RelationshipDto>() { RelationshipDto.Select })
                };



            if (!string.IsNullOrEmpty(DisplayMember)) ocb.DisplayMember = DisplayMember;
            if (!string.IsNullOrEmpty(DropDownColumns)) ocb.DropDownColumns = DropDownColumns;
            if (!string.IsNullOrEmpty(DropDownColumnsHeaders)) ocb.DropDownColumnsHeaders = DropDownColumnsHeaders;
            return ocb;

        }
        public static DataTable ToDataTable(string name="")
        {
            return Persistent.ToDataTable(name);
        }
        public static RelationshipDto FromCode(string code_)
        {

            // Case-insensitive because both sides are upper-cased; a null code_ throws.
            return Persistent.Find(p => p.rel_code.ToUpper() == code_.ToUpper());
        }
        public static RelationshipDto FromDesc(string desc)
        {
            return Persistent.Find(p => p.rel_codecode.ToUpper() == desc.ToUpper());
        }
        public static RelationshipDto FromId(int? id_)
        {
            // A null id_ matches nothing, since rel_id is a non-null int.
            return Persistent.Find(p => p.rel_id == id_);
        }
        public RelationshipDto Dto {get;set;}
        static DateTime DbLastModified = DateTime.MinValue;
        public static List<RelationshipDto> Persistent = new List<RelationshipDto>();
        public static DataBaseStatus Status = new DataBaseStatus();
        public static RelationshipModel Create() => new RelationshipModel();
        public RelationshipModel() { }
        public List<RelationshipDto> lDto = new List<RelationshipDto>();

        static void AddPersistent(RelationshipDto dto_)
        {
            Persistent.Add(dto_);
            // Sort.
            Persistent.Sort(delegate (RelationshipDto x, RelationshipDto y)
            {
                // Re-sorts by rel_code after each add, so FromCode and the combo box see code
                // order; List.Sort is not stable, so entries with equal codes may swap places.
                return x.rel_code.CompareTo(y.rel_code);
            });

            PersistentBroadcast.Broadcast(kvPersistent.Relationships);
        }
        static void DeletePersistent(RelationshipDto dto_)
        {
            Persistent.Remove(dto_);

            // Update anyone subscribing.
            PersistentBroadcast.Broadcast(kvPersistent.Relationships);
        }
        static void UpdatePersistent(RelationshipDto dto_)
        {
            // The changed entry is removed and re-added, so the sort in AddPersistent puts it back
            // in code order; an entry with the same rel_id must already be cached.
            int iN = Persistent.FindIndex(i => i.rel_id == dto_.rel_id);
            Persistent.RemoveAt(iN);
            AddPersistent(dto_);
        }
    }
}
