using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;
using MySqlConnector;

namespace WebPortal.Services
{
    /// <summary>
    /// Connections to the portal's databases, from the ApiDb section: portal, xlab, and
    /// client_prefix, whose database name is the prefix of each client's database ("cl" + id).
    /// A section's "server" value, when given, replaces the server of its connection string.
    /// </summary>
    public class ApiDatabase
    {
        private readonly IConfiguration apiDb;

        /// <summary>
        /// The section is read at each connection, so values decrypted after start are used.
        /// </summary>
        public ApiDatabase(IConfiguration apiDb_)
        {
            apiDb = apiDb_;
        }

        private string ConnectionString(string name_)
        {
            var section = apiDb.GetSection(name_);
            var csb = new MySqlConnectionStringBuilder(section["cn"]);
            if (!string.IsNullOrWhiteSpace(section["server"]))
                csb.Server = section["server"];
            return csb.ConnectionString;
        }

        public MySqlConnection Portal => new MySqlConnection(ConnectionString("portal"));

        public MySqlConnection xLab => new MySqlConnection(ConnectionString("xlab"));

        public MySqlConnection Client(string clientId_)
        {
            var csb = new MySqlConnectionStringBuilder(ConnectionString("client_prefix"));
            csb.Database += clientId_;
            return new MySqlConnection(csb.ConnectionString);
        }

        /// <summary>
        /// Runs work_ in one transaction of the client's database and commits it; returns null on
        /// success, else the exception (the transaction is then rolled back).
        /// </summary>
        public async Task<Exception> ClientTransaction(string clientId_, Func<MySqlConnection, MySqlTransaction, CancellationToken, Task> work_)
        {
            try
            {
                using var db = Client(clientId_);
                await db.OpenAsync();
                using var txn = await db.BeginTransactionAsync();
                await work_(db, txn, CancellationToken.None);
                await txn.CommitAsync();
                return null;
            }
            catch (Exception ex)
            {
                return ex;
            }
        }
    }
}
