namespace xLab
{
    /// <summary>
    /// This is the class that holds the column positions of the from and to date times
    /// </summary>
    internal class TtypeColumns
    {
        public int fromDatetime { get; set; }
        public int ToDateTime { get; set; }
    }
}
