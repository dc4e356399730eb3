/*
 * Keeps a static cache of report printers loaded from the reportprinters table, left-joined to
 * their doctor and location links in xrptodocloc, and writes changes back. ReadPersistent
 * collapses the joined rows to one DTO per rpd_id and rebuilds each DTO's docList and loclist from
 * its rows. It also ties each DTO to a device from DeviceModel.Persistent, which must already be
 * loaded. The lookup helpers only search the cache. InsertOrUpdate picks insert, update or delete
 * from the DTO's Status, writes the links through InsertDocsLocs, then edits the cache and
 * broadcasts the change.
 */
using System;
using System.Collections.Generic;
using System.Data;
using MySqlClient;
using xLab.Enums;
using prineTia.Framework;
using System.Linq;
using System.Drawing.Printing;
using xWidgets;
using xLab.BsModel;

namespace xLab.Common
{
    public static class ReportPrinterModelExtensions
    {
        /// <summary>
        /// The device lookup needs DeviceModel.Persistent to be loaded first; a row whose rpd_devid
        /// has no device gets an empty dev_name and a null dev_facility. Rows repeat per joined doc
        /// or location link, so one printer can yield several DTOs.
        /// </summary>
        public static ReportPrinterModel Init(this ReportPrinterModel model_, DataTable dt_)
        {
            foreach (DataRow dr in dt_.Rows)
            {
                // The device is looked up three times per row with the same rpd_devid; with no
                // match, device stays null.
                model_.lDto.Add(new ReportPrinterDto()
                {
                    rpd_id = dr.ToInt("rpd_id"),
                    rpd_devid = dr.ToInt("rpd_devid"),
                    rpd_auto = dr.ToBool("rpd_auto"),
                    rpd_flags = dr.ToInt("rpd_flags"),
                    rpd_dt = dr.DbToDateTime("rpd_dt"),
                    rpd_regname = dr.ToDbString("rpd_regname"),
                    rpd_regvalue = dr.ToDbString("rpd_regvalue"),
                    rpd_regset = dr.ToBool("rpd_regset"),
                    rpd_online = dr.ToBool("rpd_online"),
                    lastmodified = dr.DbToDateTime("lastmodified"),
                    Status = Enums.eStatus.Clean,
                    device = DeviceModel.Persistent.Find(d => d.dev_id == dr.ToInt("rpd_devid")),
                    dev_name = DeviceModel.Persistent.Find(d => d.dev_id == dr.ToInt("rpd_devid"))?.dev_name ?? string.Empty,
                    dev_facility = DeviceModel.Persistent.Find(d => d.dev_id == dr.ToInt("rpd_devid"))?.dev_facility,
                });
            }
            // Returns the same model so the call can be chained; ReadPersistent ignores the
            // result.
            return model_;
            
        }

        /// <summary>
        /// Builds one DTO without adding it to lDto, and unlike the table version leaves dev_name
        /// unassigned.
        /// </summary>
        public static ReportPrinterDto Init(this ReportPrinterModel model_, DataRow dr)
        {
            return new ReportPrinterDto()
            {
                rpd_id = dr.ToInt("rpd_id"),
                rpd_devid = dr.ToInt("rpd_devid"),
                rpd_auto = dr.ToBool("rpd_auto"),
                rpd_flags = dr.ToInt("rpd_flags"),
                rpd_dt = dr.DbToDateTime("rpd_dt"),
                rpd_regname = dr.ToDbString("rpd_regname"),
                rpd_regvalue = dr.ToDbString("rpd_regvalue"),
                rpd_regset = dr.ToBool("rpd_regset"),
                rpd_online = dr.ToBool("rpd_online"),
                lastmodified = dr.DbToDateTime("lastmodified"),
                device = DeviceModel.Persistent.Find(d => d.dev_id == dr.ToInt("rpd_devid")),
                dev_facility = DeviceModel.Persistent.Find(d => d.dev_id == dr.ToInt("rpd_devid"))?.dev_facility,
                Status = Enums.eStatus.Clean,
            };
        }


    }

    /// <summary>
    /// Static members hold the shared cache and the last status; an instance only carries lDto
    /// while ReadPersistent builds the list.
    /// </summary>
    public class ReportPrinterModel
    {
        /// <summary>
        /// Set to the newest lastmodified of the loaded rows, or back to MinValue by Reset and at
        /// the start of each load.
        /// </summary>
        private static DateTime DbLastModified = DateTime.MinValue;
        /// <summary>
        /// Shared cache of all printers. ReadAll and ReadReportPrinters with no facility hand out
        /// this same list, so changes a caller makes to it change the cache.
        /// </summary>
        public static List<ReportPrinterDto> Persistent = new List<ReportPrinterDto>();
        /// <summary>
        /// Replaced with a fresh object at the start of each database call; on failure its Status
        /// and Message describe the error.
        /// </summary>
        public static DataBaseStatus Status = new DataBaseStatus();
        public static void Reset() { DbLastModified = DateTime.MinValue; Persistent.Clear(); }

        /// <summary>
        /// Returns the new cache on success. On an exception it logs, sets Status to Error and
        /// returns an empty list, while Persistent keeps its previous contents because it is
        /// assigned only after every step has run.
        /// </summary>
        public static List<ReportPrinterDto> ReadPersistent()

        {

            try
            {
                Status = new DataBaseStatus();
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    ReportPrinterModel model = new ReportPrinterModel();
                    DbLastModified = DateTime.MinValue;

                    // The LEFT JOIN yields one row per link, and a single row with null xdl_
                    // columns for a printer that has no links.
                    DataTable dt = dbSQL.DtQuery(@"Select * from reportprinters rp
                                        LEFT JOIN xrptodocloc xpr ON xpr.xdl_rpid = rp.rpd_id");

                    if (dt.Rows.Count > 0)
                    {
                        
                        object lm = dt.Compute("MAX(lastmodified)", null);
                        // Compute returns DBNull when every lastmodified is null, and the current
                        // time is used instead.
                        DbLastModified = lm == DBNull.Value ? DateTime.Now : (DateTime)lm;

                       model.Init(dt);
                       // Keeps the first DTO per rpd_id: a printer with two doctor links and one
                       // location link arrives as three rows and ends as one DTO.
                       model.lDto = model.lDto.GroupBy(p => p.rpd_id).Select(g => g.First()).ToList();
                       foreach (var p in model.lDto)
                           createXref(new DataView(dt, "rpd_id = " + p.rpd_id, "", DataViewRowState.CurrentRows).ToTable(), p);
                    }

                    foreach (var dc in model.lDto)
                    {
                        // Back-reference from device to printer; if two printers share a device,
                        // the one later in the list wins.
                        if (dc.device != null) dc.device.reportPrinter = dc;
                    }

                    // Copies the list into Persistent, replacing the old list rather than editing
                    // it.
                    Persistent = model.lDto.ToList();
                    return Persistent;
                }
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "ReportPrinterModel-Persistent", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "ReportPrinterModel-Persistent, " + ex.Message;
                return new List<ReportPrinterDto>();
            }


        }

        /// <summary>
        /// Returns the cached DTO with the row's rpd_id, or null if it is not cached.
        /// </summary>
        public static ReportPrinterDto FromDataRow(DataRow dr)
        {
            return ReportPrinterModel.Persistent.Find(p => p.rpd_id == dr.ToInt("rpd_id"));
        }

        /// <summary>
        /// Builds a combo box bound to printer DTOs and filtered through dev_facility against
        /// facility. With no opts, the option ids hold only the Select entry's id and the Select
        /// DTO is passed as the extra list. With opts, their rpd_ids become the option ids, and any
        /// null rpd_id throws. Non-empty string arguments replace the default display member,
        /// columns and headers.
        /// </summary>
        public static ExCb MakeCbOptions(int? facility, string DisplayMember = "", string DropDownColumns = "", string DropDownColumnsHeaders = "", List<ReportPrinterDto> opts = null)
        {
            ExCb cb = new ExCb()
            {
                DisplayMember = "dev_name",
                ValueMember = "rpd_id",
                DropDownColumns = "dev_name",
                DropDownColumnsHeaders = "Name",
                FacilityCol = "dev_facility",
                FacilityId = facility
            };
            if (opts == null)
            {
                cb.Opts = new List<int>() { ReportPrinterDto.Select.rpd_id.Value };
                cb.Bs = ModelBs.MakeBs<ReportPrinterDto>(ReportPrinterModel.Persistent, new List<ReportPrinterDto>() { ReportPrinterDto.Select });
            }
            else
            {
                List<int> tL = new List<int>();
                foreach (var op in opts)
                {
                    tL.Add(op.rpd_id.Value);
                }
                cb.Opts = tL;
                cb.Bs = ModelBs.MakeBs<ReportPrinterDto>(ReportPrinterModel.Persistent, opts);
            }

            if (!string.IsNullOrEmpty(DisplayMember)) cb.DisplayMember = DisplayMember;
            if (!string.IsNullOrEmpty(DropDownColumns)) cb.DropDownColumns = DropDownColumns;
            if (!string.IsNullOrEmpty(DropDownColumnsHeaders)) cb.DropDownColumnsHeaders = DropDownColumnsHeaders;

            return cb;
        }

        /// <summary>
        /// Appends to the DTO's lists without clearing them. Rows with a null xdl_type, which the
        /// LEFT JOIN produces for printers without links, are skipped, and types other than Doctor
        /// and Location are dropped.
        /// </summary>
        public static void createXref(DataTable dt, ReportPrinterDto dto_)
        {
            foreach (DataRow dr in dt.Rows)
            {
                if (!dr.ToInt("xdl_type").HasValue)
                    continue;

                rDocLocDto tdto = new rDocLocDto()
                {
                    xdl_rpid = dr.ToInt("xdl_rpid"),
                    xdl_type = (DocLocType)dr.ToInt("xdl_type"),
                    xdl_dlid = dr.ToInt("xdl_dlid"),
                    Status = Enums.eStatus.Clean
                };

                switch ((DocLocType)dr.ToInt("xdl_type"))
                {
                    case DocLocType.Doctor: dto_.docList.Add(tdto); break;
                    case DocLocType.Location: dto_.loclist.Add(tdto); break;
                }
            }
        }

        /// <summary>
        /// Returns the first cached printer whose device has this dev_parent, or null when none
        /// matches.
        /// </summary>
        public static ReportPrinterDto ReadPrinterByParent(string parent_)
        {
            return ReportPrinterModel.Persistent.Find(d => d.device.dev_parent == parent_);
        }
        public static ReportPrinterDto ReadPrinterByDevId(int devid_)
        {
            return ReportPrinterModel.Persistent.Find(rp => rp.device.dev_id == devid_);
        }

        public static ReportPrinterDto FromAlias(string alias_)
        {
            return ReportPrinterModel.Persistent.Find(p => p.device.dev_alias == alias_);
        }
        public static ReportPrinterDto FromId(int? id_)
        {
            return ReportPrinterModel.Persistent.Find(p => p.rpd_id == id_);
        }
        public static List<ReportPrinterDto> ReadAll()
        {
            return ReportPrinterModel.Persistent;
        }
        /// <summary>
        /// Only online printers are returned. None means any location, and a location value outside
        /// the four cases gives an empty list.
        /// </summary>
        public static List<ReportPrinterDto> ReadPrinters(DeviceLocation location = DeviceLocation.None)
        {
            switch (location)
            {
                case DeviceLocation.None:
                    return ReportPrinterModel.Persistent.FindAll(rp => rp.rpd_online);
                case DeviceLocation.Local:
                    return ReportPrinterModel.Persistent.FindAll(rp => rp.device.dev_location  == DeviceLocation.Local && rp.rpd_online);
                case DeviceLocation.Remote:
                    return ReportPrinterModel.Persistent.FindAll(rp => rp.device.dev_location == DeviceLocation.Remote && rp.rpd_online);
                case DeviceLocation.Both:
                    return ReportPrinterModel.Persistent.FindAll(rp => (rp.device.dev_location == DeviceLocation.Local || rp.device.dev_location == DeviceLocation.Remote) && rp.rpd_online);
            }
            return new List<ReportPrinterDto>();
        }

        /// <summary>
        /// A null facility returns the whole cache, offline printers included; otherwise returns a
        /// new list of the printers whose dev_facility equals it.
        /// </summary>
        public static List<ReportPrinterDto> ReadReportPrinters(int? facility_)
        {
            if (!facility_.HasValue)
            {
                return ReportPrinterModel.Persistent;
            }
            else
            {
                return ReportPrinterModel.Persistent.FindAll(d => d.dev_facility == facility_);
            }
        }

        /// <summary>
        /// Compares names with ==, so the match is exact and case-sensitive against the locally
        /// installed printer names.
        /// </summary>
        public static bool IsPrinterInstalled(string printerName_)
        {
            for (int i = 0; i < PrinterSettings.InstalledPrinters.Count; ++i)
            {
                if (PrinterSettings.InstalledPrinters[i] == printerName_)
                    return true;
            }
            return false;
        }
        
        /// <summary>
        /// Checks device names in the cache only, not the installed printers.
        /// </summary>
        public static bool ReportPrinterExists(string name_)
        {
            return (ReportPrinterModel.Persistent.Find(r => r.device.dev_name == name_) == null) ? false : true;
        }
        public static bool ReportPrinterAliasExists(string alias_)
        {
            return (ReportPrinterModel.Persistent.Find(r => r.device.dev_alias == alias_) == null) ? false : true;
        }

        /// <summary>
        /// Returns the printer id after an insert or update, 0 after a delete, and -1 when the
        /// insert gives a negative id or any step throws. A DTO with another Status, such as Clean,
        /// writes nothing and returns its rpd_id. Links are written on their own connections, so a
        /// link failure reaches the catch here after the printer row has already been written.
        /// </summary>
        public static int InsertOrUpdate(ReportPrinterDto dto_)
        {
            try
            {
                ReportPrinterModel.Status = new DataBaseStatus();
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    switch (dto_.Status)
                    {
                        case eStatus.New:
                            dto_.rpd_id = dbSQL.Insert(setQuery(dto_, dbSQL, "Insert Into reportprinters ", true));

                            // A negative id means the insert failed; links and cache are then left
                            // untouched.
                            if (dto_.rpd_id < 0)
                                return -1;

                            // Runs after the insert because new links take the id just assigned to
                            // rpd_id.
                            InsertDocsLocs(dto_.docList, dto_.rpd_id);
                            InsertDocsLocs(dto_.loclist, dto_.rpd_id);
                            AddPersistent(dto_);
                            break;

                        case eStatus.Update:
                            dbSQL.Update(setQuery(dto_, dbSQL, "Update reportprinters ", false));
                            InsertDocsLocs(dto_.docList, dto_.rpd_id);
                            InsertDocsLocs(dto_.loclist, dto_.rpd_id);

                            // Replaces the cached entry that has the same rpd_id with this DTO
                            // object.
                            UpdatePersistent(dto_);
                            break;

                        case eStatus.Deleted:
                            // Child rows go first: links by printer id, then the soutlist and
                            // ooutlist rows of the printer's device, and the printer row last. The
                            // device must be set, since its dev_id is bound here.
                            dbSQL.ClearParameters();
                            dbSQL.SetAndAdd("@RPID", dto_.rpd_id, dbSQL);
                            dbSQL.SetAndAdd("@DEVID", dto_.device.dev_id, dbSQL);
                            dbSQL.Delete("Delete From xrptodocloc Where xdl_rpid=@RPID");
                            dbSQL.Delete("Delete From soutlist Where so_devid=@DEVID");
                            dbSQL.Delete("Delete From ooutlist Where oo_devid =@DEVID");
                            dbSQL.Delete("Delete From reportprinters where rpd_id=@RPID");

                            DeletePersistent(dto_);
                         
                            return 0;
                    }
                    return dto_.rpd_id.Value;
                }
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "ReportPrinterModel-InsertOrUpdate", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "ReportPrinterModel-InsertOrUpdate, " + ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// Uses its own connection, so link writes are not in the printer write's transaction. An
        /// error sets Status and is thrown on to the caller. Update entries are left unchanged;
        /// written links are marked clean and deleted ones leave the list.
        /// </summary>
        private static void InsertDocsLocs(List<rDocLocDto> items_, int? lpid_)
        {
            try
            {
                Status = new DataBaseStatus();
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    string query_ = string.Empty;

                    foreach (var dc in items_)
                    {
                        // Parameter names repeat for every item, so the previous item's parameters
                        // are cleared first.
                        dbSQL.ClearParameters();
                        switch (dc.Status)
                        {
                            case Enums.eStatus.New:
                                // Points the new link at the printer id passed in, which after an
                                // insert is the newly assigned one.
                                dc.xdl_rpid = lpid_;
                                if (dbSQL.Insert(SetXlpParams(dc, dbSQL, "Insert Into xrptodocloc ")) < 0)
                                    throw new Exception("Failed to Insert: xrptodocloc");
                                dc.Status = Enums.eStatus.Clean;
                                break;

                            case Enums.eStatus.Update:
                                break;

                            case Enums.eStatus.Deleted:
                                // A link is identified by all three columns, so only the row with
                                // that exact printer, type and doctor or location is deleted.
                                dbSQL.SetAndAdd("@RID", dc.xdl_rpid, dbSQL);
                                dbSQL.SetAndAdd("@Type", dc.xdl_type, dbSQL);
                                dbSQL.SetAndAdd("@Dlid", dc.xdl_dlid, dbSQL);
                                if (!dbSQL.Delete("Delete From xrptodocloc Where xdl_rpid=@RID And xdl_type=@Type And xdl_dlid=@Dlid"))
                                    throw new Exception("Failed to Delete: xrptodocloc");
                                break;
                        }
                    }
                    // Deleted entries are dropped after the loop, since the list cannot change
                    // during the foreach.
                    items_.RemoveAll(d => d.Status == Enums.eStatus.Deleted);
                }
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "ReportPrinterModel-InsertDocsLocs", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "ReportPrinterModel-InsertDocsLocs, " + ex.Message;
                throw;
            }
        }

        /// <summary>
        /// Appends the SET clause, binding each column to its own parameter.
        /// </summary>
        internal static string SetXlpParams(rDocLocDto Dto, MySqlClientProxy dbSQL, string query_)
        {
            query_ += " Set xdl_rpid = " + dbSQL.SetAndAdd("@RID", Dto.xdl_rpid, dbSQL);
            query_ += " ,xdl_type =  " + dbSQL.SetAndAdd("@Type", Dto.xdl_type, dbSQL);
            query_ += " ,xdl_dlid =  " + dbSQL.SetAndAdd("@Dlid", Dto.xdl_dlid, dbSQL);

            return query_;
        }

        private static void AddPersistent(ReportPrinterDto dto_)
        {
            ReportPrinterModel.Persistent.Add(dto_);
            // Keeps the cache ordered by dev_name after each add; the broadcast then tells
            // listeners that the printer cache changed.
            ReportPrinterModel.Persistent.Sort((x, y) => x.dev_name.CompareTo(y.dev_name));
            PersistentBroadcast.Broadcast(kvPersistent.ReportPRINTER);
        }
        private static void DeletePersistent(ReportPrinterDto dto_)
        {
            // List.Remove matches by the DTO's Equals, not by rpd_id as UpdatePersistent does.
            ReportPrinterModel.Persistent.Remove(dto_);
            PersistentBroadcast.Broadcast(kvPersistent.ReportPRINTER);
        }
        private static void UpdatePersistent(ReportPrinterDto dto_)
        {
            // When rpd_id is not cached, FindIndex gives -1 and RemoveAt throws; InsertOrUpdate
            // catches this and returns -1.
            int itemIndex = ReportPrinterModel.Persistent.FindIndex(i => i.rpd_id == dto_.rpd_id);
            ReportPrinterModel.Persistent.RemoveAt(itemIndex);
            AddPersistent(dto_);
        }
        public ReportPrinterDto Dto { get; set; }
        /// <summary>
        /// Filled by Init during ReadPersistent and copied into Persistent.
        /// </summary>
        public List<ReportPrinterDto> lDto { get; set; } = new List<ReportPrinterDto>();

        public ReportPrinterModel()
        {

        }


        /// <summary>
        /// Clears the parameters, then binds each column as a parameter and appends what SetAndAdd
        /// returns to the SET clause. The WHERE on rpd_id is added only when fNew is false.
        /// lastmodified is written from the DTO as given.
        /// </summary>
        private static string setQuery(ReportPrinterDto Dto_, MySqlClientProxy dbSQL, string sQuery, bool fNew)
        {

            dbSQL.ClearParameters();
            sQuery += " Set rpd_devid = " + dbSQL.SetAndAdd("@Devid", Dto_.rpd_devid, dbSQL);
            sQuery += " ,rpd_auto = " + dbSQL.SetAndAdd("@Auto", Dto_.rpd_auto, dbSQL);
            sQuery += " ,rpd_flags = " + dbSQL.SetAndAdd("@Flags", Dto_.rpd_flags, dbSQL);
            sQuery += " ,rpd_dt = " + dbSQL.SetAndAdd("@DT", Dto_.rpd_dt, dbSQL);
            sQuery += " ,rpd_regname = " + dbSQL.SetAndAdd("@RegName", Dto_.rpd_regname, dbSQL);
            sQuery += " ,rpd_regvalue = " + dbSQL.SetAndAdd("@RegValue", Dto_.rpd_regvalue, dbSQL);
            sQuery += " ,rpd_regset = " + dbSQL.SetAndAdd("@RegSet", Dto_.rpd_regset, dbSQL);
            sQuery += " ,rpd_online = " + dbSQL.SetAndAdd("@OnLine", Dto_.rpd_online, dbSQL);
            sQuery += " ,lastmodified = " + dbSQL.SetAndAdd("@DTlastmodified", Dto_.lastmodified, dbSQL);

            if (!fNew) sQuery += " Where rpd_id = " + dbSQL.SetAndAdd("@IDX", Dto_.rpd_id, dbSQL);
            return sQuery;
        }
    }
}
