/*
 * Caches the faxrecipients table in the static Persistent list and keeps that list in step with
 * writes. ReadPersistent loads every row through the Init extension, which turns each DataRow into
 * a DTO marked read. InsertOrUpdate dispatches on a DTO's Status to an insert, update or delete
 * built by setQuery; after the database call it patches Persistent and broadcasts FAXRECEIPENTS.
 * MakeCbOptions and FromDataRow read only from Persistent, so they see an empty list until
 * ReadPersistent has run.
 */
using MySqlClient;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Collections.Concurrent;
using System.Linq;
using System.Data.SqlTypes;
using System.Data;
using prineTia.Framework;
using xLab.Enums;
using xWidgets;
using static xLab.Common.QSCommonEnv;
using DataRowExtensions = prineTia.Framework.DataRowExtensions;

namespace xLab.Common
{
    public class FaxReceipentDto
    {
        /// <summary>
        /// Shared sentinel entries, each with its own negative idx and facility -1. MakeCbOptions
        /// puts Select's idx into Opts when no option list is passed. Because they are static
        /// instances, a field changed on one is seen everywhere it is used.
        /// </summary>
        public static FaxReceipentDto Select = new FaxReceipentDto() { idx = -2, fname = "Select Fax Receipent",facility = -1};
        public static FaxReceipentDto New = new FaxReceipentDto() { idx = -1, fname = "New Fax Receipent", facility = -1 };
        public static FaxReceipentDto Default = new FaxReceipentDto() { idx = -3, fname = "Default Fax Receipent", facility = -1 };

        public static FaxReceipentDto None = new FaxReceipentDto() { idx = -4, fname = "", facility = -1 };


        public int? idx
        {
            get; set;
        }
        public string fname { get; set; } = string.Empty;
        public string lname { get; set; } = string.Empty;
        public string company { get; set; } = string.Empty;
        public string faxnumber { get; set; } = string.Empty;
        public int? facility { get; set; } 
        /// <summary>
        /// Defaults to insert, so a freshly constructed DTO passed to InsertOrUpdate becomes a new
        /// row. Rows loaded by Init are marked read instead.
        /// </summary>
        public eStatus Status { get; set; } = eStatus.insert;
        public DateTime lastmodified { get; set; } = DateTime.Now;

        /// <summary>
        /// Bound as the combo box DisplayMember. An empty lname leaves a trailing space: Select
        /// gives "Select Fax Receipent ".
        /// </summary>
        public string FullName => fname + " " + lname;
        public FaxReceipentDto() { }
    }
    public static class FaxReceipentModelExtensions
    {
        /// <summary>
        /// Appends one DTO per row to lDto without clearing it first, so running it twice on the
        /// same model duplicates every entry.
        /// </summary>
        public static void Init(this FaxReceipentModel model_,DataTable dt_)
        {
            foreach (DataRow dr in dt_.Rows)
            {
                model_.lDto.Add(new FaxReceipentDto {
                    idx = DataRowExtensions.ToInt(dr, "idx",true),
                    fname = DataRowExtensions.ToDbString(dr, "fname"),
                    lname = DataRowExtensions.ToDbString(dr, "lname"),
                    company = DataRowExtensions.ToDbString(dr, "company"),
                    faxnumber= DataRowExtensions.ToDbString(dr, "faxnumber"),
                    facility = DataRowExtensions.ToInt(dr, "facility",true),
                    lastmodified = DataRowExtensions.DbToDateTime(dr, "lastmodified"),
                    Status = eStatus.read});
            }
        }
    }
    public class FaxReceipentModel
    {
        /// <summary>
        /// Reset on each read, then set to the newest lastmodified among the loaded rows. It stays
        /// at MinValue when the table is empty.
        /// </summary>
        private static DateTime DbLastModified = DateTime.MinValue;
        public static List<FaxReceipentDto> Persistent = new List<FaxReceipentDto>();
        /// <summary>
        /// Builds a fresh model on each call, so Persistent is replaced rather than appended to. On
        /// an exception the error is logged and an empty list is returned, while Persistent keeps
        /// its previous contents.
        /// </summary>
        public static List<FaxReceipentDto> ReadPersistent()
        {
            try
            {
                using (var dbSQL = new MySqlClientProxy())
                {
                    var model = new FaxReceipentModel();
                    DbLastModified = DateTime.MinValue;
                    string sQuery = "SELECT * from faxrecipients";
                    var dt = dbSQL.DtQuery(sQuery);
                    if (dt.Rows.Count > 0)
                    {
                        // Compute yields DBNull when no row has a lastmodified value, and the next
                        // line maps that case to DateTime.Now.
                        var dTstmp = dt.Compute("MAX(lastmodified)", null);
                        DbLastModified = dTstmp == DBNull.Value ? DateTime.Now : (DateTime)dTstmp;
                        model.Init(dt);
                    }
                    Persistent = model.lDto.ToList();
                    return Persistent;
                }
            }
            catch (Exception ex) { xLog.logEvnt(xLogger.ErrorType.Database, "FaxReceipent-Persistent", ex.Message);
                return new List<FaxReceipentDto>();
            }

        }
        public static FaxReceipentDto FromDataRow(DataRow dr)
        {

            // Returns null when no cached recipient has the row's idx, which includes the case
            // where Persistent has not been loaded.
            return Persistent.Find(p => p.idx == dr.ToInt("idx",true));
        }
        /// <summary>
        /// Each optional string overrides its default only when it is non-empty. The opts list goes
        /// to MakeBs together with Persistent, and its idx values fill Opts.
        /// </summary>
        public static ExCb MakeCbOptions(int? facility, string DisplayMember = "", string DropDownColumns = "", string DropDownColumnsHeaders = "",List<FaxReceipentDto> opts = null)
        {
            var cb = new ExCb
            {
                DisplayMember = "FullName",
                ValueMember = "idx",
                DropDownColumns = "FullName,Company",
                DropDownColumnsHeaders = "Name\r\nCompany",
                FacilityCol = "facility",
                FacilityId = facility,
            };
            if (opts == null)
            {
                // With no opts, only the Select sentinel is added, so Opts is {-2}.
                cb.Opts = new List<int>() { FaxReceipentDto.Select.idx.Value};
                cb.Bs = xWidgets.ModelBs.MakeBs(Persistent, new List<FaxReceipentDto>() { FaxReceipentDto.Select });
            }
            else
            {
                List<int> lOpts = new List<int>();
                foreach(var opt in opts)
                {
                    // Every opts entry needs a non-null idx, because .Value throws on null. For
                    // opts {Select, New}, Opts becomes {-2, -1}.
                    lOpts.Add(opt.idx.Value);
                }
                cb.Opts = lOpts;
                cb.Bs = xWidgets.ModelBs.MakeBs(Persistent, opts);
            }
            if (!string.IsNullOrEmpty(DisplayMember)) cb.DisplayMember = DisplayMember;
            if (!string.IsNullOrEmpty(DropDownColumns)) cb.DropDownColumns = DropDownColumns;
            if (!string.IsNullOrEmpty(DropDownColumnsHeaders)) cb.DropDownColumnsHeaders = DropDownColumnsHeaders;
            return cb;
        }
        /// <summary>
        /// Returns the idx after an insert or update and 0 after a delete. It returns -1 when the
        /// insert yields a negative id or when an exception is caught and logged. The cache changes
        /// only after the database call returns, so a thrown failure leaves it untouched.
        /// </summary>
        public static int InsertOrUpdate(FaxReceipentDto dto_)
        {
            try
            {
                using (var dbSQL = new MySqlClientProxy())
                {

                    switch (dto_.Status)
                    {
                        case eStatus.insert:
                            {
                                // The id from Insert is stored on the DTO before caching, so the
                                // cached entry carries its database id.
                                dto_.idx = dbSQL.Insert(setQuery(dto_, dbSQL, "Insert Into faxrecipients ", true));
                                if (dto_.idx < 0) return -1;
                                AddPersistent(dto_);
                                break;
                            }
                        case eStatus.update:
                            {
                                // The timestamp is refreshed before setQuery runs, so both the row
                                // and the cached copy get the new value.
                                dto_.lastmodified = DateTime.Now;
                                dbSQL.Update(setQuery(dto_, dbSQL, "Update faxrecipients ", false));
                                UpdatePersistent(dto_);
                                break;
                            }
                        case eStatus.delete:
                            {
                                string sQuery = "Delete From faxrecipients Where idx=" + dbSQL.SetAndAdd("@IDX", dto_.idx, dbSQL);
                                dbSQL.Delete(sQuery);
                                DeletePersistent(dto_);
                                return 0;
                            }

                    }
                    // A Status with no case here, such as read, touches neither the database nor
                    // the cache and just returns idx. A null idx throws at this point, which the
                    // catch turns into -1.
                    return dto_.idx.Value;

                }
            }
            catch (Exception ex) { xLog.logEvnt(xLogger.ErrorType.Database , "ReportPrinterModel-InsertOrUpdate", ex.Message); return -1; }

        }
        /// <summary>
        /// Appends one SET clause covering every editable column to the given statement head, so a
        /// single builder serves both the insert and the update. When fNew is false it also adds
        /// the WHERE on idx. Parameters are cleared first so values left over from earlier use of
        /// the proxy are dropped.
        /// </summary>
        private static string setQuery(FaxReceipentDto Dto_, MySqlClientProxy dbSQL, string sQuery, bool fNew)
        {
            dbSQL.ClearParameters();
            sQuery += $" Set fname = " + dbSQL.SetAndAdd("@Fname", Dto_.fname, dbSQL);
            sQuery += $" ,lname = " + dbSQL.SetAndAdd("@Lname", Dto_.lname, dbSQL);
            sQuery += $" ,company = " + dbSQL.SetAndAdd("@Company", Dto_.company, dbSQL);
            sQuery += $" ,faxnumber = " + dbSQL.SetAndAdd("@FaxNumber", Dto_.faxnumber, dbSQL);
            sQuery += $" ,facility = " + dbSQL.SetAndAdd("@Facility", Dto_.facility, dbSQL);
            sQuery += $" ,lastmodified = " + dbSQL.SetAndAdd("@DTlastmodified", Dto_.lastmodified, dbSQL);
            if (!fNew) sQuery += $" Where idx = " + dbSQL.SetAndAdd("@IDX", Dto_.idx, dbSQL);
            return sQuery;
        }
        private static void AddPersistent(FaxReceipentDto dto_)
        {
            Persistent.Add(dto_);
            PersistentBroadcast.Broadcast(kvPersistent.FAXRECEIPENTS);
        }
        private static void DeletePersistent(FaxReceipentDto dto_)
        {
            Persistent.Remove(dto_);
            PersistentBroadcast.Broadcast(kvPersistent.FAXRECEIPENTS);
        }
        /// <summary>
        /// Removes the cached entry with the matching idx and appends dto_, so the item moves to
        /// the end of the list, and the broadcast is sent through AddPersistent. The idx must
        /// already be cached, or RemoveAt(-1) throws.
        /// </summary>
        private static void UpdatePersistent(FaxReceipentDto dto_)
        {
            int idx = Persistent.FindIndex(i => i.idx == dto_.idx);
            Persistent.RemoveAt(idx);
            AddPersistent(dto_);
        }

        public FaxReceipentDto Dto { get; set; }
        public List<FaxReceipentDto> lDto { get; set; } = new List<FaxReceipentDto> ();
        public FaxReceipentModel() { }

    }
}
