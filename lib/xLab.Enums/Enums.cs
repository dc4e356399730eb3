using System;

namespace xLab.Enums
{
    /// <summary>
    /// Kind of a result; the number is stored as rs_type / r_type and is the rts_id of table
    /// resulttypesstatic. The numbers the first commit writes: 1 numeric and 2 alpha
    /// (dImportProcedures), 3 calculated (dImportProcedures, BusinessRules), 10 and 11 the drug
    /// screen's types (cDsetup), 11 the qualitative one with a cut-off only (dLimitCutoff), 12 a
    /// gene (dImportGenes).
    /// </summary>
    public enum ResultTypes
    {
        Numeric = 1,
        Alpha = 2,
        // The worklists take an alpha result's code as Codes (cTestBased) or AlphaNumeric (cNewTestBased).
        AlphaNumeric = Alpha,
        Text = 4,
        Note = 5,
        Date = 6,
        Time = 7,
        Age = 8,
        YesNo = 9,
        Codes = Alpha,
        Selection = 13,
        Calculation = 3,
        Calculated = Calculation,
        // The range model spells the numeric kind Decimal, the worklist Numeric: one kind.
        Decimal = Numeric,
        PreBanded = 14,
        Quantitative = 15,
        QuadResults = 16,
        FiveResults = 17,
        SixResults = 18,
        SevenResults = 19,
        EightResults = 20,
        NineResults = 21,
        qCutoff = Threshold,
        qLimit = Drug,
        // A drug with a cut-off only (the screen) and one with a cut-off and an upper limit.
        Threshold = 11,
        Drug = 10,
        DrugPanel = Threshold,
        NumericDrugPanel = Drug,
        Culture = 28,
        CultureAndSensitivity = 29,
        Microscopic = 30,
        Pdf = 31,
        MTextPdf = Pdf,
        UTAS_ID = 32,
        noneqTestDropDown = 33,
        testSearch11 = 34,
        D = 35
    }

    /// <summary>
    /// Order entry tab of a test; the number is stored as xoets.xoe_tab.
    /// </summary>
    public enum eOeTab
    {
        None = 0,
        Lab = 1,
        LAB = Lab,
        Chemistry = Lab,
        Micro = 2,
        MICRO = Micro,
        Microbiology = Micro,
        SendOut = 3,
        SENDOUT = SendOut,
        Sendout = SendOut
    }

    /// <summary>
    /// Kind of an output list entry; stored as so_outtype / oo_outtype.
    /// </summary>
    public enum OutType
    {
        None = 0,
        Unknown = 1,
        Manual = 2,
        Sample = 3,
        Order = 4,
        Report = 5,
        Interim = 6,
        Ammended = 7,
        OrderAmendByUser = 8,
        LabRequest = 9,
        WasPrinted = 10
    }

    /// <summary>
    /// Report state of an output list entry; stored as so_rpttype / oo_rpttype.
    /// </summary>
    public enum OutRptType
    {
        None = 0,
        Undefined = 1,
        Normal = 2,
        Final = 3,
        InitAsNotPrinted = 4,
        WasManualPrint = 5
    }

    /// <summary>
    /// Which list a race/species row belongs to; stored as sr_type. Races are 0 (dCalcValData
    /// lists them with "sr_type = 0"); the race screen writes a race as EveryThing, its import as
    /// NoRestriction.
    /// </summary>
    public enum RaceType
    {
        None = 0,
        Race = None,
        Human = Race,
        Species = 2,
        SPECIES = Species,
        EveryThing = Race,
        NoRestriction = EveryThing
    }

    /// <summary>
    /// State shown for a key on the status line; Ok and Off are the ACTIVE and INACTIVE states
    /// the status line draws.
    /// </summary>
    public enum StatusState
    {
        INACTIVE = 0,
        Off = INACTIVE,
        ACTIVE = 1,
        Ok = ACTIVE,
        ERROR = 2,
        Error = ERROR,
        COMPLETED = 3
    }

    /// <summary>
    /// Kind of a QC comment; stored as qcc_type. Comments on one result (read by its qcr_id) and
    /// comments on a whole run (read by the run's date) are the two kinds.
    /// </summary>
    public enum QACommentType
    {
        QcResult = 1,
        EachRun = QcResult,
        AROW = QcResult,
        Manual = QcResult,
        QcRun = 2,
        GROUP = QcRun
    }

    /// <summary>
    /// Where a QC report goes (SelectQcOutput): the values follow the order of its output list,
    /// whose index is cast to this type.
    /// </summary>
    public enum QcOutPutType
    {
        None = 0,
        NONE = None,
        Screen = 1,
        File = 2,
        FILE = File,
        Fax = 3,
        Email = 4,
        MicrosoftWord = 5,
        MicrosoftExcel = 6,
        SimpleCommaSeparated = 7,
        Printer = 8
    }

    /// <summary>
    /// Layout of a QC report; SelectQcOutput lists the names and casts the list index back.
    /// </summary>
    public enum QcReportFormats
    {
        NONE = 0,
        Tabular = 1,
        Graphic = 2,
        Tabular_Graphic = 3,
        PDF = 4
    }

    /// <summary>
    /// Kind of an event row; stored as evn_type. 0 is not used: EventModel.FromType reads every
    /// type for 0. The data server's problems are written as Info.
    /// </summary>
    public enum eEventType
    {
        Info = 1,
        DataServerErrors = Info,
        et_BackupDB = 2
    }

    /// <summary>
    /// Bits of fax_flags, as cDeviceSite sets them from its check boxes (4 one report per sample,
    /// 32 ordering physician, 64 primary physician, 128 copy-to physicians, 256 draw location, 512
    /// patient location).
    /// </summary>
    [Flags]
    public enum eFaxFlags
    {
        efxNotGrouped = 4,
        efxOrderPhysician = 32,
        efxPrimaryPhysician = 64,
        efxCopyToPhysicians = 128,
        efxOrderedLocation = 256,
        efxPrimaryLocation = 512
    }

    public enum eResultPdfState
    {
        New = 0
    }

    /// <summary>
    /// Codes (testgroup.gcode) of the test groups the code looks up by name.
    /// </summary>
    public static class eTestGroup
    {
        public const string Genetics = "Genetics";
    }

    /// <summary>
    /// Bits of hosts.host_attributes; cDeviceSite sets 1024 for "send only to samples this host
    /// ordered".
    /// </summary>
    [Flags]
    public enum kvHostAttributes
    {
        wsKvHostAttributeSendOwnResults = 1024
    }
}
