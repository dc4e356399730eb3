using System;

namespace MySqlClient
{
    public enum eConnectionEvent
    {
        ConnectionEstablished = 1,
        ConnectionLost = 2,
    }

    public class ConnectionEventArgs : EventArgs
    {
        public eConnectionEvent ConnectionStatus { get; set; }
    }

    /// <summary>
    /// Tells when the proxies' connection to the server comes up or goes away: raised on the first
    /// open that succeeds or fails, then each time that changes.
    /// </summary>
    public static class ConnectionEvent
    {
        private static eConnectionEvent? s_Last;

        public static event EventHandler<ConnectionEventArgs> ConnectionStatus;

        internal static void Raise(eConnectionEvent status_)
        {
            if (s_Last == status_) return;
            s_Last = status_;
            ConnectionStatus?.Invoke(null, new ConnectionEventArgs { ConnectionStatus = status_ });
        }
    }
}
