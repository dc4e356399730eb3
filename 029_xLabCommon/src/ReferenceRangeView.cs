/*
 * Carries a reference range's flag, low and high bounds and display text as strings; only
 * drugValue and rrInternalFlag start null.
 */
namespace xLab.Common
{
    public class ReferenceRangeView
    {
        public string rflag { get; set; } = string.Empty;
        public string rlow { get; set; } = string.Empty;
        public string rhigh { get; set; } = string.Empty;
        public string drugValue { get; set; }
        public string rrInternalFlag { get; set; }
        public string rrString { get; set; } = string.Empty;
    }
}
