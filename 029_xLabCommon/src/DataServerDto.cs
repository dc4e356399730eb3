using xLab.Types;

namespace xLab.Common
{
    /// <summary>
    /// A row of table xdataserver: a server the clients connect to (the DataServer XLABDS, the
    /// SyncServer DBSYNC, ...), by name, guid, address and port.
    /// </summary>
    public class DataServerDto : xDataServerDto
    {
    }
}
