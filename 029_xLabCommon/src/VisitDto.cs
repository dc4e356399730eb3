/*
 * Defines the visit and visit insurance records on top of their base types.
 * VisitInsuranceDto.Clone builds a separate insurance record from another one. VisitDto pairs a
 * visit with one insurance record and its list of samples.
 */
using System.Collections.Generic;
using xLab.Enums;
using xLab.Types;

namespace xLab.Common
{
    public class VisitInsuranceDto : VisitInsuranceDtoType
    {
        /// <summary>
        /// Copies each listed vins_ field from other_ into a new object; the instance it is called
        /// on is not read, and other_ must not be null.
        /// </summary>
        public VisitInsuranceDto Clone(VisitInsuranceDto other_)
        {
            VisitInsuranceDto c = new VisitInsuranceDto()
            {
                vins_glname = other_.vins_glname,
                vins_gfname = other_.vins_gfname,
                vins_gmi = other_.vins_gmi,
                vins_gaddr1 = other_.vins_gaddr1,
                vins_gaddr2 = other_.vins_gaddr2,
                vins_gcity = other_.vins_gcity,
                vins_gcity2 = other_.vins_gcity2,
                vins_gstate = other_.vins_gstate,
                vins_gcountry = other_.vins_gcountry,
                vins_gzip = other_.vins_gzip,
                vins_grelationship = other_.vins_grelationship,
                vins_workmanscomp = other_.vins_workmanscomp,
                vins_pinsurance = other_.vins_pinsurance,
                vins_pfname = other_.vins_pfname,
                vins_plname = other_.vins_plname,
                vins_pgroup = other_.vins_pgroup,
                vins_pmi = other_.vins_pmi,
                vins_pplancode = other_.vins_pplancode,
                vins_ppolicy = other_.vins_ppolicy,
                vins_prelationship = other_.vins_prelationship,
                vins_sfname = other_.vins_sfname,
                vins_sgroup = other_.vins_sgroup,
                vins_sinsurance = other_.vins_sinsurance,
                vins_slname = other_.vins_slname,
                vins_smi = other_.vins_smi,
                vins_splancode = other_.vins_splancode,
                vins_spolicy = other_.vins_spolicy,
                vins_srelationship = other_.vins_srelationship,
                Status = default(eStatus),
            };
            return c;
        }

    }
    public class VisitDto : VisitDtoType
    {
        /// <summary>
        /// This has no initializer, so insurance stays null until assigned, unlike Samples.
        /// </summary>
        public VisitInsuranceDto insurance { get; set; }
        public List<SampleDto> Samples { get; set; } = new List<SampleDto>();

    }
}
