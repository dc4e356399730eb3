namespace xLab
{
    /// <summary>
    /// One container of a worklist as the worklist grids list it: the row a worklist hands to the
    /// label, re-download and move dialogs.
    /// </summary>
    public class ReDownload
    {
        public int cup_idx { get; set; }
        public int cup_sid { get; set; }
        public string Accession { get; set; }
        public string Mrn { get; set; }
        public string Patient { get; set; }
        public string DOB { get; set; }
        public string Sex { get; set; }
        public string Collected { get; set; }
        public string ContainerId { get; set; }
        public string Tests { get; set; }
    }

    /// <summary>A container to move to another workstation (dMoveWorklist).</summary>
    public class MoveWorkStation : ReDownload
    {
    }
}
