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
        Match
    }

    /// <summary>
    /// Combined outputs are separate members and are not bit flags.
    /// </summary>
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
        PrinterAndFaxAndHost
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
        Matchup
    }


    /// <summary>
    /// InitControl sets the control up, and isDirty reports whether it holds unsaved edits.
    /// </summary>
    public interface IControlInit
    {
        void InitControl();

        bool isDirty();
    }
}
