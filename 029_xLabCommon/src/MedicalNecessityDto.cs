using System.Collections.Generic;
using xLab.Enums;

namespace xLab.Common
{
    /// <summary>A medical-necessity rule: in a state, the CPT is paid for the ICD.</summary>
    public class MedicalNecessityMapDto
    {
        public int? idx { get; set; } = null;
        public string state { get; set; } = string.Empty;
        public string cpt { get; set; } = string.Empty;
        public string icd { get; set; } = string.Empty;
        public int? frequency { get; set; } = 0;
        public bool experimental { get; set; } = false;
        public eStatus Status { get; set; } = eStatus.New;
    }

    /// <summary>The ICDs (comma separated) a CPT is paid for in a state.</summary>
    public class MedicalNecessityGroupDto
    {
        public string state { get; set; } = string.Empty;
        public string cpt { get; set; } = string.Empty;
        public string icds { get; set; } = string.Empty;
    }

    /// <summary>A CPT's group with its ICDs as a list.</summary>
    public class CptMedicalNecessityGroupDto : MedicalNecessityGroupDto
    {
        public List<string> icdList { get; set; } = new List<string>();
    }

    /// <summary>An ICD (with its icd row) and the CPTs (comma separated) it makes payable.</summary>
    public class IcdMedicalNecessityGroupDto
    {
        public int? idx { get; set; } = null;
        public string icd_code { get; set; } = string.Empty;
        public string icd_desc { get; set; } = string.Empty;
        public System.DateTime? lastmodified { get; set; } = null;
        public string state { get; set; } = string.Empty;
        public string icd { get; set; } = string.Empty;
        public string ICPTS { get; set; } = string.Empty;
    }

    /// <summary>Whether a CPT is paid for an ICD, and why not.</summary>
    public class ResponseMedicalNecessity
    {
        public bool IsReimbusable { get; set; } = true;
        public ReimbursableReasonCode ReasonCode { get; set; } = ReimbursableReasonCode.None;
    }
}
