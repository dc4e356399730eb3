/*
 * Requires a session id and a sample Sid; the reply gives a Found flag and the Pdf as a string.
 */
using System.ComponentModel.DataAnnotations;

namespace WebPortal.Types
{
    public class RequisitionReq:AuthClientIdReq
    {
        [Required]
        public string SessionId { get; set; }
        [Required]
        public int Sid { get; set; }
    }

    public class RequisitionResp
    {
        public bool Found { get; set; }
        public string Pdf { get; set; }
    }
}
