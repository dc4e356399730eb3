using Dapper.Contrib.Extensions;

namespace WebPortal.Types
{
    /// <summary>
    ///     The Database Access model for the Race Table
    /// </summary>
    [Table("races")]
    public class Race
    {
        /// <summary>
        /// Code and desc come from the races table. PatientViewModel.race allows codes of up to 4
        /// characters.
        /// </summary>
        [Key] public int idx { get; set; } // (Primary key)

        public string code { get; set; }

        public string desc { get; set; }
    }
}
