using MySqlClient;
using prineTia.Framework;

namespace ReadQueryServerParameters
{
    /// <summary>
    /// The database the query server serves. The query server is not rebuilt: its clients reach
    /// MariaDB directly with MySqlClient's settings (xQueryClient.xml), so those are its parameters.
    /// </summary>
    public class ReadQueryServerParameters
    {
        /// <summary>url, port, user, password and database of the main database.</summary>
        public xParamDictionary ReadParameters()
        {
            return new xParamDictionary
            {
                { "url", ClientSettings.Url },
                { "port", ClientSettings.Port.ToString() },
                { "user", ClientSettings.User },
                { "password", ClientSettings.Password },
                { "database", ClientSettings.Database },
            };
        }
    }
}
