/*
 * Keeps a static in-memory cache of location rows (Persistent), sorted by loc_name, and answers
 * most lookups by id, code, guid or facility from it. ReadPersistent fills the cache, so
 * cache-only lookups find nothing until it has run. FromId falls back to a one-row query when the
 * id is not cached. The facility helpers follow a facility's facilityToClient links to collect its
 * client facilities' locations, and two builders wrap that list in an ExCb combo description.
 * InsertOrUpdate writes a location according to its Status, then adds, replaces or removes it in
 * the cache and broadcasts a Facilities change; failures are logged and recorded in the shared
 * static Status.
 */
using MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using prineTia.Framework;
using xLab.Enums;
using xWidgets;

namespace xLab.Common
{
  public class LocationModel
  {
    /// <summary>
    /// Dto is filled by the single-row Init(DataRow), which AddLocations uses; lDto is filled by
    /// the table Init, which FromQuery, FromId and ReadPersistent use.
    /// </summary>
    public LocationDto Dto { get; set; } = null;
    public List<LocationDto> lDto { get; set; } = new List<LocationDto>();
    /// <summary>
    /// One cache shared by all callers. ReadPersistent replaces it wholesale, while AddPersistent,
    /// UpdatePersistent and DeletePersistent change it in place. ReadLocations for a super user
    /// returns this same list object.
    /// </summary>
    public static List<LocationDto> Persistent = new List<LocationDto>();
    /// <summary>
    /// ReadPersistent and InsertOrUpdate start it fresh. FromId only sets it on error and never
    /// resets it.
    /// </summary>
    public static DataBaseStatus Status = new DataBaseStatus();
    /// <summary>
    /// Lower bound for the lastModified filter in ReadPersistent. It is reset to MinValue before
    /// each read, so every row matches, and afterwards it holds the newest lastModified read.
    /// </summary>
    static DateTime DbLastModified = DateTime.MinValue;

    /// <summary>
    /// Runs the given query and maps the whole table into lDto; the cache is neither read nor
    /// changed.
    /// </summary>
    public static LocationModel FromQuery(MySqlClientProxy dbSQL_, string query_)
    {
      LocationModel model = new LocationModel();
      DataTable dt = dbSQL_.DtQuery(query_);
      model.Init(dt);
      return model;
    }
    /// <summary>
    /// Only the row's loc_id is used; the result is the cached entry with that id, or null when it
    /// is not cached.
    /// </summary>
    public static LocationDto FromDataRow(DataRow dr)
    {
      int? locID = dr.ToInt("loc_id", true);
      return LocationModel.Persistent.Find(p => p.loc_id == locID);
    }
    /// <summary>
    /// Only locations belonging to the facility's client facilities are collected, not the
    /// facility's own; a client listed twice adds its locations twice.
    /// </summary>
    public static List<LocationDto> FromParentFacility(int? parentFacility_)
    {
      // FacilityModel.FromId returning null yields an empty list.
      FacilityDto fac = FacilityModel.FromId(parentFacility_);
      List<LocationDto> list = new List<LocationDto>();
      if (fac == null) return list;

      foreach (FacilityToClientDto f in fac.facilityToClient)
      {
        List<LocationDto> ll = Persistent.FindAll(l => l.loc_facility == f.client);
        list.AddRange(ll);
      }
      return list;
    }
    /// <summary>
    /// When no facility is found, every cached location is offered. Otherwise only the locations of
    /// the facility's clients are offered.
    /// </summary>
    public static ExCb LocationsByRunFacility(int? runFacility, List<LocationDto> opts = null)
    {
      ExCb rv = new ExCb
      {
        DisplayMember = "LocationName",
        ValueMember = "loc_id",
        DropDownColumns = "LocationCode,LocationName",
        DropDownColumnsHeaders = "Code\r\nName",
        FacilityCol = "loc_facility",
        FacilityId = runFacility,
        Opts = new List<int> { LocationDto.Select.loc_id.Value }

      };
      FacilityDto fac = FacilityModel.FromId(runFacility);
      List<LocationDto> l = new List<LocationDto>();

      if (fac == null)
        l.AddRange(Persistent);
      else
      {
        foreach (FacilityToClientDto f in fac.facilityToClient)
        {
          List<LocationDto> ll = Persistent.FindAll(p => p.loc_facility == f.client);
          l.AddRange(ll);
        }
      }
      // Opts receives the loc_id of each option row, the Select row by default; an option whose
      // loc_id is null makes .Value throw.
      if (opts == null)
      {
        rv.Opts = new List<int> { LocationDto.Select.loc_id.Value };
        rv.Bs = xWidgets.ModelBs.MakeBs<LocationDto>(l, new List<LocationDto> { LocationDto.Select});
      }
      else
      {
        List<int> rvOpts = new List<int>();
        foreach (LocationDto dto in opts)
        {
          rvOpts.Add(dto.loc_id.Value);
        }
        rv.Opts = rvOpts;
        rv.Bs = xWidgets.ModelBs.MakeBs<LocationDto>(l, opts);
      }
      return rv;

    }
    /// <summary>
    /// Unlike LocationsByRunFacility, a null runFacility means all locations: the cache, or the
    /// ReturnLocationByFacility(0) procedure when fUseView is set. A given facility contributes its
    /// own first cached location ahead of its clients' locations. Any exception, including a
    /// facility id FacilityModel cannot find (facility.fid on null), is swallowed, and rv comes
    /// back with its defaults and without Bs assigned here.
    /// </summary>
    public static ExCb MakeCbOptions(int? runFacility, string DisplayMember = "", string DropDownColumns = "", string DropDownColumnsHeaders = "", List<LocationDto> opts = null, bool fUseView = false)
    {
      ExCb rv = new ExCb
      {
        DisplayMember = "LocationName",
        ValueMember = "loc_id",
        DropDownColumns = "LocationCode,LocationName",
        DropDownColumnsHeaders = "Code\r\nName",
        FacilityCol = "loc_facility",
        FacilityId = runFacility,
        Opts = new List<int> { LocationDto.Select.loc_id.Value }

      };
      try
      {
        using (MySqlClientProxy dbSQL = new MySqlClientProxy())
        {
          List<LocationDto> l = new List<LocationDto>();
          string query = string.Empty;
          if (runFacility.HasValue == false)
          {
            if (fUseView)
            {
              query = "CALL ReturnLocationByFacility(0)";
              l = dbSQL.DtQuery(query).ConvertToList<LocationDto>();
            }
            else
              l = Persistent;
          }
          else
          {
            FacilityDto facility = FacilityModel.FromId(runFacility);
            // Find returns only the first cached location of the facility itself; any others it
            // has are not added.
            LocationDto itemSelf = LocationModel.Persistent.Find(loc => loc.loc_facility == facility.fid);
            if (itemSelf != null)
              l.Add(itemSelf);
            foreach (FacilityToClientDto fac in facility.facilityToClient)
            {
              List<LocationDto> ll = Persistent.FindAll(loc => loc.loc_facility == fac.client);
              l.AddRange(ll);
            }
          }
          if (opts == null)
          {
            rv.Opts = new List<int> { LocationDto.Select.loc_id.Value };
            rv.Bs = xWidgets.ModelBs.MakeBs<LocationDto>(l, new List<LocationDto> { LocationDto.Select });
          }
          else
          {
            List<int> rvOpts = new List<int>();
            foreach (LocationDto dto in opts)
            {
              rvOpts.Add(dto.loc_id.Value);
            }
            rv.Opts = rvOpts;
            rv.Bs = xWidgets.ModelBs.MakeBs<LocationDto>(l, opts);
          }

          // Non-empty arguments override the defaults set above; empty strings keep the defaults.
          if (!string.IsNullOrEmpty(DisplayMember)) rv.DisplayMember = DisplayMember;
          if (!string.IsNullOrEmpty(DropDownColumns)) rv.DropDownColumns = DropDownColumns;
          if (!string.IsNullOrEmpty(DropDownColumnsHeaders)) rv.DropDownColumnsHeaders = DropDownColumnsHeaders;

        }
      }
      catch (Exception)
      {

      }
      return rv;
    }
    /// <summary>
    /// Reloads every location ordered by loc_name into a new cache list and returns it. With no
    /// rows the cache becomes empty. On an exception it logs, sets Status to Error and restores the
    /// previous list, but returns a new empty list rather than the cache.
    /// </summary>
    public static List<LocationDto> ReadPersistent()
    {
      List<LocationDto> previous = LocationModel.Persistent;
      try
      {
        LocationModel.Status = new DataBaseStatus();
        using (MySqlClientProxy dbSQL = new MySqlClientProxy())
        {
          LocationModel model = new LocationModel();
          // The cache is replaced by an empty list before the query, so the Count check below is
          // always false. On failure the previous list is restored.
          LocationModel.Persistent = new List<LocationDto>();
          DbLastModified = DateTime.MinValue;
          if (LocationModel.Persistent.Count > 0)
            model.lDto = LocationModel.Persistent.ToList();
          dbSQL.ClearParameters();
          // With DbLastModified at MinValue, the condition is true for every row with a value, and
          // the IS NULL branch covers the rest.
          DataTable dt = dbSQL.DtQuery("Select * from locations \r\n                                        Where lastModified IS NULL OR\r\n                                        lastModified >= " + dbSQL.SetAndAdd("@lastModified", DbLastModified, dbSQL) + " Order By loc_name");
          if (dt.Rows.Count > 0)
          {
            // MAX skips nulls. If every lastModified is null the result is DBNull, and
            // DbLastModified becomes the current time instead.
            var res = dt.Compute("MAX(lastModified)", null);
            DbLastModified = (res == DBNull.Value) ? DateTime.Now : (DateTime)res;
            model.Init(dt);
          }

          // ToList hands the cache a copy, separate from model.lDto.
          LocationModel.Persistent = model.lDto.ToList();
          return LocationModel.Persistent;
        }
      }
      catch (Exception ex)
      {
        QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "LocationModel-Persistent", ex.Message);
        LocationModel.Status.Status = eDbStatus.Error;
        LocationModel.Status.Message = "LocationModel-Persistent, " + ex.Message;
        LocationModel.Persistent = previous;
        return new List<LocationDto>();
      }
    }
    /// <summary>
    /// Returns the same list instance it receives; no copy is made.
    /// </summary>
    public static List<LocationDto> Clone(List<LocationDto> other_)
    {
      return other_;
    }
    /// <summary>
    /// Checks the cache first. On a miss it queries the single row by id but does not add the
    /// result to the cache. Returns null when there is no row, or on an exception after logging and
    /// setting Status to Error.
    /// </summary>
    public static LocationDto FromId(int? Id_)
    {
      LocationDto l = LocationModel.Persistent.Find(d => d.loc_id == Id_);
      if (l == null)
      {
        try
        {
          using (MySqlClientProxy dbSQL = new MySqlClientProxy())
          {
            string sQuery = @"
SELECT
* 
FROM
locations 
WHERE
loc_id = @ID
";
            dbSQL.ClearParameters();
            dbSQL.SetAndAdd("@ID", Id_, dbSQL);
            DataTable dt = dbSQL.DtQuery(sQuery);
            if (dt.Rows.Count == 0) return null;
            else
            {
              LocationModel model = new LocationModel();
              model.Init(dt);
              return model.lDto[0];
            }
          }
        }
        catch (Exception ex)
        {
          QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "LocationModel-Persistent", ex.Message);
          LocationModel.Status.Status = eDbStatus.Error;
          LocationModel.Status.Message = "LocationModel-Persistent, " + ex.Message;
          return null;
        }
      }
      return l;
    }
    public static List<LocationDto> FromFacility(int? facility_)
    {
      return LocationModel.Persistent.FindAll(p => p.loc_facility == facility_);
    }
    /// <summary>
    /// With fRead set, the whole cache is reloaded first; if that reload fails the previous list
    /// has been restored, so the lookup still runs against it. The match on code is exact.
    /// </summary>
    public static LocationDto FromCode(string code_, bool fRead = false)
    {
      if (fRead) ReadPersistent();
      return Persistent.Find(l => l.loc_code == code_);
    }
    public static LocationDto FromGuid(string guid_, bool fRead = false)
    {
      if (fRead) ReadPersistent();
      return Persistent.Find(l => l.loc_guid == guid_);
    }
    /// <summary>
    /// A null id returns null without a lookup. FromId may reach the database on a cache miss. The
    /// city line joins as "city, ST  zip", with two spaces before the zip, e.g. "Town, ST  12345".
    /// </summary>
    public static PracticeDvo PracticeFromId(int? Id_, bool fRead = false)
    {
      if (Id_.HasValue == false)
        return null;
      LocationDto myPractice = FromId(Id_.Value);
      if (myPractice != null)
      {
        PracticeDvo p = new PracticeDvo();
        p.practice_Name = myPractice.LocationName;
        p.practice_address = myPractice.loc_addr1;
        p.practice_address2 = myPractice.loc_addr2;
        p.practice_CityStZip = myPractice.loc_city + ", " + myPractice.loc_state + "  " + myPractice.loc_zip;
        return p;
      }
      else
        return null;
    }
    /// <summary>
    /// Acts only on New, Changed and Deleted; any other Status does nothing and returns true. The
    /// cache is touched only after the database call succeeds. An exception is logged, sets Status
    /// to Error and returns false.
    /// </summary>
    public static bool InsertOrUpdate(LocationDto dto_)
    {
      try
      {
        LocationModel.Status = new DataBaseStatus();
        using (MySqlClientProxy dbSQL = new MySqlClientProxy())
        {
          switch (dto_.Status)
          {
            case eStatus.New:
              dto_.lastModified = DateTime.Now;
              dto_.loc_id = dbSQL.Insert(setQuery(dto_, dbSQL, "Insert Into locations ", true));
              // A negative id from Insert counts as failure; the dto keeps the New status and
              // stays out of the cache.
              if (dto_.loc_id < 0) return false;
              dto_.Status = eStatus.Complete;
              AddPersistent(dto_);
              break;
            case eStatus.Changed:
              dto_.lastModified = DateTime.Now;
              if (dbSQL.Update(setQuery(dto_, dbSQL, "Update locations ", false)) == false) return false;
              dto_.Status = eStatus.Complete;
              UpdatePersistent(dto_);
              break;
            case eStatus.Deleted:
              // Deleted entries are not set to Complete; DeletePersistent removes the matching
              // entry using List.Remove's Equals comparison.
              string query = string.Format("Delete From locations Where loc_id={0}", dto_.loc_id);
              if (dbSQL.Delete(query) == false) return false;
              DeletePersistent(dto_);
              break;
          }
          return true;
        }
      }
      catch (Exception ex)
      {
        QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "LocationModel-InsertOrUpdate", ex.Message);
        LocationModel.Status.Status = eDbStatus.Error;
        LocationModel.Status.Message = "LocationModel-InsertOrUpdate, " + ex.Message;
        return false;
      }
    }
    /// <summary>
    /// Builds a MySQL "SET column = parameter" list after clearing earlier parameters, so Insert
    /// and Update send the same columns. loc_id is not among them, so an insert leaves the id to
    /// the database. The Where on loc_id is appended only for an update.
    /// </summary>
    static string setQuery(LocationDto Dto_, MySqlClientProxy dbSQL, string sQuery, bool fNew)
    {
      dbSQL.ClearParameters();
      sQuery += " Set loc_addr1 = " + dbSQL.SetAndAdd("@Addr1", Dto_.loc_addr1, dbSQL);
      sQuery += " ,loc_Addr2 = " + dbSQL.SetAndAdd("@Addr2", Dto_.loc_addr2, dbSQL);
      sQuery += " ,loc_city = " + dbSQL.SetAndAdd("@loc_city", Dto_.loc_city, dbSQL);
      sQuery += " ,loc_code = " + dbSQL.SetAndAdd("@lCode", Dto_.loc_code, dbSQL);
      sQuery += " ,loc_country = " + dbSQL.SetAndAdd("@Country", Dto_.loc_country, dbSQL);
      sQuery += " ,loc_email = " + dbSQL.SetAndAdd("@Email", Dto_.loc_email, dbSQL);
      sQuery += " ,loc_fax = " + dbSQL.SetAndAdd("@Fax", Dto_.loc_fax, dbSQL);
      sQuery += " ,loc_faxvalidate = " + dbSQL.SetAndAdd("@FaxValidate", Dto_.loc_faxvalidate, dbSQL);
      sQuery += " ,loc_name = " + dbSQL.SetAndAdd("@lName", Dto_.loc_name, dbSQL);
      sQuery += " ,loc_phone = " + dbSQL.SetAndAdd("@Phone", Dto_.loc_phone, dbSQL);
      sQuery += " ,loc_state = " + dbSQL.SetAndAdd("@State", Dto_.loc_state, dbSQL);
      sQuery += " ,loc_zip = " + dbSQL.SetAndAdd("@Zip", Dto_.loc_zip, dbSQL);
      sQuery += " ,loc_password = " + dbSQL.SetAndAdd("@Password", Dto_.loc_password, dbSQL);
      sQuery += " ,loc_guid = " + dbSQL.SetAndAdd("@Guid", Dto_.loc_guid, dbSQL);
      sQuery += " ,lastModified = " + dbSQL.SetAndAdd("@DTlastModified", Dto_.lastModified, dbSQL);
      sQuery += " ,loc_facility = " + dbSQL.SetAndAdd("@Facility", Dto_.loc_facility, dbSQL);
      sQuery += " ,useqrcode = " + dbSQL.SetAndAdd("@QrCode", Dto_.useqrcode, dbSQL);
      sQuery += " ,loc_icdrequired = " + dbSQL.SetAndAdd("@ReqICD", Dto_.loc_icdrequired, dbSQL);
      if (fNew == false) sQuery += " Where loc_id = " + dbSQL.SetAndAdd("@ID", Dto_.loc_id, dbSQL);

      return sQuery;
    }
    public LocationModel()
    {

    }
    /// <summary>
    /// Appends, then re-sorts the whole cache by loc_name with string.CompareTo, which throws when
    /// the first name compared is null. It then broadcasts kvPersistent.Facilities.
    /// </summary>
    static void AddPersistent(LocationDto dto_)
    {
      LocationModel.Persistent.Add(dto_);
      LocationModel.Persistent.Sort(delegate (LocationDto x, LocationDto y)
      {
        return x.loc_name.CompareTo(y.loc_name);
      });
      PersistentBroadcast.Broadcast(kvPersistent.Facilities);
    }
    static void DeletePersistent(LocationDto dto_)
    {
      LocationModel.Persistent.Remove(dto_);
      PersistentBroadcast.Broadcast(kvPersistent.Facilities);
    }
    /// <summary>
    /// Removes the first cached entry with the same loc_id, if one exists. AddPersistent then
    /// re-inserts the dto, re-sorts and broadcasts.
    /// </summary>
    static void UpdatePersistent(LocationDto dto_)
    {
      int index = LocationModel.Persistent.FindIndex(i => i.loc_id == dto_.loc_id);
      if (index >= 0)
        LocationModel.Persistent.RemoveAt(index);
      AddPersistent(dto_);

    }
    /// <summary>
    /// Cache-only, exact comparison against loc_code.
    /// </summary>
    public static bool Exists(string code_)
    {
      return LocationModel.Persistent.Find(l => l.loc_code == code_) != null;
    }
    /// <summary>
    /// Rows without a loc_id are skipped; any other row is mapped through Init(DataRow) and
    /// appended to the caller's list.
    /// </summary>
    public static void AddLocations(DataRow dr, List<LocationDto> list)
    {
      int? locID = dr.ToInt("loc_id", true);
      if (locID.HasValue == false) return;
      LocationModel model = new LocationModel();
      model.Init(dr);
      list.Add(model.Dto);
    }
    public static List<LocationDto> ReadLocations(int? facility_)
    {
      return LocationModel.Persistent.FindAll(l => l.loc_facility == facility_);
    }
    /// <summary>
    /// A super user gets the cache list itself; anyone else gets a new list filtered to
    /// QSCommonEnv.Facility.
    /// </summary>
    public static List<LocationDto> ReadLocations()
    {
      if (UserModel.IsSuperUser(QSCommonEnv.mUID) == true)
      {
        return Persistent;
      }
      else
        return LocationModel.Persistent.FindAll(l => l.loc_facility == QSCommonEnv.Facility);
    }
    /// <summary>
    /// Converts the same selection ReadLocations returns, so the rows depend on whether the current
    /// user is a super user.
    /// </summary>
    public static DataTable ToDataTable(string name = "")
    {
      List<LocationDto> usrs = LocationModel.ReadLocations();
      return usrs.ToDataTable<LocationDto>(name);
    }
  }
}
