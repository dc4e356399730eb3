/*
 * Connects to a data server over a callback-driven client socket, logs in, and listens for server
 * messages. The public Connect and Login methods block their caller, polling shared state every 50
 * ms. The socket callbacks (OnSocketError, OnDnsQueryComplete, OnSocketConnected, OnSocketClosed,
 * OnDataReceived) run on other threads and update small lock-guarded state holders. A single
 * one-shot timer serves both the retry wait in Connect and the acknowledgement deadline in Login,
 * and it signals through a volatile flag. Connect must succeed before Login can write the login
 * message.
 */
using MySqlClient;
using System;
using System.Threading;
using prineTia.Connector.ClientSocket;
using prineTia.Framework;
using xLab.Types;

namespace xLab.Common
{
    public class SyncClient : IClientSocketCallback
    {
        /// <summary>
        /// Connection progress as set by the socket callbacks. Connect treats Connected and
        /// LoggedIn as stopping points, and it retries on Timeout.
        /// </summary>
        public enum eSocketState
        {
            None,
            DnsError,
            SslException,
            Connecting,
            Connected,
            Closed,
            Error,
            LoggedIn,
            NoDataServerFound,
            Timeout
        }

        /// <summary>
        /// Request-level state. Socket error callbacks and the timer callback write it.
        /// </summary>
        public enum eClientState
        {
            None,
            WaitingResponse,
            ResponseReceived,
            ErrorResponse,
            Timeout,
            SocketError
        }

        ClientSocket m_Socket;
         Logger m_log;
         /// <summary>
         /// Parameters for the socket. The constructor fills in host, port and use_tls, and each
         /// ResolveHost call wraps the whole dictionary in a new ClientSocketParams.
         /// </summary>
         xParamDictionary paramDic_ = new xParamDictionary{ { "host_name", string.Empty },
                                                            { "port_number", string.Empty },
                                                            { "connect_try_count", "3" },
                                                            { "connect_try_wait", "1000" },
                                                            { "connect_timeout", "1000" },
                                                            { "dns_timeout", "1000" }
                                                           };

        DSeSocketState m_dseSocketState = new DSeSocketState(); // SocketState and Error combined.
        DsClientState m_dsClientState = new DsClientState();
        DsResponseStatus m_dsResponseStatus = new DsResponseStatus();

        /// <summary>
        /// Created disabled, and started as a one-shot timer by startConnectTimer. When it fires it
        /// sets dsTimerTimeout.
        /// </summary>
        System.Threading.Timer ConnectTimer;
        int m_ConnectTimeoutSeconds = 3; // Socket connect timer
        /// <summary>
        /// Given in minutes: Login multiplies it by 60, so it waits 180 seconds for an
        /// acknowledgement.
        /// </summary>
        int m_MessageSentTimeoutMin = 3;
        /// <summary>
        /// Marked volatile because the timer callback writes it on a thread-pool thread, while
        /// Connect and Login read it in their polling loops.
        /// </summary>
        private volatile bool dsTimerTimeout;

        // Working Reception Buffer Automation
        xWireParseState m_ps = new xWireParseState();

        /// <summary>
        /// Used as the recipient uid in the login message.
        /// </summary>
        public Guid DbSyncGuid = Guid.Empty;
        
        public SyncClient(Logger log_, DataServerDto Service_)
        {
            m_Socket = null;
            m_log = log_;

            // If xds_guid does not parse, TryParse leaves DbSyncGuid as Guid.Empty and the
            // constructor carries on without reporting it.
            Guid.TryParse(Service_.xds_guid, out DbSyncGuid);
            paramDic_["port_number"] = Service_.xds_port;
            paramDic_["host_name"] = Service_.xds_ip;
            paramDic_["use_tls"] = Service_.xds_tls ? "true" : "false";

            // Starting in Closed matters: Connect returns early only when the state is Connected.
            m_dseSocketState.SetState(eSocketState.Closed);
            m_dsClientState.SetState(eClientState.None);
        }

        private void initializeConnectTimer()
        {
            dsTimerTimeout = false;
            TimerCallback initCallBack = new TimerCallback(dsTimeout);
            // Due time and period of -1 create the timer disabled, so it does nothing until
            // startConnectTimer calls Change.
            ConnectTimer = new Timer(initCallBack, null, -1, -1);
        }

        private void startConnectTimer(int seconds_)
        {
            dsTimerTimeout = false;
            // 30 seconds -> 30000ms
            ConnectTimer.Change(seconds_ * 1000, -1);
        }
        /// <summary>
        /// Disables the timer, if one exists, and clears the flag so a later wait does not see a
        /// stale timeout.
        /// </summary>
        private void stopConnectTimer()
        {
            if (ConnectTimer == null)
            {
                dsTimerTimeout = false;
            }
            else
            {
                ConnectTimer.Change(-1, -1);
                dsTimerTimeout = false;
            }
        }

        /// <summary>
        /// Disposes the timer and nulls it, so stopConnectTimer then takes its null branch.
        /// </summary>
        private void DestroyTimer()
        {
            if (ConnectTimer != null)
            {
                ConnectTimer.Dispose();
                ConnectTimer = null;
            }
        }

        /// <summary>
        /// Runs on a timer thread. The flag it sets is what the polling loops in Connect and Login
        /// check.
        /// </summary>
        private void dsTimeout(object obj)
        {
            dsTimerTimeout = true;
            m_dsClientState.SetState(eClientState.Timeout);
        }

        // This will block for a short time and return info about connection (or error)
        // It will repeat a period until DS communicates
        public ApiResult Connect(int retryCount = 1)
        {
            // The result starts as a success, so an already-connected client returns a success
            // with empty error text.
            ApiResult result = new ApiResult { Success = true, Error = string.Empty };



            if (m_dseSocketState.GetState() == eSocketState.Connected)
                return result;

            try
            {
                // Clears any earlier Closed or error state so the polling loop waits for fresh
                // callbacks.
                m_dseSocketState.SetState(eSocketState.None);

                // Passing this as the callback target means DNS, connect, error and data events
                // come back to the On... methods below.
                m_Socket = new ClientSocket(this);// Open socket
                initializeConnectTimer();

                m_log.Info("xDbUpdate Parameters:");
                foreach (var set in paramDic_) m_log.Info(set.Key + " - " + set.Value);
                // Starts an asynchronous chain. OnDnsQueryComplete then calls Connect on the
                // socket, and OnSocketConnected or OnSocketError set the state this loop polls.
                m_Socket.ResolveHost(new ClientSocketParams(paramDic_));

                // loop until communication or error.  m_dseSocketState is updated in Socket receive thread.
                while (true)
                {
                    // The loop ends only when a callback moves the state to one of the values
                    // checked below. Connecting and None keep it spinning.
                    Thread.Sleep(50);
                    eSocketState state = m_dseSocketState.GetState();

                    if (state == eSocketState.Timeout)
                    {
                        // Post-decrement: with the default retryCount of 1, the first timeout
                        // retries and the second breaks out with a Timeout result.
                        if (retryCount-- == 0)
                            break;
                        m_dseSocketState.SetState(eSocketState.None);

                        // Waits the full 3 seconds before resolving the host again.
                        startConnectTimer(m_ConnectTimeoutSeconds);
                        while (!dsTimerTimeout)
                            Thread.Sleep(50);

                        // Retry
                        m_Socket.ResolveHost(new ClientSocketParams(paramDic_));
                        continue;
                    }
                    // Success
                    if ((state == eSocketState.Connected) || (state == eSocketState.LoggedIn))
                        break;
                    // Errors
                    if ((state == eSocketState.DnsError) || (state == eSocketState.SslException)
                        || (state == eSocketState.Error) || (state == eSocketState.Closed))
                        break;
                }

                // Only Connected counts as success here. Any state without a case of its own, such
                // as Closed or Error, gets the generic failure text.
                switch (m_dseSocketState.GetState())
                {
                    case eSocketState.Connected:
                        // Publishes the connected socket to QSCommonEnv.SyncSocket for use
                        // elsewhere.
                        QSCommonEnv.SyncSocket = m_Socket;
                        result = new ApiResult { Success = true, Error = "Connected to DataServer" };
                        break;
                    case eSocketState.DnsError:
                        result = new ApiResult { Success = false, Error = "Dns Error " + m_dseSocketState.Error_Message };
                        break;
                    case eSocketState.SslException:
                        result = new ApiResult { Success = false, Error = "Ssl Exception " + m_dseSocketState.Error_Message };
                        break;
                    case eSocketState.Timeout:
                        result = new ApiResult { Success = false, Error = "Timeout " + m_dseSocketState.Error_Message };
                        break;
                    default:
                        result = new ApiResult { Success = false, Error = "Unknows Socket Error" };
                        break;
                }
            }
            catch (Exception ex)
            {
                // Exceptions from socket creation or ResolveHost become a failed result instead of
                // propagating.
                result = new ApiResult { Success = false, Error = "Exception: " + ex.Message };
            }

            return result;
        }

        /// <summary>
        /// Connects first, reusing an existing connection if the state is already Connected. It
        /// then sends the login message. Only when fWantAck_ is set does it block until an
        /// xwmStatus message arrives or 180 seconds pass.
        /// </summary>
        public ApiResult Login(kvKey sendingEnity, Guid sendingGuid, string facilityname_, int facilityId_, short KeepAlive_, bool fWantAck_ = false)
        {
            // Connect
            ApiResult result = Connect();
            if (!result.Success)
                return result;

            // set login parameters
            xwmLogin l = new xwmLogin()
            {
                SendingEntityUidType = sendingEnity,
                SendingEntityUid = sendingGuid,
                RecipientEntityUidType = kvKey.UidFacility,
                RecipientEntityUid = DbSyncGuid,
                fWantAck = fWantAck_,
                HeartbeatInterval = KeepAlive_,
                SendingEntityName = facilityname_,
                FacilityUid = facilityId_
            };

            // send login message
            m_dsResponseStatus.SetStatus(false);
            // The response flag was cleared just before this write, so only an xwmStatus received
            // after it can satisfy the wait below.
            m_Socket.AsyncWrite(Guid.NewGuid(), l.Serialize());

            if (fWantAck_)
            {
                initializeConnectTimer();
                // Creates a fresh timer for the acknowledgement deadline: 3 minutes times 60 gives
                // 180 seconds.
                startConnectTimer(m_MessageSentTimeoutMin * 60);
                // loop until communication or error.  m_cseSocketState is updated in bi-directions
                while (true)
                {
                    if (m_dsResponseStatus.GetStatus())
                    {
                        stopConnectTimer();
                        break;
                    }
                    System.Threading.Thread.Sleep(50);

                    // The timeout check comes after the status check in each pass, so an
                    // acknowledgement arriving in the same 50 ms window still counts as success.
                    if (dsTimerTimeout)
                    {
                        result.Success = false;
                        result.Error = "SyncServer failed to Ack login";
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Does nothing if Connect never created a socket. The timer is disposed only along with
        /// the socket.
        /// </summary>
        public void Disconnect()
        {
            if (m_Socket != null)
            {
                m_Socket.Disconnect(false);
                DestroyTimer();
            }
        }

        /// <summary>
        /// Maps transport errors to socket states that Connect can act on. TransportConnectTimeout
        /// becomes Timeout, which triggers a retry, while the other errors end the wait.
        /// </summary>
        public void OnSocketError(eTransportError error, string message)
        {
            switch (error)
            {
                case eTransportError.TransportConnectTimeout:
                    m_dseSocketState.SetState(eSocketState.Timeout);
                    m_dsClientState.SetState(eClientState.SocketError);
                    m_dseSocketState.SetError(error);
                    m_dseSocketState.Error_Message = message;
                    break;
                case eTransportError.TransportInvalidHost:
                    m_dseSocketState.SetState(eSocketState.DnsError);
                    m_dsClientState.SetState(eClientState.SocketError);
                    m_dseSocketState.SetError(error);
                    m_dseSocketState.Error_Message = message;
                    break;
                case eTransportError.TransportTlsHandshake:
                    m_dseSocketState.SetState(eSocketState.SslException);
                    m_dsClientState.SetState(eClientState.SocketError);
                    m_dseSocketState.SetError(error);
                    m_dseSocketState.Error_Message = message;
                    break;
                // Unlike the cases above, the default case leaves the client state unchanged.
                default:
                    m_dseSocketState.SetState(eSocketState.Error);
                    m_dseSocketState.SetError(error);
                    m_dseSocketState.Error_Message = message;
                    break;
            }
        }
        /// <summary>
        /// Second step of the connect chain: once DNS has resolved, it marks the state Connecting
        /// and opens the socket with the same parameters.
        /// </summary>
        public void OnDnsQueryComplete(ClientSocketParams socketParams)
        {
            m_dseSocketState.SetState(eSocketState.Connecting);
            m_Socket.Connect(socketParams);
        }
        public void OnSocketConnected(ClientSocketParams socketParams)
        {
            m_dseSocketState.SetState(eSocketState.Connected);
        }
        /// <summary>
        /// Setting Closed also ends a Connect that is still waiting, because Closed is one of the
        /// states that breaks the loop.
        /// </summary>
        public void OnSocketClosed()
        {
            m_dseSocketState.SetState(eSocketState.Closed);
            m_dseSocketState.SetError(eTransportError.TransportServerIOFault);
            m_dseSocketState.Error_Message = "Host Closed the Connection";
            m_dsClientState.SetState(eClientState.SocketError);
        }
        public void OnPacketSent(Guid packetUid)
        {
        }
        /// <summary>
        /// Appends incoming bytes to the shared parse state. It tries to decode a message only once
        /// a full header is available, and it decodes at most one message per call.
        /// </summary>
        public void OnDataReceived(byte[] data, int length)
        {
            m_ps.AppendData(data, length);
            if (m_ps.TryParseHeader())
            {
                xWireMessageBase p = xWireMessageBase.Deserialize(m_ps);
                // A packet that cannot be deserialized is logged and dropped, and the buffered
                // data is left to the parse state.
                if (p == null) // couldn't de-serialize the packet
                {
                    // Just ignore the incoming data as it may be from our client UI
                    m_log.Error("Could not Deserialize PacketBuffer");
                    return;
                }


                if (p.GetType() == typeof(xwmBroadCast))
                {
                    xwmBroadCast bp = (xwmBroadCast)p;
                    switch (bp.Command)
                    {
                        case kvCommandCode.NewModel:
                            {
                                // NewModel broadcasts look up a builder function for the named
                                // model and invoke it at once, discarding its return value.
                                Func<object> BuildModelFunc = BuildPersistent.GetModelFunc(bp.Model);
                                BuildModelFunc();
                            }
                            break;
                    }
                }

                // Look for Status message indicating login OK
                if (p.GetType() == typeof(xwmStatus))
                {
                    // This is the signal Login's acknowledgement loop waits for.
                    m_dsResponseStatus.SetStatus(true);
                }
            }
        }


        /// <summary>
        /// Holds the client state. Only SetState and GetState take the lock; Error and
        /// Error_Message are plain fields.
        /// </summary>
        class DsClientState
        {
            object m_SyncRoot = new object();
            public object SyncRoot
            {
                get
                {
                    return m_SyncRoot;
                }
            }
            private eClientState State
            {
                get
                {
                    return _clientState;
                }
                set
                {
                    _clientState = value;
                }
            }
            eClientState _clientState;

            string error_;
            public string Error
            {
                get
                {
                    return error_.ToString();
                }
                set
                {
                    error_ = value;
                }
            }

            string _error_message_;
            public string Error_Message
            {
                get
                {
                    return _error_message_;
                }
                set
                {
                    _error_message_ = value;
                }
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
        }

        /// <summary>
        /// Holds the socket state written by the callback threads and polled by Connect. The state
        /// is read and written under SyncRoot.
        /// </summary>
        class DSeSocketState
        {
            object m_SyncRoot = new object();
            public object SyncRoot
            {
                get
                {
                    return m_SyncRoot;
                }
            }

            private eSocketState State
            {
                get
                {
                    return thisState_;
                }
                set
                {
                    thisState_ = value;
                }
            }
            eSocketState thisState_;

            string error_;
            public string Error
            {
                get
                {
                    return error_.ToString();
                }
                set
                {
                    error_ = value;
                }
            }
            /// <summary>
            /// Stores the enum name of the transport error as text.
            /// </summary>
            public void SetError(eTransportError err)
            {
                Error = err.ToString();
            }

            string error_message_;
            public string Error_Message
            {
                get
                {
                    return error_message_;
                }
                set
                {
                    error_message_ = value;
                }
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
        }

        /// <summary>
        /// Flag guarded by a lock. Login clears it before sending, and OnDataReceived sets it when
        /// an xwmStatus message arrives.
        /// </summary>
        class DsResponseStatus
        {
            object m_SyncRoot = new object();
            public object SyncRoot
            {
                get
                {
                    return m_SyncRoot;
                }
            }

            public bool Status;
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

        }
    }
}
