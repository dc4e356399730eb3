/*
 * Builds result definitions from database rows and makes independent copies of them. ResultsDto
 * adds a calculation and lists of reference ranges, alpha results, delta ranges and cutoff values
 * to the flat fields of ResultDto. Its Clone copies each nested item through that item's own
 * Clone, then passes the new object to the base Clone for the flat fields. Shared static instances
 * with negative ids stand for the select, new, default and none choices. The Init extension turns
 * each DataTable row into a ResultsDto and appends it to the model's list.
 */
using System.Collections.Generic;
using prineTia.Framework;
using xLab.BsModel;
using xLab.Enums;
using xLab.Types;

namespace xLab.Common
{
    public class ResultsDto : ResultDto
    {
        /// <summary>
        /// Stays null when the result has no calculation, and Clone copies it only when it is set.
        /// </summary>
        public CalculatedDto calculation { get; set; } = null;
        public List<ReferenceRangesDto> referenceRangeList = new List<ReferenceRangesDto>();
        public List<AlphaResultView> alphaResultList = new List<AlphaResultView>();
        public List<DeltaRangesDto> deltaRangeList = new List<DeltaRangesDto>();
        public List<LimitCutoffValuesDto> LimitCutoffValues = new List<LimitCutoffValuesDto>();

        public ResultsDto() { }

        public ResultsDto Clone()
        {
            ResultsDto obj = new ResultsDto();
            if (calculation != null)
                obj.calculation = calculation.Clone();
            if (referenceRangeList.Count > 0)
                referenceRangeList.ForEach(itm => obj.referenceRangeList.Add(itm.Clone()));
            if (alphaResultList.Count > 0)
                alphaResultList.ForEach(itm => obj.alphaResultList.Add(itm.Clone()));
            if (deltaRangeList.Count > 0)
                deltaRangeList.ForEach(itm => obj.deltaRangeList.Add(itm.Clone()));
            if (LimitCutoffValues.Count > 0)
                LimitCutoffValues.ForEach(itm => obj.LimitCutoffValues.Add(itm.Clone()));

            // Runs last and fills the flat fields of the new copy. The nested lists are already
            // new lists holding cloned items, so the copy shares none of them with this instance.
            Clone(obj);
            return obj;
        }

        /// <summary>
        /// These sentinel entries are shared static instances, each with its own negative id:
        /// select is -2, new is -1, default is -3 and none is -4.
        /// </summary>
        public static ResultsDto Select = new ResultsDto()
        {
            rs_id = -2,
            rs_code = BSModel.FromType(eBsAdditions.Select),
            rs_name = "Select Result",
        };

        public static ResultsDto New = new ResultsDto()
        {
            rs_id = -1,
            rs_code = BSModel.FromType(eBsAdditions.New),
            rs_name = "New Result",
        };

        public static ResultsDto Default = new ResultsDto()
        {
            rs_id = -3,
            rs_code = BSModel.FromType(eBsAdditions.Default),
            rs_name = "Default Result",
        };
        public static ResultsDto None = new ResultsDto()
        {
            rs_id = -4,
            rs_code = BSModel.FromType(eBsAdditions.None),
            rs_name = "",
        };
    }

    public static class ResultsModelExtensions
    {
        /// <summary>
        /// Appends rows rather than replacing them, so calling this twice on the same model adds
        /// every row a second time. rs_id and rs_dp are read through .Value, so a row that yields
        /// no value in those columns throws. The rts_ columns fill the result type fields, and each
        /// new entry starts with Status set to neutral.
        /// </summary>
        public static void Init(this ResultsModel model_, System.Data.DataTable dt_)
        {
            foreach (System.Data.DataRow dr in dt_.Rows)
            {
                model_.lDto.Add(new ResultsDto()
                {
                    rs_id = dr.ToInt("rs_id", true).Value,
                    rs_code = dr.ToDbString("rs_code"),
                    rs_name = dr.ToDbString("rs_name"),
                    rs_units = dr.ToDbString("rs_units"),
                    rs_techrnglow = dr.ToDecimal("rs_techrnglow"),
                    rs_techrnghigh = dr.ToDecimal("rs_techrnghigh"),
                    rs_class = dr.ToInt("rs_class", true),
                    rs_dp = dr.ToInt("rs_dp", true).Value,
                    rs_loinc = dr.ToDbString("rs_loinc"),
                    rs_loinctext = dr.ToDbString("rs_loinctext"),
                    rs_type = dr.ToInt("rs_type", true),
                    rs_urid = dr.ToDbString("rs_urid"),
                    rs_alpharange = dr.ToDbString("rs_alpharange"),
                    rs_resultrequired = dr.ToBool("rs_resultrequired"),
                    lastmodified = dr.DbToDateTime("lastmodified"),
                    ResultTypeString = dr.ToDbString("rts_code"),
                    ResultTypeId = dr.ToInt("rts_id", true),
                    ResultTypeName = dr.ToDbString("rts_name"),
                    rs_excludefromdoh = dr.ToBool("rs_excludefromdoh"),
                    Status = eStatus.neutral
                });

            }
        }
    }
}
