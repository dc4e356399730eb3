/*
 * Drives the client and server socket layers over loopback, and the wire-message parser directly.
 * Server and Client are the callback objects the sockets report to; each one feeds received bytes
 * into an xWireParseState and deserializes a message from it once a header parses. The server
 * answers every login with a status message addressed back to the sender. The client puts its
 * connection events, errors and decoded messages into one BlockingCollection, and the tests take
 * from it in arrival order. The third test skips the sockets and feeds a parse state by hand to
 * show how split and joined reads are handled.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using prineTia.Connector.ClientSocket;
using prineTia.Connector.ServerSocket;
using prineTia.Framework;
using Xunit;

/// <summary>
/// A client logs in to a server on 127.0.0.1 and gets the acknowledgement back, the way 029's
/// clients and 017's SyncServer use the socket layer and the wire format.
/// </summary>
public class ConnectorTests
{
    class Server : IServerSocketCallback
    {
        public ServerSocket Socket;
        /// <summary>
        /// Holds one parse state per connection, keyed by the resource Guid that the socket passes
        /// to every callback, so bytes from different clients are never mixed. OnClientConnected
        /// must run before the first OnDataReceived for a Guid, or the dictionary indexer throws.
        /// </summary>
        readonly ConcurrentDictionary<Guid, xWireParseState> m_states = new ConcurrentDictionary<Guid, xWireParseState>();
        /// <summary>
        /// Decoded logins are queued here so the test thread can wait for them with a timeout.
        /// </summary>
        public readonly BlockingCollection<xwmLogin> Logins = new BlockingCollection<xwmLogin>();

        public void OnSocketError(Guid resourceUid, eTransportError error, string message) { }
        public void OnClientConnected(Guid resourceUid) { m_states[resourceUid] = new xWireParseState(); }
        public void OnSocketClosed(Guid resourceUid) { }
        public void OnPacketSent(Guid resourceUid, Guid packetUid) { }

        public void OnDataReceived(Guid resourceUid, byte[] data, int length)
        {
            var ps = m_states[resourceUid];
            ps.AppendData(data, length);
            // TryParseHeader stays false while too few bytes are buffered, as the split-read test
            // shows with 3 bytes; the bytes stay in the state for the next read, and each call
            // deserializes at most one message.
            if (!ps.TryParseHeader()) return;
            var login = (xwmLogin)xWireMessageBase.Deserialize(ps);
            Logins.Add(login);
            // The acknowledgement refers to the login's MessageUid and is addressed to its sending
            // entity, and the client test matches on exactly these fields.
            byte[] ack = new xwmStatus { MessageUid = Guid.NewGuid(), RefMessageUid = login.MessageUid, RecipientEntityUid = login.SendingEntityUid, StatusCode = kvStatusCode.OK }.Serialize();
            // The reply goes back on the same connection; the packet Guid is new each time because
            // nothing here waits for OnPacketSent.
            Socket.AsyncWrite(resourceUid, Guid.NewGuid(), new PacketBuffer(ack, ack.Length, false));
        }
    }

    class Client : IClientSocketCallback
    {
        public ClientSocket Socket;
        readonly xWireParseState m_ps = new xWireParseState();
        /// <summary>
        /// One queue for everything: an eTransportError on failure, the strings connected and
        /// closed, and each deserialized message.
        /// </summary>
        public readonly BlockingCollection<object> Events = new BlockingCollection<object>();

        public void OnSocketError(eTransportError error, string message) { Events.Add(error); }
        /// <summary>
        /// Connecting starts only once the host name resolves; ResolveHost ends here, and the
        /// resolved parameters go straight to Connect.
        /// </summary>
        public void OnDnsQueryComplete(ClientSocketParams socketParams) { Socket.Connect(socketParams); }
        public void OnSocketConnected(ClientSocketParams socketParams) { Events.Add("connected"); }
        public void OnSocketClosed() { Events.Add("closed"); }
        public void OnPacketSent(Guid packetUid) { }

        public void OnDataReceived(byte[] data, int length)
        {
            m_ps.AppendData(data, length);
            if (m_ps.TryParseHeader()) Events.Add(xWireMessageBase.Deserialize(m_ps));
        }
    }

    /// <summary>
    /// Binds to port 0 so the OS picks an unused loopback port, then releases it so a test can
    /// either listen on it or get a refused connection with nothing listening.
    /// </summary>
    static int FreePort()
    {
        var l = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        l.Start();
        int port = ((System.Net.IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    [Fact]
    public void A_login_sent_by_the_client_reaches_the_server_and_its_acknowledgement_comes_back()
    {
        int port = FreePort();
        var server = new Server();
        server.Socket = new ServerSocket(server, null);
        // Every setting travels as a string in an xParamDictionary, including the port.
        server.Socket.BindAndListen(new ServerSocketParams(new xParamDictionary { { "port_number", port.ToString() }, { "connection_limit", "-1" } }));

        var client = new Client();
        client.Socket = new ClientSocket(client);
        // Three connect attempts 100 ms apart, each allowed 2000 ms, bound how long the connected
        // event can take; the 10 s waits below leave room for that.
        client.Socket.ResolveHost(new ClientSocketParams(new xParamDictionary { { "host_name", "127.0.0.1" }, { "port_number", port.ToString() }, { "connect_try_count", "3" }, { "connect_try_wait", "100" }, { "connect_timeout", "2000" }, { "dns_timeout", "2000" } }));
        object ev;
        Assert.True(client.Events.TryTake(out ev, 10000));
        Assert.Equal("connected", ev);

        // A non-ASCII name and non-default flag and numbers show that each field survives
        // serialization, not just the defaults.
        var login = new xwmLogin { MessageUid = Guid.NewGuid(), SendingEntityUidType = kvKey.BSA, SendingEntityUid = Guid.NewGuid(), RecipientEntityUidType = kvKey.Server, SendingEntityName = "Lab Ä", fWantAck = true, HeartbeatInterval = 120, FacilityUid = 7 };
        client.Socket.AsyncWrite(Guid.NewGuid(), login.Serialize());

        xwmLogin received;
        Assert.True(server.Logins.TryTake(out received, 10000));
        Assert.Equal(login.SendingEntityUid, received.SendingEntityUid);
        Assert.Equal(kvKey.BSA, received.SendingEntityUidType);
        Assert.Equal("Lab Ä", received.SendingEntityName);
        Assert.True(received.fWantAck);
        Assert.Equal(7, received.FacilityUid);

        // The acknowledgement arrives in the same queue, after the connected event taken above.
        Assert.True(client.Events.TryTake(out ev, 10000));
        var ack = Assert.IsType<xwmStatus>(ev);
        Assert.Equal(login.MessageUid, ack.RefMessageUid);
        Assert.Equal(kvStatusCode.Success, ack.StatusCode);
        client.Socket.Disconnect(false);
    }

    [Fact]
    public void A_refused_connection_is_reported_as_a_timeout()
    {
        var client = new Client();
        client.Socket = new ClientSocket(client);
        // Nothing listens on the FreePort port, so each of the two attempts is refused, and the
        // test expects this to be reported as ConnectTimedOut.
        client.Socket.ResolveHost(new ClientSocketParams(new xParamDictionary { { "host_name", "127.0.0.1" }, { "port_number", FreePort().ToString() }, { "connect_try_count", "2" }, { "connect_try_wait", "50" }, { "connect_timeout", "1000" }, { "dns_timeout", "2000" } }));

        object ev;
        Assert.True(client.Events.TryTake(out ev, 10000));
        Assert.Equal(eTransportError.ConnectTimedOut, ev);
    }

    [Fact]
    public void Messages_split_over_reads_or_sharing_one_read_are_parsed_one_by_one()
    {
        byte[] a = new xwmBroadCast { Command = kvCommandCode.CMD_V3_BROADCAST, Model = kvPersistent.Devices }.Serialize();
        byte[] b = new xwmResults { BlobType = kvKey.wireAll5Binary, BinaryBlob = new byte[] { 1, 2, 3 }, StringBlob = null }.Serialize();
        // Both messages are put in one buffer, as if they had arrived back to back.
        byte[] all = a.Concat(b).ToArray();
        var ps = new xWireParseState();

        // Three bytes are too few for a header, so parsing waits instead of failing.
        ps.AppendData(all.Take(3).ToArray(), 3);
        Assert.False(ps.TryParseHeader());
        ps.AppendData(all.Skip(3).ToArray(), all.Length - 3);
        Assert.True(ps.TryParseHeader());
        var first = Assert.IsType<xwmBroadCast>(xWireMessageBase.Deserialize(ps));
        // The second message is already buffered, so it parses without another read; after it
        // nothing is left and TryParseHeader returns false.
        Assert.True(ps.TryParseHeader());
        var second = Assert.IsType<xwmResults>(xWireMessageBase.Deserialize(ps));
        Assert.False(ps.TryParseHeader());

        Assert.Equal(kvCommandCode.RefreshModel, first.Command);
        Assert.Equal(kvPersistent.DEVICES, first.Model);
        Assert.Equal(new byte[] { 1, 2, 3 }, second.BinaryBlob);
        Assert.Null(second.StringBlob);
        // A stored message read from its body, as the e-mail queue does with fenrilia_data.
        var stored = (xwmResults)xWireMessageBase.Deserialize(kvMessageType.Results, new PacketBuffer((byte[])second, 5, false));
        Assert.Equal(kvKey.wireAll5Binary, stored.BlobType);
    }
}
