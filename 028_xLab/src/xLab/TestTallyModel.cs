/*
 * Holds per-test tally records and filters them by facility, returning the matches sorted by
 * ascending quantity; callers fill lDto before calling FromFacility.
 */
using System.Collections.Generic;
using System.Linq;

namespace xLab
{
    internal class TestTallyDto
    {
        public int TestId { get; set; }
        public int PhysicianId { get; set; }
        public int LocationId { get; set; }

        public string Facility { get; set; }

        public string Test { get; set; }

        public string TestName { get; set; }

        public int Quantity { get; set; }
    }


    internal class TestTallyModel
    {
        public List<TestTallyDto> FromFacility(string facility_)
        {
            // Matching is exact, case-sensitive string equality, and no match yields an empty
            // list.
            List<TestTallyDto> pFacility = lDto.FindAll(f => f.Facility == facility_);

            // OrderBy is stable, so records with equal quantities keep their order from lDto.
            List<TestTallyDto> pSorted = pFacility.OrderBy(x=>x.Quantity).ToList();
            
            return pSorted;
        }

        public List<TestTallyDto> lDto = new List<TestTallyDto>();
    }
}
