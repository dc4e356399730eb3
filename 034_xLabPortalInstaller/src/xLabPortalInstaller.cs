/*
 * Drives a three-step installer wizard: a start panel, a setup panel that collects and checks the
 * portal domain, DataServer and database locations, and an install panel that shows progress. Load
 * stacks the panels on one slot and fills in defaults, then Shown either reports an existing
 * install or reveals the start panel. The setup Next handler validates every field and probes the
 * portal URL and the MySQL database. It then writes database.xml under the common application data
 * folder and sets license values through the license manager. Progress lines go both to a
 * timestamped log file and to the rich text box, so the log file must exist before any progress is
 * written.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using prineTia.Framework;
using System.Windows.Forms;
using System.IO;
using System.Xml.Linq;
using System.Net;
using MySqlConnector;
using WP2LicenseManager;

namespace xLabPortalInstaller
{
    public partial class xLabPortalInstaller : Form
    {
        /// <summary>
        /// Base folder under the machine-wide application data folder, set in Load.
        /// </summary>
        string m_TorsaLor = string.Empty;
        /// <summary>
        /// Folder that receives database.xml; when it holds that file, Shown treats the portal as
        /// already installed.
        /// </summary>
        string m_xPortalWeb = string.Empty;
        /// <summary>
        /// Path of the install log; empty until createLogFile runs, and every rtbAdd call appends
        /// to it.
        /// </summary>
        string m_LogFile = string.Empty;
        /// <summary>
        /// Licence count passed to the license manager; Shown sets it to 10.
        /// </summary>
        int m_LicenseCount = 0;

        public xLabPortalInstaller()
        {
            InitializeComponent();
        }

        private void xLabPortalInstaller_Load(object sender, EventArgs e)
        {
            // The designer leaves the three panels small and scattered, so they are stacked on one
            // shared slot here; only one is visible at a time. The form has already been scaled
            // to its font (by AutoScaleDimensions / 6x13), so the slot is scaled the same way.
            Point slot = (Point)this.Scaled(9, 173);
            Size slotSize = this.Scaled(790, 408);
            gb_Start.Location = slot;
            gb_Start.Size = slotSize;
            gb_Start.Visible = false;

            gb_Setup.Visible = false;
            gb_Setup.Location = slot;
            gb_Setup.Size = slotSize;

            gb_Install.Visible = false;
            gb_Install.Location = slot;
            gb_Install.Size = slotSize;

            tt.SetToolTip(tb_Domain, "Enter your Web Portal Domain Name.\r\nExamples: https://mylab.example , https://mylab.portal.example");
            tt.SetToolTip(tb_DataServer, "Enter the URL or IP address of your xLab DataServer");
            tt.SetToolTip(ntb_DataServer, "Enter the Port Number for your DataServer");
            tt.SetToolTip(tb_Database, "Enter the URL or IP address of your xLab Database");
            tt.SetToolTip(ntb_DataBase, "Enter the Port Number for your xLab DataBase");
            tt.SetToolTip(tb_LicenseKey, "Enter you Client License Key");

            // Defaults put both servers on localhost, with the DataServer on port 10000 and the
            // database on 3306, the usual MySQL port.
            tb_DataServer.Text = "localhost";
            ntb_DataServer.Text = "10000";

            tb_Database.Text = "localhost";
            ntb_DataBase.Text = "3306";

            // The paths are built here because Load runs before Shown, which tests them for an
            // existing install.
            m_TorsaLor = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TorsaLor");
            m_xPortalWeb = Path.Combine(m_TorsaLor, "xPortalWeb");

        }

        /// <summary>
        /// Moves from the start panel to the setup panel and puts the caret in the domain field,
        /// the first one validated.
        /// </summary>
        private void btn_StartNext_Click(object sender, EventArgs e)
        {
            gb_Start.Visible = false;
            gb_Setup.Visible = true;
            tb_Domain.Focus();
        }

        private async void btn_SetupNext_Click(object sender, EventArgs e)
        {
            // Each check sets its own error mark and only raises this flag, so every problem is
            // shown at once rather than stopping at the first.
            bool DoNotContinue = false;
            ClearErrors();

            if (string.IsNullOrWhiteSpace(tb_Domain.Text))
            {
                err.SetError(tb_Domain, "You must specify your Web Portal Server Domain name");
                DoNotContinue = true;
            }
            else if (!CheckPortalServerUri(tb_Domain.Text))
            {
                // The URL is probed only once it is non-blank; a failed request and an unparseable
                // address both end up here.
                err.SetError(tb_Domain, "The Domain name you specified is either incorrect or\r\nyour Web Portal Server is not running");
                DoNotContinue = true;
            }

            if (string.IsNullOrWhiteSpace(tb_DataServer.Text))
            {
                err.SetError(tb_DataServer, "You must specify the URL for your xLab DataServer");
                DoNotContinue = true;
            }

            if (string.IsNullOrWhiteSpace(ntb_DataServer.Text))
            {
                err.SetError(ntb_DataServer, "You must specify the Port # for your xLab DataServer");
                DoNotContinue = true;
            }

            if (string.IsNullOrWhiteSpace(tb_Database.Text))
            {
                err.SetError(tb_Database, "You must specify the URL for your xLab DataBase");
                DoNotContinue = true;
            }

            if (string.IsNullOrWhiteSpace(ntb_DataBase.Text))
            {
                err.SetError(ntb_DataBase, "You must specify the Port # for your xLab DataBase");
                DoNotContinue = true;
            }

            //
            // Check the databse connectivity
            //
            string cs_DataBase = "server=" + tb_Database.Text + ";port=" + ntb_DataBase.Text + 
                                            ";uid=xLab;pwd=<db-password>;database=xLab";
            // Opening and closing a connection is the whole test. Any failure, including a wrong
            // port, is marked on the database URL field. The test runs even when earlier checks
            // have already failed.
            try
            {
                using (var conn = new MySqlConnection(cs_DataBase))
                {
                    conn.Open();
                    conn.Close();
                }
            }
            catch (Exception ex_)
            {
                err.SetError(tb_Database, "Connection cannot be mase to your xLab DataBase,\r\nbe sure you have specified your Database URL and Port # Correctly");
                DoNotContinue = true;
            }

            // On any failed check the setup panel stays up with its error marks, so the user can
            // correct the fields and press Next again.
            if (DoNotContinue)
            {
                return;
            }

            gb_Setup.Visible = false;
            gb_Install.Visible = true;

            try
            {
                // Must run before the first rtbAdd, since rtbAdd appends to m_LogFile.
                createLogFile();

                rtbAdd("Creating Database.xml");
                //
                // Create the XML for the database.xml file.
                //
                XElement xEle = CreateXML();
                //
                // Save the XML to the database.xml file.
                //
                rtbAdd("Writing DataBase.xml");
                // Save overwrites an earlier file; the portal folder is made first when missing.
                Directory.CreateDirectory(m_xPortalWeb);
                xEle.Save(Path.Combine(m_xPortalWeb, "database.xml"));
                //
                // Set the xLab licesne parameters for the client.
                //
                rtbAdd("Updating xLab Portal License Parameters");
                // The license is enabled first and the count set second, both through the
                // connection string that was just tested.
                LicenseMngerWP2 licenseManager = new LicenseMngerWP2();
                await licenseManager.SetLicense(cs_DataBase, true);
                await licenseManager.SetLicenceCount(cs_DataBase, m_LicenseCount);
            }
            catch (Exception ex_)
            {
                // Any failing step stops here, so the completion line is never written; the
                // install panel stays up with its Done button.
                rtbAdd("Exception: " + ex_.Message.ToString());
                return;
            }
            // Three arguments select the second overload, so this line is bold and not red.
            rtbAdd("Installation of your xLab Web Portal is complete!", true, false);
        }

        /// <summary>
        /// Runs after Load, so m_xPortalWeb is already set.
        /// </summary>
        private void xLabPortalInstaller_Shown(object sender, EventArgs e)
        {
            //
            // hard code to 10 license to start.
            //
            tb_LicenseKey.Text = "A!ZQ-V999-2345";
            m_LicenseCount = 10;    

            lbl_AlreadyInstalled.Visible = false;
            // If database.xml already exists, only the warning is shown and no wizard panel
            // becomes visible, because Load hid them all.
            if (File.Exists(Path.Combine(m_xPortalWeb, "database.xml")) &&
                Directory.Exists(m_xPortalWeb))
            {
                lbl_AlreadyInstalled.Visible = true;
                return;
            }
            gb_Start.Visible = true;
        }

        void ClearErrors()
        {
            // Only direct children of the setup panel are scanned. GetType is compared exactly, so
            // each control type is matched by its own test and a derived type would not match
            // either one.
            foreach(var ctrl_ in gb_Setup.Controls)
            {
                if (ctrl_.GetType() == typeof(System.Windows.Forms.TextBox))
                {
                    err.SetError((System.Windows.Forms.TextBox)ctrl_, "");
                }
                if (ctrl_.GetType() == typeof(xWidgets.numericTextBox))
                {
                    err.SetError((xWidgets.numericTextBox)ctrl_, "");
                }
            }
        }

        /// <summary>
        /// Check if the URI is functional
        /// </summary>
        /// <param name="url">THe URI to check</param>
        private bool CheckPortalServerUri(string url)
        {
            // Declared outside the try so the finally block can close the response whether the
            // read succeeded or threw.
            WebResponse myWebResponse = null;
            var responseString = string.Empty;
            try
            {
                // Status and network failures surface as WebException, and a malformed address
                // throws from Create; both return false.
                var webrequest = WebRequest.Create(url);
                myWebResponse = webrequest.GetResponse();
                using (StreamReader sr = new StreamReader(myWebResponse.GetResponseStream()))
                {
                    // The body is read to the end and discarded; only a fully received response
                    // counts as success.
                    var s_ = sr.ReadToEnd();
                }
                return true;
            }
            catch (WebException ex_)
            {
                return false;
            }
            catch (Exception ex_)
            {
                return false;
            }
            finally
            {
                if (myWebResponse != null) { myWebResponse.Close(); }
            }
        }

        public XElement CreateXML()
        {
            // Builds xDataServer with three children. ds holds the DataServer address and port
            // plus fixed log and timing parameters, db holds the database address and port plus a
            // fixed name, user and password, and uri holds the portal domain. Values are stored as
            // the text typed, without trimming.
            var xroot = new XElement("xDataServer",
                new XElement("ds",
                    new XElement("dsip", tb_DataServer.Text),
                    new XElement("dsport", ntb_DataServer.Text),
                    new XElement("dsmaxlog", "4"),
                    new XElement("dslog", "0"),
                    new XElement("params",
                        new XElement("loglevel", "Info"),
                        new XElement("download_period", "500"),
                        new XElement("dsqueue_period", "500"),
                        new XElement("report_period", "500"),
                        new XElement("email_period", "500"),
                        new XElement("fax_period", "500"),
                        new XElement("Web_period", "500")
                        )
                        ),
                new XElement("db",
                    new XElement("url", tb_Database.Text),
                    new XElement("database", "xLab"),
                    new XElement("user", "xLab"),
                    new XElement("port", ntb_DataBase.Text),
                    new XElement("password", "<db-password>")
                            ),
                new XElement("uri", tb_Domain.Text)
                        );

            return xroot;
        }

        /// <summary>
        /// Create a log file for the installation procedure
        /// </summary>
        void createLogFile()
        {
            // Logs go into an installLog subfolder of the same base folder that holds the portal
            // folder.
            string TorsalorDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TorsaLor", "installLog");
            // The timestamp runs to the second, giving each run its own file name.
            string logFile = "xPortalInstall-" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".txt";

            if (!Directory.Exists(TorsalorDir))
            {
                Directory.CreateDirectory(TorsalorDir);
            }
            m_LogFile = Path.Combine(TorsalorDir, logFile);
            // This is also the first line written into the new log file.
            rtbAdd("Log File Created at: " + m_LogFile);
        }

        /// <summary>
        /// Writes the line to the log file first, then to the progress box. Setting SelectionColor
        /// before AppendText makes the appended text red.
        /// </summary>
        void rtbAdd(string text_, bool error_ = false)
        {
            File.AppendAllText(m_LogFile, text_ + Environment.NewLine);

            if (error_)
            {
                rtb_Progress.SelectionColor = System.Drawing.Color.Red;
            }
            rtb_Progress.AppendText(text_);
            rtb_Progress.AppendText(Environment.NewLine);
            rtb_Progress.ScrollToCaret();
            rtb_Progress.Refresh();

        }
        void rtbAdd(string text_, bool bold_, bool error_ = false)
        {
            File.AppendAllText(m_LogFile, text_ + Environment.NewLine);

            if (error_)
            {
                rtb_Progress.SelectionColor = System.Drawing.Color.Red;
            }
            if (bold_)
            {
                // A bold font applied to the selection before appending makes this line bold.
                System.Drawing.Font boldFont = new System.Drawing.Font("Arial", 10.5f, System.Drawing.FontStyle.Bold);
                rtb_Progress.SelectionFont = boldFont;
            }
            rtb_Progress.AppendText(text_);
            rtb_Progress.AppendText(Environment.NewLine);
            rtb_Progress.ScrollToCaret();
            rtb_Progress.Refresh();

        }

        /// <summary>
        /// Exits with code 0 after an install; both cancel buttons exit with code 1.
        /// </summary>
        private void btn_Done_Click(object sender, EventArgs e)
        {
            Environment.Exit(0);
        }
        /// <summary>
        /// Shared by all six setup inputs, so typing in one field clears only that field's error
        /// mark.
        /// </summary>
        private void _TextChanged(object sender, EventArgs e)
        {
            err.SetError((System.Windows.Forms.Control)sender, "");
        }

        private void btn_SetupCancel_Click(object sender, EventArgs e)
        {
            Environment.Exit(1);
        }

        private void btn_StartCancel_Click(object sender, EventArgs e)
        {
            Environment.Exit(1);
        }
    }
}
