namespace prineTia.Framework
{
    /// <summary>Type byte at the head of every wire message.</summary>
    public enum kvMessageType : byte
    {
        Unknown = 0,
        Login = 1,
        Status = 2,
        StatusReport = 3,
        BroadCast = 4,
        Version = 5,
        Heartbeat = 6,
        Results = 7,
        Order = 8,
        OutboundOrder = 9,
        Email = 10,
        PortalResults = 11,
        WebPortalReport = 12,
        WebPortalInit = 13,
        InfoResponse = 14,
    }

    /// <summary>Outcome carried by status messages; the names of one outcome share its value.</summary>
    public enum kvStatusCode
    {
        OK = 0, Success = OK, ACCEPTED = OK, statAll5Normal = OK,
        Error = 1, Failure = Error,
    }

    /// <summary>What a broadcast asks its receivers to do.</summary>
    public enum kvCommandCode
    {
        /// <summary>Reload the persistent model the broadcast names.</summary>
        UPDATE = 1, RefreshModel = UPDATE, NewModel = UPDATE, CMD_V3_BROADCAST = UPDATE,
        Connect = 2,
    }

    /// <summary>Failures a socket reports to its callback; the names of one failure share its value.</summary>
    public enum eTransportError
    {
        TimedOut = 1, ConnectTimedOut = TimedOut, ConnectTimeout = TimedOut, TransportConnectTimeout = TimedOut,
        DnsFailure = 2, DnsResolveFailed = DnsFailure, NoSuchHost = DnsFailure, TransportInvalidHost = DnsFailure,
        SslException = 3, TransportTlsHandshake = SslException,
        SocketClosed = 4, HostClosed = SocketClosed,
        TransportServerIOFault = 5,
    }
}
