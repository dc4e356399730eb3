/*
 * Keeps one client connection to the data server and blocks callers until asynchronous socket
 * events arrive. The socket reports through the IClientSocketCallback methods at the end, which
 * write into small lock-guarded state holders. Connect, Login and RequestVersion poll those
 * holders every 50 ms, and a one-shot connect timer sets dsTimerTimeout to end each wait. Incoming
 * bytes are gathered in m_ps, and each decoded message goes to a HandleWireMessage overload chosen
 * by its runtime type. After a successful Login, a one-shot heartbeat timer keeps asking for the
 * server version and, once the socket is no longer connected, reconnects and resends the saved
 * login.
 */
using System;
using System.Net.Http;
using System.Threading;
using prineTia.Connector.ClientSocket;
using prineTia.Framework;
using xLab.Common;
using xLab.Enums;

namespace xLab.Common
{
    public class DsClient : IClientSocketCallback
    {
        /// <summary>
        /// Replaced with a new instance on each Connect call that gets past the already-connected
        /// check, and published as QSCommonEnv.Clientsocket once connected.
        /// </summary>
        private ClientSocket m_Socket;
        private Logger m_log;

        /// <summary>
        /// Settings handed to ClientSocketParams on every host resolve; all values are strings, and
        /// host, port and the TLS flag come from the DataServerDto given to the constructor.
        /// </summary>
        private xParamDictionary paramDic_;

        /// <summary>
        /// Written by the socket callbacks on their threads and polled by Connect and the
        /// heartbeat; reads and writes of the state go through its lock.
        /// </summary>
        private DSeSocketState m_dseSocketState;
        private DsClientState m_dsClientState;
        /// <summary>
        /// Ack flag: cleared before Login's ack wait or a version request, set true by an
        /// xwmVersion reply or a successful xwmStatus, and polled until then or until the connect
        /// timer fires.
        /// </summary>
        private DsResponseStatus m_dsResponseStatus;

        private System.Threading.Timer m_WsHeartBeatTimer;
        /// <summary>
        /// Minutes between heartbeat checks after the first one; 3 gives a re-arm of 180 seconds.
        /// </summary>
        private int m_WsHeartBeatTimeOutMin;

        /// <summary>
        /// Holds bytes across OnDataReceived calls, so a message split over several reads is parsed
        /// once enough has arrived.
        /// </summary>
        private xWireParseState m_ps;

        /// <summary>
        /// One timer serves the Connect retry pause, the Login ack wait and the version wait; each
        /// of these re-creates or re-arms it before polling dsTimerTimeout.
        /// </summary>
        private System.Threading.Timer ConnectTimer;
        /// <summary>
        /// Pause in seconds before each resolve retry in Connect.
        /// </summary>
        private int m_ConnectTimeoutSeconds;
        private int m_MessageSentTimeoutMin;

        /// <summary>
        /// Written by the timer thread in dsTimeout and read by the polling loops; volatile so a
        /// loop sees the write without a lock.
        /// </summary>
        private volatile bool dsTimerTimeout = false;

        // The last login sent, sent again when the heartbeat reconnects.
        private byte[] m_LoginMessage;

        /// <summary>
        /// Set to a fresh Guid on each Login; it is not the sender_ argument.
        /// </summary>
        public Guid SenderGuid;

        /// <summary>
        /// Only stores settings and resets state; no connection is made until Connect. The
        /// connect_* and dns_timeout entries are fixed defaults, while host, port and use_tls come
        /// from Service_.
        /// </summary>
        public DsClient(Logger log_, DataServerDto Service_)
        {
            m_Socket = null;

            paramDic_ = new xParamDictionary
            {
                {"host_name", string.Empty },
                {"port_number", string.Empty },
                {"connect_try_count", "3" },
                {"connect_try_wait", "1000" },
                {"connect_timeout", "1000" },
                {"dns_timeout", "1000" },
            };

            m_dseSocketState = new DSeSocketState();
            m_dsClientState = new DsClientState();
            m_dsResponseStatus = new DsResponseStatus();

            m_WsHeartBeatTimeOutMin = 3;

            m_ps = new xWireParseState();

            m_ConnectTimeoutSeconds = 3;
            // Login waits m_MessageSentTimeoutMin * 60 seconds for an ack, and RequestVersion
            // waits the same for a version reply.
            m_MessageSentTimeoutMin = 1;

            dsTimerTimeout = false;

            m_log = log_;

            paramDic_["port_number"] = Service_.xds_port;
            paramDic_["host_name"] = Service_.xds_ip;
            paramDic_["use_tls"] = Service_.xds_tls ? "true" : "false";

            //Initial State
            m_dseSocketState.SetState(eSocketState.Closed);
            m_dsClientState.SetState(eClientState.None);

        }

        /// <summary>
        /// Snapshot taken under the state lock; callbacks can change the state right after it
        /// returns.
        /// </summary>
        public eSocketState GetCurrentSocketState()
        {
            return m_dseSocketState.GetState();
        }

        /// <summary>
        /// Set by the socket callbacks below; Connect turns the value it ends on into its ApiResult
        /// text.
        /// </summary>
        public enum eSocketState
        {
            None,           // Idle
            DnsError,       // Cannot resolve hostname or DNS timeout
            SslException,   // Failed TLS handshake
            Connecting,     // DNS-resolved, attempting Connect
            Connected,      // TCP succeeded; TLS (if any) done
            Closed,         // Socket closed (either by confirm request or otherwise)
            Error,          // Generic internal error not covered above
            LoggedIn,       // Login successful
            NoDataServerFound,
            Timeout
        }

        /// <summary>
        /// Updated by the callbacks, dsTimeout and the xwmStatusReport handler; the waits in this
        /// class poll m_dsResponseStatus, not this state.
        /// </summary>
        public enum eClientState
        {
            None,             // Initial state / nothing outstanding
            WaitingResponse,  // Sent prineTia Message (xWM) waiting for response from DS
            ResponseReceived, // Worked - Success received
            ErrorResponse,    // Worked - Error received
            Timeout,          // timer on prineTia Message (xWM) sent, waiting  for response from DS
            SocketError       // Something went wrong trying to communicate with DS 
        }

        #region "Connect and Login Methods (Exposed)"

        /// <summary>
        /// Blocks the calling thread until the socket reports Connected, LoggedIn, DnsError,
        /// SslException, Error or Closed, or until retries on Timeout run out. Returns at once if
        /// already Connected.
        /// </summary>
        public ApiResult Connect(int retryCount = 1)
        {
            // Result used only when the socket is already Connected; that early return writes no
            // event.
            ApiResult apiResult = new ApiResult() { Success = true, Error = string.Empty };

            if (m_dseSocketState.GetState() == eSocketState.Connected)
            {
                return apiResult;
            }

            try
            {
                // Clears a leftover Closed, Error or Timeout so the wait below does not end on the
                // previous connection's state.
                m_dseSocketState.SetState(eSocketState.None);

                // A fresh socket per attempt, with this object receiving its callbacks.
                m_Socket = new ClientSocket(this);

                // Created now because the Timeout branch arms it before every retry.
                initializeConnectTimer();

                m_log.Info("DataServer Parameters:");
                foreach (var paramKey in paramDic_)
                {
                    m_log.Info(paramKey.Key + " - " + paramKey.Value);

                }
                // The resolve runs asynchronously; OnDnsQueryComplete then starts the TCP connect,
                // and later callbacks move the state on.
                m_Socket.ResolveHost(new ClientSocketParams(paramDic_));

                while (true)
                {
                    // Polls every 50 ms, so the calling thread stays blocked for the whole
                    // attempt.
                    Thread.Sleep(50);

                    eSocketState state = m_dseSocketState.GetState();

                    switch (state)
                    {

                        case eSocketState.Timeout:
                            {
                                // Post-decrement: with the default retryCount of 1, the first
                                // Timeout retries and leaves 0, and the second Timeout compares 0
                                // and gives up, leaving the state at Timeout for the result switch
                                // below.
                                if (retryCount-- == 0) { break; }

                                m_dseSocketState.SetState(eSocketState.None);

                                // Waits m_ConnectTimeoutSeconds, 3 by default, by spinning until
                                // dsTimeout sets the flag.
                                startConnectTimer(m_ConnectTimeoutSeconds);

                                while (!dsTimerTimeout)
                                    System.Threading.Thread.Sleep(50);

                                // Starts a fresh resolve on the same socket object with the same
                                // parameters.
                                m_Socket.ResolveHost(new ClientSocketParams(paramDic_));

                                continue;
                            }
                        // Connected, LoggedIn, DnsError, SslException, Error and Closed end the
                        // wait. The break only leaves the switch and reaches the break after it;
                        // every other state keeps polling.
                        case eSocketState.Connected:
                            break;
                        case eSocketState.Error:
                            break;
                        case eSocketState.Closed:
                            break;
                        case eSocketState.LoggedIn:
                            break;
                        case eSocketState.DnsError:
                            break;
                        case eSocketState.SslException:
                            break;
                        default:
                            continue;
                    }
                    break;
                }
                // LoggedIn, Error and Closed fall to the default message, so only Connected counts
                // as success.
                switch (m_dseSocketState.GetState())
                {
                    case eSocketState.Connected:
                        // Published only on success, so other code reaches the live socket.
                        QSCommonEnv.Clientsocket = m_Socket;
                        apiResult = new ApiResult() { Success = true, Error = "Connected to DataServer" };
                        break;
                    case eSocketState.DnsError:
                        apiResult = new ApiResult() { Success = false, Error = "Dns Error " + m_dseSocketState.Error_Message };
                        break;
                    case eSocketState.SslException:
                        apiResult = new ApiResult() { Success = false, Error = "Ssl Exception " + m_dseSocketState.Error_Message };
                        break;
                    case eSocketState.Timeout:
                        apiResult = new ApiResult() { Success = false, Error = "Timeout " + m_dseSocketState.Error_Message };
                        break;

                    default:
                        apiResult = new ApiResult() { Success = false, Error = "Unknows Socket Error" };
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any exception during setup or polling becomes a failed result, still reported by
                // the event below.
                apiResult = new ApiResult() { Success = false, Error = "Exception: " + ex.Message };
            }

            // An Info event records every outcome except the early already-connected return.
            EventDto eweb = new EventDto()
            {
                evn_type = eEventType.Info,
                evn_dt = DateTime.Now,
                evn_facility = QSCommonEnv.Facility
            };

            if (!apiResult.Success)
            {
                eweb.evn_info = apiResult.Error;
            }
            else
            {
                eweb.evn_info = "Connected To Data Server";
            }

            EventModel.WriteEvent(eweb);

            return apiResult;
        }

        /// <summary>
        /// Connects first, sends an xwmLogin, optionally waits for the server's ack, then writes an
        /// event and, on success, starts the heartbeat. facilityId_ must have a value, since .Value
        /// throws on null. With fWantAck_ the caller stays blocked for up to
        /// m_MessageSentTimeoutMin minutes.
        /// </summary>
        public ApiResult Login(Guid ds_, string facilityname_, int? facilityId_, Guid sender_, short KeepAlive_, bool fWantAck_ = false)
        {
            // Uses Connect's default of one retry.
            ApiResult apiResult = Connect();

            if (!apiResult.Success)
            {
                return apiResult;
            }

            SenderGuid = Guid.NewGuid();

            xwmLogin Login = new xwmLogin()
            {
                SendingEntityUidType = kvKey.BSA,
                SendingEntityUid = sender_,

                RecipientEntityUidType = kvKey.DS,
                RecipientEntityUid = ds_,

                fWantAck = fWantAck_,
                HeartbeatInterval = KeepAlive_,

                SendingEntityName = facilityname_,
                FacilityUid = facilityId_.Value
            };

            // The serialized bytes are kept in m_LoginMessage so the heartbeat can resend the same
            // login after a reconnect.
            m_Socket.AsyncWrite(Guid.NewGuid(), m_LoginMessage = Login.Serialize());


            if (fWantAck_)
            {
                // Cleared before waiting so an earlier reply does not count as this ack.
                m_dsResponseStatus.SetStatus(false);
                // A new timer, armed for 60 seconds with the default m_MessageSentTimeoutMin of 1.
                initializeConnectTimer();
                startConnectTimer(m_MessageSentTimeoutMin * 60);

                while (true)
                {
                    // Set by an xwmStatus with Success or by an xwmVersion reply; a failure
                    // xwmStatus leaves it false, so that case waits out the full timeout.
                    if (m_dsResponseStatus.GetStatus())
                    {
                        stopConnectTimer();
                        break;
                    }

                    System.Threading.Thread.Sleep(50);

                    if (!dsTimerTimeout) { continue; }

                    apiResult.Success = false;
                    apiResult.Error = "DataServer failed to Ack login";
                    break;
                }
            }

            EventDto eweb = new EventDto()
            {
                evn_type = eEventType.Info,
                evn_dt = DateTime.Now,
                evn_facility = QSCommonEnv.Facility
            };
            if (!apiResult.Success)
            {
                eweb.evn_info = apiResult.Error;
            }
            else
            {
                eweb.evn_info = "Logged into DataServer";
            }
            EventModel.WriteEvent(eweb);

            if (apiResult.Success)
            {
                // Stored for RequestVersion, which addresses its requests to this server.
                QSCommonEnv.xDSGuid = ds_;
                // The argument only becomes the timer's state object, which WsTimerCallBack
                // ignores; the timer starts disarmed.
                CreateWsHeartBeatTimer(2 * 60 * 1000); //Every two minute
                // Arms the first check 120 seconds out; later checks use m_WsHeartBeatTimeOutMin.
                SetWsHeartBeatTimer(2 * 60); //Every two Minute
            }

            return apiResult;
        }

        /// <summary>
        /// Does nothing if Connect was never called; otherwise it closes the socket and disposes
        /// and nulls both timers.
        /// </summary>
        public void Disconnect()
        {
            if (m_Socket != null)
            {
                m_Socket.Disconnect(false);
                destroyTimer();
            }
        }
        #endregion

        #region "Windows Service (WsHeartBeat Timer)"

        /// <summary>
        /// Creates the heartbeat timer with due time and period Infinite; SetWsHeartBeatTimer arms
        /// it.
        /// </summary>
        private void CreateWsHeartBeatTimer(int seconds_)
        {
            TimerCallback timercallback = WsTimerCallBack;
            m_WsHeartBeatTimer = new Timer(timercallback, seconds_, Timeout.Infinite, Timeout.Infinite);
        }
        /// <summary>
        /// Runs on a thread-pool thread and blocks it during the version request. The timer is
        /// one-shot, so it is re-armed on success, while the socket stays connected, or after a
        /// successful reconnect. If the reconnect fails, heartbeats stop.
        /// </summary>
        private void WsTimerCallBack(object obj)
        {
            // Blocks this thread-pool thread for up to a minute while waiting for the version
            // reply.
            if (RequestVersion())
                SetWsHeartBeatTimer(m_WsHeartBeatTimeOutMin * 60);
            else
            {
                // The socket is still up but no reply came; it logs and re-arms, so the
                // heartbeat keeps checking.
                if (m_dseSocketState.GetState() == eSocketState.Connected)
                {
                    var dnew = new EventDto()
                    {
                        evn_type = eEventType.Info,
                        evn_dt = DateTime.Now,
                        evn_info = "DataServer appears to be unresponsive",
                        evn_facility = QSCommonEnv.Facility
                    };
                    EventModel.WriteEvent(dnew);

                    QSCommonEnv.dSetStatus.Invoke("DateServer", StatusState.Error);

                    SetWsHeartBeatTimer(m_WsHeartBeatTimeOutMin * 60);
                }
                else
                {
                    var dnew = new EventDto()
                    {
                        evn_type = eEventType.Info,
                        evn_dt = DateTime.Now,
                        evn_info = "DataServer has disconnected, attempting to re-connect and re-login",
                        evn_facility = QSCommonEnv.Facility
                    };
                    EventModel.WriteEvent(dnew);

                    QSCommonEnv.dSetStatus.Invoke("DateServer", StatusState.Error);

                    // Reconnects, then sends the last login again on the new socket.
                    var result = Connect();

                    if (result.Success)
                    {
                        m_Socket.AsyncWrite(Guid.NewGuid(), m_LoginMessage);
                        // A new timer replaces the field and is then armed for 180 seconds.
                        CreateWsHeartBeatTimer(m_WsHeartBeatTimeOutMin * 60);
                        SetWsHeartBeatTimer(m_WsHeartBeatTimeOutMin * 60);
                    }

                }
            }

        }
        private void SetWsHeartBeatTimer(int seconds_)
        {
            // Period Infinite makes each firing one-shot; seconds become milliseconds, e.g. 180
            // becomes 180000.
            m_WsHeartBeatTimer.Change(seconds_ * 1000, Timeout.Infinite);
        }

        #endregion


        #region "Private Methods - Timers "
        /// <summary>
        /// Each timer is skipped when already null.
        /// </summary>
        private void destroyTimer()
        {
            if (m_WsHeartBeatTimer != null)
            {
                m_WsHeartBeatTimer.Dispose();
                m_WsHeartBeatTimer = null;
            }
            if (ConnectTimer != null)
            {
                ConnectTimer.Dispose();
                ConnectTimer = null;
            }
        }

        /// <summary>
        /// Replaces ConnectTimer with a new disarmed timer and clears the flag; callers run this
        /// before startConnectTimer.
        /// </summary>
        private void initializeConnectTimer()
        {
            dsTimerTimeout = false;

            TimerCallback timercallback = new TimerCallback(dsTimeout);
            ConnectTimer = new Timer(timercallback, null, Timeout.Infinite, Timeout.Infinite);
        }

        private void startConnectTimer(int seconds_)
        {
            // Clears the flag before arming so an expiry from an earlier wait does not end this
            // one at once.
            dsTimerTimeout = false;

            ConnectTimer.Change(seconds_ * 1000, Timeout.Infinite);
        }

        /// <summary>
        /// Disarms the timer and clears the flag; with no timer it only clears the flag.
        /// </summary>
        private void stopConnectTimer()
        {
            if (ConnectTimer == null)
            {
                dsTimerTimeout = false;
            }
            else
            {
                ConnectTimer.Change(Timeout.Infinite, Timeout.Infinite);
                dsTimerTimeout = false;
            }
        }

        /// <summary>
        /// Timer callback, thread-pool thread. Wakes whichever loop is polling dsTimerTimeout.
        /// </summary>
        private void dsTimeout(object obj)
        {
            dsTimerTimeout = true;
            m_dsClientState.SetState(eClientState.Timeout);
        }
        /// <summary>
        /// Sends an xwmVersion to the server that Login stored and waits up to
        /// m_MessageSentTimeoutMin minutes. It returns true once m_dsResponseStatus turns true and
        /// false if the timer fires first. The sender Guid is parsed from QSCommonEnv.xLabGUID, so
        /// a value that is not a GUID makes Guid.Parse throw.
        /// </summary>
        private bool RequestVersion()
        {
            bool retVal = false;


            xwmVersion Request = new xwmVersion()
            {
                MessageUid = System.Guid.NewGuid(),

                SendingEntityUidType = kvKey.BSA,
                SendingEntityUid = Guid.Parse(QSCommonEnv.xLabGUID),

                RecipientEntityUidType = kvKey.DS,
                RecipientEntityUid = QSCommonEnv.xDSGuid,
            };

            // Cleared before sending so only a reply after this request ends the wait.
            m_dsResponseStatus.SetStatus(false);

            m_Socket.AsyncWrite(Guid.NewGuid(), Request.Serialize());

            initializeConnectTimer();
            startConnectTimer(m_MessageSentTimeoutMin * 60);

            while (true)
            {
                if (m_dsResponseStatus.GetStatus())
                {
                    stopConnectTimer();

                    retVal = true;
                    break;
                }

                System.Threading.Thread.Sleep(50);

                if (!dsTimerTimeout) { continue; }

                retVal = false;
                break;
            }

            return retVal;
        }

        #endregion


        /// <summary>
        /// Lock-guarded holder shared by socket callback threads and polling threads; only SetState
        /// and GetState take the lock.
        /// </summary>
        class DsClientState
        {
            private eClientState _clientState;

            public Object SyncRoot { get { return m_SyncRoot; } }

            eClientState State
            {
                get { return _clientState; }
                set { _clientState = value; }
            }

            string error_;
            public string Error
            {
                get { return error_.ToString(); }
                set { error_ = value; }
            }

            private string _error_message_;
            public string Error_Message
            {
                get { return _error_message_; }
                set { _error_message_ = value; }
            }
            public void SetState(eClientState state)
            {
                lock (SyncRoot)
                {
                    State = state;
                }
            }

            public eClientState GetState()
            {
                lock (SyncRoot)
                {
                    return State;
                }
            }

            private Object m_SyncRoot = new object();

        }

        class DSeSocketState
        {
            private eSocketState thisState_;
            private string error_;
            private string error_message_;
            public Object SyncRoot { get { return m_SyncRoot; } }

            eSocketState State
            {
                get { return thisState_; }
                set { thisState_ = value; }
            }

            public string Error
            {
                get { return error_.ToString(); }
                set { error_ = value; }
            }

            /// <summary>
            /// Keeps the enum name of the transport error as the Error text.
            /// </summary>
            public void SetError(eTransportError err)
            {
                Error = err.ToString();
            }
            public string Error_Message
            {
                get { return error_message_; }
                set { error_message_ = value; }
            }

            public void SetState(eSocketState state)
            {
                lock (SyncRoot)
                {
                    State = state;
                }
            }

            public eSocketState GetState()
            {
                lock (SyncRoot)
                {
                    return State;
                }
            }

            private Object m_SyncRoot = new object();
        }

        /// <summary>
        /// Flag shared by the reply handlers and the ack and version waits; SetStatus and GetStatus
        /// take its lock.
        /// </summary>
        class DsResponseStatus
        {
            public bool Status;

            public Object SyncRoot { get { return m_SyncRoot; } }

            public void SetStatus(bool status_)
            {
                lock (SyncRoot)
                {
                    Status = status_;
                }
            }

            public bool GetStatus()
            {
                lock (SyncRoot)
                {
                    return Status;
                }
            }

            private Object m_SyncRoot = new object();
        }

        #region "IClientSocketCallback"

        /// <summary>
        /// Maps transport errors to socket states that Connect reacts to: TimedOut triggers its
        /// retry, while DnsFailure and SslException end the wait with their own messages. The error
        /// name and message are kept for Connect's result text.
        /// </summary>
        public void OnSocketError(eTransportError error, string message)
        {
            switch (error)
            {
                case eTransportError.TimedOut:
                    m_dseSocketState.SetState(eSocketState.Timeout);
                    m_dsClientState.SetState(eClientState.SocketError);
                    m_dseSocketState.SetError(error);
                    m_dseSocketState.Error_Message = message;
                    break;

                case eTransportError.DnsFailure:
                    m_dseSocketState.SetState(eSocketState.DnsError);
                    m_dsClientState.SetState(eClientState.SocketError);
                    m_dseSocketState.SetError(error);
                    m_dseSocketState.Error_Message = message;
                    break;
                case eTransportError.SslException:
                    m_dseSocketState.SetState(eSocketState.SslException);
                    m_dsClientState.SetState(eClientState.SocketError);
                    m_dseSocketState.SetError(error);
                    m_dseSocketState.Error_Message = message;
                    break;
                // Other transport errors leave the client state alone and set Error, which ends
                // Connect's wait.
                default:
                    m_dseSocketState.SetState(eSocketState.Error);
                    m_dseSocketState.SetError(error);
                    m_dseSocketState.Error_Message = message;
                    break;
            }
        }

        public void OnDnsQueryComplete(ClientSocketParams socketParams)
        {
            // Connect's loop keeps polling through Connecting until a later callback reports the
            // outcome.
            m_dseSocketState.SetState(eSocketState.Connecting);

            m_Socket.Connect(socketParams);
        }

        public void OnSocketConnected(ClientSocketParams socketParams)
        {
            // Ends Connect's wait with success.
            m_dseSocketState.SetState(eSocketState.Connected);

        }

        /// <summary>
        /// Sets Closed only; Connect stops waiting, and the heartbeat callback treats it as a lost
        /// link.
        /// </summary>
        public void OnSocketClosed()
        //Remote Host closed connection
        {
            m_dseSocketState.SetState(eSocketState.Closed);
            m_dseSocketState.SetError(eTransportError.SocketClosed);
            m_dseSocketState.Error_Message = "Host Closed the Connection";

            m_dsClientState.SetState(eClientState.SocketError);


        }

        public void OnPacketSent(Guid packetUid)
        {
            //OK
        }

        public void OnDataReceived(byte[] data, int length)
        {
            // Adds this chunk to the buffered bytes before any parse attempt.
            m_ps.AppendData(data, length);

            if (!m_ps.TryParseHeader())
            {
                //We either haven't received enough bytes to confirm this is a valid packet, or the packet wasn't valid
                return;
            }

            //Try message deserialization
            xWireMessageBase xwm = xWireMessageBase.Deserialize(m_ps);

            // Null means no complete message yet, so it waits for more data.
            if (xwm == null)
            {
                return;
            }

            // dynamic picks the HandleWireMessage overload from the message's runtime type; a type
            // with no matching overload raises a RuntimeBinderException.
            HandleWireMessage((dynamic)xwm);
        }

        /// <summary>
        /// Records success or failure in the client state and error text only; it leaves
        /// m_dsResponseStatus alone, so it does not end the Login or version waits.
        /// </summary>
        private void HandleWireMessage(xwmStatusReport xwm)
        {
            if (xwm.StatusCode == kvStatusCode.Failure)
            {
                m_dsClientState.SetState(eClientState.ErrorResponse);
                m_dsClientState.Error = xwm.StatusMessage;
            }
            else
            { 
                m_dsClientState.SetState(eClientState.ResponseReceived);
            }
        }

        private void HandleWireMessage(xwmVersion xwm)
        {
            // Stores the reported version globally before signalling the waiting request.
            QSCommonEnv.DataServer_Version = xwm.Version;

            m_dsResponseStatus.SetStatus(true);
        }

        private void HandleWireMessage(xwmStatus xwm)
        {
            if (xwm.StatusCode == kvStatusCode.Success)
            {
                m_dsResponseStatus.SetStatus(true);
            }
            else
            {
                // A non-success status clears the flag, so a waiting Login or RequestVersion runs
                // until its timer fires.
                m_dsResponseStatus.SetStatus(false);
            }
        }


        private void HandleWireMessage(xwmResults xwm)
        {
        }

        private void HandleWireMessage(xwmBroadCast xwm)
        {
            //Make sure this is for us

            if (xwm.RecipientEntityUid == Guid.Parse(QSCommonEnv.xLabGUID))
            {
                switch (xwm.Command)
                {
                    case kvCommandCode.UPDATE:
                        // Looks up the function for the named model and runs it inside this
                        // callback; commands other than UPDATE do nothing.
                        var m = BuildPersistent.GetModelFunc(xwm.Model);
                        m.Invoke();
                        break;
                }
            }

        }

        private void HandleWireMessage(xwmHeartbeat xwm)
        {
            //NOP

        }

        #endregion
    }
}
