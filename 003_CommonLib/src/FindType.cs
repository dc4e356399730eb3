/*
 * Declares shared enums for search keys, search modes, output-dialog choices and screen
 * intentions, plus an interface for controls with an init step and a dirty check. A member set
 * equal to another member shares its value, so the two compare equal and cannot be separate cases
 * in one switch.
 */
namespace CommonLib
{
    public enum FindBy
    {
        Mrn,
        Name,
        LabNo
    }

    public enum FindType
    {
        OrderEntry,
        Inquiry,
        Match,
        // FindPatient's order-entry mode (new visit, new or edit accession).
        Add = OrderEntry
    }

    public enum dPrintDialogType
    {
        None,
        Printer,
        Fax,
        HostResults,
        HostCharges,
        PrinterAndFax,
        LabelPrinter,
        AllOutput,
        PrinterAndFaxAndHost,
        // Other spellings of the lists above: the report screens print or fax their output.
        All = AllOutput,
        noLabels = AllOutput,
        Qin = PrinterAndFax,
        CupReport = PrinterAndFax
    }

    public enum intention
    {
        EditDemographics,
        NewVisit,
        EditSample,
        NewSample,
        NoAction,
        PatientNotFound,
        VisitNotFound,
        SampleNotFound,
        OrderNotFound,
        SampleSelected,
        NewPatient,
        Matchup,
        /// <summary>
        /// Lower-case spellings of EditDemographics and EditSample; either spelling gives the same
        /// value.
        /// </summary>
        editDemographics = EditDemographics,
        editSample = EditSample,
        None,
        NOTSTARTED,
        ADD,
        EDIT,
        FIND,
        linkTest,
        linkPanel,
        linkContainerTest,
        linkContainerPanel,
        linkAliquoted,
        lookupPatient,
        lookupVisit,
        addSample
    }


    public interface IControlInit
    {
        void InitControl();

        bool isDirty();
    }
}
