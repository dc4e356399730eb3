/*
 * Visit sample list, along with a found flag and the related patient and visit.
 */
namespace WebPortal.Types
{
    public class SamplesLookUpResp : ValueListResponse< Sample >
    {
        public bool Found { get; set; }

        public Patient Patient { get; set; }

        public Visit Visit { get; set; }
    }
}
