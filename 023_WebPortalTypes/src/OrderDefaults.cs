/*
 * Plain data holder with an integer idx, four string values and two boolean flags; no behavior.
 */
namespace WebPortal.Types
{
    public class OrderDefaults
    {
        public int idx { get; set; }

        public string fdto { get; set; }
        public string ftag { get; set; }
        public string fdefault { get; set; }
        public bool frequired { get; set; }
        public bool fvisible { get; set; }
        public string fid { get; set; }
    }
}
