/*
 * Tests how xLab starts and logs in. The main menu shows the top-level items granted to the user's
 * group, and logging out hides the main window behind dLogin. A start-up screen fills the main
 * window under the menu, and the status line opens the two log windows. The menu test changes the
 * group's grants and logs in again, so the menu is built anew from the tables.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using xLab;
using xLab.Common;
using Xunit;

[Collection("xLab")]
public class StartTests
{
    private readonly XLabSession m_xLab;

    public StartTests(XLabSession xLab_)
    {
        m_xLab = xLab_;
    }

    /// <summary>
    /// Texts of the top-level items of the main menu strip, in the order they are shown.
    /// </summary>
    private string[] MenuTexts() => m_xLab.Run(() => ((MenuStrip)m_xLab.Main.Controls["xMainMenu"].Controls["ts_MainMenu"]).Items.Cast<ToolStripItem>().Select(i => i.Text).ToArray());

    [Fact]
    public void AdminLogsInSeesTheMenuOfItsGroupAndLogsOut()
    {
        // Top-level items (m_Parent 0) granted to group 1, ordered by m_FormID and joined with
        // "|", so the expected order can be compared item by item.
        string[] granted = ((string)m_xLab.Scalar("SELECT GROUP_CONCAT(m_Text ORDER BY m_FormID SEPARATOR '|') FROM mainmenu JOIN xgrptomenu ON x_menu = m_id AND x_grp = 1 WHERE m_Parent = 0")).Split('|');
        Assert.Equal(granted, MenuTexts());
        Assert.Equal("ADMIN", m_xLab.Run(() => ((StatusStrip)m_xLab.Main.Controls["StatusLine"].Controls["StatusStrip"]).Items["tech"].Text));

        // The first click with no screen open.
        m_xLab.OpenMenu("Log Out");
        m_xLab.WaitFor<dLogin>();
        // The main window is hidden while the log-in dialog is up, and a wrong password is
        // refused.
        Assert.False(m_xLab.Run(() => m_xLab.Main.Visible));
        Assert.False(m_xLab.LogIn("admin", "wrong"));

        // As the next assertion shows, menu 4 is the Q.A item; the new log-in builds the menu
        // without it.
        m_xLab.Scalar("DELETE FROM xgrptomenu WHERE x_grp = 1 AND x_menu = 4");
        Assert.True(m_xLab.LogIn("admin", "admin"));
        Assert.Equal(granted.Where(t => t != "Q.A"), MenuTexts());
        // The user id of the signed-in admin, the same UID 1 the start-up test edits.
        Assert.Equal(1, QSCommonEnv.mUID);
    }

    [Fact]
    public void StartUpScreenIsShownUnderTheMenu()
    {
        // A screen of type C that is not an IControlInit: the user's start-up screen.
        m_xLab.Scalar("INSERT IGNORE INTO mainmenu (m_id, m_Text, m_Item, m_Type, m_Parent, m_FormID) VALUES (9001, 'Status', 'StatusLine', 'C', 1, 99)");
        m_xLab.Scalar("INSERT IGNORE INTO xgrptomenu (x_id, x_grp, x_menu) VALUES (9001, 1, 9001)");
        // Admin (UID 1) gets the new item as its start-up screen, which takes effect at the next
        // log-in.
        m_xLab.Scalar("UPDATE users SET ustartup = 9001 WHERE UID = 1");
        m_xLab.OpenMenu("Log Out");
        Assert.True(m_xLab.LogIn("admin", "admin"));

        Control screen = m_xLab.Screen;
        Assert.IsType<StatusLine>(screen);
        Assert.Same(m_xLab.Main, m_xLab.Run(() => screen.Parent));
        Assert.Equal(DockStyle.Fill, m_xLab.Run(() => screen.Dock));
        // The screen fills the main window yet must still start below the menu bar.
        Assert.True(m_xLab.Run(() => screen.Top >= m_xLab.Main.Controls["xMainMenu"].Bottom));

        // A click after a screen that has no isDirty.
        m_xLab.OpenMenu("Log Out");
        Assert.True(m_xLab.LogIn("admin", "admin"));
        // The start-up screen is cleared again so that later log-ins open no screen.
        m_xLab.Scalar("UPDATE users SET ustartup = NULL WHERE UID = 1");
    }

    [Fact]
    public void StatusLineOpensErrorLogAndDataServerLog()
    {
        ToolStripItemCollection items = m_xLab.Run(() => ((StatusStrip)m_xLab.Main.Controls["StatusLine"].Controls["StatusStrip"]).Items);
        // Posted, since each item opens a window, which WaitFor then finds.
        m_xLab.Post(() => items["Errors"].PerformClick());
        ErrorLog errorLog = m_xLab.WaitFor<ErrorLog>();
        m_xLab.Run(() => errorLog.Close());
        m_xLab.Post(() => items["DataServer"].PerformClick());
        DataServerLog dataServerLog = m_xLab.WaitFor<DataServerLog>();
        m_xLab.Run(() => dataServerLog.Close());
    }
}
