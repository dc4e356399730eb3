/*
 * Fills a ParamSysModel from a table of parameter rows, adding one DTO per row with its facility
 * details looked up through FacilityModel.
 */
using prineTia.Framework;
using xLab.Enums;

namespace xLab.Common
{
    public static class ParamSysModelExtensions
    {
        /// <summary>
        /// Appends to lDto without clearing it first, and leaves Dto pointing at the last row's
        /// DTO, or unchanged for an empty table.
        /// </summary>
        static public void Init(this ParamSysModel model_, System.Data.DataTable dt_)
        {
            foreach (System.Data.DataRow dr in dt_.Rows)
            {
                FacilityDto FDto = FacilityModel.FromId(dr.ToInt("facility"));
                model_.Dto = new ParamSysDto()
                {
                    Idx = dr.ToInt("idx"),
                    sType = dr.ToDbString("type"),
                    sKey = dr.ToDbString("key"),
                    sValue = dr.ToDbString("value"),
                    sReport = dr.ToDbString("report"),
                    sDescription = dr.ToDbString("description"),
                    lastmodified = dr.DbToDateTime("lastmodified"),
                    facility = dr.ToInt("facility"),
                    Status = eStatus.None
                };
                // With no matching facility, the name, city and state stay empty strings.
                if (FDto != null)
                {
                    model_.Dto.FacilityName = FDto.fname;
                    model_.Dto.FacilityCity = FDto.fcity;
                    model_.Dto.FacilityState = FDto.fstate;
                }
                model_.lDto.Add(model_.Dto);
            }
        }
    }
}
