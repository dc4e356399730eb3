/*
 * Loads the ethnicgroup table into the static Persistent cache, which Exists, FromCode and
 * MakeCbOptions then search. A failed load logs the error, marks Status as an error and returns
 * the previous cache unchanged.
 */
using MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using prineTia;
using prineTia.Framework;
using xLab.BsModel;
using xLab.Enums;
using xWidgets;

namespace xLab.Common
{
	public class EthnicityModel
	{
		public static List<EthnicityDto> Persistent = new List<EthnicityDto>();

		public static DataBaseStatus Status = new DataBaseStatus();

		public EthnicityDto Dto { get; set; }

		public List<EthnicityDto> lDto = new List<EthnicityDto>();

		public static EthnicityModel Create() => new EthnicityModel();

		public static List<EthnicityDto> ReadPersistent()
		{
			try
			{
				Status = new DataBaseStatus();
				using (MySqlClientProxy dbSQL = new MySqlClientProxy())
				{
					DataTable dRow = dbSQL.DtQuery($@"Select * from ethnicgroup");
					var model = Create();
					foreach (DataRow dr in dRow.Rows)
					{
						model.lDto.Add(new EthnicityDto
						{
							e_idx = dr.ToInt("e_idx"),
							e_code = dr.ToDbString("e_code"),
							e_name = dr.ToDbString("e_name"),
							Status = eStatus.Read
						});
					}
					// Copies the list; an empty table leaves Persistent empty rather than keeping
					// old entries.
					Persistent = model.lDto.ToList();
					return Persistent;
				}
			}
			catch (Exception ex)
			{
				QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "EthnicityModel-Read", ex.Message);
				Status.Status = eDbStatus.Error;
				Status.Message = "EthnicityModel-Read, " + ex.Message;
				return Persistent;
			}

		}
		/// <summary>
		/// Both compare codes with exact, case-sensitive string equality against the cache.
		/// </summary>
		public static bool Exists(string code_) => Persistent.Find(p => p.e_code == code_) != null;
		public static EthnicityDto FromCode(string code_)=>Persistent.Find(p => p.e_code == code_);

		/// <summary>
		/// Without opts the Select placeholder is the only extra option; otherwise each opt's e_idx
		/// goes into Opts, and a null e_idx makes the int cast throw. Non-empty arguments replace
		/// the default display member, columns and headers.
		/// </summary>
		public static ExCb MakeCbOptions(string DisplayMember = "", string DropDownColumns = "", string DropDownColumnsHeaders = "",
		 List<EthnicityDto> opts = null)
		{
			var ccb = new ExCb
			{
				DisplayMember = "e_name",
				ValueMember = "e_idx",
				DropDownColumns = "e_code,e_name",
				DropDownColumnsHeaders = "Code\r\nDescription",
				FacilityCol = "facility",
				FacilityId = null, //Should never change because of facility
			};

			if (opts == null)
			{
				// Opts holds the integer value of eBsAdditions.Select.
				ccb.Opts = new List<int> { (int)EthnicityDto.Select.e_idx };
				ccb.Bs = ModelBs.MakeBs(Persistent, new List<EthnicityDto> { EthnicityDto.Select });
			}
			else
			{
				List<int> opts_ = new();
				foreach (var item in opts)
				{
					opts_.Add((int)item.e_idx);
				}
				ccb.Opts = opts_;
				ccb.Bs = ModelBs.MakeBs(Persistent, opts);
			}

			if (!string.IsNullOrEmpty(DisplayMember))
				ccb.DisplayMember = DisplayMember;

			if (!string.IsNullOrEmpty(DropDownColumns))
				ccb.DropDownColumns = DropDownColumns;

			if (!string.IsNullOrEmpty(DropDownColumnsHeaders))
				ccb.DropDownColumnsHeaders = DropDownColumnsHeaders;

			return ccb;
		}
	}
}
