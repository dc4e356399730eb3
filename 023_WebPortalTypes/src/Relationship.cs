using Dapper.Contrib.Extensions;

namespace WebPortal.Types
{
    /// <summary>
    ///     The Database access model for the Relationship Table
    /// </summary>
    [Table("relationships")]
    public class Relationship
    {
        /// <summary>
        /// The code column is Code, with a capital letter, unlike Race.
        /// </summary>
        [Key] public int idx { get; set; } // Primary Key

        public string Code { get; set; }

        public string Desc { get; set; }
    }
}
