/*
 * Fills a RaceSpeciesModel from a DataTable, one RaceSpeciesDto per row, reading the columns by
 * name and setting Status to Select instead of the Insert default.
 */
using prineTia.Framework;
using xLab.Enums;

namespace xLab.Common
{
    public static class RaceModelExtension
    {
       
        public static void Init(this RaceSpeciesModel model_, System.Data.DataTable dt_)
        {
            foreach (System.Data.DataRow dr in dt_.Rows)
            {
                // Rows are appended, so any entries already in lDto are kept.
                model_.lDto.Add(
                    new RaceSpeciesDto
                    {
                        sr_idx = dr.ToInt("sr_idx", false),
                        sr_code = dr.ToDbString("sr_code"),
                        sr_desc = dr.ToDbString("sr_desc"),
                        sr_type =    (RaceType) dr.ToInt("sr_type", true),
                        lastmodified = dr.DbToDateTime("lastmodified"),
                        Status = eStatus.Select
                    });
            }
        }
     
        
    }
}
