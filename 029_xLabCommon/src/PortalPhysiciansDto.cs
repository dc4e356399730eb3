/*
 * Holds one physician linked to a client, with a numeric id, code, NPI, name parts and status.
 * PortalClientDto collects these in Physicians, apart from its own int Physician.
 */
using xLab.Enums;
namespace xLab.Common
{
    public class PortalPhysiciansDto
    {
        public int idx { get; set; }
        public int PhysicianId { get; set; }    //row
        public string ClientUid { get; set; }   //row
        public string PhysicianCode { get; set; }   //row
        public string PhysicianNPI { get; set; }    //row
        public string PhysicianLastName { get; set; }   //row
        public string PhysicianFirstName { get; set; }  //row
        public string PhysicianMiddle { get; set; } //row
        public eStatus Status { get; set; } //row
    }
}
