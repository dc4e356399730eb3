// XLabSession: xLab's real start for a test - its own database (db/load.sh --xlab test_xlab_<guid>,
// MySqlClient pointed at it through XQUERYCLIENT), Program.Main on an STA thread, logged in as
// admin/admin. Use it in a test project that references 028_xLab/xLab.csproj:
//   <Compile Include="..\xLab.Tests\XLabSession.cs" /> <Compile Include="..\TestDatabase.cs" />
//   [Collection("xLab")] public class MyTests { public MyTests(XLabSession s) { ... } }
// One session serves the whole test process (MySqlClient reads its settings once, the caches
// load once), so every class that uses it goes into collection "xLab". Run(...) runs code on
// the UI thread, Post(...) queues it (a click that opens a modal dialog), OpenMenu("Users")
// clicks the menu item of that text, Screen is the screen the menu shows, WaitFor<T>() finds an
// open form, Scalar(sql) queries the test database. Run the tests under
// MONO_IOMAP=all xvfb-run -a dotnet test ...; Dispose closes xLab and drops the database.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using MySqlConnector;
using xLab;
using xLab.Common;
using Xunit;

public sealed class XLabSession : IDisposable
{
    public readonly string Name = "test_xlab_" + Guid.NewGuid().ToString("N").Substring(0, 12);
    public readonly string Folder = Path.Combine(Path.GetTempPath(), "xlab-tests-" + Guid.NewGuid().ToString("N"));
    private readonly Thread m_ui;

    public XLabSession()
    {
        TestDatabase.Load(Name, Folder);
        // The seed lists the screens of every area; a build of some areas drops the rows of the
        // others, whose classes it lacks (the menu would stop on a "Build Menu Fault" box).
        foreach (var item in Rows("SELECT m_item FROM mainmenu WHERE m_item IS NOT NULL"))
            if (typeof(xLabMain).Assembly.GetType("xLab." + item) == null)
                Scalar($"DELETE FROM mainmenu WHERE BINARY m_item = '{item}'");
        prineTia.Framework.Logger.Options.FixedLogFile = Path.Combine(Folder, "xLab.log");
        m_ui = new Thread(() => typeof(xLabMain).Assembly.EntryPoint.Invoke(null, null));
        m_ui.SetApartmentState(ApartmentState.STA);
        m_ui.IsBackground = true;
        m_ui.Start();
        Until(() => Main != null && Main.IsHandleCreated);
        Assert.True(LogIn("admin", "admin"));
    }

    public Form Main => QSCommonEnv.main;
    public Control Screen => QSCommonEnv.targetFormInfo?.form;

    public void Run(Action action_) => Main.Invoke(action_);
    public T Run<T>(Func<T> func_) => (T)Main.Invoke(func_);
    public void Post(Action action_) => Main.BeginInvoke(action_);

    /// <summary>Fills the login form and presses OK; true when the main window opens, false when refused.</summary>
    public bool LogIn(string login_, string password_)
    {
        dLogin login = WaitFor<dLogin>();
        Run(() => { login.Controls["tb_Login"].Text = login_; login.Controls["tb_Password"].Text = password_; login.Controls["lbl_Message"].Text = ""; });
        Post(() => ((Button)login.Controls["btn_OK"]).PerformClick());
        bool? ok = null;
        Until(() => (ok = Run(() => Main.Visible && Main.Controls.ContainsKey("xMainMenu") ? true : login.Visible && login.Controls["lbl_Message"].Text != "" ? false : (bool?)null)) != null);
        return ok.Value;
    }

    /// <summary>Clicks the menu item with this text (it may open a modal dialog: find it with WaitFor).</summary>
    public void OpenMenu(string text_)
    {
        ToolStripItem item = Run(() => Find(((MenuStrip)Main.Controls["xMainMenu"].Controls["ts_MainMenu"]).Items, text_));
        Assert.True(item != null, "No menu item " + text_);
        Post(() => item.PerformClick());
        Run(() => { });
    }

    private static ToolStripItem Find(ToolStripItemCollection items_, string text_)
    {
        foreach (ToolStripMenuItem item in items_.OfType<ToolStripMenuItem>())
            if ((item.Text == text_ ? item : Find(item.DropDownItems, text_)) is ToolStripItem found)
                return found;
        return null;
    }

    /// <summary>The open, visible form of this type (waits for it up to 30 s).</summary>
    public T WaitFor<T>() where T : Form
    {
        T form = null;
        Until(() => (form = Run(() => Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible))) != null);
        return form;
    }

    public object Scalar(string sql_)
    {
        using (var cn = new MySqlConnection($"server=127.0.0.1;port=3306;uid=xlab;pwd=xlab;database={Name}"))
        using (var cmd = new MySqlCommand(sql_, cn))
        {
            cn.Open();
            return cmd.ExecuteScalar();
        }
    }

    public System.Collections.Generic.List<string> Rows(string sql_)
    {
        var rows = new System.Collections.Generic.List<string>();
        using (var cn = new MySqlConnection($"server=127.0.0.1;port=3306;uid=xlab;pwd=xlab;database={Name}"))
        using (var cmd = new MySqlCommand(sql_, cn))
        {
            cn.Open();
            using (var r = cmd.ExecuteReader())
                while (r.Read()) rows.Add(Convert.ToString(r[0]));
        }
        return rows;
    }

    public static void Until(Func<bool> done_)
    {
        for (int i = 0; !done_(); i++)
        {
            Assert.True(i < 300, "xLab did not get there in 30 s");
            Thread.Sleep(100);
        }
    }

    public void Dispose()
    {
        Post(Application.Exit);
        m_ui.Join(10000);
        Scalar($"DROP DATABASE IF EXISTS {Name}");
        Directory.Delete(Folder, true);
    }
}

[CollectionDefinition("xLab")]
public class XLabCollection : ICollectionFixture<XLabSession>
{
}
