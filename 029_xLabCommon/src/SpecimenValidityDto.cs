/*
 * Plain data holders for specimen validity: an entry for one result code with its list of
 * interpretations, each a low and high range with a comment. Both start as NewRecord; Init marks
 * loaded entries EntryExist but leaves their interpretations at NewRecord.
 */
using System;
using System.Collections.Generic;
using xLab.Enums;

namespace xLab.Common
{
    public class SpecimenValidityDto
    {
        public int? dsv_idx { get; set; }

        public int? dsv_rsid { get; set; }

        public string ResultCode { get; set; } = string.Empty;

        public string ResultName { get; set; } = string.Empty;

        /// <summary>
        /// Holds DateTime.MaxValue until a loaded value replaces it.
        /// </summary>
        public DateTime lastmodified { get; set; } = DateTime.MaxValue;

        public List<SpecimenValidityInterp> Interpretation = new List<SpecimenValidityInterp>();

        public eStatus Status { get; set; } = eStatus.NewRecord;
    }

    public class SpecimenValidityInterp
    {
        public int? dsvi_idx { get; set; }

        public int? dsvi_dsv_idx { get; set; }

        public decimal? dsvi_rnglow { get; set; }

        public decimal? dsvi_rnghigh { get; set; }

        public string dsvi_comment { get; set; } = string.Empty;

        public eStatus Status { get; set; } = eStatus.NewRecord;
    }
}
