/*
 * Loads, caches and saves portal client records, each a row in portal.clients plus a schema named
 * by db_name. FromClientId and ClientDbNameFromClientId search the static Persistent list first
 * and fall back to FirstRead, which reads the row, fills the per-database lists and credentials,
 * and caches the result. CreateNewClient creates the schema and then the row through
 * InsertOrUpdateClient, which inserts, updates or deletes the row and pushes the child lists into
 * the client schema. DeleteClient removes the portal rows and drops the schema. The write paths
 * change the cache through AddPersistent, UpdatePersistent and DeletePersistent, which call
 * PersistentBroadcast; FirstRead adds directly without it.
 */
using System;
using System.Collections.Generic;
using xLab.Enums;
using MySqlClient;
using System.Data;
using prineTia.Framework;

namespace xLab.Common.WebPortalAccess
{
    /// <summary>
    /// Status starts as New. FirstRead returns such a fresh object when no row matches, and
    /// FromClientId reads New as not found. The list fields start empty so FirstRead can AddRange
    /// into them and writers can pass them straight on.
    /// </summary>
    public class PortalClientsDto
    {
        public int? idx { get; set; }
        public eStatus Status { get; set; } = eStatus.New;
        public string client_id { get; set; }
        public string client_uid { get; set; }
        public string db_name { get; set; }

        /// <summary>
        /// credentials is replaced rather than filled: FirstRead assigns the object from
        /// PortalCredentialsModel.FromClientIdx, and a new-client insert assigns a freshly built
        /// one.
        /// </summary>
        public PortalCredentialsDto credentials = new PortalCredentialsDto();
        public List<WebPortalBillingType> billingtype = new List<WebPortalBillingType>();
        public List<WebPortalIcd> icdList = new List<WebPortalIcd>();
        public List<WebPortalInsurance> insurance = new List<WebPortalInsurance>();
        public List<WebPortalMedication> medicationList = new List<WebPortalMedication>();
        public List<WebPortalParam> parameters = new List<WebPortalParam>();
        public List<WebPortalRace> raceList = new List<WebPortalRace>();
        public List<WebPortalRelationship> relationshipList = new List<WebPortalRelationship>();
        public List<WebPortalPhysician> physicianList = new List<WebPortalPhysician>();
        public List<WebRequiredFields> required = new List<WebRequiredFields>();
        public List<WebPortalSysTests> systests = new List<WebPortalSysTests>();
        public List<WebPortalUserExt> users = new List<WebPortalUserExt>();

        /// <summary>
        /// These AOE lists are filled by FirstRead but are not among the lists InsertOrUpdateClient
        /// passes to child models.
        /// </summary>
        public List<WebPortalAoeQ> aoeq = new List<WebPortalAoeQ>();
        public List<WebPortalAoeTestQ> aoetq = new List<WebPortalAoeTestQ>();

    }

    /// <summary>
    /// Keeps the client records in portal.clients and their databases, and holds a static in-memory
    /// cache of loaded clients. The cache is a plain List, and every access locks on the List itself.
    /// </summary>
    public class PortalClientsModel
    {
        /// <summary>
        /// FirstRead caches a client whose db_name equals this value with only its portal row; no
        /// per-database lists and no credentials are loaded for it.
        /// </summary>
        public const string LorvoLixCredentials = "_Def";

        private static List<PortalClientsDto> Persistent = new List<PortalClientsDto>();

        /// <summary>
        /// Reads one client by client_id and caches it. It does not search the cache first, so
        /// callers check Persistent before calling it. With no matching row it returns a fresh,
        /// uncached New dto. When anything throws it returns null, after logging the stack trace if
        /// a log is set.
        /// </summary>
        private static PortalClientsDto FirstRead(string clientId_)
        {
            PortalClientsDto dto_ = new PortalClientsDto();

            try
            {
                // The proxy is built without an argument, so the query names the table together
                // with its portal schema.
                using (MySqlClientProxy proxy = new MySqlClientProxy())
                {
                    string sQuery = @"
SELECT
    *
FROM
    `portal`.`clients`
WHERE
    `client_id` = @ClientId
";
                    proxy.ClearParameters();
                    proxy.SetAndAdd("@ClientId", clientId_);

                    DataTable table = proxy.DtQuery(sQuery);
                    if (table.Rows.Count == 0)
                        return new PortalClientsDto();

                    List<PortalClientsDto> list = table.ConvertToList<PortalClientsDto>();

                    // Only the first row is used if several rows share the client_id.
                    dto_ = list[0];
                    dto_.Status = eStatus.Clean;

                    if (dto_.db_name == LorvoLixCredentials)
                    {
                        lock (Persistent)
                            Persistent.Add(dto_);
                        return dto_;
                    }

                    // Each list is loaded from the client's own schema, named by db_name. The AOE
                    // readers shown here turn a failed query into an empty list, so a missing
                    // table leaves that list empty instead of failing the whole read.
                    dto_.billingtype.AddRange(PortalBillingTypeModel.Read(dto_.db_name));
                    dto_.medicationList.AddRange(PortalMedicationModel.Read(dto_.db_name));
                    dto_.icdList.AddRange(PortalIcdModel.Read(dto_.db_name));
                    dto_.insurance.AddRange(PortalInsuranceModel.Read(dto_.db_name));
                    dto_.parameters.AddRange(PortalParamsModel.Read(dto_.db_name));
                    dto_.physicianList.AddRange(PortalPhysicianModel.Read(dto_.db_name));
                    dto_.raceList.AddRange(PortalRaceModel.Read(dto_.db_name));
                    dto_.relationshipList.AddRange(PortalRelationShipModel.Read(dto_.db_name));
                    dto_.required.AddRange(PortalRequiredModel.Read(dto_.db_name));
                    dto_.systests.AddRange(PortalSysTestModel.Read(dto_.db_name));
                    dto_.users.AddRange(PortalUserModel.Read(dto_.db_name));

                    // Credentials are looked up by the portal row's idx, not by db_name.
                    dto_.credentials = PortalCredentialsModel.FromClientIdx(dto_.idx);
                    dto_.aoeq.AddRange(PortalAoeQModel.Read(dto_.db_name));
                    dto_.aoetq.AddRange(PortalAoeTestQModel.Read(dto_.db_name));

                    // The dto is cached only after every load has returned, so an exception leaves
                    // nothing cached. This add does not call PersistentBroadcast.
                    lock (Persistent)
                        Persistent.Add(dto_);
                }
            }
            catch (Exception Ex_)
            {
                if (QSCommonEnv.ws_log != null)
                    QSCommonEnv.ws_log.Error("Exception: " + Ex_.StackTrace);

                return null;
            }
            return dto_;
        }

        /// <summary>
        /// Returns newly converted rows without touching the cache or loading any child lists. An
        /// empty table gives an empty list while an exception gives null, so callers must tell the
        /// two apart.
        /// </summary>
        public static List<PortalClientsDto> ReadAllClients()
        {
            try
            {
                using (MySqlClientProxy proxy = new MySqlClientProxy())
                {
                    string sQuery = @"
SELECT
    *
FROM
    `portal`.`clients`
";
                    DataTable table = proxy.DtQuery(sQuery);
                    if (table.Rows.Count == 0)
                        return new List<PortalClientsDto>();

                    return table.ConvertToList<PortalClientsDto>();
                }
            }
            catch (Exception Ex_)
            {
                if (QSCommonEnv.ws_log != null)
                    QSCommonEnv.ws_log.Error("Exception: " + Ex_.StackTrace);

                return null;
            }
        }

        /// <summary>
        /// Looks in the cache first, then the database. For an uncached id with no row, FirstRead
        /// returns a New dto and this method returns null. For an existing row, the loaded dto is
        /// returned, and later calls find it in Persistent without a query.
        /// </summary>
        public static PortalClientsDto FromClientId(string clientId_)
        {
            PortalClientsDto dto_;
            lock (Persistent)
                dto_ = Persistent.Find(p => (p.client_id == clientId_));
            if (dto_ == null)
            {
                dto_ = FirstRead(clientId_);
                if (dto_ == null || dto_.Status == eStatus.New)
                    return null;
            }

            return dto_;
        }

        /// <summary>
        /// Verify if a Client DbName Exists in MariaDB
        /// </summary>
        /// <param name="dbName_">Client Database Name</param>
        /// <returns>true if it exists, otherwise false</returns>
        public static bool ClientExists(string dbName_)
        {
            try
            {
                using (MySqlClientProxy proxy = new MySqlClientProxy())
                {
                    string sQuery = @"
SHOW DATABASES LIKE @DbName
";
                    proxy.ClearParameters();
                    // The name is sent as a parameter of SHOW DATABASES LIKE. Any returned row
                    // counts as existing, and an exception reports false.
                    proxy.SetAndAdd("@DbName", dbName_);

                    DataTable table = proxy.DtQuery(sQuery);
                    if (table.Rows.Count > 0)
                        return true;
                }
            }
            catch (Exception Ex_)
            {
                return false;
            }

            return false;
        }

        /// <summary>
        /// Gets the Database Name of a Client from its ClientId
        /// </summary>
        /// <param name="clientId_">Client Id</param>
        /// <returns>the Client Database Name, otherwise an empty string</returns>
        public static string ClientDbNameFromClientId(string clientId_)
        {
            lock (Persistent)
            {
                // The Count check only skips the search when the cache is empty. A hit returns the
                // cached db_name without a query.
                if (Persistent.Count > 0)
                {
                    PortalClientsDto dto_ = Persistent.Find(p => p.client_id == clientId_);
                    if (dto_ != null)
                        return dto_.db_name;
                }
            }

            // FirstRead's return value is ignored, and the cache is searched again afterwards.
            // That search succeeds only when FirstRead found a row and finished without error, so
            // an unknown id or a failed read gives an empty string.
            FirstRead(clientId_);

            PortalClientsDto fdto_;
            lock (Persistent)
                fdto_ = Persistent.Find(p => p.client_id == clientId_);
            if (fdto_ == null)
                return string.Empty;

            return fdto_.db_name;
        }

        public static string GetClientVersion(string dbName_)
        {
            string sVersion = string.Empty;
            try
            {
                using (MySqlClientProxy proxy = new MySqlClientProxy())
                {
                    // dbName_ is placed inside backquotes with each backquote doubled, so a name
                    // such as a`b becomes `a``b` and stays one identifier. A null name throws
                    // inside the try, which yields an empty string.
                    string sQuery = @"
SELECT
    *
FROM `" + dbName_.Replace("`", "``") + @"`.db_schema
";
                    DataTable table = proxy.DtQuery(sQuery);
                    if (table.Rows.Count == 0)
                        return sVersion;

                    // Only the first row's schema_version is returned. No rows or any exception
                    // give an empty string.
                    return table.Rows[0].ToDbString("schema_version");
                }
            }
            catch (Exception Ex_)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Creates a new Client Database
        /// </summary>
        public static bool CreateClientDb(PortalClientsDto Dto_)
        {
            // db_name is set before the try, so the dto carries the derived name even when
            // creation fails. For client_id 42 it becomes cl42.
            Dto_.db_name = "cl" + Dto_.client_id;

            try
            {
                using (MySqlClientProxy proxy = new MySqlClientProxy())
                {
                    // sActions1 is built only for the log line; the next call runs the same
                    // statement text.
                    string sActions1 = @"CREATE SCHEMA `" + Dto_.db_name.Replace("`", "``") + @"` CHARACTER SET utf8 COLLATE utf8_general_ci;";
                    if (QSCommonEnv.ws_log != null)
                        QSCommonEnv.ws_log.Info("Creating DB Schema " + sActions1);

                    // Returns true only when NonQuery reports success. An exception is logged when
                    // a log is set and ends in false.
                    bool created = proxy.NonQuery(@"CREATE SCHEMA `" + Dto_.db_name.Replace("`", "``") + @"` CHARACTER SET utf8 COLLATE utf8_general_ci;");
                    if (!created)
                    {
                        QSCommonEnv.ws_log.Error("Error Creating DB Schema");
                        return false;
                    }
                }

                return true;
            }
            catch (Exception Ex_)
            {
                if (QSCommonEnv.ws_log != null)
                    QSCommonEnv.ws_log.Error("Error Creating DB Schema " + Ex_.Message);
            }

            return false;
        }

        public static bool InsertOrUpdateClient(PortalClientsDto Dto_)
        {
            try
            {
                // The statements name clients without a schema, so they run against the connection
                // this proxy opens for portal.
                using (MySqlClientProxy proxy = new MySqlClientProxy("portal"))
                {
                    // Only New, Dirty and Deleted do any work. Any other status, such as Clean,
                    // leaves the switch, and the method returns true without writing.
                    switch (Dto_.Status)
                    {
                        case eStatus.New:

                            QSCommonEnv.ws_log.Info("Inserting onto Client Table " + Dto_.client_id + ", " + Dto_.client_uid + ", " + Dto_.db_name);
                            string sInsert = @"
    INSERT INTO
        clients
    SET
        client_id = @ClientId,
        client_uid = @ClientUid,
        db_name = @ClientDb";

                            proxy.ClearParameters();
                            proxy.SetAndAdd("@ClientId", Dto_.client_id);
                            proxy.SetAndAdd("@ClientUid", Dto_.client_uid);
                            proxy.SetAndAdd("@ClientDb", Dto_.db_name);

                            // The new idx from Insert is stored on the dto before the credentials
                            // use it. A value below 1 returns false here, before any credentials
                            // or child data are written.
                            Dto_.idx = proxy.Insert(sInsert);
                            if (Dto_.idx < 1)
                                return false;

                            Dto_.Status = eStatus.Clean;

                            // A NEW client needs credentials
                            Dto_.credentials = new PortalCredentialsDto()
                            {
                                password = PasswordHash.HashPassword(Guid.NewGuid().ToString()),
                                client_idx = Dto_.idx
                            };
                            // The stored password is a hash of a random GUID string, and
                            // client_idx ties the credentials to the row just inserted.
                            QSCommonEnv.ws_log.Info("Inserting Credentials");
                            PortalCredentialsModel.InsertOrUpdate(Dto_.credentials);

                            QSCommonEnv.ws_log.Info("Inserting Billing Types");
                            // The child writes go into the client's own schema named by db_name.
                            // Their results are not checked, so a failing child write still ends
                            // with true.
                            PortalBillingTypeModel.InsertOrUpdate(Dto_.db_name, Dto_.billingtype);

                            QSCommonEnv.ws_log.Info("Inserting ICD's");
                            PortalIcdModel.InsertOrUpdate(Dto_.db_name, Dto_.icdList);

                            QSCommonEnv.ws_log.Info("Inserting Insurance Companies");
                            PortalInsuranceModel.InsertOrUpdate(Dto_.db_name, Dto_.insurance);

                            QSCommonEnv.ws_log.Info("Inserting Medications");
                            PortalMedicationModel.InsertOrUpdate(Dto_.db_name, Dto_.medicationList);

                            QSCommonEnv.ws_log.Info("Inserting Parameters");
                            PortalParamsModel.InsertOrUpdate(Dto_.db_name, Dto_.parameters);

                            QSCommonEnv.ws_log.Info("Inserting Physicians");
                            PortalPhysicianModel.InsertOrUpdate(Dto_.db_name, Dto_.physicianList);

                            QSCommonEnv.ws_log.Info("Inserting Races");
                            PortalRaceModel.InsertOrUpdate(Dto_.db_name, Dto_.raceList);

                            QSCommonEnv.ws_log.Info("Inserting Relationships");
                            PortalRelationShipModel.InsertOrUpdate(Dto_.db_name, Dto_.relationshipList);

                            QSCommonEnv.ws_log.Info("Inserting Defaults");
                            PortalRequiredModel.InsertOrUpdate(Dto_.db_name, Dto_.required);

                            QSCommonEnv.ws_log.Info("Inserting Tests");
                            PortalSysTestModel.InsertOrUpdate(Dto_.db_name, Dto_.systests);

                            QSCommonEnv.ws_log.Info("Inserting Users");
                            PortalUserModel.InsertOrUpdate(Dto_.db_name, Dto_.users);

                            // The dto is cached, and PersistentBroadcast is called, only after all
                            // child writes have been attempted.
                            AddPersistent(Dto_);
                            break;

                        case eStatus.Dirty:

                            QSCommonEnv.ws_log.Info("Updating Client Table " + Dto_.client_id + ", " + Dto_.client_uid + ", " + Dto_.db_name);

                            // The update is keyed on idx, so client_id and db_name can be changed
                            // by it. Credentials are not rewritten on this path.
                            string sUpdate = @"
    UPDATE
        clients
    SET
        client_id = @ClientId,
        client_uid = @ClientUid,
        db_name = @ClientDb
    WHERE
        idx = @IDX";
                            proxy.ClearParameters();
                            proxy.SetAndAdd("@ClientId", Dto_.client_id);
                            proxy.SetAndAdd("@ClientUid", Dto_.client_uid);
                            proxy.SetAndAdd("@ClientDb", Dto_.db_name);
                            proxy.SetAndAdd("@IDX", Dto_.idx);

                            if (!proxy.Update(sUpdate))
                                return false;

                            QSCommonEnv.ws_log.Info("Updating Billing Types");
                            PortalBillingTypeModel.InsertOrUpdate(Dto_.db_name, Dto_.billingtype);

                            QSCommonEnv.ws_log.Info("Updating Icd's");
                            PortalIcdModel.InsertOrUpdate(Dto_.db_name, Dto_.icdList);

                            QSCommonEnv.ws_log.Info("Updating Insurance Companies");
                            PortalInsuranceModel.InsertOrUpdate(Dto_.db_name, Dto_.insurance);

                            QSCommonEnv.ws_log.Info("Updating Medications");
                            PortalMedicationModel.InsertOrUpdate(Dto_.db_name, Dto_.medicationList);

                            QSCommonEnv.ws_log.Info("Updating Parameters");
                            PortalParamsModel.InsertOrUpdate(Dto_.db_name, Dto_.parameters);

                            QSCommonEnv.ws_log.Info("Updating Physicians");
                            PortalPhysicianModel.InsertOrUpdate(Dto_.db_name, Dto_.physicianList);

                            QSCommonEnv.ws_log.Info("Updating Races");
                            PortalRaceModel.InsertOrUpdate(Dto_.db_name, Dto_.raceList);

                            QSCommonEnv.ws_log.Info("Updating Relationships");
                            PortalRelationShipModel.InsertOrUpdate(Dto_.db_name, Dto_.relationshipList);

                            QSCommonEnv.ws_log.Info("Updating Defaults");
                            PortalRequiredModel.InsertOrUpdate(Dto_.db_name, Dto_.required);

                            QSCommonEnv.ws_log.Info("Updating Tests");
                            PortalSysTestModel.InsertOrUpdate(Dto_.db_name, Dto_.systests);

                            QSCommonEnv.ws_log.Info("Updating Users");
                            PortalUserModel.InsertOrUpdate(Dto_.db_name, Dto_.users);

                            // UpdatePersistent replaces the cache entry that has the same idx with
                            // this object.
                            UpdatePersistent(Dto_);
                            break;

                        case eStatus.Deleted:
                            // Credentials are passed to their model with status Deleted before the
                            // clients row is removed.
                            Dto_.credentials.Status = eStatus.Deleted;
                            PortalCredentialsModel.InsertOrUpdate(Dto_.credentials);

                            string sDelete = @"
DELETE FROM
    clients
WHERE
    idx = @IDX";

                            proxy.ClearParameters();
                            proxy.SetAndAdd("@IDX", Dto_.idx);
                            // The cache entry is removed only when the delete succeeds.
                            // DeletePersistent removes by reference, so it changes the cache only
                            // if Dto_ is the instance held there.
                            if (proxy.Delete(sDelete))
                            {
                                DeletePersistent(Dto_);
                                return true;
                            }

                            return false;
                    }
                }
            }
            catch (Exception Ex_)
            {
                // Any exception is logged with its stack trace and reported as false. Writes
                // completed before it stay in place.
                QSCommonEnv.ws_log.Error("Exception Error: " + Ex_.Message + "\r\n" + Ex_.StackTrace);
                return false;
            }

            return true;
        }

        /// <summary>
        /// The database is created before the clients row, because CreateClientDb sets db_name. A
        /// failure in InsertOrUpdateClient is reported by returning false. xClient is not used.
        /// </summary>
        public static bool CreateNewClient(PortalClientsDto Dto_, PortalClientDto xClient)
        {
            try
            {
                // Dto_.Status must be New for InsertOrUpdateClient to add the row; with Clean it
                // returns true without writing anything. If the row insert fails, the schema
                // created here stays in place.
                if (!CreateClientDb(Dto_))
                    return false;

                return InsertOrUpdateClient(Dto_);
            }
            catch (Exception Ex_)
            {
                return false;
            }
        }

        /// <summary>
        /// Only clients already in the cache can be deleted; an id that was never loaded returns
        /// false without a query. The portal rows go first, then the schema, then the cache entry.
        /// A failure at any step returns false and skips the steps after it.
        /// </summary>
        public static bool DeleteClient(string ClientId_)
        {
            PortalClientsDto dto_;
            lock (Persistent)
                dto_ = Persistent.Find(p => p.client_id == ClientId_);
            if (dto_ == null)
                return false;

            try
            {
                using (MySqlClientProxy proxy = new MySqlClientProxy("portal"))
                {
                    // The credentials delete finds client_idx through a subquery on clients, so it
                    // must run before the clients row is deleted in the same batch.
                    string sPortalDeleteClient = @"
DELETE FROM lorvolix_credentials Where client_idx = (Select idx FROM clients WHERE client_uid = @ClientUid);

DELETE FROM clients WHERE client_uid = @ClientUid;
";
                    proxy.ClearParameters();
                    proxy.SetAndAdd("@ClientUid", dto_.client_uid);
                    if (!proxy.NonQuery(sPortalDeleteClient))
                        return false;
                }

                using (MySqlClientProxy proxy = new MySqlClientProxy())
                {
                    // The schema name is quoted with doubled backquotes. IF EXISTS means the
                    // statement does not fail on a schema that is already gone.
                    string sDbDeleteClient = @"
DROP DATABASE IF EXISTS `" + dto_.db_name.Replace("`", "``") + @"`;
";
                    if (!proxy.NonQuery(sDbDeleteClient))
                        return false;
                }

                DeletePersistent(dto_);
                return true;
            }
            catch (Exception Ex_)
            {
                return false;
            }
        }

        /// <summary>
        /// PersistentBroadcast is called after the lock is released.
        /// </summary>
        static void AddPersistent(PortalClientsDto dto_)
        {
            lock (Persistent)
                Persistent.Add(dto_);
            PersistentBroadcast.Broadcast(kvPersistent.Generic);
        }

        /// <summary>
        /// List.Remove compares by reference for this class, so only the exact cached instance is
        /// removed. If it is absent, nothing is removed but the broadcast still happens.
        /// </summary>
        static void DeletePersistent(PortalClientsDto dto_)
        {
            lock (Persistent)
                Persistent.Remove(dto_);
            PersistentBroadcast.Broadcast(kvPersistent.Generic);
        }

        /// <summary>
        /// Removes the first entry with the same idx, or nothing if none matches, then adds the new
        /// object at the end through AddPersistent, with one broadcast. The lock is released
        /// between the two steps, so a reader can briefly find no entry for the client.
        /// </summary>
        static void UpdatePersistent(PortalClientsDto dto_)
        {
            lock (Persistent)
            {
                int idx = Persistent.FindIndex(i => i.idx == dto_.idx);
                if (idx >= 0)
                    Persistent.RemoveAt(idx);
            }
            AddPersistent(dto_);
        }
    }
}
