/*
 * Pairs a test id (x_ts) with a media id (x_media). Status starts at the enum's zero value.
 */
using xLab.Enums;

namespace xLab.Common
{
    public class TestToMedia
    {
        public int? idx { get; set; }
        public int? x_ts { get; set; }
        public int? x_media { get; set; }
        public eStatus Status { get; set; } = default(eStatus);
    }
}
