/*
 * Takes a required sample Sid; the reply adds a Found flag to a ValueListResponse of Sample.
 */
using System.ComponentModel.DataAnnotations;

namespace WebPortal.Types
{
    public class FindSampleReq : AuthClientIdReq
    {
        [Required]
        public int Sid { get; set; }
    }

    public class FindSampleResp : ValueListResponse<Sample>
    {
        public bool Found { get; set; }
    }

}
