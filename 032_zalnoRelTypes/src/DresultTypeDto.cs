/*
 * Carries one result definition from resultstatic together with its result type and sample type,
 * and has no behavior of its own.
 */
using System;
using xLab.Enums;

namespace xLab.Types
{
    /// <summary>
    /// Columns of a row of resultstatic (a result definition) with its result type and sample type.
    /// </summary>
    public class DresultTypeDto
    {
        /// <summary>
        /// Unlike the xLab.Common DTOs, no property has an initializer: strings and nullable ids
        /// start null, and Status starts at eStatus's default value.
        /// </summary>
        public int? rs_id { get; set; }
        public string rs_code { get; set; }
        public string rs_name { get; set; }
        public int? rs_type { get; set; }
        public int? rs_class { get; set; }
        public string rs_units { get; set; }
        public int? rs_dp { get; set; }
        public string rs_loinc { get; set; }
        public string rs_loinctext { get; set; }
        public string rs_alpharange { get; set; }
        public bool rs_resultrequired { get; set; }
        public bool rs_excludefromdoh { get; set; }
        /// <summary>
        /// The technical range bounds are nullable, so a missing bound stays null instead of 0.
        /// </summary>
        public decimal? rs_techrnglow { get; set; }
        public decimal? rs_techrnghigh { get; set; }
        public string rs_urid { get; set; }
        public DateTime lastmodified { get; set; }
        public int? ResultTypeId { get; set; }
        public string ResultTypeName { get; set; }
        public string ResultTypeString { get; set; }
        public int? SampleTypeId { get; set; }
        public int? x_order { get; set; }
        public eStatus Status { get; set; }
    }
}
