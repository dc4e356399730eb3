/*
 * Runs SQL on a connection string the caller passes in, opening one connection per call; errors
 * from the driver reach the caller.
 */
using System.Data;
using System.Threading.Tasks;
using MySqlConnector;

namespace MySql.Conn
{
    /// <summary>Statements on a connection string of the caller's; errors are thrown.</summary>
    public class MySqlCon
    {
        /// <summary>
        /// The data adapter opens and closes the connection itself during Fill, so no explicit Open
        /// is needed. An empty result gives an empty table.
        /// </summary>
        public static DataTable dtQuery(string cn_, string sql_)
        {
            var dt = new DataTable();
            using (var cn = new MySqlConnection(cn_))
            using (var adapter = new MySqlDataAdapter(sql_, cn))
                adapter.Fill(dt);
            return dt;
        }

        public Task<DataTable> DtQueryAsync(string cn_, string sql_)
        {
            // Runs the blocking query on a thread-pool thread, so the caller can await it.
            return Task.Run(() => dtQuery(cn_, sql_));
        }

        /// <summary>True when the statement matched a row.</summary>
        public async Task<bool> UpdateAsync(string cn_, string sql_)
        {
            using (var cn = new MySqlConnection(cn_))
            using (var cmd = new MySqlCommand(sql_, cn))
            {
                await cn.OpenAsync();
                // True when the driver reports more than zero rows, so a statement that matches
                // nothing returns false rather than throwing.
                return await cmd.ExecuteNonQueryAsync() > 0;
            }
        }
    }
}
