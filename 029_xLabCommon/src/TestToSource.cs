/*
 * Pairs a test id (x_ts) with a source id (x_source). Status starts at the enum's zero value.
 */
using xLab.Enums;

namespace xLab.Common
{
    public class TestToSource
    {
        public int? idx { get; set; }
        public int? x_ts { get; set; }
        public int? x_source { get; set; }
        public eStatus Status { get; set; } = default(eStatus);
    }
}
