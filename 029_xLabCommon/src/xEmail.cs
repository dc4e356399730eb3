using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Mail;

namespace prineTia.Framework
{
    /// <summary>One address of an e-mail and its role (sender, recipient, copy ...).</summary>
    public class EmailAddressInfo
    {
        public kvKey EmailType { get; set; } = kvKey.kvKeyUnknown;
        public string EmailAddress { get; set; } = string.Empty;
        public string EmailPassword { get; set; } = string.Empty;
    }

    /// <summary>
    /// An e-mail with one attachment as it travels in an xwmEmail's blob: the client queues it,
    /// the e-mail sender turns it into a MailMessage. The Server address is the sender, CC
    /// addresses are copies, STAQC (the lab's own address) a blind copy and, without a Server
    /// address, the sender; every other address is a recipient.
    /// </summary>
    public class xEmail
    {
        public List<EmailAddressInfo> emailAddresses { get; set; } = new List<EmailAddressInfo>();
        public string subject { get; set; } = string.Empty;
        public string body { get; set; } = string.Empty;
        public string attachmentName { get; set; } = string.Empty;
        public string password { get; set; } = string.Empty;
        public byte[] blob { get; set; }
        public List<string> errors { get; } = new List<string>();

        public PacketBuffer Serialize(PacketBuffer pb_)
        {
            pb_.WriteInt32(emailAddresses.Count);
            foreach (var a in emailAddresses)
            {
                pb_.WriteInt32((int)a.EmailType);
                pb_.WriteString(a.EmailAddress);
                pb_.WriteString(a.EmailPassword);
            }
            pb_.WriteString(subject);
            pb_.WriteString(body);
            pb_.WriteString(attachmentName);
            pb_.WriteString(password);
            pb_.WriteBytes(blob);
            return pb_;
        }

        public void Deserialize(PacketBuffer pb_)
        {
            emailAddresses.Clear();
            int n = pb_.ReadInt32();
            for (int i = 0; i < n; i++)
                emailAddresses.Add(new EmailAddressInfo { EmailType = (kvKey)pb_.ReadInt32(), EmailAddress = pb_.ReadString(), EmailPassword = pb_.ReadString() });
            subject = pb_.ReadString();
            body = pb_.ReadString();
            attachmentName = pb_.ReadString();
            password = pb_.ReadString();
            blob = pb_.ReadBytes();
        }

        /// <summary>The message to send; an address that is not valid is left out and noted in errors.</summary>
        public MailMessage CreateEmailMessage()
        {
            var msg = new MailMessage { Subject = subject, Body = body };
            foreach (var a in emailAddresses)
            {
                try
                {
                    var address = new MailAddress(a.EmailAddress);
                    if (a.EmailType == kvKey.Server) msg.From = address;
                    else if (a.EmailType == kvKey.EMAILATTRIB_CC) msg.CC.Add(address);
                    else if (a.EmailType == kvKey.EMAILATTRIB_STAQC)
                    {
                        msg.Bcc.Add(address);
                        msg.From = msg.From ?? address;
                    }
                    else msg.To.Add(address);
                }
                catch (FormatException ex)
                {
                    errors.Add(a.EmailAddress + ": " + ex.Message);
                }
                catch (ArgumentException ex)
                {
                    errors.Add(a.EmailAddress + ": " + ex.Message);
                }
            }
            if (msg.From == null) errors.Add("No sender address.");
            if (msg.To.Count == 0) errors.Add("No recipient address.");
            if (blob != null)
                msg.Attachments.Add(new Attachment(new MemoryStream(blob), attachmentName));
            return msg;
        }
    }
}
