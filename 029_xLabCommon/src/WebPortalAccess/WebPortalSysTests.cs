/*
 * Holds one system test's order, name, code, container, instructions and flags, with ts_id allowed
 * to be null and Status starting at New.
 */
namespace xLab.Common.WebPortalAccess
{
    /// <summary>
    /// System Tests Class
    /// </summary>
    public class WebPortalSysTests
    {
        public int? ts_id { get; set; }
        public int ts_order { get; set; }
        public string ts_name { get; set; }
        public string ts_code { get; set; }
        public string ts_container { get; set; }
        public string ts_instructions { get; set; }
        /// <summary>
        /// Unset approval and priority flags default to false, while ts_visable defaults to true.
        /// </summary>
        public bool ts_requires_approval { get; set; } = false;
        public bool ts_supports_priority { get; set; } = false;
        public bool ts_visable { get; set; } = true;
        public xLab.Enums.eStatus Status { get; set; } = xLab.Enums.eStatus.New;
    }
}
