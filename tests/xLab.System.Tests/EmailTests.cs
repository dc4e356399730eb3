/*
 * Drives the running xLab through the shared session to set up e-mail, then sends mail to a local
 * SMTP sink. Each sending test starts an SmtpSink, which listens on a free loopback port and
 * serves one connection on a background thread. It then calls SaveServer with that port, so the
 * saved server, the reloaded tables and a rebuilt e-mail connector all point at the sink. After
 * the sending action is pressed on a screen, the test thread blocks on the sink's Done event and
 * reads the recorded lines under the same lock the sink writes them with. Arrived also waits for
 * the newest e-mail row in dsqueue to reach status 6.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using prineTia.Framework;
using xLab;
using xLab.Common;
using Xunit;

/// <summary>
/// Classes in the same xUnit collection never run in parallel, so only one test at a time drives
/// the one xLab session and its database.
/// </summary>
[Collection("xLab")]
public class EmailTests
{
    private readonly XLabSession s;

    public EmailTests(XLabSession s_)
    {
        s = s_;
    }

    /// <summary>
    /// An SMTP server on 127.0.0.1 that takes one message: it offers AUTH PLAIN and keeps the
    /// commands (decoded credentials included) and the message text it was sent.
    /// </summary>
    private sealed class SmtpSink : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system choose a free port, so no fixed port has to be free; Port reads
        /// the chosen one back.
        /// </summary>
        private readonly TcpListener m_listener = new TcpListener(IPAddress.Loopback, 0);
        /// <summary>
        /// Filled on the sink's thread and read on the test thread, so both sides lock on the list
        /// itself.
        /// </summary>
        public readonly List<string> Lines = new List<string>();
        /// <summary>
        /// Set when the message's closing dot is answered, not at QUIT, so a test can check the
        /// lines while the client is still connected.
        /// </summary>
        public readonly ManualResetEventSlim Done = new ManualResetEventSlim();
        /// <summary>
        /// Only meaningful after Start, which the constructor calls; before that the endpoint still
        /// holds the requested 0.
        /// </summary>
        public int Port => ((IPEndPoint)m_listener.LocalEndpoint).Port;

        public SmtpSink()
        {
            m_listener.Start();
            // Start comes first, so a client that connects before the thread reaches
            // AcceptTcpClient waits in the listen backlog; the thread is a background one, so a
            // client that never connects cannot keep the test process alive.
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            try
            {
                // Any failure ends the thread quietly, whether the listener was stopped or the
                // connection broke; a test sees it only as Done never being set.
                Talk();
            }
            catch (Exception)
            {
                // The listener was stopped before a client came.
            }
        }

        private void Talk()
        {
            // Only one client is ever accepted: once it disconnects or quits, the thread ends and
            // the listener serves nobody else.
            using (TcpClient client = m_listener.AcceptTcpClient())
            using (var reader = new StreamReader(client.GetStream()))
            using (var writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" })
            {
                // The writer flushes after every line and ends lines with CRLF, so this greeting
                // and each reply reach the client before the next ReadLine blocks.
                writer.WriteLine("220 localhost");
                // Reads until the client closes the stream (ReadLine returns null) or sends QUIT;
                // the lines of the message body pass through here too and get no reply, as the
                // client expects until the closing dot.
                for (string line; (line = reader.ReadLine()) != null;)
                {
                    // The PLAIN payload is base64 of an authorization id, NUL, user, NUL,
                    // password, and 11 is the length of "AUTH PLAIN ". With an empty authorization
                    // id, the decoded NUL labuser NUL secret becomes " labuser secret" and is
                    // trimmed to "labuser secret", the form the first test asserts.
                    if (line.StartsWith("AUTH PLAIN "))
                        line = "AUTH PLAIN " + Encoding.UTF8.GetString(Convert.FromBase64String(line.Substring(11))).Replace('\0', ' ').Trim();
                    // Every line is kept, headers and base64 body lines included, so tests can
                    // search for the Subject and the attachment.
                    lock (Lines) Lines.Add(line);
                    if (line.StartsWith("EHLO"))
                        writer.WriteLine("250-localhost\r\n250 AUTH PLAIN");
                    else if (line.StartsWith("AUTH"))
                        writer.WriteLine("235 ok");
                    else if (line == "DATA")
                        writer.WriteLine("354 go on");
                    else if (line == ".")
                    {
                        writer.WriteLine("250 queued");
                        // Set only after the 250 reply has been flushed to the client.
                        Done.Set();
                    }
                    else if (line == "QUIT")
                    {
                        writer.WriteLine("221 bye");
                        // Leaving the loop disposes the writer, the reader and the client, which
                        // closes the connection.
                        break;
                    }
                    else if (line.StartsWith("MAIL") || line.StartsWith("RCPT") || line.StartsWith("HELO") || line.StartsWith("RSET"))
                        writer.WriteLine("250 ok");
                }
            }
        }

        /// <summary>
        /// Stopping the listener makes a pending AcceptTcpClient throw, which Serve swallows; a
        /// connection that was already accepted is not closed here.
        /// </summary>
        public void Dispose() => m_listener.Stop();
    }

    /// <summary>Device Setup, on its e-mail tab (which reads the server and the options from the tables).</summary>
    private Control EmailTab()
    {
        s.OpenMenu("Device Setup");
        Control screen = s.Screen;
        // The tab control and the page are found by their control names, so every e-mail test
        // depends on those names.
        s.Run(() => screen.Get<TabControl>("tabControl1").SelectedTab = screen.Get<TabPage>("tab_email"));
        return screen;
    }

    /// <summary>
    /// Saves the mail server at the port (and the options set) in Device Setup, then reads it as
    /// xLab's next start does: the devices, servers and e-mail settings, and the e-mail queue on the
    /// first server.
    /// </summary>
    private void SaveServer(int port_, Action<Control> options_ = null)
    {
        Control screen = EmailTab();
        s.Run(() =>
        {
            screen.Set("tb_eMailName", "Lab mail");
            screen.Set("tb_eMailAddress", "lab@example.test");
            screen.Set("tb_SMTPServer", "127.0.0.1");
            screen.Set("tb_ServerPort", port_.ToString());
            screen.Set("tb_username", "LabUser");
            screen.Set("tb_password", "secret");
            // Caller options are applied after the server fields and before the save, so they are
            // saved in the same step.
            options_?.Invoke(screen);
            // AimMenu returns the click as an action, which is invoked at once.
            screen.AimMenu("saveToolStripMenuItem")();
        });
        s.Run(() =>
        {
            // The saved rows are read again into the cached devices, servers and e-mail settings,
            // as a fresh start would read them.
            PatientsData.Reload(kvPersistent.DEVICES, kvPersistent.EMAILSERVERS, kvPersistent.EMAILS);
            // The running connector is stopped and replaced by one built after the reload, so mail
            // goes through the server just saved.
            QSCommonEnv.emailHandler.Stop();
            QSCommonEnv.emailHandler = new eMailConnector(QSCommonEnv.ws_log);
        });
    }

    /// <summary>
    /// Sample sid_ has a critical glucose at location location_ of facility 1 (audit id_): Critical
    /// Calls opens its call from the To Call list by its accession and presses Email.
    /// </summary>
    private void EmailCriticalCall(int id_, int sid_, int location_, string accession_)
    {
        // Both statements go in one call. The audit row takes its container from the sample's
        // container row, and its facility 1 and reflocation location_ match the facility and
        // locationref of the caller's criticalnotification row; the glucose of 450 flagged CH is
        // the critical result.
        s.Scalar($"INSERT INTO criticalcallaudit (idx, sid, containerid, facility, reflocation) SELECT {id_}, {sid_}, cont_idx, 1, {location_} FROM container WHERE cont_sid = {sid_};"
            + $" INSERT INTO criticalresults (audit_idx, r_name, r_value, r_flag, rs_code) VALUES ({id_}, 'Glucose', '450', 'CH', 'GLU')");
        s.OpenMenu("Critical Calls");
        Control calls = s.Screen;
        s.Run(() =>
        {
            // Facility 1 and the To Call view are chosen before the grid is read, so the list
            // holds the audit row just inserted.
            calls.Get<xWidgets.GenericComboBoxEx>("gcb_Facilities").Set(1, xLab.Enums.eBsAdditions.ComboBoxTextSelect);
            calls.Get<RadioButton>("rb_ToCall").Checked = true;
        });
        var list = s.Run(() => calls.Get<C1.Win.C1FlexGrid.C1FlexGrid>("fg_CallList"));
        // The row is found by accession in the Accession column, searching from row 1; the click
        // is posted rather than run because it opens the dCallCriticals dialog, which WaitFor then
        // returns.
        s.Post(s.Run(() => list.AimCell(list.FindRow(accession_, 1, list.Cols["Accession"].Index, false), 3)));
        dCallCriticals call = s.WaitFor<dCallCriticals>();
        // Pressing Email sends the mail that the sink receives.
        s.Run(() => call.Aim("btn_Email")());
    }

    /// <summary>The mail arrived (its sender, recipient and subject, a PDF attached: base64 of "%PDF-") and its queue row is complete.</summary>
    private void Arrived(SmtpSink smtp_, string to_, string subject_)
    {
        // Waits up to 30 seconds for the end of a message; once Done is set, later calls on the
        // same sink return at once.
        Assert.True(smtp_.Done.Wait(30000), "no mail arrived");
        lock (smtp_.Lines)
        {
            Assert.Contains(smtp_.Lines, l => l.StartsWith("MAIL FROM:<lab@example.test>"));
            Assert.Contains(smtp_.Lines, l => l.StartsWith("RCPT TO:<" + to_ + ">"));
            Assert.Contains(smtp_.Lines, l => l.StartsWith("Subject: " + subject_));
            Assert.Contains(smtp_.Lines, l => l.StartsWith("JVBERi0"));
        }
        // The e-mail's queue row is complete.
        PatientsData.Until(() => s.Scalar("SELECT fenrilia_status FROM dsqueue WHERE fenrilia_messagetype = 9 ORDER BY fenrilia_id DESC LIMIT 1").Equals(6));
    }

    [Fact]
    public void EmailServerIsSetAndItsTestMailSent()
    {
        using (var smtp = new SmtpSink())
        {
            SaveServer(smtp.Port);
            // Server and port are stored as typed; the row is found by the name and user set in
            // SaveServer.
            Assert.Equal("127.0.0.1:" + smtp.Port, s.Scalar("SELECT CONCAT(server, ':', port) FROM emailserver WHERE name = 'Lab mail' AND username = 'LabUser'"));
            // After the reload, the cached e-mail devices must hold exactly this one server.
            Assert.Equal(new[] { "Lab mail" }, s.Run(() => EmailServerModel.Persistent.Where(e => e.device.dev_type == kvDeviceType.email).Select(e => e.name).ToArray()));

            Control screen = s.Screen;
            // Posted, since the test mail ends in a message box, which WaitMessages collects once
            // the sink has the mail.
            s.Post(() => screen.Press("btn_TestEmail"));
            Assert.True(smtp.Done.Wait(30000), "no mail arrived");
            // [0] is the first message box shown.
            Assert.StartsWith("E-Mail was successfully sent to lab@example.test", Boxes.WaitMessages(s)[0]);
            lock (smtp.Lines)
            {
                // The account is the lower-cased user name; the server's own address sends to itself.
                Assert.Contains("AUTH PLAIN labuser secret", smtp.Lines);
                Assert.Contains(smtp.Lines, l => l.StartsWith("MAIL FROM:<lab@example.test>"));
                Assert.Contains(smtp.Lines, l => l.StartsWith("RCPT TO:<lab@example.test>"));
                Assert.Contains("Subject: xLab Test eMail ", smtp.Lines);
            }
        }
    }

    [Fact]
    public void AnEditedServerAndEmailOptionsAreSaved()
    {
        // The first save starts from the opposite options, Final off and cumulative on, so the
        // second save has to change both; port 25 is only stored, nothing is sent.
        SaveServer(25, t => { t.Get<CheckBox>("ckb_emailFinal").Checked = false; t.Get<RadioButton>("rb_emailCum").Checked = true; });
        Control screen = EmailTab();
        s.Run(() =>
        {
            screen.Set("tb_SMTPServer", "smtp.lab.test");
            screen.Set("tb_ServerPort", "587");
            screen.Get<CheckBox>("ckb_emailFinal").Checked = true;
            screen.Get<RadioButton>("rb_emailSample").Checked = true;
            screen.AimMenu("saveToolStripMenuItem")();
        });
        // Opening the tab again shows what was read back for the screen, not what was typed.
        screen = EmailTab();
        Assert.Equal("smtp.lab.test:587 True True", s.Run(() => $"{screen.Get<TextBox>("tb_SMTPServer").Text}:{screen.Get<TextBox>("tb_ServerPort").Text} {screen.Get<CheckBox>("ckb_emailFinal").Checked} {screen.Get<RadioButton>("rb_emailSample").Checked}"));
        // The stored server and port are the edited values.
        Assert.Equal("smtp.lab.test:587", s.Scalar("SELECT CONCAT(server, ':', port) FROM emailserver"));
        // Final (2) and per sample (4), not cumulative (8).
        Assert.Equal(6L, Convert.ToInt64(s.Scalar("SELECT email_attributes & 14 FROM email")));
    }

    [Fact]
    public void InquiryEmailsThePatientsReport()
    {
        using (var smtp = new SmtpSink())
        {
            SaveServer(smtp.Port);
            int sid = PatientsData.Sample(s, "EM100", "Mailer", "Ann", "EMA1");
            // INSERT IGNORE leaves an existing row with the same key in place, so a result 9501
            // that is already there does not fail the test.
            s.Scalar("INSERT IGNORE INTO resultstatic (rs_id, rs_code, rs_name, rs_type) VALUES (9501, 'GLUR', 'Glucose', 1)");
            s.Scalar("INSERT IGNORE INTO xtsrs (x_ts, x_rs, x_order) VALUES (9501, 9501, 1)");
            // 142 mg/dL is above the 70-99 range, so it is flagged H; it is also validated (V), so
            // the report has a finished result to send.
            s.Scalar($"INSERT INTO results (r_sid, r_rsid, r_status, r_raw, r_units, r_range, r_refflag) VALUES ({sid}, 9501, 'V', '142', 'mg/dL', '70-99', 'H')");
            // Cached results and tests are read again so the screens know the inserted
            // definitions.
            s.Run(() => ResultsModel.ReadPersistent());
            PatientsData.Reload(kvPersistent.TEST);
            PatientsData.Workstation(s);
            s.OpenMenu("Inquiry");
            Control inquiry = s.Screen;
            s.Run(() =>
            {
                TextBox mrn = inquiry.Get<TextBox>("tb_MRN");
                mrn.Focus();
                mrn.Text = "EM100";
                var found = inquiry.Get<C1.Win.C1FlexGrid.C1FlexGrid>("fg_Patients");
                found.AimCell(1, 3)();
                found.AimCell(1, 1)();
            });
            // Posted, since the e-mail menu item opens the dEmail dialog.
            s.Post(s.Run(() => inquiry.AimMenu("eMailtoolStripMenuItem1")));
            dEmail mail = s.WaitFor<dEmail>();
            s.Run(() =>
            {
                mail.Set("tb_To", "doctor@example.test");
                mail.Set("tb_Subject", "Report EMA1");
                mail.Aim("btn_OK")();
            });
            // The subject typed in the dialog must arrive unchanged.
            Arrived(smtp, "doctor@example.test", "Report EMA1");
        }
    }

    [Fact]
    public void CallCriticalsEmailsTheCriticals()
    {
        using (var smtp = new SmtpSink())
        {
            SaveServer(smtp.Port);
            int sid = PatientsData.Sample(s, "EM200", "Critter", "Carl", "EMC1");
            PatientsData.Container(s, sid, "EMC1-1");
            s.Scalar($"INSERT INTO physicians (doc_id, doc_code, doc_fname, doc_lname, doc_phone) VALUES (9601, 'HOU', 'Gregory', 'House', '555-0100'); UPDATE samples SET s_orderphysician = 9601 WHERE s_id = {sid}");
            PatientsData.Reload(kvPersistent.PHYSICIAN);
            // Ward 6 of facility 1 is called and e-mailed (its PDF encrypted with the password) about a critical glucose.
            s.Scalar("INSERT INTO criticalnotification (cn_idx, name, enabled, allowconfirm, locationref, facility) VALUES (9601, 'Ward 6', 1, 1, 6, 1);"
                + " INSERT INTO criticalnotifyphone (np_cnidx, priority, phone, enabled) VALUES (9601, 1, '555-0106', 1);"
                + " INSERT INTO criticalnotifyemail (ne_cnidx, email, password, enabled) VALUES (9601, 'ward6@example.test', 'pw6', 1)");
            // Location 6 and facility 1 tie the call to Ward 6, whose one enabled address has the
            // password pw6.
            EmailCriticalCall(9601, sid, 6, "EMC1");
            // Critical Results is the subject this e-mail is expected to carry.
            Arrived(smtp, "ward6@example.test", "Critical Results");
        }
    }

    [Fact]
    public void CallCriticalsEmailsEveryAddressWithoutAPassword()
    {
        using (var smtp = new SmtpSink())
        {
            SaveServer(smtp.Port);
            int sid = PatientsData.Sample(s, "EM300", "Critter", "Cora", "EMC2");
            PatientsData.Container(s, sid, "EMC2-1");
            // Ward 7 has two addresses without a password: one e-mail goes to both.
            s.Scalar("INSERT INTO criticalnotification (cn_idx, name, enabled, allowconfirm, locationref, facility) VALUES (9602, 'Ward 7', 1, 1, 7, 1);"
                + " INSERT INTO criticalnotifyphone (np_cnidx, priority, phone, enabled) VALUES (9602, 1, '555-0107', 1);"
                + " INSERT INTO criticalnotifyemail (ne_cnidx, email, password, enabled) VALUES (9602, 'ward7a@example.test', '', 1), (9602, 'ward7b@example.test', '', 1)");
            // Location 7 and facility 1 tie this call to Ward 7 and its two addresses.
            EmailCriticalCall(9602, sid, 7, "EMC2");
            Arrived(smtp, "ward7a@example.test", "Critical Results");
            // The first call has already waited for the one message, so this one returns at once
            // and only checks the second RCPT TO in the same recorded conversation.
            Arrived(smtp, "ward7b@example.test", "Critical Results");
        }
    }
}
