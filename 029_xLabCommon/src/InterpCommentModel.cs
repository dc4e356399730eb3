/*
 * Keeps a process-wide cache of the interpcomments table with the same load, lookup and combobox
 * pattern as the insurance model. It adds filtering by result id and facility, and builds comment
 * text for a patient through Functions. InsertOrUpdate also handles deletes, keeps the cache
 * sorted by name after adds and edits, and returns nothing: failures show only in the shared
 * Status or in the DTO keeping its old status.
 */
using System;
using System.Collections.Generic;
using System.Data;
using MySqlClient;
using static xLab.Common.QSCommonEnv;
using prineTia.Framework;
using xLab.Enums;


namespace xLab.Common
{
    public class InterpCommentModel
    {
		public static InterpCommentModel Create() => new InterpCommentModel();
        public InterpCommentDto Dto { get; set; }

        public List <InterpCommentDto> lDto = [];

		public InterpCommentModel() { }

        /// <summary>
        /// Runs any caller-supplied query and maps its rows into a new model without touching
        /// Persistent.
        /// </summary>
        public static InterpCommentModel FromQuery(MySqlClientProxy dbSQL_, string query_)
        {
			var model = new InterpCommentModel();

            DataTable dt = dbSQL_.DtQuery(query_);
            model.Init(dt);       // extension in xLab.Common
            return model;
        }

        /// <summary>
        /// Lookups return null or empty results until ReadPersistent runs again.
        /// </summary>
        public static void Reset()
        {
            DbLastModified = DateTime.MinValue;
            Persistent.Clear();
        }

        static DateTime DbLastModified = DateTime.MinValue;
        public static List<InterpCommentDto> Persistent = [];

        public static DataBaseStatus Status = new DataBaseStatus();

        public static List<InterpCommentDto> ReadPersistent()
        {
            try
            {
				Status = new DataBaseStatus();

                using MySqlClientProxy dbSQL = new();

				var model = new InterpCommentModel();

                DbLastModified = DateTime.MinValue;

                // Without an ORDER BY the cache stays in database order until the first add or
                // edit sorts it by name.
                const string SELECT_QUERY = @"Select * from interpcomments";

                DataTable dt = dbSQL.DtQuery(SELECT_QUERY);
                if (dt.Rows.Count > 0)
                {
                    // An all-null lastmodified column gives DBNull, which falls back to the
                    // current time.
                    var maxDt = dt.Compute("MAX(lastmodified)", null);
                    DbLastModified = maxDt == DBNull.Value ? DateTime.Now : (DateTime)maxDt;
                    model.Init(dt);
                }

                // Persistent gets a new list; on an exception it keeps its old contents and the
                // caller receives an empty list.
                Persistent = [.. model.lDto];
                return Persistent;
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "InterpCommentModel-Persistent", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "InterpCommentModel-Persistent, " + ex.Message;
                return [];
            }
        }

        public static InterpCommentDto FromDataRow(DataRow dr)
        {
            // Returns the cached object with the row's ic_idx, or null.
            return Persistent.Find(p => p.ic_idx == dr.ToInt("ic_idx", true));
        }

        public static xWidgets.ExCb MakeCbOptions(int? facility, string DisplayMember = "", string DropDownColumns = "", string DropDownColumnsHeaders = "", List<InterpCommentDto> opts = null)
        {
			// Unlike insurance options, these carry the facility column and the given facility id.
			var cbOpts = new xWidgets.ExCb
			{
				DisplayMember = "ic_name",
				ValueMember = "ic_idx",
				DropDownColumns = "ic_name",
				DropDownColumnsHeaders = "Name",
				FacilityCol = "ic_facility",
				FacilityId = facility
			};

            if (opts == null)
            {
                // The default option list holds only the Select id, -2.
                cbOpts.Opts =
                [
                    InterpCommentDto.Select.ic_idx.Value
                ];

                cbOpts.Bs = xWidgets.ModelBs.MakeBs<InterpCommentDto>(Persistent, [InterpCommentDto.Select]);
            }
            else
            {
				List<int> ids = [];
				// A null ic_idx in a supplied DTO makes the cast throw InvalidOperationException.
				foreach (InterpCommentDto dto in opts)
					ids.Add((int)dto.ic_idx);

				cbOpts.Opts = ids;
				cbOpts.Bs = xWidgets.ModelBs.MakeBs<InterpCommentDto>(Persistent, opts);
			}

			if (!string.IsNullOrEmpty(DisplayMember)) cbOpts.DisplayMember = DisplayMember;
			if (!string.IsNullOrEmpty(DropDownColumns)) cbOpts.DropDownColumns = DropDownColumns;
			if (!string.IsNullOrEmpty(DropDownColumnsHeaders)) cbOpts.DropDownColumnsHeaders = DropDownColumnsHeaders;

			return cbOpts;
        }

        public static InterpCommentDto FromId(int? id_)
        {
            return Persistent.Find(i => i.ic_idx == id_);
        }

        public static List<InterpCommentDto> FromResult(int? rsid_, int? facility_ = null)
        {
            // Nullable comparison treats null as equal to null. Example: rsid_ 7 with facility_
            // null returns every comment with ic_rsid 7, facility_ 2 keeps only those also in
            // facility 2, and rsid_ null matches comments whose ic_rsid is null.
            if (facility_ == null) 
                return Persistent.FindAll(i => i.ic_rsid == rsid_);
            else
                return Persistent.FindAll(i => i.ic_rsid == rsid_ && i.ic_facility == facility_);
        }

        public static InterpCommentDto FromName(string name_)
        {
            return Persistent.Find(i => i.ic_name == name_);
        }

        public static string MakeInterpComment(PatientDto patient, SampleDto sample, VisitDto visit, int rsid_)
        {
            // No facility is passed, so comments of every facility for this result go to
            // Functions.
            var lComment = FromResult(rsid_);
            if (lComment.Count == 0)
                return string.Empty;

			vFunctionArgs args;

			// The patient's facility selects the Functions context, so a null patient throws here,
			// outside any catch.
			var fn = new Functions(patient.pt_facility);
            fn.fThisPatient = patient;
            fn.fThisSample = sample;
            fn.fThisVisit = visit;

			string sInterpCmt = fn.makeIntCmt(lComment, out args);
			// Any non-empty error text discards the generated comment, and an empty string is
			// returned.
			if (args.ErrorTxt == null || args.ErrorTxt.ToString() == string.Empty)
            {
                return sInterpCmt;
            }
            else
                return string.Empty;
        }

        public static void InsertOrUpdate(InterpCommentDto dto_)
        {
			try
            {
				using MySqlClientProxy dbSQL = new();

                // Success shows only as Status becoming Persistent; a failed insert, update or
                // delete leaves the DTO and the cache unchanged and records no error.
                switch (dto_.Status)
                {
                    case eStatus.New:
						// The timestamp is set before the query is built, so the saved row and the
						// cached DTO carry the same value.
						dto_.lastmodified = DateTime.Now;
						dto_.ic_idx = dbSQL.Insert(setQuery(dto_, dbSQL, "Insert Into interpcomments ", true));
                        // Only a positive id counts as a successful insert here.
                        if (dto_.ic_idx > 0)
                        {
							dto_.Status = eStatus.Persistent;
							AddPersistent(dto_);
                        }

						break;
                    case eStatus.Edited:
						dto_.lastmodified = DateTime.Now;
						if (dbSQL.Update(setQuery(dto_, dbSQL, "Update interpcomments ", false)))
                        {
							dto_.Status = eStatus.Persistent;
							UpdatePersistent(dto_);
						}

                        break;
                    case eStatus.Delete:
						// Remove on a type with reference equality drops only this very instance,
						// so the DTO passed in must be the cached object.
						if (dbSQL.Delete($"Delete From interpcomments Where ic_idx={dto_.ic_idx}"))
							DeletePersistent(dto_);
						
                        break;
                }
			}
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "InterpCommentModel-InsertOrUpdate", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "InterpCommentModel-InsertOrUpdate, " + ex.Message;
            }
        }

        static void AddPersistent(InterpCommentDto dto_)
        {
            Persistent.Add(dto_);
            // Sorting uses culture-sensitive CompareTo, and a null ic_name in any entry throws
            // NullReferenceException.
            Persistent.Sort((x, y) => x.ic_name.CompareTo(y.ic_name));
            PersistentBroadcast.Broadcast(kvPersistent.interpcomment);

        }

        static void DeletePersistent(InterpCommentDto dto_)
        {
            Persistent.Remove(dto_);
            PersistentBroadcast.Broadcast(kvPersistent.interpcomment);
        }

        static void UpdatePersistent(InterpCommentDto dto_)
        {
            // An ic_idx missing from the cache gives -1, so RemoveAt throws; the catch in
            // InsertOrUpdate logs it after the database update has already succeeded.
            var i = Persistent.FindIndex(i => i.ic_idx == dto_.ic_idx);
            Persistent.RemoveAt(i);
            AddPersistent(dto_);
        }

        static string setQuery(InterpCommentDto Dto, MySqlClientProxy dbSQL, string sQuery, bool fNew)
        {
            // Clearing first stops parameters left on this proxy by an earlier statement from
            // being sent with this one.
            dbSQL.ClearParameters();

            sQuery += " Set ic_script = " + dbSQL.SetAndAdd("@Script", Dto.ic_script, dbSQL, eStringAfiOptions.None);
            sQuery += " ,ic_name =  " + dbSQL.SetAndAdd("@Name", Dto.ic_name, dbSQL, eStringAfiOptions.None);
            sQuery += " ,ic_text =  " + dbSQL.SetAndAdd("@Text", Dto.ic_text, dbSQL, eStringAfiOptions.None);
            sQuery += " ,ic_rsid =  " + dbSQL.SetAndAdd("@Rsid", Dto.ic_rsid, dbSQL, eStringAfiOptions.None);
            sQuery += " ,ic_facility =  " + dbSQL.SetAndAdd("@Facility", Dto.ic_facility, dbSQL, eStringAfiOptions.None);
            sQuery += " ,lastmodified =  " + dbSQL.SetAndAdd("@DTlastmodified", Dto.lastmodified, dbSQL, eStringAfiOptions.None);

            // Only updates get the Where on ic_idx; inserts use the "INSERT ... SET" form with no
            // key.
            if (fNew == false)
            {
                sQuery += " Where ic_idx = " + dbSQL.SetAndAdd("@IDX", Dto.ic_idx, dbSQL, eStringAfiOptions.None);
            }

            return sQuery;
        }
    }
}
