using System;
using System.IO;
using System.Windows.Forms;
using ManagerTextStyle;

namespace LoggingAndProgress
{
    /// <summary>
    /// Progress of an installer step: lines in rtb_Progress (also written to the log file that
    /// createLogFile starts in m_LogFilePath) and steps on Pb. Calls may come from any thread.
    /// </summary>
    public class LogProg
    {
        public RichTextBox rtb_Progress;
        public ProgressBar Pb;
        public string m_LogFilePath;

        private string m_LogFile;
        private TextStyleManager m_tsm;

        /// <summary>Starts &lt;name&gt;-yyyyMMddHHmmss.txt in m_LogFilePath, creating the folder.</summary>
        public void createLogFile(string name_)
        {
            Directory.CreateDirectory(m_LogFilePath);
            m_LogFile = Path.Combine(m_LogFilePath, name_ + "-" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".txt");
        }

        /// <summary>Adds a line, in the error style when error_.</summary>
        public void rtbAdd(string text_, bool error_ = false)
        {
            rtbAdd(text_, error_ ? Styles.Error : Styles.Default);
        }

        public void rtbAdd(string text_, TextStyle style_)
        {
            if (m_LogFile != null)
                File.AppendAllText(m_LogFile, text_ + Environment.NewLine);
            OnUi(rtb_Progress, () =>
            {
                Styles.Apply(rtb_Progress, style_);
                rtb_Progress.AppendText(text_ + Environment.NewLine);
                rtb_Progress.ScrollToCaret();
            });
        }

        /// <summary>Starts over at 0 of max_ steps.</summary>
        public void ResetProgress(int max_)
        {
            OnUi(Pb, () => { Pb.Minimum = 0; Pb.Maximum = max_; Pb.Value = 0; });
        }

        public void IncProgress()
        {
            OnUi(Pb, () => Pb.Value = Math.Min(Pb.Value + 1, Pb.Maximum));
        }

        private TextStyleManager Styles
        {
            get { return m_tsm ?? (m_tsm = new TextStyleManager(rtb_Progress)); }
        }

        private static void OnUi(Control c_, Action a_)
        {
            if (c_.InvokeRequired)
                c_.Invoke(a_);
            else
                a_();
        }
    }
}
