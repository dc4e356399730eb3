/*
 * Sends queued e-mail jobs stored as FenriliaDto rows over SMTP. Mail only holds values, and its
 * message starts empty. eMailConnector uses the first configured e-mail server; if there is none,
 * no worker thread starts and the static instance stays unset. Add queues a row at any time; the
 * worker polls every 100 ms and, while nothing is in flight, takes the row Peek returns, decodes
 * its stored wire message into a MailMessage and starts an asynchronous send. The send callback or
 * the exception path records the result, removes the row and frees the worker for the next one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Net.Mail;
using prineTia.Framework;
using xLab.Enums;

namespace xLab.Common
{
    public class Mail
    {
        public Mail()
        {
            mail = new MailMessage();
        }

        public MailMessage mail { get; set; }

        public string password { get; set; }

        public string attachment { get; set; }

        public List<string> to { get; set; }

        public List<string> cc { get; set; }

        public string body { get; set; }

        public Stream stream { get; set; }

        public EmailLogDto elog { get; set; }

    }

    /// <summary>
    /// Sends queued FENRILIA e-mails one at a time. vmMutex holds the item in flight and is cleared by
    /// the send callbacks, which write the outcome into the item's queue row (status Changed).
    /// </summary>
    public class eMailConnector
    {
        private Logger m_log;

        ThreadProcImpl m_eMailThread;

        /// <summary>
        /// Set only by a constructor that found a server.
        /// </summary>
        public static eMailConnector m_emailConnector;

        private enum eReason
        {
            None,
            CanceledByUser,
            Error,
            InternalError
        }
        private EmailServerDto server = null;

        /// <summary>
        /// Holds the row being sent, or null when the worker may start the next one.
        /// </summary>
        private VarMutex<FenriliaDto> vmMutex = new VarMutex<FenriliaDto>();

        private class UserState
        {
            public MailMessage email { get; set; }

            public FenriliaDto que { get; set; }
        }

        private SyncList<FenriliaDto> emailQue = new SyncList<FenriliaDto>();

        public eMailConnector(Logger log_)
        {
            m_log = log_;

            //Get Server 
            if (EmailServerModel.Persistent.Count == 0) return;

            server = EmailServerModel.Persistent[0];

            if (server == null) return;

            vmMutex.Value = null;

            m_eMailThread = ThreadProcImpl.CreateThread(eMailThread);

            m_emailConnector = this;
        }

        public void Add(FenriliaDto fenrilia)
        {
            emailQue.Add(fenrilia);
        }

        /// <summary>
        /// Does nothing when no server was found, since no thread was started; otherwise it waits
        /// without limit for the thread to exit.
        /// </summary>
        public void Stop()
        {
            if (m_eMailThread != null)
            {
                m_log.Info("Stopping eMail Que Thread");
                m_eMailThread.Stop();
                m_log.Info("Waiting for eMail Que Thread to Stop");
                m_eMailThread.WaitForExit(-1);
            }
        }

        private void eMailStream(FenriliaDto que)
        {
            try
            {
                // Starts reading fenrilia_data at offset 5.
                xwmEmail xwm = (xwmEmail)xWireMessageBase.Deserialize(prineTia.Framework.kvMessageType.Email, new PacketBuffer(que.fenrilia_data, 5, false));

                // The e-mail itself travels as a binary blob inside the wire message and is
                // decoded by xEmail.
                PacketBuffer pb = new PacketBuffer(xwm.BinaryBlob, 0, xwm.BinaryBlob.Length, false);

                prineTia.Framework.xEmail xeml = new prineTia.Framework.xEmail();

                xeml.Deserialize(pb);

                System.Net.Mail.MailMessage ema = xeml.CreateEmailMessage();

                // Decode errors are appended to fenrilia_exceptions one per line and saved; the
                // row is also marked Error when the message has neither To nor From.
                if (xeml.errors.Count > 0)
                {
                    foreach (var err in xeml.errors)
                    {
                        que.fenrilia_exceptions = que.fenrilia_exceptions + "\n" + err;
                    }
                    que.Status = Enums.eStatus.Changed;
                    FenriliaModel.InsertOrUpdate(que);

                    if (ema.To == null && ema.From == null)
                    {
                        que.fenrilia_status = FENRILIAStatus.Error;
                        FenriliaModel.InsertOrUpdate(que);
                    }

                }

                // A new SmtpClient per row, built from the stored server settings.
                SmtpClient smpt = new SmtpClient(server.server);

                smpt.Port = (int)server.port;

                smpt.Credentials = new NetworkCredential(server.username, server.password);

                smpt.EnableSsl = server.ssl;

                // Carries the row and message to the completion callback.
                UserState us = new UserState { que = que, email = ema, };

                smpt.SendCompleted += new SendCompletedEventHandler(sendCompleteCallBack);

                smpt.SendAsync(ema, us);

            }
            catch (Exception ex)
            {
                // An exception before the send starts is recorded as an internal error, which also
                // clears vmMutex so the worker moves on.
                OnEmailError(que, eReason.InternalError, ex.Message, new List<string>());
            }

        }

        /// <summary>
        /// The returned stream's Position is left at the end of the written bytes.
        /// </summary>
        private System.IO.Stream byteArrayToStream(byte[] array_)
        {
            System.IO.MemoryStream mem = new System.IO.MemoryStream();

            mem.Write(array_, 0, array_.Length);

            return mem;
        }

        private void sendCompleteCallBack(Object sender, AsyncCompletedEventArgs e)
        {
            UserState us = (UserState)e.UserState;

            List<string> to_ = new List<string>();
            // Recipient addresses are collected only for the error text.
            foreach (var toa in us.email.To)
            {
                to_.Add(toa.Address);
            }

            // A canceled send with no Error is first recorded as canceled; the else branch then
            // calls OnEmailSent, which finds vmMutex already null and does nothing.
            if (e.Cancelled)
            {
                OnEmailError(us.que, eReason.CanceledByUser, null, to_);
            }

            if (e.Error != null)
            {
                OnEmailError(us.que, eReason.Error, e.Error.Message, to_);
            }
            else
            {
                OnEmailSent(us.que);
            }
        }

        private void eMailThread(System.Threading.ManualResetEvent exitEvent_)
        {
            while (true)
            {
                // Returns once the exit event is set; otherwise the 100 ms wait is the polling
                // delay.
                if (exitEvent_.WaitOne(100)) return;

                if (emailQue.isEmpty) continue;

                // Only one send is in flight at a time.
                if (vmMutex.Value != null) continue;

                var que = emailQue.Peek();

                vmMutex.Value = que;

                eMailStream(que);
            }
        }

        private void OnEmailSent(FenriliaDto que)
        {
            // Ignored when no row is in flight, e.g. after an error has already closed this one.
            if (vmMutex.Value != null)
            {
                que.fenrilia_exceptions = que.fenrilia_exceptions + "\nEmail(s) Sent";
                que.fenrilia_status = FENRILIAStatus.Complete;
                que.Status = eStatus.Changed;
                FenriliaModel.InsertOrUpdate(que);
                emailQue.Remove(que);
                vmMutex.Value = null;
            }
        }
        private void OnEmailError(FenriliaDto que, eReason reason_, string msg_, List<string> to_)
        {
            // Only acts while an item is in flight. The reason text replaces fenrilia_exceptions, not
            // appends to it.
            if (vmMutex.Value != null)
            {
                // Addresses are joined by newlines; e.g. Error with message m and recipients a and
                // b gives Email Error: m, newline, to: a, newline, b. InternalError drops the
                // addresses.
                string to = string.Empty;
                foreach (string ot in to_)
                {
                    if (string.IsNullOrEmpty(to))
                        to = ot ?? "";
                    else
                        to = to + "\n" + ot;
                }
                switch (reason_)
                {
                    case eReason.CanceledByUser: to = "Email Canceled by User to: " + to; break;
                    case eReason.Error: to = "Email Error: " + msg_ + "\nto: " + to; break;
                    case eReason.InternalError: to = "Email Internal Error:\n" + msg_; break;
                }
                que.fenrilia_exceptions = to;
                que.fenrilia_status = FENRILIAStatus.Error;
                que.Status = eStatus.Changed;
                FenriliaModel.InsertOrUpdate(que);
                emailQue.Remove(que);
                vmMutex.Value = null;
            }
        }
    }

}
