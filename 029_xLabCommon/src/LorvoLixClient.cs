/*
 * Sends wire messages to a data server over a TLS client socket and blocks the calling thread
 * until socket callbacks report an outcome. Two small lock-guarded state holders connect the
 * threads. The socket state tracks resolve and connect progress, and Connect polls it every 50 ms.
 * The client state tracks one request, and SendClientMessage polls it. The socket library moves
 * things forward through the IClientSocketCallback methods: ResolveHost leads to
 * OnDnsQueryComplete, which calls Connect and then OnSocketConnected, and received bytes parse
 * into status reports that settle the request. One timer serves both the retry pause and the
 * response timeout.
 */
using System;
using xLab.Enums;
using prineTia.Framework;
using prineTia.Connector.ClientSocket;
using System.Threading;

namespace xLab.Common
{
    /// <summary>
    /// Handles one socket and one request at a time: both state holders, the parse state and the
    /// timer belong to the instance, so concurrent sends on one instance share them.
    /// </summary>
    public class LorvoLixClient : IClientSocketCallback
    {
        /// <summary>
        /// Null until the first Connect; Disconnect and SendClientMessage use whichever socket
        /// Connect created last.
        /// </summary>
        private ClientSocket m_Socket;

        private Logger m_log;

        /// <summary>
        /// Passed as ClientSocketParams to every ResolveHost call; the constructor replaces the
        /// empty host and port with the DTO's values and adds use_tls on top of these defaults.
        /// </summary>
        private xParamDictionary paramDic_;


        /// <summary>
        /// Outcome of the current request; WaitingResponse is the only value SendClientMessage
        /// keeps waiting on, and the others are end states set by callbacks or the timer.
        /// </summary>
        public enum eClientState
        {
            None = 0,
            WaitingResponse = 1,
            ResponseReceived = 2,
            ErrorResponse = 3,
            Timeout = 4,
            SocketError = 5
        }

        /// <summary>
        /// Connection progress written by the socket callbacks and read by Connect's polling loop.
        /// </summary>
        public enum eSocketState
        {
            None = 0,
            DnsError = 1,
            SslException = 2,
            Connecting = 3,
            Connected = 4,
            Closed = 5,
            Error = 6,
            LoggedIn = 7,
            NoDataServerFound = 8,
            Timeout = 9
        }

        /// <summary>
        /// Only the state value is read and written under SyncRoot; Error and Error_Message are
        /// plain fields set next to it.
        /// </summary>
        private class DsClientState
        {
            public object SyncRoot
            {
                get { return m_SyncRoot; }
            }
            private eClientState _clientState;

            private eClientState State
            {
                get { return _clientState; }
                set { _clientState = value; }
            }

            public string Error
            {
                get { return error_.ToString(); }
                set { error_ = value; }
            }
            private string error_;

            public string Error_Message
            {
                get { return _error_message_; }
                set { _error_message_ = value; }
            }
            private string _error_message_;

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

            private Object m_SyncRoot = new Object();
        }

        /// <summary>
        /// Unlike DsClientState, Error returns an empty string when unset, so it can be logged or
        /// concatenated before any socket error has been recorded.
        /// </summary>
        private class DSeSocketState
        {

            public object SyncRoot
            {
                get { return m_SyncRoot; }
            }
            private eSocketState thisState_;

            private eSocketState State
            {
                get { return thisState_; }
                set { thisState_ = value; }
            }

            public string Error
            {
                get { return error_ ?? string.Empty; }
                set { error_ = value; }
            }
            private string error_;

            /// <summary>
            /// Stores the enum name of the transport error, for example ConnectTimeout, as the text
            /// SendClientMessage returns on a socket failure.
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
            private string error_message_;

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

            private Object m_SyncRoot = new Object();
        }
        private DsClientState m_dsClientState;
        private DSeSocketState m_dseSocketState;
        /// <summary>
        /// Accumulates received bytes across OnDataReceived calls until a whole wire message can be
        /// parsed; it is created once and kept for the life of the client.
        /// </summary>
        private xWireParseState m_ps;
        private string m_Progress;

        private System.Threading.Timer dsTimer;

        /// <summary>
        /// Written by the timer's thread-pool thread and polled by Connect's retry wait, so it is
        /// volatile to make the loop see the update.
        /// </summary>
        private volatile bool dsTimerTimeout = false;

        /// <summary>
        /// Leaves the client disconnected, with socket state Closed and client state None; there is
        /// no socket and no timer until Connect runs.
        /// </summary>
        public LorvoLixClient(Logger log_, DataServerDto Service_)
        {

            m_Socket = null;

            paramDic_ = new xParamDictionary
            {
                {"host_name", string.Empty},
                {"port_number", string.Empty},
                {"connect_try_count", "3"},
                {"connect_try_wait", "1000"},
                {"connect_timeout", "1000"},
                {"dns_timeout",  "1000"}
            };

            m_dseSocketState = new DSeSocketState();
            m_dsClientState = new DsClientState();
            m_ps = new xWireParseState();
            m_Progress = string.Empty;
            dsTimerTimeout = false;

            m_log = log_;

            paramDic_["port_number"] = Service_.xds_port;
            paramDic_["host_name"] = Service_.xds_ip;
            paramDic_["use_tls"] = "true";

            m_dseSocketState.SetState(eSocketState.Closed);
            m_dsClientState.SetState(eClientState.None);
            m_Progress = string.Empty;
        }

        /// <summary>
        /// Returns at once if already connected; otherwise it starts an asynchronous resolve and
        /// polls the socket state until a callback settles it. retryCount counts extra attempts
        /// after a connect timeout: with the default 1, the first Timeout pauses 3 s and resolves
        /// again, and a second Timeout ends the loop with a Timeout result.
        /// </summary>
        public ApiResult Connect(int retryCount = 1)
        {
            ApiResult res = new ApiResult { Success = true, Error = string.Empty };

            if (m_dseSocketState.GetState() == eSocketState.Connected)
            {
                return res;
            }
            try
            {
                // Resetting to None first keeps a stale state from a previous session from
                // ending the wait loop at once.
                m_dseSocketState.SetState(eSocketState.None);

                m_Socket = new ClientSocket(this);

                // A fresh, disarmed timer is made before resolving, because both the retry pause
                // and later request timeouts arm it.
                initializeTimer();
                m_Socket.ResolveHost(new ClientSocketParams(paramDic_));

                // Loops until Connected, DnsError, SslException, Error or Closed, or until retries
                // run out after a Timeout.
                for (; ; )
                {
                    Thread.Sleep(50);
                    var state = m_dseSocketState.GetState();

                    if (state == eSocketState.Timeout)
                    {
                        // Post-decrement: the test sees the old count, so a retryCount of 0 gives
                        // up on the first Timeout and a retryCount of 1 allows one retry.
                        if (retryCount-- == 0)
                            break;

                        // The state is cleared before the pause so the next pass does not see the
                        // old Timeout and count it again.
                        m_dseSocketState.SetState(eSocketState.None);
                        // Arming the timer also makes dsTimeout set the client state to Timeout;
                        // SendClientMessage sets WaitingResponse before writing, so that value
                        // does not carry into a request.
                        startTimer(3);

                        while (!dsTimerTimeout) Thread.Sleep(50);
                        // After the 3-second pause the whole resolve-and-connect chain restarts
                        // with the same parameters.
                        m_Socket.ResolveHost(new ClientSocketParams(paramDic_));
                        continue;
                    }

                    if (state == eSocketState.Connected) break;
                    if (state == eSocketState.DnsError) break;
                    if (state == eSocketState.SslException) break;
                    if (state == eSocketState.Error || state == eSocketState.Closed) break;
                }

                // Error and Closed reach the default branch, which reports them with the same "Dns
                // Error" prefix as a DNS failure.
                switch (m_dseSocketState.GetState())
                {
                    case eSocketState.Connected:
                        return new ApiResult { Success = true, Error = string.Empty };
                    case eSocketState.DnsError:
                        return new ApiResult { Success = false, Error = "Dns Error " + m_dseSocketState.Error_Message };
                    case eSocketState.SslException:
                        return new ApiResult { Success = false, Error = "Ssl Exception " + m_dseSocketState.Error_Message };
                    case eSocketState.Timeout:
                        return new ApiResult { Success = false, Error = "Timeout " + m_dseSocketState.Error_Message };
                    default:
                        return new ApiResult { Success = false, Error = "Dns Error " + m_dseSocketState.Error_Message };

                }
            }
            catch (Exception ex)
            {
                // Any exception raised in the connect sequence becomes a failed result instead of
                // propagating to the caller.
                res = new ApiResult { Success = false, Error = "Exception: " + ex.Message };
            }
            return res;
        }

        /// <summary>
        /// Does nothing unless the socket state is Connected, and does not change the state itself;
        /// the state moves to Closed only when OnSocketClosed is called.
        /// </summary>
        public void Disconnect()
        {
            if (m_dseSocketState.GetState() != eSocketState.Connected)
                return;

            m_Socket.Disconnect(false);
        }


        /// <summary>
        /// Reads the patient for obj.sid, renders its report, and sends it with the portal
        /// credentials as one wire message. It then records the send as an outbound queue entry
        /// whose final status mirrors the send result. A missing report is logged and returned as
        /// success without sending. A patient still marked AddNew, or a missing password, ends in
        /// an exception result with no queue entry.
        /// </summary>
        public ApiResult SendWebPortalReport(ApiObj obj, Guid SendingEnitity, kvKey SendingType, int timeoutSec = 2)
        {
            ApiResult res = new ApiResult();

            try
            {
                m_Progress = string.Empty;

                var client = obj.webClient;

                var rr = new RenderReport();

                m_log.Debug3($"Reading Patient Record by SID: {obj.sid}");
                var patient = PatientModel.Read(obj.sid, ePatientRead.SampleId);
                // A read whose status is still AddNew is treated as "patient not found".
                if (patient.status == eStatus.AddNew)
                    throw new Exception($"Failed to read Patient for SID: {obj.sid}");

                m_log.Debug3("Rendering Report");
                var reportMemory = rr.renderSeparateReports(patient, obj.host.device.dev_id.Value, obj.rReportType, false, false, false);
                if (reportMemory == null)
                {
                    m_log.Error("No report for " + patient.Visits[0].Samples[0].s_accno);
                    return new ApiResult { Success = true, Error = string.Empty };
                }

                m_log.Debug3("Readng LORVOLIX PW");
                string pw = WebPortalAccess.PortalCredentialsModel.ReadPw(obj.webClient.ClientId);
                if (string.IsNullOrEmpty(pw))
                {
                    throw new Exception("Client PW not found");
                }

                m_log.Debug3("Creating Wire Message");
                // The first visit and its first sample supply the accession number and visit id;
                // RecipientEntityUid and RefMessageUid are fresh GUIDs on each call.
                var xwm = new xwmWebPortalReport()
                {
                    MessageUid = Guid.NewGuid(),
                    SendingEntityUidType = SendingType,
                    SendingEntityUid = SendingEnitity,
                    RecipientEntityUidType = kvKey.WebPortalHostUidType,
                    RecipientEntityUid = Guid.NewGuid(),
                    RefMessageUid = Guid.NewGuid(),
                    Accno = patient.Visits[0].Samples[0].s_accno,
                    Mrn = patient.pt_mrn,
                    VisitId = patient.Visits[0].v_id,
                    Sid = obj.sid,
                    ClientId = obj.webClient.ClientId,
                    Url = WebPortalAccess.DatabaseXML.WebPortalBaseAPI,
                    Creds = pw,
                    BinaryBlob = APFileIO.StreamToByte(reportMemory)
                };

                m_log.Debug3("Sending Message");
                // The result is kept rather than returned at once, so the queue entry below is
                // written whether the send succeeded or failed.
                res = SendClientMessage(xwm.Serialize(), timeoutSec);

                // Only identifiers go into the queued JSON body, not the report bytes.
                var body = new
                {
                    client = client.ClientId,
                    mrn = patient.pt_mrn,
                    visitid = patient.Visits[0].v_id,
                    accno = patient.Visits[0].Samples[0].s_accno,
                    idx = obj.sid,
                };

                m_log.Debug3("Serializing Json Object");
                var jsonString = Newtonsoft.Json.JsonConvert.SerializeObject(body);

                m_log.Debug3("Encoding Json Object");
                byte[] bytes = System.Text.Encoding.UTF8.GetBytes(jsonString);

                m_log.Debug3("Configuring DsQueue");
                //Create a record in the DSQUEUE...
                var fenrilia = new FenriliaDto()
                {
                    fenrilia_status = FENRILIAStatus.New,
                    fenrilia_type = FENRILIADirection.Outbound,
                    fenrilia_messagetype = FENRILIAMessageType.xPortalResults,
                    fenrilia_typeid = 0,
                    fenrilia_dtadd = DateTime.Now,
                    fenrilia_destdevice = client.ClientUid,
                    fenrilia_exceptions = "Web Portal Results",
                    fenrilia_datatype = FENRILIADataType.WireMessage,
                    fenrilia_data = bytes
                };
                fenrilia.fenrilia_dtdstry = fenrilia.fenrilia_dtadd;

                m_log.Debug3("Writing Dsqueue");
                // The first write stores the entry as New; the same object is then written again
                // as Complete or Error, with the outcome text appended to fenrilia_exceptions.
                FenriliaModel.InsertOrUpdate(fenrilia);

                var fenrilia_id = fenrilia.fenrilia_id.Value;
                if (res.Success)
                {
                    fenrilia.fenrilia_status = FENRILIAStatus.Complete;
                    fenrilia.fenrilia_exceptions += $"\r\n                        " +
                        $"{Environment.NewLine}Result messaged accepted by Web Portal";
                    fenrilia.Status = eStatus.Saved;
                    FenriliaModel.InsertOrUpdate(fenrilia);
                }
                else
                {
                    fenrilia.fenrilia_status = FENRILIAStatus.Error;
                    fenrilia.fenrilia_exceptions += $"\r\n                        " +
                        $"{Environment.NewLine}\r\n{res.Error}";
                    fenrilia.Status = eStatus.Saved;
                    FenriliaModel.InsertOrUpdate(fenrilia);
                }

                return res;
            }
            catch (Exception ex)
            {
                return new ApiResult { Success = false, Error = "Exception: " + ex.Message };
            }
        }


        /// <summary>
        /// Connects if needed, writes once and blocks until a callback or the timer leaves
        /// WaitingResponse; a positive timeoutSec bounds the wait.
        /// </summary>
        public ApiResult SendClientMessage(byte[] bytes_, int timeoutSec = 0)
        {
            // A failed connect returns Connect's own result unchanged, including its Dns, Ssl or
            // Timeout text.
            ApiResult res = Connect();
            if (!res.Success)
            {
                m_log.Error("Failed to connect to LORVOLIX");
                return res;
            }


            m_log.Debug3("Setting Machine State");
            // WaitingResponse is set before the write so a quick reply sets ResponseReceived
            // afterwards instead of being overwritten, which would leave the loop waiting.
            m_dsClientState.SetState(eClientState.WaitingResponse);
            // The timer is armed only after WaitingResponse is set, because its callback sets
            // Timeout and an earlier fire would be overwritten; timeoutSec 2 arms it for 2000 ms.
            if (timeoutSec > 0)
                startTimer(timeoutSec);

            m_log.Debug3("Writing to Socket");
            m_Socket.AsyncWrite(Guid.NewGuid(), bytes_);


            m_log.Debug3("Waiting for a Response");
            // Only a status report, a socket error or close, or the running timer ends this wait.
            while (m_dsClientState.GetState() == eClientState.WaitingResponse)
            {
                Thread.Sleep(50);
            }
            // Disarms the timer so a late fire cannot set Timeout during the next request.
            stopTimer();

            m_log.Debug3("Response Received");

            m_log.Debug3($"Client Status {m_dsClientState.GetState()}");

            switch (m_dsClientState.GetState())
            {
                case eClientState.ResponseReceived:
                    m_log.Info("Response Success!");
                    res = new ApiResult { Success = true, Error = string.Empty };
                    break;

                case eClientState.ErrorResponse:
                    m_log.Error("Response Failure! " + m_dsClientState.Error);
                    res = new ApiResult { Success = false, Error = m_dsClientState.Error };
                    break;

                case eClientState.Timeout:
                    m_log.Error("Response Failure! Timed Out");
                    res = new ApiResult { Success = false, Error = "Timmed out waiting for a Response for the LORVOLIX" };
                    break;

                // Socket failures return the socket holder's error text, which is the transport
                // error name stored by SetError.
                case eClientState.SocketError:
                    m_log.Error("Response Failure! " + m_dseSocketState.Error);
                    res = new ApiResult { Success = false, Error = m_dseSocketState.Error };
                    break;
                default:
                    m_log.Error("Response Failure! Unknown Error");
                    res = new ApiResult { Success = false, Error = "Unknown Error" };
                    break;
            }

            return res;
        }

        /// <summary>
        /// Due time and period are both Infinite, so the timer exists but does not fire until
        /// startTimer arms it.
        /// </summary>
        private void initializeTimer()
        {
            dsTimerTimeout = false;
            System.Threading.TimerCallback timerCallback = dsTimeout;
            dsTimer = new Timer(timerCallback, null, Timeout.Infinite, Timeout.Infinite);
        }

        /// <summary>
        /// One-shot: the period stays Infinite and seconds are scaled to milliseconds, so 3 becomes
        /// 3000.
        /// </summary>
        private void startTimer(int seconds_)
        {
            dsTimerTimeout = false;
            dsTimer.Change(seconds_ * 1000, Timeout.Infinite);
        }

        /// <summary>
        /// When no timer was ever created, for example before any Connect, it only clears the flag.
        /// </summary>
        private void stopTimer()
        {
            if (dsTimer == null)
            {
                dsTimerTimeout = false;
                return;
            }
            dsTimer.Change(Timeout.Infinite, Timeout.Infinite);
            dsTimerTimeout = false;
        }

        /// <summary>
        /// Runs on a thread-pool thread when the armed timer expires; the flag ends Connect's retry
        /// pause, and the Timeout state ends a pending SendClientMessage wait.
        /// </summary>
        private void dsTimeout(object obj)
        {
            dsTimerTimeout = true;
            m_dsClientState.SetState(eClientState.Timeout);
        }


        #region OnSocketCallback

        /// <summary>
        /// ConnectTimeout makes Connect retry, while NoSuchHost and SslException end it. All three
        /// also set the client state to SocketError, which ends a pending send. Any other error
        /// changes only the socket state, to Error, which ends Connect's loop but leaves the client
        /// state as it was.
        /// </summary>
        public void OnSocketError(eTransportError error, string message)
        {
            switch (error)
            {
                case eTransportError.ConnectTimeout:
                    m_dseSocketState.SetState(eSocketState.Timeout);
                    m_dsClientState.SetState(eClientState.SocketError);
                    m_dseSocketState.SetError(error);
                    m_dseSocketState.Error_Message = message;
                    break;

                case eTransportError.NoSuchHost:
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

                default:
                    m_dseSocketState.SetState(eSocketState.Error);
                    m_dseSocketState.SetError(error);
                    m_dseSocketState.Error_Message = message;
                    break;
            }
        }

        /// <summary>
        /// Second step of the chain started by ResolveHost: the resolved parameters go straight
        /// into the socket's connect.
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
        /// Ends both waits: Connect stops on Closed, and a pending send stops on SocketError.
        /// </summary>
        public void OnSocketClosed()
        {
            m_dseSocketState.SetState(eSocketState.Closed);
            m_dsClientState.SetState(eClientState.SocketError);
        }

        public void OnPacketSent(Guid packetUid)
        {

        }

        /// <summary>
        /// Data may arrive in pieces, so the bytes are appended to the shared parse state and
        /// nothing happens until a header parses; a null deserialize result leaves the request
        /// state unchanged.
        /// </summary>
        public void OnDataReceived(byte[] data, int length)
        {
            m_ps.AppendData(data, length);
            if (!m_ps.TryParseHeader())
                return;

            var xwm = xWireMessageBase.Deserialize(m_ps);
            if (xwm == null)
                return;

            // The dynamic cast picks the HandleWireMessage overload by the message's runtime type
            // at run time; only the xwmStatusReport overload exists in this class, so any other
            // type fails binding with a RuntimeBinderException.
            HandleWireMessage((dynamic)xwm);
        }

        /// <summary>
        /// Any status code other than Error counts as success for the waiting send; on Error,
        /// StatusMessage becomes the text SendClientMessage returns.
        /// </summary>
        private void HandleWireMessage(xwmStatusReport xwm)
        {
            if (xwm.StatusCode == kvStatusCode.Error)
            {
                m_dsClientState.SetState(eClientState.ErrorResponse);
                m_dsClientState.Error = xwm.StatusMessage;
            }
            else
                m_dsClientState.SetState(eClientState.ResponseReceived);
        }
        #endregion
    }
}
