/*
 * Runs one outgoing TCP connection, optionally wrapped in TLS, and reports every outcome through
 * an IClientSocketCallback on worker threads. ClientSocketParams carries the settings and also the
 * resolved Address between steps, so the order of calls matters. ResolveHost must be called first;
 * after OnDnsQueryComplete, Connect is called with the same params; after OnSocketConnected,
 * AsyncWrite and Disconnect can be used. m_client and m_stream are shared by the connect task, the
 * write tasks, the receive thread and Disconnect.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using prineTia.Framework;

namespace prineTia.Connector.ClientSocket
{
    /// <summary>Events of a <see cref="ClientSocket"/>; each arrives on a worker thread.</summary>
    public interface IClientSocketCallback
    {
        void OnSocketError(eTransportError error, string message);
        void OnDnsQueryComplete(ClientSocketParams socketParams);
        void OnSocketConnected(ClientSocketParams socketParams);
        void OnSocketClosed();
        void OnPacketSent(Guid packetUid);
        void OnDataReceived(byte[] data, int length);
    }

    /// <summary>
    /// Where and how to connect, from the keys host_name, port_number, use_tls,
    /// connect_try_count, connect_try_wait (ms), connect_timeout (ms) and dns_timeout (ms).
    /// </summary>
    public class ClientSocketParams
    {
        public string HostName;
        public int Port;
        public bool UseTls;
        public int ConnectTryCount;
        public int ConnectTryWait;
        public int ConnectTimeout;
        public int DnsTimeout;
        /// <summary>Set by ResolveHost.</summary>
        public IPAddress Address;

        /// <summary>
        /// port_number has no default here, while the other keys fall back to the defaults shown.
        /// </summary>
        public ClientSocketParams(xParamDictionary params_)
        {
            HostName = params_.ParamString("host_name", string.Empty);
            Port = params_.ParamInt("port_number");
            UseTls = params_.ParamBool("use_tls", "false");
            // Clamped so at least one attempt is made; for example, a connect_try_count of 0 or -5
            // becomes 1.
            ConnectTryCount = Math.Max(1, params_.ParamInt("connect_try_count", "1"));
            ConnectTryWait = params_.ParamInt("connect_try_wait", "1000");
            ConnectTimeout = params_.ParamInt("connect_timeout", "1000");
            DnsTimeout = params_.ParamInt("dns_timeout", "1000");
        }
    }

    /// <summary>
    /// One connection to a server. ResolveHost, Connect and AsyncWrite return at once and report
    /// through the callback; received bytes are handed on as they arrive.
    /// </summary>
    public class ClientSocket
    {
        private readonly IClientSocketCallback m_callback;
        private TcpClient m_client;
        private Stream m_stream;
        private readonly object m_writeLock = new object();

        public ClientSocket(IClientSocketCallback callback_)
        {
            m_callback = callback_;
        }

        public void ResolveHost(ClientSocketParams params_)
        {
            Task.Run(() =>
            {
                try
                {
                    // Only the wait is bounded; when DnsTimeout runs out, the lookup itself is
                    // abandoned rather than cancelled.
                    var lookup = Dns.GetHostAddressesAsync(params_.HostName);
                    // A timeout and an empty address list both end with DnsFailure, and
                    // OnDnsQueryComplete is not raised.
                    if (!lookup.Wait(params_.DnsTimeout) || lookup.Result.Length == 0)
                    {
                        m_callback.OnSocketError(eTransportError.DnsFailure, "Could not resolve " + params_.HostName);
                        return;
                    }
                    // Prefers the first IPv4 address; when there is none, the first address of any
                    // family is used.
                    params_.Address = Array.Find(lookup.Result, a => a.AddressFamily == AddressFamily.InterNetwork) ?? lookup.Result[0];
                }
                catch (Exception ex)
                {
                    // GetBaseException unwraps the AggregateException that Wait wraps around a
                    // lookup failure, so the message is the lookup's own.
                    m_callback.OnSocketError(eTransportError.DnsFailure, ex.GetBaseException().Message);
                    return;
                }
                m_callback.OnDnsQueryComplete(params_);
            });
        }

        /// <summary>
        /// Tries ConnectTryCount times, ConnectTryWait apart, each within ConnectTimeout; with
        /// UseTls the server's certificate must be valid for HostName.
        /// </summary>
        public void Connect(ClientSocketParams params_)
        {
            Task.Run(() =>
            {
                // Stays as the timeout text unless an attempt throws; after that, any later
                // timeouts still report the last exception's message.
                string lastError = "Connect timed out";
                for (int i = 0; i < params_.ConnectTryCount; i++)
                {
                    // Waits only between attempts. For example, 3 tries with a 1000 ms wait and
                    // timeout take at most 3 timeouts plus 2 waits, about 5 seconds.
                    if (i > 0) Thread.Sleep(params_.ConnectTryWait);
                    // Uses the Address set by ResolveHost, and a socket of the same address
                    // family.
                    var client = new TcpClient(params_.Address.AddressFamily);
                    try
                    {
                        if (!client.ConnectAsync(params_.Address, params_.Port).Wait(params_.ConnectTimeout))
                        {
                            // Closes the attempt that did not finish in time before the next one
                            // starts.
                            client.Close();
                            continue;
                        }
                    }
                    catch (Exception ex)
                    {
                        lastError = ex.GetBaseException().Message;
                        client.Close();
                        continue;
                    }
                    // Kept before TLS is tried, so a failed handshake can still close this client.
                    m_client = client;
                    m_stream = client.GetStream();
                    if (params_.UseTls)
                    {
                        try
                        {
                            var ssl = new SslStream(m_stream);
                            // Validates the server certificate against HostName. A failed
                            // handshake ends Connect with SslException, without any more attempts.
                            ssl.AuthenticateAsClient(params_.HostName);
                            // From here on, reads and writes go through the TLS stream instead of
                            // the raw network stream.
                            m_stream = ssl;
                        }
                        catch (Exception ex)
                        {
                            client.Close();
                            m_callback.OnSocketError(eTransportError.SslException, ex.GetBaseException().Message);
                            return;
                        }
                    }
                    m_callback.OnSocketConnected(params_);
                    // The stream is passed in, so the loop reads the same stream that writes use,
                    // TLS or not.
                    new Thread(ReceiveLoop) { IsBackground = true }.Start(m_stream);
                    return;
                }
                // Reached only when every attempt timed out or threw.
                m_callback.OnSocketError(eTransportError.TimedOut, lastError);
            });
        }

        public void AsyncWrite(Guid packetUid_, byte[] data_)
        {
            Task.Run(() =>
            {
                try
                {
                    // Each write runs on its own pool task. The lock keeps the bytes of two
                    // packets from interleaving, but the order in which the packets reach the
                    // stream is not tied to the order of the calls.
                    lock (m_writeLock)
                    {
                        m_stream.Write(data_, 0, data_.Length);
                        m_stream.Flush();
                    }
                    // Raised only after the write and flush returned.
                    m_callback.OnPacketSent(packetUid_);
                }
                catch (Exception ex)
                {
                    m_callback.OnSocketError(eTransportError.TransportServerIOFault, ex.GetBaseException().Message);
                }
            });
        }

        /// <summary>Closes the connection; notify_ also reports it through OnSocketClosed.</summary>
        public void Disconnect(bool notify_)
        {
            // m_client is cleared before the close, so the receive loop, whose read fails once the
            // socket closes, finds null and does not raise OnSocketClosed again. Whether the close
            // is reported is up to notify_.
            var client = m_client;
            m_client = null;
            if (client == null) return;
            client.Close();
            if (notify_) m_callback.OnSocketClosed();
        }

        private void ReceiveLoop(object stream_)
        {
            var stream = (Stream)stream_;
            // The same array is handed to OnDataReceived on every read. Only its first n bytes are
            // valid, and only until the callback returns, because the next read overwrites them.
            byte[] buffer = new byte[8192];
            try
            {
                int n;
                while ((n = stream.Read(buffer, 0, buffer.Length)) > 0)
                    m_callback.OnDataReceived(buffer, n);
            }
            catch (Exception)
            {
                // A read on a socket closed by Disconnect ends here as well.
            }
            // Reached when the peer closes (Read returns 0) or a read fails. OnSocketClosed is
            // raised here only if Disconnect has not already cleared m_client.
            if (m_client != null)
            {
                m_client = null;
                m_callback.OnSocketClosed();
            }
        }
    }
}
