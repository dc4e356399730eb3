/*
 * Hosts a socket relay that runs either as a Windows service or, with the interactive switch, as a
 * desktop window. Construction reads parameters from an XML file and loads the data server list.
 * Start-up probes the database and listens on the configured port only if that probe succeeds. The
 * socket callbacks register connections in xClientDb, collect incoming bytes per client, record
 * identity on login with an optional acknowledgement, and relay broadcast messages to the other
 * registered clients and, in some cases, to the data server. A database connection event handler
 * keeps a small status field that is used only for logging.
 */
#region USINGZ
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.ServiceProcess;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Threading;
using SyncServer.Properties;
using MySqlClient;
using prineTia.Connector.ServerSocket;
using prineTia.Framework;
using prineTia.Framework.CommandLine;
using prineTia.Framework.UI;
using xLab.Common;
using xLab.Enums;
using IServerSocketCallback = prineTia.Connector.ServerSocket.IServerSocketCallback;
#endregion

namespace DbUpdater
{
    [DesignerCategory("code")]
    public class xDbUpdater : ServiceBase, IProvideLoggerContext, IServerSocketCallback
    {
        #region NEWFX
        /// <summary>
        /// Both modes read parameters and data servers through Initialize and differ only in where
        /// log output goes: in interactive mode the form receives each logged message. Size and age
        /// limits are applied afterwards because they come from the parameters Initialize has just
        /// read.
        /// </summary>
        public xDbUpdater(string[] args_, CommandLineOptions opts_, bool fService_)
        {
            m_opts = opts_;
            if (fService_)
            {
                m_log = new Logger(this);
                Initialize();
            }
            else
            {
                InteractiveMainForm = new frmInteractiveMain(new xParamDictionary { { "db-path", "xDbUpdater" } }, global::SyncServer.Properties.Resources.dbUpdater);
                m_log = new Logger(this, InteractiveMainForm.OnMessageLogged);
                Initialize();
            }

            if (Logger.Options.FixedLogFile == null)
            {
                // max_log_size is in kilobytes, so 512 becomes 524288 bytes. The default of -1,
                // zero or any negative value leaves the logger's limit unchanged, and max_log_age
                // follows the same rule.
                long maxSize = m_params.ParamLong("max_log_size", "-1");
                if (maxSize > 0)
                    m_log.SetMaxLogSize(maxSize*1024);

                int maxAge = m_params.ParamInt("max_log_age", "-1");
                if (maxAge > 0)
                    m_log.SetMaxLogAge(maxAge);
            }
        }
        #endregion

        #region CONST & RO & STATIC
        public const    String      COMPANYNAME                 = "TorsaLor";
        public const    String      PRODUCTNAME                 = "SyncServer";
        private         Logger      m_log;
        private const   string      loglevel                    = "loglevel";
        #endregion

        #region VARIABLES

        public  ManualResetEvent            isStopping          = new ManualResetEvent(false);
        public  ManualResetEvent            isStopped           = new ManualResetEvent(true);
        public  ManualResetEvent            isStarting          = new ManualResetEvent(false);

        private eQueryServerStartup         m_StartupCheck      = eQueryServerStartup.OpeningQueryServer                                ;
        
        private prineTia.Connector.ServerSocket.ServerSocket m_connector;

        private frmInteractiveMain          InteractiveMainForm;
        private CommandLineOptions          m_opts;

        private xParamDictionary            m_params            = new xParamDictionary();
        private xParamDictionary            paramDic_           = new xParamDictionary { { "port_number", "1009" }, { "connection_limit", "-1" } };

        private System.ComponentModel.IContainer components;
        #endregion

        #region PROPS
        public string xDSGUID { get; set; }
        #endregion

        #region METHODS
        /// <summary>
        /// With a parse failure it reports usage and exits. In a user session it runs only with the
        /// interactive switch and otherwise returns without doing anything. Without a user session
        /// it hands a new instance to the service control manager.
        /// </summary>
        private static void Main(String[] args_)
        {
            var sb = new StringBuilder(4096);

            // Help and error text from the parser is captured in sb so it can be appended to the
            // usage message.
            var parser = new Parser(settings => settings.HelpWriter = new StringWriter(sb));

            CommandLineOptions opts = new CommandLineOptions();

            bool r = parser.ParseArgumentsStrict(args_, opts, () => { });

            if (!r)
            {
                string errMsg = "Error parsing command line.\n\nUsage:" + sb.ToString();

                if (Environment.UserInteractive)
                {
                    MessageBox.Show(errMsg, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    Console.Error.WriteLine(errMsg);
                }

                return;
            }

            if (Environment.UserInteractive)
            {
                if (opts.IsInteractive)
                {
                    try
                    {
                        // The interactive run mirrors the service life cycle: OnStart, then block
                        // while the form is open, then OnStop once the form closes.
                        var service = new xDbUpdater(args_, opts, false);
                        service.OnStart(args_);

                        service.InteractiveMainForm.ShowDialog();

                        service.OnStop();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, "Exception");
                    }
                }
                return;
            }

            Run(new xDbUpdater(args_, opts, true));
        }

        /// <summary>
        /// Order matters: parameters must be loaded before they are logged, and the data server
        /// list supplies the guid that is stamped as sender on every outgoing message.
        /// </summary>
        private void Initialize()
        {
            ReadParameters();

            LogParams();

            m_DataServers = DataServerModel.Read();

            // If the DBSYNC entry's guid text does not parse, TryParse leaves m_SyncServerGuid as
            // Guid.Empty.
            Guid.TryParse(m_DataServers.Find(s => s.xds_name == "DBSYNC").xds_guid, out m_SyncServerGuid);
        }

        private List<DataServerDto> m_DataServers = new List<DataServerDto>();
        private Guid     m_SyncServerGuid;
        private void ReadParameters()
        {
            m_log.Info("Reading xDbUpdater.xml");

            // The file is read from company and product subfolders under the common application
            // data folder, not from the application directory.
            String fileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), COMPANYNAME, PRODUCTNAME, "SyncServer.xml");

            try
            {
                // Any load or parse failure is caught below and logged, leaving m_params holding
                // only what was added before the failure.
                XElement root = XElement.Load(fileName);

                if (root != null)
                {
                    //Load params.  
                    var uds = root.Descendants("uds");

                    var paramz = uds.Descendants("params");
                                 
                    // Only leaf children of uds become parameters here. Elements with children,
                    // such as params, are skipped and are read by the next loop.
                    foreach (var itm in uds.Elements())
                    {
                        if (!itm.HasElements)
                        {
                            String key = itm.Name.LocalName;
                            String value = itm.Value;

                            m_params.Add(key, value);
                        }
                    }

                    // Every descendant of params is added at any depth. For an element that has
                    // children, XElement.Value is the concatenated text of all of them.
                    foreach (var itm in paramz.Descendants())
                    {
                        String key   = itm.Name.LocalName;
                        String value = itm.Value;

                        m_params.Add(key, value);
                    }
                }
                else
                {
                    m_log.Error("Incorrectly formed xDbUpdater.xml");
                }
            }
            catch (Exception ex)
            {
                m_log.Error("Failed reading xDbUpdater.xml at " + fileName + "\n" + ex.Message);
            }
        }

        private void LogParams()
        {
            m_log.Info("Parameters");
            foreach (var pair in m_params)
            {
                m_log.Info(pair.Key + " = " + pair.Value);
            }
        }

        /// <summary>
        /// Failures here are logged rather than thrown, so OnStart returns normally even when the
        /// database probe or the socket bind fails.
        /// </summary>
        private void run()
        {
            isStarting.Reset();
            isStopped.Reset();

            // Subscribed before the probe so that connection events raised while the probe
            // connection opens reach the status handler.
            MySqlClient.ConnectionEvent.ConnectionStatus += ConnectionEvent_ConnectionStatus;

            try
            {
                m_log.Info("Checking access to Database");
                
                try
                {
                    using (MySqlClient.MySqlClientProxy m_sql = new MySqlClient.MySqlClientProxy())
                    {
                        // A row for ACCNO in autonum is taken as proof that the database answers.
                        // An empty result aborts start-up just as an exception does, and the
                        // socket is then never opened.
                        var dt = m_sql.DtQuery("SELECT * FROM autonum WHERE an_id = 'ACCNO'");

                        if (dt.Rows.Count == 0)
                        {
                            m_log.Error("Failed - QueryServer is unavailable");
                            return;
                        }
                    }

                } 
                catch(Exception ex)
                {
                        m_log.Error("<FAILED> Could not connect to the Database Server.\r\nEither the Server is not running or there is an issue with the network.\r\n"+ex.Message);
                        return;
                }

                m_log.Info("Database access successful");

                // The listening port comes from the port parameter, while connection_limit keeps
                // its default of -1.
                paramDic_["port_number"] = m_params["port"];

                m_log.Info("Starting Connector for Listening on Port " + paramDic_["port_number"]);

                try
                {
                    // sendAck and processBroadcast write through m_connector, which is assigned
                    // only here.
                    m_connector = new ServerSocket(this, m_log);
                    m_connector.BindAndListen(new ServerSocketParams(paramDic_));
                }
                catch (Exception ex)
                {
                    m_log.Error("Error opening Server Socket on port " + m_params.ParamString("port", "Undefined") + "\\" + ex.Message);
                }
            }
            catch (Exception ex)
            {
                m_log.Error("Execption: " + ex.Message + "\\" + ex.StackTrace);
            }
        }

        /// <summary>
        /// ConnectionEstablished moves OpeningQueryServer or WaitingForQueryServer to
        /// OpenConnectionFailed. ConnectionLost moves OpeningQueryServer or OpenConnectionFailed to
        /// WaitingForQueryServer. Any other combination changes nothing, so repeated events of the
        /// same kind are logged only once.
        /// </summary>
        private void ConnectionEvent_ConnectionStatus(object sender, ConnectionEventArgs e)
        {
            switch (e.ConnectionStatus)
            {
                case eConnectionEvent.ConnectionEstablished:
                    if (m_StartupCheck == eQueryServerStartup.OpeningQueryServer)
                    {
                        m_StartupCheck = eQueryServerStartup.OpenConnectionFailed;
                        m_log.Info("QueryServer connection established");
                    }
                    else if (m_StartupCheck == eQueryServerStartup.WaitingForQueryServer)
                    {
                        m_StartupCheck = eQueryServerStartup.OpenConnectionFailed;
                        m_log.Info("QueryServer connection Re-established");
                    }
                    break;
                case eConnectionEvent.ConnectionLost:
                    if (m_StartupCheck == eQueryServerStartup.OpeningQueryServer)
                    {
                        m_log.Error("Connection to the QueryServer cannot be made");
                        m_StartupCheck = eQueryServerStartup.WaitingForQueryServer;
                    }
                    else if (m_StartupCheck == eQueryServerStartup.OpenConnectionFailed)
                    {
                        m_log.Error("Connection to the QueryServer has been lost!");
                        m_StartupCheck = eQueryServerStartup.WaitingForQueryServer;
                    }
                    break;
            }
        }

        /// <summary>
        /// run executes synchronously, so the database probe and socket bind hold up the start
        /// request until they finish.
        /// </summary>
        protected override void OnStart(string[] args)
        {
            run();
        }  

        protected override void OnStop()
        {
            m_log.Info("Service Stop detected");
        }

        #endregion

        #region prineTia Callbacks
        public String CallerName            { get { return PRODUCTNAME; } }
        public String LogDirectory          { get { return PRODUCTNAME; } }
        /// <summary>
        /// The log level comes from the log_level parameter and falls back to DEBUG when that
        /// parameter is absent.
        /// </summary>
        LL IProvideLoggerContext.MaxLogLevel { get { return m_params.GetLogLevel("log_level", LL.DEBUG); } }

        public void OnSocketError(Guid resourceUid, eTransportError error, String message)
        {
            m_log.Error("Transport Error");
            m_log.Error("Guid: " + resourceUid.ToString());
            m_log.Error("Error: " + error.ToString());
            m_log.Error("Message: " + message);
        }

        /// <summary>
        /// A resource already in the registry is only logged and left untouched, so a repeated
        /// connect notification never creates a second entry.
        /// </summary>
        public void OnClientConnected(Guid resourceUid)
        {
            m_log.Debug2("Client Connecting ResourceUID = " + resourceUid.ToString());
            if (xClientDb.GetClientInfoByResource(resourceUid) == null)
            {
                m_log.Info("Client Connected ResourceUID: " + resourceUid.ToString());
                m_log.Debug2("Configuring Client Open");
                xClientDb.Open(resourceUid, m_log);
            }
            else
                m_log.Error("Connected Resource already in use UID: " + resourceUid.ToString());
        }

        /// <summary>
        /// Once the entry is removed, later data for this resource is rejected in OnDataReceived as
        /// coming from a client that is not logged in.
        /// </summary>
        public void OnSocketClosed (Guid resourceUid)
        {
            m_log.Debug("Client Closing connection.  ResourceID = " + resourceUid.ToString());
            if (xClientDb.GetClientInfoByResource(resourceUid) == null)
                m_log.Info("Unknown Client Closed Socket.  ResourceID: " + resourceUid.ToString());
            else
            {
                m_log.Info("Client Closed Socket.  ResourceID: " + resourceUid.ToString());
                xClientDb.Close(resourceUid);
            }
        }

        /// <summary>
        /// Bytes from a registered resource are appended to that client's parse state, and a
        /// message is decoded only once its header can be parsed. Data from an unregistered
        /// resource is logged and dropped.
        /// </summary>
        public void OnDataReceived(Guid resourceUid_, Byte[] data_, Int32 length_)
        {
            string m_LogMsg = "Message recieved from Client Resource: " + resourceUid_.ToString();

            xClientInfo ci = xClientDb.GetClientInfoByResource(resourceUid_);

            if (ci == null)
            {
                m_LogMsg += ", Client not logged in";
                m_log.Error(m_LogMsg);
                return;
            }
            else
            {
                m_LogMsg = string.Format("{0}\r\n      Client UID: {1}\r\n      Client Name: {2}", m_LogMsg, ci.m_EntityGuid, ci.name);
            }

            m_log.Debug2(m_LogMsg);

            xWireParseState ps = ci.m_ps;

            ps.AppendData(data_, length_);

            // While the header is still incomplete the method returns early, and the appended
            // bytes stay in ci.m_ps for the next chunk to build on.
            if (!ps.TryParseHeader())
                return;

            xWireMessageBase msg = xWireMessageBase.Deserialize(ps);

            if (msg == null)
            {
                m_log.Warning("Wire message '" + ps.MessageType.ToString() + "' is not mapped in xPluginBase::m_msgTypeMap.");
                return;
            }

            if (msg.GetType() == typeof(xwmBroadCast))
            {
                // processBroadcast iterates xClientDb.m_clients, so the registry lock is held for
                // the whole relay to keep connects and closes from changing the list during the
                // loop.
                lock (xClientDb.SyncRoot)
                {
                    processBroadcast((xwmBroadCast)msg, ci);
                }
            }

            // Login stores the identity used for addressing, namely m_EntityGuid, name and
            // clientType, which broadcasts and acknowledgements read later.
            if (msg.GetType() == typeof(xwmLogin))
            {
                xwmLogin loginMsg = (xwmLogin)msg;

                m_log.Info("Client Logging in. \r\nClient: "+loginMsg.SendingEntityName+"\r\nClient Guid: "+loginMsg.SendingEntityUid.ToString());

                ci.m_EntityGuid = loginMsg.SendingEntityUid;
                ci.name         = loginMsg.SendingEntityName;
                ci.clientType   = loginMsg.SendingEntityUidType;

                if (loginMsg.fWantAck)
                {
                    m_log.Info("Sending Ack");
                    sendAck(ci, loginMsg.MessageUid);
                }
            }
            else
            {
                // Every message other than a login, broadcasts included, is followed by a fresh
                // parse state for the next message.
                ci.m_ps = new xWireParseState();
            }
        }

        /// <summary>
        /// Replies with an OK status whose RefMessageUid is the login's MessageUid. It is sent from
        /// m_SyncServerGuid and addressed with the identity just stored from that login, and each
        /// write gets a new packet guid.
        /// </summary>
        private void sendAck(xClientInfo client_, System.Guid gRef)
        {
            xwmStatus m_statusMessage = new xwmStatus()
            {
                MessageUid              = System.Guid.NewGuid(),
                SendingEntityUidType    = kvKey.MedLinkDbUpdate,
                SendingEntityUid        = this.m_SyncServerGuid,
                RecipientEntityUidType  = client_.clientType,
                RecipientEntityUid      = client_.m_EntityGuid,
                RefMessageUid           = gRef,
                StatusCode              = kvStatusCode.OK,
            };

            m_log.Debug3("Sending Ack to Client: Resource: " + client_.m_ResourceUID.ToString());
            m_log.Debug3("MessageUID: "           + m_statusMessage.MessageUid.ToString());
            m_log.Debug3("SendingEntityUid: "     + m_statusMessage.SendingEntityUid.ToString());
            m_log.Debug3("RecipientEnitityUid: "  + m_statusMessage.RecipientEntityUid.ToString());
            m_log.Debug3("RefMessageUid: "        + m_statusMessage.RefMessageUid.ToString());
            
            byte[] data = m_statusMessage.Serialize();

            PacketBuffer packet = new PacketBuffer(data, data.Length, false);

            m_connector.AsyncWrite(client_.m_ResourceUID, System.Guid.NewGuid(), packet);
        }

        /// <summary>
        /// Relays a broadcast to every registered client whose entity guid differs from the
        /// original sender's. When the sending connection is not of DataServer type, it then checks
        /// whether the XLABDS data server still needs a copy.
        /// </summary>
        private void processBroadcast(xwmBroadCast xwm_, xClientInfo thisClient)
        {
            // Captured first because the loop overwrites xwm_.SendingEntityUid with this server's
            // guid, so the field cannot be used to recognise the original sender afterwards.
            Guid sendingEntityGuid = xwm_.SendingEntityUid;

            m_log.Debug2("Looping through all connected clients");
            foreach (xClientInfo m_toClient in xClientDb.m_clients)
            {
                if(sendingEntityGuid == m_toClient.m_EntityGuid)
                {
                    m_log.Debug2("Skiping " + m_toClient.name + " Entity sent the Message");
                }
                else if (m_toClient != null)
                {
                    m_log.Debug2("Preparing Data to send for Model: " + Enum.GetName(typeof(kvPersistent), xwm_.Model));
                    // The same message object is rewritten for each recipient and serialized
                    // immediately, so each packet carries its own recipient fields.
                    xwm_.SendingEntityUid        = this.m_SyncServerGuid;
                    xwm_.SendingEntityUidType    = kvKey.MedLinkDbUpdate;
                    xwm_.RecipientEntityUidType  = m_toClient.clientType;
                    xwm_.RecipientEntityUid      = m_toClient.m_EntityGuid;

                    byte[] data = xwm_.Serialize();

                    PacketBuffer packet = new PacketBuffer(data, data.Length, false);

                    m_log.Debug2("Sending to:\r\n     Client: " + m_toClient.name + "\r\n     Client UID: " + m_toClient.m_EntityGuid.ToString());
                    m_connector.AsyncWrite(m_toClient.m_ResourceUID, Guid.NewGuid(), packet);
                }
            }

            m_log.Debug2("Checking if message came from DataServer");
            if (thisClient.clientType != kvKey.DataServer)
            {
                m_log.Debug2("Message did not come from DataServer, getting the DataServer Guid");

                Guid dataServerGuid;

                // The ?. operator turns a missing XLABDS entry into a null string, which TryParse
                // rejects, so a missing entry and an unparsable guid both end in "DataServer not
                // found".
                if (Guid.TryParse(m_DataServers.Find(d => d.xds_name == "XLABDS")?.xds_guid, out dataServerGuid))
                {
                    xClientInfo dataServerClient = xClientDb.GetClientInfo(dataServerGuid);

                    if(dataServerClient == null)
                    {
                        m_log.Error("DataServer Guid not found");
                        return;
                    }

                    // When the data server is not the original sender, the loop above has already
                    // sent it a copy, so nothing more is sent.
                    if (dataServerClient.m_EntityGuid != sendingEntityGuid)
                    {
                        m_log.Debug2("DataServer already received the Message");
                        return;
                    }

                    xwm_.SendingEntityUid       = this.m_SyncServerGuid;
                    xwm_.SendingEntityUidType   = kvKey.MedLinkDbUpdate;
                    xwm_.RecipientEntityUidType = dataServerClient.clientType;
                    xwm_.RecipientEntityUid     = dataServerClient.m_EntityGuid;

                    byte[] data = xwm_.Serialize();

                    PacketBuffer packet = new PacketBuffer(data, data.Length, false);

                    m_log.Debug2("AsyncWrite to DataServer");
                    m_connector.AsyncWrite(dataServerClient.m_ResourceUID, Guid.NewGuid(), packet);

                }
                else
                    m_log.Error("DataServer not found");
            }
        }
        

        /// <summary>
        /// Write completions are ignored.
        /// </summary>
        public void OnPacketSent(Guid resourceUid, Guid packetUid)
        {
        }
        #endregion

        #region COMPONENTS
        /// <summary>
        /// Owned components are released only on an explicit dispose, after which the service base
        /// does its own cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.ServiceName = "Service1";
        }
        #endregion
    }
}
