using System.Security.Claims;
using System.Threading;
using MySqlConnector;

namespace WebPortal.Services
{
    /// <summary>
    /// What the steps of one order save share: the order, the client's open connection and
    /// transaction, the user, and the LORVOLIX client told about the result.
    /// </summary>
    public class SaveOperationBundle
    {
        public OrderContext Model { get; set; }
        public string ClientId { get; set; }
        public MySqlConnection ClientDb { get; set; }
        public MySqlTransaction ClientTxn { get; set; }
        public CancellationToken Token { get; set; }
        public ClaimsPrincipal User { get; set; }
        public LorvolixHttpClient Lorvolix { get; set; }
    }
}
