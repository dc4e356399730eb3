/*
 * Request for a sample's labels by Sid, on top of the client-id request fields.
 */
using System.ComponentModel.DataAnnotations;


namespace WebPortal.Types
{
    public class SampleLabelsReq : AuthClientIdReq
    {
        [Required]
        public int Sid { get; set; }
    }
}
