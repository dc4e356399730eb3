/*
 * Shows update progress as log lines in a rich text box and a progress bar, and copies every
 * logged line to a text file. Initialize must run first because it sets the log path; when the
 * given file does not exist, it creates a timestamped file in a logs folder under common
 * application data. Each public method invokes the optional updateControl callback after changing
 * the display, so the host can refresh.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace xUpdate.Framework
{
    public partial class xUpdateControl : UserControl
    {
        private string logFile { get; set; }
        /// <summary>
        /// Optional hook invoked after each display change; when null, no one is notified.
        /// </summary>
        public Action updateControl;

        public xUpdateControl()
        {
            InitializeComponent();
        }

        public void Initialize(string logfile_)
        {
            this.logFile = logfile_;
            progressBar.Visible = false;

            // A missing file is not created at the given path; a new timestamped file takes its
            // place.
            if (!File.Exists(this.logFile))
            {
                string commonAppData = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "torsalor", "xEmr", "logs");
                string fileName = "UpdateLog-" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".txt";

                if (!Directory.Exists(commonAppData))
                {
                    Directory.CreateDirectory(commonAppData);
                }

                this.logFile = Path.Combine(commonAppData, fileName);
                File.WriteAllText(this.logFile, "** Update Log File:  Created: " + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss" + Environment.NewLine));

                this.rtbAdd("    Log File " + fileName + " Created", false);
            }
        }

        /// <summary>
        /// Call Initialize first, since logFile is used here without a check.
        /// </summary>
        public void rtbAdd(string text_, bool error_ = false)
        {
            File.AppendAllText(this.logFile, text_ + Environment.NewLine);

            if (error_)
            {
                // Set before appending so the new text is red; the reset below restores the
                // default color for later text.
                this.rtb_progress.SelectionColor = Color.Red;
            }

            this.rtb_progress.AppendText(text_ + Environment.NewLine);

            this.rtb_progress.SelectionColor = this.rtb_progress.ForeColor;
            this.rtb_progress.ScrollToCaret();

            if (this.updateControl != null)
            {
                this.updateControl.Invoke();
            }
        }

        public void Clear()
        {
            this.rtb_progress.Clear();

            if (this.updateControl != null)
            {
                this.updateControl.Invoke();
            }
        }

        public void ResetProgress()
        {
            progressBar.Value = 0;
            progressBar.Visible = true;

            if (this.updateControl != null)
            {
                this.updateControl.Invoke();
            }
        }

        /// <summary>
        /// progressPercent must lie within the bar's default range of 0 to 100, or setting Value
        /// throws.
        /// </summary>
        public void IncProgress(int progressPercent)
        {
            progressBar.Value = progressPercent;
            // Refresh repaints the bar immediately rather than waiting for the next paint message.
            progressBar.Refresh();

            if (this.updateControl != null)
            {
                this.updateControl.Invoke();
            }
        }
    }
}
