/*
 * Dapper.Contrib row type for the home_pages table, keyed by the integer id.
 */
using Dapper.Contrib.Extensions;


namespace WebPortal.Types
{
    [Table("home_pages")]
    public class HomePageEntity
    {
        [Key]
        public int    id           { get; set; }
        public string path         { get; set; }
        public string display_name { get; set; }
    }
}
