/*
 * Keeps an in-memory cache of label printers and writes their changes back to MySQL. Each printer
 * is joined to its device record and to its doctor and location cross-reference rows.
 * ReadPersistent loads the labels table and its xltodocloc rows, then fills device fields from
 * DeviceModel.Persistent, so that cache must be loaded first. Lookups and combo-box builders read
 * only the static Persistent list. InsertOrUpdate acts on each dto's Status, then updates the
 * cache and broadcasts kvPersistent.LabelPrinters; the static Status records the outcome of the
 * latest read or write.
 */
namespace xLab.Common
{
	using System;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq;
	using Enums;
	using prineTia.Framework;
	using xWidgets;

	/// <summary>
	/// Columns of one labels row. ReadPersistent converts its query result to this base type before
	/// building full LabelPrinterDto objects. Status starts as New, which makes InsertOrUpdate
	/// insert the row.
	/// </summary>
	public class LabelPrinterDtoBase
	{
		private int? _lpd_id = null;
		private int? _lpd_devid = null;
		public int? lpd_id { get { return _lpd_id; } set { _lpd_id = value; } }
		public int? lpd_devid { get { return _lpd_devid; } set { _lpd_devid = value; } }
		public string lpd_model { get; set; } = string.Empty;
		public DateTime lastmodified { get; set; }
		public eStatus Status { get; set; } = eStatus.New;
	}

	/// <summary>
	/// A label printer whose dev_* fields are copied from its DeviceDto. docList holds its Doctor
	/// rows of xltodocloc and loclist holds its Location rows.
	/// </summary>
	public class LabelPrinterDto : LabelPrinterDtoBase
	{
		private int? _dev_facility = null;
		public int? dev_facility { get { return _dev_facility; } set { _dev_facility = value; } }
		public List<lDocLocDto>		docList = new List<lDocLocDto>();
		public List<lDocLocDto>		loclist = new List<lDocLocDto>();
		public DeviceDto			device { get; set; } = null;
		public string			dev_name { get; set; } = string.Empty;
		public string			dev_alias { get; set; } = string.Empty;
		public LabelPrinterDto() 
		{
			device = new DeviceDto();
		}

		/// <summary>
		/// Builds a new dto from other_, not from this instance. The device reference is shared,
		/// while each cross-reference row is copied into a new lDocLocDto. lpd_id, lpd_devid,
		/// lpd_model and lastmodified are not copied, so they keep their defaults and Status is
		/// New.
		/// </summary>
		public LabelPrinterDto Clone(LabelPrinterDto other_) 
		{
			LabelPrinterDto dto = new LabelPrinterDto
			{
				device = other_.device,
				dev_alias = other_.dev_alias,
				dev_facility = other_.dev_facility,
				dev_name = other_.dev_name
			};
			foreach(lDocLocDto xr_ in other_.docList)
			{
				dto.docList.Add(new lDocLocDto { xlp_dlid = xr_.xlp_dlid,xlp_lpid = xr_.xlp_lpid,xlp_type = xr_.xlp_type, Status =  xr_.Status });
			}
			foreach (lDocLocDto xr_ in other_.loclist)
			{
				dto.loclist.Add(new lDocLocDto { xlp_dlid = xr_.xlp_dlid,xlp_lpid = xr_.xlp_lpid,xlp_type = xr_.xlp_type, Status =  xr_.Status });
			} 
			return dto;
		}
		/// <summary>
		/// Placeholder entries with negative ids (Select -2, New -1, None -3, Default -4) and
		/// facility -1. MakeCbOptions uses Select's id as the default extra option. None carries
		/// the "Default" names, while Default has empty names.
		/// </summary>
		public static LabelPrinterDto Select = new LabelPrinterDto { lpd_id = -2, dev_name = "Select Label Printer", dev_alias = "Select", dev_facility = -1 };
		public static LabelPrinterDto New = new LabelPrinterDto { lpd_id = -1, dev_name = "New Label Printer", dev_alias = "New", dev_facility = -1 };
		public static LabelPrinterDto Default = new LabelPrinterDto { lpd_id = -4, dev_name = "", dev_alias = "",dev_facility = -1 };
		public static LabelPrinterDto None = new LabelPrinterDto { lpd_id = -3, dev_name = "Default Label Printer", dev_alias = "Default", dev_facility = -1 };
	}

	/// <summary>
	/// One xltodocloc row linking printer xlp_lpid to id xlp_dlid. xlp_type decides whether the row
	/// belongs in docList or loclist, and its Status drives InsertDocsLocs.
	/// </summary>
	public class lDocLocDto
	{
		private int? _xlp_lpid = null;
		private int? _xlp_dlid = null;
		public int? xlp_lpid { get {return _xlp_lpid;} set{ _xlp_lpid = value;} }
		public int? xlp_dlid { get {return _xlp_dlid;} set{ _xlp_dlid = value;} }
		public DocLocType xlp_type { get; set; } = DocLocType.none;

		public eStatus Status { get; set; } = eStatus.New;
		public lDocLocDto(){}
	}
	public static class LabelPrinterModelExtensions
	{
		/// <summary>
		/// Appends one Persisted dto per row to model_.lDto without clearing it, so a second call
		/// with the same table duplicates entries. Device fields come from DeviceModel.Persistent
		/// by matching dev_id to the row's lpd_devid, with a separate search for each field.
		/// </summary>
		public static void Init(this LabelPrinterModel model_, DataTable dt_)
		{
			foreach (DataRow dr in dt_.Rows)
			{	
				
				model_.lDto.Add(new LabelPrinterDto{ 
						lpd_id = dr.ToInt("lpd_id")
					,	lpd_devid = dr.ToInt("lpd_devid")
					,	lpd_model = dr.ToDbString("lpd_model")
					,	lastmodified = dr.DbToDateTime("lastmodified")
					,	Status = eStatus.Persisted 
					,	device = DeviceModel.Persistent.Find(
								d => d.dev_id == dr.ToInt("lpd_devid")
						)
					,	dev_name = DeviceModel.Persistent.Find(
								d => d.dev_id == dr.ToInt("lpd_devid")
						).dev_name
					, dev_facility = DeviceModel.Persistent.Find(
								d => d.dev_id == dr.ToInt("lpd_devid")
						).dev_facility
					, dev_alias = DeviceModel.Persistent.Find(
								d => d.dev_id == dr.ToInt("lpd_devid")
						).dev_alias
				});
			}
		}

		/// <summary>
		/// Builds a single Persisted dto from one row the same way, but sets only device, facility
		/// and alias, leaving dev_name empty. The model_ argument is not read.
		/// </summary>
		public static LabelPrinterDto Init(this LabelPrinterModel model_, DataRow dr)
		{	
			return new LabelPrinterDto{ 
					lpd_id = dr.ToInt("lpd_id")
				,	lpd_devid = dr.ToInt("lpd_devid")
				,	lpd_model = dr.ToDbString("lpd_model")
				,	lastmodified = dr.DbToDateTime("lastmodified")
				,	Status = eStatus.Persisted 
				,	device = DeviceModel.Persistent.Find(
							d => d.dev_id == dr.ToInt("lpd_devid")
					)
				, dev_facility = DeviceModel.Persistent.Find(
							d => d.dev_id == dr.ToInt("lpd_devid")
					).dev_facility
				, dev_alias = DeviceModel.Persistent.Find(
							d => d.dev_id == dr.ToInt("lpd_devid")
					).dev_alias
			};
		}
	}
	public class LabelPrinterModel
	{
		static DateTime			DbLastModified	= DateTime.MinValue;
		/// <summary>
		/// Clears the cache in place, so a caller still holding the list returned by
		/// ReadLabelPrinters(null) sees it empty as well.
		/// </summary>
		public static void Reset() 
		{
			DbLastModified = DateTime.MinValue;
			Persistent.Clear();
		}
		public LabelPrinterDto	Dto { get; set; }
		public List<LabelPrinterDto>	lDto { get; set; } = new List<LabelPrinterDto>();
		/// <summary>
		/// Shared cache of all label printers. ReadPersistent replaces it with a new list, while
		/// AddPersistent, DeletePersistent, UpdatePersistent and Reset change it in place.
		/// </summary>
		public static List<LabelPrinterDto>	Persistent = new List<LabelPrinterDto>();
		/// <summary>
		/// Replaced at the start of ReadPersistent and InsertOrUpdate, so it describes only the
		/// most recent call.
		/// </summary>
		public static DataBaseStatus		Status = new DataBaseStatus();
		/// <summary>
		/// Runs one labels query plus two xltodocloc queries per printer on one connection: one
		/// query for Doctor rows and one for Location rows. For example, three printers cost seven
		/// queries. On any exception the error is logged into Status, Persistent keeps its old
		/// contents and an empty list is returned.
		/// </summary>
		public static List<LabelPrinterDto> ReadPersistent()
		{
			try
			{
				Status			= new DataBaseStatus();
				using (MySqlClient.MySqlClientProxy dbSQL = new MySqlClient.MySqlClientProxy())
				{
					LabelPrinterModel	mod = new LabelPrinterModel();
					DbLastModified = DateTime.MinValue;
					string qs = @"
SELECT 
    l.*
FROM
    labels l
;";
				var list = dbSQL.DtQuery(qs).ConvertToList<LabelPrinterDtoBase>();
					foreach(var itm in list)
				{
					var itm_ =  new LabelPrinterDto
					{
						lpd_id = itm.lpd_id
						,lpd_devid = itm.lpd_devid
						,lpd_model = itm.lpd_model
						,Status = eStatus.Persisted 
					};
					// The enum is cast to int so the query compares against the numeric value
					// stored in xlp_type.
					qs = $@"
SELECT
    * 
FROM 
    xltodocloc 
WHERE 
    xlp_lpid = {itm.lpd_id}
AND
    xlp_type = {(int)DocLocType.Doctor}";
					itm_.docList.AddRange(dbSQL.DtQuery(qs).ConvertToList<lDocLocDto>());
					qs = $@"
SELECT
    * 
FROM 
    xltodocloc 
WHERE 
    xlp_lpid = {itm.lpd_id}
AND
    xlp_type = {(int)DocLocType.Location}";
					itm_.loclist.AddRange(dbSQL.DtQuery(qs).ConvertToList<lDocLocDto>());
					// Each of these lookups repeats the same search; a printer whose device is
					// missing from DeviceModel.Persistent gets empty device fields.
					itm_.device = DeviceModel.Persistent.Find(d => d.dev_id == itm.lpd_devid);
					itm_.dev_name = DeviceModel.Persistent.Find(d => d.dev_id == itm.lpd_devid)?.dev_name ?? string.Empty;
					itm_.dev_facility = DeviceModel.Persistent.Find(d => d.dev_id == itm.lpd_devid)?.dev_facility;
					itm_.dev_alias = DeviceModel.Persistent.Find(d => d.dev_id == itm.lpd_devid)?.dev_alias ?? string.Empty;
					mod.lDto.Add(itm_);
				}
					// The cache is replaced only after every printer is built. ToList makes a new
					// list, so earlier references to Persistent keep the old contents.
					Persistent =  mod.lDto.ToList();
				};
				return Persistent;
			}

			catch (Exception e)
			{
				QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "LabelPrinterModel-Persistent", e.Message);
				Status.Status = eDbStatus.Error;
				Status.Message = "LabelPrinterModel-Persistent, " + e.Message;
			}
			return new List<LabelPrinterDto>();
		}

		/// <summary>
		/// Looks up the row's lpd_id in the cache and returns null when no cached printer has that
		/// id.
		/// </summary>
		public static LabelPrinterDto FromDataRow(DataRow dr)
		{
			 return Persistent.Find(
					p => p.lpd_id == dr.ToInt("lpd_id")
					);
		}
		/// <summary>
		/// Builds a combo box over the facility's printers, showing dev_alias and storing lpd_id.
		/// When opts is null, the Select placeholder is the only extra option; otherwise every dto
		/// in opts is passed to MakeBs and its lpd_id goes into Opts. Non-empty display arguments
		/// replace the defaults after the data is bound.
		/// </summary>
		public static ExCb MakeCbOptions(int? facility, string DisplayMember = "", string DropDownColumns = "", 
			string DropDownColumnsHeaders = "", List<LabelPrinterDto> opts = null)
		{
			var cb			= new ExCb
			{
					DisplayMember			= "dev_alias"
				,	ValueMember				= "lpd_id"
				,	DropDownColumns			= "dev_alias,dev_name"
				,	DropDownColumnsHeaders	= "Alias\r\nName"
				, FacilityCol = "dev_facility"
				, FacilityId = facility
			};
			if (opts == null)
			{
				cb.Opts	= new List<int>{ LabelPrinterDto.Select.lpd_id.Value };
				cb.Bs	= ModelBs.MakeBs(ReadLabelPrinters(facility), new List<LabelPrinterDto>{ LabelPrinterDto.Select });
			}
			else 
			{
				var o  = new List<int>(); 
				foreach(var u in opts)
				{
					o.Add(u.lpd_id.Value);
				}
				cb.Opts = o;
				cb.Bs	= ModelBs.MakeBs(ReadLabelPrinters(facility), opts);
			}
			
			if (!string.IsNullOrEmpty(DisplayMember))
				cb.DisplayMember = DisplayMember;
			if (!string.IsNullOrEmpty(DropDownColumns))
				cb.DropDownColumns = DropDownColumns;
			if (!string.IsNullOrEmpty(DropDownColumnsHeaders))
				cb.DropDownColumnsHeaders = DropDownColumnsHeaders;
			return cb;
		}
		/// <summary>
		/// A null facility returns the Persistent list itself, not a copy. Otherwise FindAll
		/// returns a new list: for facility 3 only printers with dev_facility 3 are kept. Printers
		/// whose dev_facility is null are left out, because null == 3 is false.
		/// </summary>
		public static List<LabelPrinterDto> ReadLabelPrinters(int? facility_)
		{
			if (!facility_.HasValue)
			{
				return Persistent;
			}
			else
				return Persistent.FindAll(d => d.dev_facility == facility_);
		}
        /// <summary>
        /// Compares against the device record's dev_name, not the dto's own dev_name field.
        /// </summary>
        public static bool LabelPrinterExists(string name_)
        {
            return Persistent.Find(r => r.device.dev_name == name_) != null;
        }
		public static bool LabelPrinterAliasExists(string alias_)
        {
            return Persistent.Find(r => r.device.dev_alias == alias_) != null;
        }
		/// <summary>
		/// Under lifted nullable equality, a null id_ matches a cached printer whose lpd_id is also
		/// null.
		/// </summary>
		public static LabelPrinterDto FromID(int? id_)
		{
			return Persistent.Find(l => l.lpd_id == id_);
		}
		public static LabelPrinterDto FromAlias(string alias_)
		{
			return Persistent.Find(l => l.device.dev_alias == alias_);
		}
		/// <summary>
		/// Sorts rows into dto_'s lists by xlp_type. Rows with a null type are skipped, Doctor rows
		/// go to docList and Location rows to loclist; any other type is built but dropped. Each
		/// added row is marked Persisted, so InsertDocsLocs will not insert it again.
		/// </summary>
		public static void createXref(DataTable dt, LabelPrinterDto dto_)
		{
				foreach (DataRow dr in dt.Rows)
				{	
					if (!dr.ToInt("xlp_type").HasValue)
						continue;
					lDocLocDto itm	=
						new lDocLocDto 
						{
							xlp_lpid = dr.ToInt("xlp_lpid")
						,	xlp_type = (DocLocType)dr.ToInt("xlp_type").Value
						,	xlp_dlid = dr.ToInt("xlp_dlid")
						,	Status = eStatus.Persisted
						};
					switch((DocLocType)dr.ToInt("xlp_type").Value)
					{
						case DocLocType.Doctor:
							dto_.docList.Add(itm);
							break;
						case DocLocType.Location:
							dto_.loclist.Add(itm);
							break;
					}
				}

		} // createXref
		/// <summary>
		/// Returns the new or existing lpd_id, 0 after a delete, or -1 when any step throws, with
		/// the error logged in Status. A New dto gets lastmodified set to now and its labels row
		/// inserted. Its location rows and then its doctor rows are inserted under the new id, and
		/// the dto is added to the cache. A Changed dto writes nothing and returns its current id.
		/// </summary>
		public static int InsertOrUpdate(LabelPrinterDto Dto_) 
		{
			try
			{	
				Status			= new DataBaseStatus();
				using (MySqlClient.MySqlClientProxy dbSQL = new MySqlClient.MySqlClientProxy())
				{
					switch (Dto_.Status)
					{
						case eStatus.New:
							Dto_.lastmodified = DateTime.Now;
									Dto_.lpd_id = dbSQL.Insert(SetQuery(Dto_, dbSQL, "Insert Into labels ", true));
							// A negative id from Insert counts as failure. Throwing here skips the
							// cross-reference inserts and the cache update.
							if (Dto_.lpd_id < 0) throw new Exception("Failed to Insert Labels: ");
							InsertDocsLocs(Dto_.loclist, Dto_.lpd_id, dbSQL);
							InsertDocsLocs(Dto_.docList, Dto_.lpd_id, dbSQL);
							AddPersistent(Dto_);
							break;

						case eStatus.Changed:			
							break;

						case eStatus.Deleted:
							// Cross-reference rows are deleted before the labels row, so a failure
							// here leaves the labels row in place. On success the cached dto is
							// removed.
							if (!dbSQL.Delete(string.Format("Delete From xltodocloc Where xlp_lpid={0}", Dto_.lpd_id)))
								throw new Exception("Failed to Delete xltodocloc");
							if (!dbSQL.Delete($@"Delete From labels where lpd_id={Dto_.lpd_id}"))
								throw new Exception("Failed to Delete Label");
							DeletePersistent(Dto_);
							return 0;
					}
					return Dto_.lpd_id.Value;
				}
			}
			catch (Exception e)
			{
				QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "LabelPrinterModel-Persistent", e.Message);
				Status.Status = eDbStatus.Error;
				Status.Message = "LabelPrinterModel-Persistent, " + e.Message;
				return -1;
			}
		}
		private static string SetQuery(LabelPrinterDto Dto, MySqlClient.MySqlClientProxy dbSQL, string query, bool fNew)
		{
			query += "\u0020Set lpd_devid = " + dbSQL.SetAndAdd("@Devid", Dto.lpd_devid, dbSQL);
			query += "\u0020,lpd_model =  " + dbSQL.SetAndAdd("@Model", Dto.lpd_model, dbSQL);
			query += "\u0020,lastmodified =  " + dbSQL.SetAndAdd("@LastModified", Dto.lastmodified, dbSQL);
			if (!fNew)
				query += "\u0020Where lpd_id = " + dbSQL.SetAndAdd("@IDX", Dto.lpd_id, dbSQL);
			return query;
		}

		private static void InsertDocsLocs(List<lDocLocDto> items_, int? lpid_,
			MySqlClient.MySqlClientProxy dbSQL)
		{
			foreach (var itm in items_)
			{
				// The parameter names @RID, @Type and @Dlid repeat for each item, so the previous
				// item's parameters are cleared first.
				dbSQL.ClearParameters();
				switch (itm.Status)
				{
					case eStatus.New:
						// New rows take the printer id passed in; for a new printer, that is the
						// id just returned by the labels insert.
						itm.xlp_lpid = lpid_;	
						if (dbSQL.Insert(SetXlpParams(itm, dbSQL, "Insert Into xltodocloc ")) < 0)
							throw new Exception("Failed to Insert: xltodocloc");
						break;

					case eStatus.Changed:			
						break;

					// Deletes the single row matching printer, type and linked id. Persisted and
					// Changed rows are left untouched.
					case eStatus.Deleted:
						if (!dbSQL.Delete("Delete From xltodocloc Where xlp_lpid = " + dbSQL.SetAndAdd("@RID", lpid_, dbSQL)
							+ " And xlp_type = " + dbSQL.SetAndAdd("@Type", itm.xlp_type, dbSQL)
							+ " And xlp_dlid = " + dbSQL.SetAndAdd("@Dlid", itm.xlp_dlid, dbSQL)))
							throw new Exception("Failed to Delete: xltodocloc");
						break;
				}
			}
		} // InsertDocsLocs
		private static string SetXlpParams(lDocLocDto Dto, MySqlClient.MySqlClientProxy dbSQL, string query_)
		{
			query_ += "\u0020Set xlp_lpid = " + dbSQL.SetAndAdd("@RID", Dto.xlp_lpid, dbSQL);
			query_ += "\u0020,xlp_type =  " + dbSQL.SetAndAdd("@Type", Dto.xlp_type, dbSQL);
			query_ += "\u0020,xlp_dlid =  " + dbSQL.SetAndAdd("@Dlid", Dto.xlp_dlid, dbSQL);
			return query_;
		}
		/// <summary>
		/// Every cache change goes through here or DeletePersistent, so each one broadcasts
		/// kvPersistent.LabelPrinters.
		/// </summary>
		private static void AddPersistent(LabelPrinterDto dto_)
		{
			Persistent.Add(dto_);
			PersistentBroadcast.Broadcast( kvPersistent.LabelPrinters);
		}
		private static void DeletePersistent(LabelPrinterDto dto_)
		{
			// Neither dto class here overrides Equals, so Remove only finds the very same instance
			// held in the cache.
			Persistent.Remove(dto_);
			PersistentBroadcast.Broadcast( kvPersistent.LabelPrinters);
		}
		/// <summary>
		/// Replaces the cached entry with the same lpd_id. The replacement moves to the end of the
		/// list and triggers the broadcast through AddPersistent.
		/// </summary>
		private static void UpdatePersistent(LabelPrinterDto dto_)
		{
			int indx = Persistent.FindIndex(i => i.lpd_id == dto_.lpd_id);
			Persistent.RemoveAt(indx);
			AddPersistent(dto_);
		}
	}
}
