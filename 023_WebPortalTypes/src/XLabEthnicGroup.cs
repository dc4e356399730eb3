using Dapper.Contrib.Extensions;

namespace WebPortal.Types
{
    /// <summary>
    ///     Database representation of the ethnic group type
    /// </summary>
    [Table("ethnicgroup")]
    public class XLabEthnicGroup
    {
        /// <summary>
        /// Primary key of the ethnicgroup table, a separate table from ethnic_group.
        /// </summary>
        [Key] public int e_idx { get; set; }

        public string e_code { get; set; }

        public string e_name { get; set; }
    }
}
