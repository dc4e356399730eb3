using System;
using System.Data;
using MySqlClient;
using MySqlConnector;

namespace xLabShared
{
    /// <summary>
    /// The older data access of the client: statements on the main xLab database through a
    /// MySqlClientProxy, with the values the caller added to command.Parameters bound to each one.
    /// Queries throw on an error; NonQuery answers false and InsertQuery -1.
    /// </summary>
    public class MySQLHelper
    {
        private MySqlClientProxy m_Proxy = new MySqlClientProxy();

        /// <summary>Holds the parameters of the next statements (command.Parameters.AddWithValue).</summary>
        public MySqlCommand command { get; } = new MySqlCommand();

        public DataTable dtQuery(string query_)
        {
            return Bound().DtQuery(query_);
        }

        /// <summary>Fills table tableName_ of ds_ with the rows of the query.</summary>
        public void dsQuery(string query_, DataSet ds_, string tableName_)
        {
            DataTable dt = dtQuery(query_);
            dt.TableName = tableName_;
            if (ds_.Tables.Contains(tableName_))
                ds_.Tables.Remove(tableName_);
            ds_.Tables.Add(dt);
        }

        public bool NonQuery(string query_)
        {
            return Bound().NonQuery(query_);
        }

        /// <summary>The new row's id, -1 when the insert fails.</summary>
        public int InsertQuery(string query_)
        {
            return Bound().Insert(query_);
        }

        /// <summary>The first column of the first row; -1 when there is none.</summary>
        public int getScalarInt(string query_)
        {
            return Bound().GetScalarInt(query_);
        }

        public string getScalarString(string query_)
        {
            return Bound().GetScalarString(query_);
        }

        public void Disconnect()
        {
            if (m_Proxy != null)
                m_Proxy.Dispose();
            m_Proxy = null;
        }

        private MySqlClientProxy Bound()
        {
            if (m_Proxy == null)
                m_Proxy = new MySqlClientProxy();
            m_Proxy.ClearParameters();
            foreach (MySqlParameter p in command.Parameters)
                m_Proxy.AddWithValue(p.ParameterName, p.Value);
            return m_Proxy;
        }
    }
}
