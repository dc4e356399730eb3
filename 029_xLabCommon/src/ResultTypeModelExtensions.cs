/*
 * Fills a ResultTypeModel's list from a DataTable, one DTO per row. It appends to lDto without
 * clearing it first, so a caller that needs a fresh list uses a new model.
 */
using System.Data;
using prineTia.Framework;

namespace xLab.Common
{
	public static class ResultTypeModelExtensions
	{
		public static void Init(this ResultTypeModel model_, DataTable dt_)
		{
			foreach (DataRow dr in dt_.Rows)
			{
				model_.lDto.Add(new ResultTypeDto
				{
					rts_id = dr.ToInt("rts_id", true),
					rts_code = dr.ToDbString("rts_code"),
					rts_name = dr.ToDbString("rts_name"),
					rts_enabled = dr.ToBool("rts_enabled"),
				});
			}
		}
	}
}
