/*
 * Keeps an in-memory list of device rows, loaded from the devices table and sorted by dev_name,
 * and answers every lookup and filtered list from that list rather than from the database. Writes
 * go through InsertOrUpdate, which runs the SQL and then adds, replaces or removes the cached
 * DeviceDto and broadcasts a Devices change. registerDevice and CreateManualInstDevice4Facility
 * write the device row first and then use the dev_id written back onto the DTO to create a
 * companion instrument, host or printer record. Lookups see only what ReadPersistent or the write
 * methods have put in the cache, and Status holds the outcome of the latest database call.
 * DrugFamilyDto and an Init extension that fills a DrugFamilyModel list from a DataTable sit here
 * as well.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using MySqlClient;
using prineTia.Framework;
using xLab.Enums;
using xWidgets;
using static xLab.Common.QSCommonEnv;
using ModelBs = xWidgets.ModelBs;

namespace xLab.Common
{
    public class DeviceModel
    {
        /// <summary>
        /// Newest lastmodified seen by the last ReadPersistent; it stays at MinValue when the table
        /// was empty or the read failed before the query returned.
        /// </summary>
        static DateTime DbLastModified = DateTime.MinValue;
        /// <summary>
        /// Shared device cache, kept in dev_name order both by the SQL ORDER BY and by the sort in
        /// AddPersistent; all Read* and From* methods search this list.
        /// </summary>
        static public List<DeviceDto> Persistent = new List<DeviceDto>();
        /// <summary>
        /// Outcome of the latest database call. Each DB method replaces it with a fresh
        /// DataBaseStatus before starting and sets Error plus a message in its catch block.
        /// </summary>
        static public DataBaseStatus Status = new DataBaseStatus();
        /// <summary>
        /// Empties the cache and the timestamp so that the next ReadPersistent starts from nothing.
        /// </summary>
        public static void Reset()
        { DbLastModified = DateTime.MinValue; Persistent.Clear(); }

        public static List<DeviceDto> ReadPersistent()
        {
            try
            {
                // Status is reset first, so an error left over from an earlier call does not
                // survive a successful read.
                Status = new DataBaseStatus();
                using (MySqlClientProxy SQL = new MySqlClientProxy())
                {
                    DeviceModel model_ = new DeviceModel();
                    // Cleared before the query so that an empty table leaves MinValue rather than
                    // the previous value.
                    DbLastModified = DateTime.MinValue;
                    String ssql_ = "SELECT * FROM devices Order By dev_name";
                    DataTable dt_ = SQL.DtQuery(ssql_);
                    if (dt_.Rows.Count > 0)
                    {
                        // When every lastmodified is NULL, Compute returns DBNull and the current
                        // time is used instead.
                        var newDt = dt_.Compute("MAX(lastmodified)", null);
                        DbLastModified = (newDt == DBNull.Value) ? DateTime.Now : (DateTime)newDt;
                        model_.Init(dt_);
                    }
                    // Persistent is replaced with a new list rather than refilled, so code holding
                    // the old list reference keeps the old contents. An empty table yields an
                    // empty cache.
                    Persistent = model_.lDto.ToList();
                    return Persistent;
                }
            }
            catch (Exception e)
            {
                // On failure the cache is left as it was, and the caller gets a new empty list
                // instead.
                xLog.logEvnt(xLogger.ErrorType.Database, "DeviceModel-Persistent", e.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "DeviceModel-Persistent, " + e.Message;
                return new List<DeviceDto>();
            }
        }

        /// <summary>
        /// Appends a SET clause for the ten device columns to the given INSERT or UPDATE prefix,
        /// passing each value through SetAndAdd under its own parameter name. The result uses the
        /// MySQL INSERT ... SET form when fNew is true.
        /// </summary>
        internal static string setQuery(DeviceDto Dto, MySqlClientProxy dbSQL, string query, bool fNew)
        {
            query += " Set dev_guid = " + dbSQL.SetAndAdd("@Guid", Dto.dev_guid, dbSQL);
            query += " ,dev_alias =  " + dbSQL.SetAndAdd("@Alias", Dto.dev_alias, dbSQL);
            query += " ,dev_name = " + dbSQL.SetAndAdd("@Name", Dto.dev_name, dbSQL);
            query += " ,dev_status =  " + dbSQL.SetAndAdd("@Status", Dto.dev_status, dbSQL);
            query += " ,dev_location = " + dbSQL.SetAndAdd("@Location", Dto.dev_location, dbSQL);
            query += " ,dev_type =  " + dbSQL.SetAndAdd("@DType", Dto.dev_type, dbSQL);
            query += " ,dev_parent = " + dbSQL.SetAndAdd("@Parent", Dto.dev_parent, dbSQL);
            query += " ,dev_dir =  " + dbSQL.SetAndAdd("@Dir", Dto.dev_dir, dbSQL);
            query += " ,dev_facility =  " + dbSQL.SetAndAdd("@Facility", Dto.dev_facility, dbSQL);
            query += " ,lastmodified =  " + dbSQL.SetAndAdd("@DTlastmodified", Dto.lastmodified, dbSQL);

            // Only an update is narrowed by dev_id. An insert gets no WHERE, and its dev_id comes
            // back from SQL.Insert.
            if (!fNew)
            {
                query += " Where dev_id = " + dbSQL.SetAndAdd("@IDX", Dto.dev_id, dbSQL);
            }
            return query;
        }

        /// <summary>
        /// Cache lookup by id; it returns null when no cached device matches, including when id is
        /// null and no device has a null dev_id.
        /// </summary>
        public static DeviceDto FromId(int? id) =>
            Persistent.Find(p => p.dev_id == id);

        /// <summary>
        /// Creates an inbound, online, local Analyzer device for a facility plus a Manual
        /// instrument attached to it. It returns true whatever the two inserts return.
        /// </summary>
        public static bool CreateManualInstDevice4Facility( int? facility_)
        {
            // With facility 7 the alias becomes "ManInst7" and the name "Manual Instrument7"; a
            // null facility concatenates as nothing, giving "ManInst". The "B" format wraps the
            // guid in braces.
            DeviceDto dto_ = new DeviceDto()
            {
                dev_alias = "ManInst" + facility_,
                dev_name = "Manual Instrument" + facility_,
                dev_guid = Guid.NewGuid().ToString("B"),
                dev_type = kvDeviceType.Analyzer,
                dev_status = DeviceStatus.OnLine,
                dev_location = DeviceLocation.Local,
                dev_dir = DeviceDirection.Inbound,
                dev_parent = null,
                lastmodified = DateTime.Now,
                dev_facility = facility_,
                Status = eStatus.New
            };
            // Runs first because InsertOrUpdate writes the new dev_id onto dto_, and the
            // instrument below reads that id into inst_devid.
            DeviceModel.InsertOrUpdate(dto_);
            var InsDto_ = new InstrumentDto()
            {
                inst_type = InstrumentType.Manual,
                inst_referenceby = WorkstationRefBy.Accession,
                inst_attributes = 0,
                inst_devid = dto_.dev_id,
                inst_dl_devid = null,
                inst_wstype = WorkstationType.RunBased,
                inst_reflab = null,
                lastmodified = DateTime.Now,
                Status = eStatus.New,
            };
            InstrumentModel.InsertOrUpdate(InsDto_);
            return true;


        }

        /// <summary>
        /// Finds the cached device whose dev_id equals the row's dev_id column.
        /// </summary>
        static public DeviceDto FromDataRow(DataRow dr) =>
            Persistent.Find(p => p.dev_id == dr.ToInt("dev_id"));

        /// <summary>
        /// Builds a multi-column combo box bound to devices. The items come either from
        /// ReadOutputDevices, filtered by facility and type, or from the whole cache. The caller's
        /// display settings override the defaults only when they are non-empty.
        /// </summary>
        public static ExCb MakeCbOptions(int? facility,
            String DisplayMember,
            String DropDownColumns,
            string DropDownColumnsHeaders,
            List<DeviceDto> opts,
            List<kvDeviceType> devices)
        {
            List<DeviceDto> myList = new List<DeviceDto>();
            // A null type list means no filtering: myList is then the Persistent list object
            // itself, not a copy.
            if (devices != null)
                myList = ReadOutputDevices(facility, devices);
            else
                myList = DeviceModel.Persistent;

            ExCb cbDevices = new ExCb()
            {
                DisplayMember = "dev_name",
                ValueMember = "dev_id",
                DropDownColumns = "dev_name,FacilityName,FacilityCity,FacilityState",
                DropDownColumnsHeaders = "Name\r\nFacility\r\nCity\r\nState",
                FacilityCol = "dev_facility",
                FacilityId = facility

            };

            // Without explicit options, the DeviceDto.Screen entry becomes the sole option and its
            // dev_id the sole entry in Opts.
            if (opts == default)
            {
                cbDevices.Opts = new List<int>() { DeviceDto.Screen.dev_id.Value };
                cbDevices.Bs = ModelBs.MakeBs(myList, new List<DeviceDto>() { DeviceDto.Screen });
            }
            else
            {
                // Collects the dev_id of every option. Each option must have a non-null dev_id for
                // .Value to succeed.
                var x = new List<int>();
                foreach (var itm in opts)
                {
                    x.Add(itm.dev_id.Value);
                }

                cbDevices.Opts = x;  // Preserve matching list.
                cbDevices.Bs = ModelBs.MakeBs(myList, opts);
            }

            // Passing null or "" keeps the defaults set above, for example DisplayMember stays
            // "dev_name".
            if (!String.IsNullOrEmpty(DisplayMember)) cbDevices.DisplayMember = DisplayMember;
            if (!String.IsNullOrEmpty(DropDownColumns)) cbDevices.DropDownColumns = DropDownColumns;
            if (!String.IsNullOrEmpty(DropDownColumnsHeaders)) cbDevices.DropDownColumnsHeaders = DropDownColumnsHeaders;

            return cbDevices;

        }
        /// <summary>
        /// All cached devices of one type, in cache (dev_name) order.
        /// </summary>
        public static List<DeviceDto> ReadByType(kvDeviceType type) =>
            Persistent.FindAll(d => d.dev_type == type);

        /// <summary>
        /// Returns the cached devices of the listed types. When a facility is given, LocalPrinter
        /// in the list also pulls in devices named after each client facility of that facility.
        /// </summary>
        public static List<DeviceDto> ReadOutputDevices(int? Facility, List<kvDeviceType> devices)
        {
            List<DeviceDto> ret = new List<DeviceDto>();
            // Looked up before the null check, so the result is used only in the facility branch
            // below.
            FacilityDto masterFacility = FacilityModel.FromId(Facility);

            //First list Devices matching facility...
            if (Facility == null)
                foreach (var itm in devices)
                    ret.AddRange(DeviceModel.Persistent.FindAll(p => p.dev_type == itm));
            else
                foreach (var itm in devices)
                    ret.AddRange(DeviceModel.Persistent.FindAll(p => p.dev_facility == Facility && p.dev_type == itm));

            //If National, also add in all the LOCALS...
            if (Facility != null)
            {
                // The results are grouped per requested type in list order, and a type listed
                // twice contributes its devices twice.
                foreach (var itm in devices)
                {
                    if (itm == kvDeviceType.LocalPrinter)
                    {
                        // For each client facility, the device whose dev_name equals the client's
                        // fname is added. For example, a client named "North" adds the cached
                        // device named "North" whatever its type or facility.
                        foreach (FacilityToClientDto ftc in masterFacility.facilityToClient)
                        {
                            FacilityDto childFacility = FacilityModel.FromId(ftc.client);
                            DeviceDto addDevice = DeviceModel.Persistent.Find(p => p.dev_name == childFacility.fname);
                            if (addDevice != null) ret.Add(addDevice);
                        }

                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Keeps devices whose type is ReportPrinter, OutboundOrders, OutboundCharges,
        /// OutboundResults, Fax or OutboundDl. The negated chain of != is equivalent to an OR of
        /// those equalities.
        /// </summary>
        public static List<DeviceDto> ReadAllOutputDevices() =>
            Persistent.FindAll(d => !(
                    d.dev_type != kvDeviceType.ReportPrinter
                && d.dev_type != kvDeviceType.OutboundOrders
                && d.dev_type != kvDeviceType.OutboundCharges
                && d.dev_type != kvDeviceType.OutboundResults
                && d.dev_type != kvDeviceType.Fax)
                || d.dev_type == kvDeviceType.OutboundDl);

        /// <summary>
        /// First cached device with this exact alias, or null.
        /// </summary>
        public static DeviceDto ReadByAlias(string alias_) =>
            Persistent.Find(d => d.dev_alias == alias_);

        /// <summary>
        /// First cached device with this exact guid string, or null. registerDevice uses it to
        /// decide between insert and update.
        /// </summary>
        public static DeviceDto ReadByGuid(string guid_) =>
            Persistent.Find(d => d.dev_guid == guid_);

        public static DeviceDto ReadByID(int? id_) =>
            Persistent.Find(d => d.dev_id == id_);

        /// <summary>
        /// A null facility (the default of int?) returns every Analyzer and Alpha device; otherwise
        /// it returns only those at that facility.
        /// </summary>
        public static List<DeviceDto> ReadForAlpha(int? facility_ = default) =>
            facility_ == default ?
            Persistent.FindAll(i => i.dev_type == kvDeviceType.Analyzer || i.dev_type == kvDeviceType.Alpha)
            : Persistent.FindAll(i => ((i.dev_type == kvDeviceType.Analyzer || i.dev_type == kvDeviceType.Alpha) && i.dev_facility == facility_));

        /// <summary>
        /// Same facility rule as ReadForAlpha, restricted to Analyzer devices.
        /// </summary>
        public static List<DeviceDto> ReadInstruments(int? facility_ = default) =>
            facility_ == default ?
            Persistent.FindAll(i => i.dev_type == kvDeviceType.Analyzer)
            : Persistent.FindAll(i => (i.dev_type == kvDeviceType.Analyzer && i.dev_facility == facility_));

        /// <summary>
        /// Matches both the type and the id, so the id of a device of another type does not match.
        /// </summary>
        public static LabelPrinterDto ReadLabelPrinter(int? devid_)
        {
            var foundDevice = DeviceModel.Persistent.Find(d => d.dev_type == kvDeviceType.LabelPrinter && d.dev_id == devid_);
            return foundDevice.labelPrinter;
        }

        /// <summary>
        /// Projects each cached LabelPrinter device to its labelPrinter member, in cache order.
        /// </summary>
        public static List<LabelPrinterDto> ReadLabelPrinters()
        {
            List<DeviceDto> myDevs = DeviceModel.Persistent.FindAll(d => d.dev_type == kvDeviceType.LabelPrinter);
            List<LabelPrinterDto> ret = new List<LabelPrinterDto>();
            foreach (DeviceDto myDev in myDevs)
            {
                ret.Add(myDev.labelPrinter);
            }
            return ret;
        }
        /// <summary>
        /// Generate summary of all report printers defined in the system including local printers (non-net) if they are applicable.
        /// </summary>
        /// <returns></returns>
        public static List<ReportPrinterDto> ReadReportPrinters()
        {
            // Builds one entry per cached ReportPrinter device, taken from its reportPrinter
            // member.
            List<ReportPrinterDto> ret = new List<ReportPrinterDto>();
            List<DeviceDto> myDevs = DeviceModel.Persistent.FindAll(d => d.dev_type == kvDeviceType.ReportPrinter);
            foreach (DeviceDto myDev in myDevs)
            {
                ret.Add(myDev.reportPrinter);
            }
            return ret;
        }
        /// <summary>
        /// Requires the device to be a ReportPrinter with this id before its reportPrinter member
        /// is read.
        /// </summary>
        public static ReportPrinterDto ReadReportPrinter(int? devid_)
        {
            var foundDevice = DeviceModel.Persistent.Find(d => d.dev_type == kvDeviceType.ReportPrinter && d.dev_id == devid_);
            return foundDevice.reportPrinter;
        }

        /// <summary>
        /// Requires the device to be a Fax with this id before its faxPrinter member is read.
        /// </summary>
        public static FaxPrinterDto ReadFaxPrinter(int? devid_)
        {
            var foundDevice = DeviceModel.Persistent.Find(d => d.dev_type == kvDeviceType.Fax && d.dev_id == devid_);
            return foundDevice.faxPrinter;
        }

        /// <summary>
        /// Projects each cached Fax device to its faxPrinter member, in cache order.
        /// </summary>
        public static List<FaxPrinterDto> ReadFaxPrinters()
        {
            List<DeviceDto> myDevs = DeviceModel.Persistent.FindAll(d => d.dev_type == kvDeviceType.Fax);
            List<FaxPrinterDto> ret = new List<FaxPrinterDto>();
            foreach (DeviceDto myDev in myDevs)
            {
                ret.Add(myDev.faxPrinter);
            }
            return ret;
        }

        /// <summary>
        /// Looks the device up by guid and hands back the cached match through foundDevice. It
        /// returns false when a match exists and true when none does.
        /// </summary>
        public static bool Read(DeviceDto device_, out DeviceDto foundDevice)
        {
            foundDevice = ReadByGuid(device_.dev_guid);
            if (foundDevice != default) return false;
            return true;
         }
        /// <summary>
        /// Deletes the device's rows through SoutListModel and OOutListModel, then the device row
        /// itself. The cache entry is dropped only when SQL.Delete reports success.
        /// </summary>
        public static void Delete(DeviceDto device_)
        {
            try
            {
                Status = new DataBaseStatus();
                using (MySqlClientProxy SQL = new MySqlClientProxy())
                {
                    // These dependent deletes run before the device row is removed, keyed by the
                    // same dev_id.
                    SoutListModel.Delete(device_.dev_id);
                    OOutListModel.Delete(device_.dev_id);
                    if (SQL.Delete($"Delete From devices Where dev_id={device_.dev_id}"))
                        DeletePersistent(device_);
                }
            }
            catch (Exception e)
            {
                xLog.logEvnt(xLogger.ErrorType.Database, "DeviceModel-Delete", e.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "DeviceModel-Delete, " + e.Message;
            }

        }

        /// <summary>
        ///  Given a fully populated DeviceDto ar this point, this will create all the other stuff in the database and linked later...
        /// </summary>
        /// <param name="thisDevice"></param>
        /// <returns></returns>
        public static bool registerDevice(DeviceDto thisDevice)
        {
            // Sets dev_dir from the device type, then inserts or updates the device by guid. A
            // newly inserted device also gets its companion record: an instrument, a host or a
            // printer row. It returns false when the update or a companion insert reports failure.
            String joinTable = String.Empty;
            String joinTable2 = String.Empty;

            // The direction is set here, before the insert or update below, so the stored row
            // carries it. Analyzer and Other become Both, InboundADT, InboundOrders and
            // InboundResults become Inbound, and the remaining listed types become Outbound.
            switch (thisDevice.dev_type)
            {
                case kvDeviceType.Analyzer:
                    joinTable = "LEFT JOIN instruments ON inst_devid = dev_id";
                    thisDevice.dev_dir = DeviceDirection.Both;
                    break;
                case kvDeviceType.OutboundResults:
                case kvDeviceType.InboundOrders:
                case kvDeviceType.InboundADT:
                case kvDeviceType.OutboundCharges:
                    joinTable = "LEFT JOIN hosts ON host_devid = dev_id";
                    if(thisDevice.dev_type == kvDeviceType.InboundADT ||thisDevice.dev_type == kvDeviceType.InboundOrders)
                        thisDevice.dev_dir = DeviceDirection.Inbound;
                    else
                        thisDevice.dev_dir = DeviceDirection.Outbound;
                    break;
                case kvDeviceType.YodDemo:
                    thisDevice.dev_dir = DeviceDirection.Outbound;
                    break;
                case kvDeviceType.ReportPrinter:
                    joinTable = "LEFT JOIN reportprinters ON rpd_devid = dev_id";
                    thisDevice.dev_dir = DeviceDirection.Outbound;
                    break;
                case kvDeviceType.LabelPrinter:
                    joinTable = "LEFT JOIN labels ON lpd_devid = dev_id";
                    thisDevice.dev_dir = DeviceDirection.Outbound;
                    break;
                case kvDeviceType.Fax:
                    joinTable = "LEFT JOIN faxes ON fax_devid = dev_id";
                    thisDevice.dev_dir = DeviceDirection.Outbound;
                    break;
                case kvDeviceType.InboundResults:
                    thisDevice.dev_dir = DeviceDirection.Inbound;
                    break;
                case kvDeviceType.OutboundDl:
                    thisDevice.dev_dir = DeviceDirection.Outbound;
                    break;
                case kvDeviceType.Other:
                    joinTable = "None";
                    thisDevice.dev_dir = DeviceDirection.Both;
                    break;
            }

            // The guid is the identity check: a guid already in the cache means an update, even if
            // the name or type has changed.
            DeviceDto foundDevice = DeviceModel.ReadByGuid(thisDevice.dev_guid);
            if (foundDevice == null)
            {
                // Forces the New branch of InsertOrUpdate whatever status the caller set.
                thisDevice.Status = eStatus.New;
                int newDevId = DeviceModel.InsertOrUpdate(thisDevice);
                // InsertOrUpdate returns -1 on failure, so companion records are created only for
                // a stored device.
                if (newDevId != -1)
                {
                    thisDevice.dev_id = newDevId;
                    switch (thisDevice.dev_type)
                    {
                        case kvDeviceType.Analyzer:
                            // The instrument starts with type and reference mode None and a fixed
                            // attributes value of 261.
                            InstrumentDto newInstDto = new InstrumentDto()
                            {
                                Device = thisDevice,
                                inst_devid = newDevId,
                                inst_attributes = 261,
                                inst_type = InstrumentType.None,
                                inst_referenceby = WorkstationRefBy.None,
                                lastmodified = DateTime.Now,
                                Status = eStatus.New,
                            };
                            // InstrumentModel.InsertOrUpdate reports success as a bool, unlike the
                            // printer models below, which return a number that is negative on
                            // failure.
                            if (!InstrumentModel.InsertOrUpdate(newInstDto)) return false;
                            break;
                        // The host types each share the same registerHost path, and only direction
                        // and HostType differ, for example InboundADT gives Inbound and ADT.
                        case kvDeviceType.InboundADT:
                            registerHost(thisDevice, HostDirection.Inbound, HostType.ADT);
                            break;
                        case kvDeviceType.OutboundCharges:
                            registerHost(thisDevice, HostDirection.Outbound, HostType.Charges);
                            break;
                        case kvDeviceType.InboundOrders:
                            registerHost(thisDevice, HostDirection.Inbound, HostType.Orders);
                            break;
                        case kvDeviceType.YodDemo:
                            registerHost(thisDevice, HostDirection.Outbound, HostType.ReportPortal);
                            break;
                        case kvDeviceType.OutboundResults:
                            registerHost(thisDevice, HostDirection.Outbound, HostType.Results);
                            break;
                        case kvDeviceType.ReportPrinter:
                            // The report printer is stored with auto off, flags 0 and the device
                            // name copied from the device.
                            ReportPrinterDto newRptPrinterDto = new ReportPrinterDto()
                            {
                                rpd_devid = newDevId,
                                rpd_auto = false,
                                rpd_flags = 0,
                                rpd_dt = DateTime.Now,
                                dev_name = thisDevice.dev_name,
                                rpd_regset = false,
                                device = thisDevice,
                                Status = eStatus.New,
                            };
                            if (ReportPrinterModel.InsertOrUpdate(newRptPrinterDto) < 0) return false;
                            break;
                        case kvDeviceType.LabelPrinter:
                            LabelPrinterDto newLabelPrinterDto = new LabelPrinterDto()
                            {
                                device = thisDevice,
                                lpd_devid = newDevId,
                                lpd_model = "Zebra",
                                Status = eStatus.New,
                            };
                            if (LabelPrinterModel.InsertOrUpdate(newLabelPrinterDto) < 0) return false;
                            break;
                        case kvDeviceType.Fax:
                            FaxPrinterDto newFaxPrinterDto = new FaxPrinterDto()
                            {
                                device = thisDevice,
                                fax_devid = newDevId,
                                fax_auto = false,
                                fax_flags = 0,
                                fax_dt = DateTime.Now,
                                dev_name = thisDevice.dev_name,
                                Status = eStatus.New,
                            };
                            if (FaxPrinterModel.InsertOrUpdate(newFaxPrinterDto) < 0) return false;
                            break;
                        case kvDeviceType.OutboundDl:
                            registerHost(thisDevice, HostDirection.Outbound, HostType.OutboundOrders);
                            break;
                        case kvDeviceType.InboundResults:
                            registerHost(thisDevice, HostDirection.Inbound, HostType.InboundResults);
                            break;
                        // Other has no companion table, so only the device row is written.
                        case kvDeviceType.Other:
                            break;
                    }
                }
            }
            else
            {
                DeviceDto tmpDevDto = DeviceModel.ReadByGuid(thisDevice.dev_guid);
                // The cached dev_id is copied so that the UPDATE's WHERE dev_id targets the
                // existing row.
                thisDevice.dev_id = foundDevice.dev_id;
                thisDevice.Status = eStatus.Changed;
                if (InsertOrUpdate(thisDevice) < 0) return false;
                // On update no branch touches the companion records, so they stay as they were.
                switch (thisDevice.dev_type)
                {
                    case kvDeviceType.Analyzer:
                        break;
                    case kvDeviceType.InboundADT:
                    case kvDeviceType.OutboundCharges:
                    case kvDeviceType.InboundOrders:
                    case kvDeviceType.OutboundResults:
                        break;
                    case kvDeviceType.ReportPrinter:
                        break;
                    case kvDeviceType.LabelPrinter:
                        break;
                    case kvDeviceType.Fax:
                        break;
                    case kvDeviceType.OutboundDl:
                        break;
                    case kvDeviceType.Other:
                        break;
                }

            }
            return true;
        }
        /// <summary>
        /// Writes a device according to its Status and keeps the cache in step. It returns the
        /// dev_id on insert or update, -1 on failure or delete, and the current dev_id unchanged
        /// for any other status.
        /// </summary>
        public static int InsertOrUpdate(DeviceDto dto_)
        {
            try
            {
                Status = new DataBaseStatus();
                using (MySqlClientProxy SQL = new MySqlClientProxy())
                {
                    switch (dto_.Status)
                    {
                        // Insert path: lastmodified is stamped, and the id returned by SQL.Insert
                        // is stored on the DTO before it is checked.
                        case eStatus.New:
                            dto_.lastmodified = System.DateTime.Now;
                            dto_.dev_id = SQL.Insert(setQuery(dto_, SQL, "Insert Into Devices ", true));
                            if (dto_.dev_id > 0)
                            {
                                dto_.Status = eStatus.AddedOrUpdatedAndReconciled;
                                // The facility display fields come from the facility cache and
                                // become empty strings when the facility is not found.
                                FacilityDto facility = FacilityModel.FromId(dto_.dev_facility);
                                dto_.FacilityName = facility == null ? string.Empty : facility.fname;
                                dto_.FacilityCity = facility == null ? string.Empty : facility.fcity;
                                dto_.FacilityState = facility == null ? string.Empty : facility.fstate;
                                AddPersistent(dto_);
                                return (int)dto_.dev_id;
                            }
                            // A non-positive insert id skips the cache and falls through to return
                            // that id.
                            break;
                        case eStatus.Changed:
                            dto_.lastmodified = System.DateTime.Now;
                            // A failed update returns -1 and leaves both the status and the cache
                            // untouched.
                            if (!SQL.Update(setQuery(dto_, SQL, "Update Devices ", false)))
                                return -1;
                            dto_.Status = eStatus.AddedOrUpdatedAndReconciled;
                            // Swaps the cached entry that has the same dev_id for this DTO, which
                            // also re-sorts the cache and broadcasts.
                            UpdatePersistent(dto_);
                            return (int)dto_.dev_id;
                        // The delete result is not checked. The DTO leaves the cache either way,
                        // and -1 is returned.
                        case eStatus.Deleted:
                            SQL.Delete($"Delete From devices where dev_id = {dto_.dev_id}");
                            DeletePersistent(dto_);
                            return -1;
                    }
                    // Reached by an insert that did not yield a positive id and by statuses with
                    // no case, such as AddedOrUpdatedAndReconciled, which are not written. A null
                    // dev_id makes this cast throw, and the catch turns that into -1.
                    return (int)dto_.dev_id;
                }
            }
            catch (Exception e)
            {
                xLog.logEvnt(xLogger.ErrorType.Database, "DeviceModel-InsertOrUpdate", e.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "DeviceModel-InsertOrUpdate, " + e.Message;
                return -1;
            }
        }

        /// <summary>
        /// Builds a new host bound to the device's dev_id with empty parameters and default keys,
        /// and saves it through HostModel. The device must already have its database id.
        /// </summary>
        private static void registerHost(DeviceDto device, HostDirection devDir, HostType hosttype)
        {
            HostDto newHostDto = new HostDto()
            {
                host_type = hosttype,
                host_dir = devDir,
                host_devid = device.dev_id,
                device = device,
                host_attributes = 0,
                Status = eStatus.New,
            };
            newHostDto.parms = new HostParametersDto();
            // Each default_* key starts as "None", and account_num starts empty.
            newHostDto.hostDefaults = new xParamDictionary()
            {
                { "default_OrderDT", "None" },
                { "default_OrderBy", "None" },
                { "default_ReceivedDT", "None" },
                { "default_ReceivedBy", "None" },
                { "default_CollectedDT", "None" },
                { "default_CollectedBy", "None" },
                { "account_num", "" },
            };
            HostModel.InsertOrUpdate(newHostDto);
        }
        
        /// <summary>
        /// Appends, re-sorts by dev_name so the cache keeps the order the SQL read produces, then
        /// announces the change.
        /// </summary>
        private static void AddPersistent(DeviceDto dto_)
        {
            Persistent.Add(dto_);
            Persistent.Sort((x, y) => x.dev_name.CompareTo(y.dev_name));
            // Every cache change ends with this broadcast, so cached copies of the device list
            // held elsewhere can be refreshed.
            PersistentBroadcast.Broadcast(kvPersistent.Devices);
        }

        /// <summary>
        /// Removes this exact DTO instance from the cache, then broadcasts. An equal-looking copy
        /// of the instance is not matched.
        /// </summary>
        private static void DeletePersistent(DeviceDto dto_)
        {
            Persistent.Remove(dto_);
            PersistentBroadcast.Broadcast(kvPersistent.Devices);
        }

        /// <summary>
        /// Replaces by dev_id rather than by instance, so a fresh DTO read from elsewhere can stand
        /// in for the cached one.
        /// </summary>
        private static void UpdatePersistent(DeviceDto dto_)
        {
            var index = DeviceModel.Persistent.FindIndex(i => i.dev_id == dto_.dev_id);
            // Reusing AddPersistent puts the new entry back in name order and sends the broadcast.
            DeviceModel.Persistent.RemoveAt(index);
            AddPersistent(dto_);
        }

        public DeviceDto Dto { get; set; }
        /// <summary>
        /// Staging list that the Init call fills from the query result; ReadPersistent then copies
        /// it into Persistent.
        /// </summary>
        public List<DeviceDto> lDto { get; set; } = new List<DeviceDto>();
    };

    /// <summary>
    /// Drug family record; a new instance starts with Status New and lastmodified at
    /// DateTime.MaxValue until it is loaded from a row.
    /// </summary>
    public class DrugFamilyDto
    {
        public int? drgf_idx { get; set; } = default;
        public string drgf_name { get; set; } = string.Empty;
        public int? drgf_order { get; set; } = default;
        public DateTime lastmodified { get; set; } = DateTime.MaxValue;
        public eStatus Status { get; set; } = eStatus.New;

        /// <summary>
        /// Shared placeholder entries are marked by fixed negative drgf_idx values: Select -2, New
        /// -1, Default -3, None -4.
        /// </summary>
        public static DrugFamilyDto Select = new DrugFamilyDto() { drgf_idx = -2, drgf_name = "Select Location" };
        public static DrugFamilyDto New = new DrugFamilyDto() { drgf_idx = -1, drgf_name = "New Location" };
        public static DrugFamilyDto Default = new DrugFamilyDto() { drgf_idx = -3, drgf_name = "Default Location" };
        public static DrugFamilyDto None = new DrugFamilyDto() { drgf_idx = -4, drgf_name = "" };
    }

    public static class DrugFamilyModelExtensions
    {
        /// <summary>
        /// Appends one DTO per row to model_.lDto, each marked as reconciled with the database. The
        /// list is not cleared first, so calling it twice on the same model duplicates the entries.
        /// </summary>
        public static void Init(this DrugFamilyModel model_, DataTable dt_)
        {
            foreach (DataRow dr_ in dt_.Rows)
            {
                model_.lDto.Add(new DrugFamilyDto()
                {
                    drgf_idx = dr_.ToInt("drgf_idx"),
                    drgf_name = dr_.ToDbString("drgf_name"),
                    drgf_order = dr_.ToInt("drgf_order"),
                    lastmodified = dr_.DbToDateTime("lastmodified"),
                    Status = eStatus.AddedOrUpdatedAndReconciled,
                });
            }
        }
    }
}
