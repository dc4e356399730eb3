/*
 * Loads specimen validity rules and status lines from MySQL into static in-memory lists, writes
 * their changes back, and defines system parameter keys with a row-to-DTO loader.
 * SpecimenValidityModel reads validity records joined with their interpretation ranges and result
 * codes into Persistent. InsertOrUpdate and Delete write to the database first, then adjust that
 * list and broadcast a change. StatusLineModel keeps its own static list, filled by ReadPersistent
 * and searched by facility and name. SysParamsModelExtensions.Init turns parameter rows into DTOs,
 * adding facility name, city and state taken from FacilityModel. The lists are static and shared,
 * so lookups find nothing until the matching ReadPersistent has run.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using prineTia.Framework;
using MySqlClient;
using xLab.Enums;
using Newtonsoft.Json;

namespace xLab.Common
{
    /// <summary>
    /// Holds the shared cache of validity records in static members; an instance is only a buffer
    /// whose lDto is filled while a read is in progress.
    /// </summary>
    public class SpecimenValidityModel
	{
        /// <summary>
        /// Clears the cache and the last-modified time without broadcasting, so listeners are not
        /// told that the list emptied.
        /// </summary>
        public static void Reset()
        {
            DbLastModified = DateTime.MinValue;
            Persistent.Clear();
        }

        /// <summary>
        /// A fresh Status is set first so an error from an earlier call does not linger after a
        /// successful read. An empty result leaves Persistent as it was and returns it, so a reload
        /// from an empty table does not clear the cache.
        /// </summary>
        public static List<SpecimenValidityDto> ReadPersistent()
		{
			try
			{
                Status = new DataBaseStatus();
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
				{
					SpecimenValidityModel model = new SpecimenValidityModel();

					DbLastModified = DateTime.MinValue;
					// The LEFT JOINs keep a validity record that has no ranges or no result code,
					// with those columns coming back as DBNull. The join yields one row per range,
					// and ordering by dsvi_rnglow returns the ranges in ascending order of their
					// low bound.
					DataTable dt = dbSQL.DtQuery(@"SELECT v.dsv_idx,v.dsv_rsid,v.lastmodified,
                    i.dsvi_idx,i.dsvi_dsv_idx,i.dsvi_rnglow,i.dsvi_rnghigh,i.dsvi_comment,
                    r.rs_code AS 'ResultCode', r.rs_name AS 'ResultName'
                    FROM drugspecimenvalidity v
                    LEFT JOIN drugspecimeninterp i ON i.dsvi_dsv_idx = v.dsv_idx 
                    LEFT JOIN resultstatic r ON r.rs_id = v.dsv_rsid 
                    Order By i.dsvi_rnglow");

					if (dt.Rows.Count > 0)
					{
                        // MAX over lastmodified is DBNull only when every row has a null
                        // lastmodified, and in that case the current time is used instead.
                        object result = dt.Compute("MAX(lastmodified)", null);
                        DbLastModified = (result == DBNull.Value) ? DateTime.Now : (DateTime)result;

                        model.Init(dt);
						// ToList makes Persistent a separate list from the temporary model's lDto.
						Persistent = model.lDto.ToList();
					}
					return Persistent;
				}
			}
			catch (Exception e)
			{
                // On failure the error is logged and kept in Status, and an empty list is
                // returned, while Persistent keeps its previous contents.
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "SpecimenValidityModel-Persistent", e.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "SpecimenValidityModel-Persistent, " + e.Message;
                return new List<SpecimenValidityDto>();
            }
		}

		public SpecimenValidityDto Dto { get; set; }


		public static SpecimenValidityModel Create() => new SpecimenValidityModel();
		/// <summary>
		/// Filled by Init during ReadPersistent and then copied into Persistent.
		/// </summary>
		public List<SpecimenValidityDto> lDto = new List<SpecimenValidityDto>();

		/// <summary>
		/// Searches only the cache and returns null when no record has that index, including when
		/// nothing has been loaded yet.
		/// </summary>
		public static SpecimenValidityDto FromId(int? id_) => Persistent.Find(s => s.dsv_idx == id_);

		/// <summary>
		/// The action depends on dto_.Status. A status other than eCreated or Modified returns true
		/// and writes nothing. An exception partway through leaves earlier writes in place and
		/// returns false, with the error recorded in Status.
		/// </summary>
		public static bool InsertOrUpdate(SpecimenValidityDto dto_)
		{
			try
			{
                Status = new DataBaseStatus();
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
				{
					switch (dto_.Status)
					{
                        case eStatus.eCreated:
                            // Insert returns the new row index, and any value of 0 or below is
                            // treated as a failed insert.
                            dto_.dsv_idx = dbSQL.Insert(SetQuery(dto_,dbSQL, "Insert Into drugspecimenvalidity ", true));
                            if (dto_.dsv_idx > 0)
                            {
                                dto_.Status = eStatus.Idle;
                                // Ranges are written only after the parent insert succeeds, and
                                // each range's parent index is set here from the new dsv_idx.
                                foreach (SpecimenValidityInterp specimenValidityInterp in dto_.Interpretation)
                                {
                                    specimenValidityInterp.dsvi_dsv_idx = dto_.dsv_idx;
                                    // A range whose dsvi_idx is -1 or null is new and gets the
                                    // index returned by the insert; any other range is updated in
                                    // place by its index.
                                    if (specimenValidityInterp.dsvi_idx == -1 || specimenValidityInterp.dsvi_idx == null) specimenValidityInterp.dsvi_idx = dbSQL.Insert(SetQueryInterp(specimenValidityInterp, dbSQL, "Insert Into drugspecimeninterp ", true));
                                    else dbSQL.Update(SetQueryInterp(specimenValidityInterp, dbSQL, "Update drugspecimeninterp ", false));
                                }
                                AddPersistent(dto_);
                            }
                            else return false;
                            break;

                        case eStatus.Modified:
                            // Status becomes Idle only when Update reports success. A failed
                            // update leaves it Modified, so the check that follows returns false
                            // and the ranges are not touched.
                            if(dbSQL.Update(SetQuery(dto_,dbSQL, "Update drugspecimenvalidity ", false))) dto_.Status = eStatus.Idle;
                            if (dto_.Status == eStatus.Idle)
                            {
                                foreach (SpecimenValidityInterp specimenValidityInterp in dto_.Interpretation)
                                {
                                    // Unlike the create path, this loop does not assign
                                    // dsvi_dsv_idx, so a range added to an existing record must
                                    // already carry its parent index.
                                    if (specimenValidityInterp.dsvi_idx == -1 || specimenValidityInterp.dsvi_idx == null) specimenValidityInterp.dsvi_idx = dbSQL.Insert(SetQueryInterp(specimenValidityInterp, dbSQL, "Insert Into drugspecimeninterp ", true));
                                    else dbSQL.Update(SetQueryInterp(specimenValidityInterp, dbSQL, "Update drugspecimeninterp ", false));
                                }
                                UpdatePersistent(dto_);
                            }
                            else return false;
                            break;
					}
					return true;
				}
			}
			catch (Exception e)
			{
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "SpecimenValidityModel-InsertOrUpdate", e.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "SpecimenValidityModel-InsertOrUpdate, " + e.Message;
                return false;
			}
		}

		/// <summary>
		/// The index is resolved through the cache. If it is not cached, dto is null, reading
		/// dto.dsv_idx throws, and the exception is logged and stored in Status. Ranges are deleted
		/// before their parent record, then the cached instance is removed.
		/// </summary>
		public static void Delete(int idx)
		{
			try
			{
                Status = new DataBaseStatus();
                SpecimenValidityDto dto = FromId(idx);
				using (MySqlClientProxy dbSQL = new MySqlClientProxy())
				{
                    dbSQL.Delete("Delete From drugspecimeninterp Where dsvi_dsv_idx = " + dbSQL.SetAndAdd("@Idx", dto.dsv_idx, dbSQL));
                    dbSQL.Delete("Delete From drugspecimenvalidity Where dsv_idx = " + dbSQL.SetAndAdd("@Idx", dto.dsv_idx, dbSQL));
                    DeletePersistent(dto);
				}
			}
			catch (Exception e)
			{
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "SpecimenValidityModel-Delete", e.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "SpecimenValidityModel-InserDeletetOrUpdate, " + e.Message;
            }
		}

		/// <summary>
		/// The same proxy builds the parent statement and each range statement in turn, so every
		/// builder calls ClearParameters before adding its own values. With fNew false the result
		/// reads "Update drugspecimenvalidity  set dsv_rsid = …" followed by " Where dsv_idx = …".
		/// With fNew true the WHERE clause is left off and an insert is produced.
		/// </summary>
		private static string SetQuery(SpecimenValidityDto Dto_, MySqlClientProxy dbSQL, string sQuery, bool fNew)
		{
			dbSQL.ClearParameters();
            sQuery += " set dsv_rsid = " + dbSQL.SetAndAdd("@Rsid", Dto_.dsv_rsid, dbSQL);

            if (!fNew) sQuery += " Where dsv_idx = " + dbSQL.SetAndAdd("@Idx", Dto_.dsv_idx, dbSQL);

			return sQuery;
		}

        /// <summary>
        /// Writes the parent index, the low and high bounds and the comment. An update is keyed on
        /// dsvi_idx, so that index must be set whenever fNew is false.
        /// </summary>
        private static string SetQueryInterp(SpecimenValidityInterp Dto_, MySqlClientProxy dbSQL, string sQuery, bool fNew)
        {
            dbSQL.ClearParameters();
            sQuery += " set dsvi_dsv_idx = " + dbSQL.SetAndAdd("@DsvIdx", Dto_.dsvi_dsv_idx, dbSQL);
            sQuery += " ,dsvi_rnglow = " + dbSQL.SetAndAdd("@Rnglow", Dto_.dsvi_rnglow, dbSQL);
            sQuery += " ,dsvi_rnghigh = " + dbSQL.SetAndAdd("@Rnghigh", Dto_.dsvi_rnghigh, dbSQL);
            sQuery += " ,dsvi_comment = " + dbSQL.SetAndAdd("@Comment", Dto_.dsvi_comment, dbSQL);

            if (!fNew) sQuery += " Where dsvi_idx = " + dbSQL.SetAndAdd("@IDX", Dto_.dsvi_idx, dbSQL);

            return sQuery;
        }
        /// <summary>
        /// Every change to the cache goes through here or through DeletePersistent, so each add,
        /// update or delete broadcasts kvPersistent.SpecimenValidity exactly once.
        /// </summary>
        private static void AddPersistent(SpecimenValidityDto dto_)
        {
            Persistent.Add(dto_);
            PersistentBroadcast.Broadcast(kvPersistent.SpecimenValidity);
        }
        /// <summary>
        /// Removes the instance that Delete obtained from FromId, so it removes the object that is
        /// actually in the list.
        /// </summary>
        private static void DeletePersistent(SpecimenValidityDto dto_)
        {
            Persistent.Remove(dto_);
            PersistentBroadcast.Broadcast(kvPersistent.SpecimenValidity);
        }
        /// <summary>
        /// Replaces the cached record with the same dsv_idx and broadcasts through AddPersistent.
        /// The new entry goes to the end of the list instead of taking the old position.
        /// </summary>
        private static void UpdatePersistent(SpecimenValidityDto dto_)
        {
            // If the record is not in the cache, FindIndex gives -1 and nothing is removed.
            int index = Persistent.FindIndex(i => i.dsv_idx == dto_.dsv_idx);
            if (index >= 0) Persistent.RemoveAt(index);
            AddPersistent(dto_);
        }

        private static DateTime DbLastModified = DateTime.MinValue;
        /// <summary>
        /// A public static list shared by all callers, replaced with a new list when ReadPersistent
        /// finds rows.
        /// </summary>
        public static List<SpecimenValidityDto> Persistent = new List<SpecimenValidityDto>();
        /// <summary>
        /// Replaced at the start of each database call, so it describes only the most recent
        /// ReadPersistent, InsertOrUpdate or Delete.
        /// </summary>
        public static DataBaseStatus Status = new DataBaseStatus();
    }
    public class StatusLineDto
    {
        public int? sl_idx { get; set; }
        public string sl_name { get; set; }
        public string sl_text { get; set; }
        public string sl_dialog { get; set; }
        public string sl_dialogtype { get; set; }
        public int? facility { get; set; }
        public eStatus Status { get; set; }
    }
    public static class StatusLineModelExtensions
    {
        /// <summary>
        /// Creates one DTO per row, each marked Idle so that InsertOrUpdate treats it as unchanged.
        /// </summary>
        public static void init(this StatusLineModel model, DataTable dt_)
        {
            foreach (DataRow row in dt_.Rows)
            {
                StatusLineDto dto = new StatusLineDto()
                {
                    sl_idx = row.ToInt("sl_idx"),
                    sl_name = row.ToDbString("sl_name"),
                    sl_dialog = row.ToDbString("sl_dialog"),
                    sl_dialogtype = row.ToDbString("sl_dialogtype"),
                    sl_text = row.ToDbString("sl_text"),
                    facility = row.ToInt("facility"),
                    Status = eStatus.Idle
                };
                model.lDto.Add(dto);
            }
        }
    }
    public class StatusLineModel
    {
        /// <summary>
        /// Unlike the specimen reader, an empty table replaces the cache with an empty list. On
        /// failure it logs the error and returns an empty list, leaving Persistent unchanged.
        /// </summary>
        public static List<StatusLineDto> ReadPersistent()
        {
            try
            {
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    StatusLineModel model = new StatusLineModel();
                    DataTable dt = dbSQL.DtQuery("Select * from statusline ");

                    if (dt.Rows.Count > 0) model.init(dt);
                    Persistent = model.lDto.ToList();
                    return Persistent;
                }
            }
            catch (Exception e)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "GroupModel-Persistent", e.Message);
                return new List<StatusLineDto>();
            }
        }
        /// <summary>
        /// Matches facility exactly, so passing null returns only lines whose facility is null, not
        /// every line.
        /// </summary>
        public static List<StatusLineDto> ReadAll(int? facility_) => Persistent.FindAll(p => p.facility == facility_);
        /// <summary>
        /// Returns the first line with an exact, case-sensitive name match in that facility, or
        /// null if none matches.
        /// </summary>
        public static StatusLineDto FromName(string name_, int? facility_) => Persistent.Find(p => (p.sl_name == name_) && p.facility == facility_);
        /// <summary>
        /// Only eCreated writes anything; Modified and every other status return true without
        /// touching the database. A new row is not added to Persistent here and appears only after
        /// the next ReadPersistent.
        /// </summary>
        public static bool InsertOrUpdate(StatusLineDto Dto_)
        {
            try
            {
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    switch (Dto_.Status)
                    {
                        case eStatus.eCreated:
                            {
                                string sQuery = "Insert Into statusline ";
                                sQuery += " Set sl_name = " + dbSQL.SetAndAdd("@xGUID", Dto_.sl_name, dbSQL);
                                sQuery += " ,sl_text = " + dbSQL.SetAndAdd("@xName", Dto_.sl_text, dbSQL);
                                sQuery += " ,sl_dialog = " + dbSQL.SetAndAdd("@xCode", Dto_.sl_dialog, dbSQL);
                                sQuery += " ,sl_dialogtype = " + dbSQL.SetAndAdd("@xDTcreated", Dto_.sl_dialogtype, dbSQL);
                                sQuery += " ,facility = " + dbSQL.SetAndAdd("@xLabelPrinter", Dto_.facility, dbSQL);

                                Dto_.sl_idx = dbSQL.Insert(sQuery);
                                // An index below 1 means the insert failed, and the DTO keeps its
                                // eCreated status.
                                if (Dto_.sl_idx < 1) return false;

                                Dto_.Status = eStatus.Idle;
                                break;
                            }

                        case eStatus.Modified:
                            break;

                        default:
                            break;
                    }
                    return true;
                }
            }
            catch (Exception e)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "GroupModel-Persistent", e.Message);
                return false;
            }
        }
        public StatusLineDto Dto { get; set; }
        public List<StatusLineDto> lDto { get; set; } = new List<StatusLineDto>() { };
        /// <summary>
        /// A static cache shared by every caller and replaced on each successful ReadPersistent.
        /// </summary>
        public static List<StatusLineDto> Persistent = new List<StatusLineDto>();
    }
    /// <summary>
    /// Constants whose values are the literal parameter key strings, so editing a value changes the
    /// key text everywhere the constant is used.
    /// </summary>
    public class eSysParamKeys
    {
        public const string SYSPRINTER = "Printer";
        public const string SYSDATEFORMAT = "DateFormat";
        public const string SYSTIMEFORMAT = "TimeFormat";
        public const string SYSLOGO = "Logo";
        public const string SYSUPDATECHECK = "UpdateCheck";
        public const string SYSBACKUPCHECK = "BackupCheck";
        public const string SYSDEFAULTPO = "DefaultPO";
        public const string SYSCOLLECTALL = "CollectAll";
        public const string SYSREQUIREDFIELD = "Required";
        public const string SYSSELECTEDFIELD = "Selected";
        public const string SYSREPORTOPTIONS = "ReportOption";
        public const string SYSUSEVISIT = "UseVisit";
        public const string SYSUSEPM = "UsePM";
        public const string SYSUSEREFRNG = "UseRefRng";
        public const string SYSREPORTCRITICALFLAGS = "CriticalFlag";
        public const string SYSREPORTABNORMALFLAGS = "AbnormalFlag";
        public const string SYSBASEFOOTER = "BaseFooter";
        public const string SYSBASEINCLUDE = "BaseInc";
        public const string SYSTHFOOTER = "ThFooter";
        public const string SYSTHINCLUDE = "ThInc";
        public const string SYSDRUGFOOTER = "DrugFooter";
        public const string SYSDRUGINCLUDE = "DrugInc";
        public const string SYSSENDTFOOTER = "SendFooter";
        public const string SYSSIGNATUREFOOTER = "SigFooter";
        public const string SYSSIGNATUREINCLUDE = "SigInc";
        public const string SYSBASEREPORT = "BaseReport";
        public const string SYSUSEMEDCARRYFORWARD = "MedForward";
        public const string SYSREPORTSCREENFLAGS = "ScreenFlags";
        public const string SYSREPORTPRACTICE = "PracticeAddr";
        public const string SYSREPORTREVIEW = "ReportReview";
        public const string SYSINSCARRYFORWARD = "InsForward";
        public const string SYSLOCSPECIFIC = "LocFacilityS";
        public const string SYSREQMEDICATION = "MedRequire";
        public const string SYSCONSISTONSCREEN = "Consitentonscreen";
        public const string SYSOUTPUTSUMMARY = "SummaryIfConfirm";
        public const string SYSREQUIREICD = "RequireIcd";
        public const string SYSENABLEMEDICALNECESSITY = "EnableMedicalNec";
        public const string SYSREQUIRESCAN = "RequireScan";
    }
    /// <summary>
    /// Holds one parameter whose value may sit in the bool, decimal, int or string field. A new
    /// instance starts as eCreated with empty strings and null numbers.
    /// </summary>
    public class SysParamDto
    {
        public int? sys_id { get; set; } = null;
        public bool sys_bool { get; set; } = false;
        public decimal? sys_decimal { get; set; } = null;
        public int? sys_int { get; set; } = null;
        public string sys_string { get; set; } = String.Empty;
        public string sys_field { get; set; } = String.Empty;
        public string sys_key { get; set; } = String.Empty;
        public int? sys_type { get; set; } = null;
        public int? facility { get; set; } = null;
        public eStatus Status { get; set; } = eStatus.eCreated;
        public DateTime lastmodified { get; set; } = DateTime.MinValue;
        public string FacilityName { get; set; } = String.Empty;
        public string FacilityCity { get; set; } = String.Empty;
        public string FacilityState { get; set; } = String.Empty;

        public SysParamDto() { }

        /// <summary>
        /// Copies from the argument, not from this instance. Status is not copied, so the clone
        /// starts as eCreated even when other is Idle.
        /// </summary>
        public SysParamDto Clone(SysParamDto other)
        {
            return new SysParamDto()
            {
                sys_bool = other.sys_bool,
                sys_decimal = other.sys_decimal,
                sys_int = other.sys_int,
                sys_id = other.sys_id,
                sys_field = other.sys_field,
                sys_key = other.sys_key,
                sys_string = other.sys_string,
                sys_type = other.sys_type,
                facility = other.facility,
                lastmodified = other.lastmodified,
                FacilityCity = other.FacilityCity,
                FacilityName = other.FacilityName,
                FacilityState = other.FacilityState
            };
        }
    }
    public static class SysParamsModelExtensions
    {

        /// <summary>
        /// The facility is looked up for every row before the DTO is built. model_.Dto is
        /// overwritten on each row, so after the loop it holds the last row, while lDto holds them
        /// all. When FacilityModel.FromId returns null, the three facility fields keep their
        /// empty-string defaults.
        /// </summary>
        public static void Init(this SysParamsModel model_, DataTable dt_)
        {
            foreach (DataRow row in dt_.Rows)
            {
                FacilityDto Facility = FacilityModel.FromId(row.ToInt("facility"));
                model_.Dto = new SysParamDto()
                {
                    sys_id = row.ToInt("sys_id"),
                    sys_bool = row.ToBool("sys_bool"),
                    sys_decimal = row.ToDecimal("sys_decimal"),
                    sys_int = row.ToInt("sys_int"),
                    sys_string = row.ToDbString("sys_string"),
                    sys_field = row.ToDbString("sys_field"),
                    sys_key = row.ToDbString("sys_key"),
                    sys_type = row.ToInt("sys_type"),
                    lastmodified = row.DbToDateTime("lastmodified"),
                    facility = row.ToInt("facility"),
                    Status = eStatus.Idle
                };
                if(Facility != null)
                {
                    model_.Dto.FacilityName = Facility.fname;
                    model_.Dto.FacilityCity = Facility.fcity;
                    model_.Dto.FacilityState = Facility.fstate;
                }
                model_.lDto.Add(model_.Dto);
            }
        }
    }
}
