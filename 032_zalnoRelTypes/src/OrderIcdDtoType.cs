using xLab.Enums;

namespace xLab.Types
{
    /// <summary>
    /// Columns of a row of xordtoicd: an ICD code of an order.
    /// </summary>
    public class OrderIcdDtoType
    {
        public int? x_idx { get; set; }
        public int? x_oid { get; set; }
        public string x_icd { get; set; }
        public eStatus Status { get; set; }
    }
}
