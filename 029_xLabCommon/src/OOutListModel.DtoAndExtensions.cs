/*
 * Turns result rows into OOutListDto objects. The row overload maps columns, casts the integer
 * codes to enums and marks each object NoChange. The table overload appends one object per row
 * without removing duplicates.
 */
using System.Data;
using prineTia.Framework;
using MySqlClient;

//===================================================
namespace xLab.Common
{
    public static class OOutListModelExtensions
    {
        public static void Init(this OOutListModel model_, DataTable dt_)
        {
            foreach (DataRow dr in dt_.Rows)
            {
                model_.lDto.Add(model_.Init(dr));
            }
        }
        public static OOutListDto Init(this OOutListModel model_, DataRow dr_)
        {
            // Also overwrites model_.Dto, so after a table load it holds the last row.
            model_.Dto = new OOutListDto()
            {
                oo_idx = dr_.ToInt("oo_idx", true),
                oo_oid = dr_.ToInt("oo_oid", true),
                oo_devid = dr_.ToInt("oo_devid", true),
                oo_dt = dr_.DbToDateTime("oo_dt"),
                oo_outtype = (xLab.Enums.OutType)dr_.ToInt("oo_outtype", true),
                oo_rpttype = (xLab.Enums.OutRptType)dr_.ToInt("oo_rpttype", true),
                Status = xLab.Enums.eStatus.NoChange
            };
            return model_.Dto;
        }
    }

    /// <summary>
    /// Adds no members of its own beyond what OoutlistTypeDto provides.
    /// </summary>
    public class OOutListDto : Types.OoutlistTypeDto 
    {

    }
}
