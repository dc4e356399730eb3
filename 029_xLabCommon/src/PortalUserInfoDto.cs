/*
 * Holds one portal user of a client, with a numeric Uid, code, first and last name, login and
 * password strings, and status; PortalClientDto collects these in Users.
 */
using xLab.Enums;
namespace xLab.Common
{
    public class PortalUserInfoDto
    {
        public int idx { get; set; }
        public int Uid { get; set; }    //row
        public string ClientUid { get; set; }   //row
        public string userCode { get; set; }    //row
        public string userFname { get; set; }   //row
        public string userLname { get; set; }   //row
        public string userLogin { get; set; }   //row
        public string userPassword { get; set; }    //row
        public eStatus Status { get; set; } //row
    }
}
