namespace xLabShared
{
    /// <summary>
    /// Kind of a canned comment (comments.cmt_type, stored as the number). Screens list the names
    /// in this order and save the list position, so the values run 0, 1, 2 ...
    /// </summary>
    public enum CommType
    {
        ALL = 0,
        ctGeneral = 1,
        ctPatient = 2,
        ctOnline = 3,
        Patient = 4,
        PatComment = 5,
        PatientResult = 6,
        Sample = 7,
        Container = 8,
        Case = 9,
        Common = 10,
        Standard = 11,
        Lab = 12,
        RL = 13,
        PA = 14,
        QCComment = 15,
        AlertComment = 16,
        IvrComment = 17,
        TROUBLESHOOT = 18,
    }
}
