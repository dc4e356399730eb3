using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using MySqlConnector;
using Xunit;

/// <summary>
/// What the updaters need around them: their own main database (through XQUERYCLIENT), an update
/// server on 127.0.0.1 (python3 -m http.server, through XUPDATE_URL) serving the files the tests
/// give Serve, a working folder for their relative "C:\Program Files" paths (Mono opens such a
/// path as one folder named "C:\Program Files" but creates folders for it as "C:/Program Files":
/// a link joins the two), the account their code names (xLab, with the passwords written in the
/// code of 027, 015 and 014), the registered MYSQL_TORSALOR service (Mono keeps the registry in
/// files). What they leave under CommonApplicationData is removed.
/// </summary>
public sealed class UpdaterEnv : IDisposable
{
    public const string ServiceKey = @"SYSTEM\CurrentControlSet\Services\MYSQL_TORSALOR";
    public static readonly string Common = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
    public static readonly string TorsaLor = Path.Combine(Common, "TorsaLor");
    static readonly string[] Leftovers = { Path.Combine(Common, "torsalor"), Path.Combine(Common, "xLabDataBackup"), Path.Combine(Common, "xLabProgramBackup") };

    public readonly string Db = "test_updaters_" + Guid.NewGuid().ToString("N").Substring(0, 12);
    public readonly string Work = Path.Combine(Path.GetTempPath(), "updaters-tests-" + Guid.NewGuid().ToString("N"));
    public readonly DateTime Modified = DateTime.UtcNow.AddHours(-1);
    public string ProgramFiles => Path.Combine(Work, "C:", "Program Files", "TorsaLor");

    readonly int m_port;
    Process m_server;
    readonly HashSet<string> m_before;
    readonly bool m_hadUser, m_hadService;

    public UpdaterEnv()
    {
        Directory.CreateDirectory(TorsaLor);
        m_before = new HashSet<string>(Directory.GetFileSystemEntries(TorsaLor).Concat(Leftovers.Where(Directory.Exists)));
        Directory.CreateDirectory(Work);
        Environment.CurrentDirectory = Work;
        Directory.CreateDirectory(ProgramFiles);
        using (Process ln = Process.Start(new ProcessStartInfo("ln", "-s \"C:/Program Files\" \"C:\\Program Files\"") { UseShellExecute = false }))
            ln.WaitForExit();
        File.WriteAllText(Path.Combine(Work, "xQueryClient.xml"), $"<xQueryClient><db><url>127.0.0.1</url><port>3306</port><user>xlab</user><password>xlab</password><database>{Db}</database></db></xQueryClient>");
        Environment.SetEnvironmentVariable("XQUERYCLIENT", Path.Combine(Work, "xQueryClient.xml"));
        Exec($"CREATE DATABASE {Db}; CREATE TABLE {Db}.versions LIKE xlab.versions");

        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        m_port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        Environment.SetEnvironmentVariable("XUPDATE_URL", $"http://127.0.0.1:{m_port}/downloads/");
        Directory.CreateDirectory(Path.Combine(Work, "srv"));
        Listen();

        m_hadUser = Scalar("SELECT COUNT(*) FROM mysql.user WHERE User = 'xLab' AND Host = 'localhost'").ToString() != "0";
        Exec("CREATE USER IF NOT EXISTS 'xLab'@'localhost'; ALTER USER 'xLab'@'localhost' IDENTIFIED VIA mysql_native_password USING PASSWORD('<db-password>')" +
             " OR mysql_native_password USING PASSWORD('YOUR_DB_PASSWORD') OR mysql_native_password USING PASSWORD('YOUR_PASSWORD'); GRANT ALL PRIVILEGES ON *.* TO 'xLab'@'localhost'");
        m_hadService = Registry.LocalMachine.OpenSubKey(ServiceKey) != null;
        Registry.LocalMachine.CreateSubKey(ServiceKey).Close();
    }

    void Listen()
    {
        m_server = Process.Start(new ProcessStartInfo("python3", $"-m http.server {m_port} --bind 127.0.0.1 --directory \"{Path.Combine(Work, "srv")}\"")
        {
            UseShellExecute = false,
            RedirectStandardError = true,
        });
        m_server.BeginErrorReadLine();
        for (int i = 0; i < 100; i++)
        {
            try
            {
                using (new TcpClient("127.0.0.1", m_port))
                    return;
            }
            catch (SocketException)
            {
                Thread.Sleep(100);
            }
        }
    }

    /// <summary>Puts a file on the update server, dated an hour ago.</summary>
    public void Serve(string path_, byte[] body_)
    {
        string file = Path.Combine(Work, "srv", "downloads", path_);
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.WriteAllBytes(file, body_);
        File.SetLastWriteTimeUtc(file, Modified);
    }

    /// <summary>Stops the update server until the result is disposed.</summary>
    public IDisposable ServerDown()
    {
        m_server.Kill();
        m_server.WaitForExit();
        return new Undo(Listen);
    }

    sealed class Undo : IDisposable
    {
        readonly Action m_a;
        public Undo(Action a_) { m_a = a_; }
        public void Dispose() { m_a(); }
    }

    public static byte[] Zip(params string[] namesAndTexts)
    {
        var ms = new MemoryStream();
        using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
            for (int i = 0; i < namesAndTexts.Length; i += 2)
                using (var w = new StreamWriter(zip.CreateEntry(namesAndTexts[i]).Open()))
                    w.Write(namesAndTexts[i + 1]);
        return ms.ToArray();
    }

    public static void Write(string path_, string text_)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path_));
        File.WriteAllText(path_, text_);
    }

    public static void Exec(string sql)
    {
        using (var cn = new MySqlConnection("server=127.0.0.1;port=3306;uid=xlab;pwd=xlab;AllowUserVariables=true"))
        using (var cmd = new MySqlCommand(sql, cn))
        {
            cn.Open();
            cmd.ExecuteNonQuery();
        }
    }

    public static object Scalar(string sql)
    {
        using (var cn = new MySqlConnection("server=127.0.0.1;port=3306;uid=xlab;pwd=xlab"))
        using (var cmd = new MySqlCommand(sql, cn))
        {
            cn.Open();
            return cmd.ExecuteScalar();
        }
    }

    public void Dispose()
    {
        m_server.Kill();
        m_server.WaitForExit();
        if (!m_hadService) Registry.LocalMachine.DeleteSubKeyTree(ServiceKey);
        if (!m_hadUser) Exec("DROP USER 'xLab'@'localhost'");
        Exec($"DROP DATABASE IF EXISTS {Db}");
        Environment.CurrentDirectory = Path.GetTempPath();
        Directory.Delete(Work, true);
        foreach (string entry in Directory.GetFileSystemEntries(TorsaLor).Concat(Leftovers.Where(Directory.Exists)).Where(e => !m_before.Contains(e)))
        {
            if (Directory.Exists(entry)) Directory.Delete(entry, true);
            else File.Delete(entry);
        }
    }
}

[CollectionDefinition("updaters")]
public class UpdatersCollection : ICollectionFixture<UpdaterEnv>
{
}

/// <summary>
/// The one UI thread the programs run on, one after another: Mono's WinForms posts every await
/// continuation to the first thread that ran a form, so a second UI thread would never resume.
/// </summary>
static class UiThread
{
    static readonly BlockingCollection<Action> s_jobs = new BlockingCollection<Action>();

    static UiThread()
    {
        var ui = new Thread(() => { foreach (Action job in s_jobs.GetConsumingEnumerable()) job(); }) { IsBackground = true };
        ui.SetApartmentState(ApartmentState.STA);
        ui.Start();
    }

    public static void Run(Action job_) => s_jobs.Add(job_);

    /// <summary>Runs the job on the UI thread, as a program's own control would be used, and rethrows what it threw.</summary>
    public static void Call(Action job_)
    {
        Exception error = null;
        using (var done = new ManualResetEventSlim())
        {
            Run(() => { try { job_(); } catch (Exception e) { error = e; } finally { done.Set(); } });
            done.Wait();
        }
        if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
    }
}

/// <summary>A program started by its own Main on the UI thread, as the process would run it.</summary>
public sealed class App<T> : IDisposable where T : Form
{
    readonly ManualResetEventSlim m_ended = new ManualResetEventSlim();
    public T Form;
    public object ExitCode;

    public App(Type program_, params string[] args_)
    {
        MethodInfo main = program_.GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
        UiThread.Run(() =>
        {
            try
            {
                ExitCode = main.Invoke(null, main.GetParameters().Length == 0 ? null : new object[] { args_ });
            }
            finally
            {
                m_ended.Set();
            }
        });
        for (int i = 0; i < 600 && Form == null; i++)
        {
            Thread.Sleep(100);
            Form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.IsHandleCreated && f.Visible);
        }
        Assert.NotNull(Form);
        // Shown is posted after the form is made visible: these two calls queue behind it.
        Form.Invoke((Action)(() => { }));
        Form.Invoke((Action)(() => { }));
    }

    public TField F<TField>(string name_) =>
        (TField)typeof(T).GetField(name_, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(Form);

    public TResult On<TResult>(Func<TResult> f_) => (TResult)Form.Invoke(f_);

    /// <summary>Clicks the button where it shows, as a user does.</summary>
    public void Click(string button_) => Form.Invoke((Action)(() => UserClick.Aim(F<Button>(button_))()));

    public string Text(string box_) => On(() => F<Control>(box_).Text);

    /// <summary>Waits until the condition holds on the UI thread; false after the time is up.</summary>
    public bool WaitFor(Func<bool> condition_, int seconds_ = 120)
    {
        for (int i = 0; i < seconds_ * 5; i++)
        {
            if (On(condition_)) return true;
            Thread.Sleep(200);
        }
        return false;
    }

    /// <summary>Closes the form if it is still open and returns what Main returned.</summary>
    public object Exit()
    {
        if (!m_ended.IsSet && !Form.IsDisposed)
            Form.BeginInvoke((Action)Form.Close);
        Assert.True(m_ended.Wait(TimeSpan.FromSeconds(60)));
        return ExitCode;
    }

    public void Dispose()
    {
        if (!m_ended.IsSet) Exit();
    }
}
