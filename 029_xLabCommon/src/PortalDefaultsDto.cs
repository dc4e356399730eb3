/*
 * Carries one client's default for a single field, with its value, required and visible flags,
 * description and status; PortalClientDto keeps these in Defaults.
 */
using xLab.Enums;
namespace xLab.Common
{
    public class PortalDefaultsDto
    {
        public int idx { get; set; }
        public string clientUid { get; set; }   //row
        public string fdto { get; set; }
        public string field_description { get; set; }
        public string ftag { get; set; }
        public string fdefault { get; set; }
        public bool frequired { get; set; }
        public bool fvisible { get; set; }
        public string fid { get; set; }
        public eStatus Status { get; set; }
    }
}
