namespace xLab.Labels
{
    /// <summary>
    /// How a label script is rendered: Validation fills the fields with sample values to check the
    /// script; Creation and All fill them from the patient, sample and container.
    /// </summary>
    public enum eLabelCreateType
    {
        Validation,
        Creation,
        All
    }
}
