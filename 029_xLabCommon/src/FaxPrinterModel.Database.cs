/*
 * Loads fax printers and their doctor and location links from the database into the shared static
 * Persistent list, and writes changes back. ReadPersistent fills the list once by joining each fax
 * printer to its link rows. InsertOrUpdate then keeps the database and Persistent in step, and
 * every change to Persistent is broadcast. Each DTO's Status decides what a save does: New
 * inserts, Update rewrites, and Delete removes the printer and its dependent rows. Errors are
 * logged and recorded in the static Status object rather than thrown, so callers read Status or
 * the return value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using MySqlClient;
using prineTia.Framework;
using xLab.Enums;

namespace xLab.Common
{
    public class FaxPrinterModel
    {
        #region Class Properties

        public FaxPrinterDto Dto { get; set; }
        /// <summary>
        /// Working list that Init fills from query rows; ReadPersistent narrows it to one entry per
        /// fax_id before publishing it.
        /// </summary>
        public List<FaxPrinterDto> lDto { get; set; } = new List<FaxPrinterDto>();
        #endregion

        #region Db Persistent

        /// <summary>
        /// Set to the newest lastmodified value seen by the last ReadPersistent, and back to
        /// MinValue by Reset or at the start of each read.
        /// </summary>
        private static DateTime DbLastModified = DateTime.MinValue;
        /// <summary>
        /// Shared cache of every fax printer, read by the lookup methods without touching the
        /// database; replaced wholesale by ReadPersistent and edited in place by the eMC-only
        /// helpers.
        /// </summary>
        public static List<FaxPrinterDto> Persistent = new List<FaxPrinterDto>();
        /// <summary>
        /// Outcome of the most recent ReadPersistent or InsertOrUpdate; each call starts with a
        /// fresh object, so an old error does not linger after a later success.
        /// </summary>
        public static DataBaseStatus Status = new DataBaseStatus();

        #region db Methods

        public static void Reset()
        {
            DbLastModified = DateTime.MinValue;
            Persistent.Clear();
        }

        /// <summary>
        /// On failure the exception is logged, Status is set to Error and an empty list is
        /// returned, while Persistent keeps whatever it held before the call.
        /// </summary>
        public static List<FaxPrinterDto> ReadPersistent()
        {
            try
            {
                Status = new DataBaseStatus();
                using (var dbSql = new MySqlClientProxy())
                {
                    var model = new FaxPrinterModel();
                    DbLastModified = DateTime.MinValue;
                    // The LEFT JOIN yields one row per link, plus a single row with null link
                    // columns for a printer with no links.
                    var sQuery = "\r\nSELECT\r\n    * \r\nFROM faxes fp\r\nLEFT JOIN xfptodocloc xf ON xf.xdlf_fpid = fp.fax_id\r\n";

                    var dt = dbSql.DtQuery(sQuery);
                    if (dt.Rows.Count > 0)
                    {
                        // If every lastmodified is null, Compute returns DBNull and the current
                        // time is used instead.
                        var dbMaxModified = dt.Compute("MAX(lastmodified)", null);
                        DbLastModified = dbMaxModified == DBNull.Value ? DateTime.Now : (DateTime) dbMaxModified;
                        model.Init(dt);
                        // Keeps the first DTO per fax_id, so a printer with three link rows yields
                        // one entry. createXref then reads all three rows for that printer,
                        // filtered by fax_id, to build its lists.
                        model.lDto = model.lDto.GroupBy(p => p.fax_id).Select(g => g.First()).ToList();
                        foreach (var p in model.lDto)
                            createXref(new DataView(dt, "fax_id = " + p.fax_id, "", DataViewRowState.CurrentRows).ToTable(), p);
                    }

                    // Gives each device a back-reference to its fax printer, so every DTO is
                    // expected to carry a device here.
                    foreach (var item in model.lDto)
                        item.device.faxPrinter = item;

                    // Publishes a new list object rather than lDto itself.
                    Persistent = model.lDto.ToList();
                    return Persistent;
                }
            }
            catch (Exception e)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "FaxPrinterModel-Persistent", e.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "FaxPrinterModel-Persistent, " + e.Message;
                return new List<FaxPrinterDto>();
            }
        }

        /// <summary>
        /// A null facility returns the Persistent list itself, so changes made to the result reach
        /// the cache; otherwise a new filtered list is returned.
        /// </summary>
        public static List<FaxPrinterDto> ReadFaxPrinters(int? facility_)
        {
            if (!facility_.HasValue)
                return Persistent;

            return Persistent.FindAll(d => d.dev_facility == facility_);
        }

        /// <summary>
        /// Matches on the device name, not on any fax printer column; returns false when Persistent
        /// has not been read.
        /// </summary>
        public static bool LabelPrinterExists(string name_)
        {
            return Persistent.Find(r => r.device.dev_name == name_) != null;
        }

        public static bool LabelPrinterAliasExists(string alias_)
        {
            return Persistent.Find(r => r.device.dev_alias == alias_) != null;
        }

        /// <summary>
        /// The id is a device id (dev_id), not fax_id.
        /// </summary>
        public static FaxPrinterDto FromId(int id_)
        {
            return Persistent.Find(f => f.device.dev_id == id_);
        }

        /// <summary>
        /// Splits the link rows of one printer into its doctor list and its location list.
        /// </summary>
        public static void createXref(DataTable dt, FaxPrinterDto dto_)
        {
            foreach (DataRow dr in dt.Rows)
            {
                // Skips the null-link row that the LEFT JOIN returns for a printer with no links.
                if (!dr.ToInt("xdlf_type") .HasValue)
                    continue;
                // Marked ReadFromDb so that a later save through InsertDocsLocs does not insert it
                // again.
                fDocLocDto tDocLoc = new fDocLocDto()
                {
                    xdlf_fpid = dr.ToInt("xdlf_fpid"),
                    xdlf_type = (DocLocType)dr.ToInt("xdlf_type"),
                    xdif_dlid = dr.ToInt("xdlf_dlid"),
                    Status = eStatus.ReadFromDb
                };
                // Link types other than Doctor and Location are dropped.
                switch (tDocLoc.xdlf_type)
                {
                    case DocLocType.Doctor:  dto_.docList.Add(tDocLoc); break;
                    case DocLocType.Location: dto_.locList.Add(tDocLoc); break;
                }
            }
        }

        /// <summary>
        /// Returns the fax_id after an insert or update, 0 after a delete, and -1 on any failure,
        /// with the message left in Status. A DTO whose status is neither New, Update nor Delete
        /// writes nothing and returns its current fax_id.
        /// </summary>
        public static int InsertOrUpdate(FaxPrinterDto Dto_)
        {
            try
            {
                Status = new DataBaseStatus();
                using (var dbSql = new MySqlClientProxy())
                {
                    switch (Dto_.Status)
                    {
                        case eStatus.New:
                            // Links are written after the printer row because each one needs the
                            // new fax_id as its foreign key.
                            Dto_.fax_id = dbSql.Insert(setQuery(Dto_, dbSql, "Insert Into faxes ", true));
                            // The throw goes to the catch below, so the caller sees -1 and the
                            // links are not written.
                            if (Dto_.fax_id < 0) throw new Exception("Failed to Insert Fax Printer:");
                            Dto_.Status = eStatus.ReadFromDb;
                            InsertDocsLocs(Dto_.docList, Dto_.fax_id, dbSql);
                            InsertDocsLocs(Dto_.locList, Dto_.fax_id, dbSql);
                            AddPersistent(Dto_);
                            break;

                        case eStatus.Update:
                            if(dbSql.Update(setQuery(Dto_, dbSql, "Update faxes ", false)))
                            {
                                Dto_.Status = eStatus.ReadFromDb;
                                InsertDocsLocs(Dto_.docList, Dto_.fax_id, dbSql);
                                InsertDocsLocs(Dto_.locList, Dto_.fax_id, dbSql);
                                UpdatePersistent(Dto_);
                            }
                            else throw new Exception("Failed to Update Fax Printer:");
                            break;
                        case eStatus.Delete:
                            // Dependent rows go first: the links by fax_id, then the soutlist and
                            // ooutlist rows by the device id, and only then the printer row. Any
                            // false result aborts with an exception.
                            if (!dbSql.Delete(string.Format("Delete From xfptodocloc Where xdlf_fpid={0}", Dto_.fax_id)))
                                throw new Exception("Failed to Delete Fax Printer: xfptodocloc");
                            if (!dbSql.Delete(string.Format("Delete From soutlist Where so_devid={0}", Dto_.device.dev_id)))
                                throw new Exception("Failed to Delete Fax Printer: Soutlist");
                            if (!dbSql.Delete(string.Format("Delete From ooutlist Where oo_devid ={0}", Dto_.device.dev_id)))
                                throw new Exception("Failed to Delete Fax Printer: ooutlist");
                            if (!dbSql.Delete(string.Format("Delete From faxes where fax_id={0}", Dto_.fax_id)))
                                throw new Exception("Failed to Delete Fax Printer:");
                            DeletePersistent(Dto_);
                            return 0;
                    }
                    return Dto_.fax_id.Value;
                }
            }
            catch (Exception e)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "FaxPrinterModel-Persistent", e.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "FaxPrinterModel-Persistent, " + e.Message;
                return -1;
            }
        }

        /// <summary>
        /// Builds a MySQL INSERT … SET or UPDATE … SET statement with every value passed as a
        /// parameter; an update adds a WHERE on fax_id.
        /// </summary>
        private static string setQuery(FaxPrinterDto Dto_, MySqlClientProxy dbSQL, string sQuery, bool fNew)
        {
            // Clears parameters left on the shared proxy by an earlier statement, so only this
            // statement's values are bound.
            dbSQL.ClearParameters();
            sQuery += " Set fax_devid = " + dbSQL.SetAndAdd("@Devid", Dto_.fax_devid, dbSQL);
            sQuery += " ,fax_auto = " + dbSQL.SetAndAdd("@Auto", Dto_.fax_auto, dbSQL);
            sQuery += " ,fax_flags = " + dbSQL.SetAndAdd("@Flags", Dto_.fax_flags, dbSQL);
            sQuery += " ,fax_dt = " + dbSQL.SetAndAdd("@DT", Dto_.fax_dt, dbSQL);
            sQuery += " ,fax_port = " + dbSQL.SetAndAdd("@RegName", Dto_.fax_port, dbSQL);

            if (!fNew)
                sQuery += " Where fax_id = " + dbSQL.SetAndAdd("@IDX", Dto_.fax_id, dbSQL);

            return sQuery;
        }
        /// <summary>
        /// Writes the pending changes of each link. Update entries are left alone, so editing a
        /// link means deleting it and inserting a new one. Written links are marked read and
        /// deleted ones leave the list, so a later save does not write them again.
        /// </summary>
        private static void InsertDocsLocs(List<fDocLocDto> items_, int? fpid_, MySqlClientProxy dbSQL)
        {
            foreach (var dto in items_)
            {
                dbSQL.ClearParameters();
                switch (dto.Status)
                {
                    case eStatus.New:
                        // Sets the parent id so that links added to a new printer point at the
                        // fax_id it has just been given.
                        dto.xdlf_fpid = fpid_;
                        if (dbSQL.Insert(SetXfpParams(dto, dbSQL, "Insert Into xfptodocloc ")) < 0)
                            throw new Exception("Failed to Insert: xfptodocloc");
                        dto.Status = eStatus.ReadFromDb;
                        break;
                    case eStatus.Update:
                        break;
                    case eStatus.Delete:
                        // Deletes by the fax id, type and dlid together, so a matching row is
                        // removed wherever it sits in the table.
                        if (!dbSQL.Delete("Delete From xfptodocloc Where xdlf_fpid = " + dbSQL.SetAndAdd("@RID", fpid_, dbSQL)
                            + " And xdlf_type = " + dbSQL.SetAndAdd("@Model", dto.xdlf_type, dbSQL)
                            + " And xdlf_dlid = " + dbSQL.SetAndAdd("@Dlid", dto.xdif_dlid, dbSQL)))
                            throw new Exception("Failed to Delete: xfptodocloc");
                        break;
                }
            }
            // Runs after the loop so the list is not changed while it is being enumerated.
            items_.RemoveAll(d => d.Status == eStatus.Delete);
        }

        private static string SetXfpParams(fDocLocDto Dto, MySqlClientProxy dbSQL, string query_)
        {
            query_ += " Set xdlf_fpid = " + dbSQL.SetAndAdd("@RID", Dto.xdlf_fpid, dbSQL);
            query_ += " ,xdlf_type =  " + dbSQL.SetAndAdd("@Model", Dto.xdlf_type, dbSQL);
            query_ += " ,xdlf_dlid =  " + dbSQL.SetAndAdd("@Dlid", Dto.xdif_dlid, dbSQL);
            return query_;
        }

        #region eMC - Only

        private static void AddPersistent(FaxPrinterDto dto_)
        {
            Persistent.Add(dto_);
            // Every change to the cache is announced under the FaxPrinters key.
            PersistentBroadcast.Broadcast(kvPersistent.FaxPrinters);
        }
        private static void DeletePersistent(FaxPrinterDto dto_)
        {
            Persistent.Remove(dto_);
            PersistentBroadcast.Broadcast(kvPersistent.FaxPrinters);
        }
        private static void UpdatePersistent(FaxPrinterDto dto_)
        {
            // Matches by fax_id and replaces the old entry by removing it and appending the new
            // one, so the entry moves to the end of the list. The single broadcast comes from
            // AddPersistent.
            var idx = Persistent.FindIndex(i => i.fax_id == dto_.fax_id);
            Persistent.RemoveAt(idx);
            AddPersistent(dto_);
        }
        #endregion
        #endregion
        #endregion
    }
}
