namespace CommonControls
{
    /// <summary>
    /// What xFindPatient looks for (setFindType) and what the user chose (selectedType). The
    /// screens spell the same kinds in several ways; each spelling is an alias of its kind.
    /// </summary>
    public enum xFindPatientType
    {
        None = 0,

        /// <summary>A patient row (its MRN).</summary>
        Patient = 1,
        MRN = Patient,
        ptMRN = Patient,
        Medical_Record_Number = Patient,
        SearchMRN = Patient,

        /// <summary>A sample row (its accession).</summary>
        Sample = 2,
        Accession = Sample,
        AccessionNumber = Sample,
        SearchAccession = Sample,

        /// <summary>A patient, reported only when it has samples.</summary>
        PatientHasSamples = 3,
        History = PatientHasSamples,

        /// <summary>A patient or one of its samples.</summary>
        Any = 4,
        every = Any,
        SearchAll = Any,
        EditWithSensitivityTest = Any,

        Container = 5,
        SearchVisit = 6
    }
}
