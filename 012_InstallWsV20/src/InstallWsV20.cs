/*
 * Runs a one-window wizard that registers this computer as a new xLab workstation, showing one
 * panel at a time in the same place: server details, administrator login, then workstation code,
 * name and facility. The server step tests the database port, writes xQueryClient.xml and loads
 * facilities, users and existing workstations, which the later steps then query. Finish copies SQL
 * files, inserts the client row and writes the Application.id marker; if either of the last two
 * fails, it calls RollBack with eErrorCodes bits that say what to undo. Progress and errors go
 * through m_LogP into the rich text box and progress bar, and the handlers rely on the paths that
 * Load fills in.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using LoggingAndProgress;
using ManagerTextStyle;
using MySqlClient;

using prineTia.Framework;
using xLab.Common;
using xLab.Enums;
using xWidgets;
using Extensions;
using DirectoryClone;
using AsyncTypes;

namespace InstallWsV20
{
    public partial class InstallWsV20 : Form
    {
        /// <summary>
        /// Names for the kinds of xml that CreateXml may be asked to build; CreateXml handles only
        /// QueryClient and reports any other value as an error.
        /// </summary>
        private class XmlNames
        {
            public const string QueryServer = "QueryServer";
            public const string QueryClient = "QueryClient";
            public const string DateServer = "DataServer";
            public const string Xlab = "xLab";
        }

        /// <summary>
        /// One directory copy job for Finish: SourcePath under the Version20 redistributables
        /// folder is cloned into DestPath.
        /// </summary>
        public class xCopyApps
        {
            public string SourcePath { get; set; }
            public string DestPath { get; set; }
        }

        private string m_LogFile = string.Empty;
        private string m_QueryClientFileXml = string.Empty;

        private string m_xQueryClientXmlPath = string.Empty;
        private string m_xLabFileApplicationId = string.Empty;
        private string m_xLabFilePath = string.Empty;
        private xLab.Common.UserDto m_User;

        private System.Xml.XmlDocument m_QueryClientXml;

        private string m_ClientGuid = string.Empty;
        private System.Xml.XmlDocument m_xLabXml;

        /// <summary>
        /// True while InitializeNewWorkstation sets up the facility combo, so
        /// gcb_Facilities_SelectedIndexChanged ignores any changes made during setup.
        /// </summary>
        private bool m_initialize;
        /// <summary>
        /// Starts true and is cleared when a facility with an id above 0 is picked; RollBack only
        /// tries to remove m_Facility while this is still true.
        /// </summary>
        private bool fNewFacility = true;
        /// <summary>
        /// Logger shared by every step; Load points it at rtb_TestConnection and pb_Progress and
        /// opens its log file before any step writes to it.
        /// </summary>
        private LoggingAndProgress.LogProg m_LogP = new LoggingAndProgress.LogProg();

        private string m_ErrorMessage = string.Empty;


        /// <summary>
        /// All of these paths stay empty until InstallWsV20_Load fills them.
        /// </summary>
        private string m_TorsaLor = string.Empty;
        private string m_ProgramDataPath = string.Empty;
        private string m_ProgramFilesPath = string.Empty;
        private string m_Redistributables = string.Empty;
        private string m_TorsaLorProgramPath = string.Empty;

        /// <summary>
        /// m_Facility is set by the facility combo and read by CreateNewClient; m_Client holds the
        /// row that CreateNewClient inserts and that RollBack may remove.
        /// </summary>
        private xLab.Common.FacilityDto m_Facility;
        private xLab.Common.ClientDto m_Client;
        private xLab.Common.DeviceDto m_Device;
        private xLab.Common.InstrumentDto m_Instrument;

        /// <summary>
        /// Rebuilt on every Finish click, so a second click does not add the same jobs twice.
        /// </summary>
        private List<xCopyApps> m_CopyApps = new List<xCopyApps>();

        /// <summary>
        /// Styles log lines in rtb_TestConnection; its Error style marks exception messages.
        /// </summary>
        private ManagerTextStyle.TextStyleManager tsm;

        public InstallWsV20()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Lays out the panels and sets up paths, logging and default ports before the user can
        /// act. The designer leaves gb_Server and gb_Login small and placed at the foot of the
        /// form, so here all three panels get the same slot and their working sizes, and only
        /// gb_Server starts out visible.
        /// </summary>
        private void InstallWsV20_Load(object sender, EventArgs e)
        {

            // The form has already been scaled to its font (by AutoScaleDimensions / 6x13), so the
            // panels' places are scaled the same way.
            Point slot = (Point)this.Scaled(12, 12);
            gb_Server.Location = slot;
            gb_Server.Size = this.Scaled(754, 179);
            gb_Login.Location = slot;
            gb_Login.Size = this.Scaled(435, 226);
            gb_Login.Visible = false;
            gb_UserStation.Location = slot;
            gb_UserStation.Size = this.Scaled(945, 226);
            gb_UserStation.Visible = false;

            rtb_TestConnection.Location = (Point)this.Scaled(10, 273);
            rtb_TestConnection.Size = this.Scaled(987, 403);


            gb_Server.Visible = true;
            rtb_TestConnection.Visible = true;
            btn_Done.Visible = false;
            btn_Finish.Visible = false;

            // Every data path hangs under CommonApplicationData\TorsaLor. Application.id doubles
            // as the marker that a workstation is already installed here.
            m_TorsaLor = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TorsaLor");
            // These are absolute paths under CommonApplicationData, e.g.
            // ...\TorsaLor\xLab\Application.id; that file is the marker that btn_ServerNext_Click
            // checks and WriteApplicationId writes.
            m_xQueryClientXmlPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TorsaLor", "xQueryClient");
            m_xLabFilePath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TorsaLor", "xLab");
            m_xLabFileApplicationId = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TorsaLor", "xLab", "Application.id");

            m_ProgramDataPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TorsaLor");
            // Program files go under a fixed C:\Program Files\TorsaLor rather than a
            // special-folder lookup.
            m_ProgramFilesPath = System.IO.Path.Combine("C:\\", "Program Files");
            m_TorsaLorProgramPath = System.IO.Path.Combine(m_ProgramFilesPath, "TorsaLor");

            // Source of every file that Finish copies: the SQL scripts for InitializeWP and the
            // Reports, xLabHelp and xLab trees that are cloned into place.
            m_Redistributables = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TorsaLor", "Version20");
      

            m_LogP.rtb_Progress = rtb_TestConnection;
            m_LogP.Pb = pb_Progress;
            tsm = new TextStyleManager(rtb_TestConnection);

            m_LogP.m_LogFilePath = System.IO.Path.Combine(m_ProgramDataPath, "Install");
        
            m_LogP.createLogFile("InstallWS");


            tb_Url.Focus();

            // 3306 is the usual MySQL port and is the one tested and written to xQueryClient.xml;
            // the DataServer port only has to be non-blank.
            ntb_DbPort.Text = "3306";
            ntb_DsPort.Text = "10000";
        }

        /// <summary>
        /// Server step. Blank fields end the click silently, and an existing Application.id ends it
        /// with a message, so a computer that already has a workstation cannot add another. Each
        /// later stage logs and returns on failure; only a full pass hides gb_Server and shows
        /// gb_Login.
        /// </summary>
        private void btn_ServerNext_Click(object sender, EventArgs e)
        {
            try
            {
                if ((string.IsNullOrWhiteSpace(tb_Url.Text)) || (string.IsNullOrWhiteSpace(ntb_DbPort.Text)) || (string.IsNullOrWhiteSpace(ntb_DsPort.Text)))
                {
                    return;
                }

                if (System.IO.File.Exists(m_xLabFileApplicationId))
                {
                    m_LogP.rtbAdd("An xLab Workstation has already been installed on this computer", true);
                    return;
                }

                // Need to create Parameters for connection
                xParamDictionary connectionInfo = new xParamDictionary
                {
                    {"host_name", tb_Url.Text },
                    {"port_number", ntb_DbPort.Text },
                    {"connect_try_count", "2" },
                    {"connect_try_wait", "1000" },
                    {"connect_timeout", "1000" },
                    {"dns_timeout", "1000" }
                };

                // The connection test uses the URL and the database port with two tries and 1000
                // ms waits and timeouts; Next is disabled while it runs and is enabled again only
                // if it fails.
                btn_ServerNext.Enabled = false;
                m_LogP.rtbAdd("Connecting to the xLab Server.", false);
                rtb_TestConnection.Enabled = false;
                rtb_TestConnection.Visible = true;

                TestMySqlConnection.TestMySqlConnection testConnection = new TestMySqlConnection.TestMySqlConnection();

                // On failure the tester's error and message are logged, so the user can correct
                // the fields and press Next again.
                if (testConnection.TestConnection(connectionInfo) == false)
                {
                    m_LogP.rtbAdd("Connection to " + tb_Url.Text + " on Port " + ntb_DbPort.Text + " Failed!", true);
                    m_LogP.rtbAdd("Error: " + testConnection.m_response.error, false);
                    m_LogP.rtbAdd("Message:" + testConnection.m_response.message, false);
                    btn_ServerNext.Enabled = true;
                    return;
                }

                m_LogP.rtbAdd("Connected to xLab Server", false);
                // Once connected, the server inputs stay locked for the rest of the run, so the
                // xml written next always matches what was tested.
                btn_ServerNext.Enabled = false;
                tb_Url.Enabled = false;
                ntb_DbPort.Enabled = false;
                ntb_DsPort.Enabled = false;


                // CreateXml returns true on error, so true here stops the step; its exception text
                // is already in the log.
                if (CreateXml(XmlNames.QueryClient))
                {
                    return;
                }


                m_LogP.rtbAdd("Testing Server Connection", false);

                try
                {
                    // The object is built only as a server check; any exception from its
                    // constructor counts as a failed connection and stops the step.
                    new QueryClient();
                }
                catch (Exception ex)
                {
                    m_LogP.rtbAdd("Exception: Error Connecting to Server: " + ex.Message, false);
                    return;
                }

                m_LogP.rtbAdd("Server Connection Valid", false);


                try
                {
                    m_LogP.rtbAdd("Reading Facilities", false);
                    // These run before any login or workstation step, and those steps later call
                    // UserModel, FacilityModel and ClientModel.
                    FacilityModel.ReadPersistent();

                    m_LogP.rtbAdd("Reading Users", false);
                    UserModel.ReadPersistent();

                    m_LogP.rtbAdd("Reading Existing Workstations", false);
                    ClientModel.ReadPersistent();


                }
                catch (Exception ex)
                {
                    m_LogP.rtbAdd("Exception: reading data: " + ex.Message, false);
                    return;
                }

                gb_Server.Visible = false;
                gb_Login.Visible = true;
                tb_LoginUser.Focus();

            }
            catch (Exception ex)
            {
                // Anything the inner blocks do not catch, such as a failure in the connection test
                // itself, ends in a message box and leaves the controls as they were at that
                // moment.
                MessageBox.Show(ex.Message, "Error");
            }
        }

        /// <summary>
        /// Login step. An unknown user and a wrong password get the same message, and a valid user
        /// who is not a super user is refused as well. Only a super user moves on to
        /// gb_UserStation, where InitializeNewWorkstation fills the facility list.
        /// </summary>
        private void btn_Login_Click(object sender, EventArgs e)
        {
            UserDto userdto;

            m_LogP.rtbAdd("Reading Users", false);
            userdto = UserModel.ReadUser(tb_LoginUser.Text);
            // The password is compared with !=, so the match is exact and case-sensitive, with no
            // trimming.
            if (userdto == null || userdto.Password != tb_LoginPassword.Text)
            {
                m_LogP.rtbAdd("Login not a valid user, try again", true);
                return;
            }

            m_LogP.rtbAdd("Checking System Administrator Credentials", false);

            if (UserModel.IsSuperUser(userdto.UID) == false)
            {
                m_LogP.rtbAdd("The user you have chosen does not have sufficiant rights to install a Workstation", true);
                m_LogP.rtbAdd("Enter user credentials that have Administrative Rights and try again", true);
                return;
            }

            gb_Login.Visible = false;
            gb_UserStation.Visible = true;
            InitializeNewWorkstation();
        }

        /// <summary>
        /// Last step. The order matters: SQL files first, then the client row, then Application.id,
        /// and the directory clones only after both the row and the marker are in place. A failed
        /// SQL copy returns before anything is inserted, so there is nothing to roll back.
        /// </summary>
        private async void btn_Finish_Click(object sender, EventArgs e)
        {
            xCopyApps copyApp;

            m_CopyApps = new List<xCopyApps>();

            // Three jobs: Reports to ProgramData ReportCache, xLabHelp to ProgramData Help, and
            // the xLab program tree to Program Files\TorsaLor\xLab\bin.
            copyApp = new xCopyApps()
            {
                SourcePath = System.IO.Path.Combine(m_Redistributables, "xLab", "Reports"),
                DestPath = System.IO.Path.Combine(m_ProgramDataPath, "ReportCache"),
            };
            m_CopyApps.Add(copyApp);


            copyApp = new xCopyApps()
            {
                SourcePath = System.IO.Path.Combine(m_Redistributables, "xLab", "xLabHelp"),
                DestPath = System.IO.Path.Combine(m_ProgramDataPath, "Help")
            };
            m_CopyApps.Add(copyApp);


            copyApp = new xCopyApps()
            {
                SourcePath = System.IO.Path.Combine(m_Redistributables,"xLab", "xLab"),
                DestPath = System.IO.Path.Combine(m_TorsaLorProgramPath, "xLab", "bin")
            };
            m_CopyApps.Add(copyApp);


            eErrorCodes flag = eErrorCodes.None;


            // Client is set before the insert, so a failed insert leaves it set when RollBack is
            // called.
            flag |= eErrorCodes.Client;
            if (InitializeWP() == false)
            {
                return;
            }

            CreateNewClient();

            // An xclient_id below 1 (or none) after InsertOrUpdate is taken to mean the insert failed.
            if (!(m_Client.xclient_id >= 1))
            {
                m_LogP.rtbAdd("Error Creating new Client: " + m_Client.xclient_name, false);
            }
            else
            {
                // A failed write leaves Client|AppId, 64 + 1 = 65, so RollBack deletes the marker
                // file and, by its Status check, the client row; success resets the flag to None.
                flag |= eErrorCodes.AppId;
                if (WriteApplicationId(m_Client.xclient_guid) == false)
                {
                    m_LogP.rtbAdd("Error writing Application ID: " + m_ErrorMessage, false);
                }
                else
                {
                    flag = eErrorCodes.None;
                }
            }

            // Any bit left set means a step failed: RollBack runs and the clone loop is skipped.
            if (flag > 0)
            {
                RollBack(flag);
                return;
            }


            m_LogP.Pb = pb_Progress;
            pb_Progress.Visible = true;

            // Directories are cloned one after another, on a pool thread, so the counting and
            // copying stay off the form's own thread. Each START callback resets the progress bar
            // for that directory.
            foreach (var x in m_CopyApps)
            {
                 // The lambda captures x from foreach, which in C# 5 and later is a fresh variable
                 // on each pass, so each task copies its own job.
                 await System.Threading.Tasks.Task.Run(() => DirectoryClone.CloneDirectory.CloneDirAsync(x.SourcePath, x.DestPath, CloneProgress));
            }

            // Done is shown only after all three clones have been awaited.
            btn_Finish.Visible = false;
            btn_Done.Visible = true;
        }

        /// <summary>
        /// Workstation step. Both error marks are cleared first so old messages disappear; then
        /// every field is checked and all errors are shown together before returning. The 12 and 60
        /// character limits come from the text boxes' MaxLength.
        /// </summary>
        private void btn_WSDone_Click(object sender, EventArgs e)
        {

            bool badEntry = false;

            err.SetError(tb_WorkstationCode, "");
            err.SetError(tb_WorkstationName, "");

            if (string.IsNullOrEmpty(tb_WorkstationCode.Text))
            {

                err.SetError(tb_WorkstationCode, "You must enter a Workstation Code");
                badEntry = true;
            }
            else if (xLab.Common.ClientModel.FromCode(tb_WorkstationCode.Text) != null)
            {
                // ClientModel.FromCode returning any client means the code is taken, e.g. an
                // existing "Draw1" blocks the step; the check runs only for a non-empty code.
                err.SetError(tb_WorkstationCode, "Workstation Code already used, enter a different code");
                badEntry = true;
            }
            if (string.IsNullOrEmpty(tb_WorkstationName.Text))
            {
                err.SetError(tb_WorkstationName, "You must enter a Workstation Name");
                badEntry = true;
            }

            if (badEntry)
            {
                return;
            }

            gb_UserStation.Visible = false;
            m_LogP.rtbAdd(string.Format("Your Workstation installation Setup is complete.  CLick Finish to complete your new Workstation"), false);
            // Finish appears only after a valid entry; btn_Finish_Click then reads the code and
            // name from these boxes.
            btn_Finish.Visible = true;
        }

        /// <summary>
        /// Done becomes visible only after the clones finish, so exit code 0 follows a complete
        /// run; Cancel, below, exits with 1 from any step.
        /// </summary>
        private void btn_Done_Click(object sender, EventArgs e)
        {
            Environment.Exit(0);
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            Environment.Exit(1);
        }

        /// <summary>
        /// Returns true on error and false on success. Writes
        /// &lt;xQueryClient&gt;&lt;db&gt;&lt;url&gt;host&lt;/url&gt;&lt;port&gt;3306&lt;/port&gt;&lt;/db&gt;&lt;/xQueryClient&gt;
        /// from the server text boxes.
        /// </summary>
        private bool CreateXml(string xmlType)
        {
            string xmlFile = string.Empty;
            bool errorReturn = false;

            try
            {

                // Only QueryClient is handled; any other xmlType falls through to the else and
                // returns true, the error value.
                if (xmlType == XmlNames.QueryClient)
                {
                    xmlFile = System.IO.Path.Combine(m_xQueryClientXmlPath, @"xQueryClient.xml");

                    m_LogP.rtbAdd("Checking if " + xmlFile + " exists", false);
                    // An existing file is deleted and rewritten rather than merged, so the new URL
                    // and port always replace the old ones.
                    if (System.IO.File.Exists(xmlFile))
                    {
                        m_LogP.rtbAdd("xQueryClient.xml already exists.", false);
                        System.IO.File.Delete(xmlFile);
                    }

                    m_LogP.rtbAdd("Creating xQueryclient.xml", false);

                    // Create QueryClient xml from textboxes for save
                    var doc = new XElement(
                            "xQueryClient",
                                new XElement("db",
                                    new XElement("url", tb_Url.Text),
                                    new XElement("port", ntb_DbPort.Text)
                                    )
                                );

                    XDocument xdoc = new XDocument(doc);

                    m_LogP.rtbAdd(string.Format("Saving xml file {0}{1} to {2}", xdoc, Environment.NewLine, xmlFile), false);

                    // The folder is created just before Save because XDocument.Save does not
                    // create missing directories.
                    if (System.IO.Directory.Exists(m_xQueryClientXmlPath) == false)
                    {
                        m_LogP.rtbAdd("Creating " + m_xQueryClientXmlPath + " Directory", false);
                        System.IO.Directory.CreateDirectory(m_xQueryClientXmlPath);
                    }

                    xdoc.Save(xmlFile);

                }
                else
                {
                    errorReturn = true;
                }


            }
            catch (Exception ex)
            {
                // Any IO or xml exception is logged and reported as true, the same as an unknown
                // xmlType.
                m_LogP.rtbAdd("EXCEPTION: \n" + ex.Message, true);
                errorReturn = true;
            }
            return errorReturn;
        }

        private void Item_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Fills the facility combo and hooks its change handler; it is called only from a
        /// successful login.
        /// </summary>
        private void InitializeNewWorkstation()
        {

            m_initialize = true;

            ModelBs.SetComboEx(
                cb_: gcb_Facilities,
                opts_: xLab.Common.FacilityModel.MakeCbOptions(null, opts: new List<xLab.Common.FacilityDto> { FacilityDto.Select }),
                mode_: AutoCompleteMode.SuggestAppend);
            gcb_Facilities.Set(null, eBsAdditions.None);


            tb_WorkstationCode.Focus();
            // The handler is attached only after the list is filled and Set(null) has run, and
            // m_initialize stays true until the end, so setup does not count as a facility choice.
            gcb_Facilities.SelectedIndexChanged += new EventHandler(gcb_Facilities_SelectedIndexChanged);

            m_initialize = false;
        }

        /// <summary>
        /// Picking a facility with fid above 0 stores it in m_Facility for CreateNewClient and
        /// clears fNewFacility, so RollBack will not try to remove an existing facility.
        /// </summary>
        private void gcb_Facilities_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_initialize)
            {
                return;
            }

            // ToInt yields a nullable int; for null, 0 or a negative value, Id > 0 is false (a
            // lifted comparison with null is false), so m_Facility keeps its previous value.
            int? Id = gcb_Facilities.SelectedRow.ToInt("fid",true);

            if (Id > 0)
            {
                m_Facility = FacilityModel.FromId((int)Id);
                fNewFacility = false;
                btn_WSDone.Text = "Finish";
                btn_WSDone.Visible = true;
            }

        }

        /// <summary>
        /// Writes the client GUID to ProgramData\TorsaLor\xLab\Application.id, overwriting any file
        /// already there. The xLab folder is not created here; if it is missing, the exception is
        /// logged and false is returned.
        /// </summary>
        private bool WriteApplicationId(string guid)
        {
            m_LogP.rtbAdd("Writing xLab Application ID: " + guid, false);

            // This is the same file as m_xLabFileApplicationId, so once it is written,
            // btn_ServerNext_Click refuses to run again on this computer.
            var xApplicationGuid = System.IO.Path.Combine(m_ProgramDataPath,"xLab", "Application.id");

            try
            {
                System.IO.File.WriteAllText(xApplicationGuid, guid);
            }
            catch (Exception ex)
            {
                // Returning false here makes btn_Finish_Click add AppId and call RollBack.
                m_LogP.rtbAdd("Exception: " + ex.Message, tsm.Error);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Copies the two SQL files from Version20 into TorsaLor\xPortalWeb. File.Copy overwrites
        /// any target already there; any exception makes this return false.
        /// </summary>
        private bool InitializeWP()
        {

            // Copy Sql Initializer Files from Redistributalbes
            try
            {
                // File.Copy does not create target folders, so xPortalWeb is created first.
                if (System.IO.Directory.Exists(System.IO.Path.Combine(m_TorsaLor, "xPortalWeb")) == false)
                {
                    System.IO.Directory.CreateDirectory(System.IO.Path.Combine(m_TorsaLor, "xPortalWeb"));
                }

                System.IO.File.Copy(System.IO.Path.Combine(new string[] { m_Redistributables, "dbMigrations", "migrations", "v20.0.0", "Create", "WpClientDefault.sql" }), System.IO.Path.Combine(m_TorsaLor, "xPortalWeb", "WpClientDefault.sql"), true);
                System.IO.File.Copy(System.IO.Path.Combine(new string[] { m_Redistributables, "dbMigrations", "migrations", "v20.0.0", "Create", "PortalSchema.sql" }), System.IO.Path.Combine(m_TorsaLor, "xPortalWeb", "PortalSchema.sql"), true);
            }
            catch (Exception ex)
            {
                m_LogP.rtbAdd("Exception: " + ex.Message, tsm.Error);
                return false;
            }


            return true;
        }

        /// <summary>
        /// Builds the client row from the workstation entries and m_Facility, which a facility pick
        /// must already have set, and passes it to ClientModel.InsertOrUpdate; nothing is returned,
        /// so btn_Finish_Click checks m_Client.xclient_id afterwards.
        /// </summary>
        private void CreateNewClient()
        {

            // The "D" format gives 32 hex digits in hyphenated groups of 8-4-4-4-12; the same
            // string goes to QSCommonEnv.xLabGUID, into the row and later into Application.id.
            m_ClientGuid = System.Guid.NewGuid().ToString("D");
            QSCommonEnv.xLabGUID = m_ClientGuid;
            m_Client = new xLab.Common.ClientDto
            {
                xclient_guid = m_ClientGuid,
                xclient_name = tb_WorkstationName.Text,
                xclient_code = tb_WorkstationCode.Text,
                xclient_facility = m_Facility.fid,
                xclient_flags = 1,
                xclient_dtcreated = DateTime.Now,
                lastmodified = DateTime.Now,
                xclient_labelprinter = string.Empty,
                xclient_printer = string.Empty
            };

            m_LogP.rtbAdd("Createing new Client for: " + m_Client.xclient_name, false);
            ClientModel.InsertOrUpdate(m_Client);

        }

        /// <summary>
        /// A client the database has taken (ClientModel leaves it None) is removed by setting
        /// Delete and passing it back through InsertOrUpdate. Database rows are judged by Status;
        /// files are judged by the flags.
        /// </summary>
        private void RollBack(eErrorCodes flags_)
        {
            // Each undo stands on its own: database rows are removed only when their Status shows
            // they were inserted, and files only when their flag is set.
            m_LogP.rtbAdd("Rolling back changes", false);

            if (fNewFacility)
            {
                if (m_Facility.Status == eStatus.Insert)
                {
                    m_Facility.Status = eStatus.Delete;
                    m_LogP.rtbAdd("Removing Facility", false);
                    FacilityModel.InsertOrUpdate(m_Facility);
                }
            }

            if (m_Client.Status == eStatus.None)
            {
                m_Client.Status = eStatus.Delete;
                m_LogP.rtbAdd("Removing Client", false);
                ClientModel.InsertOrUpdate(m_Client);
            }


            // m_Device is never assigned in this form, so the null test keeps this step from
            // touching a missing object.
            if ((m_Device != null) && (m_Device.Status == eStatus.Insert))
            {
                m_Device.Status = eStatus.Delete;
                m_LogP.rtbAdd("Removing Device", false);
                DeviceModel.InsertOrUpdate(m_Device);
            }

            if (flags_.HasFlag(eErrorCodes.Instrument))
            {
                if (m_Instrument != null)
                {
                    m_Instrument.Status = eStatus.Delete;
                    m_LogP.rtbAdd("Removing Instrument", false);
                    InstrumentModel.InsertOrUpdate(m_Instrument, false);
                }
            }

            if (flags_.HasFlag(eErrorCodes.xLabXml))
            {
                m_LogP.rtbAdd("Removing xLab.xml", false);
                System.IO.File.Delete(m_xLabFileApplicationId);
            }

            // File.Delete does not throw when the file is absent, as long as its folder exists.
            if (flags_.HasFlag(eErrorCodes.AppId))
            {
                m_LogP.rtbAdd("Removing Application ID", false);
                System.IO.File.Delete(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TorsaLor", "xLab", "Application.id"));
            }

            if (flags_.HasFlag(eErrorCodes.Version))
            {
                System.IO.File.Delete(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TorsaLor", "xLab", "version.ini"));
            }

            // With Finish and Done both hidden, Cancel is the only way out after a rollback.
            btn_Finish.Visible = false;

        }

        /// <summary>
        /// Bit values let failures be combined, e.g. Client | AppId = 65, and tested with HasFlag.
        /// btn_Finish_Click sets only Client and AppId; RollBack also tests Instrument, xLabXml and
        /// Version.
        /// </summary>
        [Flags]
        public enum eErrorCodes
        {
            None = 0,
            AppId = 1,
            Version = 2,
            Facility = 4,
            User = 8,
            Device = 16,
            xLabXml = 32,
            Client = 64,
            Instrument = 128
        }

        /// <summary>
        /// Progress callback from CloneDirAsync. InvokeIfRequired puts the UI updates on the form's
        /// thread. START sets the bar length to v1, PROCESSING and END each add one step, and ERROR
        /// only logs.
        /// </summary>
        private void CloneProgress(State state, string msg, long v1, long v2)
        {
            switch (state)
            {

                case State.START:
                    // v1 is cast from long to int for the bar's maximum, and the bar is reset for
                    // each directory.
                    this.InvokeIfRequired(code => { m_LogP.ResetProgress((int)v1); });
                    break;

                case State.PROCESSING:
                    this.InvokeIfRequired(code => { m_LogP.IncProgress(); m_LogP.rtbAdd(msg, false); });
                    break;

                case State.END:
                    this.InvokeIfRequired(code => { m_LogP.IncProgress(); m_LogP.rtbAdd(msg, false); });
                    break;

                case State.ERROR:
                    this.InvokeIfRequired(code => { m_LogP.rtbAdd(msg, false); });
                    break;

                default:
                    break;


            }
        }

    }

}
