/*
 * Copies the flat result-definition fields of one ResultDto onto another, so a derived type can
 * reuse this step for the scalar part of its own copy.
 */
using xLab.Types;

namespace xLab.Common
{
    public class ResultDto : DresultTypeDto
    {
        public ResultDto() { }

        /// <summary>
        /// Writes from this instance into obj and overwrites obj's values, so obj must be non-null.
        /// The result type and sample type fields are copied along with the rs_ fields.
        /// </summary>
        public void Clone(ResultDto obj)
        {
            obj.rs_class = rs_class;
            obj.rs_code = rs_code;
            obj.rs_dp = rs_dp;
            obj.rs_id = rs_id;
            obj.rs_loinc = rs_loinc;
            obj.rs_loinctext = rs_loinctext;
            obj.rs_name = rs_name;
            obj.rs_techrnghigh = rs_techrnghigh;
            obj.rs_techrnglow = rs_techrnglow;
            obj.rs_type = rs_type;
            obj.rs_units = rs_units;
            obj.rs_urid = rs_urid;
            obj.rs_alpharange = rs_alpharange;
            obj.rs_resultrequired = rs_resultrequired;
            obj.lastmodified = lastmodified;
            obj.x_order = x_order;
            obj.ResultTypeString = ResultTypeString;
            obj.ResultTypeId = ResultTypeId;
            obj.ResultTypeName = ResultTypeName;
            obj.SampleTypeId = SampleTypeId;
            obj.Status = Status;
        }
    }
}
