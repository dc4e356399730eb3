/*
 * Holds one client field default with its tag, default text, required and visible flags and
 * status. PortalDefaultsDto declares the same properties, but neither type derives from the other.
 */
using xLab.Enums;
namespace xLab.Common
{
    public class PortalDefaultsBaseDto
    {
        public int idx { get; set; }
        public string clientUid { get; set; }   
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
