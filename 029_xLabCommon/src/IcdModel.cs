/*
 * Loads the icd table into a static list sorted by code and a dictionary keyed by code, then
 * answers lookups and saves from that cache. ReadPersistent must run first, because Read,
 * FromCode, Exists, FromDataRow and ReadReimbursable only query the cached state. InsertOrUpdate
 * writes one entry according to its Status, then patches Persistent and broadcasts the change.
 * Within this class, lookup is filled only by ReadPersistent. Errors are logged and stored in
 * Status rather than thrown.
 */
using System;
using System.Linq;
using System.Data;
using System.Collections.Generic;
using MySqlClient;
using prineTia.Framework;
using xLab.Enums;
using static xLab.Common.QSCommonEnv;

namespace xLab.Common;

public static class IcdModelExtensions
{
	/// <summary>
	/// Appends one Read-status entry per row, in table order; lDto is not cleared, so a second call
	/// on the same model adds duplicates.
	/// </summary>
	public static IcdModel Init(this IcdModel model_, DataTable dt_)
	{
		foreach (DataRow Row_ in dt_.Rows)
		{
			model_.lDto.Add(new IcdDto
			{
				idx = Row_.ToInt("idx"),
				icd_code = Row_.ToDbString("icd_code"),
				icd_desc = Row_.ToDbString("icd_desc"),
				lastmodified = Row_.DbToDateTime("lastmodified"),
				Status = eStatus.Read
			});
		}
		return model_;
	}
}

public class IcdModel
{
	public static List<IcdDto> ReadPersistent()
	{
		try
		{
			// A fresh Status on each call keeps an earlier error from showing after a good load.
			Status = new DataBaseStatus();
			using MySqlClientProxy Db_ = new("commonxlab");
			IcdModel Model_ = new();
			DbLastModified = DateTime.MinValue;
			IcdDataTable = Db_.DtQuery(@"
Select * from icd
 Order By icd_code
");
			if (IcdDataTable.Rows.Count > 0)
			{
				object Max_ = IcdDataTable.Compute("MAX(lastmodified)", null);
				// Compute returns DBNull when every lastmodified is null, and the current time is
				// used instead; an empty table leaves the value at MinValue.
				DbLastModified = Max_ == DBNull.Value ? DateTime.Now : (DateTime)Max_;
				Model_.Init(IcdDataTable);
			}
			// Persistent is replaced with a new list rather than emptied, so callers holding the
			// old list keep the old contents.
			Persistent = [.. Model_.lDto];
			lookup.Clear();
			foreach (IcdDto Dto_ in Persistent)
			{
				// lookup is cleared first, so Dictionary.Add throws only on a code repeated in this
				// load; the catch then returns an empty list.
				lookup.Add(Dto_.icd_code, Dto_);
			}
			return Persistent;
		}
		catch (Exception Exc_)
		{
			xLog.logEvnt(xLogger.ErrorType.Database, "IcdModel-Persistent", Exc_.Message);
			Status.Status = eDbStatus.Error;
			Status.Message = "IcdModel-Persistent, " + Exc_.Message;
			return [];
		}
	}
	public static List<IcdDto> Read()
	{
		return Persistent;
	}
	/// <summary>
	/// For each CPT code, takes the ICD codes listed for it in MedicalNecessityModel.DictIcdMedNec
	/// and keeps those found in lookup; codes missing from either are skipped. If CPTs A and B both
	/// list code X, the set holds X's cached instance once.
	/// </summary>
	public static List<IcdDto> ReadReimbursable(List<string> cpts_)
	{
		HashSet<IcdDto> set = [];
		foreach (string cpt in cpts_)
		{
			if (MedicalNecessityModel.DictIcdMedNec.TryGetValue(cpt, out var mn))
			{
				foreach (var icd in mn.icdList)
				{
					if (lookup.TryGetValue(icd, out var dto))
						set.Add(dto);
				}
			}
		}
		return [.. set];
	}
	public static IcdDto? FromDataRow(DataRow dr)
	{
		// Matches on the row's idx; returns null when no cached entry has that idx.
		return Persistent.Find(p => p.idx == dr.ToInt("idx"));
	}
	public static bool InsertOrUpdate(IcdDto dto_)
	{
		try
		{
			Status = new DataBaseStatus();
			using MySqlClientProxy Db_ = new("commonxlab");
			// Any other Status, such as Read, skips the database and still returns true.
			switch (dto_.Status)
			{
				case eStatus.New:
					dto_.lastmodified = DateTime.Now;
					dto_.idx = Db_.Insert(SetQuery(dto_, Db_, "Insert Into icd ", true));
					// A negative key from Insert counts as failure, and the entry stays New and
					// out of the cache.
					if (dto_.idx < 0)
						return false;
					dto_.Status = eStatus.Read;
					AddPersistent(dto_);
					break;
				case eStatus.Modified:
					dto_.lastmodified = DateTime.Now;
					if (!Db_.Update(SetQuery(dto_, Db_, "Update icd ", false)))
						return false;
					dto_.Status = eStatus.Read;
					UpdatePersistent(dto_);
					break;
				case eStatus.Deleted:
					if (!Db_.Delete($"Delete From icd Where idx = {dto_.idx}"))
						return false;
					DeletePersistent(dto_);
					break;
			}
			return true;
		}
		catch (Exception Exc_)
		{
			xLog.logEvnt(xLogger.ErrorType.Database, "IcdModel-InsertOrUpdate", Exc_.Message);
			Status.Status = eDbStatus.Error;
			Status.Message = $"IcdModel-InsertOrUpdate, {Exc_.Message}";
			return false;
		}
	}
	public static IcdDto? FromCode(string code_)
	{
		return Persistent.Find(l => l.icd_code == code_);
	}
	public static bool Exists(string code_)
	{
		return Persistent.Find((i) => i.icd_code == code_) != null;
	}
	public static IcdModel Create() => new();
	public IcdDto? Dto { get; set; } = null;
	public List<IcdDto> lDto { get; set; } = [];
	/// <summary>
	/// Clears earlier parameters, then builds one Set clause from three named parameters that
	/// serves both insert and update; only an update gets the Where idx clause. For example, fNew
	/// false yields "Update icd  Set icd_code = … ,icd_desc = … ,lastmodified = … Where idx = …".
	/// </summary>
	private static string SetQuery(IcdDto Dto, MySqlClientProxy dbSQL, string query, bool fNew)
	{
		dbSQL.ClearParameters();
		query += " Set icd_code = " + dbSQL.SetAndAdd("@Code", Dto.icd_code, dbSQL);
		query += " ,icd_desc =  " + dbSQL.SetAndAdd("@Desc", Dto.icd_desc, dbSQL);
		query += " ,lastmodified =  " + dbSQL.SetAndAdd("@DTlastmodified", Dto.lastmodified, dbSQL);
		if (!fNew)
			query += " Where idx = " + dbSQL.SetAndAdd("@IDX", Dto.idx, dbSQL);
		return query;
	}
	private static void AddPersistent(IcdDto dto_)
	{
		Persistent.Add(dto_);
		// Sorting after each add keeps Persistent in the same icd_code order that the load query
		// produces.
		Persistent.Sort((IcdDto x, IcdDto y) => x.icd_code.CompareTo(y.icd_code));
		PersistentBroadcast.Broadcast(kvPersistent. ICDS);
	}
	private static void DeletePersistent(IcdDto dto_)
	{
		// List.Remove uses IcdDto.Equals, so this removes the first entry with the same icd_code,
		// which need not be the same instance.
		Persistent.Remove(dto_);
		PersistentBroadcast.Broadcast(kvPersistent. ICDS);
	}
	private static void UpdatePersistent(IcdDto dto_)
	{
		int Idx_ = Persistent.FindIndex(i => i.idx == dto_.idx);
		// If no cached entry has this idx, FindIndex gives -1 and RemoveAt throws; InsertOrUpdate
		// then returns false although the database row is already updated.
		Persistent.RemoveAt(Idx_);
		AddPersistent(dto_);
	}
	/// <summary>
	/// Set only by ReadPersistent, to the newest lastmodified in the loaded table.
	/// </summary>
	private static DateTime DbLastModified = DateTime.MinValue;
	public static List<IcdDto> Persistent = [];
	public static DataBaseStatus Status = new();
	public static DataTable IcdDataTable = new();
	public static DataTable IcdReimburse = new();
	public static Dictionary<string, IcdDto> lookup = new();
}
