/*
 * Keeps an in-memory list of antibiotic rows from the m_antibiotics table and writes changes back
 * to that table. ReadPersistent has to run first. It loads every row, ordered by a_code, into the
 * static Persistent list. Read, ReadByCode, ById and MakeCbOptions then work from that list
 * without touching the database. InsertOrUpdate uses a dto's Status to choose an insert, update or
 * delete, and on success copies the change into Persistent, re-sorts it by a_code and broadcasts
 * that the list changed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using MySqlClient;
using prineTia.Framework;
using static xLab.Common.QSCommonEnv;
using xLab.Enums;
using xWidgets;
using xLab.BsModel;

namespace xLab.Common.Models
{
    public class MicroAntibioticDto
    {
        /// <summary>
        /// Stays null until the row is inserted; InsertOrUpdate then sets it from the key that
        /// Insert returns.
        /// </summary>
        public int? a_idx { get; set; } = null;
        public string a_code { get; set; } = string.Empty; 
        public string a_name { get; set; } = string.Empty;
        public DateTime lastmodified { get; set; } = DateTime.MinValue;
        /// <summary>
        /// Status picks what InsertOrUpdate does. It defaults to New, so a freshly built dto is
        /// inserted.
        /// </summary>
        public eStatus Status { get; set; } = eStatus.New;
        /// <summary>
        /// Shared placeholder entries whose a_idx and a_code come from eBsAdditions. Each is a
        /// single static instance, so a change to its fields is seen everywhere it is used.
        /// </summary>
        public static MicroAntibioticDto Select = new MicroAntibioticDto { a_idx = (int)eBsAdditions.Select, a_code = BSModel.FromType(eBsAdditions.Select), a_name = "Select Class" };
        public static MicroAntibioticDto New = new MicroAntibioticDto { a_idx = (int)eBsAdditions.New, a_code = BSModel.FromType(eBsAdditions.New), a_name = "New Class" };
        public static MicroAntibioticDto Default = new MicroAntibioticDto { a_idx = (int)eBsAdditions.Default, a_code = BSModel.FromType(eBsAdditions.Default), a_name = "Default Class" };
        public static MicroAntibioticDto None = new MicroAntibioticDto { a_idx = (int)eBsAdditions.None, a_code = BSModel.FromType(eBsAdditions.None), a_name = "" };
        public static MicroAntibioticDto All = new MicroAntibioticDto { a_idx = (int)eBsAdditions.All, a_code = BSModel.FromType(eBsAdditions.All), a_name = "All Classes" };       

    }

    public partial class MicroAntibioticModel
    {
        
        /// <summary>
        /// Rebuilds the cache from a full table read. On an exception it logs the error and returns
        /// a new empty list, and Persistent keeps whatever it held before.
        /// </summary>
        public static List<MicroAntibioticDto> ReadPersistent()
        {
            try
            {
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    MicroAntibioticModel model = new MicroAntibioticModel();
                    string sql = @"
SELECT
    *
FROM
    m_antibiotics
ORDER BY a_code";
                    DataTable dt = dbSQL.DtQuery(sql);
                    // With no rows, Init is skipped, Persistent becomes an empty list and
                    // DbLastModified keeps its earlier value.
                    if (dt.Rows.Count > 0)
                    {
                        // Compute returns the newest lastmodified across all rows, or DBNull when
                        // every value is null; in that case the current time is stored instead.
                        object maxLastModifiedObj = dt.Compute("MAX(lastmodified)", null);
                        DbLastModified = (maxLastModifiedObj == DBNull.Value) ? DateTime.Now : Convert.ToDateTime(maxLastModifiedObj);
                        model.Init(dt);
                    }
                    // ToList copies lDto, so the cache is a separate list that holds the same dto
                    // objects.
                    Persistent = model.lDto.ToList();
                    return Persistent;
                }
            }
            catch (Exception ex)
            {
     
                xLog.logEvnt(xLogger.ErrorType.Database, "TestModel-Persistent", ex.Message);
                return new List<MicroAntibioticDto>();
            }
        }
        
        /// <summary>
        /// Returns the cache itself rather than a copy, so a caller that adds to or removes from
        /// the list changes the cache.
        /// </summary>
        public static List<MicroAntibioticDto> Read()
          { return Persistent; }
        

        /// <summary>
        /// Exact, case-sensitive match on a_code. Returns null when no cached entry matches.
        /// </summary>
        public static MicroAntibioticDto ReadByCode(string code_)
            { return Persistent.Find(p => p.a_code == code_); }

        /// <summary>
        /// Compares nullable ints, so a null idx_ matches an entry whose a_idx is null.
        /// </summary>
        public static MicroAntibioticDto? ById(int? idx_)
        { return Persistent.Find(p => p.a_idx == idx_); }


        /// <summary>
        /// Converts a single row into a dto and leaves the cache untouched.
        /// </summary>
        public static MicroAntibioticDto FromDataRow(DataRow dr_)
        {
            var model = new MicroAntibioticModel();
            return model.Init(dr_);
        }


        /// <summary>
        /// Returns a combo box bound to the cached antibiotics, showing a_name and using a_idx as
        /// the value. ModelBs.MakeBs combines Persistent with the extra entries. The three text
        /// parameters override the defaults only when they are non-empty.
        /// </summary>
        public static ExCb MakeCbOptions(int? facility, string DisplayMember = "", string DropDownColumns = "", string DropDownColumnsHeaders = "", List<MicroAntibioticDto>? opts = null)
        {
            ExCb cb = new ExCb()
            {
                DisplayMember = "a_name",
                ValueMember = "a_idx",
                DropDownColumns = "a_code,a_name",
                DropDownColumnsHeaders = "Code\r\nName",
                FacilityCol = "", //if no entry col in excb
                FacilityId = null  // will always return a record
            };

            if (opts == null)
            {
                cb.Opts = new List<int>() { (int)MicroOrgClassDto.Select.oc_idx! };
              // With no opts, the Select placeholder is the only extra entry passed with the
              // cache.
              cb.Bs = ModelBs.MakeBs(Persistent, new List<MicroAntibioticDto>() { MicroAntibioticDto.Select });
            }
            else
            {
                List<int> lOpts = new List<int>();
                // Each a_idx is cast to int, so a dto in opts with a null a_idx throws
                // InvalidOperationException here.
                foreach (var opt in opts)
                    lOpts.Add((int)opt.a_idx!);
                cb.Opts = lOpts;
                cb.Bs = ModelBs.MakeBs(Persistent, opts);
            }

            //if non defaults were passed then make the changes
            if (!string.IsNullOrEmpty(DisplayMember)) cb.DisplayMember = DisplayMember!;
            if (!string.IsNullOrEmpty(DropDownColumns)) cb.DropDownColumns = DropDownColumns!;
            if (!string.IsNullOrEmpty(DropDownColumnsHeaders)) cb.DropDownColumnsHeaders = DropDownColumnsHeaders!;

            return cb;
        }


        #region DATABASE METHODS

        /// <summary>
        /// Runs on the caller's connection so that a whole list can share one. Every failure is
        /// logged and returned as false, so no exception leaves this method. A Status other than
        /// New, Update or Delete does nothing and returns true.
        /// </summary>
        private static bool InsertOrUpdate(MySqlClientProxy dbSQL, MicroAntibioticDto dto_)
        {
            try
            {
                switch (dto_.Status)
                {
                    case xLab.Enums.eStatus.New:
                        // The timestamp is set before SetQuery runs, so the stored lastmodified
                        // matches the dto.
                        dto_.lastmodified = DateTime.Now;
                        // Insert returns the new key, and a negative value counts as a failure.
                        dto_.a_idx = dbSQL.Insert(SetQuery(dto_, dbSQL, "Insert Into m_antibiotics ", true));
                        if (dto_.a_idx < 0) throw new Exception($"Failed to Insert: {dto_.a_idx}");
                        // Marking the dto LoadedFromDb means saving it again without changing
                        // Status does nothing.
                        dto_.Status = xLab.Enums.eStatus.LoadedFromDb;
                        AddPersistent(dto_);
                        break;
                    case xLab.Enums.eStatus.Update:
                        dto_.lastmodified = DateTime.Now;
                        if (!dbSQL.Update(SetQuery(dto_, dbSQL, "Update m_antibiotics ", false))) throw new Exception($"Failed to Update: {dto_.a_idx}");
                        dto_.Status = eStatus.LoadedFromDb;
                        UpdatePersistent(dto_);
                        break;
                    case eStatus.Delete:
                        string DeleteCmd = $"Delete From m_antibiotics Where a_idx = {dto_.a_idx}";
                        if (!dbSQL.Delete(DeleteCmd)) throw new Exception($"Failed to Delete: {dto_.a_idx}");
                        // The dto's Status stays Delete after it leaves the cache.
                        DeletePersistent(dto_);
                        break;
                }
                return true;
            }
            catch (Exception ex)
            {

                xLog.logEvnt(xLogger.ErrorType.Database, "BillingTypeModel-InsertOrUpdate", ex.Message);
                return false;
            }
        }

        public static bool InsertOrUpdate(MicroAntibioticDto dto_)
        {
            using (MySqlClientProxy dbSQL = new MySqlClientProxy())
            {
                return InsertOrUpdate(dbSQL, dto_);
            }
        }

        /// <summary>
        /// Stops at the first dto that fails and returns false. The dtos after it are not tried,
        /// and the earlier ones are not undone here. An empty list returns true.
        /// </summary>
        public static bool InsertOrUpdate(List<MicroAntibioticDto> ldto_)
        {
            using (MySqlClientProxy dbSQL = new MySqlClientProxy())
            {
                foreach (var dto in ldto_)
                {
                    if (!InsertOrUpdate(dbSQL, dto)) return false;
                }
            }
            return true;
        }

        #endregion


    }

    public partial class MicroAntibioticModel
    {
        /// <summary>
        /// Shared cache, kept in a_code order. ReadPersistent fills it, and the save paths keep it
        /// in step with the table.
        /// </summary>
        public static List<MicroAntibioticDto> Persistent = new List<MicroAntibioticDto>();
        /// <summary>
        /// Newest lastmodified from the last ReadPersistent call that found rows.
        /// </summary>
        static DateTime DbLastModified = DateTime.MinValue;
        public MicroAntibioticDto? Dto { get; set; }
        public static MicroAntibioticModel Create() { return new MicroAntibioticModel(); }
        /// <summary>
        /// Filled by Init(DataTable); ReadPersistent copies it into Persistent.
        /// </summary>
        public List<MicroAntibioticDto> lDto = new List<MicroAntibioticDto>();

        private static string SetQuery(MicroAntibioticDto Dto_, MySqlClientProxy dbSQL, string qString_, bool fNew)
        {
            dbSQL.ClearParameters();
            qString_ += " Set a_code = " + dbSQL.SetAndAdd("@Code", Dto_.a_code, dbSQL);
            qString_ += " ,a_name =  " + dbSQL.SetAndAdd("@Name", Dto_.a_name, dbSQL);
            qString_ += " ,lastmodified =  " + dbSQL.SetAndAdd("@DTlastmodified", Dto_.lastmodified, dbSQL);
            if (!fNew)
                qString_ += " Where a_idx = " + dbSQL.SetAndAdd("@IDX", Dto_.a_idx!, dbSQL);
            return qString_!;
        }
        private static void AddPersistent(MicroAntibioticDto dto_)
        {
            Persistent.Add(dto_);
            // Sorts the whole list after every add so the cache stays in a_code order, as
            // ReadPersistent leaves it.
            Persistent.Sort((x, y) => x.a_code.CompareTo(y.a_code));
            // Tells listeners that the antibiotic list changed.
            PersistentBroadcast.Broadcast(kvPersistent.MicroAntibiotic);
        }

        private static void DeletePersistent(MicroAntibioticDto dto_)
        {
            // MicroAntibioticDto does not override Equals, so Remove matches by reference. dto_
            // must be the cached instance; a different object with the same a_idx leaves the list
            // unchanged, and the broadcast still fires.
            Persistent.Remove(dto_);
            PersistentBroadcast.Broadcast(kvPersistent.MicroAntibiotic);
        }

        /// <summary>
        /// Finds the entry by id, so changing a_code on an update still finds the cached entry.
        /// </summary>
        private static void UpdatePersistent(MicroAntibioticDto dto_)
        {
            // The dto must already be in the cache: FindIndex gives -1 for a missing a_idx, and
            // RemoveAt(-1) throws.
            var idx = Persistent.FindIndex(i => i.a_idx == dto_.a_idx);
            Persistent.RemoveAt(idx);
            // Re-adding through AddPersistent re-sorts the list in case a_code changed, and fires
            // the broadcast.
            AddPersistent(dto_);
        }
    }
    public static class MicroAntibioticModelExtensions
    {
        /// <summary>
        /// Appends to lDto without clearing it, so calling this twice on one model adds every row
        /// twice.
        /// </summary>
        public static void Init(this MicroAntibioticModel model_, DataTable dt_)
        {
            //iterate over the table and put the data into the dto list

            foreach (DataRow dr in dt_.Rows)
            {
                // Every loaded dto is marked LoadedFromDb, so saving it without first changing
                // Status does nothing.
                var dto = new MicroAntibioticDto
                {
                    a_idx = dr.ToInt("a_idx", true),
                    a_code = dr.ToDbString("a_code")!,
                    a_name = dr.ToDbString("a_name")!,
                    lastmodified = dr.DbToDateTime("lastmodified"),
                    Status = eStatus.LoadedFromDb
                };

                model_.lDto.Add(dto);
            }
        }

        public static MicroAntibioticDto Init(this MicroAntibioticModel model_, DataRow dr_)
        {
            var dto = new MicroAntibioticDto
            {
                a_idx = dr_.ToInt("a_idx", true),
                a_code = dr_.ToDbString("a_code")!,
                a_name = dr_.ToDbString("a_name")!,
                lastmodified = dr_.DbToDateTime("lastmodified"),
                Status = eStatus.LoadedFromDb
            };

            return dto;
        }
    }
}
