/*
 * Caches numeric reference ranges from refrngnum and runs three joined queries that return ranges
 * for an instrument or device. ReadPersistent fills the shared static Persistent list through the
 * Init extension, FromRsid filters that list, and Clone copies its DTOs for editing. The three
 * query methods bypass the cache. Each one joins instruments, resultequate, resultstatic and
 * refrngnum on every call and maps the columns onto flat NumRefRng rows that also carry rs_code,
 * rs_id and dp.
 */
using System.Collections.Generic;
using System.Data;
using MySqlClient;
using prineTia.Framework;
using xLab.Enums;

namespace xLab.Common
{
	#region Types

	public class ReferenceRangesDto
	{
		#region Data Storage	
		public int? refrng_id { get; set; } = null;
		public int? refrng_rsid { get; set; } = null;
		public decimal? refrng_criticallow { get; set; } = null;
		public decimal? refrng_criticalhigh { get; set; } = null;
		public int? refrng_agelow { get; set; } = null;
		public int? refrng_agehigh { get; set; } = null;
		public decimal? refrng_low { get; set; } = null;
		public decimal? refrng_high { get; set; } = null;
		public int? refrng_species { get; set; } = null;
		public int? refrng_dev { get; set; } = null;

		/// <summary>
		/// Copies every field, including the agelow and agehigh strings that Init leaves empty, so
		/// callers can edit the copy freely.
		/// </summary>
		public ReferenceRangesDto Clone()
		{
			ReferenceRangesDto rDto = new ReferenceRangesDto()
			{
				refrng_agehigh = this.refrng_agehigh,
				refrng_agelow = this.refrng_agelow,
				refrng_criticalhigh = this.refrng_criticalhigh,
				refrng_criticallow = this.refrng_criticallow,
				refrng_high = this.refrng_high,
				refrng_id = this.refrng_id,
				refrng_low = this.refrng_low,
				refrng_rsid = this.refrng_rsid,
				refrng_sex = this.refrng_sex,
				refrng_species = this.refrng_species,
				agelow = this.agelow,
				agehigh = this.agehigh,
				refrng_dev = this.refrng_dev,
				Status = this.Status,
			};

			return rDto;
		}
		#endregion

		#region Helpers
		public string refrng_sex { get; set; } = string.Empty;

		#endregion

		#region Meta		
		public eStatus Status { get; set; } = default(eStatus);

		public string agelow { get; set; } = string.Empty;
		public string agehigh { get; set; } = string.Empty;

		#endregion
	}

	/// <summary>
	/// One flat row of the joined range queries. A property is filled only when its name matches a
	/// selected column name.
	/// </summary>
	public class NumRefRng
	{
		public string rs_code { get; set; }
		public int? rs_id { get; set; }
		public int dp { get; set; }
		public int? inst_devid { get; set; }
		public string icode { get; set; }

		public int? refrng_rsid { get; set; }
		public int? refrng_agelow { get; set; }
		public int? refrng_agehigh { get; set; }
		public string refrng_sex { get; set; }
		public decimal? refrng_criticallow { get; set; }
		public decimal? refrng_low { get; set; }
		public decimal? refrng_high { get; set; }
		public decimal? refrng_criticalhigh { get; set; }
		public int? refrng_species { get; set; }
		public int? refrng_id { get; set; }
		public int? refrng_dev { get; set; }
	}
	#endregion
	#region Methods & Functions
	public static class ReferenceRangeModelExtensions
	{
		/// <summary>
		/// Appends one ACTIVE_REF DTO per row without clearing lDto, reading each refrng_ column by
		/// its exact name.
		/// </summary>
		public static void Init(this ReferenceRangeModel model_, DataTable dt_)
		{
			foreach (DataRow row in dt_.Rows)
				model_.lDto.Add(new ReferenceRangesDto
				{
					refrng_agehigh = row.ToInt("refrng_agehigh"),
					refrng_agelow = row.ToInt("refrng_agelow"),
					refrng_criticalhigh = row.ToDecimal("refrng_criticalhigh"),
					refrng_criticallow = row.ToDecimal("refrng_criticallow"),
					refrng_high = row.ToDecimal("refrng_high"),
					refrng_id = row.ToInt("refrng_id"),
					refrng_low = row.ToDecimal("refrng_low"),
					refrng_rsid = row.ToInt("refrng_rsid"),
					refrng_sex = row.ToDbString("refrng_sex"),
					refrng_species = row.ToInt("refrng_species"),
					refrng_dev = row.ToInt("refrng_dev"),
					Status = eStatus.ACTIVE_REF
				});
		}
	}

	public class ReferenceRangeModel
	{
		#region Data Storage
		public static List<ReferenceRangesDto> Persistent = new List<ReferenceRangesDto>();
		public ReferenceRangesDto Dto { get; set; }
		public List<ReferenceRangesDto> lDto { get; set; } = new List<ReferenceRangesDto>();
		#endregion

		#region METHODS & FUNCTION
		public static void ReadPersistent()
		{
			using (MySqlClientProxy conn = new MySqlClientProxy())
			{
				ReferenceRangeModel obj = new ReferenceRangeModel();

				// Clears the shared list before querying, unlike the two models in RangeModels.cs.
				// If the query throws, the cache stays empty instead of keeping the old rows. Any
				// caller holding the old list reference also sees it emptied.
				Persistent.Clear();

				string sql
					= $@"SELECT *
FROM refrngnum";

				DataTable dt = conn.DtQuery(sql);

				if (dt.Rows.Count > 0)
				{
					if (dt.Rows.Count > 0)
					{
						obj.Init(dt);
					}
				}

				// Swaps in the new list, so the cleared old list object is no longer the cache.
				Persistent = obj.lDto;
			}
		}

		public static List<ReferenceRangesDto> Clone(List<ReferenceRangesDto> other_)
		{
			List<ReferenceRangesDto> lDto = new List<ReferenceRangesDto>();
			foreach (ReferenceRangesDto dto in other_) lDto.Add((dto.Clone()));
			return lDto;
		}

		/// <summary>
		/// Returns the cached objects themselves, so pass the result to Clone before editing. A
		/// null rsid_ matches rows with a null refrng_rsid.
		/// </summary>
		public static List<ReferenceRangesDto> FromRsid(int? rsid_)
		{
			return Persistent.FindAll(r => r.refrng_rsid == rsid_);
		}

		/// <summary>
		/// Returns the ranges with refrng_dev -3 for every mapped result of instruments whose
		/// inst_devid equals instId_. The WHERE tests columns from the left-joined resultequate and
		/// refrngnum tables. Rows with no mapped code, an empty icode or no range therefore fail it
		/// and are dropped.
		/// </summary>
		public static List<NumRefRng> DefaultsFromInstrument(int? instId_)
		{
			List<NumRefRng> lDefaults = new List<NumRefRng>();
			using (MySqlClientProxy conn = new MySqlClientProxy())
			{
				string sql =
					$@"
SELECT
rs.rs_code, rs.rs_id, rs.rs_dp AS dp, i.inst_devid, re.icode, r.*
FROM instruments i
LEFT JOIN resultequate re ON re.instid = i.inst_id
LEFT JOIN resultstatic rs ON rs_id = re.rsid
LEFT JOIN refrngnum r ON r.refrng_rsid = rs.rs_id
WHERE i.inst_devid = {instId_} AND re.icode != '' AND r.refrng_dev = -3;
";
				DataTable dt = conn.DtQuery(sql);
				// Columns map by name onto NumRefRng; rs_dp is aliased to dp in the query
				// so it fills the dp property.
				List<NumRefRng> l = dt.ConvertToList<NumRefRng>();

				lDefaults.AddRange(l);

				return lDefaults;
			}
		}

		/// <summary>
		/// Uses the same join, but keeps only ranges whose refrng_dev equals instId_. With instId_
		/// 5, it returns the refrng_dev 5 ranges for instruments with inst_devid 5, and rows with
		/// refrng_dev -3 are excluded.
		/// </summary>
		public static List<NumRefRng> AllRangesFromInstrument(int? instId_)
		{
			List<NumRefRng> lAll = new List<NumRefRng>();
			using (MySqlClientProxy conn = new MySqlClientProxy())
			{
				string sql =
					$@"
SELECT
rs.rs_code, rs.rs_id, rs.rs_dp AS dp, i.inst_devid, re.icode, r.*
FROM instruments i
LEFT JOIN resultequate re ON re.instid = i.inst_id
LEFT JOIN resultstatic rs ON rs_id = re.rsid
LEFT JOIN refrngnum r ON r.refrng_rsid = rs.rs_id
WHERE i.inst_devid = {instId_} AND re.icode != '' 
AND r.refrng_dev = {instId_};
";
				DataTable dt = conn.DtQuery(sql);
				List<NumRefRng> l = dt.ConvertToList<NumRefRng>();

				lAll.AddRange(l);

				return lAll;
			}
		}

		/// <summary>
		/// Filters only on refrng_dev, with no test on the instrument or on icode, and sorts by
		/// inst_devid, then rs_code, then refrng_id. Because refrng_dev must both differ from -3
		/// and equal devid_, passing -3 returns nothing. Passing 2 returns the rows of every
		/// instrument whose range has refrng_dev 2.
		/// </summary>
		public static List<NumRefRng> AllRangesFromDevice(int? devid_)
		{
			List<NumRefRng> lAll = new List<NumRefRng>();
			using (MySqlClientProxy conn = new MySqlClientProxy())
			{
				string sql =
					$@"
SELECT
rs.rs_code, rs.rs_id, rs.rs_dp AS dp, i.inst_devid, d.dev_name, re.icode, r.*
FROM instruments i
LEFT JOIN resultequate re ON re.instid = i.inst_id
LEFT JOIN resultstatic rs ON rs_id = re.rsid
LEFT JOIN refrngnum r ON r.refrng_rsid = rs.rs_id
LEFT JOIN devices d ON d.dev_id = i.inst_devid
-- where r.refrng_dev = 2
-- WHERE  refrng_dev =12
WHERE r.refrng_dev != -3 AND r.refrng_dev = {devid_}
ORDER BY i.inst_devid, rs.rs_code, r.refrng_id;
";
				DataTable dt = conn.DtQuery(sql);
				List<NumRefRng> l = dt.ConvertToList<NumRefRng>();

				lAll.AddRange(l);

				return lAll;
			}
		}
		#endregion
	}
	#endregion


}
