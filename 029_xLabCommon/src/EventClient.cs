/*
 * Connects to an event server over ClientSocket and logs in to it. The socket calls back into this
 * class, which records each outcome in a locked socket-state holder. Connect starts host
 * resolution and polls that state every 50 ms, retrying after a timeout. Login calls Connect,
 * sends a serialized login message and can wait for an xwmStatus reply that OnDataReceived flags.
 * A volatile flag set from the timer thread ends the busy-wait loops, and Disconnect disposes the
 * timer so the next call creates a new one.
 */
using System;
using System.Threading;
using prineTia.Connector.ClientSocket;
using prineTia.Framework;

namespace xLab.Common {
    public class EventClient : IClientSocketCallback {
        /// <summary>
        /// Replaced with a new instance on each Connect call that is not already connected, and
        /// copied into QSCommonEnv.SyncSocket once the connection succeeds.
        /// </summary>
        private ClientSocket m_Socket;
        private Logger m_log;
        private xParamDictionary paramDic_;
        /// <summary>
        /// Written by the socket callbacks and read by Connect's polling loop; SetState and
        /// GetState lock inside the holder.
        /// </summary>
        private EventeSocketState m_dseSocketState;
        /// <summary>
        /// Set to Timeout by the timer callback and to SocketError by the socket error and close
        /// callbacks.
        /// </summary>
        private EventClientState m_dsClientState;
        /// <summary>
        /// Cleared just before the login write and set when an xwmStatus message arrives, which is
        /// how Login detects its acknowledgement.
        /// </summary>
        private EventResponseStatus m_dsResponseStatus;
        /// <summary>
        /// One-shot timer used both for the pause between connect retries and for the login
        /// acknowledgement wait.
        /// </summary>
        private Timer ConnectTimer;
        /// <summary>
        /// Seconds, passed straight to startConnectTimer.
        /// </summary>
        private int m_ConnectTimeoutSeconds;
        /// <summary>
        /// Minutes; Login multiplies it by 60 before passing it on, so 3 becomes 180 seconds and
        /// then 180000 ms.
        /// </summary>
        private int m_MessageSentTimeoutMin;
        /// <summary>
        /// Volatile because the timer thread sets it while the calling thread spins on it.
        /// </summary>
        private volatile bool dsTimerTimeout;
        /// <summary>
        /// Keeps received bytes across OnDataReceived calls, so a message split over several reads
        /// can still be parsed.
        /// </summary>
        private xWireParseState m_ps;
        /// <summary>
        /// Sent as the recipient id in every login message.
        /// </summary>
        public Guid EventServerGuid;

        public EventClient(Logger log_,DataServerDto Service_) {
            // These entries are wrapped in ClientSocketParams on every resolve attempt; host and
            // port are overwritten below and use_tls is added.
            paramDic_ = new xParamDictionary() { { "host_name", string.Empty }, { "port_number", string.Empty }, { "connect_try_count", "3" }, { "connect_try_wait", "1000" }, { "connect_timeout", "1000" }, { "dns_timeout", "1000" } };
            m_dseSocketState = new EventeSocketState();
            m_dsClientState = new EventClientState();
            m_dsResponseStatus = new EventResponseStatus();
            m_ConnectTimeoutSeconds = 3;
            m_MessageSentTimeoutMin = 3;
            m_ps = new xWireParseState();
            m_log = log_;
            Guid.TryParse(Service_.xds_guid, out EventServerGuid);
            paramDic_["port_number"] = Service_.xds_port;
            paramDic_["host_name"] = Service_.xds_ip;
            paramDic_["use_tls"] = Service_.xds_tls ? "true" : "false";
            // Starting as Closed means Connect's early return, which tests only for Connected,
            // does not fire before the first connection.
            m_dseSocketState.SetState(eSocketState.Closed);
            m_dsClientState.SetState(eClientState.None);
        }
        /// <summary>
        /// Creates the timer with an infinite due time, so it does not fire until startConnectTimer
        /// sets one.
        /// </summary>
        private void initializeConnectTimer() {
            dsTimerTimeout = false;
            TimerCallback TCB = new TimerCallback(dsTimeout);
            ConnectTimer = new Timer(TCB, null, Timeout.Infinite, Timeout.Infinite);
        }
        private void startConnectTimer(int seconds_) {
            dsTimerTimeout = false;
            // Converts seconds to milliseconds with no period, so the timer fires only once; for
            // example, 3 gives 3000 ms.
            ConnectTimer.Change(seconds_ * 1000, Timeout.Infinite);

        }
        /// <summary>
        /// Also safe to call before any timer exists or after DestroyTimer, because of the null
        /// check.
        /// </summary>
        private void stopConnectTimer() {
            if (ConnectTimer == null) {
                dsTimerTimeout = false;
            } else {
                ConnectTimer.Change(Timeout.Infinite, Timeout.Infinite);
                dsTimerTimeout = false;
            }
        }
        private void DestroyTimer() {
            if (ConnectTimer != null) {
                ConnectTimer.Dispose();
                ConnectTimer = null;
            }
        }
        /// <summary>
        /// Runs on a thread-pool thread; setting the flag is what releases the loops in Connect and
        /// Login.
        /// </summary>
        private void dsTimeout(Object obj) {
            dsTimerTimeout = true;
            m_dsClientState.SetState(eClientState.Timeout);
        }
        /// <summary>
        /// Returns at once when already Connected; otherwise builds a new socket and timer, starts
        /// resolution and polls until a final state. With the default retryCount of 1, the first
        /// Timeout retries once after a 3 second pause, and a second Timeout ends the loop, so two
        /// attempts are made in all; with 0, no retry is made.
        /// </summary>
        public ApiResult Connect(int retryCount = 1) {
            ApiResult Client_ret = new ApiResult() { Success = true, Error = string.Empty };
            if (m_dseSocketState.GetState() == eSocketState.Connected) {
                return Client_ret;
            }
            try {
                // Reset to None so a Timeout or error left by an earlier attempt does not end
                // the wait loop at once.
                m_dseSocketState.SetState(eSocketState.None);
                // Passing this instance makes the socket report DNS, connect, close, error and
                // data events back to the callback methods below.
                m_Socket = new ClientSocket(this);
                initializeConnectTimer();
                m_log.Info("xDbUpdate Parameters:");
                foreach (var p in paramDic_) {
                    m_log.Info(p.Key + " - " + p.Value);
                }
                // Starts the chain: OnDnsQueryComplete moves to Connecting and calls
                // m_Socket.Connect, which ends in OnSocketConnected or OnSocketError.
                m_Socket.ResolveHost(new ClientSocketParams(paramDic_));
                // Has no overall limit: if the socket never reaches one of the states tested
                // below, this loop keeps polling.
                while (true) {
                    System.Threading.Thread.Sleep(50);
                    eSocketState state = m_dseSocketState.GetState();
                    if (state == eSocketState.Timeout) {
                        // Post-decrement tests the old value, so a count of 1 allows one retry and
                        // is 0 when the next Timeout arrives.
                        if ((retryCount--) == 0) {
                            break;
                        }
                        // Cleared before the pause, so the loop does not see the same Timeout
                        // again after the retry begins.
                        m_dseSocketState.SetState(eSocketState.None);
                        startConnectTimer(m_ConnectTimeoutSeconds);
                        // Fixed wait of m_ConnectTimeoutSeconds before the next resolve, polled at
                        // 50 ms.
                        while (!dsTimerTimeout) {
                            System.Threading.Thread.Sleep(50);
                        }
                        m_Socket.ResolveHost(new ClientSocketParams(paramDic_));
                    } else if (state == eSocketState.Connected
                        || state == eSocketState.LoggedIn
                        || state == eSocketState.DnsError
                        || state == eSocketState.SslException
                        || state == eSocketState.Error
                        || state == eSocketState.Closed) {
                        // None, Connecting and NoDataServerFound are not in this list, so those
                        // states keep the loop polling.
                        break;
                    }

                }
                // LoggedIn, Error and Closed fall through to the default branch with a generic
                // message.
                switch (m_dseSocketState.GetState()) {
                    case eSocketState.Connected:
                        QSCommonEnv.SyncSocket =  m_Socket;
                        Client_ret = new ApiResult() { Success = true, Error = "Connected to DataServer" };
                        break;
                    case eSocketState.DnsError:
                        Client_ret = new ApiResult() { Success = false, Error = "Dns Error " + m_dseSocketState.Error_Message };
                        break;
                    case eSocketState.SslException:
                        Client_ret = new ApiResult() { Success = false, Error = "Ssl Exception " + m_dseSocketState.Error_Message };
                        break;
                    case eSocketState.Timeout:
                        Client_ret = new ApiResult() { Success = false, Error = "Timeout " + m_dseSocketState.Error_Message };
                        break;
                    default:
                        Client_ret = new ApiResult() { Success = false, Error = "Unknows Socket Error" };
                        break;
                }

            } catch (Exception exc_) {
                // Failures from socket creation, logging or resolution come back as a failed
                // ApiResult instead of an exception.
                Client_ret = new ApiResult() { Success = false, Error = "Exception: " + exc_.Message };

            }
            return Client_ret;

        }
        /// <summary>
        /// Connect returns straight away when already connected, so repeated logins reuse the
        /// socket. Without fWantAck_, success means only that the write was queued.
        /// </summary>
        public ApiResult Login(kvKey sendingEnity,Guid sendingGuid,string facilityname_,int facilityId_,short KeepAlive_, bool fWantAck_=false) {
            var LoginStatus = Connect();
            if (!LoginStatus.Success) {
                return LoginStatus;
            }
            xwmLogin login = new xwmLogin();
            login.SendingEntityUidType = sendingEnity;
            login.SendingEntityUid = sendingGuid;
            login.RecipientEntityUidType = kvKey.Server;
            login.RecipientEntityUid= EventServerGuid; 
            login.fWantAck = fWantAck_;
            login.HeartbeatInterval= KeepAlive_;
            login.SendingEntityName= facilityname_;
            login.FacilityUid = facilityId_;
            // Cleared before the write, so a status from an earlier exchange does not count as
            // this login's acknowledgement.
            m_dsResponseStatus.SetStatus(false);
            // Each call uses a new packet id; OnPacketSent ignores these ids.
            m_Socket.AsyncWrite(Guid.NewGuid(), login.Serialize());
            if (fWantAck_) {
                initializeConnectTimer();
                startConnectTimer(m_MessageSentTimeoutMin*60);
                // Checks every 50 ms until the status flag is set or the timer fires, stopping the
                // timer on success.
                do {
                    if (m_dsResponseStatus.GetStatus()) {
                        stopConnectTimer();
                        break;
                    }
                    System.Threading.Thread.Sleep(50);
                } while (!dsTimerTimeout);
                // Checked again after the loop, so a reply that lands just as the timer fires
                // still counts.
                if (!m_dsResponseStatus.GetStatus()) {
                    // Changes the result that Connect returned, so the caller sees the ack failure
                    // in the same object.
                    LoginStatus.Success = false;
                    LoginStatus.Error = "SyncServer failed to Ack login";
                }
            }
            return LoginStatus;

        }
        /// <summary>
        /// Does nothing when Connect was never called.
        /// </summary>
        public void Disconnect() {
            if (m_Socket != null) {
                m_Socket.Disconnect(false);
                DestroyTimer();
            }
        }
        public enum eClientState {
            None,
            WaitingResponse,
            ResponseReceived,
            ErrorResponse,
            Timeout,
            SocketError
        }
        /// <summary>
        /// Lock-guarded holder for the client state; only SetState and GetState take the lock,
        /// while Error and Error_Message do not.
        /// </summary>
        private class EventClientState {
            private eClientState _clientState;
            private String error_;
            private String _error_message_;
            public Object SyncRoot {
                get { return m_SyncRoot; }
            }
            private eClientState State {
                get { return _clientState; }
                set { _clientState = value; }
            }
            public String Error {
                get { return error_.ToString(); }
                set { error_ = value; }
            }
            public String Error_Message {
                get { return _error_message_; }
                set { _error_message_ = value; }
            }

            public void SetState(eClientState state) {
                lock (SyncRoot) { State = state; }
            }
            public eClientState GetState() {
                lock (SyncRoot) { return State; }
            }

            private Object m_SyncRoot = new Object();
        }

        public enum eSocketState {
            None,
            DnsError,
            SslException,
            Connecting,
            Connected,
            Closed,
            Error,
            LoggedIn,NoDataServerFound,Timeout
        }
        /// <summary>
        /// Same pattern for the socket state, plus SetError, which stores the transport error as
        /// text.
        /// </summary>
        private class EventeSocketState {
            private eSocketState thisState_;
            private String error_;
            private String error_message_;
            public Object SyncRoot {
                get { return m_SyncRoot; }
            }
            private eSocketState State {
                get { return thisState_; }
                set { thisState_ = value; }
            }
            public String Error {
                get { return error_.ToString(); }
                set { error_ = value; }
            }
            public void SetError(eTransportError err) {
                // Stores the enum name, so eTransportError.HostClosed is kept as "HostClosed".
                this.Error = err.ToString();
            }
            public String Error_Message {
                get { return error_message_; }
                set {
                    error_message_ = value;
                }
            }
            public void SetState(eSocketState state) {
                lock (SyncRoot) { State = state; }
            }
            public eSocketState GetState() {
                lock (SyncRoot) { return State; }
            }

            private Object m_SyncRoot = new Object();
        }
        /// <summary>
        /// Status is also a public field, but the accessors in this class go through the lock.
        /// </summary>
        private class EventResponseStatus {
            public bool Status;

            public Object SyncRoot {
                get { return m_SyncRoot; }
            }

            public void SetStatus(bool status_) {
                lock (SyncRoot) { Status = status_; }
            } 
            public bool GetStatus() {
                lock (SyncRoot) { return Status; }
            }

            private Object m_SyncRoot = new Object();
        }
        /// <summary>
        /// Turns transport errors into the socket states that Connect's loop checks:
        /// ConnectTimedOut becomes Timeout and can trigger a retry, while the named errors and the
        /// default end the loop. The default branch leaves the client state unchanged.
        /// </summary>
        public void OnSocketError(eTransportError error, string message) {
            switch (error) {
                case eTransportError.ConnectTimedOut: {
                    m_dseSocketState.SetState(eSocketState.Timeout);
                    m_dsClientState.SetState(eClientState.SocketError);
                    m_dseSocketState.SetError(error);
                    m_dseSocketState.Error_Message = message;
                }
                break;
                case eTransportError.DnsResolveFailed: {
                    m_dseSocketState.SetState(eSocketState.DnsError);
                    m_dsClientState.SetState(eClientState.SocketError);
                    m_dseSocketState.SetError(error);
                    m_dseSocketState.Error_Message = message;
                }
                break;
                case eTransportError.SslException: {
                    m_dseSocketState.SetState(eSocketState.SslException);
                    m_dsClientState.SetState(eClientState.SocketError);
                    m_dseSocketState.SetError(error);
                    m_dseSocketState.Error_Message = message;
                }
                break;
                default: {
                    m_dseSocketState.SetState(eSocketState.Error);
                    m_dseSocketState.SetError(error);
                    m_dseSocketState.Error_Message = message;
                }
                break;
            }
        }

        public void OnDnsQueryComplete(ClientSocketParams socketParams) {
            // Connecting is not a final state, so Connect keeps polling while the TCP connect runs
            // with the same parameters.
            m_dseSocketState.SetState(eSocketState.Connecting);
            m_Socket.Connect(socketParams);
        }

        public void OnSocketConnected(ClientSocketParams socketParams) {
            // Ends Connect's wait and leads to the success result.
            m_dseSocketState.SetState(eSocketState.Connected);

        }

        public void OnSocketClosed() {
            // Closed ends Connect's loop and is reported there through the default branch.
            m_dseSocketState.SetState(eSocketState.Closed);
            m_dseSocketState.SetError(eTransportError.HostClosed);
            m_dseSocketState.Error_Message = "Host Closed the Connection";
            m_dsClientState.SetState(eClientState.SocketError);
        }

        public void OnPacketSent(Guid packetUid) {
        }

        /// <summary>
        /// Returns early when the header cannot be parsed yet, and waits for more data to be
        /// appended.
        /// </summary>
        public void OnDataReceived(byte[] data, int length) {
            m_ps.AppendData(data, length);
            if (!m_ps.TryParseHeader()) {
                return;
            }

            xWireMessageBase msg = xWireMessageBase.Deserialize(m_ps);
            if (msg == null) {
                m_log.Error("Could not Deserialize PacketBuffer");
                return;
            }
            // Exact type comparison, so a subclass of xwmBroadCast would not match.
            if(msg.GetType()== typeof(xwmBroadCast)) {
                var modelRefresh = ((xwmBroadCast)msg);
                if (modelRefresh.Command == kvCommandCode.RefreshModel) {
                    // Looks up the delegate for the broadcast model and calls it at once, on the
                    // callback thread.
                    BuildPersistent.GetModelFunc(modelRefresh.Model)();
                }
            }
            // Any xwmStatus message sets the flag; the message content is not examined.
            if (msg.GetType() == typeof(xwmStatus)) {
                m_dsResponseStatus.SetStatus(true);
            }

        }

    }
}
