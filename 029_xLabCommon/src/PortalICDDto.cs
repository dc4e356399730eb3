/*
 * Pairs an ICD code with its description for one client, tracked by status.
 */
using xLab.Enums;
namespace xLab.Common
{
    public class PortalICDDto
    {
        public int idx { get; set; }
        public string ClientUID { get; set; }
        public string code { get; set; }
        public string description { get; set; }
        public eStatus Status { get; set; }
    }
}
