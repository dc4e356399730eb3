/*
 * Downloads and unpacks an updater package, then runs the extracted executable and reports how it
 * ended. Form1_Shown fixes the log file and folder paths before any button can be used. Start
 * queues one download item and awaits DownloadUnZipAsync, which drains the queue by downloading
 * and then extracting each item, marshalling progress callbacks onto the UI thread. Only after
 * that succeeds does Continue appear; it launches the extracted executable with the same log file
 * path, waits for it to exit, and turns its exit code into a message. Every message goes both to
 * the text box and to that one log file.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using FileDownloader;
using FileExtractor;
using System.Threading;
using System.Threading.Tasks;
using xLabShared;
using prineTia;
using prineTia.Framework;
using AsyncTypes;
using Extensions;


namespace UpdateLauncher
{
    public partial class LaunchUpdate20 : Form  
    {
        private string m_UpdatePath = null;
        private string m_UpdateExe = null;
        private string m_LogFile = null;
        private string m_Redistributables;
        private string m_ProgramFilesPath;
        private string m_TorsaLorProgramPath;
        /// <summary>
        /// A fresh source is created before each download and each extraction; the download
        /// receives its token.
        /// </summary>
        private CancellationTokenSource m_cts = null;
        private Font m_emphasize = new Font("Tahoma", 12, FontStyle.Bold | FontStyle.Italic);

        /// <summary>
        /// Items are processed first in, first out by DownloadUnZipAsync until the queue is empty.
        /// </summary>
        private Queue<xUpdateDownload> m_DlQue = new Queue<xUpdateDownload>();
        public LaunchUpdate20()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Continue and the progress bar stay hidden until a download has succeeded.
        /// </summary>
        private void Form1_Shown(object sender, EventArgs e)
        {
            btn_Continue.Visible = false;
            Pb_Download.Visible = false;

            string logFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "torsalor", "UpdateLog");
            // The second-resolution timestamp gives each run its own log file.
            string logFile = "UpdateLog-" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".txt";
            m_LogFile = Path.Combine(logFilePath, logFile);

            // The folder must exist before rtbAdd appends to m_LogFile inside it, so it is created
            // here, ahead of the first logged message.
            if (!Directory.Exists(logFilePath))
            {
                Directory.CreateDirectory(logFilePath);
                rtbAdd("Created Folder for LogFile At: " + logFilePath);
            }

            m_UpdatePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TorsaLor", "redistributables", "xUpdate20");
            rtbAdd("Updater Path: " + m_UpdatePath);
            // The executable sits inside the same folder the package is unzipped into, so Continue
            // runs the freshly extracted copy.
            m_UpdateExe = Path.Combine(m_UpdatePath, "Update20.exe");
            rtbAdd("UpdateEXE: " + m_UpdateExe);
            m_Redistributables = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TorsaLor", "redistributables");
            m_ProgramFilesPath = Path.Combine("C:\\", "Program Files");
            m_TorsaLorProgramPath = Path.Combine(m_ProgramFilesPath, "TorsaLor");
        }

        private void rtbAdd(string text_)
        {
            rtb_Progress.RtbAdd(text_, m_LogFile);
        }

        /// <summary>
        /// Unlike the plain overload, this one marks the text as an error or not and can apply a
        /// font.
        /// </summary>
        private void rtbAdd(string text_, bool error_, System.Drawing.Font font_= null)
        {
            rtb_Progress.RtbAdd(text_, m_LogFile, error_, true, font_);
        }
        /// <summary>
        /// Start hides itself, so the single item cannot be queued twice.
        /// </summary>
        private async void btn_Start_Click(object sender, EventArgs e)
        {
            btn_Start.Visible = false;

            m_DlQue.Enqueue(new xUpdateDownload
            {
                ftpPath = Unix(Path.Combine("xUpdate20", "Version20", "Release", "xUpdate20.zip")),
                dstPath = Path.Combine(m_Redistributables, "xUpdate20", "xUpdate20.zip"),
                UnzipPath = Path.Combine(m_Redistributables, "xUpdate20")
            });

            Pb_Download.Visible = true;

            // On failure the reason has already been logged, and Continue stays hidden.
            if (!await DownloadUnZipAsync()) { return; }

            rtbAdd("The latest Updater has been downloaded,  Click Continue to proceed.", false, m_emphasize);
            btn_Continue.Visible = true;
        }
        private void btn_Continue_Click(object sender, EventArgs e)
        {
            // The log path is quoted so that spaces in it survive argument parsing.
            string args = "--logfile=" + "\"" + m_LogFile + "\"";
            
            // The form is hidden while the child runs; WaitForExit blocks this thread until the
            // child exits, and the form is then shown again.
            this.Hide();

            Process process = new Process();
            process.StartInfo.CreateNoWindow = true;
            process.StartInfo.FileName = m_UpdateExe;
            process.StartInfo.Arguments = args;

            // The executable and its arguments are logged before the start, so the log records how
            // the child was called.
            File.AppendAllText(m_LogFile, m_UpdateExe + Environment.NewLine);
            File.AppendAllText(m_LogFile, args + Environment.NewLine);


            process.Start();
            process.WaitForExit();
            this.Visible = true;

            // Exit codes 0 to 3 each get a message; any other code is ignored.
            switch (process.ExitCode)
            {
                case 0:
                    rtbAdd("*** UPDATE COMPLETE!", false, m_emphasize);
                    break;
                case 1:
                    rtbAdd("Check Update Log " + m_LogFile + " for Errors.", true, m_emphasize);
                    break;
                case 2:
                    rtbAdd("No components to Update on this machine", false, m_emphasize);
                    break;
                case 3:
                    rtbAdd("Update operation was Canceled", true, m_emphasize);
                    break;
                default:
                    break;
            }
            
            // Continue is hidden again, so the updater cannot be rerun from this form.
            btn_Continue.Visible = false;
        }

        /// <summary>
        /// For example, "xUpdate20\Version20\Release\xUpdate20.zip" becomes
        /// "xUpdate20/Version20/Release/xUpdate20.zip", the form the URL needs.
        /// </summary>
        private string Unix(string path)
        {
            return path.Replace('\\', '/');
        }

        public void ResetProgress(int max_)
        {
            Pb_Download.Value = 0;
            Pb_Download.Visible = true;
            Pb_Download.Minimum = 0;
            Pb_Download.Maximum = max_;
        }
        /// <summary>
        /// Failed writes msg to the log as an error; Complete fills the bar to its maximum; any
        /// other unlisted state changes nothing.
        /// </summary>
        public void IncProgress(State state, string msg, long totalFiles, long filesExtracted)
        {
            float percent = (float)filesExtracted / (float)totalFiles;

            switch (state)
            {
                case State.Reset:
                    Pb_Download.Reset(100);
                    break;
                case State.ready:
                    Pb_Download.Inc(state, msg, totalFiles, filesExtracted);
                    break;
                case State.Failed:
                    rtb_Progress.RtbAdd(msg, m_LogFile, true, true,m_emphasize);
                    break;
                case State.Complete:
                    Pb_Download.Value = Pb_Download.Maximum;
                    break;
                default:
                    break;
            }

        }
        public void IncProgress(int progressPercent)
        {
            Pb_Download.Set(progressPercent);
        }
        public void IncProgress()
        {
            Pb_Download.Inc();
        }

        /// <summary>
        /// Returns true only once every queued item has been downloaded and extracted; the first
        /// failure returns false and leaves any later items in the queue.
        /// </summary>
        private async Task<bool> DownloadUnZipAsync()
        {
            try
            {
                while (true)
                {
                    // If all files done, return true
                    if (m_DlQue.Count == 0) { return true; }

                    xUpdateDownload dlItem = m_DlQue.Dequeue();

                    // The XUPDATE_URL environment variable replaces the default base when it is
                    // set; ftpPath is appended without a separator, so the base must end with a
                    // slash.
                    string txtUri = (Environment.GetEnvironmentVariable("XUPDATE_URL") ?? "http://www.updates.example/downloads/") + dlItem.ftpPath;

                    // The thrown exception is caught by the outer catch, which logs it and returns
                    // false.
                    if (!Uri.TryCreate(txtUri, UriKind.Absolute, out var uri))
                    {
                        throw new Exception(txtUri + " is not a valid Url");
                    }

                    this.InvokeIfRequired(code => {
                        rtbAdd("Downloading: " + txtUri + " To " + dlItem.dstPath);
                    });

                    try
                    {
                        m_cts = new CancellationTokenSource();
                        Pb_Download.Reset(100);
                        // The callback can run off the UI thread, so each progress report goes
                        // through InvokeIfRequired. A false result ends the run without a message
                        // here.
                        if (await FileDownloader.FileDownloader.StartDownload(txtUri, dlItem.dstPath, m_cts.Token, TimeSpan.FromSeconds(5),
                            (State state, string msg, long bytesTotal, long bytesReceived) =>
                            {
                                this.InvokeIfRequired(code => {
                                    IncProgress(state, msg, bytesTotal, bytesReceived);
                                }
                                );
                            }) == false) { return false; }

                        this.InvokeIfRequired(code =>
                        {
                            rtbAdd("Extracting: " + dlItem.dstPath + " to " + dlItem.UnzipPath);
                        }
                        );

                        // Extraction reads the archive just written to dstPath and unpacks it into
                        // UnzipPath.
                        FileExtractor.ExtractFile ef = new ExtractFile();

                        m_cts = new CancellationTokenSource();
                        Pb_Download.Reset(100);

                        await ef.ExtractAsync(dlItem.dstPath, dlItem.UnzipPath, (State state, string msg, long filesTotal, long filesExtracted) =>
                        {
                            this.InvokeIfRequired(code => {
                                IncProgress(state, msg, filesTotal, filesExtracted);
                            }
                            );
                        });

                    }
                    catch (Exception ex)
                    {
                        Exception e = ex;
                        this.InvokeIfRequired(code =>
                        {
                            rtb_Progress.RtbAdd("Exception: " + e.Message, m_LogFile, true, true);
                        }
                        );
                        // Download and extraction errors end the whole run rather than moving on
                        // to the next item.
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                Exception e = ex;
                this.InvokeIfRequired(code =>
                {
                    rtb_Progress.RtbAdd("Exception: " + e.Message, m_LogFile, true, true);
                }
                );
                return false;
            }
        }
        private void btn_Exit_Click(object sender, EventArgs e)
        {
            // The process ends at once with exit code 0, even while a download is running.
            Environment.Exit(0);
        }
    }
}
