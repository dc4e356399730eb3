namespace MySqlClient
{
    /// <summary>
    /// The workstation's connection to the xLab server as xQueryClient.xml gives it: made once to
    /// prove the saved settings work, it throws when the server or its database does not answer.
    /// </summary>
    public class QueryClient
    {
        public QueryClient()
        {
            using (var proxy = new MySqlClientProxy())
                proxy.DtQuery("SELECT 1");
        }
    }
}
