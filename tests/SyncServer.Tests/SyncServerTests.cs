using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Threading;
using prineTia.Connector.ClientSocket;
using prineTia.Framework;
using Xunit;

/// <summary>
/// Starts the SyncServer as the README does (mono-service) on a database made here and on its
/// settings file, the fixed one under CommonApplicationData (/usr/share under Mono): a folder
/// already there is moved aside and put back.
/// </summary>
public class SyncServerTests : IDisposable
{
    /// <summary>The DBSYNC row of db/xlab_seed.sql, the server a client's login is addressed to.</summary>
    static readonly Guid SyncGuid = Guid.Parse("0b7d4e2a-5c61-4f8e-b3a9-7e2d1c6f9a04");
    static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
    readonly string m_folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TorsaLor", "SyncServer");
    readonly string m_saved;
    readonly string m_db = "test_syncserver_" + Guid.NewGuid().ToString("N").Substring(0, 12);
    readonly string m_tmp = Path.Combine(Path.GetTempPath(), "syncserver-tests-" + Guid.NewGuid().ToString("N"));
    Process m_server;

    public SyncServerTests()
    {
        if (Directory.Exists(m_folder))
            Directory.Move(m_folder, m_saved = m_folder + ".saved-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(m_folder);
        Directory.CreateDirectory(m_tmp);
        Run("bash", Path.Combine(Bin, "..", "..", "..", "..", "db", "load.sh") + " --xlab " + m_db);
        File.WriteAllText(Path.Combine(m_tmp, "xQueryClient.xml"), "<xQueryClient><db><database>" + m_db + "</database></db></xQueryClient>");
    }

    public void Dispose()
    {
        if (m_server != null && !m_server.HasExited) m_server.Kill();
        m_server?.WaitForExit();
        Run("mariadb", "-h 127.0.0.1 -u xlab -pxlab -e \"DROP DATABASE " + m_db + "\"");
        Directory.Delete(m_tmp, true);
        Directory.Delete(m_folder, true);
        if (m_saved != null) Directory.Move(m_saved, m_folder);
    }

    static void Run(string file, string args)
    {
        using (var p = Process.Start(new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true }))
        {
            p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            Assert.Equal(0, p.ExitCode);
        }
    }

    void Start(string settings)
    {
        File.WriteAllText(Path.Combine(m_folder, "SyncServer.xml"), settings);
        var psi = new ProcessStartInfo("mono-service", "--no-daemon -l:" + Path.Combine(m_tmp, "lock") + " " + Path.Combine(Bin, "SyncServer.exe")) { UseShellExecute = false };
        psi.EnvironmentVariables["MONO_IOMAP"] = "all";
        psi.EnvironmentVariables["XQUERYCLIENT"] = Path.Combine(m_tmp, "xQueryClient.xml");
        m_server = Process.Start(psi);
    }

    /// <summary>The SyncServer's log once it holds the text.</summary>
    string WaitForLog(string text)
    {
        string file = Path.Combine(m_folder, "SyncServer.log"), log = "";
        for (int i = 0; i < 300 && !log.Contains(text); i++, Thread.Sleep(100))
            log = File.Exists(file) ? File.ReadAllText(file) : "";
        Assert.Contains(text, log);
        return log;
    }

    static int FreePort()
    {
        var l = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        l.Start();
        int port = ((System.Net.IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    /// <summary>
    /// Sends and reads what 029's EventClient does (Connect, Login, and PersistentBroadcast's
    /// message) through the same Connector types. To be replaced by EventClient once 029 builds.
    /// </summary>
    class Client : IClientSocketCallback
    {
        public readonly Guid Uid = Guid.NewGuid();
        readonly ClientSocket m_socket;
        readonly xWireParseState m_ps = new xWireParseState();
        readonly BlockingCollection<object> m_events = new BlockingCollection<object>();

        public Client(int port)
        {
            m_socket = new ClientSocket(this);
            m_socket.ResolveHost(new ClientSocketParams(new xParamDictionary { { "host_name", "127.0.0.1" }, { "port_number", port.ToString() }, { "connect_try_count", "3" }, { "connect_try_wait", "1000" }, { "connect_timeout", "1000" }, { "dns_timeout", "1000" }, { "use_tls", "false" } }));
        }

        public object Next()
        {
            object ev;
            Assert.True(m_events.TryTake(out ev, 15000));
            return ev;
        }

        public void Login(string name)
        {
            m_socket.AsyncWrite(Guid.NewGuid(), new xwmLogin { SendingEntityUidType = kvKey.xLab, SendingEntityUid = Uid, RecipientEntityUidType = kvKey.Server, RecipientEntityUid = SyncGuid, fWantAck = true, HeartbeatInterval = 60, SendingEntityName = name, FacilityUid = 1 }.Serialize());
        }

        public void Broadcast(kvPersistent model)
        {
            m_socket.AsyncWrite(Guid.NewGuid(), new xwmBroadCast { Command = kvCommandCode.CMD_V3_BROADCAST, Model = model, SendingEntityUidType = kvKey.xLab, SendingEntityUid = Uid }.Serialize());
        }

        public void OnSocketError(eTransportError error, string message) { m_events.Add(error); }
        public void OnDnsQueryComplete(ClientSocketParams socketParams) { m_socket.Connect(socketParams); }
        public void OnSocketConnected(ClientSocketParams socketParams) { m_events.Add("connected"); }
        public void OnSocketClosed() { m_events.Add("closed"); }
        public void OnPacketSent(Guid packetUid) { }

        public void OnDataReceived(byte[] data, int length)
        {
            m_ps.AppendData(data, length);
            if (m_ps.TryParseHeader()) m_events.Add(xWireMessageBase.Deserialize(m_ps));
        }
    }

    [Fact]
    public void A_broadcast_of_one_logged_in_client_is_relayed_to_the_other()
    {
        int port = FreePort();
        Start("<SyncServer><uds><port>" + port + "</port></uds></SyncServer>");
        WaitForLog("Starting Connector for Listening on Port " + port);
        var a = new Client(port);
        var b = new Client(port);
        Assert.Equal("connected", a.Next());
        Assert.Equal("connected", b.Next());
        a.Login("Lab A");
        Assert.IsType<xwmStatus>(a.Next());
        b.Login("Lab B");
        Assert.IsType<xwmStatus>(b.Next());

        a.Broadcast(kvPersistent.TESTGROUP);
        var relayed = Assert.IsType<xwmBroadCast>(b.Next());
        Assert.Equal(kvCommandCode.RefreshModel, relayed.Command);
        Assert.Equal(kvPersistent.TESTGROUP, relayed.Model);
        Assert.Equal(SyncGuid, relayed.SendingEntityUid);
        Assert.Equal(b.Uid, relayed.RecipientEntityUid);

        // The seed has no DataServer row (XLABDS): that is logged and the sender stays connected.
        WaitForLog("DataServer not found");
        a.Broadcast(kvPersistent.CONTAINER);
        Assert.Equal(kvPersistent.CONTAINER, Assert.IsType<xwmBroadCast>(b.Next()).Model);
    }

    [Fact]
    public void A_settings_file_without_a_port_is_logged_and_nothing_listens()
    {
        Start("<SyncServer><uds><log_level>Debug3</log_level></uds></SyncServer>");
        string log = WaitForLog("Execption: ");
        Assert.DoesNotContain("Starting Connector", log);
    }

    [Fact]
    public void A_port_in_use_is_logged_with_its_number()
    {
        var taken = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Any, 0);
        taken.Start();
        int port = ((System.Net.IPEndPoint)taken.LocalEndpoint).Port;
        Start("<SyncServer><uds><port>" + port + "</port></uds></SyncServer>");
        WaitForLog("Error opening Server Socket on port " + port);
        taken.Stop();
    }
}
