using System.Collections.Generic;
using MySqlClient;
using prineTia.Framework;

namespace xLab.Common
{
    /// <summary>
    /// The servers of table xdataserver; the SyncServer (017) finds its own row (DBSYNC) and the
    /// DataServer's (XLABDS) among them.
    /// </summary>
    public static class DataServerModel
    {
        public static List<DataServerDto> Read()
        {
            using (var sql = new MySqlClientProxy())
            {
                return sql.DtQuery("SELECT * FROM xdataserver").ConvertToList<DataServerDto>();
            }
        }
    }
}
