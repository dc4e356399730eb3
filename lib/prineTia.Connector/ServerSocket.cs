/*
 * Listens on one port and keeps each accepted TCP connection under a new resource Guid, reporting
 * everything through IServerSocketCallback. An accept thread registers clients in m_clients and
 * starts one receive thread per client. AsyncWrite looks a client up by Guid, and
 * DisconnectResource closes one. Each receive thread is the only place a connection leaves
 * m_clients and OnSocketClosed is raised, so every connection reports its close exactly once.
 */
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using prineTia.Framework;

namespace prineTia.Connector.ServerSocket
{
    /// <summary>Events of a <see cref="ServerSocket"/>; resourceUid names the connection.</summary>
    public interface IServerSocketCallback
    {
        void OnSocketError(Guid resourceUid, eTransportError error, string message);
        void OnClientConnected(Guid resourceUid);
        void OnSocketClosed(Guid resourceUid);
        void OnDataReceived(Guid resourceUid, byte[] data, int length);
        void OnPacketSent(Guid resourceUid, Guid packetUid);
    }

    /// <summary>Listening port (port_number) and most clients at once (connection_limit, -1 for any).</summary>
    public class ServerSocketParams
    {
        public int Port;
        public int ConnectionLimit;

        public ServerSocketParams(xParamDictionary params_)
        {
            Port = params_.ParamInt("port_number");
            // Defaults to -1, which means no limit; 0 turns every client away.
            ConnectionLimit = params_.ParamInt("connection_limit", "-1");
        }
    }

    /// <summary>
    /// Accepts clients on all addresses of the port; each connection gets a resource Guid, and
    /// its bytes are handed on as they arrive.
    /// </summary>
    public class ServerSocket
    {
        private readonly IServerSocketCallback m_callback;
        private readonly Logger m_log;
        /// <summary>
        /// Shared by the accept thread, the receive threads and the write tasks, which is why it is
        /// a concurrent dictionary.
        /// </summary>
        private readonly ConcurrentDictionary<Guid, TcpClient> m_clients = new ConcurrentDictionary<Guid, TcpClient>();
        private TcpListener m_listener;

        public ServerSocket(IServerSocketCallback callback_, Logger log_)
        {
            m_callback = callback_;
            m_log = log_;
        }

        public void BindAndListen(ServerSocketParams params_)
        {
            // IPAddress.Any accepts on every IPv4 interface of the machine.
            m_listener = new TcpListener(IPAddress.Any, params_.Port);
            // Start runs on the caller's thread, so a port already in use surfaces here, before
            // any thread is started.
            m_listener.Start();
            // Accepting runs on a background thread, so BindAndListen returns at once and the
            // thread does not keep the process alive.
            new Thread(() => AcceptLoop(params_)) { IsBackground = true }.Start();
        }

        public void AsyncWrite(Guid resourceUid_, Guid packetUid_, PacketBuffer packet_)
        {
            Task.Run(() =>
            {
                TcpClient client;
                // A Guid never issued, or one already removed by its receive loop, ends with
                // SocketClosed.
                if (!m_clients.TryGetValue(resourceUid_, out client))
                {
                    m_callback.OnSocketError(resourceUid_, eTransportError.SocketClosed, "No such connection");
                    return;
                }
                try
                {
                    var stream = client.GetStream();
                    // Locking on the client stops two writes to one connection from interleaving
                    // their bytes; writes to different connections do not wait for each other.
                    lock (client)
                        stream.Write(packet_.GetRangeCopy(0, packet_.Length), 0, packet_.Length);
                    m_callback.OnPacketSent(resourceUid_, packetUid_);
                }
                catch (Exception ex)
                {
                    m_callback.OnSocketError(resourceUid_, eTransportError.TransportServerIOFault, ex.GetBaseException().Message);
                }
            });
        }

        public void DisconnectResource(Guid resourceUid_)
        {
            TcpClient client;
            // Closing makes the receive loop's read end, and that loop then removes the entry and
            // reports the close.
            if (m_clients.TryGetValue(resourceUid_, out client))
                client.Close();
        }

        private void AcceptLoop(ServerSocketParams params_)
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = m_listener.AcceptTcpClient();
                }
                catch (Exception ex)
                {
                    // AcceptTcpClient throws once the listener stops, which ends the loop for
                    // good.
                    m_log?.Error("Listener stopped: " + ex.Message);
                    return;
                }
                // For example, with a limit of 2 and two clients connected, a third is accepted
                // and closed at once, without an event.
                if (params_.ConnectionLimit >= 0 && m_clients.Count >= params_.ConnectionLimit)
                {
                    client.Close();
                    continue;
                }
                Guid resource = Guid.NewGuid();
                // Registered before OnClientConnected, so the callback can already write to the
                // new resource.
                m_clients[resource] = client;
                m_callback.OnClientConnected(resource);
                new Thread(() => ReceiveLoop(resource, client)) { IsBackground = true }.Start();
            }
        }

        private void ReceiveLoop(Guid resourceUid_, TcpClient client_)
        {
            // One buffer per connection, reused for every read; only the first n bytes passed to
            // OnDataReceived are valid, and only until the callback returns.
            byte[] buffer = new byte[8192];
            try
            {
                var stream = client_.GetStream();
                int n;
                while ((n = stream.Read(buffer, 0, buffer.Length)) > 0)
                    m_callback.OnDataReceived(resourceUid_, buffer, n);
            }
            catch (Exception)
            {
                // A connection closed by DisconnectResource ends here as well.
            }
            TcpClient gone;
            // Removed before the close is reported, so a write made from OnSocketClosed already
            // finds no connection.
            m_clients.TryRemove(resourceUid_, out gone);
            client_.Close();
            m_callback.OnSocketClosed(resourceUid_);
        }
    }
}
