/*
 * Keeps in-memory caches of client and common-lab rows, reads and saves comments, and loads
 * compendium types with their spreadsheet column maps from MySQL. ClientModel and CommonLabModel
 * follow one pattern: ReadPersistent replaces a static Persistent list with a full table read, and
 * InsertOrUpdate writes one DTO according to its Status, then mirrors the change into Persistent
 * and broadcasts it. Each database call opens its own MySqlClientProxy in a using block. Errors
 * are logged and, for the two cached models, recorded in a static Status that each read or write
 * resets first.
 */
using prineTia.Framework;
using System;
using System.Collections.Generic;
using System.Linq;
using xLab.Enums;
using MySqlClient;
using xLabShared;
using System.Data;
using static xLab.Common.QSCommonEnv;

namespace xLab.Common
{
	public class ClientModel
	{

		public ClientDto Dto { get; set; }
		/// <summary>
		/// Working list on a throwaway instance; ReadPersistent calls Init with the query result
		/// and then copies this list into Persistent.
		/// </summary>
		public List<ClientDto> lDto = new List<ClientDto>();
		/// <summary>
		/// Newest lastmodified seen by the last ReadPersistent; reset to MinValue at the start of
		/// each read and left there when the table has no rows.
		/// </summary>
		static DateTime DbLastModified = DateTime.MinValue;
		/// <summary>
		/// Shared client cache used by every lookup here; replaced as a whole by ReadPersistent and
		/// edited in place by InsertOrUpdate.
		/// </summary>
		public static List<ClientDto> Persistent = new List<ClientDto>();
		/// <summary>
		/// Outcome of the latest ReadPersistent or InsertOrUpdate; replaced with a fresh instance
		/// at the start of each, so an error reflects only the most recent call.
		/// </summary>
		public static DataBaseStatus Status = new DataBaseStatus();

		public ClientModel() { }
		public static ClientModel Create() => new ClientModel();

		public static List<ClientDto> ReadPersistent()
		{
			try
			{
				Status = new DataBaseStatus();

				using (MySqlClientProxy dbSQL = new MySqlClientProxy())
				{
					ClientModel model = ClientModel.Create();

					DbLastModified = DateTime.MinValue;
					string sQuery = "Select * From xclient ";

					var dt = dbSQL.DtQuery(sQuery);

					if (dt.Rows.Count > 0)
					{
						// MAX over the column yields DBNull when every row's lastmodified is null,
						// in which case the current time is used; with two stamped rows the later
						// stamp is kept.
						object value = dt.Compute("MAX(lastmodified)", string.Empty);
						DbLastModified = value == DBNull.Value ? DateTime.Now : (DateTime)value;
						model.Init(dt);
					}
					// ToList makes a new list, so callers holding the previous Persistent keep the
					// old contents; with no rows Persistent becomes an empty list.
					Persistent = model.lDto.ToList();
					return Persistent;
				}
			}
			catch (Exception ex)
			{
				// On failure the cache is left as it was and an empty list is returned, so callers
				// must check Status to tell an error from having no clients.
				xLog.logEvnt(xLogger.ErrorType.Database, "ClientModel-ReadPersistent", ex.Message);
				Status.Status = eDbStatus.Error;
				Status.Message = "ClientModel- ReadPersistent, " + ex.Message;
				return new List<ClientDto>();
			}
		}

		/// <summary>
		/// Matches the row's xclient_id against the cache, not the database; returns null when that
		/// client is not cached.
		/// </summary>
		public static ClientDto FromDataRow(DataRow dr) => Persistent.Find(p => p.xclient_id == dr.ToInt("xclient_id"));

		/// <summary>
		/// Builds a combo box bound to the client cache; opts lists the clients to offer, and
		/// without it only the ClientDto.Select placeholder is offered. FacilityId is always null
		/// here whatever facility is passed.
		/// </summary>
		public static xWidgets.ExCb MakeCbOptions(int? facility, string DisplayMember = "", string DropDownColumns = "", string DropDownColumnsHeaders = "", List<ClientDto> opts = null)
		{
			xWidgets.ExCb cb = new xWidgets.ExCb()
			{
				DisplayMember = "xclient_name",
				ValueMember = "xclient_id",
				DropDownColumns = "xclient_code,xclient_name",
				DropDownColumnsHeaders = "Code\r\nName",
				FacilityCol = "facility",
				FacilityId = null
			};

			if (opts == null)
			{
				cb.Opts = new List<int>() { ClientDto.Select.xclient_id.Value };
				cb.Bs = xWidgets.ModelBs.MakeBs(ClientModel.Persistent, new List<ClientDto>() { ClientDto.Select });
			}
			else
			{
				List<int> ints = new List<int>();

				// Every entry must have xclient_id set, since .Value throws on a null id.
				foreach (var i in opts)
				{
					ints.Add(i.xclient_id.Value);
				}
				cb.Opts = ints;
				cb.Bs = xWidgets.ModelBs.MakeBs(ClientModel.Persistent, opts);
			}

			// Non-empty arguments override the defaults set above; an empty string keeps them.
			if (!string.IsNullOrEmpty(DisplayMember)) cb.DisplayMember = DisplayMember;
			if (!string.IsNullOrEmpty(DropDownColumns)) cb.DropDownColumns = DropDownColumns;
			if (!string.IsNullOrEmpty(DropDownColumnsHeaders)) cb.DropDownColumnsHeaders = DropDownColumnsHeaders;

			return cb;
		}

		public static List<ClientDto> FromFacility(int? facility_)
		{
			// A null facility returns the cache list itself, so changes the caller makes to it
			// change Persistent; a filter returns a new list.
			if (!facility_.HasValue) return Persistent;
			return Persistent.FindAll(p => p.xclient_facility == facility_);
		}

		/// <summary>
		/// Both return the first cached match, or null when none matches.
		/// </summary>
		public static ClientDto FromCode(string code_) => Persistent.Find(p => p.xclient_code == code_);
		public static ClientDto FromGuid(string guid_) => Persistent.Find(p => p.xclient_guid == guid_);

		/// <summary>
		/// Dispatches on dto_.Status; any other status does nothing. Every failure is caught,
		/// logged and recorded in Status rather than thrown to the caller.
		/// </summary>
		public static void InsertOrUpdate(ClientDto dto_)
		{
			try
			{
				Status = new DataBaseStatus();
				using (MySqlClientProxy dbSQL = new MySqlClientProxy())
				{
					switch (dto_.Status)
					{
						case eStatus.New:
							// Insert returns the new id; a negative result throws before the cache
							// is touched, so the DTO stays New and can be saved again.
							dto_.xclient_id = dbSQL.Insert(SetQuery(dto_, "Insert Into xClient ", dbSQL, true));
							if (dto_.xclient_id < 0)
								throw new Exception("Failed to Insert: " + dto_.xclient_code);
							AddPersistent(dto_);
							dto_.Status = eStatus.None;
							break;

						case eStatus.Updated:
							if (!dbSQL.Update(SetQuery(dto_, "Update xclient ", dbSQL, false)))
								throw new Exception("Failed to Update: " + dto_.xclient_code);

							// The cached entry with the same id is replaced by dto_ itself; the
							// Status reset follows only a successful write.
							UpdatePersistent(dto_);
							dto_.Status = eStatus.None;
							break;

						case eStatus.Delete:
							// A failed delete leaves the cache entry and is reported in Status.
							if (dbSQL.Delete(string.Format("Delete From xclient Where xclient_id = {0}", dto_.xclient_id)))
							{
								DeletePersistent(dto_);
							}
							else throw new Exception("Failed to Delete: " + dto_.xclient_code);
							break;
					}
				}
			}
			catch (Exception ex)
			{
				xLog.logEvnt(xLogger.ErrorType.Database, "ClientModel-InsertOrUpdate", ex.Message);
				Status.Status = eDbStatus.Error;
				Status.Message = "ClientModel- InsertOrUpdate, " + ex.Message;
			}
		}

		/// <summary>
		/// Builds an INSERT ... SET or UPDATE ... SET statement on the prefix in sQuery,
		/// registering one parameter per column on dbSQL; the text each SetAndAdd returns is what
		/// the column is set to.
		/// </summary>
		static string SetQuery(ClientDto Dto_, string sQuery, MySqlClientProxy dbSQL, bool fNew)
		{
			// Clears parameters left from an earlier statement on this proxy so they don't mix
			// with this one.
			dbSQL.ClearParameters();

			sQuery += " Set xclient_guid = " + dbSQL.SetAndAdd("@xGUID", Dto_.xclient_guid, dbSQL);
			sQuery += " ,xclient_name = " + dbSQL.SetAndAdd("@xName", Dto_.xclient_name, dbSQL);
			sQuery += " ,xclient_code = " + dbSQL.SetAndAdd("@xCode", Dto_.xclient_code, dbSQL);
			sQuery += " ,xclient_dtcreated = " + dbSQL.SetAndAdd("@xDTcreated", Dto_.xclient_dtcreated, dbSQL);
			sQuery += " ,xclient_labelprinter = " + dbSQL.SetAndAdd("@xLabelPrinter", Dto_.xclient_labelprinter, dbSQL);
			sQuery += " ,xclient_flags = " + dbSQL.SetAndAdd("@xFlags", Dto_.xclient_flags, dbSQL);
			sQuery += " ,xclient_printer = " + dbSQL.SetAndAdd("@xPrinter", Dto_.xclient_printer, dbSQL);
			sQuery += " ,xClient_IP = " + dbSQL.SetAndAdd("@xIP", Dto_.xClient_IP, dbSQL);
			// lastmodified is stamped with the current time, not taken from the DTO.
			sQuery += " ,lastmodified = " + dbSQL.SetAndAdd("@xLastModified", DateTime.Now, dbSQL);
			sQuery += " ,xclient_facility = " + dbSQL.SetAndAdd("@Facility", Dto_.xclient_facility, dbSQL);

			// Inserts get no Where clause; updates match by id, giving 'Update xclient  Set ...
			// Where xClient_id = ' followed by the text returned for @xIDX.
			if (!fNew) sQuery += " Where xClient_id = " + dbSQL.SetAndAdd("@xIDX", Dto_.xclient_id, dbSQL);

			return sQuery;
		}
		/// <summary>
		/// Cache changes go through here or DeletePersistent so listeners are notified with
		/// kvPersistent.Client.
		/// </summary>
		static void AddPersistent(ClientDto dto_)
		{
			ClientModel.Persistent.Add(dto_);
			PersistentBroadcast.Broadcast(kvPersistent.Client);
		}
		static void DeletePersistent(ClientDto dto_)
		{
			// Remove matches by Equals, so dto_ must be the cached instance or compare equal to
			// it.
			ClientModel.Persistent.Remove(dto_);
			PersistentBroadcast.Broadcast(kvPersistent.Client);
		}
		/// <summary>
		/// Removes the entry with dto_'s id and appends dto_, so the updated client moves to the
		/// end of the list and one broadcast is sent.
		/// </summary>
		static void UpdatePersistent(ClientDto dto_)
		{
			int index = Persistent.FindIndex(i => i.xclient_id == dto_.xclient_id);
			Persistent.RemoveAt(index);
			AddPersistent(dto_);
		}
	}

	/// <summary>
	/// Comment row keyed by cmt_code; Status starts New and becomes None only when read from or
	/// saved to the database, which Exists relies on.
	/// </summary>
	public class CommentDto
    {
		public string cmt_code { get; set; }
		public string cmt_cmt { get; set; }
		public CommType cmt_type { get; set; }
		public eStatus Status { get; set; } = eStatus.New;
	}

	public class CommentModel
    {
		/// <summary>
		/// Returns the first comment with this code; when none matches or the query throws, a new
		/// CommentDto with Status New and null fields comes back instead.
		/// </summary>
		public static CommentDto ReadByCode(string code_)
        {
			try
			{
				using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
					string sQuery = @"
SELECT
    * 
FROM 
    `Comments`
WHERE
    cmt_code= @Code
";
					dbSQL.ClearParameters();
					dbSQL.AddWithValue("@Code", code_);
					var dt = dbSQL.DtQuery(sQuery);
					var ls = dt.ConvertToList<CommentDto>();
					if (ls.Count == 0) return new CommentDto();
					ls[0].Status = eStatus.None;
					return ls[0];
                }
            }
			catch(Exception ex)
            {
				return new CommentDto();
            }
		}

		public static bool Exists(string code_)
        {
			// The blank DTO returned for no match or an error keeps Status New, so both count as
			// not existing.
			var res = ReadByCode(code_);
			if (res == null || res.Status != eStatus.None) return false;
			return true;
		}

		/// <summary>
		/// Reads every comment and marks each as None; any exception yields an empty list.
		/// </summary>
		public static List<CommentDto> Read()
        {
			try
            {
				using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
					string sQuery = @"
SELECT
    * 
FROM 
    `Comments`
";
					var dt = dbSQL.DtQuery(sQuery);
					var ls = dt.ConvertToList<CommentDto>();
					if (ls.Count == 0) return new List<CommentDto>() ;
					foreach (var cmt in ls) cmt.Status = eStatus.None;
					return ls;
                }
            }
			catch(Exception ex)
            {
				return new List<CommentDto>();
            }
        }

		/// <summary>
		/// Returns comments whose cmt_type is any of types; unlike the other reads here, exceptions
		/// are not caught.
		/// </summary>
		public static List<CommentDto> ReadQualifiedComments(List<CommType> types)
        {
			using (MySqlClientProxy dbSQL = new MySqlClientProxy())
            {
				string sWhere = string.Empty;
				List<CommentDto> res = new List<CommentDto>();
				// Joins the types' integer values with Or, so types with values 1 and 3 give '
				// Where cmt_type=1 Or cmt_type=3'; an empty list leaves sWhere empty and selects
				// all comments.
				foreach (var type in types)
                {
					if (sWhere == string.Empty)
						sWhere = string.Format(" Where cmt_type={0}", (int)type);
					else sWhere = string.Format("{0} Or cmt_type={1}", sWhere, (int)type);
				}
				string sQuery = "Select * From comments";
				if (sWhere != string.Empty) sQuery = string.Format("{0} {1}", sQuery, sWhere);
				res = dbSQL.DtQuery(sQuery).ConvertToList<CommentDto>();
				if (res.Count != 0)
				{
					foreach (var item in res)
						item.Status = eStatus.None;
				}

				return res;
            }
        }
		/// <summary>
		/// Only New and Updated are handled. Errors are logged, and the dto Status is reset to None
		/// only after a successful insert or update, so a failed save leaves it New or Updated.
		/// </summary>
		public static void InsertOrUpdate(CommentDto dto_)
        {
			try
			{
				using (MySqlClientProxy dbSQL = new MySqlClientProxy())
				{
					switch (dto_.Status)
					{
						case eStatus.New:
							string sQuery = @"
INSERT INTO
   `Comments`
SET `cmt_code` = @Code,
    `cmt_cmt` = @Comment,
    `cmt_type` = @Type
";
							// Status changes only when Insert returns a positive id.
							dbSQL.AddWithValue("@Code", dto_.cmt_code);
							dbSQL.AddWithValue("@Comment", dto_.cmt_cmt);
							dbSQL.AddWithValue("@Type", dto_.cmt_type);
							if (dbSQL.Insert(sQuery) > 0) dto_.Status = eStatus.None;
							break;
						case eStatus.Updated:
							string sQuery1 = @"
UPDATE
   `Comments`
SET `cmt_cmt` = @Comment,
    `cmt_type` = @Type
WHERE
    `cmt_code` = @Code
";
							// The update matches on cmt_code, so the code itself cannot be changed
							// through this path.
							dbSQL.AddWithValue("@Code", dto_.cmt_code);
							dbSQL.AddWithValue("@Comment", dto_.cmt_cmt);
							dbSQL.AddWithValue("@Type", dto_.cmt_type);
							if (dbSQL.Update(sQuery1)) dto_.Status = eStatus.None;
							break;
					}
				}
			}
			catch(Exception ex)
            {
				xLog.logEvnt(xLogger.ErrorType.Database, "CommentModel-InsertOrUpdate", ex.Message);
            }
		}
    }

	/// <summary>
	/// Row of the commonlab table linking a Facility to a Test; lastmodified defaults to
	/// construction time and Status to New until it is saved or read.
	/// </summary>
	public class CommonLabDto
    {
		private int? _idx = null;
		public int? idx { get => _idx; set => _idx = value; }
		public DateTime lastmodified { get; set; } = DateTime.Now;
		public eStatus Status { get; set; } = eStatus.New;

		private int? _Facility = null;
		private int? _Test = null;
		public int? Facility { get => _Facility; set => _Facility = value; }
		public int? Test { get => _Test; set => _Test = value; }

	}

	public static class CommonLabModelExtensions
    {
		/// <summary>
		/// Appends one DTO per row with Status None; existing entries in lDto are kept, so calling
		/// it twice duplicates rows.
		/// </summary>
		public static void Init(this CommonLabModel model_, DataTable dt_)
        {
			foreach(DataRow dr in dt_.Rows)
            {
				model_.lDto.Add(new CommonLabDto() 
				{
					idx = dr.ToInt("idx"),
					Facility = dr.ToInt("Facility"),
					Test = dr.ToInt("Test"),
					lastmodified = dr.DbToDateTime("lastmodified"),
					Status = eStatus.None,
				});
			}
        }
    }
	public class CommonLabModel
    {
		/// <summary>
		/// Shared commonlab cache, replaced by ReadPersistent and edited in place by
		/// InsertOrUpdate, in the same pattern as ClientModel.Persistent.
		/// </summary>
		public static List<CommonLabDto> Persistent = new List<CommonLabDto>();
		static DateTime DbLastModified = DateTime.MinValue;
		public static DataBaseStatus Status = new DataBaseStatus();

		public CommonLabDto Dto { get; set; }
		public static CommonLabModel Create() => new CommonLabModel();
		public List<CommonLabDto> lDto = new List<CommonLabDto>();
		public static List<CommonLabDto> ReadPersistent()
        {
			try
            {
				Status = new DataBaseStatus();
				using (MySqlClientProxy dbSQL = new MySqlClientProxy())
				{
					var model = CommonLabModel.Create();

					DbLastModified = DateTime.MinValue;
					string sQuery = "Select * from commonlab";

					var dt = dbSQL.DtQuery(sQuery);

					if (dt.Rows.Count > 0)
					{
						// Same MAX(lastmodified) rule as the client read: DBNull falls back to the
						// current time.
						object value = dt.Compute("MAX(lastmodified)", string.Empty);
						DbLastModified = value == DBNull.Value ? DateTime.Now : (DateTime)value;
						model.Init(dt);
					}
					// A new list replaces Persistent; on failure the old cache stays and an empty
					// list is returned.
					Persistent = model.lDto.ToList();
					return Persistent;
				}
			}
			catch(Exception ex)
            {
				xLog.logEvnt(xLogger.ErrorType.Database, "FacilityModel-Persistent", ex.Message);
				Status.Status = eDbStatus.Error;
				Status.Message = "FacilityModel-Persistent, " + ex.Message;
				return new List<CommonLabDto>();
			}
        }

		/// <summary>
		/// Returns true after a successful write or for a status it does not act on; false when the
		/// insert id is below 1, the update or delete reports failure, or an exception is logged
		/// into Status.
		/// </summary>
		public static bool InsertOrUpdate(CommonLabDto dto_)
        {
			try
            {
				Status = new DataBaseStatus();
				using (MySqlClientProxy dbSQL = new MySqlClientProxy())
				{
					switch (dto_.Status)
					{
						case eStatus.New:
							// Stamped before building the query so the database row and the cached
							// DTO carry the same time.
							dto_.lastmodified = DateTime.Now;
							dto_.idx = dbSQL.Insert(setQuery(dto_, dbSQL, "Insert Into commonlab ", true));
							// An id of 0 or less returns false with Status still its fresh,
							// error-free instance and the DTO still New.
							if (dto_.idx < 1) return false;
							dto_.Status = eStatus.None;
							AddPersistent(dto_);
							break;

						case eStatus.Updated:
							dto_.lastmodified = DateTime.Now;

							if (!dbSQL.Update(setQuery(dto_, dbSQL, "Update commonlab ", false)))
								return false;

							// Status is reset before the cache swap, so the cached object reads as
							// saved.
							dto_.Status = eStatus.None;
							UpdatePersistent(dto_);
							break;

						case eStatus.Delete:
							// The cache entry is removed only when the database delete succeeds,
							// and the method returns from inside the switch.
							if (dbSQL.Delete(string.Format("Delete From commonlab Where idx = {0}", dto_.idx)))
							{
								DeletePersistent(dto_);
								return true;
							}
							return false;
					}

					return true;
				}
			}
			catch (Exception ex)
			{
				xLog.logEvnt(xLogger.ErrorType.Database, "FacilityModel-InsertOrUpdate", ex.Message);
				Status.Status = eDbStatus.Error;
				Status.Message = "FacilityModel-InsertOrUpdate, " + ex.Message;
				return false;
			}
		}

		/// <summary>
		/// Same shape as ClientModel.SetQuery, but takes the query prefix third and writes the
		/// DTO's own lastmodified rather than the current time.
		/// </summary>
		static string setQuery(CommonLabDto Dto_, MySqlClientProxy dbSQL, string sQuery, bool fNew)
		{
			dbSQL.ClearParameters();

			sQuery += " Set Facility = " + dbSQL.SetAndAdd("@Facility", Dto_.Facility, dbSQL);
			sQuery += " ,Test = " + dbSQL.SetAndAdd("@Test", Dto_.Test, dbSQL);
			sQuery += " ,lastmodified = " + dbSQL.SetAndAdd("@lastmodified", Dto_.lastmodified, dbSQL);

			if (!fNew) sQuery += " Where idx=" + dbSQL.SetAndAdd("@IDX", Dto_.idx, dbSQL);

			return sQuery;
		}

		static void AddPersistent(CommonLabDto dto_)
		{
			Persistent.Add(dto_);
			PersistentBroadcast.Broadcast(kvPersistent.CommonLab);
		}
		static void DeletePersistent(CommonLabDto dto_)
		{
			Persistent.Remove(dto_);
			PersistentBroadcast.Broadcast(kvPersistent.CommonLab);
		}
		/// <summary>
		/// Finds by idx, removes, and appends dto_ at the end, which broadcasts
		/// kvPersistent.CommonLab.
		/// </summary>
		static void UpdatePersistent(CommonLabDto dto_)
		{
			int index = Persistent.FindIndex(i => i.idx == dto_.idx);
			Persistent.RemoveAt(index);
			AddPersistent(dto_);
		}
    }

	/// <summary>
	/// Compendium type together with its column map loaded from compxlsxmap.
	/// </summary>
	public class CompendiumsDto
    {
		public int? idx { get; set; } = null;
		public string name { get; set; }
		public CompendiumType type { get; set; } = CompendiumType.None;
		public List<CompxlsxmapDto> map { get; set; } = new List<CompxlsxmapDto>();
		/// <summary>
		/// Placeholder option with idx -2, used by MakeCbOptions as the only choice when no opts
		/// list is given.
		/// </summary>
		public static CompendiumsDto Select = new CompendiumsDto()
		{
			idx = -2,
			name = "Select Compendium Type",
		};
	}

	/// <summary>
	/// One spreadsheet column mapping; compidx holds the idx of the owning compendiumtypes row.
	/// </summary>
	public class CompxlsxmapDto
    {
		public int? idx { get; set; } = null;
		public int compidx { get; set; }
		public string columnname { get; set; }
		public string xlabtype { get; set; }
	}
	public class CompendiumImportModel
    {
		/// <summary>
		/// Runs one query for the types of type_, then one map query per type row on the same
		/// proxy; any failure is logged and yields an empty list, discarding types already read.
		/// </summary>
		public static List<CompendiumsDto> ReadAll(CompendiumType type_)
        {
			List < CompendiumsDto > ls = new List<CompendiumsDto>();
            try
            {
				using (MySqlClientProxy dbSQL = new MySqlClientProxy ())
                {
					string sQuery = @"
SELECT 
    `idx`, `name`, `type` 
FROM 
`compendiumtypes`
WHERE
    `type` = @Type
";
					dbSQL.ClearParameters();
					dbSQL.SetAndAdd("@Type", (int)type_, dbSQL);

					DataTable dt = dbSQL.DtQuery(sQuery);

					foreach (DataRow dr in dt.Rows)
                    {
						CompendiumsDto comp = new CompendiumsDto()
						{
							idx = dr.ToInt("idx"),
							name = dr.ToDbString("name"),
							type = (CompendiumType)dr.ToInt("type"),
							map = new List<CompxlsxmapDto>()
						};

						string sMapQuery = @"
SELECT 
    `idx`,`compidx`,`columnname`,`xlabtype` 
FROM 
    `compxlsxmap` 
WHERE `compidx` = @CompIdx";

						// Clearing drops @Type before @CompIdx is added, so the map query carries
						// only its own parameter.
						dbSQL.ClearParameters();
						dbSQL.SetAndAdd("@CompIdx", dr.ToInt("idx"), dbSQL);

						DataTable dtMaps = dbSQL.DtQuery(sMapQuery);

						foreach (DataRow drr in dtMaps.Rows)
                        {
							// The (int) cast requires compidx to be non-null in every map row.
							CompxlsxmapDto map = new CompxlsxmapDto()
							{
								idx = drr.ToInt("idx"),
								compidx = (int)drr.ToInt("compidx"),
								columnname = drr.ToDbString("columnname"),
								xlabtype = drr.ToDbString("xlabtype"),
							};
							comp.map.Add(map);
                        }
						ls.Add(comp);
                    }
					return ls;
                }
            }
            catch(Exception ex)
            {
				xLog.logEvnt(xLogger.ErrorType.Database, "Compendium-Persistent", ex.Message);
				return new List<CompendiumsDto>();
			}
        }

		/// <summary>
		/// Returns the type with this idx and its map; when no row matches, a blank CompendiumsDto
		/// with null idx and an empty map comes back, and on an exception null is returned.
		/// </summary>
		public static CompendiumsDto ReadByIdx(int idx_)
        {
			CompendiumsDto comp = new CompendiumsDto();
            try
            {
				using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
					dbSQL.ClearParameters();

					string sQuery = @"
SELECT 
    `idx`, `name`, `type` 
FROM 
    `compendiumtypes`
WHERE
    `idx` = @IDX
";
					dbSQL.SetAndAdd("@IDX", idx_, dbSQL);

					DataTable dt = dbSQL.DtQuery(sQuery);

					// If several rows matched, each replaces comp and the last one is returned.
					foreach (DataRow dr in dt.Rows)
                    {
						comp = new CompendiumsDto()
						{
							idx = dr.ToInt("idx"),
							name = dr.ToDbString("name"),
							type = (CompendiumType)dr.ToInt("type"),
							map = new List<CompxlsxmapDto>()
						};

						string sMapQuery = @"
SELECT 
    `idx`,`compidx`,`columnname`,`xlabtype` 
FROM 
    `compxlsxmap` 
WHERE `compidx` = @CompIdx";

						dbSQL.ClearParameters();
						dbSQL.SetAndAdd("@CompIdx", dr.ToInt("idx"), dbSQL);

						DataTable dtMaps = dbSQL.DtQuery(sMapQuery);

						foreach (DataRow drr in dtMaps.Rows)
						{
							CompxlsxmapDto map = new CompxlsxmapDto()
							{
								idx = drr.ToInt("idx"),
								compidx = (int)drr.ToInt("compidx"),
								columnname = drr.ToDbString("columnname"),
								xlabtype = drr.ToDbString("xlabtype"),
							};
							comp.map.Add(map);
						}
					}
					return comp;
                }
            }
            catch (Exception ex)
            {
				xLog.logEvnt(xLogger.ErrorType.Database, "Compendium-Persistent", ex.Message);
				return null;
			}
        }
		/// <summary>
		/// Like ClientModel.MakeCbOptions, but passes facility through to FacilityId and re-reads
		/// the compendium types of type from the database on every call, Radiology unless given.
		/// </summary>
		public static xWidgets.ExCb MakeCbOptions(int? facility, string DisplayMember = "", string DropDownColumns = "", string DropDownColumnsHeaders = "", List<CompendiumsDto> opts = null, CompendiumType type = CompendiumType.Radiology)
		{
			xWidgets.ExCb cb = new xWidgets.ExCb()
			{
				DisplayMember = "name",
				ValueMember = "idx",
				DropDownColumns = "Name",
				DropDownColumnsHeaders = "Name",
				FacilityCol = "facility",
				FacilityId = facility
			};

			if (opts == null)
			{
				cb.Opts = new List<int>() { CompendiumsDto.Select.idx.Value };
				cb.Bs = xWidgets.ModelBs.MakeBs(ReadAll(type), new List<CompendiumsDto>() { CompendiumsDto.Select });
			}
			else
			{
				List<int> ints = new List<int>();

				// Each entry needs a non-null idx, since .Value throws otherwise.
				foreach (var i in opts)
				{
					ints.Add(i.idx.Value);
				}
				cb.Opts = ints;
				cb.Bs = xWidgets.ModelBs.MakeBs<CompendiumsDto>(ReadAll(type), opts);
			}

			if (!string.IsNullOrEmpty(DisplayMember)) cb.DisplayMember = DisplayMember;
			if (!string.IsNullOrEmpty(DropDownColumns)) cb.DropDownColumns = DropDownColumns;
			if (!string.IsNullOrEmpty(DropDownColumnsHeaders)) cb.DropDownColumnsHeaders = DropDownColumnsHeaders;

			return cb;
		}
	}
}
