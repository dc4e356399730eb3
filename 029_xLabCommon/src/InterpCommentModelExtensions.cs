/*
 * Turns each DataTable row into an InterpCommentDto marked Persistent and appends it to the
 * model's lDto; both FromQuery and ReadPersistent fill their models through this.
 */
using System.Data;
using prineTia.Framework;
using xLab.Enums;


namespace xLab.Common
{
    public static class InterpCommentModelExtensions
    {
        public static void Init(this InterpCommentModel model_, DataTable dt_)
        {
            foreach (DataRow dr in dt_.Rows)
            {
                // Appends in table order without clearing, so a repeated Init duplicates rows.
                model_.lDto.Add(new InterpCommentDto
                {
                    ic_idx = dr.ToInt("ic_idx", true),
                    ic_script = dr.ToDbString("ic_script"),
                    ic_text = dr.ToDbString("ic_text"),
                    ic_rsid = dr.ToInt("ic_rsid", true),
                    ic_name = dr.ToDbString("ic_name"),
                    lastmodified = dr.DbToDateTime("lastmodified"),
                    ic_facility = dr.ToInt("ic_facility", true),
                    Status = eStatus.Persistent
                });
            }
        }
    }
}
