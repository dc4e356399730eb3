/*
 * Keeps process-wide static settings for client databases and the list of known clients. Read
 * loads the default client schema script from the shared application-data folder, then calls
 * ReadSchemas, which refills schemas from the clients table of the "portal" connection. Get and
 * FromUid search only that in-memory list. Connection strings are assembled from the static Base
 * parts, which CreateConnectionString sets from an XML element before it builds the string. All of
 * this state is static and shared by every caller, so lookups return null until ReadSchemas has
 * filled the list.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Xml.Linq;
using prineTia.Framework;
using xLab.Enums;

namespace xLab.Common
{
    public class PortalDbClientDto
    {
        public string clientId  { get; set; }
        public string dbName    { get; set; }
        public string connection { get; set; }
    }

    /// <summary>
    /// One client entry as built by ReadSchemas. It fills idx, clientId, clientUid, databasename
    /// and status, and leaves licenseexpdate, validlicense and connection at their defaults.
    /// </summary>
    public class ClientDbInfo
    {
        public int?     idx         { get; set; }
        public string   clientId    { get; set; }
        public string   clientUid   { get; set; }
        public string   databasename {get;set;}
        public DateTime licenseexpdate { get; set; }
        public bool     validlicense { get; set; }
        public string   connection  { get; set; }
        public eStatus  status      { get; set; }
    }

    public class DatabaseXML
    {
        /// <summary>
        /// Holds the full text of WpClientDefault.sql after Read has succeeded.
        /// </summary>
        public static string Schema;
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
        public static string BaseUrl { get; set; } = string.Empty;
        public static string BaseUser { get; set; } = string.Empty;
        public static string BasePort { get; set; } = string.Empty;
        public static string BasePassword { get; set; } = string.Empty;

        /// <summary>
        /// ReadSchemas fills this list and clears it at the start of each refill; Get and FromUid
        /// search it.
        /// </summary>
        public static List<ClientDbInfo> schemas = new List<ClientDbInfo>();
        

        /// <summary>
        /// Returns false only when an exception escapes, for example when the script file is
        /// missing or unreadable. An empty script is logged but still counts as success.
        /// ReadSchemas handles its own errors, so a failed client query still leaves this method
        /// returning true.
        /// </summary>
        public static bool Read()
        {
            var folder = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TorsaLor", "xPortalWeb");

            bool retval = true;
            try
            {
                WebStartup.m_log.Info("reading WpClientDefault " + System.IO.Path.Combine(folder, "WpClientDefault.sql"));
                Schema = System.IO.File.ReadAllText(System.IO.Path.Combine(folder, "WpClientDefault.sql"));
                
                if (string.IsNullOrWhiteSpace(Schema))
                    WebStartup.m_log.Error("The File " + System.IO.Path.Combine(folder, "WpClientDefault.sql") + " is empty");

                ReadSchemas();
            }
            catch 
            {
                retval = false;
            }
            return retval;
        }

        public static void ReadSchemas()
        {
            // Because the list is cleared first, a failed query leaves it empty, or holding only
            // the rows added before the failure.
            schemas.Clear();

            try
            {
                using (MySqlClient.MySqlClientProxy mysql = new MySqlClient.MySqlClientProxy("portal"))
                {
                    
                    var clients = mysql.DtQuery("SELECT * FROM clients");
                  
                    foreach (System.Data.DataRow row_ in clients.Rows)
                    {
                        // Every loaded client is marked active; status is not taken from the row.
                        ClientDbInfo tmp = new ClientDbInfo()
                        {
                            idx = row_.ToInt("idx", true),
                            clientId = row_.ToDbString("client_id"),
                            clientUid = row_.ToDbString("client_uid"),
                            databasename = row_.ToDbString("db_name"),
                            status = eStatus.IsActive
                        };

                        schemas.Add(tmp);
                    }
                }
            }
            catch 
            {

            }
        }

        /// <summary>
        /// Relies on each Base value already ending in ";", as CreateConnectionString leaves them.
        /// With url h, user u, port 3306, password p and database d, the result is
        /// "server=h;user=u;database=d;port=3306;password=p;".
        /// </summary>
        public static string CreateClientConnectionString(string db_)
        {
            return "server=" + BaseUrl +
                   "user=" + BaseUser +
                   "database=" + db_ +
                   ";port=" + BasePort +
                   "password=" + BasePassword;
        }

        /// <summary>
        /// Overwrites the shared Base values, so later CreateClientConnectionString calls for other
        /// databases reuse this element's server, user, port and password.
        /// </summary>
        static string CreateConnectionString(XElement client)
        {
            BaseUrl = client.Element("url").Value.ToString() + ";";
            BaseUser = client.Element("user").Value.ToString() + ";";
            BasePort = client.Element("port").Value.ToString() + ";";
            BasePassword = client.Element("password").Value.ToString() + ";";

            return CreateClientConnectionString(client.Element("database").Value.ToString());
        }

        /// <summary>
        /// List.Find returns the first match or null, so when keys are duplicated only the earliest
        /// loaded entry can be reached; the other lookups behave the same way.
        /// </summary>
        public static ClientDbInfo Get(int idx_)
        {
            return schemas.Find(s => s.idx == idx_);
        }

        public static ClientDbInfo Get(string client_)
        {
            return schemas.Find(s => s.clientId == client_);
        }

        public static ClientDbInfo FromUid(string clientUid_)
        {
           return schemas.Find(s => s.clientUid == clientUid_);
        }
    }
}
