/*
 * Loads portal clients from MySQL into the static Persistent cache, together with each client's
 * compendium, physicians, required-field defaults and ICD rows, and writes edits back by each
 * DTO's Status flag. ReadPersistent rebuilds the whole cache. For every client row it reads the
 * child tables keyed by ClientUid, merges the tests in TestModel.Persistent into that client's
 * compendium, and inserts any compendium entries that were missing. The lookup helpers only search
 * the cached list, so they see what the last successful read or save left there. Database methods
 * catch exceptions, log them and record the message in the shared Status object instead of
 * rethrowing.
 */
using C1.Win.C1FlexGrid.Util;
using C1.Win.C1Tile;
using C1.Win.C1TrueDBGrid;
using MySqlClient;
using static xLab.Common.QSCommonEnv;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using prineTia.Framework;
using xWidgets;

namespace xLab.Common
{
    public class PortalClientModel
    {
        /// <summary>
        /// Reset to MinValue at the start of each read, then set to the newest lastModified among
        /// client rows, or to DateTime.Now when that column gives no value.
        /// </summary>
        private static DateTime DbLastModified = DateTime.MinValue;
        /// <summary>
        /// Replaced with a fresh object at the start of ReadPersistent and
        /// InsertOrUpdatePortalClient, and set to Error with a message by every catch block, so
        /// callers inspect it after a call.
        /// </summary>
        public static DataBaseStatus Status = new DataBaseStatus();
        /// <summary>
        /// Shared cache of clients that the Find-based lookups search. ReadPersistent replaces it
        /// only on success. Add, update and delete keep it in step with the table.
        /// </summary>
        public static List<PortalClientDto> Persistent = new List<PortalClientDto>();
        /// <summary>
        /// Raw rows of xportalrequireddefault, refreshed only at the end of a successful
        /// ReadPersistent.
        /// </summary>
        public static DataTable PortalDefaultBaseDt = new DataTable();


        /// <summary>
        /// Uses one connection for every query in the load. On success it returns the new
        /// Persistent list. On any exception it returns an empty list, marks Status as Error and
        /// leaves the previous Persistent and PortalDefaultBaseDt untouched.
        /// </summary>
        public static List<PortalClientDto> ReadPersistent ()
        {
            var Opts = new List<PortalClientDto>();

            try
            {
                Status = new DataBaseStatus();
                using (var dbSQL = new MySqlClientProxy())
                {
                    DbLastModified = DateTime.MinValue;
                    string sQuery = $@"
SELECT 
xpc.*, d.dev_facility AS 'facility'
FROM xportalclient xpc
LEFT JOIN devices d ON dev_guid = xpc.ClientUid
order by xpc.Name";
                    var dt = dbSQL.DtQuery(sQuery);
                    // DataTable.Compute yields DBNull when there are no rows or every lastModified
                    // is null. Otherwise it gives the latest value, so rows carrying two dates
                    // return the later one.
                    object maxLastMod = dt.Compute("MAX(lastModified)", null);
                    DbLastModified = maxLastMod == DBNull.Value ? DateTime.Now : (DateTime)maxLastMod;
                    // The joined dev_facility column is aliased to facility so that it maps onto
                    // the DTO's facility property.
                    Opts = dt.ConvertToList<PortalClientDto>();

                    foreach (var Opt in Opts)
                    {
                        // Marking loaded clients Read keeps a later InsertOrUpdatePortalClient
                        // from inserting or updating them until something changes their Status.
                        Opt.Status = Enums.eStatus.Read;
                        sQuery = $@"
SELECT 
    c.*
FROM 
   xportalclientcompendium c
WHERE
    c.clientUid = @ClientUid";
                        // Parameters are cleared because the same connection is reused for every
                        // client. The physician, default and ICD queries later in this iteration
                        // use @ClientUid without adding it again, so anything that clears
                        // parameters before them must leave @ClientUid bound to this client.
                        dbSQL.ClearParameters();
                        dbSQL.SetAndAdd("@ClientUid", Opt.ClientUid, dbSQL);
                        var dtHost = dbSQL.DtQuery(sQuery);
                        // Each stored compendium row becomes a DTO via AddToCompendium, which
                        // flags rows lacking a clientUid as New.
                        foreach (DataRow dr in dtHost.Rows)
                        {
                            Opt.Compendium.Add(AddToCompendium(Opt, dr));
                        }

                        // Every test in TestModel.Persistent whose primary container resolves is
                        // merged in. Tests whose container lookup returns null are skipped, so
                        // they neither get a new entry nor have an existing one refreshed.
                        foreach (var test in TestModel.Persistent)
                        {
                            var Ctnr = ContainerModel.FromId(test.ts_primarycontainer);
                            if (Ctnr == null) continue;
                            // Entries are matched to tests by testid alone, so at most the first
                            // stored entry for a test is refreshed.
                            var Tst = Opt.Compendium.Find(t => t.testid == test.ts_id);
                            if (Tst == null)
                            {
                                // A test with no stored entry gets a New entry with order -1,
                                // carrying the test and container display fields. It is written to
                                // the table below.
                                var Compendium = new PortalCompendiumDto()
                                {
                                    clientUid = Opt.ClientUid
                                    ,testid = test.ts_id.Value
                                    ,order = -1
                                    ,ts_code = test.ts_code
                                    ,ts_name = test.ts_name
                                    ,ts_note = test.ts_note
                                    ,cs_name = Ctnr.Name
                                    ,cs_notes = Ctnr.Notes
                                    ,Status = Enums.eStatus.New
                                };
                                Opt.Compendium.Add(Compendium);
                            }
                            else
                            {
                                // The display fields come from the current test and container each
                                // time the cache is loaded. The status goes back to Read, so this
                                // refresh is not written to the table.
                                Tst.ts_code = test.ts_code;
                                Tst.ts_name = test.ts_name;
                                Tst.ts_note = test.ts_note;
                                Tst.cs_name = Ctnr.Name;
                                Tst.cs_notes = Ctnr.Notes;
                                Tst.Status = Enums.eStatus.Read;
                            }
                        }
                      
                        // The compendium is saved only when at least one New entry exists. The
                        // save also processes any Modified or Delete entries present at that
                        // moment.
                        var NewComp = Opt.Compendium.FindAll(n => n.Status == Enums.eStatus.New);
                        if (NewComp.Count > 0)
                        {
                            InsertOrUpdateCompendium(Opt,dbSQL);  
                        }
                        // ************************** Physicians  ************************             
                        Opt.Physicians.AddRange(dbSQL.DtQuery($@"
SELECT
    * 
FROM 
    xportalphysicians
WHERE
    ClientUid = @ClientUid").ConvertToList<PortalPhysiciansDto>() );
                        // The client's xportalphysicians rows were appended above using the
                        // @ClientUid parameter still bound. They are marked Read so a later save
                        // skips them.
                        foreach (var physician in Opt.Physicians)
                            physician.Status = Enums.eStatus.Read;
                        // ********************** Defaults
                        Opt.Defaults.AddRange(dbSQL.DtQuery($@"
SELECT
    * 
FROM
    xportalrequired
WHERE
    ClientUid = @ClientUid
").ConvertToList<PortalDefaultsDto>() );
                        // xportalrequired rows for this client are marked Read for the same
                        // reason.
                        foreach (var required in Opt.Defaults)
                        {
                            required.Status = Enums.eStatus.Read;
                        }
                        // The ICD query filters on ClientUID, the column casing used by
                        // xportalicd, and reuses the bound @ClientUid.
                        Opt.Icds.AddRange(dbSQL.DtQuery($@"
SELECT
    * 
FROM
    xportalicd
WHERE
    ClientUID = @ClientUid
")
.ConvertToList<PortalICDDto>() );
                        foreach (var icd in Opt.Icds)
                            icd.Status = Enums.eStatus.Read;

                        // The host is looked up by the same ClientUid. DeleteClient later passes
                        // this object to HostModel.Delete.
                        Opt.host = HostModel.FromGuid(Opt.ClientUid);
                    }
                    PortalDefaultBaseDt = dbSQL.DtQuery($@"Select * from xportalrequireddefault"); 
                    // Persistent is assigned only after every client has been loaded, so an
                    // exception partway through leaves the old cache in place.
                    Persistent = Opts.ToList();
                    return Persistent;
                }
            }
            catch (Exception ex)
            {
                xLog.logEvnt(xLogger.ErrorType.Database, "PortalClientModel-Persistent" , ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "PortalClientModel-Persistent, " + ex.Message;
                // A new empty list is returned rather than Persistent, so a failed read gives the
                // caller nothing while the cache keeps its old contents.
                return new List<PortalClientDto>();
            }
        }

        public static PortalClientDto FromDataRow(DataRow dr)
        {
            // Compares the row's idx column, read with ToInt, against each cached idx. It returns
            // null when no cached client matches.
            return PortalClientModel.Persistent.Find(p => p.idx == dr.ToInt("idx", true));
        }

        /// <summary>
        /// Builds the client combo configuration with default columns Name, Addr1, City and State,
        /// and uses facility as the filter column. The optional string arguments replace those
        /// defaults only when they are non-empty.
        /// </summary>
        public static ExCb MakeCbOptions(int? facility
        ,string DisplayMember = "", string DropDownColumns = "", string DropDownColumnsHeaders = "",List<PortalClientDto> opts = null  )
        {
            
            ExCb Ecb = new ExCb()
            {
                 DisplayMember = "Name"
                ,ValueMember = "idx"
                ,DropDownColumns = "Name,Addr1,City,State"
                ,DropDownColumnsHeaders = "Name\r\nAddress\r\nCity\r\nState"
                , FacilityCol = "facility"
                ,FacilityId = facility
            };

            if (opts == null)
            {
                // With no option list, the choices are just the PortalClientDto.Select
                // placeholder's idx, and the binding source is made from Persistent plus that
                // placeholder.
                Ecb.Opts = new List<int>() { PortalClientDto.Select.idx.Value };
                Ecb.Bs = ModelBs.MakeBs<PortalClientDto>(Persistent, new List<PortalClientDto>() { PortalClientDto.Select });
            }
            else
            {
                // With an option list, each option's idx is collected in order, and the binding
                // source is built from Persistent and the given options.
                var OptionsIdx = new List<int>();
                foreach (var option in opts)
                {
                    OptionsIdx.Add(option.idx.Value);
                }
                Ecb.Opts = OptionsIdx;
                Ecb.Bs = ModelBs.MakeBs<PortalClientDto>(Persistent, opts);
            }

            if (!string.IsNullOrEmpty(DisplayMember))
                Ecb.DisplayMember = DisplayMember;
            if (!string.IsNullOrEmpty(DropDownColumns))
                Ecb.DropDownColumns = DropDownColumns;
            if (!string.IsNullOrEmpty(DropDownColumnsHeaders))
                Ecb.DropDownColumnsHeaders = DropDownColumnsHeaders;
            return Ecb;
        }

        public static PortalClientDto FromLocation(int? locationId_, DeviceDto device_)
        {
            // Both location_id and the device's dev_guid must match. device_ is dereferenced for
            // each cached entry, so a null device throws whenever Persistent is not empty.
            return PortalClientModel.Persistent.Find(p => p.location_id == locationId_ && p.ClientUid == device_.dev_guid);

        }

        public static bool ClientExistsFromLocation(int? locationId)
        {
            // Matches on location_id only. A null locationId matches clients whose location_id is
            // null.
            return PortalClientModel.Persistent.Find(p => p.location_id == locationId) != null;

        }
        
        public static bool ClientExists(string ClientId_)
        {
            // Upper-casing both sides makes the ClientId comparison case-insensitive, so "ab12"
            // and "AB12" count as the same client.
            return PortalClientModel.Persistent.Find(p => p.ClientId.ToUpper() == ClientId_.ToUpper()) != null;

        }
        public static List<PortalDefaultsDto> ReadDefaults()
        {
            // Reads xportalrequireddefault directly on every call, unlike PortalDefaultBaseDt,
            // which holds the copy taken by the last ReadPersistent. Errors go to Status and
            // produce an empty list.
            try
            {
                var dbSQL = new MySqlClientProxy();
                return dbSQL.DtQuery($@"Select * from xportalrequireddefault").ConvertToList<PortalDefaultsDto>();
            }
            catch (Exception ex)
            {
                xLog.logEvnt(xLogger.ErrorType.Database, "PortalClientModel-Persistent" , ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "PortalClientModel-Persistent, " + ex.Message;
                return new List<PortalDefaultsDto>();
            }
        }
        public static PortalClientDto FromGuid(string guid)
        {
            // Exact, case-sensitive match on ClientUid against the cache.
            return PortalClientModel.Persistent.Find(p => p.ClientUid == guid);

        }
        public static PortalClientDto FromID(string clientId_)
        {
            // Removes every "cl" substring before comparing case-insensitively, undoing the prefix
            // DbNameFromFacility adds. For example, "cl1234" becomes "1234". The Replace is
            // case-sensitive, so a leading "CL" is kept.
            var cli = clientId_.Replace("cl", "");
            return PortalClientModel.Persistent.Find(p => p.ClientId.ToUpper() == cli.ToUpper());

        }
        public static PortalPhysiciansDto FromXlab(PhysicianDto dto_)
        {
            // Copies an xLab physician into a portal physician with idx -1 and an empty ClientUid,
            // putting doc_upin into PhysicianNPI. The caller must fill in ClientUid and a Status
            // before the record can be saved.
            return new PortalPhysiciansDto()
            {
                idx = -1
                ,ClientUid = string.Empty
                ,PhysicianId = dto_.PhysicianId
                ,PhysicianCode = dto_.PhysicianCode
                ,PhysicianNPI = dto_.doc_upin
                ,PhysicianFirstName = dto_.doc_fname
                ,PhysicianLastName = dto_.doc_lname
                ,PhysicianMiddle = dto_.doc_middlename
            };
        }

        /// <summary>
        /// Queries the database rather than the cache, joining the facility's portal client to its
        /// device by ClientUid. It returns -1 after an exception.
        /// </summary>
        public static int DeviceIdFromFacility(int? facility_)
        {
            try
            {
                using (var dbSQL = new MySqlClientProxy())
                {
                    string sQuery = $@"
SELECT
d.dev_id
FROM
    xportalclient xpc
LEFT JOIN devices d ON d.dev_guid = xpc.ClientUid
WHERE xpc.facility = @Facility
";
                    dbSQL.ClearParameters();
                    dbSQL.SetAndAdd("@Facility", facility_, dbSQL);

                    return dbSQL.GetScalarInt(sQuery);
                }
            }
            catch (Exception ex)
            {
                xLog.logEvnt(xLogger.ErrorType.Database, "PortalClientModel-Persistent" , ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "PortalClientModel-Persistent, " + ex.Message;
                return -1;
            }
        }

        public static string DbNameFromFacility(int? facility_)
        {
            // Takes the first cached client with a matching facility. With no match it returns an
            // empty string; otherwise "cl" plus the ClientId, so ClientId "1234" gives "cl1234".
            var Name = PortalClientModel.Persistent.Find(p => p.facility == facility_);
            if (Name == null) return string.Empty;
            return "cl" + Name.ClientId;
        }

        /// <summary>
        /// Only New and Modified clients are written; any other Status does nothing. On success the
        /// client is marked Read and the cache is updated, which also broadcasts Portal_Clients.
        /// </summary>
        public static void InsertOrUpdatePortalClient(PortalClientDto client_, bool fAllData = true)
        {
            try
            {
                Status = new DataBaseStatus();
                using (var dbSQL = new MySqlClientProxy())
                {
                    switch (client_.Status)
                    {
                        case Enums.eStatus.New:
                            client_.idx = dbSQL.Insert(setClientParams(client_, dbSQL, $@"Insert Into xPortalClient ", true));
                            // An idx of zero or less leaves the client New and out of the cache,
                            // so a later call tries the insert again.
                            if (client_.idx > 0)
                            {
                                client_.Status = Enums.eStatus.Read;
                                AddPersistent(client_);
                            }
                            break;
                        case Enums.eStatus.Modified:
                            var Result = dbSQL.Update(setClientParams(client_, dbSQL, $@"Update xPortalClient ", false));
                            if (Result)
                            {
                                client_.Status = Enums.eStatus.Read;
                                // UpdatePersistent swaps the cached entry with the same idx for
                                // this object.
                                UpdatePersistent(client_);
                            }
                            break;
                        default: break;
                    }
                }
            }
            catch (Exception ex)
            {
                xLog.logEvnt(xLogger.ErrorType.Database, "PortalClientModel-InsertOrUpdatePortalClient" , ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "PortalClientModel-InsertOrUpdatePortalClient, " + ex.Message;
            }
        }

        /// <summary>
        /// Builds a "SET col = value, ..." clause that serves both INSERT ... SET and UPDATE in
        /// MySQL. The return value of SetAndAdd is concatenated after each column name. Parameters
        /// are cleared first so values from a previous statement on the same connection are not
        /// carried over.
        /// </summary>
        private static string setClientParams(PortalClientDto Dto_, MySqlClientProxy dbSQL, string sQuery, bool fNew)
        {
            dbSQL.ClearParameters();
            sQuery += $@" Set ClientId = " + dbSQL.SetAndAdd("@ClientId", Dto_.ClientId, dbSQL);
            sQuery += $@" ,ServerUid = " + dbSQL.SetAndAdd("@ServerUid", Dto_.ServerUid, dbSQL);
            sQuery += $@" ,ClientUid = " + dbSQL.SetAndAdd("@ClientUid", Dto_.ClientUid, dbSQL);
            sQuery += $@" ,Name = " + dbSQL.SetAndAdd("@Name", Dto_.Name, dbSQL);
            sQuery += $@" ,License = " + dbSQL.SetAndAdd("@License", Dto_.License, dbSQL);
            sQuery += $@" ,LicenseExp = " + dbSQL.SetAndAdd("@LicenseExp", Dto_.LicenseExp, dbSQL);
            sQuery += $@" ,Physician = " + dbSQL.SetAndAdd("@Physician", Dto_.Physician, dbSQL);
            sQuery += $@" ,Addr1 = " + dbSQL.SetAndAdd("@Addr1", Dto_.Addr1, dbSQL);
            sQuery += $@" ,Addr2 = " + dbSQL.SetAndAdd("@Addr2", Dto_.Addr2, dbSQL);
            sQuery += $@" ,City = " + dbSQL.SetAndAdd("@City", Dto_.City, dbSQL);
            sQuery += $@" ,State = " + dbSQL.SetAndAdd("@State", Dto_.State, dbSQL);
            sQuery += $@" ,Zip = " + dbSQL.SetAndAdd("@Zip", Dto_.Zip, dbSQL);
            sQuery += $@" ,InstDT = " + dbSQL.SetAndAdd("@InstDT", Dto_.InstDT, dbSQL); 
            sQuery += $@" ,Attributes = " + dbSQL.SetAndAdd("@Attributes", Dto_.Attributes, dbSQL); 
            // lastmodified is written from the DTO as given; nothing here stamps the current time.
            sQuery += $@" ,lastmodified = " + dbSQL.SetAndAdd("@DTlastModified", Dto_.lastmodified, dbSQL);
            sQuery += $@" ,facility = " + dbSQL.SetAndAdd("@Facility", Dto_.facility, dbSQL);
            sQuery += $@" ,location_id = " + dbSQL.SetAndAdd("@LocId", Dto_.location_id, dbSQL);

            // Only updates get a WHERE on idx. An insert leaves idx for the database to assign.
            if (!fNew)
                sQuery += $@" Where idx = " + dbSQL.SetAndAdd("@IDX", Dto_.idx, dbSQL);
            return sQuery;
        }

        /// <summary>
        /// Returns false for a null client, a failed batch or an exception. Only ClientUid is
        /// referenced in the SQL.
        /// </summary>
        public static bool DeleteClient(PortalClientDto client)
        {
            if (client == null) return false;
            try
            {
                using (var dbSQL = new MySqlClientProxy())
                {
                    // The batch removes the child tables first and the xportalclient row last, all
                    // keyed by ClientUid.
                    string sQuery = $@"
DELETE FROM xportalrequired WHERE clientUid = @ClientUid;
DELETE FROM xportalphysicians WHERE clientUid = @ClientUid;
DELETE FROM xportalicd WHERE ClientUid = @ClientUid;
DELETE FROM xportalclientcompendium WHERE clientUid = @ClientUid;
DELETE FROM xportalclient WHERE ClientUid = @ClientUid;

";
                    dbSQL.ClearParameters();
                    dbSQL.SetAndAdd("@ClientUid", client.ClientUid, dbSQL);
                    dbSQL.SetAndAdd("@ClientId", client.ClientId, dbSQL);
                    dbSQL.SetAndAdd("@Facility", client.facility, dbSQL);
                   // Only when NonQuery reports success are the host removed and the cache updated
                   // and broadcast.
                   if (dbSQL.NonQuery(sQuery))
                    {
                        HostModel.Delete(client.host);
                        DeletePersistent(client);
                    }
                    else return false;
                }
            }
            catch (Exception ex)
            {
                xLog.logEvnt(xLogger.ErrorType.Database, "PortalClientModel-DeleteClient" , ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "PortalClientModel-DeleteClient, " + ex.Message;
                return false;
            }
            return true;
        }
        /// <summary>
        /// Builds an entry from a stored row, marked Read. If the row's clientUid reads as null,
        /// the entry instead takes the owning client's ClientUid, order -1 and status New, so the
        /// next compendium save inserts it.
        /// </summary>
        private static PortalCompendiumDto AddToCompendium(PortalClientDto Dto_, DataRow dr_)
        {
            var Com = new PortalCompendiumDto()
            {
                idx = dr_.ToInt("idx", true).Value,
                clientUid = dr_.ToDbString("clientUid"),
                testid = dr_.ToInt("testid", true).Value,
                order = dr_.ToInt("order", true).Value,
                Status = Enums.eStatus.Read,
            };
            if (dr_.ToDbString("clientUid") == null)
            {
                Com.clientUid = Dto_.ClientUid;
                Com.order = -1;
                Com.Status = Enums.eStatus.New;
            }
            else
            {
                // This re-reads the same order value already set in the initializer.
                Com.order = dr_.ToInt("order", true).Value;
            }

            return Com;

        }

        /// <summary>
        /// Walks the entries in list order and writes each according to its Status. The first
        /// failed insert or update returns at once, leaving that entry and every later one in its
        /// current state.
        /// </summary>
        private static void InsertOrUpdateCompendium(PortalClientDto client_, MySqlClientProxy dbSQL)
        {
           foreach (var compendium in client_.Compendium)
            {
                switch (compendium.Status)
                {
                    case Enums.eStatus.New:
                        compendium.idx = dbSQL.Insert(setCompendiumParams(compendium, dbSQL, $@"Insert Into xPortalClientCompendium ", true));
                        // Insert reports failure here through a negative idx.
                        if (compendium.idx < 0)
                        {
                            return;
                        }
                        compendium.Status = Enums.eStatus.Read;
                        break;
                    case Enums.eStatus.Modified:
                        if (!dbSQL.Update(setCompendiumParams(compendium, dbSQL, $@"Update xPortalClientCompendium ", false)))
                            return;
                        compendium.Status = Enums.eStatus.Read;
                        break;
                    case Enums.eStatus.Delete:
                        // The idx is formatted straight into the statement text. The entry keeps
                        // its Delete status and stays in the list afterwards.
                        dbSQL.Delete(string.Format($@"Delete From xPortalClientCompendium Where
                                    idx = {compendium.idx}"));
                        break;
                    default: break;
                }
            }
        }
        /// <summary>
        /// order is back-quoted because it is a reserved word in MySQL. Without the quotes the
        /// statement would not parse.
        /// </summary>
        private static string setCompendiumParams(PortalCompendiumDto Dto_, MySqlClientProxy dbSQL, string sQuery, bool fNew)
        {
            dbSQL.ClearParameters();
            sQuery += $@" Set clientUid = " + dbSQL.SetAndAdd("@ClientUid", Dto_.clientUid, dbSQL);
            sQuery += $@" ,testid = " + dbSQL.SetAndAdd("@Testid", Dto_.testid, dbSQL);
            sQuery += $@" ,`order` = " + dbSQL.SetAndAdd("@Order", Dto_.order, dbSQL);

            if (!fNew)
                sQuery += $@" Where idx = " + dbSQL.SetAndAdd("@IDX", Dto_.idx, dbSQL);
            return sQuery;
        }
        /// <summary>
        /// Same status-driven pattern as the compendium save, applied to xportalphysicians. It
        /// stops at the first failed insert or update.
        /// </summary>
        private static void InsertOrUpdatePhysicians(PortalClientDto client_, MySqlClientProxy dbSQL)
        {
            foreach (var phy in client_.Physicians)
            {
                switch (phy.Status)
                {
                    case Enums.eStatus.New:
                        phy.idx = dbSQL.Insert(setPhysicianParams(phy, dbSQL, $@"Insert Into xportalphysicians ", true));
                        if (phy.idx < 0)
                        {
                            return;
                        }
                        phy.Status = Enums.eStatus.Read;
                        break;
                    case Enums.eStatus.Modified:
                        if (!dbSQL.Update(setPhysicianParams(phy, dbSQL, $@"Update xportalphysicians ", false)))
                            return;
                        phy.Status = Enums.eStatus.Read;
                        break;
                    case Enums.eStatus.Delete:
                        dbSQL.Delete(string.Format($@"Delete From xportalphysicians Where
                                    idx = {phy.idx}"));
                        break;
                    default: break;
                }
            }
        }
        private static string setPhysicianParams(PortalPhysiciansDto Dto_, MySqlClientProxy dbSQL, string sQuery, bool fNew)
        {
            dbSQL.ClearParameters();
            sQuery += $@" Set PhysicianId = " + dbSQL.SetAndAdd("@PhyId", Dto_.PhysicianId, dbSQL);
            sQuery += $@" ,clientUid = " + dbSQL.SetAndAdd("@CliId", Dto_.ClientUid, dbSQL);
            sQuery += $@" ,PhysicianCode = " + dbSQL.SetAndAdd("@PhyCode", Dto_.PhysicianCode, dbSQL);
            sQuery += $@" ,PhysicianNPI = " + dbSQL.SetAndAdd("@PhyNPI", Dto_.PhysicianNPI, dbSQL);
            sQuery += $@" ,PhysicianLastName = " + dbSQL.SetAndAdd("@Lname", Dto_.PhysicianLastName, dbSQL);
            sQuery += $@" ,PhysicianFirstName = " + dbSQL.SetAndAdd("@Fname", Dto_.PhysicianFirstName, dbSQL);
            sQuery += $@" ,PhysicianMiddle = " + dbSQL.SetAndAdd("@Mname", Dto_.PhysicianMiddle, dbSQL);

            if (!fNew)
                sQuery += $@" Where idx = " + dbSQL.SetAndAdd("@IDX", Dto_.idx, dbSQL);
            return sQuery;

        }

        /// <summary>
        /// Same pattern for the client's Users against xportalusers.
        /// </summary>
        private static void InsertOrUpdateUsers(PortalClientDto client_, MySqlClientProxy dbSQL)
        {
            foreach (var user in client_.Users)
            {
                switch (user.Status)
                {
                    case Enums.eStatus.New:
                        user.idx = dbSQL.Insert(setUserParams(user, dbSQL, $@"Insert Into xportalusers ", true));
                        if (user.idx < 0)
                        {
                            return;
                        }
                        user.Status = Enums.eStatus.Read;
                        break;
                    case Enums.eStatus.Modified:
                        if (!dbSQL.Update(setUserParams(user, dbSQL, $@"Update xportalusers ", false)))
                            return;
                        user.Status = Enums.eStatus.Read;
                        break;
                    case Enums.eStatus.Delete:
                        dbSQL.Delete(string.Format($@"Delete From xportalusers Where
                                    idx = {user.idx}"));
                        break;
                    default: break;
                }
            }
        }
        private static string setUserParams(PortalUserInfoDto Dto_, MySqlClientProxy dbSQL, string sQuery, bool fNew)
        {
            dbSQL.ClearParameters();
            sQuery += $@" Set Uid = " + dbSQL.SetAndAdd("@Uid", Dto_.Uid, dbSQL);
            sQuery += $@" ,clientUid = " + dbSQL.SetAndAdd("@ClientUid", Dto_.ClientUid, dbSQL);
            sQuery += $@" ,userCode = " + dbSQL.SetAndAdd("@Code", Dto_.userCode, dbSQL);
            sQuery += $@" ,userLname = " + dbSQL.SetAndAdd("@Lname", Dto_.userLname, dbSQL);
            sQuery += $@" ,userFname = " + dbSQL.SetAndAdd("@Fname", Dto_.userFname, dbSQL);
            sQuery += $@" ,userLogin = " + dbSQL.SetAndAdd("@Login", Dto_.userLogin, dbSQL);
            sQuery += $@" ,userPassword = " + dbSQL.SetAndAdd("@PassWord", Dto_.userPassword, dbSQL);

            if (!fNew)
                sQuery += $@" Where idx = " + dbSQL.SetAndAdd("@ICD", Dto_.idx, dbSQL);
            return sQuery;
        }

        /// <summary>
        /// Same pattern for the client's required-field defaults against xportalrequired.
        /// </summary>
        private static void InsertOrUpdateDefaults(PortalClientDto client_, MySqlClientProxy dbSQL)
        {
            
            foreach (var required in client_.Defaults)
            {
                switch (required.Status)
                {
                    case Enums.eStatus.New:
                        required.idx = dbSQL.Insert(setRequiredParams(required, dbSQL, $@"Insert Into xportalrequired ", true));
                        if (required.idx < 0)
                        {
                            return;
                        }
                        required.Status = Enums.eStatus.Read;
                        break;
                    case Enums.eStatus.Modified:
                        if (!dbSQL.Update(setRequiredParams(required, dbSQL, $@"Update xportalrequired ", false)))
                            return;
                        required.Status = Enums.eStatus.Read;
                        break;
                    case Enums.eStatus.Delete:
                        dbSQL.Delete(string.Format($@"Delete From xportalrequired Where
                                    idx = {required.idx}"));
                        break;
                    default: break;
                }
            }
        }
        private static string setRequiredParams(PortalDefaultsDto Dto_, MySqlClientProxy dbSQL, string sQuery, bool fNew)
        {
            dbSQL.ClearParameters();
            sQuery += $@" Set clientUid = " + dbSQL.SetAndAdd("@ClientUid", Dto_.clientUid, dbSQL);
            sQuery += $@" ,fdto = " + dbSQL.SetAndAdd("@Screen", Dto_.fdto, dbSQL);
            sQuery += $@" ,field_description = " + dbSQL.SetAndAdd("@Desc", Dto_.field_description, dbSQL);
            sQuery += $@" ,ftag = " + dbSQL.SetAndAdd("@Tag", Dto_.ftag, dbSQL);
            sQuery += $@" ,fdefault = " + dbSQL.SetAndAdd("@Default", Dto_.fdefault, dbSQL);
            sQuery += $@" ,frequired = " + dbSQL.SetAndAdd("@Required", Dto_.frequired, dbSQL);
            sQuery += $@" ,fvisible = " + dbSQL.SetAndAdd("@Visible", Dto_.fvisible, dbSQL);
            sQuery += $@" ,fid = " + dbSQL.SetAndAdd("@Fid", Dto_.fid, dbSQL);

            if (!fNew)
                sQuery += $@" Where idx = " + dbSQL.SetAndAdd("@IDX", Dto_.idx, dbSQL);
            return sQuery;
        }
        /// <summary>
        /// Same pattern for the client's ICD codes against xportalicd.
        /// </summary>
        private static void InsertOrUpdateIcds(PortalClientDto client_, MySqlClientProxy dbSQL)
        {
            foreach (var icd in client_.Icds)
            {
                switch (icd.Status)
                {
                    case Enums.eStatus.New:
                        icd.idx = dbSQL.Insert(setIcdParameters(icd, dbSQL, $@"Insert Into xportalicd ", true));
                        if (icd.idx < 0)
                        {
                            return;
                        }
                        icd.Status = Enums.eStatus.Read;
                        break;
                    case Enums.eStatus.Modified:
                        if (!dbSQL.Update(setIcdParameters(icd, dbSQL, $@"Update xportalicd ", false)))
                            return;
                        icd.Status = Enums.eStatus.Read;
                        break;
                    case Enums.eStatus.Delete:
                        dbSQL.Delete(string.Format($@"Delete From xportalicd Where
                                    idx = {icd.idx}"));
                        break;
                    default: break;
                }
            }
        }
        /// <summary>
        /// The DTO property is ClientUID, while the column written is clientUid.
        /// </summary>
        private static string setIcdParameters(PortalICDDto Dto_, MySqlClientProxy dbSQL, string sQuery, bool fNew)
        {
            dbSQL.ClearParameters();
            sQuery += $@" Set clientUid = " + dbSQL.SetAndAdd("@ClientUid", Dto_.ClientUID, dbSQL);
            sQuery += $@" ,Code = " + dbSQL.SetAndAdd("@Code", Dto_.code, dbSQL);
            sQuery += $@" ,Description = " + dbSQL.SetAndAdd("@Desc", Dto_.description, dbSQL);

            if (!fNew)
                sQuery += $@" Where idx = " + dbSQL.SetAndAdd("@IDX", Dto_.idx, dbSQL);
            return sQuery;
        }
       

        /// <summary>
        /// Appends to the cache, then broadcasts the Portal_Clients key through
        /// PersistentBroadcast.
        /// </summary>
        private static void AddPersistent(PortalClientDto dto_)
        {
            PortalClientModel.Persistent.Add(dto_);
            PersistentBroadcast.Broadcast(kvPersistent.Portal_Clients);
        }

        /// <summary>
        /// Removal is by reference, so the exact object held in Persistent must be passed.
        /// </summary>
        private static void DeletePersistent(PortalClientDto dto_)
        {
            PortalClientModel.Persistent.Remove(dto_);
            PersistentBroadcast.Broadcast(kvPersistent.Portal_Clients);
        }
        /// <summary>
        /// Expects a cached entry with the same idx. It removes that entry and appends the given
        /// object through AddPersistent, which broadcasts once. The entry moves to the end, so
        /// updating B in [A, B, C] gives [A, C, B] and the list no longer follows the Name order of
        /// the load.
        /// </summary>
        private static void UpdatePersistent(PortalClientDto dto_)
        {
            int idxFind = PortalClientModel.Persistent.FindIndex(i => i.idx == dto_.idx);
            PortalClientModel.Persistent.RemoveAt(idxFind);
            AddPersistent(dto_);
        }

    }
}
