/*
 * Holds the state of each connection as plain public fields. The inbound side has the alias,
 * connector type, receive buffers and TCP or file endpoint. The outbound side has the target
 * endpoint, stream, watchdog timer, queue row, and send and acknowledgement states. Device keeps a
 * list of these records. The enums name the connector kinds, the segment terminators and the
 * socket, data and outbound states those fields hold.
 */
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Forms;
using System.Net;
using System.Net.Sockets;
using System.Threading;


namespace CommonLib
{
    public class DeviceInfo
    {
        public string Alias;
        public int Logging = 0;
        public ConnectorType ConnType;
        public DataState DataState;

        public byte[] eData;
        public int DataOffset = 0;
        public byte[] inbuffer;

        public string Host;
        public string Port;
        public TcpClient Client;
        public TcpListener Server;
        public NetworkStream Stream;
        public Socket Socket;
        public SocketState SocketState;

        public string FilePath;
        public string FileName;
        public string Extension;


        public ConnectorType OutBoundConnType;
        public string Translator;
        public string OutBoundAlias;
        public int OutBoundLog = 0;
        public string OutboundHost;
        public string OutBoundPort;
        public NetworkStream OutBoundStream;
        public SegmentTerminator OutSegmentTerminator;
        public TcpClient OutBoundclient;

        /// <summary>
        /// Both outbound buffers get 1000 bytes when the object is created, while eData and
        /// inbuffer stay null until something assigns them.
        /// </summary>
        public byte[] OutboundBuffer = new byte[1000];
        public byte[] OutBoundData = new byte[1000];

        public SocketState OutBoundSocketState;
        /// <summary>
        /// The full name is needed because System.Windows.Forms, also imported, has its own Timer
        /// class, so the short name would be ambiguous.
        /// </summary>
        public System.Threading.Timer OutBoundWatchDog;

        public string OutBoundSendData;
        public OutBoundState OutBoundDataState;
        public OutBoundError OutBoundErrorState;

        public int OutBoundqueueid = 0;
        public DataRow OutBoundQueue;
        public DataState OutBoundAckState;
        public int OutBoundOffset = 0;

        public string OutBoundPath;
        public string OutBoundFileName;
        public string OutBoundExtension;

        public IPAddress localIPaddr;
        public int localPort;

        public IPAddress remoteIPaddr;
        public int remotePort;
    }

    public class Device
    {
        /// <summary>
        /// The list is created together with each Device, so it starts empty rather than null.
        /// </summary>
        public List<DeviceInfo> deviceList = new List<DeviceInfo>();
    }

    public enum ConnectorType
    {
        FileIO = 0
        , TCPSocket = 1
        , Serial = 2
        , pipe = 3
    }

    public enum SegmentTerminator
    {
        CR = 0
        , CRLF = 1
    }

    public enum SocketState
    {
        /// <summary>
        /// Connected is zero, so a SocketState field that has not been assigned reads as Connected.
        /// </summary>
        Connected = 0
        , Disconnected = 1
        , Waiting = 2
        , Error = 3
        , Complete = 4
    }

    public enum DataState
    {
        /// <summary>
        /// Waiting is zero, so DataState and OutBoundAckState read as Waiting until they are set.
        /// </summary>
        Waiting = 0
        , VTReceived = 1
        , FSReceived = 2
        , AckWaiting = 3
    }

    public enum OutBoundState
    {
        /// <summary>
        /// Processing is zero, so an unassigned OutBoundDataState reads as Processing, not Empty.
        /// </summary>
        Processing = 0
        , Pendng = 1
        , Waiting = 2
        , Complete = 3
        , Error = 4
        , Empty = 5
    }

    public enum OutBoundError
    {
        NoConnect = 0
        , NoAck = 1
        , Incomplete = 2
    }
}
