using System.Drawing;
using System.Windows.Forms;
using prineTia.Framework;

namespace xLab
{
    /// <summary>
    /// The splash shown while xLab reads its tables and builds the menu; each step is written
    /// into its text box. Owns the start's log (gs_log: TorsaLor\xLab\xLabStartUp.log).
    /// </summary>
    public class StartUp : Form, IProvideLoggerContext
    {
        public static Logger gs_log { get; private set; }

        private TextBox tb_Status;

        public StartUp()
        {
            if (gs_log == null)
                gs_log = new Logger(this);
            Label lbl_Title = new Label { Text = "xLab", Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Bold), Location = new Point(12, 12), AutoSize = true };
            tb_Status = new TextBox { Location = new Point(12, 48), Size = new Size(396, 20), ReadOnly = true, BorderStyle = BorderStyle.None, BackColor = Color.White };
            Controls.Add(lbl_Title);
            Controls.Add(tb_Status);
            BackColor = Color.White;
            ClientSize = new Size(420, 84);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Name = "StartUp";
            Text = "xLab";
        }

        public string CallerName { get { return "xLabStartUp"; } }
        public string LogDirectory { get { return "xLab"; } }
        public LL MaxLogLevel { get { return LL.Info; } }

        /// <summary>Shows the step at once; the menu build does not pump messages meanwhile.</summary>
        public void updateTextBox(string text_)
        {
            tb_Status.Text = text_;
            tb_Status.Refresh();
        }
    }
}
