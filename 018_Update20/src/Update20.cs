/*
 * Updates the locally installed TorsaLor components through three panels: start, check and update.
 * When the form is shown, it detects which product folders exist under Program Files. Next
 * compares each product's cached zip with the server's Last-Modified time and queues backups and
 * downloads for the newer ones. Continue stops the affected services, copies each bin folder
 * aside, then downloads and extracts the queued zips. It reads xUpdate.xml, backs up and upgrades
 * the database when its version rises, and restarts the services. The Has flags and both queues
 * carry state between these handlers, so the handlers must run in that order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Linq;
using AsyncTypes;
using DirectoryClone;
using Extensions;
using FileDownloader;
using FileExtractor;
using ReadQueryServerParameters;
using RunMySqlScript;
using xdbBackup;
using prineTia.Framework;
using xLab.Common;
using xLabShared;

namespace Update20
{
    public partial class Update20 : Form
    {
        /// <summary>
        /// Database connection parameters read from the QueryServer configuration in the Continue
        /// handler. BackUpDatabase and the SQL script both read them, so an empty dictionary stops
        /// the update before either is reached.
        /// </summary>
        private xParamDictionary m_qsparms = new xParamDictionary();
        /// <summary>
        /// Set when the product's folder exists under the TorsaLor program folder, then cleared by
        /// CheckDownloads if its zip is not newer on the server. The Continue handler and
        /// RestartStoppedServices use these flags to decide which services to stop and start again.
        /// </summary>
        bool HasxLab;
        bool HasQueryServer;
        bool HasDataServer;
        bool HasprineTia;

        /// <summary>
        /// Log path taken from the first argument; every progress line is also written here through
        /// RtbAdd.
        /// </summary>
        private string m_LogFile;
        private Font m_emphasize = new Font("Tahoma", 12, FontStyle.Bold | FontStyle.Italic);

        private string m_Redistributables;
        private string m_ProgramFilesPath;
        private string m_TorsaLorProgramPath;
        private string m_ProgramData;

        xParamDictionary m_UpdateScriptParams = new xParamDictionary();

        /// <summary>
        /// Filled by CheckDownloads in product order and drained by DownloadUnZipAsync; each entry
        /// is downloaded and then extracted before the next one is dequeued.
        /// </summary>
        Queue<xUpdateDownload> m_DlQue = new Queue<xUpdateDownload>();
        /// <summary>
        /// Bin folders to copy aside before any download overwrites them; drained in the Continue
        /// handler before the downloads start.
        /// </summary>
        Queue<xUpdateBackUP> m_Backup = new Queue<xUpdateBackUP>();

        /// <summary>
        /// Path of the zip produced by the database backup, set only after BackUpDatabase succeeds.
        /// </summary>
        string m_BackUpZip;
        CancellationTokenSource m_cts;
        /// <summary>
        /// First row of the database version table. It stays null when no QueryServer is present,
        /// which makes every version difference zero and skips the script.
        /// </summary>
        VersionDto m_CurrentDbVersion;


        public Update20(string[] args)
        {
            InitializeComponent();
            // With no arguments the message is shown and the constructor returns early, so the
            // form still opens, with no log path and the label's default text.
            if (args.Length < 1)
            {
                MessageBox.Show("Incorrect number of arguments");
                return;
            }

            m_LogFile = args[0].Substring((args[0].IndexOf("=") + 1));
            lbl_LoggingTo.Text = "Logging To: " + m_LogFile;
        }

        private void Update20_Shown(object sender, EventArgs e)
        {
            // The form has already been scaled to its font (by AutoScaleDimensions / 6x13), so the
            // group boxes' places are scaled the same way.
            gb_Update.Visible = false;
            gb_Update.Location = (Point)this.Scaled(12, 84);
            gb_Update.Size = this.Scaled(934, 461);
            
            lbl_Instructions.Visible = false;

            // Continue stays disabled until CheckDownloads finishes without an exception, so an
            // update cannot start from a partial check.
            btn_InitializeContinue.Enabled = false;
            gb_Initialize.Location = (Point)this.Scaled(19, 85);
            gb_Initialize.Size = this.Scaled(707, 463);
            gb_Initialize.Visible = false;
            gb_Start.Size = this.Scaled(915, 378);
            gb_Start.Location = (Point)this.Scaled(16, 103);

            // All download targets and extracted data live under the common application data
            // folder, while installed products are looked for under a fixed Program Files path.
            m_ProgramData = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TorsaLor");
            m_Redistributables = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TorsaLor", "redistributables");
            m_ProgramFilesPath = Path.Combine("C:\\", "Program Files");
            m_TorsaLorProgramPath = Path.Combine(m_ProgramFilesPath, "TorsaLor");
            // A product counts as installed only if its folder exists; nothing is checked or
            // downloaded for a product whose folder is absent.
            if (Directory.Exists(Path.Combine(m_TorsaLorProgramPath, "xQueryServer")))
            {
                HasQueryServer = true;
            }
            if (Directory.Exists(Path.Combine(m_TorsaLorProgramPath, "xDataServer")))
            {
                HasDataServer = true;
            }
            if (Directory.Exists(Path.Combine(m_TorsaLorProgramPath, "prineTia")))
            {
                HasprineTia = true;
            }
            if (Directory.Exists(Path.Combine(m_TorsaLorProgramPath, "xLab")))
            {
                HasxLab = true;
            }
        }
        /// <summary>
        /// Decides what to update and fills both queues. For each detected product it checks the
        /// bin zip; if that is not newer, the product's flag is cleared. Otherwise the zip is
        /// queued, its name is listed and its bin folder is queued for backup. A server failure
        /// inside UpdateRequired throws out of this method, leaving the instructions hidden and
        /// Continue disabled.
        /// </summary>
        private void CheckDownloads()
        {
            rtb_Initialize.Clear();
            rtb_Initialize.RtbAdd("Checking what requires updating");
            if (HasQueryServer)
            {
                // Unix turns the Path.Combine separators into slashes so the path can be appended
                // to oUrl, e.g. xQueryServer/Version20/Release/xQueryServer.zip.
                xUpdateDownload update = new xUpdateDownload
                {
                    ftpPath = Unix(Path.Combine("xQueryServer", "Version20", "Release", "xQueryServer.zip")),
                    dstPath = Path.Combine(m_Redistributables, "xQueryServer", "xQueryServer.zip"),
                    UnzipPath = Path.Combine(m_TorsaLorProgramPath, "xQueryServer", "bin")
                };

                // An up-to-date product is dropped entirely: its flag goes false, so its service
                // is neither stopped nor restarted later.
                if (!UpdateRequired(update))
                {
                    HasQueryServer = false;
                }
                else
                {
                    m_DlQue.Enqueue(update);
                    AddToApplicationText("TorsaLor QueryServer");

                    xUpdateBackUP backup = new xUpdateBackUP
                    {
                        srcFolder = Path.Combine(m_TorsaLorProgramPath, "xQueryServer", "bin"),
                        dstFolder = Path.Combine(m_TorsaLorProgramPath, "xQueryServer", "binBackup")
                    };

                    m_Backup.Enqueue(backup);
                }
            }
            if (HasDataServer)
            {
                xUpdateDownload update = new xUpdateDownload
                {
                    ftpPath = Unix(Path.Combine("xDataServer", "Version20", "Release", "DataServer.zip")),
                    dstPath = Path.Combine(m_Redistributables, "xDataServer", "DataServer.zip"),
                    UnzipPath = Path.Combine(m_TorsaLorProgramPath, "xDataServer", "bin")
                };

                if (!UpdateRequired(update))
                {
                    HasDataServer = false;
                }
                else
                {
                    AddToApplicationText("TorsaLor DataServer");
                    m_DlQue.Enqueue(update);

                    xUpdateBackUP backup = new xUpdateBackUP
                    {
                        srcFolder = Path.Combine(m_TorsaLorProgramPath, "xDataServer", "bin"),
                        dstFolder = Path.Combine(m_TorsaLorProgramPath, "xDataServer", "binBackup")
                    };

                    m_Backup.Enqueue(backup);
                }
            }
            if (HasprineTia)
            {
                xUpdateDownload update = new xUpdateDownload
                {
                    ftpPath = Unix(Path.Combine("prineTia", "Version20", "Release", "bin.zip")),
                    dstPath = Path.Combine(m_Redistributables, "prineTia", "bin.zip"),
                    UnzipPath = Path.Combine(m_TorsaLorProgramPath, "prineTia", "bin")
                };

                if (!UpdateRequired(update))
                {
                    HasprineTia = false;
                }
                else
                {
                    AddToApplicationText("TorsaLor prineTia");
                    m_DlQue.Enqueue(update);

                    xUpdateBackUP backup = new xUpdateBackUP
                    {
                        srcFolder = Path.Combine(m_TorsaLorProgramPath, "prineTia", "bin"),
                        dstFolder = Path.Combine(m_TorsaLorProgramPath, "prineTia", "binBackup")
                    };

                    m_Backup.Enqueue(backup);
                }
            }
            if (HasxLab)
            {
                xUpdateDownload update = new xUpdateDownload
                {
                    ftpPath = Unix(Path.Combine("xLab", "Version20", "Release", "bin.zip")),
                    dstPath = Path.Combine(m_Redistributables, "xLab", "bin.zip"),
                    UnzipPath = Path.Combine(m_TorsaLorProgramPath, "xLab", "bin")
                };
                if (!UpdateRequired(update))
                {
                    HasxLab = false;
                }
                else
                {
                    AddToApplicationText("TorsaLor xLab Workstation");
                    m_DlQue.Enqueue(update);

                    xUpdateBackUP backup = new xUpdateBackUP
                    {
                        srcFolder = Path.Combine(m_TorsaLorProgramPath, "xLab", "bin"),
                        dstFolder = Path.Combine(m_TorsaLorProgramPath, "xLab", "binBackup")
                    };
                    m_Backup.Enqueue(backup);

                    // The xLab extras below are checked only when the xLab bin itself needs
                    // updating. Each one is queued on its own timestamp, and none gets a folder
                    // backup.
                    update = new xUpdateDownload
                    {
                        ftpPath = Unix(Path.Combine("xLab", "Version20", "Release", "dbSchema.zip")),
                        dstPath = Path.Combine(m_Redistributables, "xLab", "dbSchema.zip"),
                        UnzipPath = Path.Combine(m_Redistributables, "xLab", "dbSchema")
                    };
                    if (UpdateRequired(update))
                    {
                        AddToApplicationText("TorsaLor dbSchema");
                        m_DlQue.Enqueue(update);
                    }

                    update = new xUpdateDownload
                    {
                        ftpPath = Unix(Path.Combine("xLab", "Version20", "Release", "reports.zip")),
                        dstPath = Path.Combine(m_Redistributables, "xLab", "reports.zip"),
                        UnzipPath = Path.Combine(m_ProgramData, "ReportCache")
                    };
                    if (UpdateRequired(update))
                    {
                        AddToApplicationText("TorsaLor Reports");
                        m_DlQue.Enqueue(update);
                    }

                    update = new xUpdateDownload
                    {
                        ftpPath = Unix(Path.Combine("xLab", "Version20", "Release", "xLabHelp.zip")),
                        dstPath = Path.Combine(m_Redistributables, "xLab", "xLabHelp.zip"),
                        UnzipPath = Path.Combine(m_ProgramData, "xLab", "Help"),
                    };
                    // The help package is queued without adding a line to the application list.
                    if (UpdateRequired(update))
                    {
                        m_DlQue.Enqueue(update);
                    }

                    update = new xUpdateDownload
                    {
                        ftpPath = Unix(Path.Combine("xLab", "Version20", "Release", "xLabRevisions.zip")),
                        dstPath = Path.Combine(m_Redistributables, "xLab", "xLabRevisions.zip"),
                        UnzipPath = Path.Combine(m_ProgramData, "xLab", "Revisions")
                    };
                    if (UpdateRequired(update))
                    {
                        AddToApplicationText("TorsaLor Revisions");
                        m_DlQue.Enqueue(update);
                    }

                    // Utilities are cached and extracted into a utils folder of their own rather
                    // than under xLab.
                    update = new xUpdateDownload
                    {
                        ftpPath = Unix(Path.Combine("xLab", "Version20", "Release", "utils.zip")),
                        dstPath = Path.Combine(m_Redistributables, "utils", "utils.zip"),
                        UnzipPath = Path.Combine(m_Redistributables, "utils")
                    };
                    if (UpdateRequired(update))
                    {
                        AddToApplicationText("TorsaLor Utilities");
                        m_DlQue.Enqueue(update);
                    }

                }
            }
            // When nothing needs updating, exit code 2 is recorded, but the method still goes on
            // to show the instructions and enable Continue.
            if (!HasQueryServer && !HasDataServer && !HasprineTia && !HasxLab)
            {
                MessageBox.Show("All TorsaLor Applications on this machine are at the latest version");
                Program.exitCondition = 2;
            }

            // Items are numbered by nxt as they are appended. With xLab present the list runs 1 to
            // 3, with only a QueryServer or DataServer it runs 1 to 2, and with only prineTia it
            // holds item 1 alone.
            int nxt = 1;
            string msg = string.Format("Please be sure the following conditions are met before continuing\r\n" +
                $"     {nxt++}. Be sure any anti-virous software (other than what comes with WIndows 10) has been disabled");
            if (HasxLab || HasQueryServer || HasDataServer)
            {
                if (HasxLab)
                {
                    msg = string.Format(msg + $"\r\n         {nxt++}. Be sure you have exited the xLab Workstation on this machine");
                }
                msg = string.Format(msg + $"\r\n         {nxt++}. All other Workstations on other machines and any Remote xLab systems should be exited.");
            }
            lbl_Instructions.Text = msg;
            lbl_Instructions.Visible = true;
            btn_InitializeContinue.Enabled = true;
        }
        /// <summary>
        /// Appends one application name per line, leaving out the leading newline for the first
        /// entry.
        /// </summary>
        private void AddToApplicationText(string text_)
        {
            if (string.IsNullOrWhiteSpace(tb_Applications.Text))
            {
                tb_Applications.Text = text_;
            }
            else
            {
                tb_Applications.Text += Environment.NewLine + text_;
            }
        }
        private void rtbAddInit(string text_)
        {
            rtb_Initialize.RtbAdd(text_, m_LogFile);
        }
        /// <summary>
        /// Writes to the update panel and the log; font_ lets the closing messages use the emphasis
        /// font.
        /// </summary>
        public void rtbAdd(string text_, bool error_ = false, Font font_ = null)
        {
            rtb_Progress.RtbAdd(text_, m_LogFile, error_, true, font_);
        }
        public void ResetProgress(int max_)
        {
            Pb_Download.Reset(max_);
        }
        /// <summary>
        /// Target of the progress callbacks from cloning, downloading, extracting and the script
        /// run. It touches controls, which is why every caller wraps it in InvokeIfRequired.
        /// Resetting restarts the bar at a maximum of 100 and Incrementing hands the counts to the
        /// bar. Success fills the bar, Failure only logs the message as an error, and any other
        /// state is ignored.
        /// </summary>
        public void IncProgress(State state, string msg, long totalFiles, long filesExtracted)
        {
            float f = (float)filesExtracted / (float)totalFiles;
            switch (state)
            {
                case State.Resetting:
                    {
                        Pb_Download.Reset(100);
                        if (!string.IsNullOrWhiteSpace(msg))
                        {
                            rtb_Progress.RtbAdd(msg, m_LogFile);
                        }
                        break;
                    }
                case State.Incrementing:
                    {
                        Pb_Download.Inc(state, msg, totalFiles, filesExtracted);
                        if (!string.IsNullOrWhiteSpace(msg))
                        {
                            rtb_Progress.RtbAdd(msg, m_LogFile);
                        }
                        break;
                    }
                case State.Failure:
                    {
                        rtb_Progress.RtbAdd(msg, m_LogFile, true);
                        break;
                    }
                case State.Success:
                    {
                        // Success forces the bar full regardless of the counts reported with it.
                        Pb_Download.Value = Pb_Download.Maximum;
                        if (!string.IsNullOrWhiteSpace(msg))
                        {
                            rtb_Progress.RtbAdd(msg, m_LogFile);
                        }
                        break;
                    }
                default:
                    {
                        return;
                    }
            }
        }
        public void IncProgress()
        {
            Pb_Download.Inc();
        }
        /// <summary>
        /// Converts Windows separators to URL slashes, e.g. a\b\c.zip becomes a/b/c.zip.
        /// </summary>
        private string Unix(string path)
        {
            return path.Replace('\\', '/');
        }
        /// <summary>
        /// Server base address, which the XUPDATE_URL environment variable overrides. Relative
        /// paths are appended directly, so the base must end with a slash.
        /// </summary>
        public static string oUrl = Environment.GetEnvironmentVariable("XUPDATE_URL") ?? "http://www.updates.example/downloads/";
        /// <summary>
        /// Fetches the server's Last-Modified header for a full URL. DateTime.MaxValue is returned
        /// as a failure marker when the request throws or the status is not 200, and UpdateRequired
        /// turns that marker into an exception.
        /// </summary>
        public DateTime LastModified(string filepath_)
        {
            rtb_Initialize.RtbAdd("    Checking Last Modified Data Time for " + oUrl + " " + filepath_, m_LogFile);
            DateTime x = DateTime.MaxValue;
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(new Uri(filepath_));
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    x = response.LastModified;
                }

                // Closing the response releases its connection before the next request is made.
                response.Close();
            }
            catch (Exception ex)
            {
                rtb_Initialize.RtbAdd("WebRequest Exception:", m_LogFile, true);
                rtb_Initialize.RtbAdd(ex.Message ?? "", m_LogFile, true);
            }
            return x;
        }
        /// <summary>
        /// Returns true only when the local copy of the zip is older than the server copy. A
        /// missing local file reports a last write time far in the past, so it always counts as
        /// needing an update. If either path is empty, the method returns false without asking the
        /// server.
        /// </summary>
        public bool UpdateRequired(xUpdateDownload collection)
        {
            if (string.IsNullOrEmpty(collection.dstPath) || string.IsNullOrEmpty(collection.ftpPath))
            {
                return false;
            }
            rtb_Initialize.RtbAdd("Getting local Last date time for " + collection.dstPath, m_LogFile);
            DateTime l = File.GetLastWriteTime(collection.dstPath);
            rtb_Initialize.RtbAdd("Last Date Time of " + collection.dstPath + " = " + l.ToString("yyyy-MM-dd HH:mm:ss"), m_LogFile);
            rtb_Initialize.RtbAdd("Getting date time from Server " + collection.ftpPath, m_LogFile);
            DateTime f = LastModified(oUrl + collection.ftpPath);
            // A server time that cannot be read aborts the whole check rather than guessing;
            // btn_Next_Click catches it and sets exit code 1.
            if (f == DateTime.MaxValue)
            {
                throw new Exception("Unable to read last date/time for: " + collection.ftpPath);
            }
            rtb_Initialize.RtbAdd(collection.ftpPath + " Date Time = " + f.ToString("yyyy-MM-dd HH:mm:ss"), m_LogFile);
            rtb_Initialize.RtbAdd("Comparing Dates, Existing: " + collection.dstPath + " To FTP " + collection.ftpPath, m_LogFile);
            // Equal times mean no update; only a strictly newer server file counts.
            if (DateTime.Compare(l, f) < 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Runs the update in a fixed order: stop services, copy bin folders aside, download and
        /// extract, read the update parameters, upgrade the database if its version rises, then
        /// restart services. Services are stopped before the bin folders are copied and
        /// overwritten. Failures after the service steps call RestartStoppedServices so the stopped
        /// services come back; failures during the service steps return straight away.
        /// </summary>
        private async void btn_InitializeContinue_Click(object sender, EventArgs e)
        {
            gb_Initialize.Visible = false;
            gb_Update.Visible = true;

            /*
             * close any service that we have locally
             */
            if (HasprineTia)
            {
                try
                {
                    if (ServiceInstaller.ServiceIsInstalled("prineTia"))
                    {
                        ServiceInstaller.StopService("prineTia");
                    }
                }
                catch (Exception ex)
                {
                    rtb_Progress.RtbAdd("Cannot stop the prineTia Service", m_LogFile, true);
                    rtb_Progress.RtbAdd(ex.Message ?? "", m_LogFile, true);
                }
            }
            // QueryServer is started first because the version table is read through it, and it is
            // stopped again only once the version is known.
            if (HasQueryServer)
            {
                try
                {
                    if (ServiceInstaller.ServiceIsInstalled("QueryServer"))
                    {
                        ServiceInstaller.StartService("QueryServer");
                    }
                }
                catch (Exception ex)
                {
                    rtb_Progress.RtbAdd("Cannot start the QueryServer Service", m_LogFile, true);
                    rtb_Progress.RtbAdd(ex.Message ?? "", m_LogFile, true);
                    return;
                }
                rtb_Progress.RtbAdd("Reading Current Database Version", m_LogFile);

                try
                {
                    var versions = VersionModel.Read();
                    if (versions.Count == 0)
                    {
                        throw new Exception("Version table is empty");
                    }
                    // Only the first row is taken as the current database version.
                    m_CurrentDbVersion = versions[0];
                    rtb_Progress.RtbAdd("Current Version: " + m_CurrentDbVersion.ver_major + 
                        "." + m_CurrentDbVersion.ver_minor + 
                        "." + m_CurrentDbVersion.ver_build +
                        "." + m_CurrentDbVersion.ver_revision, m_LogFile);
                }
                catch (Exception ex)
                {
                    rtbAdd("Error Reading Versions Table", true);
                    rtbAdd(ex.Message, true);
                    return;
                }

                try
                {
                    if (ServiceInstaller.ServiceIsInstalled("QueryServer"))
                    {
                        ServiceInstaller.StopService("QueryServer");
                    }
                }
                catch (Exception ex)
                {
                    rtbAdd("Cannot stop the QueryServer Service", true);
                    rtbAdd(ex.Message ?? "", true);
                    return;
                }

                // The database parameters are needed later for the backup and the script; if none
                // are read, the update stops here.
                ReadQueryServerParameters.ReadQueryServerParameters rqsp = new ReadQueryServerParameters.ReadQueryServerParameters();
                m_qsparms = rqsp.ReadParameters();
                if (m_qsparms.Count == 0)
                {
                    rtbAdd("Failed to read the Database Parameters, cannot proceed with the update");
                    return;
                }

            }
            if (HasDataServer)
            {
                try
                {
                    if (ServiceInstaller.ServiceIsInstalled("xDataServer"))
                    {
                        ServiceInstaller.StopService("xDataServer");
                    }
                }
                catch (Exception ex)
                {
                    rtbAdd("Cannot stop the DataServer Service", true);
                    rtbAdd(ex.Message ?? "", true);
                    return;
                }
            }
            // Each bin folder is copied on a worker thread, and its progress callback hops back to
            // the UI thread. A failed copy stops the update and restarts the services.
            while (m_Backup.Count > 0)
            {
                xUpdateBackUP itm = m_Backup.Dequeue();

                if (!await Task.Run(() =>
                {
                    return CloneDirectory.CloneDirAsync(itm.srcFolder, itm.dstFolder, (state, msg, filesTotal, FileSent) =>
                    {
                        this.InvokeIfRequired(code =>
                        {
                            IncProgress(state, msg, filesTotal, FileSent);
                        });
                    });
                }))
                {
                    RestartStoppedServices();
                    return;
                }
            }

            /*
             * get materials
             */
            if (!await DownloadUnZipAsync())
            {
                // A failed download or extraction leaves the rest of the queue untouched and
                // brings the services back up.
                RestartStoppedServices();
                return;
            }
            /*
             * read script parameters, establish script path, run the script
             */
            if (!ReadUpdateXml(Path.Combine(m_Redistributables, "xUpdate20", @"xUpdate.xml"), m_UpdateScriptParams))
            {
                RestartStoppedServices();
                return;
            }

            try
            {
                // Each difference is the target minus the current value for one component, and
                // each is checked on its own. For example, current 2.3.5 with targets 2, 4 and 0
                // gives 0, 1 and -5; the minor step is positive, so the backup and the script run.
                var toMajor = m_CurrentDbVersion == null ? 0 : m_UpdateScriptParams.ParamInt("ToMajor") - m_CurrentDbVersion.ver_major.OtoInt();
                var toMinor = m_CurrentDbVersion == null ? 0 : m_UpdateScriptParams.ParamInt("ToMinor") - m_CurrentDbVersion.ver_minor.OtoInt();
                var toBuild = m_CurrentDbVersion == null ? 0 : m_UpdateScriptParams.ParamInt("ToBuild") - m_CurrentDbVersion.ver_build.OtoInt();
                /*
                * SCRIPT GETS RUN ONLY IF THE VERSIONS ARE UPGRADING
                */
                if (toMajor > 0 || toMinor > 0 || toBuild > 0)
                {
                    /*
                     * backup current database to allow us to return if something goes wrong
                     */
                    if (!BackUpDatabase())
                    {
                        // The script never runs without a database backup; if the backup fails,
                        // the services are restarted and the update stops.
                        rtbAdd("Database backup failed", true);
                        RestartStoppedServices();
                        return;
                    }

                    /*
                     * Run update script 
                     */

                    RunSqlScript msr = new RunSqlScript();
                    // The script runs on a worker thread with the QueryServer parameters; its line
                    // counts feed the progress bar through the UI thread.
                    if (!await Task.Run(() =>
                    {
                        return msr.ExecuteMySqlScript(Path.Combine(m_Redistributables, "xUpdate20", m_UpdateScriptParams.ParamString("Script")), m_qsparms, (state, msg, totalLines, linesProcessed) =>
                        {
                            this.InvokeIfRequired(code =>
                            {
                                IncProgress(state, msg, totalLines, linesProcessed);
                            });
                        });
                    }))
                    {
                        RestartStoppedServices();
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                rtbAdd("Exception determining version info", true);
                rtbAdd(ex.Message ?? "", true);
                RestartStoppedServices();
                return;

            }
            /*
             * restart programs
             */
            var failMsg = string.Empty;
            // failMsg holds the service being started so the catch can name the one that failed.
            // Services start in QueryServer, DataServer, prineTia order, and the first failure
            // skips the rest.
            try
            {
                if (HasQueryServer)
                {
                    failMsg = "QueryServer";
                    ServiceInstaller.StartService("QueryServer");
                }
                if (HasDataServer)
                {
                    failMsg = "xDataServer";
                    ServiceInstaller.StartService("xDataServer");
                }
                if (HasprineTia)
                {
                    failMsg = "prineTia";
                    ServiceInstaller.StartService("prineTia");
                }
            }
            catch (Exception ex)
            {
                rtbAdd(failMsg + " failed to start", true);
                rtbAdd("Exception " + ex.Message, true);
                // Finish is enabled on both outcomes so the user can close the form.
                Btn_Finish.Enabled = true;
                return;
            }
            rtbAdd("Update has been successfully completed!", false, m_emphasize);
            rtbAdd("Remember that all other Workstations and Remote xLab's must also be updated!", false, m_emphasize);
            Btn_Finish.Enabled = true;
        }

        /// <summary>
        /// Brings back every service whose flag is still set after CheckDownloads. Each start is
        /// tried on its own, so one failure is logged and the rest are still attempted; Finish is
        /// enabled afterwards.
        /// </summary>
        private void RestartStoppedServices()
        {
            var names = new List<string>();
            if (HasQueryServer) names.Add("QueryServer");
            if (HasDataServer) names.Add("xDataServer");
            if (HasprineTia) names.Add("prineTia");
            foreach (var name in names)
            {
                try
                {
                    if (ServiceInstaller.ServiceIsInstalled(name))
                    {
                        ServiceInstaller.StartService(name);
                    }
                }
                catch (Exception ex)
                {
                    rtbAdd(name + " failed to start", true);
                    rtbAdd("Exception " + ex.Message, true);
                }
            }
            Btn_Finish.Enabled = true;
        }

        /// <summary>
        /// Counts every file in the directory and all of its subdirectories.
        /// </summary>
        private int GetFileCount(string directory)
        {
            return Directory.EnumerateFiles(directory ?? "",
                "*.*", SearchOption.AllDirectories).Select(file => file).Count();
        }

        /// <summary>
        /// Finish sets exit code 0 before closing.
        /// </summary>
        private void Btn_Finish_Click(object sender, EventArgs e)
        {
            Program.exitCondition = 0;
            Close();
        }
        /// <summary>
        /// Drains the download queue one item at a time. Each item's URL is validated, the file is
        /// downloaded to dstPath with a 15-second timeout, and then extracted into UnzipPath.
        /// Returns false at the first failure, leaving later items queued, and true only when every
        /// item was downloaded and extracted.
        /// </summary>
        private async Task<bool> DownloadUnZipAsync()
        {
            try
            {
                while (m_DlQue.Count != 0)
                {
                    xUpdateDownload dlItem = m_DlQue.Dequeue();
                    var txtUri = oUrl + dlItem.ftpPath;
                    // The server base plus the slash path must form an absolute URI; otherwise the
                    // exception is caught by the outer catch, which logs it and returns false.
                    if (!Uri.TryCreate(txtUri, UriKind.Absolute, out Uri res))
                    {
                        throw new Exception(txtUri + " is not a valid Url");
                    }

                    this.InvokeIfRequired(code =>
                    {
                        rtbAdd("Downloading: " + txtUri + " To " + dlItem.dstPath);
                    });

                    try
                    {
                        m_cts = new CancellationTokenSource();
                        ResetProgress(100);
                        if (!await FileDownloader.FileDownloader.StartDownload(txtUri, dlItem.dstPath, m_cts.Token, TimeSpan.FromSeconds(15), (state, msg, totalFiles, filesExtracted) =>
                        {
                            this.InvokeIfRequired(code =>
                            {
                                IncProgress(state, msg, totalFiles, filesExtracted);
                            });
                        }))
                        {
                            this.InvokeIfRequired(code =>
                            {
                                rtbAdd("something went wrong");
                            });
                            return false;
                        }

                        this.InvokeIfRequired(code =>
                        {
                            rtbAdd("Extracting: " + dlItem.dstPath + " to " + dlItem.UnzipPath);

                        });

                        // Extraction runs only after the download reported success.
                        ExtractFile fe = new ExtractFile();
                        m_cts = new CancellationTokenSource();
                        ResetProgress(100);
                        await fe.ExtractAsync(dlItem.dstPath, dlItem.UnzipPath, (state, msg, totalFiles, filesExtracted) =>
                        {
                            this.InvokeIfRequired(code =>
                            {
                                IncProgress(state, msg, totalFiles, filesExtracted);
                            });
                        });
                    }
                    catch (Exception ex)
                    {
                        this.InvokeIfRequired(code =>
                        {
                            rtbAdd("Exception: " + ex.Message);
                        });
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                this.InvokeIfRequired(code =>
                {
                    rtbAdd("Exception: " + ex.Message);
                });
                return false;
            }
            return true;
        }

        /// <summary>
        /// Copies each child of every xUpdate element into m_params, keyed by element name and
        /// holding its text. For example,
        /// &lt;xUpdate&gt;&lt;Script&gt;u.sql&lt;/Script&gt;&lt;ToMajor&gt;2&lt;/ToMajor&gt;&lt;/xUpdate&gt;
        /// gives Script and ToMajor entries. Descendants does not include the root, so the xUpdate
        /// element must sit below the document root. A load failure is logged and returns false.
        /// </summary>
        private bool ReadUpdateXml(string xmlFile, xParamDictionary m_params)
        {
            try
            {
                XElement xmlDoc = XElement.Load(xmlFile);
                if (xmlDoc != null)
                {
                    foreach (XElement x in xmlDoc.Descendants("xUpdate").Elements())
                    {
                        var paramName = x.Name.LocalName;
                        var val = x.Value;
                        m_params.Add(paramName, val);
                    }
                }
                else
                {
                    rtbAdd(xmlFile + " is empty", true);
                    return false;
                }
            }
            catch (Exception ex)
            {
                rtbAdd("Exception reading " + xmlFile, true);
                rtbAdd(ex.Message ?? "", true);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Builds a connection string from the QueryServer parameters url, database, port, user and
        /// password, then runs the backup dialog modally. A non-null exitCondition on the dialog
        /// counts as failure; on success the backup file path is kept in m_BackUpZip.
        /// </summary>
        private bool BackUpDatabase()
        {
            rtbAdd("Backing up xLab Database");
            dbBackup bu = new dbBackup($"server={m_qsparms.ParamString("url")};database={m_qsparms.ParamString("database")};port={m_qsparms.ParamString("port")};user={m_qsparms.ParamString("user")};password={m_qsparms.ParamString("password")}",
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TorsaLor"), false, false, true);
            bu.ShowDialog();
            if (bu.exitCondition != null)
            {
                rtbAdd("Failed to backup xLab Database", true);
                return false;
            }
            m_BackUpZip = bu.TargetFile;
            return true;
        }
        /// <summary>
        /// Cancel on the check panel closes the form with exit code 3.
        /// </summary>
        private void btn_InitializeCancel_Click(object sender, EventArgs e)
        {
            Program.exitCondition = 3;
            Close();
        }
        /// <summary>
        /// Moves from the start panel to the check panel and runs the check. Any exception is
        /// logged there and sets exit code 1, and Continue stays disabled.
        /// </summary>
        private void btn_Next_Click(object sender, EventArgs e)
        {
            gb_Start.Visible = false;
            gb_Initialize.Visible = true;
            try
            {
                CheckDownloads();
            }
            catch (Exception ex)
            {
                rtb_Initialize.RtbAdd(ex.Message, m_LogFile, true);
                Program.exitCondition = 1;
            }
        }
    }
}
