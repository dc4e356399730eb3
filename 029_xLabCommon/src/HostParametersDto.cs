/*
 * Holds a host's connection and message settings: sender and receiver names, connection kind, file
 * path and name rules, address and port, and attribute bits. Defaults give a usable start, such as
 * sending app "xLab", test flag "P" and name lengths of 10.
 */
namespace xLab.Common
{
    using prineTia.Framework;
    using xLab.Common;
    using xLab.Enums;

    public class HostParametersDto
    {
        #region Host Parameters Line Host=_objtype_ type=Parm _objtype_=host_Params

        public int? hostparmhostid { get; set; } = null;

        public int? hostparmlabel { get; set; } = null;

        public string msh3 { get; set; }

        public string msh4 { get; set; }

        public string msh5 { get; set; }

        public string msh6 { get; set; }
        #endregion
        #region host parms by design pre Host_Params model
        /// <summary>
        /// The escaped backslash makes this default the five characters |^~\$.
        /// </summary>
        public string hostparmencoding { get; set; } = "|^~\\$";
        public string hostparmsendapp { get; set; } = "xLab";
        public string hostparmsendfacility { get; set; } = string.Empty;
        public string hostparmrecapp { get; set; } = string.Empty;
        public string hostparmrecfacility { get; set; } = string.Empty;
        public string hostparmtest { get; set; } = "P";
        public bool hostparmack { get; set; } = false;
        public HostConnection hostparmconnection { get; set; } = HostConnection.None;
        public string hostparmpath { get; set; } = string.Empty;
        public HostFileType hostparmnametype { get; set; } = HostFileType.None;
        public string hostparmfilename { get; set; } = string.Empty;
        public HostFileType hostparmexttype { get; set; } = HostFileType.None;
        public string hostparmextname { get; set; } = string.Empty;
        public string hostparmip { get; set; } = string.Empty;
        public string hostparmport { get; set; } = string.Empty;
        public bool hostparmorc { get; set; } = false;
        /// <summary>
        /// Starts at 0, meaning no eHostAttributes bit is set.
        /// </summary>
        public int? hostparmAttrib { get; set; } = new int?(0);
        /// <summary>
        /// The last-name and first-name lengths both default to 10 but are nullable, so a stored
        /// null replaces the default.
        /// </summary>
        public int? hostparmLastName { get; set; } = 10;
        public int? hostparmFirstName { get; set; } = 10;
        [SkipAttribute(true)]
        public eStatus Status { get; set; } = eStatus.Unknown;

        #endregion

        /// <summary>
        /// Bits of a web-portal host: hostparmAttrib (patient matching, collection, labels, as
        /// cHostSetup and cDeviceSite set them) and host_attributes (InterimOut, FinalOut,
        /// PreDateTimeOut, NoCollRec: which reports go out; 16 sends all, as the report output reads it).
        /// </summary>
        public enum eHostAttributes
        {
            /// <summary>
            /// Values are powers of two, so flags combine by OR: IgnoreName | IgnoreDOB |
            /// LogMismatch = 7.
            /// </summary>
            IgnoreName = 1, IgnoreDOB = 2, LogMismatch = 4, RequireDOBVer = 8, HonorTestCodes = 16, CreateICD = 32,
            AlwaysCollect = 128, ELabelAlways = 256, ELabelWhenCollected = 512, GenerateAccession = 1024,
            Autoprint = 16384, LogInbound = 32768, CollectAll = 65536, CollectNever = 131072,
            AllowClientCreate = 262144, AllowCreateReceive = 524288, FromOfClient = 0x200000, RepList1token = 0x400000, CollectPhysWhen = 0x800000,
            /// <summary>
            /// These reuse bits from the first group: InterimOut equals IgnoreName (1), and
            /// NoCollRec equals HonorTestCodes (16). A stored 3 therefore means
            /// IgnoreName|IgnoreDOB or InterimOut|FinalOut, depending on which field it is read
            /// from. ToString on a shared value can give either name.
            /// </summary>
            InterimOut = 1, FinalOut = 2, PreDateTimeOut = 4, NoCollRec = 16
        }
    }
}
