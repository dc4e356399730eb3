using Dapper.Contrib.Extensions;

namespace WebPortal.Types
{
    /// <summary>
    /// Row of the medications table; the name is unique.
    /// </summary>
    [Table("medications")]
    public class Medication
    {
        [Key]
        public int Idx { get; set; }
        public string Name { get; set; }
    }
}
