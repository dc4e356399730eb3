/*
 * Maps the device tables to record classes built from value containers and reads and writes them
 * through MySqlClientProxy. xDevice is the shared row. Report printers, file outputs, label
 * printers and faxes each join their own table to devices on the device id, then load link rows
 * that name physicians or locations. Every write goes in the same order: the device first, whose
 * id the printer row stores, then the printer row through SaveById, then each link, whose eStatus
 * selects an insert, a delete or nothing before it is marked Unchanged. File outputs are report
 * printers of type FileIo whose four settings are packed into rpd_regvalue, separated by '|'.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using System.Linq;
using MySqlClient;
using prineTia.Framework;
using xLab.Enums;

namespace xLabShared
{
    /// <summary>A row of devices.</summary>
    public class xDevice : LabRecord
    {
        public NullableInt32Container dev_id = new NullableInt32Container();
        public StringContainer dev_name = new StringContainer();
        public StringContainer dev_alias = new StringContainer();
        public StringContainer dev_guid = new StringContainer();
        public StringContainer dev_parent = new StringContainer();
        public NullableInt32Container dev_facility = new NullableInt32Container();
        /// <summary>
        /// The Column attribute gives the column name to the int container, leaving the public name
        /// dev_type for the enum property below.
        /// </summary>
        [Column("dev_type")] public Int32Container dev_type_ = new Int32Container();
        [Column("dev_location")] public Int32Container dev_location_ = new Int32Container();
        [Column("dev_status")] public Int32Container dev_status_ = new Int32Container();
        [Column("dev_dir")] public Int32Container dev_dir_ = new Int32Container();

        /// <summary>
        /// These properties cast between the stored int and the enum; a value the enum does not
        /// define still casts and comes back as a bare number.
        /// </summary>
        public kvDeviceType dev_type { get { return (kvDeviceType)dev_type_.Get(); } set { dev_type_.Set((int)value); } }
        public DeviceLocation dev_location { get { return (DeviceLocation)dev_location_.Get(); } set { dev_location_.Set((int)value); } }
        public DeviceStatus dev_status { get { return (DeviceStatus)dev_status_.Get(); } set { dev_status_.Set((int)value); } }
        public DeviceDirection dev_dir { get { return (DeviceDirection)dev_dir_.Get(); } set { dev_dir_.Set((int)value); } }

        /// <summary>
        /// Read-only; the id reaches dev_id only through the container, for example when a row is
        /// read.
        /// </summary>
        public int? dev_ID { get { return dev_id.Get(); } }
        public string dev_Name { get { return dev_name.Get(); } set { dev_name.Set(value); } }
        public string dev_Alias { get { return dev_alias.Get(); } set { dev_alias.Set(value); } }
        public string dev_Guid { get { return dev_guid.Get(); } set { dev_guid.Set(value); } }
        public string dev_Parent { get { return dev_parent.Get(); } set { dev_parent.Set(value); } }
    }

    /// <summary>A physician whose reports a device prints (xrptodocloc, xdl_type Doctor).</summary>
    public class xPhysician : LabRecord
    {
        /// <summary>
        /// xdl_dlid names the linked physician or location, and xdl_rpid the report printer, as
        /// SaveLinks writes them. Fax links reuse this class with xdl_rpid left unset.
        /// </summary>
        public NullableInt32Container xdl_dlid = new NullableInt32Container();
        public NullableInt32Container xdl_rpid = new NullableInt32Container();
        [Column("xdl_type")] public Int32Container xdl_type_ = new Int32Container();
        public DocLocType xdl_type { get { return (DocLocType)xdl_type_.Get(); } set { xdl_type_.Set((int)value); } }
    }

    /// <summary>A location whose reports a device prints (xrptodocloc, xdl_type Location).</summary>
    public class xLocation : LabRecord
    {
        /// <summary>
        /// Same shape as xPhysician; the xdl_type of each link row decides which of the two classes
        /// a row is read into.
        /// </summary>
        public NullableInt32Container xdl_dlid = new NullableInt32Container();
        public NullableInt32Container xdl_rpid = new NullableInt32Container();
        [Column("xdl_type")] public Int32Container xdl_type_ = new Int32Container();
        public DocLocType xdl_type { get { return (DocLocType)xdl_type_.Get(); } set { xdl_type_.Set((int)value); } }
    }

    /// <summary>A location a label printer serves (xltodocloc).</summary>
    public class xLabelPrinterLocations
    {
        /// <summary>
        /// Plain properties rather than containers, so LabelPrinters fills them by hand and
        /// writeLabelPrinter reads Status directly.
        /// </summary>
        public int? xlp_dlid { get; set; }
        public int? xlp_lpid { get; set; }
        public DocLocType xlp_type { get; set; }
        public eStatus Status { get; set; }
    }

    /// <summary>A report printer (reportprinters) with its device and the physicians and locations it prints for.</summary>
    public class xReportPrinter : LabRecord
    {
        public NullableInt32Container rpd_id = new NullableInt32Container();
        /// <summary>
        /// Set from writeDevice's result each time the printer is written.
        /// </summary>
        public NullableInt32Container rpd_devid = new NullableInt32Container();
        public Int32Container rpd_flags = new Int32Container();
        public BooleanContainer rpd_auto = new BooleanContainer();
        public DateTimeContainer rpd_dt = new DateTimeContainer();
        public StringContainer rpd_regname = new StringContainer();
        public StringContainer rpd_regvalue = new StringContainer();

        public xDevice device = new xDevice();
        /// <summary>
        /// Link lists whose records carry their own status, so a removed link stays in the list,
        /// marked Deleted or Trash, until the printer is saved.
        /// </summary>
        public List<xPhysician> docList = new List<xPhysician>();
        public List<xLocation> loclist = new List<xLocation>();

        /// <summary>
        /// Returns the device's own container, so setting a value through it changes
        /// device.dev_name.
        /// </summary>
        public StringContainer dev_name { get { return device.dev_name; } }
    }

    /// <summary>
    /// A file output device: a reportprinters row of a FileIo device whose rpd_regvalue holds
    /// the folder and the account ("filepath|domain|username|password").
    /// </summary>
    public class xFileIO : xReportPrinter
    {
        /// <summary>
        /// These four are not columns. toFileIo fills them by splitting rpd_regvalue on '|', and
        /// writeFileIo joins them back in this order.
        /// </summary>
        public StringContainer filepath = new StringContainer();
        public StringContainer domain = new StringContainer();
        public StringContainer username = new StringContainer();
        public StringContainer password = new StringContainer();
    }

    /// <summary>A label printer (labels) with its device and the locations it serves.</summary>
    public class xLabelPrinter : LabRecord
    {
        public NullableInt32Container lpd_id = new NullableInt32Container();
        public NullableInt32Container lpd_devid = new NullableInt32Container();
        public StringContainer lpd_model = new StringContainer();

        public xDevice device = new xDevice();
        /// <summary>
        /// Holds xLabelPrinterLocations rows rather than LabRecords, so their writes are done in
        /// writeLabelPrinter and not in SaveLinks.
        /// </summary>
        public List<xLabelPrinterLocations> locationList = new List<xLabelPrinterLocations>();
    }

    /// <summary>A fax device (faxes) with the physicians and locations it faxes for (xfptodocloc).</summary>
    public class xFaxPrinter : LabRecord
    {
        public NullableInt32Container fax_id = new NullableInt32Container();
        public NullableInt32Container fax_devid = new NullableInt32Container();
        public Int32Container fax_flags = new Int32Container();
        public BooleanContainer fax_auto = new BooleanContainer();
        public DateTimeContainer fax_dt = new DateTimeContainer();

        public xDevice device = new xDevice();
        public List<xPhysician> docList = new List<xPhysician>();
        /// <summary>
        /// Fax links come from xfptodocloc but are read into the same physician and location
        /// classes as report printer links.
        /// </summary>
        public List<xLocation> locList = new List<xLocation>();
    }

    /// <summary>The e-mail output device settings (email).</summary>
    public class eMail : LabRecord
    {
        public NullableInt32Container email_id = new NullableInt32Container();
        public NullableInt32Container email_devid = new NullableInt32Container();
        public Int32Container email_attributes = new Int32Container();
        public BooleanContainer email_auto = new BooleanContainer();
        public DateTimeContainer email_dt = new DateTimeContainer();
    }

    /// <summary>The mail server the client sends with (emailserver).</summary>
    public class eMailServer : LabRecord
    {
        public NullableInt32Container idx = new NullableInt32Container();
        public NullableInt32Container device_id = new NullableInt32Container();
        public StringContainer name = new StringContainer();
        public StringContainer server = new StringContainer();
        public NullableInt32Container port = new NullableInt32Container();
        public BooleanContainer ssl = new BooleanContainer();
        public StringContainer username = new StringContainer();
        public StringContainer password = new StringContainer();
        public StringContainer emailaddress = new StringContainer();
    }

    /// <summary>Reads and writes the e-mail settings.</summary>
    public class eMailHelper
    {
        public eMailServer readEmailServer()
        {
            using (var dbSQL = new MySqlClientProxy())
            {
                DataTable dt = dbSQL.DtQuery("Select * From emailserver Order By idx Limit 1");
                // Takes the row with the lowest idx; an empty table gives a fresh eMailServer
                // instead of null.
                return dt.Rows.Count == 0 ? new eMailServer() : DbRecord.Read<eMailServer>(dt.Rows[0]);
            }
        }

        /// <summary>
        /// A new server first gets its output device (type email, with its own GUID, in the facility
        /// the client works in), which device_id names; a read server is updated.
        /// </summary>
        public bool saveEmailServer(eMailServer server_)
        {
            // Only a server marked New gets a device; a server that was read keeps the device_id
            // it already has.
            if (server_.status == eStatus.New)
            {
                xDevice device = new xDevice { dev_type = kvDeviceType.email, dev_status = DeviceStatus.Active, dev_location = DeviceLocation.Local, dev_dir = DeviceDirection.Send };
                device.dev_name.Set(server_.name.Get());
                device.dev_guid.Set(Guid.NewGuid());
                device.dev_facility.Set(GlobalData.Instance.Facility);
                // The server row stores whatever id writeDevice returns for the new device.
                server_.device_id.Set(new xDeviceHelper().writeDevice(device));
            }
            // idx is the key column Records.Save uses for the emailserver table.
            return Records.Save("emailserver", server_, "idx");
        }

        public eMail readEmail()
        {
            using (var dbSQL = new MySqlClientProxy())
            {
                DataTable dt = dbSQL.DtQuery("Select * From email Order By email_id Limit 1");
                // As with the server, the lowest email_id wins, and an empty table gives a fresh
                // eMail.
                return dt.Rows.Count == 0 ? new eMail() : DbRecord.Read<eMail>(dt.Rows[0]);
            }
        }

        public bool saveEmail(eMail email_)
        {
            return Records.Save("email", email_, "email_id");
        }
    }

    /// <summary>Reads and writes devices and the printers, faxes and file outputs built on them.</summary>
    public class xDeviceHelper
    {
        /// <summary>Which report printers a list is for.</summary>
        public enum ePrinterLocation
        {
            /// <summary>
            /// ALL, All and Both are the same value 0; readReportPrinterAll accepts this enum but
            /// returns every printer for any of its values.
            /// </summary>
            ALL = 0, All = ALL, Both = ALL,
            _in_field = 1, PATIENT = 2
        }

        /// <summary>Bits of a file output's flags; the same bits as eFileIo.</summary>
        public enum ftFlags
        {
            /// <summary>
            /// Each member takes its eFileIo value, so casting between the two enums keeps the same
            /// bits.
            /// </summary>
            All = eFileIo.AllTests, Interim = eFileIo.Interim, Final = eFileIo.Final, Sample = eFileIo.Sample,
            Cumulative = eFileIo.Cumalative, LocationFolder = eFileIo.LocationFolder, PhysicianFolders = eFileIo.PhysicianFolder,
            PatientName = eFileIo.IncludePatName, Accession = eFileIo.IncludeAccn, Auto = eFileIo.Auto
        }

        #region devices
        public List<xDevice> readAllDevices()
        {
            // No filter, so the @P parameter that Devices always adds is not used by this query.
            return Devices("Select * From devices Order By dev_name", null);
        }

        public List<xDevice> readDevicesByType(kvDeviceType type_)
        {
            return Devices("Select * From devices Where dev_type = @P Order By dev_name", (int)type_);
        }

        public List<xDevice> ReadDevices(List<kvDeviceType> types_)
        {
            // One query per type, with the results concatenated in list order and each group
            // sorted by name. An empty list gives an empty result, and a type listed twice gives
            // its devices twice.
            return types_.SelectMany(t => readDevicesByType(t)).ToList();
        }

        public xDevice readDeviceByGuid(string guid_)
        {
            // Null when no device has that GUID.
            return Devices("Select * From devices Where dev_guid = @P", guid_).FirstOrDefault();
        }

        /// <summary>Whether a device answers the condition (a WHERE clause on devices).</summary>
        public bool deviceExists(string where_)
        {
            using (var dbSQL = new MySqlClientProxy())
                return dbSQL.GetScalarInt("Select Count(*) From devices Where " + where_) > 0;
        }

        /// <summary>Inserts a new device (dev_id not set) or updates it; the device's id, -1 on failure.</summary>
        public int writeDevice(xDevice device_)
        {
            using (var dbSQL = new MySqlClientProxy())
            {
                // A device with no id is inserted, and the id Insert returns is the result.
                if (!device_.dev_id.Get().HasValue)
                    return DbRecord.Insert(dbSQL, "devices", device_, "dev_id");
                // An existing device keeps its id when the update succeeds and gives -1 when it
                // does not.
                return DbRecord.Update(dbSQL, "devices", device_, "dev_id") ? device_.dev_id.Get().Value : -1;
            }
        }
        #endregion

        #region report printers and file outputs
        /// <summary>The report printers (devices of type ReportPrinter) with their links; every location kind gives all of them.</summary>
        public List<xReportPrinter> readReportPrinterAll(ePrinterLocation location_)
        {
            // completeReportPrinter runs one more query for each printer to load its links.
            return ReportPrinters(kvDeviceType.ReportPrinter, null).Select(r => completeReportPrinter(r)).ToList();
        }

        /// <summary>The report printer by its id, or by its device id when byDevice_.</summary>
        public xReportPrinter readReportPrinter(int id_, bool byDevice_ = false)
        {
            using (var dbSQL = new MySqlClientProxy())
            {
                dbSQL.AddWithValue("@P", id_);
                // Only the column name varies, and it is chosen from two fixed names; the id
                // itself goes in as the parameter.
                DataTable dt = dbSQL.DtQuery("Select * From reportprinters Join devices On dev_id = rpd_devid Where " + (byDevice_ ? "rpd_devid" : "rpd_id") + " = @P");
                return dt.Rows.Count == 0 ? null : completeReportPrinter(ReadWithDevice<xReportPrinter>(dt.Rows[0], p => p.device));
            }
        }

        /// <summary>Writes the printer row (and device) and its physician and location links.</summary>
        public bool writeReportPrinter(xReportPrinter printer_)
        {
            using (var dbSQL = new MySqlClientProxy())
            {
                // The device is written first so that rpd_devid holds its id before the printer
                // row is saved.
                printer_.rpd_devid.Set(writeDevice(printer_.device));
                // If the printer row fails to save, the links are left untouched and false is
                // returned.
                if (!SaveById(dbSQL, "reportprinters", printer_, printer_.rpd_id, "rpd_id")) return false;
                // Casting docList to LabRecord lets physicians and locations go through one
                // SaveLinks pass.
                SaveLinks(dbSQL, printer_.rpd_id.Get(), printer_.docList.Cast<LabRecord>().Concat(printer_.loclist));
                return true;
            }
        }

        /// <summary>Deletes the printer, its links, its device and the reports it was sent (the Report Log's soutlist and ooutlist rows).</summary>
        public bool deleteReportPrinter(xReportPrinter printer_)
        {
            using (var dbSQL = new MySqlClientProxy())
            {
                dbSQL.AddWithValue("@Id", printer_.rpd_id.Get());
                dbSQL.AddWithValue("@Dev", printer_.rpd_devid.Get());
                // The && chain runs the deletes in order (links, printer row, sent-report rows,
                // device) and stops at the first Delete that returns false, leaving the later rows
                // in place.
                return dbSQL.Delete("Delete From xrptodocloc Where xdl_rpid = @Id") && dbSQL.Delete("Delete From reportprinters Where rpd_id = @Id")
                    && dbSQL.Delete("Delete From soutlist Where so_devid = @Dev") && dbSQL.Delete("Delete From ooutlist Where oo_devid = @Dev")
                    && dbSQL.Delete("Delete From devices Where dev_id = @Dev");
            }
        }

        public List<xFileIO> readFileIoAll()
        {
            // File outputs are report printer rows whose device has type FileIo; toFileIo loads
            // the links and unpacks the settings.
            return ReportPrinters(kvDeviceType.FileIo, null).Select(r => toFileIo(r)).ToList();
        }

        public xFileIO readFileIo(int id_)
        {
            // id_ is an rpd_id; null is returned when there is no FileIo printer with that id.
            xReportPrinter r = ReportPrinters(kvDeviceType.FileIo, id_).FirstOrDefault();
            return r == null ? null : toFileIo(r);
        }

        /// <summary>Writes the file output as a report printer; its rpd_id, -1 on failure.</summary>
        public int writeFileIo(xFileIO fileIo_)
        {
            // Builds a plain report printer so the shared save path can be used. device and the
            // link lists are the same objects, so the status resets that SaveLinks makes show up
            // on fileIo_ as well.
            xReportPrinter r = new xReportPrinter { device = fileIo_.device, docList = fileIo_.docList, loclist = fileIo_.loclist, status = fileIo_.status };
            r.rpd_id.Set(fileIo_.rpd_id.Get());
            r.rpd_flags.Set(fileIo_.rpd_flags.Get());
            r.rpd_auto.Set(fileIo_.rpd_auto.Get());
            r.rpd_dt.Set(fileIo_.rpd_dt.Get());
            // string.Join writes a null value as an empty string; for example, "a", null, "b", "c"
            // become "a||b|c".
            r.rpd_regvalue.Set(string.Join("|", fileIo_.filepath.Get(), fileIo_.domain.Get(), fileIo_.username.Get(), fileIo_.password.Get()));
            bool ok = writeReportPrinter(r);
            // Copies the ids and status back so the caller's object matches what was saved.
            fileIo_.rpd_id.Set(r.rpd_id.Get());
            fileIo_.rpd_devid.Set(r.rpd_devid.Get());
            fileIo_.status = r.status;
            // -1 when the save failed or rpd_id is still unset after it.
            return ok ? r.rpd_id.Get() ?? -1 : -1;
        }
        #endregion

        #region label printers
        public List<xLabelPrinter> readLabelPrinterAll()
        {
            // Null selects every label printer.
            return LabelPrinters(null);
        }

        public xLabelPrinter readLabelPrinter(int id_)
        {
            return LabelPrinters(id_).FirstOrDefault();
        }

        /// <summary>Writes the printer row (and device) and its location links.</summary>
        public bool writeLabelPrinter(xLabelPrinter printer_)
        {
            using (var dbSQL = new MySqlClientProxy())
            {
                // As with report printers, the device is written first and its id stored before
                // the label row is saved.
                printer_.lpd_devid.Set(writeDevice(printer_.device));
                if (!SaveById(dbSQL, "labels", printer_, printer_.lpd_id, "lpd_id")) return false;
                foreach (xLabelPrinterLocations l in printer_.locationList)
                {
                    // Clears the previous link's parameters so the same names can be added again.
                    dbSQL.ClearParameters();
                    dbSQL.AddWithValue("@Lp", printer_.lpd_id.Get());
                    dbSQL.AddWithValue("@Dl", l.xlp_dlid);
                    dbSQL.AddWithValue("@Type", (int)l.xlp_type);
                    // New inserts the link, Deleted or Trash deletes it, and any other status
                    // writes nothing.
                    if (l.Status == eStatus.New)
                        dbSQL.Insert("Insert Into xltodocloc (xlp_lpid, xlp_dlid, xlp_type) Values (@Lp, @Dl, @Type)");
                    else if (l.Status == eStatus.Deleted || l.Status == eStatus.Trash)
                        dbSQL.Delete("Delete From xltodocloc Where xlp_lpid = @Lp And xlp_dlid = @Dl And xlp_type = @Type");
                    // Marked Unchanged, so saving again does not repeat the insert or delete.
                    l.Status = eStatus.Unchanged;
                }
                printer_.locationList.RemoveAll(l => l.Status == eStatus.Deleted || l.Status == eStatus.Trash);
                return true;
            }
        }

        public bool deleteLabelPrinter(xLabelPrinter printer_)
        {
            using (var dbSQL = new MySqlClientProxy())
            {
                dbSQL.AddWithValue("@Id", printer_.lpd_id.Get());
                dbSQL.AddWithValue("@Dev", printer_.lpd_devid.Get());
                // Deletes the location links first, then the label row, then the device, stopping
                // at the first Delete that returns false.
                return dbSQL.Delete("Delete From xltodocloc Where xlp_lpid = @Id") && dbSQL.Delete("Delete From labels Where lpd_id = @Id")
                    && dbSQL.Delete("Delete From devices Where dev_id = @Dev");
            }
        }
        #endregion

        #region faxes
        public List<xFaxPrinter> readFaxPrinterAll()
        {
            // Null selects every fax device.
            return FaxPrinters(null);
        }

        public xFaxPrinter readFaxPrinter(int id_)
        {
            return FaxPrinters(id_).FirstOrDefault();
        }

        /// <summary>Writes the fax row (and device) and its physician and location links.</summary>
        public bool writeFaxPrinter(xFaxPrinter fax_)
        {
            using (var dbSQL = new MySqlClientProxy())
            {
                fax_.fax_devid.Set(writeDevice(fax_.device));
                if (!SaveById(dbSQL, "faxes", fax_, fax_.fax_id, "fax_id")) return false;
                // Projects physicians and locations into one sequence of id, type and record, so a
                // single loop writes both. rec keeps the record so its status can be reset.
                foreach (var link in fax_.docList.Select(d => new { d.xdl_dlid, d.xdl_type, rec = (LabRecord)d }).Concat(fax_.locList.Select(l => new { l.xdl_dlid, l.xdl_type, rec = (LabRecord)l })))
                {
                    dbSQL.ClearParameters();
                    // The fax's links go to xfptodocloc, whose columns carry the xdlf_ prefix.
                    dbSQL.AddWithValue("@Fp", fax_.fax_id.Get());
                    dbSQL.AddWithValue("@Dl", link.xdl_dlid.Get());
                    dbSQL.AddWithValue("@Type", (int)link.xdl_type);
                    if (link.rec.status == eStatus.New)
                        dbSQL.Insert("Insert Into xfptodocloc (xdlf_fpid, xdlf_dlid, xdlf_type) Values (@Fp, @Dl, @Type)");
                    else if (link.rec.status == eStatus.Deleted || link.rec.status == eStatus.Trash)
                        dbSQL.Delete("Delete From xfptodocloc Where xdlf_fpid = @Fp And xdlf_dlid = @Dl And xdlf_type = @Type");
                    // As with the other link writes, every link ends up Unchanged, whether or not
                    // anything was written for it.
                    link.rec.status = eStatus.Unchanged;
                }
                return true;
            }
        }
        #endregion

        #region helpers
        private static List<xDevice> Devices(string query_, object value_)
        {
            using (var dbSQL = new MySqlClientProxy())
            {
                // Always adds @P, null included, so one helper serves queries with or without the
                // parameter.
                dbSQL.AddWithValue("@P", value_);
                return DbRecord.ReadAll<xDevice>(dbSQL.DtQuery(query_));
            }
        }

        /// <summary>A record read with its device from a row of a join with devices.</summary>
        private static T ReadWithDevice<T>(DataRow row_, Func<T, xDevice> device_) where T : new()
        {
            // Works because the join's Select * puts both tables' columns in one row: Read builds
            // the record, and Fill copies the device columns into its device.
            T record = DbRecord.Read<T>(row_);
            DbRecord.Fill(device_(record), row_);
            return record;
        }

        private static List<xReportPrinter> ReportPrinters(kvDeviceType type_, int? id_)
        {
            using (var dbSQL = new MySqlClientProxy())
            {
                dbSQL.AddWithValue("@Type", (int)type_);
                dbSQL.AddWithValue("@Id", id_);
                // (@Id Is Null Or rpd_id = @Id) lets one query return every printer of the type
                // when id_ is null, or just one otherwise.
                return dbSQL.DtQuery("Select * From reportprinters Join devices On dev_id = rpd_devid Where dev_type = @Type And (@Id Is Null Or rpd_id = @Id) Order By dev_name")
                    .Rows.Cast<DataRow>().Select(r => ReadWithDevice<xReportPrinter>(r, p => p.device)).ToList();
            }
        }

        /// <summary>
        /// Appends to the printer's lists, so it relies on lists that are still empty, as a fresh
        /// read leaves them.
        /// </summary>
        private static xReportPrinter completeReportPrinter(xReportPrinter printer_)
        {
            using (var dbSQL = new MySqlClientProxy())
            {
                dbSQL.AddWithValue("@Id", printer_.rpd_id.Get());
                foreach (DataRow dr in dbSQL.DtQuery("Select * From xrptodocloc Where xdl_rpid = @Id").Rows)
                {
                    // Rows of type Location go to loclist; any other type value is treated as a
                    // physician.
                    if (Convert.ToInt32(dr["xdl_type"]) == (int)DocLocType.Location)
                        printer_.loclist.Add(DbRecord.Read<xLocation>(dr));
                    else
                        printer_.docList.Add(DbRecord.Read<xPhysician>(dr));
                }
            }
            return printer_;
        }

        private static xFileIO toFileIo(xReportPrinter r_)
        {
            // Links are loaded before copying so the file output shares the filled lists.
            completeReportPrinter(r_);
            xFileIO f = new xFileIO { device = r_.device, docList = r_.docList, loclist = r_.loclist, status = r_.status };
            f.rpd_id.Set(r_.rpd_id.Get());
            f.rpd_devid.Set(r_.rpd_devid.Get());
            f.rpd_flags.Set(r_.rpd_flags.Get());
            f.rpd_auto.Set(r_.rpd_auto.Get());
            f.rpd_dt.Set(r_.rpd_dt.Get());
            // A null value becomes the empty string, so filepath becomes empty. Fewer than four
            // parts leave the later fields unset, and extra parts are ignored; for example, "a|b"
            // sets filepath to a and domain to b.
            string[] parts = (r_.rpd_regvalue.Get() ?? string.Empty).Split('|');
            // The common container interface lets one loop set all four fields in order.
            IValueContainer[] into = { f.filepath, f.domain, f.username, f.password };
            for (int i = 0; i < into.Length && i < parts.Length; i++)
                into[i].Set(parts[i]);
            return f;
        }

        private static List<xLabelPrinter> LabelPrinters(int? id_)
        {
            using (var dbSQL = new MySqlClientProxy())
            {
                dbSQL.AddWithValue("@Id", id_);
                // Null selects every label printer, and an id selects one, with the device read
                // from the same joined row.
                List<xLabelPrinter> list = dbSQL.DtQuery("Select * From labels Join devices On dev_id = lpd_devid Where (@Id Is Null Or lpd_id = @Id) Order By dev_name")
                    .Rows.Cast<DataRow>().Select(r => ReadWithDevice<xLabelPrinter>(r, p => p.device)).ToList();
                foreach (xLabelPrinter p in list)
                {
                    // Clears the parameters before @Id is added again for each printer's own link
                    // query.
                    dbSQL.ClearParameters();
                    dbSQL.AddWithValue("@Id", p.lpd_id.Get());
                    // The as int? cast gives null for a DBNull id. Every link starts out
                    // Unchanged, so only later changes are written.
                    p.locationList = dbSQL.DtQuery("Select * From xltodocloc Where xlp_lpid = @Id").Rows.Cast<DataRow>()
                        .Select(r => new xLabelPrinterLocations { xlp_dlid = r["xlp_dlid"] as int?, xlp_lpid = r["xlp_lpid"] as int?, xlp_type = (DocLocType)Convert.ToInt32(r["xlp_type"]), Status = eStatus.Unchanged })
                        .ToList();
                }
                return list;
            }
        }

        private static List<xFaxPrinter> FaxPrinters(int? id_)
        {
            using (var dbSQL = new MySqlClientProxy())
            {
                dbSQL.AddWithValue("@Id", id_);
                List<xFaxPrinter> list = dbSQL.DtQuery("Select * From faxes Join devices On dev_id = fax_devid Where (@Id Is Null Or fax_id = @Id) Order By dev_name")
                    .Rows.Cast<DataRow>().Select(r => ReadWithDevice<xFaxPrinter>(r, p => p.device)).ToList();
                foreach (xFaxPrinter f in list)
                {
                    dbSQL.ClearParameters();
                    dbSQL.AddWithValue("@Id", f.fax_id.Get());
                    // The aliases rename the xdlf_ columns to the xdl_ names, so DbRecord.Read can
                    // fill xPhysician and xLocation.
                    foreach (DataRow dr in dbSQL.DtQuery("Select xdlf_dlid As xdl_dlid, xdlf_type As xdl_type From xfptodocloc Where xdlf_fpid = @Id").Rows)
                    {
                        if (Convert.ToInt32(dr["xdl_type"]) == (int)DocLocType.Location)
                            f.locList.Add(DbRecord.Read<xLocation>(dr));
                        else
                            f.docList.Add(DbRecord.Read<xPhysician>(dr));
                    }
                }
                return list;
            }
        }

        /// <summary>Inserts the record when its id is not set, else updates it.</summary>
        private static bool SaveById(MySqlClientProxy dbSQL, string table_, LabRecord record_, NullableInt32Container id_, string key_)
        {
            // No id, or the -1 a screen gives a record it creates, inserts.
            if (!id_.Get().HasValue || id_.Get() < 1)
                return DbRecord.Insert(dbSQL, table_, record_, key_) > 0;
            // An id of 1 or more updates the existing row and returns whether the update
            // succeeded.
            return DbRecord.Update(dbSQL, table_, record_, key_);
        }

        /// <summary>Inserts new physician/location links of a report printer and deletes removed ones.</summary>
        private static void SaveLinks(MySqlClientProxy dbSQL, int? rpid_, IEnumerable<LabRecord> links_)
        {
            foreach (LabRecord link in links_)
            {
                // The values are read by field name, which works because xPhysician and xLocation
                // both declare xdl_dlid and xdl_type.
                object dlid = DbRecord.Value(link, "xdl_dlid"), type = DbRecord.Value(link, "xdl_type");
                dbSQL.ClearParameters();
                dbSQL.AddWithValue("@Rp", rpid_);
                dbSQL.AddWithValue("@Dl", dlid);
                dbSQL.AddWithValue("@Type", type);
                // New inserts the link, and Deleted or Trash removes the matching row, keyed on
                // printer, linked id and type.
                if (link.status == eStatus.New)
                    dbSQL.Insert("Insert Into xrptodocloc (xdl_rpid, xdl_dlid, xdl_type) Values (@Rp, @Dl, @Type)");
                else if (link.status == eStatus.Deleted || link.status == eStatus.Trash)
                    dbSQL.Delete("Delete From xrptodocloc Where xdl_rpid = @Rp And xdl_dlid = @Dl And xdl_type = @Type");
                // Every link is marked Unchanged, so a repeated save writes nothing for it.
                link.status = eStatus.Unchanged;
            }
        }
        #endregion
    }
}
