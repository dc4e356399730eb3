using System;

namespace prineTia.Framework
{
    /// <summary>
    /// How a value is turned into an SQL parameter. Several names are kept for one option, as the
    /// callers spell them.
    /// </summary>
    [Flags]
    public enum eStringAfiOptions
    {
        None = 0, Default = None, AsIs = None, Raw = None, QpiNone = None,
        /// <summary>An empty string goes to the database as NULL.</summary>
        MakeNull = 1, SetNull = MakeNull, eNullIfEmpty = MakeNull, UseNull = MakeNull,
        Trim = 2,
        TrimEnd = 4,
        /// <summary>A string longer than its column keeps its left part.</summary>
        LimitLeft = 8, TruncateLongStrings = LimitLeft,
        PadRight = 16,
        AppendSQL = 32,
        /// <summary>The value keeps its own type instead of being passed as text.</summary>
        KeepAsInty = 64, UseNumbers = KeepAsInty,
        /// <summary>A null value goes to the database as an empty string.</summary>
        DBEmpty = 128,
        SingleQuote = 256,
        Blob = 512,
    }

    /// <summary>
    /// The cached tables (persistent models) a broadcast names. Each model has one value; the
    /// other names are the spellings its model class broadcasts under.
    /// </summary>
    public enum kvPersistent
    {
        SYSPARAMS = 1, SysParams = SYSPARAMS,
        PARAMSYS = 2,
        STATUS_LINE = 3,
        FACILITIES = 4, CenterCollections = FACILITIES,
        USER = 5,
        COMMONLAB = 6, CommonLab = COMMONLAB,
        ICD = 7, ICDS = ICD,
        FAXRECEIPIENTS = 8, FAXRECEIPENTS = FAXRECEIPIENTS,
        TESTGROUP = 9, TestGroup = TESTGROUP,
        CONTAINER = 10, Container = CONTAINER,
        SAMPLETYPE = 11, SampleType = SAMPLETYPE,
        CLIENT = 12, Client = CLIENT,
        CALCULATED = 13,
        RESULTSDel = 14,
        OETESTS = 15, xoets = OETESTS,
        TEST = 16,
        PANELS = 17, Panel = PANELS,
        LOCATION = 18, Facilities = LOCATION,
        SALESREP = 19, SalesRep = SALESREP,
        PHYSICIAN = 20, Physicians = PHYSICIAN,
        DEVICES = 21, Devices = DEVICES,
        REPORT_PRINTERS = 22, ReportPRINTER = REPORT_PRINTERS,
        LABEL_PRINTERS = 23, LabelPrinters = LABEL_PRINTERS,
        FAX_PRINTERS = 24, FaxPrinters = FAX_PRINTERS,
        HOSTS = 25, Hosts = HOSTS,
        EMAILSERVERS = 26, EmailServers = EMAILSERVERS,
        EMAILS = 27, email = EMAILS,
        INSTRUMENT = 28, PersistentInstrument = INSTRUMENT,
        REFLABS = 29, ReferenceLab = REFLABS,
        SAMPLEPRIORITY = 30,
        PRINTORDER = 31,
        WORKSTATION = 32, eWorkstation = WORKSTATION,
        VISITTYPE = 33,
        USERSTATION = 34,
        SPECIMENVALIDITY = 35, SpecimenValidity = SPECIMENVALIDITY,
        RESULTS_FLAGS = 36,
        RELATIONSHIP = 37, Relationships = RELATIONSHIP,
        REFLEX = 38, Reflex = REFLEX,
        RACESPECIES = 39, RaceModel = RACESPECIES,
        ETHNICITY = 40,
        DRUGORDER = 41, MetabolicOrder = DRUGORDER,
        PAINMANAGEMENT = 42, ePainManagementModel = PAINMANAGEMENT,
        MEDICATION = 43, MedicationList = MEDICATION,
        DRUGFAMILY = 44, Metabolic_Class = DRUGFAMILY,
        PMPARMS = 45, eParamsPm = PMPARMS,
        LABELSCRIPTS = 46, PS_LABELS = LABELSCRIPTS,
        INTERP_COMMENT = 47, interpcomment = INTERP_COMMENT,
        BILLINGTYPE = 48, BillingType = BILLINGTYPE,
        DEFAULTS = 49, defaults = DEFAULTS,
        GROUP = 50, GROUPS = GROUP,
        INSURANCECOMPANY = 51, insurance = INSURANCECOMPANY,
        MENU = 52, Menu = MENU,
        FEESCHEDULES = 53, BILLSCHEDULE = FEESCHEDULES,
        QC_MATERIALS = 54, QCMaterial = QC_MATERIALS,
        QC_DEFINITIONS = 55, Qcdef = QC_DEFINITIONS,
        QC_MATERIALMAP = 56, Qcmap = QC_MATERIALMAP,
        QC_WESTGARD = 57, QcWestgard = QC_WESTGARD,
        GENES = 58,
        PORTAL_CLIENTS = 59, Portal_Clients = PORTAL_CLIENTS,
        PORTAL_CUSTOMERS = 60,
        MICRO_ANTIBIOTIC = 61, MicroAntibiotic = MICRO_ANTIBIOTIC,
        MICRO_MEDIA = 62, MediaType = MICRO_MEDIA,
        MICRO_MICCODE = 63, MicroMicCodeDto = MICRO_MICCODE,
        MICRO_MICSENSE = 64, MicroMicSenseDto = MICRO_MICSENSE,
        MICRO_ORGANISM = 65, MicroOrganismDto = MICRO_ORGANISM,
        MICRO_ORGCLASS = 66, MicroOrgClass = MICRO_ORGCLASS,
        MICRO_SMEAR = 67, MicroSmear = MICRO_SMEAR,
        MICRO_SOURCE = 68, Microbiology = MICRO_SOURCE,
        MICRO_TESTS = 69, MICROTEST = MICRO_TESTS,
        MICRO_WORKSTATION = 70, Workstation = MICRO_WORKSTATION,
        RESULTSPG = 71,
        AlphaStatic = 72,
        MedicalNecessityGroupList = 73,
        Generic = 74,
    }

    /// <summary>
    /// Kind of a configured device (column dev_type). Each kind has one value; the other names are
    /// the spellings the screens and models use for it.
    /// </summary>
    public enum kvDeviceType
    {
        None = 0, NONE = None, NOTYPE = None, none = None, kvDeviceNone = None, Undefined = None, unknown = None, INVALID = None,
        Analyzer = 1, instrument = Analyzer, Instrument = Analyzer, AutoData = Analyzer,
        OutboundResults = 2, results = OutboundResults, HostResults = OutboundResults, wsKvKeyDeviceTypeInterface = OutboundResults, LIS = OutboundResults,
        InboundOrders = 3, order = InboundOrders,
        InboundADT = 4, adt = InboundADT, wsKvKeyDeviceTypeHostIno = InboundADT,
        OutboundCharges = 5, billing = OutboundCharges, wsKvKeyDeviceTypeHostBilling = OutboundCharges,
        YodDemo = 6,
        ReportPrinter = 7, REPORT_PRINTER = ReportPrinter, report = ReportPrinter, printer = ReportPrinter, Printer = ReportPrinter, kvPrinter = ReportPrinter, kvReportPrinter = ReportPrinter, LocalPrinter = ReportPrinter, LOCAL_PRINTER = ReportPrinter,
        LabelPrinter = 8, labelPrinter = LabelPrinter, kvLabelPrinter = LabelPrinter, eLabelPrinter = LabelPrinter, dvtLabel = LabelPrinter,
        Fax = 9, FAX = Fax, fax = Fax, kvFax = Fax, xFax = Fax, dvtFax = Fax,
        InboundResults = 10,
        OutboundDl = 11, dvtOutboundInterfaceInstrument = OutboundDl,
        Other = 12, Output = Other,
        Alpha = 13,
        OutboundOrders = 15, OrderOutput = OutboundOrders,
        RefLab = 16, referenceLab = RefLab, Laboratory = RefLab,
        Portal = 17, xPortal = Portal, OnlinePortal = Portal, wsKvKeyDeviceTypeWebLink = Portal, dvtHisWeb = Portal,
        xPortalClient = 18, WebPortalClient = xPortalClient, dvtHisClientWeb = xPortalClient,
        email = 19, EmailServer = email, dvtEmail = email, mess = email,
        Server = 20,
        Sender = 21,
        PrintServer = 22,
        InputDevice = 23,
        wsKvKeyDeviceTypeASTMBridge = 24,
        wsKvKeyDeviceTypeHub = 25,
        SAMPLE_CLIENT = 26,
        SAMPLE_CLIENT_RETURN = 27,
        ACLF = 28,
        Reflex = 29,
        GeneralOutput = 30,
        RISOutput = 31,
        RISResults = 32,
        LIMSExicOutput = 33,
        LIMSExicResults = 34,
        xFileIO = 35, FileIo = xFileIO,
        dvtPdfWeb = 36,
    }

    /// <summary>
    /// Keys of the wire messages: what kind of entity sends or receives, what a blob holds, and
    /// attribute names. Spellings of one kind share its value.
    /// </summary>
    public enum kvKey
    {
        kvKeyUnknown = 0,
        BSA = 1, xLab = BSA, xLab_GUID = BSA, wsKvKeyClient = BSA,
        DataServer = 2, DS = DataServer,
        MedLinkDbUpdate = 3, Server = MedLinkDbUpdate,
        wsKvKeyWebServer = 4, WebPortalHostUidType = wsKvKeyWebServer,
        Device = 5, kvKeyGuidDevice = Device, Receipent_GUID = Device,
        kvKeyGuidDirectory = 6,
        Originator = 7,
        UidFacility = 8,
        EntityId = 9,
        DataSource = 10,
        RenderedReport = 20,
        wireAll5UinCode = 21,
        wireAll5Binary = 22,
        HL7Format = 23,
        Astm = 24,
        EMAILATTRIB_PRIM = 30,
        EMAILATTRIB_STAQC = 31,
        EMAILATTRIB_CC = 32,
        BillingEMailOption = 33,
        wsKvKeyEmailDest = 34,
    }

    public enum kvPriority
    {
        Normal = 0,
        High = 1,
    }
}
