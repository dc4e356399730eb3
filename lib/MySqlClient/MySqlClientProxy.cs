using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using MySqlConnector;
using prineTia.Framework;

namespace MySqlClient
{
    /// <summary>The binary data sent with a statement, bound to @DataBlob.</summary>
    public class ClientRequest
    {
        public byte[] BinaryBlob { get; set; }
    }

    /// <summary>
    /// One session on a database: parameters set with SetAndAdd/AddWithValue stay bound until
    /// ClearParameters and go to the server as parameters; a placeholder written next to a dot
    /// (@Db.@Table) stands for a database or table name and is put into the text, quoted.
    /// Insert, Update, Delete and NonQuery report a failed statement by their result (-1, false);
    /// DtQuery and GetScalar* throw.
    /// </summary>
    public class MySqlClientProxy : IDisposable
    {
        private readonly MySqlConnection m_Connection;
        private readonly Dictionary<string, object> m_Parameters = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public ClientRequest ClientRequest { get; } = new ClientRequest();

        /// <summary>The main xLab database.</summary>
        public MySqlClientProxy() : this(null)
        {
        }

        /// <summary>"portal", "commonxlab" or a web portal client's database.</summary>
        public MySqlClientProxy(string database_)
        {
            m_Connection = new MySqlConnection(ClientSettings.ConnectionString(database_));
        }

        /// <summary>Binds the value (on si when given) and returns the placeholder for the SQL text.</summary>
        public string SetAndAdd(string name, object id_, MySqlClientProxy si = null, eStringAfiOptions opt = eStringAfiOptions.None)
        {
            (si ?? this).AddWithValue(name, id_, opt);
            return name;
        }

        public void AddWithValue(string name, object value, eStringAfiOptions opt = eStringAfiOptions.None)
        {
            if (value is string text)
            {
                if (opt.HasFlag(eStringAfiOptions.Trim)) text = text.Trim();
                if (opt.HasFlag(eStringAfiOptions.TrimEnd)) text = text.TrimEnd();
                value = text.Length == 0 && opt.HasFlag(eStringAfiOptions.MakeNull) ? null : text;
            }
            else if (value == null && opt.HasFlag(eStringAfiOptions.DBEmpty))
            {
                value = string.Empty;
            }
            m_Parameters[name] = value;
        }

        public void ClearParameters()
        {
            m_Parameters.Clear();
        }

        public DataTable DtQuery(string sql)
        {
            var dt = new DataTable();
            using (var cmd = Command(sql))
            using (var adapter = new MySqlDataAdapter(cmd))
                adapter.Fill(dt);
            return dt;
        }

        /// <summary>The new row's auto-increment id, -1 when the statement fails.</summary>
        public int Insert(string sql)
        {
            try
            {
                using (var cmd = Command(sql))
                {
                    cmd.ExecuteNonQuery();
                    return (int)cmd.LastInsertedId;
                }
            }
            catch (MySqlException ex)
            {
                Trace.TraceError("Insert failed: " + ex.Message);
                return -1;
            }
        }

        public bool Update(string sql) => NonQuery(sql);

        public bool Delete(string sql) => NonQuery(sql);

        public bool NonQuery(string sql)
        {
            try
            {
                using (var cmd = Command(sql))
                    cmd.ExecuteNonQuery();
                return true;
            }
            catch (MySqlException ex)
            {
                Trace.TraceError("Statement failed: " + ex.Message);
                return false;
            }
        }

        /// <summary>A script of several statements, run as one.</summary>
        public bool ExecuteScript(string script_) => NonQuery(script_);

        /// <summary>The first column of the first row; -1 when there is no row or it is NULL.</summary>
        public int GetScalarInt(string sql)
        {
            using (var cmd = Command(sql))
            {
                object value = cmd.ExecuteScalar();
                return value == null || value is DBNull ? -1 : Convert.ToInt32(value);
            }
        }

        /// <summary>The first column of the first row; empty when there is no row or it is NULL.</summary>
        public string GetScalarString(string sql)
        {
            using (var cmd = Command(sql))
            {
                object value = cmd.ExecuteScalar();
                return value == null || value is DBNull ? string.Empty : Convert.ToString(value);
            }
        }

        /// <summary>Stores a file of the attachment store (a path like /ProgramData/TorsaLor/lfs/atts/...).</summary>
        public bool PushAttachment(string file, Stream stream)
        {
            try
            {
                string path = AttachmentPath(file);
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                using (var fs = File.Create(path))
                    stream.CopyTo(fs);
                return true;
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                Trace.TraceError("PushAttachment failed: " + ex.Message);
                return false;
            }
        }

        public byte[] PullAttachment(string file)
        {
            return File.ReadAllBytes(AttachmentPath(file));
        }

        public void Dispose()
        {
            m_Connection.Dispose();
        }

        private static string AttachmentPath(string file)
        {
            return Path.Combine(ClientSettings.Attachments, file.TrimStart('/', '\\'));
        }

        private MySqlCommand Command(string sql)
        {
            if (m_Connection.State != ConnectionState.Open)
                Open();
            var cmd = new MySqlCommand(sql, m_Connection);
            foreach (var p in m_Parameters)
            {
                if (p.Key.StartsWith("@"))
                    cmd.CommandText = Regex.Replace(cmd.CommandText, @"(?<=\.)" + Regex.Escape(p.Key) + @"\b|" + Regex.Escape(p.Key) + @"\b(?=\.)",
                        "`" + Convert.ToString(p.Value).Replace("`", "``") + "`", RegexOptions.IgnoreCase);
                cmd.Parameters.AddWithValue(p.Key, ParameterValue(p.Value));
            }
            if (ClientRequest.BinaryBlob != null)
                cmd.Parameters.AddWithValue("@DataBlob", ClientRequest.BinaryBlob);
            return cmd;
        }

        /// <summary>Values of a type the connector doesn't know go as their text.</summary>
        private static object ParameterValue(object value)
        {
            if (value == null) return DBNull.Value;
            if (value is IConvertible || value is byte[] || value is Guid || value is TimeSpan) return value;
            return value.ToString();
        }

        private void Open()
        {
            try
            {
                m_Connection.Open();
                ConnectionEvent.Raise(eConnectionEvent.ConnectionEstablished);
            }
            catch (MySqlException)
            {
                ConnectionEvent.Raise(eConnectionEvent.ConnectionLost);
                throw;
            }
        }
    }
}
