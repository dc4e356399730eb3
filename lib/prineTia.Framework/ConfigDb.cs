using System;
using Microsoft.Data.Sqlite;

namespace prineTia.Framework
{
    /// <summary>One row of a configuration database's info table.</summary>
    public class xInfo
    {
        public string name { get; set; }
        public string value { get; set; }
        public string description { get; set; }
    }

    /// <summary>
    /// A product's SQLite configuration database, opened once per process through the static
    /// OpenInstance/Instance pair of its own type T. Its table info(name, value, description)
    /// holds the product's settings, among them its identity "guid".
    /// </summary>
    public abstract class ConfigDbBase<T> where T : ConfigDbBase<T>, new()
    {
        public static T Instance { get; private set; }

        public static bool isInitialized { get { return Instance != null; } }

        /// <summary>Opens an existing database file; a missing file throws.</summary>
        public static void OpenInstance(string path_)
        {
            var db = new T();
            db.m_conn = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path_, Mode = SqliteOpenMode.ReadWrite }.ToString());
            db.m_conn.Open();
            db.Execute("CREATE TABLE IF NOT EXISTS info (name TEXT PRIMARY KEY, value TEXT, description TEXT)");
            Instance = db;
        }

        public static void CloseInstance()
        {
            if (Instance == null) return;
            Instance.m_conn.Dispose();
            Instance = null;
        }

        protected SqliteConnection m_conn;

        /// <summary>The info table as name/value pairs, read when asked for.</summary>
        public xParamDictionary Info
        {
            get
            {
                var info = new xParamDictionary();
                using (var cmd = new SqliteCommand("SELECT name, value FROM info", m_conn))
                using (var rdr = cmd.ExecuteReader())
                {
                    while (rdr.Read())
                        info[rdr.GetString(0)] = rdr.IsDBNull(1) ? null : rdr.GetString(1);
                }
                return info;
            }
        }

        public void InsertOrReplaceInfoParam(xInfo info_)
        {
            Execute("INSERT OR REPLACE INTO info (name, value, description) VALUES (@name, @value, @description)",
                info_.name, info_.value, info_.description);
        }

        /// <summary>Sets an info value, keeping its description.</summary>
        protected void SetInfo(string name_, string value_)
        {
            Execute("INSERT INTO info (name, value) VALUES (@name, @value) ON CONFLICT(name) DO UPDATE SET value = excluded.value",
                name_, value_);
        }

        private void Execute(string sql_, string name_ = null, string value_ = null, string description_ = null)
        {
            using (var cmd = new SqliteCommand(sql_, m_conn))
            {
                cmd.Parameters.AddWithValue("@name", (object)name_ ?? DBNull.Value);
                cmd.Parameters.AddWithValue("@value", (object)value_ ?? DBNull.Value);
                cmd.Parameters.AddWithValue("@description", (object)description_ ?? DBNull.Value);
                cmd.ExecuteNonQuery();
            }
        }
    }

    /// <summary>Configuration database of the prineTia services and of xDpiDirectPrint.</summary>
    public class ConfigDb : ConfigDbBase<ConfigDb>
    {
        public void UpdateInfoGuid(Guid guid_)
        {
            SetInfo("guid", guid_.ToString());
        }
    }

    /// <summary>Configuration database of xEmr, which also names the model the product runs.</summary>
    public class xEmrConfigDb : ConfigDbBase<xEmrConfigDb>
    {
        public void updateInfoGuid(Guid guid_)
        {
            SetInfo("guid", guid_.ToString());
        }

        public void updatexEmrModel(string model_)
        {
            SetInfo("model", model_);
        }
    }
}
