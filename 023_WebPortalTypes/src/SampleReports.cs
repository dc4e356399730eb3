using Dapper.Contrib.Extensions;


namespace WebPortal.Types
{
    /// <summary>
    /// Stored report per sample. report is a field, not a property.
    /// </summary>
    [Table( "sample_reports" )]
    public class SampleReports
    {
        [Key]
        public int idx { get; set; }

        public int sid { get; set; }

        public byte[] report;
    }
}
