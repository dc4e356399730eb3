using Dapper.Contrib.Extensions;

namespace WebPortal.Types
{
    /// <summary>
    /// One entry of the navigation strip; shown to users whose permissions share a bit with
    /// Permission, grouped under Parent and sorted by Order.
    /// </summary>
    [Table("navstrip")]
    public class NavStripItem
    {
        [Key]
        public int Idx { get; set; }
        public string Title { get; set; }
        public string Url { get; set; }
        public int Parent { get; set; }
        public int Order { get; set; }
        public int Permission { get; set; }
    }
}
