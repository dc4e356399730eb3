using System;
using System.IO;
using System.Xml.Linq;
using MySqlConnector;

namespace MySqlClient
{
    /// <summary>
    /// Where the proxy finds the database: the &lt;db&gt; block of xQueryClient.xml in
    /// %ProgramData%\TorsaLor\xQueryClient (the file named by the environment variable
    /// XQUERYCLIENT instead, when set). Keys as in the product's other db blocks: url, port, user,
    /// password, database (the main xLab database), and portal, commonxlab (the names those two
    /// databases have on the server), attachments (the folder the attachment paths start in).
    /// A missing file or key takes the value for this machine.
    /// </summary>
    public static class ClientSettings
    {
        public static string Url { get; private set; } = "127.0.0.1";
        public static uint Port { get; private set; } = 3306;
        public static string User { get; private set; } = "xlab";
        public static string Password { get; private set; } = "xlab";
        public static string Database { get; private set; } = "xlab";
        public static string Portal { get; private set; } = "portal";
        public static string CommonXlab { get; private set; } = "commonxlab";
        public static string Attachments { get; private set; } = Path.GetPathRoot(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData));

        public static string FilePath =>
            Environment.GetEnvironmentVariable("XQUERYCLIENT")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TorsaLor", "xQueryClient", "xQueryClient.xml");

        static ClientSettings()
        {
            if (!File.Exists(FilePath)) return;
            XElement db = XElement.Load(FilePath).Element("db");
            if (db == null) return;
            Url = (string)db.Element("url") ?? Url;
            Port = (uint?)db.Element("port") ?? Port;
            User = (string)db.Element("user") ?? User;
            Password = (string)db.Element("password") ?? Password;
            Database = (string)db.Element("database") ?? Database;
            Portal = (string)db.Element("portal") ?? Portal;
            CommonXlab = (string)db.Element("commonxlab") ?? CommonXlab;
            Attachments = (string)db.Element("attachments") ?? Attachments;
        }

        /// <summary>
        /// The server's name of a database the code names: no name is the main database, "portal"
        /// and "commonxlab" are looked up, any other name (a web portal client's) is used as is.
        /// </summary>
        public static string DatabaseName(string name_)
        {
            if (string.IsNullOrEmpty(name_)) return Database;
            if (string.Equals(name_, "portal", StringComparison.OrdinalIgnoreCase)) return Portal;
            if (string.Equals(name_, "commonxlab", StringComparison.OrdinalIgnoreCase)) return CommonXlab;
            return name_;
        }

        public static string ConnectionString(string database_)
        {
            var csb = new MySqlConnectionStringBuilder
            {
                Server = Url,
                Port = Port,
                UserID = User,
                Password = Password,
                Database = DatabaseName(database_),
                AllowUserVariables = true,
                ConvertZeroDateTime = true,
            };
            return csb.ConnectionString;
        }
    }
}
