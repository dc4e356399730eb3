/*
 * Defines data shapes for portal client databases and a static settings holder, DatabaseXML.
 * DatabaseXML loads a default client schema script from disk and the list of portal clients from
 * the portal database. Read loads the script and then calls ReadSchemas, which refills the static
 * schemas list that the Get and FromUid lookups search. Connection strings are built from the
 * static Base values, each of which is expected to end with its own semicolon.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Net.Http;
using System.Net.Http.Headers;
using xLab.Enums;
using Newtonsoft.Json;
using prineTia.Framework;
using System.Xml.Linq;

namespace xLab.Common.WebPortalAccess
{
    public class PortalDbClientDto
    {
        public string clientId { get; set; }

        public string dbName { get; set; }

        public string connection { get; set; }
    }

    public class ClientDbInfo
    {
        public int? idx { get; set; }
        public string clientId { get; set; }
        public string clientUid { get; set; }
        public string databasename { get; set; }
        public DateTime licenseexpdate { get; set; }
        public bool validlicense { get; set; }
        public string connection { get; set; }
        /// <summary>
        /// New instances start as AddNew; ReadSchemas marks rows loaded from the clients table as
        /// Valid.
        /// </summary>
        public eStatus status { get; set; } = eStatus.AddNew;
    }


    public class DatabaseXML
    {
        public static string BaseUrl { get; set; } = string.Empty;
        public static string BaseUser { get; set; } = string.Empty;
        public static string BasePort { get; set; } = string.Empty;
        public static string BasePassword { get; set; } = string.Empty;
        public static string Schema;
        /// <summary>
        /// Shared by all callers; ReadSchemas clears and refills it, so a lookup during a reload
        /// can miss entries.
        /// </summary>
        public static List<ClientDbInfo> schemas = new List<ClientDbInfo>();
        public static string PortalSchema;
        public static string BaseConnection;

        public static string WebPortalBaseAddress;
        public static string WebPortalBaseAPI;
        public static string WPDSbaseAddress;

        public static string DsUrl { get; set; }
        public static string DsPort { get; set; }
        public static int DsMaxLog { get; set; }
        public static string DsLogLevel { get; set; }
        public static int DsQue_period { get; set; }


        /// <summary>
        /// Returns false only when reading the script file throws, since ReadSchemas catches its
        /// own errors. An empty or whitespace script is logged as an error, yet Read still returns
        /// true and the client list is still read.
        /// </summary>
        public static bool Read()
        {
            string path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
            string AP_Visions_Path = System.IO.Path.Combine(path, "TorsaLor", "xPortalWeb");
            bool res = true;
            try
            {
                WebStartup.log.Info("reading WpClientDefault " + System.IO.Path.Combine(AP_Visions_Path, "WpClientDefault.sql"));
                Schema = System.IO.File.ReadAllText(System.IO.Path.Combine(AP_Visions_Path, "WpClientDefault.sql"));
                if (String.IsNullOrWhiteSpace(Schema))
                {
                    WebStartup.log.Error("The File " + System.IO.Path.Combine(AP_Visions_Path, "WpClientDefault.sql") + " is empty");
                }

                ReadSchemas();
            }
            catch
            {
                res = false;
            }

            return res;
        }

        public static void ReadSchemas()
        {
            // Cleared before the query, so a failed query leaves the list empty and a failure
            // partway through leaves only the rows added so far.
            schemas.Clear();
            try
            {
                using (var mysql = new MySqlClient.MySqlClientProxy("portal"))
                {
                    DataTable dt_ = mysql.DtQuery("SELECT * FROM clients");
                    foreach (DataRow row in dt_.Rows)
                    {
                        // Only idx, the two ids and the database name are filled; the license
                        // fields and connection keep their defaults.
                        ClientDbInfo schema = new ClientDbInfo
                        {
                            idx = row.ToInt("idx"),
                            clientId = row.ToDbString("client_id"),
                            clientUid = row.ToDbString("client_uid"),
                            databasename = row.ToDbString("db_name"),
                            status = eStatus.Valid,
                        };

                        schemas.Add(schema);
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// No separators are added after server, user, port or password, so each Base value must
        /// already end with ';', as CreateConnectionString sets them; BaseUrl "h;" and BasePort
        /// "p;" give "server=h;...port=p;...".
        /// </summary>
        public static string CreateClientConnectionString(string db_) => $"server={BaseUrl}user={BaseUser}database={db_};port={BasePort}password={BasePassword}";

        /// <summary>
        /// As a side effect, stores each XML element's value with ';' appended into the static Base
        /// values, then builds the string for the element's database.
        /// </summary>
        static string CreateConnectionString(XElement client) {
            BaseUrl = client.Element("url").Value.ToString() + ";";
            BaseUser = client.Element("user").Value.ToString() + ";";
            BasePort = client.Element("port").Value.ToString() + ";";
            BasePassword = client.Element("password").Value.ToString() + ";";

            string db_ = client.Element("database").Value.ToString() ?? "";
            return $"server={BaseUrl}user={BaseUser}database={db_};port={BasePort}password={BasePassword}";

        }

        /// <summary>
        /// Each lookup returns the first match in schemas, or null when none matches.
        /// </summary>
        public static ClientDbInfo Get(int idx_ ) => schemas.Find(s => s.idx == idx_);
        public static ClientDbInfo Get(string client_) => schemas.Find(s => s.clientId == client_);
        public static ClientDbInfo FromUid(string clientUid_) => schemas.Find(s => s.clientUid == clientUid_);


    }


}
