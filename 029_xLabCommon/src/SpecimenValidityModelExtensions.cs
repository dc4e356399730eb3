using System.Data;
using prineTia.Framework;
using xLab.Enums;

namespace xLab.Common
{
    public static class SpecimenValidityModelExtensions
    {
        /// <summary>
        /// Each row produces a new Dto with exactly one interpretation, so a result joined to three
        /// range rows ends up as three separate entries in lDto, and model_.Dto is left on the last
        /// row.
        /// </summary>
        public static void Init(this SpecimenValidityModel model_, DataTable dt_)
        {
            foreach (DataRow row in dt_.Rows)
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
                // The interpretation keeps its default NewRecord status even though it was read
                // from the database.
                model_.Dto.Interpretation.Add(new SpecimenValidityInterp
                {
                    dsvi_idx = row.ToInt("dsvi_idx"),
                    dsvi_dsv_idx = row.ToInt("dsvi_dsv_idx"),
                    dsvi_rnglow = row.ToDecimal("dsvi_rnglow"),
                    dsvi_rnghigh = row.ToDecimal("dsvi_rnghigh"),
                    dsvi_comment = row.ToDbString("dsvi_comment")
                });

                model_.lDto.Add(model_.Dto);
            }
        }
    }
}
