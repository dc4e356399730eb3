using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CommonLib;
using xLab.Common;

namespace xLab
{
    /// <summary>
    /// The main window: the menu (built from table mainmenu for the user's group) on top, the
    /// status line at the bottom, and between them the screen the menu opened. Log Out (a menu
    /// entry of type F for dLogin) hides it and shows the login again.
    /// </summary>
    public class xLabMain : Form
    {
        private StartUp m_splash;
        private xMainMenu m_menu;
        private StatusLine m_statusLine;

        public xLabMain()
        {
            ClientSize = new Size(1024, 768);
            // Sized for the screens' 6x13 font, and scaled with them to the font it runs with.
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "xLabMain";
            Text = "xLab";
            StartPosition = FormStartPosition.CenterScreen;
            Load += new EventHandler(xLabMain_Load);
            ControlAdded += new ControlEventHandler(xLabMain_ControlAdded);
            QSCommonEnv.main = this;
        }

        private void xLabMain_Load(object sender, EventArgs e)
        {
            m_splash = new StartUp();
            m_splash.Show();
            m_splash.updateTextBox("Reading tables");
            Program.SetEnvironment();
            m_splash.Hide();
            if (!LogIn())
                return;
            if (File.Exists(Path.Combine(Application.StartupPath, "wyUpdate.exe")))
                new dUpdate(string.Empty).ShowDialog();
        }

        /// <summary>Shows the login; on success builds the menu and status line and opens the user's start-up screen.</summary>
        private bool LogIn()
        {
            using (dLogin login = new dLogin())
            {
                if (login.ShowDialog() != DialogResult.OK)
                {
                    Close();
                    return false;
                }
            }
            m_splash.Show();
            m_menu = new xMainMenu(this, m_splash) { Name = "xMainMenu", Dock = DockStyle.Top };
            m_menu.menuevent += new EventHandler<MenuEventArgs>(m_menu_menuevent);
            m_statusLine = new StatusLine { Name = "StatusLine", Dock = DockStyle.Bottom };
            QSCommonEnv.dSetStatus = m_statusLine.setStatus;
            QSCommonEnv.dRefreshStatus = m_statusLine.setupStatusLine;
            Controls.Add(m_menu);
            Controls.Add(m_statusLine);
            m_splash.Hide();
            if (QSCommonEnv.mStartupID > 0)
                m_menu.showForm(this, QSCommonEnv.mStartupID.Value);
            return true;
        }

        private void LogOut()
        {
            Hide();
            if (QSCommonEnv.targetFormInfo != null)
                Controls.Remove(QSCommonEnv.targetFormInfo.form);
            QSCommonEnv.targetFormInfo = null;
            m_menu.Dispose();
            m_statusLine.Dispose();
            if (LogIn())
                Show();
        }

        /// <summary>F entries: the form the menu made is shown beside this window.</summary>
        private void m_menu_menuevent(object sender, MenuEventArgs e)
        {
            // After the click has run its course, since the menu is replaced.
            if (e.form is dLogin)
                BeginInvoke(new Action(LogOut));
            else if (e.form != null)
                e.form.Show(this);
        }

        /// <summary>A screen the menu put on this form fills the space under the menu and is initialised.</summary>
        private void xLabMain_ControlAdded(object sender, ControlEventArgs e)
        {
            if (QSCommonEnv.targetFormInfo == null || e.Control != QSCommonEnv.targetFormInfo.form)
                return;
            e.Control.Dock = DockStyle.Fill;
            e.Control.BringToFront();
            // Mono sizes a strip with a grip (the screens' strips, Dock None) Padding.Left - 4 px short
            // of its items (its display area takes Padding.Left off twice), which leaves the last
            // item out (Placement None): its left padding is cut by what the items lack (nothing on
            // Windows), so it holds them as they come and go.
            foreach (ToolStrip strip in e.Control.Controls.OfType<ToolStrip>().Where(s => s.Dock == DockStyle.None))
            {
                Padding padding = strip.Padding;
                padding.Left -= strip.Items.Cast<ToolStripItem>().Where(i => i.Available).Sum(i => i.GetPreferredSize(Size.Empty).Width + i.Margin.Horizontal) - strip.DisplayRectangle.Width;
                if (padding.Left < strip.Padding.Left)
                    strip.Padding = padding;
            }
            (e.Control as IControlInit)?.InitControl();
        }
    }
}
