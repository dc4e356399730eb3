using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Threading;
using prineTia.Framework;
using xLab.Common;
using Xunit;

/// <summary>
/// Starts the SyncServer as the README does (mono-service) on a database made here and on its
/// settings file, the fixed one under CommonApplicationData (/usr/share under Mono): a folder
/// already there is moved aside and put back.
/// </summary>
public class SyncServerTests : IDisposable, IProvideLoggerContext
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

    public string CallerName => "EventClient";
    public string LogDirectory => "SyncServer";
    public LL MaxLogLevel => LL.Info;

    /// <summary>029's client of the SyncServer, addressed as the DBSYNC row addresses it.</summary>
    EventClient Client(int port) => new EventClient(new Logger(this), new DataServerDto { xds_guid = SyncGuid.ToString(), xds_ip = "127.0.0.1", xds_port = port.ToString() });

    [Fact]
    public void A_broadcast_of_one_logged_in_client_is_relayed_to_the_other()
    {
        int port = FreePort();
        Start("<SyncServer><uds><port>" + port + "</port></uds></SyncServer>");
        WaitForLog("Starting Connector for Listening on Port " + port);
        // A relayed RefreshModel runs the model's reload function, as BuildPersistent registers it.
        var refreshed = new BlockingCollection<kvPersistent>();
        BuildPersistent.s_ModelDict[kvPersistent.TESTGROUP] = () => { refreshed.Add(kvPersistent.TESTGROUP); return null; };
        Assert.True(Client(port).Login(kvKey.xLab, Guid.NewGuid(), "Lab B", 1, 60, true).Success);
        // The last client to connect holds QSCommonEnv.SyncSocket, which PersistentBroadcast sends on.
        QSCommonEnv.m_CurrentUidType = kvKey.xLab;
        QSCommonEnv.m_CurrentGuid = Guid.NewGuid();
        Assert.True(Client(port).Login(kvKey.xLab, QSCommonEnv.m_CurrentGuid, "Lab A", 1, 60, true).Success);

        PersistentBroadcast.Broadcast(kvPersistent.TESTGROUP);
        Assert.True(refreshed.TryTake(out _, 15000));
        // The seed has no DataServer row (XLABDS): that is logged and the sender stays connected.
        WaitForLog("DataServer not found");
        PersistentBroadcast.Broadcast(kvPersistent.TESTGROUP);
        Assert.True(refreshed.TryTake(out _, 15000));
        // The sender itself is skipped: each broadcast came back once.
        Assert.False(refreshed.TryTake(out _, 1000));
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
