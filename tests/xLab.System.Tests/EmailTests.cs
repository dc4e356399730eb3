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
using xLab.Common;
using Xunit;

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
        private readonly TcpListener m_listener = new TcpListener(IPAddress.Loopback, 0);
        public readonly List<string> Lines = new List<string>();
        public readonly ManualResetEventSlim Done = new ManualResetEventSlim();
        public int Port => ((IPEndPoint)m_listener.LocalEndpoint).Port;

        public SmtpSink()
        {
            m_listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            try
            {
                Talk();
            }
            catch (Exception)
            {
                // The listener was stopped before a client came.
            }
        }

        private void Talk()
        {
            using (TcpClient client = m_listener.AcceptTcpClient())
            using (var reader = new StreamReader(client.GetStream()))
            using (var writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" })
            {
                writer.WriteLine("220 localhost");
                for (string line; (line = reader.ReadLine()) != null;)
                {
                    if (line.StartsWith("AUTH PLAIN "))
                        line = "AUTH PLAIN " + Encoding.UTF8.GetString(Convert.FromBase64String(line.Substring(11))).Replace('\0', ' ').Trim();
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
                        Done.Set();
                    }
                    else if (line == "QUIT")
                    {
                        writer.WriteLine("221 bye");
                        break;
                    }
                    else if (line.StartsWith("MAIL") || line.StartsWith("RCPT") || line.StartsWith("HELO") || line.StartsWith("RSET"))
                        writer.WriteLine("250 ok");
                }
            }
        }

        public void Dispose() => m_listener.Stop();
    }

    [Fact]
    public void EmailServerIsSetAndItsTestMailSent()
    {
        using (var smtp = new SmtpSink())
        {
            s.OpenMenu("Device Setup");
            Control screen = s.Screen;
            s.Run(() =>
            {
                screen.Get<TabControl>("tabControl1").SelectedTab = screen.Get<TabPage>("tab_email");
                screen.Set("tb_eMailName", "Lab mail");
                screen.Set("tb_eMailAddress", "lab@example.test");
                screen.Set("tb_SMTPServer", "127.0.0.1");
                screen.Set("tb_ServerPort", smtp.Port.ToString());
                screen.Set("tb_username", "LabUser");
                screen.Set("tb_password", "secret");
                screen.Save();
            });
            Assert.Equal("127.0.0.1:" + smtp.Port, s.Scalar("SELECT CONCAT(server, ':', port) FROM emailserver WHERE name = 'Lab mail' AND username = 'LabUser'"));
            // A start reads the devices, then the servers with their e-mail devices into the cache.
            s.Run(() => { BuildPersistent.GetModelFunc(kvPersistent.DEVICES)(); BuildPersistent.GetModelFunc(kvPersistent.EMAILSERVERS)(); });
            Assert.Equal(new[] { "Lab mail" }, s.Run(() => EmailServerModel.Persistent.Where(e => e.device.dev_type == kvDeviceType.email).Select(e => e.name).ToArray()));

            s.Post(() => screen.Press("btn_TestEmail"));
            Assert.True(smtp.Done.Wait(30000), "no mail arrived");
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
}
