using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using MySqlConnector;
using Xunit;

[CollectionDefinition("installers")]
public class InstallersCollection : ICollectionFixture<PrivateDb>
{
}

/// <summary>
/// A MariaDB server of the tests' own (its own data folder and port; no grant tables, so 034's
/// account, xLab with the password its code names, needs no user) with the xLab database loaded
/// from db/. The installers name the database xLab (034) or take the default one (012's
/// xQueryClient.xml), so they get a server rather than a database of their own.
/// </summary>
public sealed class PrivateDb : IDisposable
{
    public readonly int Port = FreePort();
    readonly string m_dir = Path.Combine(Path.GetTempPath(), "installers-db-" + Guid.NewGuid().ToString("N"));
    readonly Process m_server;

    public PrivateDb()
    {
        Run("mariadb-install-db", $"--no-defaults --datadir={m_dir} --user=root --skip-test-db --auth-root-authentication-method=normal");
        m_server = Process.Start(new ProcessStartInfo("/usr/sbin/mariadbd", $"--no-defaults --datadir={m_dir} --port={Port} --bind-address=127.0.0.1 " +
            $"--socket={m_dir}/sock --pid-file={m_dir}/pid --log-error={m_dir}/err.log --skip-grant-tables --lower-case-table-names=1 " +
            "--sql-mode=NO_ENGINE_SUBSTITUTION --user=root") { UseShellExecute = false });
        Wait(() => { try { Scalar("SELECT 1", ""); return true; } catch (MySqlException) { return false; } });
        var load = new ProcessStartInfo("bash", $"{TestDatabase.Root}/db/load.sh --xlab xlab") { UseShellExecute = false };
        load.EnvironmentVariables["DB_PORT"] = Port.ToString();
        Run(load);
    }

    public object Scalar(string sql, string db = "xlab")
    {
        using (var cn = new MySqlConnection($"server=127.0.0.1;port={Port};uid=test;database={db}"))
        using (var cmd = new MySqlCommand(sql, cn))
        {
            cn.Open();
            return cmd.ExecuteScalar();
        }
    }

    public static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    public static void Wait(Func<bool> done)
    {
        for (int i = 0; i < 600 && !done(); i++) Thread.Sleep(100);
        Assert.True(done(), "timed out");
    }

    static void Run(string exe, string args) => Run(new ProcessStartInfo(exe, args) { UseShellExecute = false, RedirectStandardOutput = true });

    static void Run(ProcessStartInfo psi)
    {
        using (var p = Process.Start(psi))
        {
            if (psi.RedirectStandardOutput) p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            Assert.Equal(0, p.ExitCode);
        }
    }

    public void Dispose()
    {
        m_server.Kill();
        m_server.WaitForExit();
        Directory.Delete(m_dir, true);
    }
}

/// <summary>
/// The fixed folders an installer insists on (under CommonApplicationData, /usr/share under Mono):
/// each is emptied for the test, what was there is moved aside and put back on Dispose; folders
/// above them made here go again while empty (other programs share them).
/// </summary>
public sealed class FixedFolders : IDisposable
{
    static readonly string TorsaLor = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TorsaLor");
    readonly List<KeyValuePair<string, string>> m_saved = new List<KeyValuePair<string, string>>();
    readonly List<string> m_made = new List<string>();

    public FixedFolders(params string[] names)
    {
        foreach (string name in names)
        {
            string path = this[name], saved = null;
            for (string up = Path.GetDirectoryName(path); up.Length >= TorsaLor.Length; up = Path.GetDirectoryName(up))
                if (!Directory.Exists(up) && !m_made.Contains(up)) m_made.Add(up);
            if (Directory.Exists(path)) Directory.Move(path, saved = path + ".saved-" + Guid.NewGuid().ToString("N"));
            m_saved.Add(new KeyValuePair<string, string>(path, saved));
        }
    }

    public string this[string name] => Path.Combine(TorsaLor, name);

    public void Dispose()
    {
        foreach (var folder in m_saved)
        {
            if (Directory.Exists(folder.Key)) Directory.Delete(folder.Key, true);
            if (folder.Value != null) Directory.Move(folder.Value, folder.Key);
        }
        foreach (string up in m_made.OrderByDescending(d => d.Length))
            if (Directory.Exists(up) && Directory.GetFileSystemEntries(up).Length == 0) Directory.Delete(up);
    }
}

/// <summary>
/// Runs a form's program from its Main on the tests' one UI thread (Mono's WinForms posts every
/// await's continuation to the first thread that had one); the test acts on the form's
/// controls, found by name, on that thread, and clicks them where they show.
/// </summary>
public sealed class RunningForm : IDisposable
{
    static readonly BlockingCollection<Action> s_work = new BlockingCollection<Action>();
    public readonly Form Form;
    readonly ManualResetEventSlim m_ended = new ManualResetEventSlim();

    static RunningForm()
    {
        var ui = new Thread(() => { foreach (Action run in s_work.GetConsumingEnumerable()) run(); }) { IsBackground = true };
        ui.SetApartmentState(ApartmentState.STA);
        ui.Start();
    }

    public RunningForm(Type formType)
    {
        // The form is taken once its thread is idle with it shown: Load and Shown have run.
        var before = Application.OpenForms.Cast<Form>().ToList();
        Form found = null;
        EventHandler idle = (s, e) => found = found ?? Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType() == formType && !before.Contains(f) && f.Visible);
        s_work.Add(() =>
        {
            Application.Idle += idle;
            try { formType.Assembly.EntryPoint.Invoke(null, null); }
            catch (Exception) { }
            Application.Idle -= idle;
            m_ended.Set();
        });
        PrivateDb.Wait(() => found != null);
        Form = found;
    }

    public T Get<T>(string name) where T : Control => (T)Form.Controls.Find(name, true).Single();

    /// <summary>Clicks the control where it shows, as a user does.</summary>
    public void Click(string name) => On(() => UserClick.Aim(Get<Control>(name))());

    public T On<T>(Func<T> act) => (T)Form.Invoke(act);

    public void On(Action act) => Form.Invoke(act);

    /// <summary>Waits until the condition, read on the UI thread, holds.</summary>
    public void Until(Func<bool> condition) => PrivateDb.Wait(() => On(condition));

    public void Dispose()
    {
        On(Form.Close);
        m_ended.Wait(TimeSpan.FromSeconds(30));
    }
}
