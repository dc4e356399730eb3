namespace xLabShared
{
    // The kinds the client's records are typed with. xLab.Common (029) has newer copies of several
    // of them with fewer names; the numbers here are the same, and each further name the callers
    // use is another member (an alias where it names the same kind).

    public enum DeviceLocation
    {
        None = 0,
        Local = 1, LOCAL = Local, local = Local, eLocalNetwork = Local,
        Remote = 2, REMOTE = Remote, Outside = Remote, server = Remote,
        NotUsed = 3, NotFound = 4, Both = 5
    }

    public enum DeviceStatus
    {
        None = 0,
        OnLine = 1, Online = OnLine, Active = OnLine, active = OnLine, eActive = OnLine,
        OffLine = 2,
        Full = 3
    }

    public enum DeviceDirection
    {
        None = 0, none = None,
        Inbound = 1, Host = Inbound,
        Outbound = 2, OutBound = Outbound, Outgoing = Outbound, Send = Outbound,
        Both = 3, OutIn = Both,
        receive = Inbound
    }

    /// <summary>Which list of a device a physician or location link belongs to.</summary>
    public enum DocLocType
    {
        none = 0,
        Doctor = 1, PHYSICIAN = Doctor,
        Location = 2, LOCATION = Location,
        Both = 3
    }

    public enum HostType
    {
        None = 0, none = None,
        Results = 1, Orders = 2, ADT = 3, Charges = 4,
        Xportal = 5, Web = Xportal, WebPortal = Xportal,
        ReferenceLab = 6, OutboundResults = 7, InboundOrders = 8, ReportPortal = 9, OutboundOrders = 10, InboundResults = 11,
        Sender = 12, placer = Sender,
        Output = 13, Message = 14
    }

    public enum InstrumentType
    {
        None = 0, Manual = 1,
        Online = 2, TX_INST = Online,
        ReferenceLab = 3, Micro = 4
    }

    public enum FacilityTypes
    {
        Main = 0, RemoteLab = 1, ReferenceLab = 2, WebPortal = 3, Testing = 4
    }

    public enum WorkstationType
    {
        None = 0,
        TestBased = 1, STANDARD = TestBased,
        RunBased = 2, RUNBASED = RunBased,
        ReferenceLab = 3,
        ANALYZER = 4, Interface = 5, Manual = 6, NetworkOverride = 7, OTHER = 8, TURNAROUND = 9
    }

    public enum WorkstationRefBy
    {
        None = 0, NONE = None,
        Accession = 1, ACCESSION = Accession, AccessionNo = Accession,
        Container = 2, CID = Container, ContainerId = Container,
        TrayCup = 3, Tray_Cup = TrayCup, CupNumber = TrayCup, CubeNo = TrayCup, SpecimenCupNo = TrayCup,
        Sequence = 4, SEQUENCE = Sequence,
        Barcode = 5, BARCODE = Barcode,
        LIST = 6, RACK = 7, Specimens = 8, TestNumber = 9
    }

    public enum WorkstationDownloadType
    {
        None = 0,
        Query = 1, QUERY = Query,
        Auto = 2, Automatic = Auto,
        Manual = 3, Manually = Manual,
        ReferenceLab = 4,
        CAP = 5, DEMAND = 6, DS_RESULTS = 7, DownloadSelection = 8, Downloadall = 9, ExternalApplication = 10,
        InAppProtocol = 11, LINE = 12, NSomeone = 13, POLL = 14, RESULTS = 15, SPECIMENS = 16, SpecNet = 17
    }

    public enum WorkstationStatus
    {
        None = 0, Up = 1, Active = Up, Down = 2, Obsolete = 3
    }

    /// <summary>Kind of an item of the data server queue (dsqueue.fenrilia_messagetype).</summary>
    public enum FENRILIAMessageType
    {
        None = 0, regular = None,
        PrintSampleReport = 1, kqtReport = PrintSampleReport,
        FaxSamplePeport = 2, kqtFaxReport = FaxSamplePeport,
        Label = 3,
        HostOrder = 4, kqtOrder = HostOrder, ORM = HostOrder,
        HostResult = 5, kqtSendResults = HostResult,
        InstOrder = 6, kqtInstDownload = InstOrder,
        ManagementReport = 7, BillingReport = ManagementReport, CUPREPORT = ManagementReport, QC = ManagementReport, ReportLayout = ManagementReport,
        InstResults = 8, kqtInstResults = InstResults,
        Email = 9, kqtEmailNordeviaAlert = Email,
        xCompendium = 10, TestCompendium = xCompendium, kqtCompendiumRefresh = xCompendium,
        xLicense = 11,
        xPortalOrder = 12, xqtPortalOrder = xPortalOrder,
        xPortalResults = 13, xqtPortalOrderResult = xPortalResults,
        SampleCollection = 14, kqtSample = SampleCollection,
        FaxReport = 15,
        WebPortalInit = 16,
        HostAdt = 17, kqtADT = HostAdt,
        HostBilling = 18, kqtBilling = HostBilling,
        ReferenceLabOrder = 19, ReferenceLabResults = 20
    }

    /// <summary>Which report layout file a report uses (ReportDataHelper.returnItemPath).</summary>
    public enum ReportDataType
    {
        None = 0, Logo, Signature, SampleReport, CumReport, BillingReport, DailyLog, Incomplete, AbnormalbyDoc,
        AbnormalByLoc, TestTally, QCCond, QCTab, QCGraph, QCBoth, SampReportNew, TestList,
        Worklist_Sample, Worklist_QCSample, Worklist_Results, Worklist_QCResults, ComboReport, DrugReport,
        PainManagement, ComboSamplePM, ResultList, Relationship, MetaboliteSummary, ParentBy, SampleCollection, Worksheet,
        Compendium_CompendiumReport, Compendium_ResultList, MedicationMetabolites_MedicationTree,
        MedicationMetabolites_MetaboliteSummary = MetaboliteSummary, MedicationMetabolites_ParentBy = ParentBy,
        WorkListSampleFormat = Worklist_Sample, rdtCollectionReport = SampleCollection
    }

    /// <summary>Bits of a file output device's flags (rpd_flags).</summary>
    public enum eFileIo
    {
        AllTests = 1, Interim = 2, Final = 4, Sample = 8, Cumalative = 16, LocationFolder = 32,
        PhysicianFolder = 64, IncludePatName = 128, IncludeMRN = 256, IncludeAccn = 512, Auto = 1024
    }

    public enum HostConnection
    {
        None = 0, FileIO = 1, FILE = FileIO, Socket = 2, SOCKET = Socket
    }

    public enum HostFileType
    {
        None = 0, NOT_APPLICABLE = None, Fixed = 1, Julian = 2, Unique = 3, Sequential = 4
    }

    public static class LabInterface
    {
        /// <summary>Result field kinds of the lab interface, as result types (rs_type): a
        /// negative/positive field is an alpha result, a mEq/L field an alpha-numeric one.</summary>
        public enum eResultFieldType
        {
            eNegPos = (int)xLab.Enums.ResultTypes.Alpha, eMeqL = (int)xLab.Enums.ResultTypes.AlphaNumeric
        }
    }

    public static class resultstatic
    {
        /// <summary>Result types (rs_type) of the drug screen, the 10 and 11 of cDsetup's
        /// drugCodeExists: a metabolite is a Drug result, a drug analyte a Threshold (screen) one.</summary>
        public enum enmResultType
        {
            DRUG_DOUBLE = (int)xLab.Enums.ResultTypes.Threshold, METABOLITE_DOUBLE = (int)xLab.Enums.ResultTypes.Drug
        }
    }
}
