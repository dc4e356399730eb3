/*
 * Keeps an in-memory cache of host records that is loaded from the hosts table and its child
 * tables in one pass, then kept in step with database writes. ReadPersistent reads each table
 * once, then for each distinct host id filters the rows in memory and builds a HostDto with its
 * parameters, device link, code lists and location links. The lookup methods search only this
 * cache, so ReadPersistent must run first, and after DeviceModel's cache is loaded, for device
 * links to appear. InsertOrUpdate and Delete write through one MySqlClientProxy, then patch the
 * cache and broadcast a Hosts change. Most child lists are written by status: items marked Insert
 * or Update are written, and ReadFromDb items are skipped.
 */
using MySqlClient;
using static xLab.Common.QSCommonEnv;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using prineTia.Framework;
using static xLabShared.xLogger;
using xEnums = xLab.Enums;

namespace xLab.Common
{
    /// <summary>
    /// The cache, the status object and the load timestamp are static and shared by the whole
    /// process. ReadPersistent creates an instance only so that Init can build hosts into its lDto
    /// list.
    /// </summary>
    public class HostModel
    {
        /// <summary>
        /// Holds the outcome of the last load, delete or failed write. ReadPersistent and Delete
        /// replace it with a fresh object before they start. The catch blocks set it to Error with
        /// a message that begins with the method's tag.
        /// </summary>
        public static DataBaseStatus Status = new DataBaseStatus();
        public HostDto Dto { get; set; } = null;
        /// <summary>
        /// Collects hosts during a load. At the end ReadPersistent copies this list into
        /// Persistent, so the cache holds whatever Init placed here.
        /// </summary>
        public List<HostDto> lDto = new List<HostDto>();

        /// <summary>
        /// Newest lastModified value in the hosts table as of the last load. It is MinValue after
        /// Reset, and also after a load that found no host rows.
        /// </summary>
        static DateTime DbLastModified = DateTime.MinValue;

        public HostModel()
        {
        }
        /// <summary>
        /// The list that every lookup searches. A load replaces the list object, so a caller
        /// holding the old reference keeps the old contents. Writes made after that change the
        /// current list in place and re-sort it by dev_name.
        /// </summary>
        public static List<HostDto> Persistent = new List<HostDto>();

        /// <summary>
        /// Empties the cache and clears the timestamp. Until the next ReadPersistent, every lookup
        /// returns null or an empty list.
        /// </summary>
        public static void Reset()
        {
            DbLastModified = DateTime.MinValue;
            Persistent.Clear();
        }

        /// <summary>
        /// Loads all hosts with their dependent rows, replaces Persistent and returns it. On any
        /// exception it logs the error, sets Status to Error and returns a new empty list.
        /// Persistent keeps its previous contents in that case, because it is only assigned after
        /// the loop.
        /// </summary>
        public static List<HostDto> ReadPersistent()
        {
            try
            {
                Status = new DataBaseStatus();
                using (var dbSQL = new MySqlClientProxy())
                {

                    // Its lDto gathers the hosts that Init builds below. The instance is fresh, so
                    // with no host rows that list is still empty when it is copied into the cache.
                    var mdSQL = new HostModel();
                    // Cleared before the query runs, so a failure or an empty hosts table leaves
                    // it at MinValue.
                    DbLastModified = DateTime.MinValue;

                    string qHosts = @"
                    Select * From hosts
                    ";

                    // Whether this table has rows decides everything that follows. With no host
                    // rows, the child tables are never queried and the cache becomes empty.
                    var dtHosts = dbSQL.DtQuery(qHosts);

                    if (dtHosts.HasRows())
                    {
                        // Compute takes the maximum over the whole table. For rows modified at
                        // 09:00 and 10:30 the result is 10:30. DBNull means every lastModified is
                        // null, and the current time is used instead.
                        var lastItm = dtHosts.Compute("MAX(lastModified)", null);
                        DbLastModified = lastItm == DBNull.Value ? DateTime.Now : (DateTime)lastItm;

                        //  Get all the Data
                        var dtHxOrder = dbSQL.DtQuery("Select * from hxorder");
                        // Each child table is read in full once, together with hxorder above. Rows
                        // are then matched to hosts in memory, not by one query per host.
                        var dtHxAoeq = dbSQL.DtQuery("Select * from hxaoeq");
                        var dtHxResult = dbSQL.DtQuery("Select * from hxresults");
                        var dtHxPanel = dbSQL.DtQuery("Select * from hxpanel");
                        var dtHxDoctor = dbSQL.DtQuery("Select * from hxdoctors");
                        var dtHxLocation = dbSQL.DtQuery("Select * from hxlocations");
                        var dtHxRace = dbSQL.DtQuery("Select * from hxraces");
                        var dtHxTechCode = dbSQL.DtQuery("Select * from hxtech");
                        var dtHxRelationship = dbSQL.DtQuery("select * from hxrelationship");
                        var dtHxMedications = dbSQL.DtQuery("Select * from hxmedications");
                        var dtHostParams = dbSQL.DtQuery("Select * from hostparam");
                        var dtParameters = dbSQL.DtQuery("Select * from hostparameters");
                        var dtHostToLoc = dbSQL.DtQuery("Select * from host_toloc");


                        // Distinct works on the anonymous { hid } objects because anonymous types
                        // compare by value. Hosts rows with ids 3, 3 and 5 give two entries, 3 and
                        // 5. Rows whose host_id is null are dropped here.
                        var hostIds = dtHosts.AsEnumerable().Where(p => p.Field<int?>("host_id") != null)
                            .Select(p => new { hid = p.Field<int?>("host_id") }).Distinct().AsEnumerable().ToList();

                        foreach (var itm in hostIds)
                        {
                            HostDto host = null;
                            // Gets all hosts rows with this id. A duplicated id yields one HostDto
                            // per row, and each of them receives the same child lists, because
                            // every filter below keys on itm.hid.
                            DataTable dt = dtHosts.AsEnumerable().Where(d => d.Field<int>("host_id") == itm.hid).CopyToDataTable();

                            foreach (DataRow dr in dt.Rows)
                            {
                                // Init turns the row into a HostDto. Every block that follows
                                // fills in this same host object.
                                host = mdSQL.Init(dr);
                                // Each block tests Any before filtering a second time, because
                                // CopyToDataTable throws InvalidOperationException on an empty
                                // sequence. A host with no rows in a table keeps that list or
                                // field at the DTO's default.
                                if (dtHostParams.AsEnumerable().Where(row => (int)row.Field<int>("param_host") == itm.hid).Any())
                                {
                                    var lp = dtHostParams.AsEnumerable().Where(row => (int)row.Field<int>("param_host") == itm.hid).CopyToDataTable();

                                    foreach (DataRow row in lp.Rows)
                                    {
                                        // Each hostparam row becomes its own HostParamDto marked
                                        // ReadFromDb. The same rows are also turned into the
                                        // hostDefaults key/value map, and writeHostParams later
                                        // matches the two by key.
                                        host.host_Params.Add(new HostParamDto
                                        {
                                            idx = row.ToInt("idx"),
                                            param_host = row.ToInt("param_host"),
                                            param_key = row.ToDbString("param_key"),
                                            param_Value = row.ToDbString("param_value"),
                                            Status = xEnums.eStatus.ReadFromDb
                                        });
                                    }
                                    // hostDefaults is assigned only when the host has hostparam
                                    // rows. Otherwise it stays at whatever HostDto gives it.
                                    host.hostDefaults = createParamDict(lp);
                                }
                                if (dtParameters.AsEnumerable().Where(row => row.Field<int>("hostparmhostid") == itm.hid).Any())
                                {
                                    var lp = dtParameters.AsEnumerable().Where(row => row.Field<int>("hostparmhostid") == itm.hid).CopyToDataTable();
                                    // Only the first matching hostparameters row is used.
                                    // writeHostParameters writes back a single row keyed by
                                    // hostparmhostid.
                                    host.parms = createHostParams(lp.Rows[0]);
                                }
                                // Joins against DeviceModel's cache, so devices must be loaded
                                // before hosts. Without a match, the device, guid, device name and
                                // location stay unset on this host.
                                var dvc = DeviceModel.Persistent.Find(d => d.dev_id == host.host_devid);
                                if (dvc != null)
                                {
                                    host.device = dvc;
                                    host.host_guid = dvc.dev_guid;
                                    host.dev_name = dvc.dev_name;
                                    host.dev_location = dvc.dev_location;
                                }


                                // The remaining tables are attached with the same test-then-copy
                                // pattern. Only the name of the host column differs: hxlocations
                                // and hxraces use a plain host column, the others a prefixed one.
                                if (dtHxOrder.AsEnumerable().Where(row => row.Field<int>("hxo_host") == itm.hid).Any())
                                {
                                    var lp = dtHxOrder.AsEnumerable().Where(row => row.Field<int>("hxo_host") == itm.hid).CopyToDataTable();
                                    host.x_order = createHxOrders(lp);
                                }
                                if (dtHxAoeq.AsEnumerable().Where(row => row.Field<int>("hxaoe_host") == itm.hid).Any())
                                {
                                    var lp = dtHxAoeq.AsEnumerable().Where(row => row.Field<int>("hxaoe_host") == itm.hid).CopyToDataTable();
                                    host.x_aoeq = createHxAoe(lp);
                                }
                                if (dtHxResult.AsEnumerable().Where(row => row.Field<int>("hxr_host") == itm.hid).Any())
                                {
                                    var lp = dtHxResult.AsEnumerable().Where(row => row.Field<int>("hxr_host") == itm.hid).CopyToDataTable();
                                    host.x_result = createHxResults(lp);
                                }
                                if (dtHxMedications.AsEnumerable().Where(row => row.Field<int>("hxm_host") == itm.hid).Any())
                                {
                                    var lp = dtHxMedications.AsEnumerable().Where(row => row.Field<int>("hxm_host") == itm.hid).CopyToDataTable();
                                    host.x_medications = CreateHxMedication(lp);
                                }
                                if (dtHxPanel.AsEnumerable().Where(row => row.Field<int>("hxp_host") == itm.hid).Any())
                                {
                                    var lp = dtHxPanel.AsEnumerable().Where(row => row.Field<int>("hxp_host") == itm.hid).CopyToDataTable();
                                    host.x_panel = createHxPanels(lp);
                                }
                                if (dtHxDoctor.AsEnumerable().Where(row => row.Field<int>("hxd_host") == itm.hid).Any())
                                {
                                    var lp = dtHxDoctor.AsEnumerable().Where(row => row.Field<int>("hxd_host") == itm.hid).CopyToDataTable();
                                    host.x_doctor = createHxDoctors(lp);
                                }
                                if (dtHxLocation.AsEnumerable().Where(row => row.Field<int>("host") == itm.hid).Any())
                                {
                                    var lp = dtHxLocation.AsEnumerable().Where(row => row.Field<int>("host") == itm.hid).CopyToDataTable();
                                    host.x_location = createHxLocations(lp);
                                }
                                if (dtHxRace.AsEnumerable().Where(row => row.Field<int>("host") == itm.hid).Any())
                                {
                                    var lp = dtHxRace.AsEnumerable().Where(row => row.Field<int>("host") == itm.hid).CopyToDataTable();
                                    host.x_race = createHxRaces(lp);
                                }
                                if (dtHxRelationship.AsEnumerable().Where(row => row.Field<int>("hxrel_host") == itm.hid).Any())
                                {
                                    var lp = dtHxRelationship.AsEnumerable().Where(row => row.Field<int>("hxrel_host") == itm.hid).CopyToDataTable();
                                    host.x_relationship = createHxRelationships(lp);
                                }
                                if (dtHxTechCode.AsEnumerable().Where(row => row.Field<int>("hxt_host") == itm.hid).Any())
                                {
                                    var lp = dtHxTechCode.AsEnumerable().Where(row => row.Field<int>("hxt_host") == itm.hid).CopyToDataTable();
                                    host.x_techcode = createHxTech(lp);
                                }

                                if (dtHostToLoc.AsEnumerable().Where(row => row.Field<int>("hostid") == itm.hid).Any())
                                {
                                    // Location links are built inline, each keeping the row's idx.
                                    // writeHostToLoc later uses that idx to update or delete the
                                    // row.
                                    var lp = dtHostToLoc.AsEnumerable().Where(row => row.Field<int>("hostid") == itm.hid).CopyToDataTable();
                                    foreach (DataRow row in lp.Rows)
                                    {
                                        host.hostLocList.Add(new HostToLocDto
                                        {
                                            idx = row.ToInt("idx"),
                                            hostid = row.ToInt("hostid"),
                                            locid = row.ToInt("locid"),
                                            Status = xEnums.eStatus.ReadFromDb
                                        });
                                    }
                                }

                                // Sets the back-reference from device to host when the device lookup
                                // above succeeded.
                                if (host.device != null) host.device.host = host;
                                //		build Device  Relationship

                            }
                        }
                    }
                    // The cache becomes a new list copied from lDto. It replaces the previous list
                    // even when the hosts table was empty.
                    Persistent = mdSQL.lDto.ToList();

                    return Persistent;
                }
            }
            catch (Exception e)
            {
                // Logged under the HostModel-Persistent tag. Status carries the same text for
                // callers that check it after the call.
                xLog.logEvnt(ErrorType.Database, "HostModel-Persistent", e.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "HostModel-Persistent, " + e.Message;
            }
            return new List<HostDto>();
        }

        /// <summary>
        /// Maps a row to the cached host with the same host_id. Returns null when no such host is
        /// cached.
        /// </summary>
        public static HostDto FromDataRow(DataRow dr)
        {
            return Persistent.Find(p => p.host_id == dr.ToInt("host_id"));
        }
        /// <summary>
        /// A null facility returns the cache list itself, not a copy, so changing the result
        /// changes the cache. A facility value returns a new filtered list.
        /// </summary>
        public static List<HostDto> ReadHosts(int? Facility_)
        {
            if (Facility_ == null) return Persistent;
            return Persistent.FindAll(h => h.dev_facility == Facility_);
        }

        /// <summary>
        /// Returns hosts whose host_auto is true, optionally limited to one facility. Each call
        /// returns a new list from FindAll.
        /// </summary>
        public static List<HostDto> AutoReporting(int? facility_ = null)
        {
            if (facility_ == null)
                return Persistent.FindAll(h => h.host_auto == true);
            return Persistent.FindAll(h => h.host_auto == true && h.dev_facility == facility_);
        }

        /// <summary>
        /// Returns the first cached host with this device id, or null when there is none.
        /// </summary>
        public static HostDto FromDevice(int? device_)
        {
            return Persistent.Find(p => p.host_devid == device_);
        }
        public static HostDto FromGuid(string guid_)
        {
            // A cached host whose device is not cached has no guid and never matches.
            return Persistent.Find(p => p.device?.dev_guid == guid_);
        }
        /// <summary>
        /// Returns the first cached host with this host_id, or null when there is none.
        /// </summary>
        public static HostDto FromId(int? id_)
        {
            return Persistent.Find(p => p.host_id == id_);
        }
        public static void Delete(HostDto host_)
        {
            try
            {
                Status = new DataBaseStatus();
                using (var dbSQL = new MySqlClientProxy())
                {
                    // Child rows are deleted before the hosts row. All statements are sent as one
                    // command text and run in the order listed.
                    string query = @"
DELETE FROM hxdoctors WHERE hxd_host = @HostId;
DELETE FROM hxlocations WHERE `host` = @HostId;
DELETE FROM hxorder WHERE hxo_host = @HostId;
DELETE FROM hxpanel WHERE hxp_host = @HostId;
DELETE FROM hxraces WHERE `host` = @HostId;
DELETE FROM hxrelationship WHERE hxrel_host = @HostId;
DELETE FROM hxresults WHERE hxr_host = @HostId;
DELETE FROM hxtech WHERE hxt_host = @HostId;
DELETE FROM hostparameters WHERE hostparmhostid = @HostId;
DELETE FROM hostparam WHERE param_host = @HostId;
DELETE FROM `hosts` WHERE host_id = @HostId;
";

                    dbSQL.ClearParameters();
                    dbSQL.SetAndAdd("@HostId", host_.host_id, dbSQL);

                    // The cache is left untouched when NonQuery returns false, so a failed delete
                    // keeps the host visible to lookups.
                    if (dbSQL.NonQuery(query))
                    {
                        DeviceModel.Delete(host_.device);
                        DeletePersistent(host_);
                    }
                }
            }
            catch (Exception e)
            {
                xLog.logEvnt(ErrorType.Database, "HostModel-Delete", e.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "HostModel-Delete, " + e.Message;
            }
        }
        /// <summary>
        /// Converts the current cache with the ToDataTable extension. The name argument is passed
        /// through and defaults to an empty string.
        /// </summary>
        public static DataTable ToDataTable(string name = "")
        {
            return Persistent.ToDataTable(name);
        }

        /// <summary>
        /// Writes a host according to its Status. Returns true on success, or when the status needs
        /// no write. Returns false when the hosts insert or update fails, or when an exception is
        /// thrown; an exception is also logged and recorded in Status. fHostOnly limits the child
        /// writes: on insert, hostparameters is still written but the lists are skipped; on update,
        /// hostparameters and the host_toloc links are still written.
        /// </summary>
        public static bool InsertOrUpdate(HostDto host_, bool fHostOnly = false)
        {
            try
            {
                using (var dbSQL = new MySqlClientProxy())
                {
                    switch (host_.Status)
                    {
                        case xEnums.eStatus.Insert:
                            // The time is stamped before the query is built, so the stored row and
                            // the DTO carry the same lastmodified.
                            host_.lastmodified = DateTime.Now;
                            // Insert's result is stored as the new host_id. Zero or less counts as
                            // failure, and nothing else is written.
                            host_.host_id = dbSQL.Insert(setupHostQuery(host_, dbSQL, "Insert Into hosts ", true));
                            if (host_.host_id > 0)
                            {
                                // This must run while host_.Status is still Insert, since
                                // writeHostParameters chooses INSERT or UPDATE from the host's
                                // status for parameters read or written before. Moving it below the
                                // next line could send an UPDATE for a row that does not exist yet.
                                writeHostParameters(host_, dbSQL);
                                // After the host row is stored, the host is marked ReadFromDb. The
                                // list writers that follow go by each item's own status, not the
                                // host's.
                                host_.Status = xEnums.eStatus.ReadFromDb;
                                if (!fHostOnly)
                                {
                                    writeHostLists(host_, dbSQL);
                                }
                                // Refreshes the device link from DeviceModel's cache, which must
                                // already hold host_devid. If it does not, reading dev_facility
                                // throws, and the call returns false after the database rows are
                                // already written. The copied name is needed by the dev_name sort
                                // in AddPersistent.
                                host_.device = DeviceModel.FromId(host_.host_devid);
                                host_.dev_facility = host_.device.dev_facility;
                                host_.dev_name = host_.device.dev_name;
                                host_.dev_location = host_.device.dev_location;
                                // Adds the host to the cache, re-sorts it and notifies listeners.
                                AddPersistent(host_);
                            }
                            else
                                return false;
                            break;
                        case xEnums.eStatus.Update:
                            host_.lastmodified = DateTime.Now;
                            // Builds the same SET list with a WHERE on host_id. If Update returns
                            // false, the call stops before any child write and the cache is not
                            // touched.
                            if (dbSQL.Update(setupHostQuery(host_, dbSQL, "Update hosts ", false)))
                            {
                                if (!fHostOnly)
                                {
                                    writeHostParameters(host_, dbSQL);
                                    writeHostLists(host_, dbSQL);
                                }
                                else
                                {
                                    writeHostParameters(host_, dbSQL);
                                    writeHostToLoc(host_, dbSQL);
                                }
                                // Replaces the cached entry that has host_'s id. host_ must
                                // already be in the cache.
                                UpdatePersistent(host_);
                            }
                            else
                                return false;
                            break;
                        default:
                            break;
                    }

                    return true;
                }
            }
            catch (Exception e)
            {
                xLog.logEvnt(ErrorType.Database, "HostModel-InsertOrUpdate", e.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "HostModel-InsertOrUpdate, " + e.Message;
                return false;
            }
        }

        #region  Create RowSet Methods
        /// <summary>
        /// These mappers copy the columns into new DTOs marked ReadFromDb, so the writers skip an
        /// item until its status is changed. The medication and AOE mappers below are the
        /// exception.
        /// </summary>
        internal static List<HxRelationshipDto> createHxRelationships(DataTable dt)
        {
            List<HxRelationshipDto> items = new List<HxRelationshipDto>();
            foreach (DataRow dr in dt.Rows)
            {
                HxRelationshipDto itm = new HxRelationshipDto
                {
                    hxrel_host = dr.ToInt("hxrel_host"),
                    hxrel_code = dr.ToDbString("hxrel_code"),
                    hxrel_relid = dr.ToInt("hxrel_relid"),
                    Status = xEnums.eStatus.ReadFromDb
                };
                items.Add(itm);
            }
            return items;
        }
        /// <summary>
        /// Race rows keep their idx, and setupHxRaceQuery matches on that idx when updating.
        /// </summary>
        internal static List<hxRaceDto> createHxRaces(DataTable dt)
        {
            List<hxRaceDto> items = new List<hxRaceDto>();
            foreach (DataRow dr in dt.Rows)
            {
                hxRaceDto itm = new hxRaceDto
                {
                    idx = dr.ToInt("idx"),
                    host = dr.ToInt("host"),
                    code = dr.ToDbString("code"),
                    raceid = dr.ToInt("raceid"),
                    Status = xEnums.eStatus.ReadFromDb
                };
                items.Add(itm);
            }
            return items;
        }
        internal static List<hxDoctorDto> createHxDoctors(DataTable dt)
        {
            List<hxDoctorDto> items = new List<hxDoctorDto>();
            foreach (DataRow dr in dt.Rows)
            {
                hxDoctorDto itm = new hxDoctorDto
                {
                    hxd_host = dr.ToInt("hxd_host"),
                    hxd_code = dr.ToDbString("hxd_code"),
                    hxd_docid = dr.ToInt("hxd_docid"),
                    Status = xEnums.eStatus.ReadFromDb
                };
                items.Add(itm);
            }
            return items;
        }
        /// <summary>
        /// Location rows keep their idx, and setupHxLocationQuery matches on that idx when
        /// updating.
        /// </summary>
        internal static List<hxLocationDto> createHxLocations(DataTable dt)
        {
            List<hxLocationDto> items = new List<hxLocationDto>();
            foreach (DataRow dr in dt.Rows)
            {
                hxLocationDto itm = new hxLocationDto
                {
                    idx = dr.ToInt("idx"),
                    host = dr.ToInt("host"),
                    code = dr.ToDbString("code"),
                    locid = dr.ToInt("locid"),
                    Status = xEnums.eStatus.ReadFromDb
                };
                items.Add(itm);
            }
            return items;
        }
        internal static List<HxTechCodeDto> createHxTech(DataTable dt)
        {
            List<HxTechCodeDto> items = new List<HxTechCodeDto>();
            foreach (DataRow dr in dt.Rows)
            {
                HxTechCodeDto itm = new HxTechCodeDto
                {
                    hxt_host = dr.ToInt("hxt_host"),
                    hxt_code = dr.ToDbString("hxt_code"),
                    hxt_UID = dr.ToInt("hxt_UID"),
                    Status = xEnums.eStatus.ReadFromDb
                };
                items.Add(itm);
            }
            return items;
        }
        /// <summary>
        /// Leaves Status at hxMedicationDto's default. Whether writeHxMedication treats loaded rows
        /// as pending depends on that default.
        /// </summary>
        private static List<hxMedicationDto> CreateHxMedication(DataTable dt)
        {
            List<hxMedicationDto> items = new List<hxMedicationDto>();
            foreach (DataRow dr in dt.Rows)
            {
                hxMedicationDto itm = new hxMedicationDto
                {
                    hxm_idx = dr.ToInt("hxm_idx"),
                    hxm_host = dr.ToInt("hxm_host"),
                    hxm_icode = dr.ToDbString("hxm_icode"),
                    hxm_medid = dr.ToInt("hxm_medid")
                };
                items.Add(itm);
            }
            return items;
        }

        internal static List<HxPanelDto> createHxPanels(DataTable dt)
        {
            List<HxPanelDto> items = new List<HxPanelDto>();
            foreach (DataRow dr in dt.Rows)
            {
                HxPanelDto itm = new HxPanelDto
                {
                    hxp_host = dr.ToInt("hxp_host"),
                    hxp_code = dr.ToDbString("hxp_code"),
                    hxp_order = dr.ToInt("hxp_order"),
                    hxp_pid = dr.ToInt("hxp_pid"),
                    Status = xEnums.eStatus.ReadFromDb
                };
                items.Add(itm);
            }
            return items;
        }
        /// <summary>
        /// Leaves Status at hxAoeqDto's default. Whether writeHxAoe treats loaded rows as pending
        /// depends on that default.
        /// </summary>
        internal static List<hxAoeqDto> createHxAoe(DataTable dt)
        {
            List<hxAoeqDto> items = new List<hxAoeqDto>();
            foreach (DataRow dr in dt.Rows)
            {
                hxAoeqDto itm = new hxAoeqDto
                {
                    hxaoe_aoeidx = dr.ToInt("hxaoe_aoeidx"),
                    hxaoe_code = dr.ToDbString("hxaoe_code"),
                    hxaoe_host = dr.ToInt("hxaoe_host")
                };
                items.Add(itm);
            }
            return items;
        }
        internal static List<HxOrderDto> createHxOrders(DataTable dt)
        {
            List<HxOrderDto> items = new List<HxOrderDto>();
            foreach (DataRow dr in dt.Rows)
            {
                HxOrderDto itm = new HxOrderDto
                {
                    hxo_host = dr.ToInt("hxo_host"),
                    hxo_code = dr.ToDbString("hxo_code"),
                    hxo_order = dr.ToInt("hxo_order"),
                    hxo_tsid = dr.ToInt("hxo_tsid"),
                    Status = xEnums.eStatus.ReadFromDb
                };
                items.Add(itm);
            }
            return items;
        }
        internal static List<hxResultDto> createHxResults(DataTable dt)
        {
            List<hxResultDto> items = new List<hxResultDto>();
            foreach (DataRow dr in dt.Rows)
            {
                hxResultDto itm = new hxResultDto
                {
                    hxr_host = dr.ToInt("hxr_host"),
                    hxr_code = dr.ToDbString("hxr_code"),
                    hxr_order = dr.ToInt("hxr_order"),
                    hxr_rsid = dr.ToInt("hxr_rsid"),
                    Status = xEnums.eStatus.ReadFromDb
                };
                items.Add(itm);
            }
            return items;
        }
        /// <summary>
        /// Maps one hostparameters row. The connection, name-type and extension-type integers are
        /// cast to their enums without range checks, so an unknown number becomes an undefined enum
        /// value rather than an error.
        /// </summary>
        internal static HostParametersDto createHostParams(DataRow dr)
        {
            HostParametersDto parms = new HostParametersDto
            {
                hostparmhostid = dr.ToInt("hostparmhostid"),
                hostparmencoding = dr.ToDbString("hostparmencoding"),
                hostparmsendapp = dr.ToDbString("hostparmsendapp"),
                hostparmsendfacility = dr.ToDbString("hostparmsendfacility"),
                hostparmrecapp = dr.ToDbString("hostparmrecapp"),
                hostparmrecfacility = dr.ToDbString("hostparmrecfacility"),
                hostparmtest = dr.ToDbString("hostparmtest"),
                hostparmack = dr.ToBool("hostparmack"),
                hostparmconnection = (HostConnection)dr.ToInt("hostparmconnection"),
                hostparmpath = dr.ToDbString("hostparmpath"),
                hostparmnametype = (HostFileType)dr.ToInt("hostparmnametype"),
                hostparmexttype = (HostFileType)dr.ToInt("hostparmexttype"),
                hostparmextname = dr.ToDbString("hostparmextname"),
                hostparmip = dr.ToDbString("hostparmip"),
                hostparmport = dr.ToDbString("hostparmport"),
                hostparmorc = dr.ToBool("hostparmorc"),
                hostparmAttrib = dr.ToInt("hostparmAttrib"),
                hostparmLastName = dr.ToInt("hostparmLastName"),
                hostparmFirstName = dr.ToInt("hostparmFirstName"),
                hostparmlabel = dr.ToInt("hostparmlabel"),
                msh3 = dr.ToDbString("msh3"),
                msh4 = dr.ToDbString("msh4"),
                msh5 = dr.ToDbString("msh5"),
                msh6 = dr.ToDbString("msh6"),
                Status = xEnums.eStatus.ReadFromDb
            };
            return parms;
        }
        /// <summary>
        /// Builds a bare HostDto from a hosts row, casting direction and type to their enums. It
        /// does not set the device fields or any child list.
        /// </summary>
        internal static HostDto createHost(DataRow dr)
        {

            HostDto hostDto = new HostDto
            {
                host_attributes = dr.ToInt("host_attributes"),
                host_auto = dr.ToBool("host_auto"),
                host_devid = dr.ToInt("host_devid"),
                host_dir = (HostDirection)dr.ToInt("host_dir"),
                host_type = (HostType)dr.ToInt("host_type"),
                host_dt = dr.DbToDateTime("host_dt"),
                host_group = dr.ToDbString("host_group"),
                host_id = dr.ToInt("host_id"),
                lastmodified = dr.DbToDateTime("lastmodified"),
                Status = xEnums.eStatus.ReadFromDb
            };
            return hostDto;
        }
        /// <summary>
        /// Turns hostparam rows into the key/value map stored as hostDefaults, reading each key and
        /// value as a string.
        /// </summary>
        internal static xParamDictionary createParamDict(DataTable dt)
        {
            var lDict = new xParamDictionary();
            foreach (DataRow row in dt.Rows)
            {
                lDict.Add(row.ToDbString("param_key"), row.ToDbString("param_Value"));
            }
            return lDict;
        }
        #endregion


        #region Update Write Methods
        /// <summary>
        /// Appends the host and re-sorts with string CompareTo. Every cached entry that ends up on
        /// the left of a comparison needs a non-null dev_name, or the sort throws. Every change to
        /// the cache ends with a Hosts broadcast.
        /// </summary>
        private static void AddPersistent(HostDto dto_)
        {
            Persistent.Add(dto_);
            Persistent.Sort((x, y) => x.dev_name.CompareTo(y.dev_name));
            PersistentBroadcast.Broadcast(kvPersistent.Hosts);
        }

        /// <summary>
        /// List.Remove does nothing when the entry is not found. The broadcast is sent either way.
        /// </summary>
        private static void DeletePersistent(HostDto dto_)
        {
            Persistent.Remove(dto_);
            PersistentBroadcast.Broadcast(kvPersistent.Hosts);
        }
        /// <summary>
        /// FindIndex returns -1 when the id is not cached, and RemoveAt(-1) then throws
        /// ArgumentOutOfRangeException. Callers must therefore pass a host that is already loaded.
        /// AddPersistent re-sorts the list and broadcasts.
        /// </summary>
        private static void UpdatePersistent(HostDto dto_)
        {
            var idx = Persistent.FindIndex(i => i.host_id == dto_.host_id);
            Persistent.RemoveAt(idx);
            AddPersistent(dto_);
        }

        /// <summary>
        /// Builds the SET clause for hosts, binding each value as a named parameter and splicing
        /// SetAndAdd's return into the text. With fNew true, the caller's prefix makes it INSERT
        /// ... SET; with fNew false, a WHERE on host_id is added. Because the parameters are
        /// cleared first, the query must run before another builder is called on the same proxy.
        /// </summary>
        internal static string setupHostQuery(HostDto Dto, MySqlClientProxy dbSQL, string sQuery, bool fNew)
        {
            dbSQL.ClearParameters();
            sQuery += " Set host_devid = " + dbSQL.SetAndAdd("@Devid", Dto.host_devid, dbSQL);
            sQuery += " ,host_type =  " + dbSQL.SetAndAdd("@Type", Dto.host_type, dbSQL);
            sQuery += " ,host_dir =  " + dbSQL.SetAndAdd("@Direction", Dto.host_dir, dbSQL);
            sQuery += " ,host_group =  " + dbSQL.SetAndAdd("@Group", Dto.host_group, dbSQL);
            sQuery += " ,host_attributes =  " + dbSQL.SetAndAdd("@Attributes", Dto.host_attributes, dbSQL);
            sQuery += " ,host_auto =  " + dbSQL.SetAndAdd("@Auto", Dto.host_auto, dbSQL);
            sQuery += " ,host_dt =  " + dbSQL.SetAndAdd("@DTime", Dto.host_dt, dbSQL);
            sQuery += " ,lastmodified =  " + dbSQL.SetAndAdd("@DTlastmodified", Dto.lastmodified, dbSQL);
            if (!fNew)
                sQuery += " Where host_id =  " + dbSQL.SetAndAdd("@IDX", Dto.host_id, dbSQL);
            return sQuery;
        }

        /// <summary>
        /// Writes every child list of the host in a fixed order through the same proxy. Each writer
        /// binds its own parameters per item before its statement runs.
        /// </summary>
        internal static void writeHostLists(HostDto host_, MySqlClientProxy dbSQL)
        {
            writeHostParams(host_, dbSQL);
            writeHxOrder(host_, dbSQL);
            writeHxAoe(host_, dbSQL);
            writeHxPanel(host_, dbSQL);
            writeHxResults(host_, dbSQL);
            writeHxDoctor(host_, dbSQL);
            writeHxLocation(host_, dbSQL);
            writeHxRace(host_, dbSQL);
            writeHxRelationship(host_, dbSQL);
            writeHxTechCode(host_, dbSQL);
            writeHxMedication(host_, dbSQL);
            writeHostToLoc(host_, dbSQL);
        }
        internal static void writeHostParameters(HostDto host_, MySqlClientProxy dbSQL)
        {
            if (host_.parms == null)
                return;
            host_.parms.hostparmhostid = host_.host_id;

            // Foo clears the proxy's parameters and returns only a SET clause. The statement
            // prefix is therefore added below, and @IDX must be bound after this call.
            var sQuery = Foo(host_.parms, dbSQL);
            // This switches on the host's status, except that parameters not stored yet (Status
            // Unknown or Insert) are inserted, also for an existing host that had no row.
            switch (host_.parms.Status == xEnums.eStatus.Unknown || host_.parms.Status == xEnums.eStatus.Insert ? xEnums.eStatus.Insert : host_.Status)
            {
                case xEnums.eStatus.Insert:
                    sQuery = "INSERT INTO hostparameters " + sQuery;
                    dbSQL.Insert(sQuery);
                    host_.parms.Status = xEnums.eStatus.ReadFromDb;
                    break;
                case xEnums.eStatus.Update:
                    // The WHERE matches on the host id. hostparmhostid is also in the SET list
                    // with the same value, so the update in effect changes only the other columns.
                    sQuery = "UPDATE hostparameters " + sQuery + " WHERE `hostparmhostid` = @IDX";
                    dbSQL.SetAndAdd("@IDX", host_.host_id, dbSQL);
                    dbSQL.Update(sQuery);
                    host_.parms.Status = xEnums.eStatus.ReadFromDb;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Writes pending medication rows. A successful insert stores the new hxm_idx, and later
        /// updates match on it.
        /// </summary>
        internal static void writeHxMedication(HostDto host_, MySqlClientProxy dbSQL)
        {
            var items = host_.x_medications.FindAll(hxm => !(hxm.Status == xEnums.eStatus.ReadFromDb));
            foreach (var itm in items)
            {
                switch (itm.Status)
                {
                    case xEnums.eStatus.Insert:
                        itm.hxm_host = host_.host_id;
                        itm.hxm_idx = dbSQL.Insert(setHxMedicationsQuery(itm, dbSQL, "Insert Into hxmedications ", true));
                        if (itm.hxm_idx > 0)
                            itm.Status = xEnums.eStatus.ReadFromDb;
                        break;
                    case xEnums.eStatus.Update:
                        if (dbSQL.Update(setHxMedicationsQuery(itm, dbSQL, "Update hxmedications ", false)))
                            itm.Status = xEnums.eStatus.ReadFromDb;
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// Writes pending tech-code rows. An item becomes ReadFromDb only when the insert returns a
        /// positive id or the update reports success.
        /// </summary>
        internal static void writeHxTechCode(HostDto host_, MySqlClientProxy dbSQL)
        {
            var items = host_.x_techcode.FindAll(hxt => !(hxt.Status == xEnums.eStatus.ReadFromDb));
            foreach (var itm in items)
            {
                switch (itm.Status)
                {
                    case xEnums.eStatus.Insert:
                        itm.hxt_host = host_.host_id;
                        if (dbSQL.Insert(setHxTechCodeQuery(itm, dbSQL, "Insert Into hxtech ", true)) > 0)
                            itm.Status = xEnums.eStatus.ReadFromDb;
                        break;
                    case xEnums.eStatus.Update:
                        if (dbSQL.Update(setHxTechCodeQuery(itm, dbSQL, "Update hxtech ", false)))
                            itm.Status = xEnums.eStatus.ReadFromDb;
                        break;
                    default:
                        break;
                }
            }
        }
        internal static string setHxTechCodeQuery(HxTechCodeDto Dto, MySqlClientProxy dbSQL, string sQuery, bool fNew)
        {
            dbSQL.ClearParameters();
            sQuery += " Set hxt_Host = " + dbSQL.SetAndAdd("@HostID", Dto.hxt_host, dbSQL);
            sQuery += " ,hxt_UID =  " + dbSQL.SetAndAdd("@Uid", Dto.hxt_UID, dbSQL);
            sQuery += " ,hxt_code =  " + dbSQL.SetAndAdd("@Code", Dto.hxt_code, dbSQL);
            if (!fNew)
                sQuery += " Where hxt_Host = @HostID AND hxt_UID = @Uid";
            return sQuery;
        }
        /// <summary>
        /// Syncs hostDefaults into hostparam. Each key either updates the existing HostParamDto
        /// with the map's value or inserts a new one. Every existing key is rewritten even when its
        /// value is unchanged, and a failed insert or update ends the method, leaving later keys
        /// unwritten.
        /// </summary>
        internal static void writeHostParams(HostDto host_, MySqlClientProxy dbSQL)
        {

            foreach (var itm in host_.hostDefaults)
            {
                // Matches on the key only; when several entries share a key, Find takes the first.
                var hp = host_.host_Params.Find(p => p.param_key == itm.Key);

                if (hp == null)
                {
                    hp = new HostParamDto
                    {
                        param_host = host_.host_id,
                        param_key = itm.Key,
                        param_Value = itm.Value,
                        Status = xEnums.eStatus.Insert
                    };
                    // The new entry joins host_Params before the insert runs, so if the insert
                    // fails it stays in the list with status Insert.
                    host_.host_Params.Add(hp);
                }
                else
                {
                    hp.param_Value = itm.Value;
                    hp.Status = xEnums.eStatus.Update;
                }

                switch (hp.Status)
                {
                    case xEnums.eStatus.Insert:
                        var nQuery = @"
INSERT INTO
    hostparam
SET
    `param_host` = @HOSTID,
    `param_key` = @ItmKey,
    `param_value` = @ItmValue";
                        dbSQL.ClearParameters();
                        dbSQL.SetAndAdd("@HOSTID", hp.param_host, dbSQL);
                        dbSQL.SetAndAdd("@ItmKey", hp.param_key, dbSQL);
                        dbSQL.SetAndAdd("@ItmValue", hp.param_Value, dbSQL);

                        // Insert's result is stored as idx, which the update branch uses in its
                        // WHERE. A value below 1 counts as failure.
                        hp.idx = dbSQL.Insert(nQuery);
                        if (hp.idx < 1)
                            return;

                        hp.Status = xEnums.eStatus.ReadFromDb;
                        break;
                    case xEnums.eStatus.Update:
                        var uQuery = @"
UPDATE
    hostparam
SET
    `param_host` = @HOSTID,
    `param_key` = @ItmKey,
    `param_value` = @ItmValue
WHERE
    `idx` = @IDX
";
                        dbSQL.ClearParameters();
                        dbSQL.SetAndAdd("@IDX", hp.idx, dbSQL);
                        dbSQL.SetAndAdd("@HOSTID", hp.param_host, dbSQL);
                        dbSQL.SetAndAdd("@ItmKey", hp.param_key, dbSQL);
                        dbSQL.SetAndAdd("@ItmValue", hp.param_Value, dbSQL);

                        // On success the entry keeps status Update. Because every matched key is
                        // set to Update again on the next call, this method behaves the same
                        // either way.
                        if (!dbSQL.Update(uQuery))
                            return;

                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// Writes pending order rows, binding the host id to inserted items before the query is
        /// built.
        /// </summary>
        internal static void writeHxOrder(HostDto host_, MySqlClientProxy dbSQL)
        {
            var items = host_.x_order.FindAll(hxo => !(hxo.Status == xEnums.eStatus.ReadFromDb));
            foreach (var itm in items)
            {
                switch (itm.Status)
                {
                    case xEnums.eStatus.Insert:
                        itm.hxo_host = host_.host_id;
                        dbSQL.Insert(setHxOrderQuery(itm, dbSQL, "Insert Into hxorder ", true));
                        itm.Status = xEnums.eStatus.ReadFromDb;
                        break;
                    case xEnums.eStatus.Update:
                        if (dbSQL.Update(setHxOrderQuery(itm, dbSQL, "Update hxorder ", false)))
                            itm.Status = xEnums.eStatus.ReadFromDb;
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// AOE rows are written with inline SQL instead of a query builder. Parameters are cleared
        /// once per item, before either branch binds its own.
        /// </summary>
        internal static void writeHxAoe(HostDto host_, MySqlClientProxy dbSQL)
        {
            var items = host_.x_aoeq.FindAll(hxo => !(hxo.Status == xEnums.eStatus.ReadFromDb));

            foreach (var itm in items)
            {
                dbSQL.ClearParameters();

                switch (itm.Status)
                {
                    case xEnums.eStatus.Insert:
                        itm.hxaoe_host = host_.host_id;
                        var nquery = @"
INSERT INTO
    `hxaoeq`
SET
    `hxaoe_host` = @Host,
    `hxaoe_aoeidx` = @AoeIdx,
    `hxaoe_code` = @Code";
                        dbSQL.SetAndAdd("@Host", itm.hxaoe_host, dbSQL);
                        dbSQL.SetAndAdd("@AoeIdx", itm.hxaoe_aoeidx, dbSQL);
                        dbSQL.SetAndAdd("@Code", itm.hxaoe_code, dbSQL); 
                        dbSQL.Insert(nquery); 
                        itm.Status = xEnums.eStatus.ReadFromDb;
                        break;
                    case xEnums.eStatus.Update:
                        // The update changes only hxaoe_code, finding the row by host and AOE
                        // index.
                        var uquery = @"
UPDATE
    `hxaoeq`
SET
    `hxaoe_code` = @Code
WHERE
    `hxaoe_host` = @Host
AND
    `hxaoe_aoeidx` = @AoeIdx
    ";
                        dbSQL.SetAndAdd("@Host", itm.hxaoe_host, dbSQL);
                        dbSQL.SetAndAdd("@AoeIdx", itm.hxaoe_aoeidx, dbSQL);
                        dbSQL.SetAndAdd("@Code", itm.hxaoe_code, dbSQL);
                        if (dbSQL.Update(uquery))
                            itm.Status = xEnums.eStatus.ReadFromDb;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Writes pending panel rows. An item becomes ReadFromDb only when the insert returns a
        /// positive id or the update reports success.
        /// </summary>
        internal static void writeHxPanel(HostDto host_, MySqlClientProxy dbSQL)
        {
            var items = host_.x_panel.FindAll(xp => !(xp.Status == xEnums.eStatus.ReadFromDb));
            foreach (var itm in items)
            {
                switch (itm.Status)
                {
                    case xEnums.eStatus.Insert:
                        itm.hxp_host = host_.host_id;
                        if (dbSQL.Insert(setHxPanelQuery(itm, dbSQL, "Insert Into hxpanel ", true)) > 0)
                            itm.Status = xEnums.eStatus.ReadFromDb;
                        break;
                    case xEnums.eStatus.Update:
                        if (dbSQL.Update(setHxPanelQuery(itm, dbSQL, "Update hxpanel ", false)))
                            itm.Status = xEnums.eStatus.ReadFromDb;
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// An update matches on host and pid, which are also in the SET list, so only code and
        /// order change.
        /// </summary>
        internal static string setHxPanelQuery(HxPanelDto Dto, MySqlClientProxy dbSQL, string sQuery, bool fNew)
        {
            dbSQL.ClearParameters();
            sQuery += " Set hxp_host = " + dbSQL.SetAndAdd("@HostID", Dto.hxp_host, dbSQL);
            sQuery += " ,hxp_pid =  " + dbSQL.SetAndAdd("@Pid", Dto.hxp_pid, dbSQL);
            sQuery += " ,hxp_code =  " + dbSQL.SetAndAdd("@Code", Dto.hxp_code, dbSQL);
            sQuery += " ,hxp_order =  " + dbSQL.SetAndAdd("@Order", Dto.hxp_order, dbSQL);
            if (!fNew)
                sQuery += " Where hxp_host = @HostID AND hxp_pid = @Pid";
            return sQuery;
        }
        /// <summary>
        /// Syncs host_toloc links. Unlike the Hx list writers, it also handles Delete: the row is
        /// removed by idx and the link is dropped from hostLocList.
        /// </summary>
        internal static void writeHostToLoc(HostDto host_, MySqlClientProxy dbSQL)
        {
            // items is the separate list that FindAll built, so removing entries from hostLocList
            // inside the loop does not disturb the enumeration.
            var items = host_.hostLocList.FindAll(h => !(h.Status == xEnums.eStatus.ReadFromDb));

            foreach (var itm in items)
            {
                switch (itm.Status)
                {
                    case xEnums.eStatus.Insert:
                        itm.hostid = host_.host_id;
                        itm.idx = dbSQL.Insert(setHostLocQuery(itm, dbSQL, "Insert Into host_toloc ", true));
                        if (itm.idx > 0)
                            itm.Status = xEnums.eStatus.ReadFromDb;
                        break;
                    case xEnums.eStatus.Update:
                        if (dbSQL.Update(setHostLocQuery(itm, dbSQL, "Update host_toloc ", false)))
                            itm.Status = xEnums.eStatus.ReadFromDb;
                        break;
                    case xEnums.eStatus.Delete:
                        dbSQL.ClearParameters();
                        dbSQL.SetAndAdd("@IDX", itm.idx, dbSQL);
                        dbSQL.Delete("DELETE FROM host_toloc WHERE idx = @IDX");
                        // Find takes the first link with this idx. If it returns null, Remove does
                        // nothing.
                        var i = host_.hostLocList.Find(l => l.idx == itm.idx);
                        host_.hostLocList.Remove(i);
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// Writes pending relationship rows. An item becomes ReadFromDb only when the insert
        /// returns a positive id or the update reports success.
        /// </summary>
        internal static void writeHxRelationship(HostDto host_, MySqlClientProxy dbSQL)
        {
            var items = host_.x_relationship.FindAll(xr => !(xr.Status == xEnums.eStatus.ReadFromDb));
            foreach (var itm in items)
            {
                switch (itm.Status)
                {
                    case xEnums.eStatus.Insert:
                        itm.hxrel_host = host_.host_id;
                        if (dbSQL.Insert(setHxRelationshipQuery(itm, dbSQL, "Insert Into hxrelationship ", true)) > 0)
                            itm.Status = xEnums.eStatus.ReadFromDb;
                        break;
                    case xEnums.eStatus.Update:
                        if (dbSQL.Update(setHxRelationshipQuery(itm, dbSQL, "Update hxrelationship ", false)))
                            itm.Status = xEnums.eStatus.ReadFromDb;
                        break;
                    default:
                        break;
                }
            }
        }
        internal static string setHxMedicationsQuery(hxMedicationDto Dto, MySqlClientProxy dbSQL, string sQuery, bool fNew)
        {
            dbSQL.ClearParameters();
            sQuery += " Set hxm_host = " + dbSQL.SetAndAdd("@HostID", Dto.hxm_host, dbSQL);
            sQuery += " ,hxm_medid =  " + dbSQL.SetAndAdd("@RelId", Dto.hxm_medid, dbSQL);
            sQuery += " ,hxm_icode =  " + dbSQL.SetAndAdd("@Code", Dto.hxm_icode, dbSQL);
            if (!fNew)
                sQuery += " Where hxm_idx = " + dbSQL.SetAndAdd("@IDX", Dto.hxm_idx, dbSQL);
            return sQuery;
        }
        /// <summary>
        /// An update matches on host and relid, which are also in the SET list, so only hxrel_code
        /// changes.
        /// </summary>
        internal static string setHxRelationshipQuery(HxRelationshipDto Dto, MySqlClientProxy dbSQL, string sQuery, bool fNew)
        {
            dbSQL.ClearParameters();
            sQuery += " Set hxrel_Host = " + dbSQL.SetAndAdd("@HostID", Dto.hxrel_host, dbSQL);
            sQuery += " ,hxrel_relid =  " + dbSQL.SetAndAdd("@RelId", Dto.hxrel_relid, dbSQL);
            sQuery += " ,hxrel_code =  " + dbSQL.SetAndAdd("@Code", Dto.hxrel_code, dbSQL);
            if (!fNew)
                sQuery += " Where hxrel_Host = @HostID AND hxrel_relid = @RelId";
            return sQuery;
        }
        /// <summary>
        /// Rows are matched by idx, so both hostid and locid can change on an update.
        /// </summary>
        internal static string setHostLocQuery(HostToLocDto Dto, MySqlClientProxy dbSQL, string sQuery, bool fNew)
        {
            dbSQL.ClearParameters();
            sQuery += " Set hostid = " + dbSQL.SetAndAdd("@HostID", Dto.hostid, dbSQL);
            sQuery += " ,locid =  " + dbSQL.SetAndAdd("@RelId", Dto.locid, dbSQL);
            if (!fNew)
                sQuery += " Where idx = " + dbSQL.SetAndAdd("@IDX", Dto.idx, dbSQL);
            return sQuery;
        }
        /// <summary>
        /// An update matches on host and tsid, which are also in the SET list, so only code and
        /// order change.
        /// </summary>
        internal static string setHxOrderQuery(HxOrderDto Dto, MySqlClientProxy dbSQL, string sQuery, bool fNew)
        {
            dbSQL.ClearParameters();
            sQuery += " Set hxo_host = " + dbSQL.SetAndAdd("@Host", Dto.hxo_host, dbSQL);
            sQuery += " ,hxo_tsid =  " + dbSQL.SetAndAdd("@Tsid", Dto.hxo_tsid, dbSQL);
            sQuery += " ,hxo_code =  " + dbSQL.SetAndAdd("@Code", Dto.hxo_code, dbSQL);
            sQuery += " ,hxo_order =  " + dbSQL.SetAndAdd("@Order", Dto.hxo_order, dbSQL);
            if (!fNew)
                sQuery += " Where hxo_host = @Host AND hxo_tsid = @Tsid";
            return sQuery;
        }

        /// <summary>
        /// Writes pending result rows, binding the host id to inserted items before the query is
        /// built.
        /// </summary>
        internal static void writeHxResults(HostDto host_, MySqlClientProxy dbSQL)
        {
            var items = host_.x_result.FindAll(xr => !(xr.Status == xEnums.eStatus.ReadFromDb));

            foreach (var itm in items)
            {
                switch (itm.Status)
                {
                    case xEnums.eStatus.Insert:
                        itm.hxr_host = host_.host_id;
                        dbSQL.Insert(setHxResultsQuery(itm, dbSQL, "Insert Into hxresults ", true));
                        itm.Status = xEnums.eStatus.ReadFromDb;
                        break;
                    case xEnums.eStatus.Update:
                        if (dbSQL.Update(setHxResultsQuery(itm, dbSQL, "Update hxresults ", false)))
                            itm.Status = xEnums.eStatus.ReadFromDb;
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// An update matches on host and rsid, so only code and order change.
        /// </summary>
        internal static string setHxResultsQuery(hxResultDto Dto, MySqlClientProxy dbSQL, string sQuery, bool fNew)
        {
            dbSQL.ClearParameters();
            sQuery += " Set hxr_host = " + dbSQL.SetAndAdd("@Host", Dto.hxr_host, dbSQL);
            sQuery += " ,hxr_rsid =  " + dbSQL.SetAndAdd("@Rsid", Dto.hxr_rsid, dbSQL);
            sQuery += " ,hxr_code =  " + dbSQL.SetAndAdd("@Code", Dto.hxr_code, dbSQL);
            sQuery += " ,hxr_order =  " + dbSQL.SetAndAdd("@Order", Dto.hxr_order, dbSQL);
            if (!fNew)
                sQuery += " Where hxr_host = @Host AND hxr_rsid = @Rsid";
            return sQuery;
        }

        /// <summary>
        /// Both branches mark the item ReadFromDb right after the call, so it is not written again
        /// on a later save.
        /// </summary>
        internal static void writeHxDoctor(HostDto host_, MySqlClientProxy dbSQL)
        {
            var items = host_.x_doctor.FindAll(hd => !(hd.Status == xEnums.eStatus.ReadFromDb));
            foreach (var itm in items)
            {
                switch (itm.Status)
                {
                    case xEnums.eStatus.Insert:
                        itm.hxd_host = host_.host_id;
                        var rows = dbSQL.Insert(setupHxDoctorQuery(itm, dbSQL, "Insert Into hxdoctors ", true));
                        itm.Status = xEnums.eStatus.ReadFromDb;
                        break;
                    case xEnums.eStatus.Update:
                        var nRow = dbSQL.Update(setupHxDoctorQuery(itm, dbSQL, "Update hxdoctors ", false));
                        itm.Status = xEnums.eStatus.ReadFromDb;
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// An update matches on host and docid, so only hxd_code changes.
        /// </summary>
        internal static string setupHxDoctorQuery(hxDoctorDto Dto, MySqlClientProxy dbSQL, string sQuery, bool fNew)
        {
            dbSQL.ClearParameters();
            sQuery += " Set hxd_host = " + dbSQL.SetAndAdd("@Host", Dto.hxd_host, dbSQL);
            sQuery += " ,hxd_docid =  " + dbSQL.SetAndAdd("@Docid", Dto.hxd_docid, dbSQL);
            sQuery += " ,hxd_code =  " + dbSQL.SetAndAdd("@Code", Dto.hxd_code, dbSQL);
            if (!fNew)
                sQuery += " Where hxd_host = @Host AND hxd_docid = @Docid";
            return sQuery;
        }

        /// <summary>
        /// A successful insert stores the new idx, which later updates match on.
        /// </summary>
        internal static void writeHxRace(HostDto host_, MySqlClientProxy dbSQL)
        {
            var items = host_.x_race.FindAll(hr => !(hr.Status == xEnums.eStatus.ReadFromDb));
            foreach (var itm in items)
            {
                switch (itm.Status)
                {
                    case xEnums.eStatus.Insert:
                        itm.host = host_.host_id;
                        itm.idx = dbSQL.Insert(setupHxRaceQuery(itm, dbSQL, "Insert Into hxraces ", true));
                        if (itm.idx > 0)
                            itm.Status = xEnums.eStatus.ReadFromDb;
                        break;
                    case xEnums.eStatus.Update:
                        if (dbSQL.Update(setupHxRaceQuery(itm, dbSQL, "Update hxraces ", false)))
                            itm.Status = xEnums.eStatus.ReadFromDb;
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// Rows are matched by idx, so host, race id and code can all change on an update.
        /// </summary>
        internal static string setupHxRaceQuery(hxRaceDto Dto, MySqlClientProxy dbSQL, string sQuery, bool fNew)
        {
            dbSQL.ClearParameters();
            sQuery += " Set host = " + dbSQL.SetAndAdd("@Host", Dto.host, dbSQL);
            sQuery += " ,raceid =  " + dbSQL.SetAndAdd("@RaceId", Dto.raceid, dbSQL);
            sQuery += " ,code =  " + dbSQL.SetAndAdd("@Code", Dto.code, dbSQL);
            if (!fNew)
                sQuery += " Where idx = " + dbSQL.SetAndAdd("@IDX", Dto.idx, dbSQL);
            return sQuery;
        }
        /// <summary>
        /// A successful insert stores the new idx, which later updates match on.
        /// </summary>
        internal static void writeHxLocation(HostDto host_, MySqlClientProxy dbSQL)
        {
            var items = host_.x_location.FindAll(hl => !(hl.Status == xEnums.eStatus.ReadFromDb));
            foreach (var itm in items)
            {
                switch (itm.Status)
                {
                    case xEnums.eStatus.Insert:
                        itm.host = host_.host_id;
                        itm.idx = dbSQL.Insert(setupHxLocationQuery(itm, dbSQL, "Insert Into hxlocations ", true));
                        if (itm.idx > 0)
                            itm.Status = xEnums.eStatus.ReadFromDb;
                        break;
                    case xEnums.eStatus.Update:
                        if (dbSQL.Update(setupHxLocationQuery(itm, dbSQL, "Update hxlocations ", false)))
                            itm.Status = xEnums.eStatus.ReadFromDb;
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// Rows are matched by idx, so host, location id and code can all change on an update.
        /// </summary>
        internal static string setupHxLocationQuery(hxLocationDto Dto, MySqlClientProxy dbSQL, string sQuery, bool fNew)
        {
            dbSQL.ClearParameters();
            sQuery += " Set host = " + dbSQL.SetAndAdd("@Host", Dto.host, dbSQL);
            sQuery += " ,locid =  " + dbSQL.SetAndAdd("@LocId", Dto.locid, dbSQL);
            sQuery += " ,code =  " + dbSQL.SetAndAdd("@Code", Dto.code, dbSQL);
            if (!fNew)
                sQuery += " Where idx = " + dbSQL.SetAndAdd("@IDX", Dto.idx, dbSQL);
            return sQuery;
        }

        /// <summary>
        /// Writes a list of rDocLocDto links to xrptodocloc for this host. Inserts set xdl_rpid to
        /// the host id, Update items are left untouched, and Delete items are removed by their
        /// three key columns. Deleted items stay in the list with their status unchanged.
        /// </summary>
        internal static void InsertOrUpdateDocsLocs(HostDto host_, List<rDocLocDto> items, MySqlClientProxy dbSQL)
        {
            foreach (var itm in items)
            {
                switch (itm.Status)
                {
                    case xEnums.eStatus.Insert:
                        itm.xdl_rpid = host_.host_id;
                        if (dbSQL.Insert(SetDocLocQuery("Insert Into xrptodocloc ", dbSQL, itm, true)) > 0)
                            itm.Status = xEnums.eStatus.ReadFromDb;
                        break;
                    case xEnums.eStatus.Update:
                        break;
                    case xEnums.eStatus.Delete:
                        var dQuery =
                                $@"Delete From xrptodocloc
                                Where xdl_rpid=@Rpid AND xdl_type = @Type AND xdl_dlid = @ID";

                        // Parameters are added with AddWithValue after clearing. Their names match
                        // the ones SetDocLocQuery binds.
                        dbSQL.ClearParameters();
                        dbSQL.AddWithValue("@Rpid", itm.xdl_rpid);
                        dbSQL.AddWithValue("@Type", itm.xdl_type);
                        dbSQL.AddWithValue("@ID", itm.xdl_dlid);

                        dbSQL.Delete(dQuery);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Builds the SET list for xrptodocloc. With fNew false, the WHERE reuses the three SET
        /// parameters, so an update would write back the same values it matched.
        /// </summary>
        internal static string SetDocLocQuery(string sQuery, MySqlClientProxy dbSQL, rDocLocDto Dto, bool fNew)
        {
            dbSQL.ClearParameters();
            sQuery += " Set xdl_rpid = " + dbSQL.SetAndAdd("@Rpid", Dto.xdl_rpid, dbSQL);
            sQuery += " ,xdl_type =  " + dbSQL.SetAndAdd("@Type", Dto.xdl_type, dbSQL);
            sQuery += " ,xdl_dlid =  " + dbSQL.SetAndAdd("@ID", Dto.xdl_dlid, dbSQL);
            if (!fNew)
                sQuery += " Where xdl_rpid = @Rpid AND xdl_type = @Type AND xdl_dlid=@ID";
            return sQuery;
        }

        /// <summary>
        /// Reflection is slow  :( 
        /// </summary>
        private static string Foo<T>(T itm, MySqlClientProxy dbSQL)
        {
            // Builds a SET clause from every public property of T, skipping any whose type is
            // named eStatus. Each property name serves as both the column name and the parameter
            // alias, and the current values are bound. For properties hostparmhostid and
            // hostparmencoding the text is SET, a newline and indent, hostparmhostid =
            // @hostparmhostid, then a newline and ,hostparmencoding = @hostparmencoding. Property
            // names must therefore match the target table's columns.
            string sQuery = string.Empty;
            dbSQL.ClearParameters();

            // T needs a public parameterless constructor, or CreateInstance throws.
            T dto = Activator.CreateInstance<T>();
            var props = typeof(T).GetProperties();

            foreach (var prop in props)
            {
                // Skipping status-typed properties keeps the DTO's tracking flag out of the column
                // list. The check compares only the type's name.
                if (prop.PropertyType.Name == "eStatus")
                {
                    continue;
                }

                var Name = prop.Name;
                var Alias = "@" + Name;
                // The first property starts the clause with SET, and each later one is prefixed
                // with a newline and a comma.
                if (string.IsNullOrWhiteSpace(sQuery))
                    sQuery = "SET \r\n    " + Name + " = " + Alias;
                else
                    sQuery += "\r\n," + Name + " = " + Alias;

                // Each value is read by reflection from itm's runtime type and bound under the
                // matching alias. Null values are passed to SetAndAdd as they are.
                var value = itm.GetType().GetProperty(Name).GetValue(itm);
                dbSQL.SetAndAdd(Alias, value, dbSQL);
            }
            return sQuery;
        }
        #endregion
    }
}
