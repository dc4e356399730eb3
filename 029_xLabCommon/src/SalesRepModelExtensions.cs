/*
 * Fills a SalesRepModel's lDto from database rows and marks each new DTO SVRFound. The table
 * overload appends every row. The row overload reuses an entry already in lDto with the same idx,
 * and only builds and adds one when none exists.
 */
using System.Data;
using prineTia.Framework;
using xLab.BsModel;
using xLab.Enums;

namespace xLab.Common
{
	public static class SalesRepModelExtensions
	{
		/// <summary>
		/// Does not check for existing idx values, so loading the same table twice, or after the
		/// row overload, leaves duplicate reps in lDto.
		/// </summary>
		public static void Init(this SalesRepModel model_, DataTable dt_)
		{
			foreach (DataRow dr in dt_.Rows)
			{
				model_.lDto.Add(new SalesRepDto
				{
					idx = dr.ToInt("idx", true),
					code = dr.ToDbString("code"),
					firstname = dr.ToDbString("firstname"),
					middle = dr.ToDbString("middle"),
					lastname = dr.ToDbString("lastname"),
					addr1 = dr.ToDbString("addr1"),
					addr2 = dr.ToDbString("addr2"),
					city = dr.ToDbString("city"),
					state = dr.ToDbString("state"),
					zip = dr.ToDbString("zip"),
					homephone = dr.ToDbString("homephone"),
					cellphone = dr.ToDbString("cellphone"),
					faxphone = dr.ToDbString("faxphone"),
					email = dr.ToDbString("email"),
					emailpassword = dr.ToDbString("emailpassword"),
					active = dr.ToBool("active"),
					lastmodified = dr.DbToDateTime("lastmodified"),
					Status = eStatus.SVRFound,
				});
			}
		}
		public static SalesRepDto Init(this SalesRepModel model_, DataRow dr)
		{
			// Looking up by idx makes repeated calls for the same row return the same instance; a
			// stored entry is returned as is, without refreshing its fields from dr.
			SalesRepDto ac = model_.lDto.Find(l => l.idx == dr.ToInt("idx", true));
			if (ac == null)
			{
				ac = new SalesRepDto
				{
					idx = dr.ToInt("idx", true),
					code = dr.ToDbString("code"),
					firstname = dr.ToDbString("firstname"),
					middle = dr.ToDbString("middle"),
					lastname = dr.ToDbString("lastname"),
					addr1 = dr.ToDbString("addr1"),
					addr2 = dr.ToDbString("addr2"),
					city = dr.ToDbString("city"),
					state = dr.ToDbString("state"),
					zip = dr.ToDbString("zip"),
					homephone = dr.ToDbString("homephone"),
					cellphone = dr.ToDbString("cellphone"),
					faxphone = dr.ToDbString("faxphone"),
					email = dr.ToDbString("email"),
					emailpassword = dr.ToDbString("emailpassword"),
					active = dr.ToBool("active"),
					lastmodified = dr.DbToDateTime("lastmodified"),
					Status = eStatus.SVRFound,
				}; model_.lDto.Add(ac);
			}
			return ac;
		}
	}
}
