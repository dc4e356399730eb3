/*
 * Pairs a test id (x_ts) with a result id (x_rs), with an x_order value and an edit Status.
 */
using xLab.Enums;

namespace xLab.Common
{
    public class TestToResult
    {
        public int? idx { get; set; }
        public int? x_ts { get; set; }
        public int? x_rs { get; set; }
        public int? x_order { get; set; }
        public eStatus Status { get; set; } = default(eStatus);
    }
}
