/*
 * Dapper.Contrib row type for systest_priority, holding a code and description keyed by idx.
 */
using Dapper.Contrib.Extensions;


namespace WebPortal.Types
{
    [Table( "systest_priority" )]
    public class TestPriority
    {
        [Key]
        public int    idx  { get; set; }
        public string code { get; set; }
        public string desc { get; set; }
    }
}
