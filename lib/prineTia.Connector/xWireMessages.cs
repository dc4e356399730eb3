using System;
using prineTia.Global;

namespace prineTia.Framework
{
    /// <summary>
    /// Collects received bytes until one whole wire message is there. After a message has been
    /// taken by xWireMessageBase.Deserialize, the bytes that followed it stay for the next one.
    /// </summary>
    public class xWireParseState
    {
        private PacketBuffer m_buffer = new PacketBuffer();
        private int m_bodyLength = -1;

        public kvMessageType MessageType { get; private set; }

        public void AppendData(byte[] data_, int length_)
        {
            m_buffer.Append(data_, 0, length_);
        }

        /// <summary>True when the header and the whole body it announces have arrived.</summary>
        public bool TryParseHeader()
        {
            if (m_buffer.Length < xWireFormat.HeaderSize)
                return false;
            MessageType = (kvMessageType)m_buffer.GetRangeCopy(0, 1)[0];
            m_bodyLength = BitConverter.ToInt32(m_buffer.GetRangeCopy(1, 4), 0);
            return m_buffer.Length >= xWireFormat.HeaderSize + m_bodyLength;
        }

        /// <summary>Removes the parsed message from the buffer and returns its body.</summary>
        internal PacketBuffer TakeBody()
        {
            var body = new PacketBuffer(m_buffer.GetRangeCopy(xWireFormat.HeaderSize, m_bodyLength), 0, false);
            int used = xWireFormat.HeaderSize + m_bodyLength;
            var rest = new PacketBuffer();
            rest.Append(m_buffer.GetRangeCopy(used, m_buffer.Length - used), 0, m_buffer.Length - used);
            m_buffer = rest;
            m_bodyLength = -1;
            return body;
        }
    }

    /// <summary>
    /// A wire message: its addressing fields, then the fields of its own class, behind the header
    /// of <see cref="xWireFormat"/>.
    /// </summary>
    public abstract class xWireMessageBase
    {
        public Guid MessageUid { get; set; }
        public Guid RefMessageUid { get; set; }
        public kvKey SendingEntityUidType { get; set; }
        public Guid SendingEntityUid { get; set; }
        public kvKey RecipientEntityUidType { get; set; }
        public Guid RecipientEntityUid { get; set; }

        protected abstract kvMessageType Type { get; }

        protected virtual void WriteFields(PacketBuffer pb_) { }
        protected virtual void ReadFields(PacketBuffer pb_) { }

        /// <summary>The whole message, header included.</summary>
        public byte[] Serialize()
        {
            var body = new PacketBuffer();
            body.WriteGuid(MessageUid);
            body.WriteGuid(RefMessageUid);
            body.WriteInt32((int)SendingEntityUidType);
            body.WriteGuid(SendingEntityUid);
            body.WriteInt32((int)RecipientEntityUidType);
            body.WriteGuid(RecipientEntityUid);
            WriteFields(body);

            var packet = new PacketBuffer();
            packet.WriteByte((byte)Type);
            packet.WriteInt32(body.Length);
            packet.Append(body.GetRangeCopy(0, body.Length), 0, body.Length);
            return packet.GetRangeCopy(0, packet.Length);
        }

        public static explicit operator byte[](xWireMessageBase message_)
        {
            return message_.Serialize();
        }

        /// <summary>
        /// Takes the message TryParseHeader found off the parse state; null for a type byte that
        /// names no message class.
        /// </summary>
        public static xWireMessageBase Deserialize(xWireParseState ps_)
        {
            return Deserialize(ps_.MessageType, ps_.TakeBody());
        }

        /// <summary>Reads a body of the given type from pb_'s Position.</summary>
        public static xWireMessageBase Deserialize(kvMessageType type_, PacketBuffer pb_)
        {
            Func<xWireMessageBase> create;
            if (!xWireFormat.MessageTypes.TryGetValue(type_, out create))
                return null;
            var msg = create();
            msg.MessageUid = pb_.ReadGuid();
            msg.RefMessageUid = pb_.ReadGuid();
            msg.SendingEntityUidType = (kvKey)pb_.ReadInt32();
            msg.SendingEntityUid = pb_.ReadGuid();
            msg.RecipientEntityUidType = (kvKey)pb_.ReadInt32();
            msg.RecipientEntityUid = pb_.ReadGuid();
            msg.ReadFields(pb_);
            return msg;
        }
    }

    /// <summary>A client's first message: who it is and whether it wants an acknowledgement.</summary>
    public class xwmLogin : xWireMessageBase
    {
        public string SendingEntityName { get; set; }
        public bool fWantAck { get; set; }
        public short HeartbeatInterval { get; set; }
        public int FacilityUid { get; set; }

        protected override kvMessageType Type { get { return kvMessageType.Login; } }

        protected override void WriteFields(PacketBuffer pb_)
        {
            pb_.WriteString(SendingEntityName);
            pb_.WriteByte((byte)(fWantAck ? 1 : 0));
            pb_.WriteInt32(HeartbeatInterval);
            pb_.WriteInt32(FacilityUid);
        }

        protected override void ReadFields(PacketBuffer pb_)
        {
            SendingEntityName = pb_.ReadString();
            fWantAck = pb_.ReadByte() != 0;
            HeartbeatInterval = (short)pb_.ReadInt32();
            FacilityUid = pb_.ReadInt32();
        }
    }

    /// <summary>Acknowledgement of the message RefMessageUid names.</summary>
    public class xwmStatus : xWireMessageBase
    {
        public kvStatusCode StatusCode { get; set; }

        protected override kvMessageType Type { get { return kvMessageType.Status; } }
        protected override void WriteFields(PacketBuffer pb_) { pb_.WriteInt32((int)StatusCode); }
        protected override void ReadFields(PacketBuffer pb_) { StatusCode = (kvStatusCode)pb_.ReadInt32(); }
    }

    /// <summary>Outcome of a request, with the reason of a failure.</summary>
    public class xwmStatusReport : xWireMessageBase
    {
        public kvStatusCode StatusCode { get; set; }
        public string StatusMessage { get; set; }

        protected override kvMessageType Type { get { return kvMessageType.StatusReport; } }

        protected override void WriteFields(PacketBuffer pb_)
        {
            pb_.WriteInt32((int)StatusCode);
            pb_.WriteString(StatusMessage);
        }

        protected override void ReadFields(PacketBuffer pb_)
        {
            StatusCode = (kvStatusCode)pb_.ReadInt32();
            StatusMessage = pb_.ReadString();
        }
    }

    /// <summary>Tells the other clients that a persistent model changed.</summary>
    public class xwmBroadCast : xWireMessageBase
    {
        public kvCommandCode Command { get; set; }
        public kvPersistent Model { get; set; }

        protected override kvMessageType Type { get { return kvMessageType.BroadCast; } }

        protected override void WriteFields(PacketBuffer pb_)
        {
            pb_.WriteInt32((int)Command);
            pb_.WriteInt32((int)Model);
        }

        protected override void ReadFields(PacketBuffer pb_)
        {
            Command = (kvCommandCode)pb_.ReadInt32();
            Model = (kvPersistent)pb_.ReadInt32();
        }
    }

    /// <summary>Version request, answered with the server's version.</summary>
    public class xwmVersion : xWireMessageBase
    {
        public string Version { get; set; }

        protected override kvMessageType Type { get { return kvMessageType.Version; } }
        protected override void WriteFields(PacketBuffer pb_) { pb_.WriteString(Version); }
        protected override void ReadFields(PacketBuffer pb_) { Version = pb_.ReadString(); }
    }

    public class xwmHeartbeat : xWireMessageBase
    {
        protected override kvMessageType Type { get { return kvMessageType.Heartbeat; } }
    }

    /// <summary>A message that carries a document (a blob) from a source device.</summary>
    public abstract class xwmBlobMessage : xWireMessageBase
    {
        public Guid SourceDeviceUid { get; set; }
        /// <summary>What the blob holds (rendered report, text, binary, HL7, ASTM).</summary>
        public kvKey BlobType { get; set; }
        public string StringBlob { get; set; }
        public byte[] BinaryBlob { get; set; }

        protected override void WriteFields(PacketBuffer pb_)
        {
            pb_.WriteGuid(SourceDeviceUid);
            pb_.WriteInt32((int)BlobType);
            pb_.WriteString(StringBlob);
            pb_.WriteBytes(BinaryBlob);
        }

        protected override void ReadFields(PacketBuffer pb_)
        {
            SourceDeviceUid = pb_.ReadGuid();
            BlobType = (kvKey)pb_.ReadInt32();
            StringBlob = pb_.ReadString();
            BinaryBlob = pb_.ReadBytes();
        }
    }

    /// <summary>Results or a rendered report for a host or printer.</summary>
    public class xwmResults : xwmBlobMessage
    {
        protected override kvMessageType Type { get { return kvMessageType.Results; } }
    }

    /// <summary>An order for an instrument.</summary>
    public class xwmOrder : xwmBlobMessage
    {
        protected override kvMessageType Type { get { return kvMessageType.Order; } }
    }

    /// <summary>An order sent out to a reference laboratory.</summary>
    public class xwmOutboundOrder : xwmBlobMessage
    {
        protected override kvMessageType Type { get { return kvMessageType.OutboundOrder; } }
    }

    /// <summary>An email to send; the blob holds the serialized mail.</summary>
    public class xwmEmail : xwmBlobMessage
    {
        protected override kvMessageType Type { get { return kvMessageType.Email; } }
    }

    /// <summary>Results for a web portal client.</summary>
    public class xwmPortalResults : xwmBlobMessage
    {
        public Guid ClientUid { get; set; }
        public kvStatusCode StatusCode { get; set; }

        protected override kvMessageType Type { get { return kvMessageType.PortalResults; } }

        protected override void WriteFields(PacketBuffer pb_)
        {
            pb_.WriteGuid(ClientUid);
            pb_.WriteInt32((int)StatusCode);
            base.WriteFields(pb_);
        }

        protected override void ReadFields(PacketBuffer pb_)
        {
            ClientUid = pb_.ReadGuid();
            StatusCode = (kvStatusCode)pb_.ReadInt32();
            base.ReadFields(pb_);
        }
    }

    /// <summary>A sample's report for the web portal, with the portal's address and credentials.</summary>
    public class xwmWebPortalReport : xWireMessageBase
    {
        public string Accno { get; set; }
        public string Mrn { get; set; }
        public string VisitId { get; set; }
        public int Sid { get; set; }
        public string ClientId { get; set; }
        public string Url { get; set; }
        public string Creds { get; set; }
        public byte[] BinaryBlob { get; set; }

        protected override kvMessageType Type { get { return kvMessageType.WebPortalReport; } }

        protected override void WriteFields(PacketBuffer pb_)
        {
            pb_.WriteString(Accno);
            pb_.WriteString(Mrn);
            pb_.WriteString(VisitId);
            pb_.WriteInt32(Sid);
            pb_.WriteString(ClientId);
            pb_.WriteString(Url);
            pb_.WriteString(Creds);
            pb_.WriteBytes(BinaryBlob);
        }

        protected override void ReadFields(PacketBuffer pb_)
        {
            Accno = pb_.ReadString();
            Mrn = pb_.ReadString();
            VisitId = pb_.ReadString();
            Sid = pb_.ReadInt32();
            ClientId = pb_.ReadString();
            Url = pb_.ReadString();
            Creds = pb_.ReadString();
            BinaryBlob = pb_.ReadBytes();
        }
    }

    /// <summary>Registers a web portal client with the portal server.</summary>
    public class xwmWebPortalInit : xWireMessageBase
    {
        public Guid ClientUid { get; set; }
        public kvStatusCode StatusCode { get; set; }
        public kvCommandCode ResponseCode { get; set; }
        public string ClientId { get; set; }
        public string ClientName { get; set; }
        public string ClientAddr1 { get; set; }
        public string ClientAddr2 { get; set; }
        public string ClientCity { get; set; }
        public string ClientState { get; set; }
        public string ClientZip { get; set; }

        protected override kvMessageType Type { get { return kvMessageType.WebPortalInit; } }

        protected override void WriteFields(PacketBuffer pb_)
        {
            pb_.WriteGuid(ClientUid);
            pb_.WriteInt32((int)StatusCode);
            pb_.WriteInt32((int)ResponseCode);
            foreach (string s in new[] { ClientId, ClientName, ClientAddr1, ClientAddr2, ClientCity, ClientState, ClientZip })
                pb_.WriteString(s);
        }

        protected override void ReadFields(PacketBuffer pb_)
        {
            ClientUid = pb_.ReadGuid();
            StatusCode = (kvStatusCode)pb_.ReadInt32();
            ResponseCode = (kvCommandCode)pb_.ReadInt32();
            ClientId = pb_.ReadString();
            ClientName = pb_.ReadString();
            ClientAddr1 = pb_.ReadString();
            ClientAddr2 = pb_.ReadString();
            ClientCity = pb_.ReadString();
            ClientState = pb_.ReadString();
            ClientZip = pb_.ReadString();
        }
    }

    /// <summary>Answer to a portal client's information request (its compendium).</summary>
    public class xwmInfoResponse : xWireMessageBase
    {
        protected override kvMessageType Type { get { return kvMessageType.InfoResponse; } }
    }
}
