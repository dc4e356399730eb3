/*
 * Request for a visit's samples, with optional Limit and Offset that default to 0.
 */
using System.ComponentModel.DataAnnotations;


namespace WebPortal.Types
{
    public class SamplesLookUpReq : AuthClientIdReq
    {
        [Required]
        public int VisitIdx { get; set; }


        public int Limit    { get; set; }

        public int Offset   { get; set; }
    }
}
