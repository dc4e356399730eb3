/*
 * Holds the record types of a host interface and HostHelper, which loads and saves a host as one
 * unit. The records cover the host's message settings and its own codes for physicians, locations,
 * races, tests, results, panels, users and relationships. A read selects the hosts row joined to
 * its device row, then complete fills the settings, the hostparam defaults, every code map listed
 * in s_Maps and the physician and location links over one connection with @Host bound once.
 * writeHost goes the other way: the device first when needed, then the hosts row, then every child
 * row keyed by the host id. deleteHost removes the children first, then the host and finally its
 * device.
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
    /// <summary>The message settings of a host interface (hostparameters).</summary>
    public class HostParameters : LabRecord
    {
        /// <summary>
        /// Primary key of the hostparameters row; writeHost inserts the row while this is null and
        /// updates it otherwise.
        /// </summary>
        public NullableInt32Container hostparameters_id = new NullableInt32Container();
        /// <summary>
        /// Id of the owning host. writeHost overwrites it with host_id before every save, and
        /// complete finds the row by it.
        /// </summary>
        public NullableInt32Container hostparmhostid = new NullableInt32Container();
        public StringContainer hostparmencoding = new StringContainer();
        public StringContainer hostparmsendapp = new StringContainer();
        public StringContainer hostparmsendfacility = new StringContainer();
        public StringContainer hostparmrecapp = new StringContainer();
        public StringContainer hostparmrecfacility = new StringContainer();
        public StringContainer hostparmtest = new StringContainer();
        public BooleanContainer hostparmack = new BooleanContainer();
        public StringContainer hostparmpath = new StringContainer();
        public StringContainer hostparmfilename = new StringContainer();
        public StringContainer hostparmextname = new StringContainer();
        public StringContainer hostparmip = new StringContainer();
        public StringContainer hostparmport = new StringContainer();
        public Int32Container hostparmAttrib = new Int32Container();
        public NullableInt32Container hostparmLastName = new NullableInt32Container();
        public NullableInt32Container hostparmFirstName = new NullableInt32Container();
        public NullableInt32Container hostparmlabel = new NullableInt32Container();
        /// <summary>
        /// The Column attribute names the table column this integer container stands for, so the
        /// enum-typed property of that name below can cast to and from the stored number.
        /// </summary>
        [Column("hostparmconnection")] public Int32Container hostparmconnection_ = new Int32Container();
        [Column("hostparmnametype")] public Int32Container hostparmnametype_ = new Int32Container();
        [Column("hostparmexttype")] public Int32Container hostparmexttype_ = new Int32Container();

        /// <summary>
        /// Each enum property reads and writes through its integer container, so a value set here
        /// is what gets stored; a stored integer with no matching member still casts, as an unnamed
        /// enum value.
        /// </summary>
        public HostConnection hostparmconnection { get { return (HostConnection)hostparmconnection_.Get(); } set { hostparmconnection_.Set((int)value); } }
        public HostFileType hostparmnametype { get { return (HostFileType)hostparmnametype_.Get(); } set { hostparmnametype_.Set((int)value); } }
        public HostFileType hostparmexttype { get { return (HostFileType)hostparmexttype_.Get(); } set { hostparmexttype_.Set((int)value); } }

        /// <summary>
        /// Set-only shortcuts that put a plain value into the matching container; read the
        /// containers themselves to get values back.
        /// </summary>
        public int HostparmAttrib { set { hostparmAttrib.Set(value); } }
        public bool Hostparmack { set { hostparmack.Set(value); } }
        public string Hostparmencoding { set { hostparmencoding.Set(value); } }
        public string Hostparmrecapp { set { hostparmrecapp.Set(value); } }
        public string Hostparmsendapp { set { hostparmsendapp.Set(value); } }
        public string Hostparmtest { set { hostparmtest.Set(value); } }
    }

    /// <summary>The host's code of a physician (hxdoctors).</summary>
    public class hxDoctor : LabRecord
    {
        public NullableInt32Container hxdoctors_id = new NullableInt32Container();
        public NullableInt32Container hxd_host = new NullableInt32Container();
        public StringContainer hxd_code = new StringContainer();
        public NullableInt32Container hxd_docid = new NullableInt32Container();
    }

    /// <summary>The host's code of a location (hxlocations).</summary>
    public class hxLocation : LabRecord
    {
        public NullableInt32Container hxlocations_id = new NullableInt32Container();
        /// <summary>
        /// host is the column writeHost sets to the owning host id and deleteHost and complete
        /// filter by, as its s_Maps entry lists.
        /// </summary>
        public NullableInt32Container host = new NullableInt32Container();
        public StringContainer code = new StringContainer();
        public NullableInt32Container locid = new NullableInt32Container();
    }

    /// <summary>The host's code of a race (hxraces).</summary>
    public class hxRace : LabRecord
    {
        public NullableInt32Container hxraces_id = new NullableInt32Container();
        public NullableInt32Container host = new NullableInt32Container();
        public StringContainer code = new StringContainer();
        public NullableInt32Container raceid = new NullableInt32Container();
    }

    /// <summary>The host's code of a test (hxorder).</summary>
    public class HxOrder : LabRecord
    {
        public NullableInt32Container hxorder_id = new NullableInt32Container();
        public NullableInt32Container hxo_host = new NullableInt32Container();
        public StringContainer hxo_code = new StringContainer();
        public NullableInt32Container hxo_order = new NullableInt32Container();
        public NullableInt32Container hxo_tsid = new NullableInt32Container();

        public string hxo_Code { set { hxo_code.Set(value); } }
        public int? hxo_Order { set { hxo_order.Set(value); } }
        public int? hxo_Tsid { set { hxo_tsid.Set(value); } }
    }

    /// <summary>The host's code of a result (hxresults).</summary>
    public class HxResult : LabRecord
    {
        public NullableInt32Container hxresults_id = new NullableInt32Container();
        public NullableInt32Container hxr_host = new NullableInt32Container();
        public StringContainer hxr_code = new StringContainer();
        public NullableInt32Container hxr_order = new NullableInt32Container();
        public NullableInt32Container hxr_rsid = new NullableInt32Container();

        public string hxr_Code { set { hxr_code.Set(value); } }
        public int? hxr_Order { set { hxr_order.Set(value); } }
        public int? hxr_Rsid { set { hxr_rsid.Set(value); } }
    }

    /// <summary>The host's code of a panel (hxpanel).</summary>
    public class HxPanel : LabRecord
    {
        public NullableInt32Container hxpanel_id = new NullableInt32Container();
        public NullableInt32Container hxp_host = new NullableInt32Container();
        public StringContainer hxp_code = new StringContainer();
        public NullableInt32Container hxp_order = new NullableInt32Container();
        public NullableInt32Container hxp_pid = new NullableInt32Container();
    }

    /// <summary>The host's code of a user (hxtech).</summary>
    public class HxTechCode : LabRecord
    {
        public NullableInt32Container hxt_idx = new NullableInt32Container();
        public NullableInt32Container hxt_host = new NullableInt32Container();
        public StringContainer hxt_code = new StringContainer();
        public NullableInt32Container hxt_UID = new NullableInt32Container();
    }

    /// <summary>The host's code of a relationship (hxrelationship).</summary>
    public class HxRelationship : LabRecord
    {
        public NullableInt32Container hxrelationship_id = new NullableInt32Container();
        public NullableInt32Container hxrel_host = new NullableInt32Container();
        public StringContainer hxrel_code = new StringContainer();
        public NullableInt32Container hxrel_relid = new NullableInt32Container();
    }

    /// <summary>
    /// A host interface (hosts) with its device, message settings, default values (hostparam),
    /// code maps (hx* tables) and the physicians and locations whose results it gets.
    /// </summary>
    public class Host : LabRecord
    {
        /// <summary>
        /// Null until the hosts row has been inserted; writeHost chooses insert or update by it,
        /// and its value is the id every child row is written under.
        /// </summary>
        public NullableInt32Container host_id = new NullableInt32Container();
        /// <summary>
        /// Id of the devices row; writeHost writes the device first when this is null, so the hosts
        /// row always gets a device id.
        /// </summary>
        public NullableInt32Container host_devid = new NullableInt32Container();
        public Int32Container host_attributes = new Int32Container();
        public BooleanContainer host_auto = new BooleanContainer();
        public DateTimeContainer host_dt = new DateTimeContainer();
        public StringContainer host_group = new StringContainer();
        [Column("host_type")] public Int32Container host_type_ = new Int32Container();
        [Column("host_dir")] public Int32Container host_dir_ = new Int32Container();

        public HostType host_type { get { return (HostType)host_type_.Get(); } set { host_type_.Set((int)value); } }
        public DeviceDirection host_dir { get { return (DeviceDirection)host_dir_.Get(); } set { host_dir_.Set((int)value); } }
        public int? host_Devid { get { return host_devid.Get(); } set { host_devid.Set(value); } }
        public int host_Attributes { set { host_attributes.Set(value); } }
        public bool host_Auto { set { host_auto.Set(value); } }
        public DateTime host_Dt { set { host_dt.Set(value); } }

        /// <summary>
        /// Filled from the same joined row as the host by fromRow, and written through
        /// xDeviceHelper by writeHost when asked or when host_devid is null.
        /// </summary>
        public xDevice device = new xDevice();
        public HostParameters parms = new HostParameters();
        /// <summary>
        /// Key-value defaults kept in hostparam; writeHost deletes all of the host's rows and
        /// inserts one per entry, so a key removed here is gone from the table after the write.
        /// </summary>
        public xParamDictionary hostDefaults = new xParamDictionary();
        /// <summary>
        /// Links to xrptodocloc rows of type 11 (docList) and 12 (locList); each entry's status
        /// decides whether writeHost inserts or deletes its row.
        /// </summary>
        public List<xPhysician> docList = new List<xPhysician>();
        public List<xLocation> locList = new List<xLocation>();
        /// <summary>
        /// One list per s_Maps entry, in the same order; writeHost and complete pair them by index,
        /// so the order here and there must match.
        /// </summary>
        public List<hxDoctor> x_doctor = new List<hxDoctor>();
        public List<hxLocation> x_location = new List<hxLocation>();
        public List<hxRace> x_race = new List<hxRace>();
        public List<HxOrder> x_order = new List<HxOrder>();
        public List<HxResult> x_result = new List<HxResult>();
        public List<HxPanel> x_panel = new List<HxPanel>();
        public List<HxTechCode> x_techcode = new List<HxTechCode>();
        public List<HxRelationship> x_relationship = new List<HxRelationship>();

        /// <summary>
        /// Pass-throughs to the device, meaningful once fromRow has filled it.
        /// </summary>
        public StringContainer dev_name { get { return device.dev_name; } }
        public DeviceLocation dev_location { get { return device.dev_location; } }
    }

    /// <summary>
    /// Reads and writes hosts. The physicians and locations a host gets results for are rows of
    /// xrptodocloc with xdl_rpid the host's id and xdl_type HostDoctor or HostLocation.
    /// </summary>
    public class HostHelper
    {
        /// <summary>
        /// xdl_type values that mark a host's physician and location links; every query here
        /// filters on them, so xrptodocloc rows of other types with the same id are left alone.
        /// </summary>
        private const int HostDoctor = 11, HostLocation = 12;

        /// <summary>
        /// Table, primary key column and host column of each code map. The index order is fixed:
        /// complete reads indexes 0 to 7 into x_doctor through x_relationship and writeHost pairs
        /// this array with a list of those lists in the same order.
        /// </summary>
        private static readonly (string table, string key, string host)[] s_Maps =
        {
            ("hxdoctors", "hxdoctors_id", "hxd_host"), ("hxlocations", "hxlocations_id", "host"), ("hxraces", "hxraces_id", "host"),
            ("hxorder", "hxorder_id", "hxo_host"), ("hxresults", "hxresults_id", "hxr_host"), ("hxpanel", "hxpanel_id", "hxp_host"),
            ("hxtech", "hxt_idx", "hxt_host"), ("hxrelationship", "hxrelationship_id", "hxrel_host")
        };

        /// <summary>Every host; with withDetail_ also their settings, code maps and links.</summary>
        public List<Host> readAllHosts(bool withDetail_)
        {
            using (var dbSQL = new MySqlClientProxy())
            {
                // Left Join keeps hosts without a matching device row, whose device fields then
                // stay unset; hosts come sorted by device name.
                List<Host> hosts = dbSQL.DtQuery("Select * From hosts Left Join devices On dev_id = host_devid Order By dev_name").Rows.Cast<DataRow>().Select(r => fromRow(r)).ToList();
                // Detail is loaded host by host on the same open connection, each complete call
                // rebinding @Host.
                if (withDetail_)
                    hosts.ForEach(h => complete(dbSQL, h));
                return hosts;
            }
        }

        public Host readHostByGUID(string guid_)
        {
            using (var dbSQL = new MySqlClientProxy())
            {
                // Inner Join: a host is found only through its device's guid, so a host without a
                // device row cannot be read this way.
                DataTable dt = dbSQL.DtQuery("Select * From hosts Join devices On dev_id = host_devid Where dev_guid = " + dbSQL.SetAndAdd("@Guid", guid_));
                // No row yields null; otherwise the single joined row builds host and device and
                // complete adds the detail.
                return dt.Rows.Count == 0 ? null : complete(dbSQL, fromRow(dt.Rows[0]));
            }
        }

        public Host readHostByID(int id_)
        {
            using (var dbSQL = new MySqlClientProxy())
            {
                // Same as the guid read but keyed on host_id; a missing hosts or devices row gives
                // null.
                DataTable dt = dbSQL.DtQuery("Select * From hosts Join devices On dev_id = host_devid Where host_id = " + dbSQL.SetAndAdd("@Id", id_));
                return dt.Rows.Count == 0 ? null : complete(dbSQL, fromRow(dt.Rows[0]));
            }
        }

        /// <summary>Writes the host, its device when withDevice_, its settings, defaults, code maps and links.</summary>
        public bool writeHost(Host host_, bool withDevice_)
        {
            try
            {
                // The device is written first, when asked or when the host has none yet, so
                // host_devid holds an id before the hosts row is inserted or updated.
                if (withDevice_ || !host_.host_devid.Get().HasValue)
                    host_.host_devid.Set(new xDeviceHelper().writeDevice(host_.device));
                using (var dbSQL = new MySqlClientProxy())
                {
                    // Insert when host_id is null, update otherwise; every later step uses
                    // whatever host_id holds after this as the id of its child rows.
                    if (!host_.host_id.Get().HasValue) DbRecord.Insert(dbSQL, "hosts", host_, "host_id");
                    else DbRecord.Update(dbSQL, "hosts", host_, "host_id");
                    int? id = host_.host_id.Get();
                    // Ties the settings row to the current host before it is inserted or updated.
                    host_.parms.hostparmhostid.Set(id);
                    if (!host_.parms.hostparameters_id.Get().HasValue) DbRecord.Insert(dbSQL, "hostparameters", host_.parms, "hostparameters_id");
                    else DbRecord.Update(dbSQL, "hostparameters", host_.parms, "hostparameters_id");

                    // Parameters are cleared before each statement so no value bound for an
                    // earlier one is carried into the next.
                    dbSQL.ClearParameters();
                    dbSQL.AddWithValue("@Host", id);
                    // The defaults are replaced wholesale: every hostparam row of the host is
                    // deleted, then one row is inserted per dictionary entry. An empty dictionary
                    // leaves the host with none.
                    dbSQL.Delete("Delete From hostparam Where param_host = @Host");
                    foreach (var kv in host_.hostDefaults)
                    {
                        dbSQL.ClearParameters();
                        dbSQL.AddWithValue("@Host", id);
                        dbSQL.AddWithValue("@Key", kv.Key);
                        dbSQL.AddWithValue("@Value", kv.Value);
                        dbSQL.Insert("Insert Into hostparam (param_host, param_key, param_value) Values (@Host, @Key, @Value)");
                    }

                    var maps = new IEnumerable<LabRecord>[] { host_.x_doctor, host_.x_location, host_.x_race, host_.x_order, host_.x_result, host_.x_panel, host_.x_techcode, host_.x_relationship };
                    for (int i = 0; i < s_Maps.Length; i++)
                    {
                        foreach (LabRecord map in maps[i])
                        {
                            // The host column named in s_Maps is found by reflection and set to
                            // the id on every map, including unchanged ones, whose rows are then
                            // skipped.
                            var hostField = map.GetType().GetField(s_Maps[i].host);
                            ((IValueContainer)hostField.GetValue(map)).Set(id);
                            // Status is normalized before saving. Unchanged rows are skipped;
                            // Deleted, Delete and Trash all become Deleted; anything else becomes
                            // Modified when the primary key column holds a value and New when it
                            // is null. Example: a row read from the table and edited keeps its key
                            // and is updated, while a row added in the editor has a null key and
                            // is inserted.
                            if (map.status == eStatus.Unchanged) continue;
                            if (map.status == eStatus.Deleted || map.status == eStatus.Delete || map.status == eStatus.Trash) map.status = eStatus.Deleted;
                            else if (DbRecord.Value(map, s_Maps[i].key) != null) map.status = eStatus.Modified;
                            else map.status = eStatus.New;
                            DbRecord.Save(dbSQL, s_Maps[i].table, map, s_Maps[i].key);
                        }
                    }

                    // Both link lists are merged into one sequence tagged with their xdl_type, 11
                    // for physicians and 12 for locations, so a single loop writes them.
                    foreach (var link in host_.docList.Select(d => new { d.xdl_dlid, rec = (LabRecord)d, type = HostDoctor })
                        .Concat(host_.locList.Select(l => new { l.xdl_dlid, rec = (LabRecord)l, type = HostLocation })))
                    {
                        dbSQL.ClearParameters();
                        dbSQL.AddWithValue("@Host", id);
                        dbSQL.AddWithValue("@Dl", link.xdl_dlid.Get());
                        dbSQL.AddWithValue("@Type", link.type);
                        // New or insert adds the link row, Deleted or Trash removes it by host, id
                        // and type, and any other status sends no statement; every link is marked
                        // Unchanged afterwards either way.
                        if (link.rec.status == eStatus.New || link.rec.status == eStatus.insert)
                            dbSQL.Insert("Insert Into xrptodocloc (xdl_rpid, xdl_dlid, xdl_type) Values (@Host, @Dl, @Type)");
                        else if (link.rec.status == eStatus.Deleted || link.rec.status == eStatus.Trash)
                            dbSQL.Delete("Delete From xrptodocloc Where xdl_rpid = @Host And xdl_dlid = @Dl And xdl_type = @Type");
                        link.rec.status = eStatus.Unchanged;
                    }
                    // Reached only when every statement ran without throwing.
                    host_.status = eStatus.Unchanged;
                    return true;
                }
            }
            catch (Exception ex)
            {
                // Any exception from the device write onward ends here: it is logged under
                // writeHost and the caller gets false.
                xLogger.Instance.logEvnt(xLogger.ErrorType.Database, "writeHost", ex.Message);
                return false;
            }
        }

        /// <summary>Deletes the host with its settings, code maps, links and device.</summary>
        public bool deleteHost(Host host_)
        {
            using (var dbSQL = new MySqlClientProxy())
            {
                // Both ids are bound once and shared by every delete below, none of which clears
                // parameters.
                dbSQL.AddWithValue("@Host", host_.host_id.Get());
                dbSQL.AddWithValue("@Dev", host_.host_devid.Get());
                // Children go first: every code map table by its host column, then settings,
                // defaults and the type 11 and 12 links.
                foreach (var m in s_Maps)
                    dbSQL.Delete(string.Format("Delete From {0} Where {1} = @Host", m.table, m.host));
                dbSQL.Delete("Delete From hostparameters Where hostparmhostid = @Host");
                dbSQL.Delete("Delete From hostparam Where param_host = @Host");
                dbSQL.Delete("Delete From xrptodocloc Where xdl_rpid = @Host And xdl_type In (" + HostDoctor + ", " + HostLocation + ")");
                // The && stops at the first false, so the device row is deleted only when deleting
                // the hosts row reports true, and the result is false if either reports false.
                return dbSQL.Delete("Delete From hosts Where host_id = @Host") && dbSQL.Delete("Delete From devices Where dev_id = @Dev");
            }
        }

        private static Host fromRow(DataRow row_)
        {
            // One joined row carries both tables' columns: the host fields are read from it and
            // the same row fills the device.
            Host host = DbRecord.Read<Host>(row_);
            DbRecord.Fill(host.device, row_);
            return host;
        }

        private static Host complete(MySqlClientProxy dbSQL, Host host_)
        {
            // @Host is bound once here and reused by every query below, including those Map
            // issues.
            dbSQL.ClearParameters();
            dbSQL.AddWithValue("@Host", host_.host_id.Get());
            DataTable parms = dbSQL.DtQuery("Select * From hostparameters Where hostparmhostid = @Host");
            // Only the first settings row is used; with none, parms keeps the object it already
            // had.
            if (parms.Rows.Count > 0) host_.parms = DbRecord.Read<HostParameters>(parms.Rows[0]);
            // Entries are added to what hostDefaults already holds, and a key seen twice keeps its
            // last value.
            foreach (DataRow dr in dbSQL.DtQuery("Select param_key, param_value From hostparam Where param_host = @Host").Rows)
                host_.hostDefaults[dr[0].ToString()] = dr[1].ToString();
            // The number is the index into s_Maps and must match the list being filled.
            host_.x_doctor = Map<hxDoctor>(dbSQL, 0);
            host_.x_location = Map<hxLocation>(dbSQL, 1);
            host_.x_race = Map<hxRace>(dbSQL, 2);
            host_.x_order = Map<HxOrder>(dbSQL, 3);
            host_.x_result = Map<HxResult>(dbSQL, 4);
            host_.x_panel = Map<HxPanel>(dbSQL, 5);
            host_.x_techcode = Map<HxTechCode>(dbSQL, 6);
            host_.x_relationship = Map<HxRelationship>(dbSQL, 7);
            foreach (DataRow dr in dbSQL.DtQuery("Select * From xrptodocloc Where xdl_rpid = @Host And xdl_type In (" + HostDoctor + ", " + HostLocation + ")").Rows)
            {
                // Type 12 rows become locations and every other row, which the query limits to
                // type 11, a physician; the same row is read as either record type and its
                // xdl_type set to match.
                if (Convert.ToInt32(dr["xdl_type"]) == HostLocation)
                {
                    xLocation l = DbRecord.Read<xLocation>(dr);
                    l.xdl_type = DocLocType.Location;
                    host_.locList.Add(l);
                }
                else
                {
                    xPhysician d = DbRecord.Read<xPhysician>(dr);
                    d.xdl_type = DocLocType.Doctor;
                    host_.docList.Add(d);
                }
            }
            return host_;
        }

        private static List<T> Map<T>(MySqlClientProxy dbSQL, int map_) where T : new()
        {
            // Builds the query from the s_Maps entry's table and host column and reads every row
            // into T; @Host must already be bound on dbSQL.
            return dbSQL.DtQuery(string.Format("Select * From {0} Where {1} = @Host", s_Maps[map_].table, s_Maps[map_].host)).Rows.Cast<DataRow>().Select(r => DbRecord.Read<T>(r)).ToList();
        }
    }
}
