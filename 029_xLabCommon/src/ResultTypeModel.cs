/*
 * Keeps a process-wide cache of result types read from the resulttypesstatic table, and answers id
 * and code lookups and combo box setups from it. ReadPersistent must run first: until then
 * Persistent is empty, so FromId returns an empty string, FromCode returns -1 and FromDataRow
 * returns null.
 */
using System;
using System.Data;
using System.Collections.Generic;

using prineTia.Framework;
using xLab.BsModel;
using xWidgets;

namespace xLab.Common
{
	public class ResultTypeModel
	{
		public ResultTypeDto Dto { get; set; }
		public List<ResultTypeDto> lDto { get; set; } = new List<ResultTypeDto>();
		public static List<ResultTypeDto> Persistent = new List<ResultTypeDto>();
		public static List<ResultTypeDto> ReadPersistent()
		{
			try
			{
				using (MySqlClient.MySqlClientProxy mySqlClient = new MySqlClient.MySqlClientProxy())
				{
					ResultTypeModel model = new ResultTypeModel();
					DataTable dt = mySqlClient.DtQuery("SELECT * FROM resulttypesstatic");
					model.Init(dt);

					// Replaces the cache with a fresh list rather than appending to it, so
					// repeated reads do not duplicate entries.
					Persistent = model.lDto;

					return Persistent;
				}
			}
			catch (Exception ex)
			{
				// On failure the error is logged and an empty list is returned, but Persistent
				// keeps whatever it held before.
				QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "ResultTypeModel-Persistent", ex.Message);
				return new List<ResultTypeDto>();
			}
		}
		public static string FromId(int? id_)
		{
			ResultTypeDto td = Persistent.Find(p => p.rts_id == id_);
			if (td == null) return string.Empty;
			else return td.rts_code;
		}
		public static int? FromCode(string code_)
		{
			ResultTypeDto td = Persistent.Find(p => p.rts_code == code_);
			if (td == null) return -1;
			else return td.rts_id;
		}
		public static ResultTypeDto FromDataRow(DataRow dr)
		{
			return Persistent.Find(p => p.rts_id == dr.ToInt("rts_id", true));
		}
		/// <summary>
		/// Builds a combo box over Persistent. With no opts, the Select entry is the only extra
		/// option; otherwise each given entry is added, and its id goes into cb.Opts.
		/// </summary>
		public static ExCb MakeCbOptions(int? facility, string DisplayMember = "", string DropDownColumns = "", string DropDownColumnsHeaders = "", List<ResultTypeDto> opts = null)
		{
			ExCb cb = new ExCb()
			{
				DisplayMember = "rts_name",
				ValueMember = "rts_id",
				DropDownColumns = "rts_code,rts_name",
				DropDownColumnsHeaders = "Code\r\nName",
				FacilityCol = "facility",
				FacilityId = facility,
			};
			if (opts == null)
			{
				cb.Opts = new List<int>() { (int)ResultTypeDto.Select.rts_id };
				cb.Bs = ModelBs.MakeBs<ResultTypeDto>(Persistent, new List<ResultTypeDto>() { ResultTypeDto.Select });
			}
			else
			{
				List<int> ak = new List<int>();
				foreach (ResultTypeDto o in opts)
				{
					// Each option must have a non-null rts_id, since the cast to int needs a
					// value.
					ak.Add((int)o.rts_id);
				};
				cb.Opts = ak;
				cb.Bs = ModelBs.MakeBs<ResultTypeDto>(Persistent, opts);
			}

			// Each optional display argument overrides its default only when non-empty, so passing
			// an empty string keeps the built-in setting.
			if (!string.IsNullOrEmpty(DisplayMember)) cb.DisplayMember = DisplayMember;
			if (!string.IsNullOrEmpty(DropDownColumns)) cb.DropDownColumns = DropDownColumns;
			if (!string.IsNullOrEmpty(DropDownColumnsHeaders)) cb.DropDownColumnsHeaders = DropDownColumnsHeaders;
			return cb;

		}
	}
}
