using System;
using System.Drawing;
using System.Windows.Forms;

namespace prineTia.Framework.UI
{
    /// <summary>
    /// Window of a service run interactively: shows each logged line; closing it ends the run.
    /// </summary>
    public class frmInteractiveMain : Form
    {
        private readonly TextBox m_log = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill, WordWrap = false };

        public frmInteractiveMain(xParamDictionary params_, Icon icon_)
        {
            Text = params_.ParamString("db-path", "prineTia");
            Icon = icon_;
            Size = new Size(800, 500);
            Controls.Add(m_log);
        }

        /// <summary>Logger callback; may be called from any thread.</summary>
        public void OnMessageLogged(string line_)
        {
            if (!IsHandleCreated) return;
            BeginInvoke((Action)(() => m_log.AppendText(line_ + Environment.NewLine)));
        }
    }
}
