using Dapper.Contrib.Extensions;


namespace WebPortal.Types
{
    /// <summary>
    /// Stored report per sample. report is a property so that it is mapped.
    /// </summary>
    [Table( "sample_reports" )]
    public class SampleReports
    {
        [Key]
        public int idx { get; set; }

        public int sid { get; set; }

        public byte[] report { get; set; }
    }
}
