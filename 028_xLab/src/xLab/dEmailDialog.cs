using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using prineTia.Framework;
using xLab.Common;

namespace xLab
{
    /// <summary>E-mails a report: asks for the address, shows the subject and text, and queues the
    /// mail with the report attached on the e-mail server.</summary>
    public class dEmailDialog : Form
    {
        private Stream m_Stream;
        private EmailServerDto m_Server;
        private FacilityDto m_Facility;
        private string m_FileName;
        private TextBox tb_To;
        private TextBox tb_Subject;
        private TextBox tb_Body;
        private Button btn_Send;
        private Button btn_Cancel;

        public dEmailDialog(Stream stream_, EmailServerDto server_, FacilityDto facility_, string subject_, string body_, string fileName_)
        {
            InitializeComponent();
            m_Stream = stream_;
            m_Server = server_;
            m_Facility = facility_;
            m_FileName = fileName_;
            tb_Subject.Text = subject_;
            tb_Body.Text = body_;
        }

        private void btn_Send_Click(object sender, EventArgs e)
        {
            if (!APExport.IsValidEmailAddress(tb_To.Text.Trim())) return;
            xEmail mail = new xEmail { subject = tb_Subject.Text, body = tb_Body.Text, attachmentName = m_FileName };
            mail.emailAddresses.Add(new EmailAddressInfo { EmailType = kvKey.Originator, EmailAddress = tb_To.Text.Trim() });
            mail.emailAddresses.Add(new EmailAddressInfo { EmailType = kvKey.Server, EmailAddress = m_Server.emailaddress });
            APExport.EmailStream(m_Stream, m_Server, mail, m_Facility);
            Close();
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            var lblTo = new Label { Location = new Point(12, 15), Size = new Size(60, 20), Text = "To:" };
            tb_To = new TextBox { Location = new Point(78, 12), Size = new Size(380, 20), Name = "tb_To" };
            var lblSubject = new Label { Location = new Point(12, 41), Size = new Size(60, 20), Text = "Subject:" };
            tb_Subject = new TextBox { Location = new Point(78, 38), Size = new Size(380, 20), Name = "tb_Subject" };
            tb_Body = new TextBox { Location = new Point(12, 64), Size = new Size(446, 150), Name = "tb_Body", Multiline = true };
            btn_Send = new Button { Location = new Point(383, 222), Size = new Size(75, 23), Name = "btn_Send", Text = "Send" };
            btn_Cancel = new Button { Location = new Point(12, 222), Size = new Size(75, 23), Name = "btn_Cancel", Text = "Cancel" };
            btn_Send.Click += btn_Send_Click;
            btn_Cancel.Click += btn_Cancel_Click;
            ClientSize = new Size(470, 257);
            Controls.AddRange(new Control[] { lblTo, tb_To, lblSubject, tb_Subject, tb_Body, btn_Send, btn_Cancel });
            Name = "dEmailDialog";
            Text = "E-mail";
            StartPosition = FormStartPosition.CenterParent;
        }
    }
}
