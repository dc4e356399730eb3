/*
 * Keeps a process-wide list, Persistent, of insurance companies read from the insurance table, and
 * serves lookups, combobox options and a DataTable view from it. ReadPersistent must run before
 * any lookup can find anything, and each lookup scans the list in order. InsertOrUpdate writes one
 * DTO with a parameterized Insert or Update built by SetQuery, then adds or replaces the cached
 * entry and broadcasts the change. Database failures are logged and recorded in the shared Status
 * instead of being thrown.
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
    public class InsuranceCompanyModel
    {
        public static InsuranceCompanyModel Create() =>  new InsuranceCompanyModel();

        /// <summary>
        /// Matches on ins_name alone with ordinal, case-sensitive string equality, so "Acme" and
        /// "acme" count as different; a null dto_ throws when the lambda runs.
        /// </summary>
        public static bool Exists(InsuranceCompanyDto dto_)
        {
            var match = Persistent.Find(i => i.ins_name == dto_.ins_name);
            if (match is null) return false; else return true;
        }

        /// <summary>
        /// Maps the rows of any caller-supplied query through Init into a new model's lDto and
        /// leaves the shared cache untouched.
        /// </summary>
        public static InsuranceCompanyModel FromQuery(MySqlClientProxy dbSQL_, string query_)
        {
			var model = new InsuranceCompanyModel();

            DataTable dt = dbSQL_.DtQuery(query_);
            model.Init(dt);       // extension in xLab.Common
            return model;
        }

        public InsuranceCompanyDto Dto { get; set; }

        /// <summary>
        /// Filled only by Init, which appends and never clears.
        /// </summary>
        public List<InsuranceCompanyDto> lDto = [];

        /// <summary>
        /// After Reset every From* lookup returns null until ReadPersistent loads the table again.
        /// </summary>
        public static void Reset()
        {
            DbLastModified = DateTime.MinValue;
            Persistent.Clear();
        }

        /// <summary>
        /// After a load this holds the newest lastmodified value, and it stays MinValue when the
        /// table is empty.
        /// </summary>
        static DateTime DbLastModified = DateTime.MinValue;
        public static List<InsuranceCompanyDto> Persistent = [];

        public static DataBaseStatus Status = new();

        public static List<InsuranceCompanyDto> ReadPersistent()
        {
            try
            {
				// A fresh Status on each load clears any error left by an earlier load or save.
				Status = new DataBaseStatus();

                using MySqlClientProxy dbSQL = new();

				var model = new InsuranceCompanyModel();

                DbLastModified = DateTime.MinValue;

                const string SELECT_QUERY = @"
Select * from insurance
Order By ins_name
";
                DataTable dt = dbSQL.DtQuery(SELECT_QUERY);
                if (dt.Rows.Count > 0)
                {
                    // MAX over a column that is null in every row yields DBNull, in which case the
                    // current time is used instead.
                    var maxDt = dt.Compute("MAX(lastmodified)", null);
                    DbLastModified = maxDt == DBNull.Value ? DateTime.Now : (DateTime)maxDt;
                    model.Init(dt);
                }

                // A new list replaces Persistent rather than refilling it, so a list reference
                // obtained earlier from Read keeps the old rows.
                Persistent = [.. model.lDto];
                return Persistent;
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "InsuranceCompanyModel-Persistent", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "InsuranceCompanyModel-Persistent, " + ex.Message;
                // Here Persistent has not been reassigned, so the cache keeps its previous
                // contents while the caller gets an empty list.
                return [];
            }
        }

        public static List<InsuranceCompanyDto> Read()
        {
            // Returns the live cached list, not a copy, so changes the caller makes show up in
            // every later lookup.
            return Persistent;
        }

        public static InsuranceCompanyDto FromDataRow(DataRow dr)
        {
            // Gives the cached object whose ins_id equals the row's, or null when none matches,
            // rather than building one from the row.
            return Persistent.Find(p => p.ins_id == dr.ToInt("ins_id", true));
        }

        /// <summary>
        /// Make combobox options
        /// </summary>
        public static xWidgets.ExCb MakeCbOptions(int? facility = null, string DisplayMember = "", string DropDownColumns = "", string DropDownColumnsHeaders = "", List<InsuranceCompanyDto> opts = null)
        {
            // The facility argument is not used; with FacilityCol empty and FacilityId null,
            // insurance options carry no facility filter.
            var cbOpts = new xWidgets.ExCb
            {
				DisplayMember = "ins_name",
				ValueMember = "ins_id",
				DropDownColumns = "ins_carriercode,ins_name,ins_city,ins_state",
				DropDownColumnsHeaders = "CarrierCode\r\nCompany\r\nCity\r\nState",
				FacilityCol = string.Empty,
				FacilityId = null
            };

			// With no explicit options, Opts holds only the Select id (-2); given options, each
			// DTO's ins_id goes into Opts, and a null ins_id makes the (int) cast throw
			// InvalidOperationException.
			if (opts == null)
            {
				cbOpts.Opts = new List<int>{ (int)InsuranceCompanyDto.Select.ins_id };
				cbOpts.Bs = xWidgets.ModelBs.MakeBs<InsuranceCompanyDto>(Persistent, [InsuranceCompanyDto.Select]);
            }
            else
            {
				List<int> ids = [];
				foreach (InsuranceCompanyDto dto in opts)
					ids.Add((int)dto.ins_id);

				cbOpts.Opts = ids;
				cbOpts.Bs = xWidgets.ModelBs.MakeBs<InsuranceCompanyDto>(Persistent, opts);
			}

			// Caller values replace the defaults only when they are non-empty, so passing "" keeps
			// the built-in columns and headers.
			if (!string.IsNullOrEmpty(DisplayMember)) cbOpts.DisplayMember = DisplayMember;
			if (!string.IsNullOrEmpty(DropDownColumns)) cbOpts.DropDownColumns = DropDownColumns;
            if (!string.IsNullOrEmpty(DropDownColumnsHeaders)) cbOpts.DropDownColumnsHeaders = DropDownColumnsHeaders;

			return cbOpts;
        }

        /// <summary>
        /// Returns the first cached match or null.
        /// </summary>
        public static InsuranceCompanyDto FromName(string name_)
        {
            return Persistent.Find(i => i.ins_name == name_);
        }

        public static InsuranceCompanyDto FromId(int? Id_)
        {
            return Persistent.Find(i => i.ins_id == Id_);
        }

        public static InsuranceCompanyDto FromCarrierCode(string cc)
        {
            return Persistent.Find(p => p.ins_carriercode == cc);
        }

        public static DataTable ToDataTable(string name = "")
        {
            return Persistent.ToDataTable(name);
        }

        public static bool InsertOrUpdate(InsuranceCompanyDto dto_)
        {
			try
            {
				using MySqlClientProxy dbSQL = new();

                // Any status other than New or Edited writes nothing and still returns true.
                switch (dto_.Status)
                {
                    case eStatus.New:
						// The id returned by Insert is stored on the DTO; a negative id throws,
						// the catch below logs it and returns false, and the DTO stays New.
						dto_.ins_id = dbSQL.Insert(SetQuery(dto_, "Insert Into insurance ", dbSQL, true));
						if (dto_.ins_id < 0)
							throw new Exception("Failed to Insert: " + dto_.ins_name);

						AddPersistent(dto_);
						dto_.Status = eStatus.Persistent;
                        break;
                    case eStatus.Edited:
						if (!dbSQL.Update(SetQuery(dto_, "Update insurance ", dbSQL, false)))
                            throw new Exception("Failed to Update: " + dto_.ins_name);

						// UpdatePersistent needs the ins_id to be cached already; if it is not,
						// RemoveAt(-1) throws after the row is already updated in the database,
						// and the method returns false.
						UpdatePersistent(dto_);
						dto_.Status = eStatus.Persistent;
                        break;
                }

				return true;
			}
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "ClientModel-InsertOrUpdate", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "ClientModel- InsertOrUpdate, " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Builds a MySQL "INSERT ... SET" or "UPDATE ... SET" statement with each value passed
        /// through SetAndAdd under its own named parameter. lastmodified is always set to the
        /// current time, ins_contact is never written, and the Where on ins_id is added only for
        /// updates.
        /// </summary>
        static string SetQuery(InsuranceCompanyDto Dto_, string sQuery, MySqlClientProxy dbSQL, bool fNew)
        {
			sQuery += " Set ins_name = " + dbSQL.SetAndAdd("@Name", Dto_.ins_name, dbSQL, eStringAfiOptions.None);
			sQuery += " ,ins_addr1 = " + dbSQL.SetAndAdd("@Addr1", Dto_.ins_addr1, dbSQL, eStringAfiOptions.None);
			sQuery += " ,ins_addr2 = " + dbSQL.SetAndAdd("@Addr2", Dto_.ins_addr2, dbSQL, eStringAfiOptions.None);
			sQuery += " ,ins_city = " + dbSQL.SetAndAdd("@City", Dto_.ins_city, dbSQL, eStringAfiOptions.None);
			sQuery += " ,ins_state = " + dbSQL.SetAndAdd("@State", Dto_.ins_state, dbSQL, eStringAfiOptions.None);
			sQuery += " ,ins_zip = " + dbSQL.SetAndAdd("@Zip", Dto_.ins_zip, dbSQL, eStringAfiOptions.None);
			sQuery += " ,ins_phone = " + dbSQL.SetAndAdd("@Phone", Dto_.ins_phone, dbSQL, eStringAfiOptions.None);
			sQuery += " ,ins_fax = " + dbSQL.SetAndAdd("@Fax", Dto_.ins_fax, dbSQL, eStringAfiOptions.None);
			sQuery += " ,ins_billtype = " + dbSQL.SetAndAdd("@Billtype", Dto_.ins_billtype, dbSQL, eStringAfiOptions.None);
			sQuery += " ,ins_carriercode = " + dbSQL.SetAndAdd("@CarrierCode", Dto_.ins_carriercode, dbSQL, eStringAfiOptions.None);
            sQuery += " ,lastmodified = " + dbSQL.SetAndAdd("@xLastModified", DateTime.Now, dbSQL, eStringAfiOptions.None);

			if (!fNew)
            {
				sQuery += " Where ins_id = " + dbSQL.SetAndAdd("@xIDX", Dto_.ins_id, dbSQL, eStringAfiOptions.None);
            }

            return sQuery;
        }

        /// <summary>
        /// Appending puts new and edited entries at the end, so the list is no longer in the
        /// ins_name order produced by ReadPersistent.
        /// </summary>
        static void AddPersistent(InsuranceCompanyDto dto_)
        {
            Persistent.Add(dto_);
			PersistentBroadcast.Broadcast(kvPersistent.insurance);
        }

		static void DeletePersistent(InsuranceCompanyDto dto_)
		{
			// List.Remove uses this type's IEquatable Equals, so it removes the first entry with
			// the same name and address, which need not be the same instance.
			Persistent.Remove(dto_);
			PersistentBroadcast.Broadcast(kvPersistent.insurance);
		}

		static void UpdatePersistent(InsuranceCompanyDto dto_)
		{
			// Replaces by ins_id; the edited DTO moves to the end of the list through
			// AddPersistent.
			var i = Persistent.FindIndex(i => i.ins_id == dto_.ins_id);
			Persistent.RemoveAt(i);
			AddPersistent(dto_);
		}
	}
}
