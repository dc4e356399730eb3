/*
 * Reference-lab rule record with three child lists, each child pointing back through ruleid. The
 * lists are public fields created empty, so callers can add items without a null check. idx,
 * ruleid and test_id stay null until they are set.
 */
using System.Collections.Generic;
using xLab.Enums;

namespace xLab.Common
{
    public class RefLabRulesDTO
    {
        public int? idx { get; set; }
        public int? ruleid { get; set; }
        public int? test_id { get; set; }
        public eStatus Status { get; set; }

        public List<RefLabBillingTypeRuleDto> BillingType = new List<RefLabBillingTypeRuleDto>();
        public List<RefLabVisitClassRuleDto> VisitClass = new List<RefLabVisitClassRuleDto>();
        public List<RefLabInsRuleDto> InsuranceCompanies = new List<RefLabInsRuleDto>();
    }

    public class RefLabBillingTypeRuleDto
    {
        public int idx { get; set; }
        public int ruleid { get; set; }
        public int? billingtype { get; set; }
    }

    public class RefLabVisitClassRuleDto
    {
        public int idx { get; set; }
        public int ruleid { get; set; }
        public int? visitclass { get; set; }
    }

    public class RefLabInsRuleDto
    {
        public int idx { get; set; }
        public int ruleid { get; set; }
        public int? inscompany { get; set; }
    }
}
