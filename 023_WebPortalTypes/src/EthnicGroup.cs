using Dapper.Contrib.Extensions;

namespace WebPortal.Types
{
    /// <summary>
    ///     The Database access for the Ethnic Group Table
    /// </summary>
    [Table("ethnic_group")]
    public class EthnicGroup
    {
        /// <summary>
        /// Primary key of ethnic_group.
        /// </summary>
        [Key] public int eg_id { get; set; }

        public string eg_code { get; set; }

        public string eg_name { get; set; }
    }
}
