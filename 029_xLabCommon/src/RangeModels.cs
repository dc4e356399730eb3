/*
 * Holds DTOs for rows of the deltarng and limitcutoffvalues tables, plus a parser that splits
 * delta range text. Each model's static ReadPersistent runs a SELECT *, and its Init extension
 * turns every row into a DTO marked ACTIVE_REF. The new list is then swapped into the static
 * Persistent list that every caller shares. FromRsid only filters that cache, so ReadPersistent
 * must run first. Until it does, Persistent is empty and every lookup returns an empty list.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using MySqlClient;
using prineTia.Framework;
using xLab.Common;
using xLab.Enums;

namespace xLab.Common
{
	#region Types

	/// <summary>A delta range as the delta range grid shows it: the number and the modifier
	/// typed after it ("5%" is 5 and "%"; "5" is 5 and "").</summary>
	public class DeltaRangeInfo
	{
		public decimal? Value { get; set; }
		public string Modifier { get; set; } = string.Empty;
	}

	public class DeltaRangesDto
	{
		#region Data Storage
		public int? delta_id { get; set; } = null;
		public int? delta_rsid { get; set; } = null;
		public int? delta_agelow { get; set; } = null;
		public int? delta_agehigh { get; set; } = null;
		public decimal? delta_rnga { get; set; } = null;
		public decimal? delta_rngb { get; set; } = null;
		public int? delta_species { get; set; } = null;
		public int? delta_facility { get; set; } = null;

		/// <summary>
		/// Copies every field, including the agelow and agehigh strings that Init never fills, so a
		/// copy can be edited without touching a cached entry.
		/// </summary>
		public DeltaRangesDto Clone()
		{
			DeltaRangesDto rDto = new DeltaRangesDto()
			{
				delta_agehigh = this.delta_agehigh,
				delta_agelow = this.delta_agelow,
				delta_id = this.delta_id,
				delta_rnga = this.delta_rnga,
				delta_rngb = this.delta_rngb,
				delta_rsid = this.delta_rsid,
				delta_sex = this.delta_sex,
				delta_species = this.delta_species,
				delta_typea = this.delta_typea,
				delta_typeb = this.delta_typeb,
				delta_facility = this.delta_facility,
				agehigh = this.agehigh,
				agelow = this.agelow,
				Status = this.Status,
			};

			return rDto;
		}
		#endregion

		#region Helpers
		public string delta_sex { get; set; } = string.Empty;
		public string delta_typea { get; set; } = string.Empty;
		public string delta_typeb { get; set; } = string.Empty;

		#endregion

		#region Meta		
		public eStatus Status { get; set; } = default(eStatus);

		public string agelow { get; set; } = string.Empty;
		public string agehigh { get; set; } = string.Empty;
		#endregion
	}
	#endregion

	#region Methods & Functions
	public static class DeltaRangeModelExtensions
	{
		/// <summary>Splits a delta range text into its number and the modifier after it; a text
		/// with no number gives a null Value.</summary>
		public static DeltaRangeInfo FromDeltaRange(this string value_)
		{
			string s = (value_ ?? string.Empty).Trim();
			int end = s.Length;
			// Null input is read as empty text. The loop walks back over trailing non-digits only:
			// "12.5 mg/dl" stops after the 5, giving "12.5" and "mg/dl". A text that ends in a
			// digit keeps all of it as the number part and gets an empty Modifier.
			while (end > 0 && !char.IsDigit(s[end - 1]))
				end--;
			return new DeltaRangeInfo { Value = s.Substring(0, end).Trim().ToDecimal(), Modifier = s.Substring(end).Trim() };
		}

		/// <summary>
		/// Appends one DTO per row to model_.lDto without clearing it first, so calling it twice on
		/// one model duplicates every row.
		/// </summary>
		public static void Init(this DeltaRangeModel model_, DataTable dt_)
		{
			foreach (DataRow row in dt_.Rows)
				model_.lDto.Add(new DeltaRangesDto
				{
					delta_agehigh = row.ToInt("delta_agehigh"),
					delta_agelow = row.ToInt("delta_agelow"),
					delta_id = row.ToInt("delta_id"),
					delta_rnga = row.ToDecimal("delta_rnga"),
					delta_rngb = row.ToDecimal("delta_rngb"),
					delta_rsid = row.ToInt("delta_rsid"),
					delta_sex = row.ToDbString("delta_sex"),
					delta_species = row.ToInt("delta_species"),
					delta_typea = row.ToDbString("delta_typea"),
					delta_typeb = row.ToDbString("delta_typeb"),
					delta_facility = row.ToInt("delta_facility"),
					Status = eStatus.ACTIVE_REF
				});
		}
	}

	public class DeltaRangeModel
	{
		#region Data Storage
		/// <summary>
		/// Static cache shared by every caller. ReadPersistent replaces the reference rather than
		/// editing the old list in place.
		/// </summary>
		public static List<DeltaRangesDto> Persistent = new List<DeltaRangesDto>();
		public DeltaRangesDto Dto { get; set; }
		public List<DeltaRangesDto> lDto { get; set; } = new List<DeltaRangesDto>();
		#endregion

		#region METHODS & FUNCTION
		/// <summary>
		/// Rows are converted into a fresh model's list before the cache is replaced. A table with
		/// no rows still replaces the cache with an empty list.
		/// </summary>
		public static void ReadPersistent()
		{
			using (MySqlClientProxy conn = new MySqlClientProxy())
			{
				DeltaRangeModel obj = new DeltaRangeModel();

				string sql
					= $@"SELECT *
FROM deltarng";

				DataTable dt = conn.DtQuery(sql);

				if (dt.Rows.Count > 0)
				{
					if (dt.Rows.Count > 0)
					{
						obj.Init(dt);
					}
				}

				// Publishes the freshly read list as the new cache; a failing query leaves the old
				// list untouched.
				Persistent = obj.lDto;
			}
		}

		/// <summary>
		/// Clones each DTO, so both the returned list and its items can be edited without changing
		/// the source list or its entries.
		/// </summary>
		public static List<DeltaRangesDto> Clone(List<DeltaRangesDto> other_)
		{
			List<DeltaRangesDto> lDto = new List<DeltaRangesDto>();
			foreach (DeltaRangesDto dto in other_) lDto.Add((dto.Clone()));
			return lDto;
		}

		/// <summary>
		/// FindAll returns a new list that holds the same DTO objects as Persistent, so edits to
		/// its items change the cache; pass the result to Clone for an editable copy. A null rsid_
		/// matches entries whose delta_rsid is also null.
		/// </summary>
		public static List<DeltaRangesDto> FromRsid(int? rsid_)
		{
			return Persistent.FindAll(d => d.delta_rsid == rsid_);
		}
		#endregion
	}
	#endregion

	#region Types
	public class LimitCutoffValuesDto
	{
		#region Data Storage

		public int? Idx { get; set; } = null;
		public int? Rsid { get; set; } = null;
		public int? Devid { get; set; } = null;
		public int? SampleType { get; set; } = null;
		public decimal? Cutoff { get; set; } = null;
		public decimal? UpperLimit { get; set; } = null;

		public LimitCutoffValuesDto Clone()
		{
			LimitCutoffValuesDto rDto = new LimitCutoffValuesDto()
			{
				Idx = this.Idx,
				Rsid = this.Rsid,
				Devid = this.Devid,
				SampleType = this.SampleType,
				Cutoff = this.Cutoff,
				UpperLimit = this.UpperLimit,
				Status = this.Status,
			};
			return rDto;
		}
		#endregion

		#region Meta		
		public eStatus Status { get; set; } = default(eStatus);
		#endregion
	}
	#endregion

	#region Methods & Functions
	public static class LimitsAndCutoffModelExtensions
	{
		/// <summary>
		/// Uses the same row-to-DTO mapping as the delta range Init, but with lower-case column
		/// names. It also appends without clearing lDto.
		/// </summary>
		public static void Init(this LimitsAndCutoffModel model_, DataTable dt_)
		{
			foreach (DataRow row in dt_.Rows)
				model_.lDto.Add(new LimitCutoffValuesDto
				{
					Idx = row.ToInt("idx"),
					Rsid = row.ToInt("rsid"),
					Devid = row.ToInt("devid"),
					Cutoff = row.ToDecimal("cutoff"),
					UpperLimit = row.ToDecimal("upperlimit"),
					SampleType = row.ToInt("sampletype"),
					Status = eStatus.ACTIVE_REF
				});
		}
	}

	public class LimitsAndCutoffModel
	{
		#region Data Storage
		public static List<LimitCutoffValuesDto> Persistent = new List<LimitCutoffValuesDto>();
		public DeltaRangesDto Dto { get; set; }
		public List<LimitCutoffValuesDto> lDto { get; set; } = new List<LimitCutoffValuesDto>();
		#endregion

		#region METHODS & FUNCTION
		/// <summary>
		/// Uses the same swap-in order as DeltaRangeModel.ReadPersistent, so a query that throws
		/// leaves the previous cache in place.
		/// </summary>
		public static void ReadPersistent()
		{
			using (MySqlClientProxy conn = new MySqlClientProxy())
			{
				LimitsAndCutoffModel obj = new LimitsAndCutoffModel();

				string sql
					= $@"SELECT *
FROM limitcutoffvalues";

				DataTable dt = conn.DtQuery(sql);

				if (dt.Rows.Count > 0)
				{
					if (dt.Rows.Count > 0)
					{
						obj.Init(dt);
					}
				}

				Persistent = obj.lDto;
			}
		}

		/// <summary>
		/// Returns the cached objects, not copies, and this model has no list Clone helper. A null
		/// rsid_ matches rows whose Rsid is null.
		/// </summary>
		public static List<LimitCutoffValuesDto> FromRsid(int? rsid_)
		{
			return Persistent.FindAll(l => l.Rsid == rsid_);
		}
		#endregion
	}
	#endregion
}
