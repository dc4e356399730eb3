/*
 * Regroups the flat rows of a query that returns one row per interpretation into
 * SpecimenValidityModel's list of result entries, each carrying its interpretations.
 */
using System.Data;
using System.Linq;
using prineTia.Framework;
using xLab.Enums;

namespace xLab.Common
{
    public static class SpecimenValidityModelExtensions
    {
        /// <summary>
        /// Rows sharing a dsv_idx are gathered into one Dto in lDto, each row adding one
        /// interpretation, and model_.Dto is left on the Dto of the last row.
        /// </summary>
        public static void Init(this SpecimenValidityModel model_, DataTable dt_)
        {
            foreach (DataRow row in dt_.Rows)
            {
                // Matching is by dsv_idx over the whole list, so an entry's rows need not be
                // adjacent. Example: rows for dsv_idx 5, 7 and 5 give two entries, the one for 5
                // with two interpretations.
                model_.Dto = model_.lDto.FirstOrDefault(d => d.dsv_idx == row.ToInt("dsv_idx"));
                if (model_.Dto == null)
                {
                model_.Dto = new SpecimenValidityDto
                {
                    dsv_idx = row.ToInt("dsv_idx"),
                    dsv_rsid = row.ToInt("dsv_rsid"),
                    ResultCode = row.ToDbString("ResultCode"),
                    ResultName = row.ToDbString("ResultName"),
                    lastmodified = row.DbToDateTime("lastmodified"),
                    Status = eStatus.EntryExist
                };
                model_.lDto.Add(model_.Dto);
                }
                // Every row adds an interpretation, including a repeated row; interpretations keep
                // NewRecord while their entry is EntryExist.
                model_.Dto.Interpretation.Add(new SpecimenValidityInterp
                {
                    dsvi_idx = row.ToInt("dsvi_idx"),
                    dsvi_dsv_idx = row.ToInt("dsvi_dsv_idx"),
                    dsvi_rnglow = row.ToDecimal("dsvi_rnglow"),
                    dsvi_rnghigh = row.ToDecimal("dsvi_rnghigh"),
                    dsvi_comment = row.ToDbString("dsvi_comment")
                });
            }
        }
    }
}
