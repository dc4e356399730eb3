/*
 * Caches quality-control material rows from the qcmaterial table in a static list, which
 * ReadPersistent loads and InsertOrUpdate keeps in step by writing one row and then adding,
 * replacing or removing the matching cached object and broadcasting a QCMaterial change. Read,
 * FromId and the combo-box builders filter that cache; FromInst queries the database directly.
 * QcMaterialViewModel expands each cached material into one entry per distinct instrument found in
 * its qcdef rows, so the material cache must be loaded first. The remaining classes are plain
 * containers for results, per-definition statistics, runs and codes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using prineTia.Framework;
using xLab.Enums;

namespace xLab.Common
{
  public class QcMaterialModel
  {
    /// <summary>
    /// Filled by Init from a query result; ReadPersistent copies it into Persistent, while FromInst
    /// returns it as is.
    /// </summary>
    public List<QcMaterialDto> lDto = new List<QcMaterialDto>();

    #region Persistent Content        

    /// <summary>
    /// Largest lastmodified seen by the last full read, or MinValue after Reset or when the table
    /// is empty.
    /// </summary>
    private static DateTime DbLastModified = DateTime.MinValue;

    /// <summary>
    /// Empties the cache without reloading it; a later ReadPersistent is needed to fill it again.
    /// </summary>
    public static void Reset()
    {
      DbLastModified = DateTime.MinValue;
      Persistent.Clear();
    }

    /// <summary>
    /// Shared by every caller: the Add, Update and Delete helpers change this list in place, but
    /// ReadPersistent replaces it with a new list, so a reference taken earlier from Read(null)
    /// keeps the old contents.
    /// </summary>
    public static List<QcMaterialDto> Persistent = new List<QcMaterialDto>();

    public static List<QcMaterialDto> ReadPersistent()
    {
      try
      {
        using (var dbSQL = new MySqlClient.MySqlClientProxy())
        {
          QcMaterialModel model = new QcMaterialModel();
          string sQuery;
          DataTable dt;

          // Cleared before the query so an empty table, or a query that throws, leaves MinValue
          // rather than a stale value.
          DbLastModified = DateTime.MinValue;
          sQuery = "Select * from qcmaterial ";
          dt = dbSQL.DtQuery(sQuery);
          if (dt.Rows.Count > 0)
          {
            // Compute yields DBNull when every lastmodified is null; the current time is used in
            // that case.
            object dbMax = dt.Compute("MAX(lastmodified)", null);
            DbLastModified = dbMax == DBNull.Value ? DateTime.Now : (DateTime)dbMax;
            model.Init(dt);
          }

          Persistent = model.lDto.ToList();
          return Persistent;
        }
      }
      catch (Exception ex)
      {
        QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "QcMaterial-Persistent", ex.Message);
        // On failure the cache is left as it was, because Persistent is only assigned after a
        // successful read.
        return new List<QcMaterialDto>();
      }
    }

    public static List<QcMaterialDto> Read(int? facility_)
    {
      // A null facility returns the cache list itself, not a copy; FindAll below returns a new
      // list.
      if (facility_ == null)
        return Persistent;
      
      return Persistent.FindAll(f => f.facility == facility_);
    }

    public static xWidgets.ExCb MakeCbOptions(int? facility,
      string DisplayMember = "", string DropDownColumns = "", string DropDownColumnsHeaders = "",
      List<QcMaterialDto> opts = null)
    {
      // Defaults for the combo box; non-empty string arguments replace them at the end.
      var Cbx = new xWidgets.ExCb
      {
        DisplayMember = "qcm_name",
        ValueMember = "qcm_id",
        DropDownColumns = "qcm_name,qcm_lotno,FacilityName",
        DropDownColumnsHeaders = "Control\r\nLot No.\r\nFacility",
        FacilityCol = "facility",
        FacilityId = null
      };

      if (opts == null)
      {
        // With no opts, the facility Select id goes into Opts and the material Select entry is
        // handed to MakeBs with the facility's materials.
        Cbx.Opts = new List<int> { FacilityDto.Select.fid.Value };
        Cbx.Bs = xWidgets.ModelBs.MakeBs<QcMaterialDto>(Read(facility), new List<QcMaterialDto> { QcMaterialDto.Select });
      }
      else
      {
        // Each option must have a qcm_id, as .Value throws on null; opts holding ids -2 and -5
        // give Opts [-2, -5].
        var Opts = new List<int>();
        foreach (var item in opts)
          Opts.Add(item.qcm_id.Value);

        Cbx.Opts = Opts;

        Cbx.Bs = xWidgets.ModelBs.MakeBs<QcMaterialDto>(Read(facility), opts);
      }
      if (!string.IsNullOrEmpty(DisplayMember)) Cbx.DisplayMember = DisplayMember;
      if (!string.IsNullOrEmpty(DropDownColumns)) Cbx.DropDownColumns = DropDownColumns;
      if (!string.IsNullOrEmpty(DropDownColumnsHeaders)) Cbx.DropDownColumnsHeaders = DropDownColumnsHeaders;

      return Cbx;
    }
    #endregion Persistent Content

    /// <summary>
    /// Searches only the cache, so it returns null for an unknown id or before the cache is loaded.
    /// </summary>
    public static QcMaterialDto FromId(int? materialId_) =>
      Persistent.Find(q => q.qcm_id == materialId_);

    public static List<QcMaterialDto> FromInst(int? instId)
    {
      try
      {
        using (var dbSQL = new MySqlClient.MySqlClientProxy())
        {
          QcMaterialModel model = new QcMaterialModel();
          string sQuery;
          DataTable dt;

          dbSQL.ClearParameters();
          // The WHERE on d.qcd_instid drops materials with no qcdef row for the instrument, and
          // GROUP BY m.qcm_id returns a material once even when several definitions link it to
          // that instrument.
          sQuery = 
            @"
SELECT
    m.*
FROM qcmaterial m
LEFT JOIN qcdef d ON d.qcd_qcmid = m.qcm_id
WHERE d.qcd_instid =  " + dbSQL.SetAndAdd("@instId", instId) + @" 
GROUP BY m.qcm_id";

          dt = dbSQL.DtQuery(sQuery);
          // The result is returned to the caller and not added to the cache.
          model.Init(dt);
          return model.lDto;
        }
      }
      catch (Exception ex)
      {
        QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "QcMaterial-Persistent", ex.Message);
        return new List<QcMaterialDto>();
      }
    }

    public static bool InsertOrUpdate(QcMaterialDto dto_)
    {
      try
      {
        using (var dbSQL = new MySqlClient.MySqlClientProxy())
        {
          // Statuses other than New, Updated and Deleted touch nothing and still return true.
          switch (dto_.Status)
          {
            case eStatus.New:
              // Stamped before the query is built so the stored row and the cached object carry
              // the same time.
              dto_.lastmodified = DateTime.Now;
              // Insert's result is taken as the new id; a negative value returns false with Status
              // still New and that negative id left on the DTO.
              dto_.qcm_id = dbSQL.Insert(setQuery(dto_, dbSQL, "Insert Into qcmaterial ", true));
              if (dto_.qcm_id < 0)
                return false;

              dto_.Status = eStatus.FIN;

              AddPersistent(dto_);
              break;

            case eStatus.Updated:
              dto_.lastmodified = DateTime.Now;
              if (!dbSQL.Update(setQuery(dto_, dbSQL, "Update qcMaterial ", false)))
                return false;

              dto_.Status = eStatus.FIN;

              // Replaces the cached object with the same id, then re-sorts and broadcasts through
              // AddPersistent.
              UpdatePersistent(dto_);
              break;

            case eStatus.Deleted:
              // Starts a fresh parameter set; setQuery does the same for the other two branches.
              dbSQL.ClearParameters();
              if (!dbSQL.Delete("Delete From qcmaterial Where qcm_id=" + dbSQL.SetAndAdd("@ID", dto_.qcm_id)))
                return false;

              // The deleted DTO keeps its Deleted status after removal from the cache.
              DeletePersistent(dto_);
              break;
          }
        }

        return true;
      }
      catch (Exception ex)
      {
        QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "qcmaterialModel-InsertOrUpdate", ex.Message);
        return false;
      }
    }

    #region DB Stuff

    /// <summary>
    /// Builds MySQL's SET form for both INSERT and UPDATE with the same six columns; qcm_id is not
    /// in the SET list, so an insert leaves the id to the database, and only an update (fNew false)
    /// gets the WHERE on qcm_id.
    /// </summary>
    private static string setQuery(QcMaterialDto Dto_, MySqlClient.MySqlClientProxy dbSQL, string sQuery, bool fNew)
    {
      dbSQL.ClearParameters();
      sQuery += " Set qcm_name = " + dbSQL.SetAndAdd("@qcm_name", Dto_.qcm_name);
      sQuery += " ,qcm_lotno = " + dbSQL.SetAndAdd("@qcm_lotno", Dto_.qcm_lotno);
      sQuery += " ,qcm_dtstart = " + dbSQL.SetAndAdd("@qcm_dtstart", Dto_.qcm_dtstart);
      sQuery += " ,qcm_dtend = " + dbSQL.SetAndAdd("@qcm_dtend", Dto_.qcm_dtend);
      sQuery += " ,lastmodified = " + dbSQL.SetAndAdd("@DTlastModified", Dto_.lastmodified);
      sQuery += " ,facility = " + dbSQL.SetAndAdd("@Facility", Dto_.facility);

      if (!fNew)
      {
        sQuery += " Where qcm_id = " + dbSQL.SetAndAdd("@ID", Dto_.qcm_id);
      }

      return sQuery;
    }
    #endregion

    #region PersistentContent

    private static void AddPersistent(QcMaterialDto dto_)
    {
      Persistent.Add(dto_);
      // Keeps the cache ordered by qcm_dtstart after each add.
      Persistent.Sort((x, y) => x.qcm_dtstart.CompareTo(y.qcm_dtstart));
      // Sent after the cache has changed so listeners see the new contents.
      PersistentBroadcast.Broadcast(kvPersistent.QCMaterial);
    }

    private static void DeletePersistent(QcMaterialDto dto_)
    {
      Persistent.Remove(dto_);
      PersistentBroadcast.Broadcast(kvPersistent.QCMaterial);
    }
    
    private static void UpdatePersistent(QcMaterialDto dto_)
    {
      // Needs the id to be cached: FindIndex gives -1 otherwise and RemoveAt then throws, which
      // InsertOrUpdate catches and reports as false after the row was written.
      var ndx = Persistent.FindIndex(i => i.qcm_id == dto_.qcm_id);
      Persistent.RemoveAt(ndx);
      AddPersistent(dto_);
    }
    #endregion PersistentContent
  }


  /// <summary>
  /// A material paired with one instrument, so the same qcm_id can appear once per instrument.
  /// </summary>
  public class QcMaterialViewDto : QcMaterialDto
  {
    public int? InstrumentId { get; set; } = null;

    /// <summary>
    /// Placeholder entries with negative ids -2 to -5 and facility -1; new hides the base class
    /// statics of the same names so these are typed as the view DTO.
    /// </summary>
    static new public QcMaterialViewDto Select = new QcMaterialViewDto {qcm_id = -2, qcm_name = "Select Control", facility = -1};
    static new public QcMaterialViewDto New = new QcMaterialViewDto { qcm_id = -1, qcm_name = "New Control", facility = -1 };
    static new public QcMaterialViewDto Default = new QcMaterialViewDto {qcm_id = -3, qcm_name = "Default Control", facility = -1 };
    static new public QcMaterialViewDto None = new QcMaterialViewDto {qcm_id = -4, qcm_name = "", facility = -1 };
    static new public QcMaterialViewDto All = new QcMaterialViewDto { qcm_id = -5, qcm_name = "All Controls", facility = -1 };
  }
  
  // every thing based on unique qcmaterial.qcm_id + qcdef.qcd_instid
  public class QcMaterialViewModel
  {
    public static List<QcMaterialViewDto> Persistent = new List<QcMaterialViewDto>();
    /// <summary>
    /// Appends to Persistent without clearing it, so a second call adds every entry again. A
    /// material 7 whose definitions name instruments 3, 3 and 5 yields two entries, for instruments
    /// 3 and 5; an empty material cache yields none.
    /// </summary>
    public static List<QcMaterialViewDto> FillPersistent()
    {
      var lOut = new List<QcMaterialViewDto>();
      var lmat = QcMaterialModel.Read(null);
      foreach (var mat in lmat)
      {
        var dt = QcDefModel.ReadByMaterial(mat.qcm_id).ToDataTable();
        // The comparer built on qcd_instid is what makes Distinct keep one row per instrument.
        var lrow = dt.AsEnumerable().Where(d => d.Field<int?>("qcd_qcmid") == mat.qcm_id).Distinct(new DataRowComparer("qcd_instid")).ToList();
        foreach (var row in lrow)
          Persistent.Add(new QcMaterialViewDto
          {
            qcm_id = mat.qcm_id,
            qcm_name = mat.qcm_name,
            qcm_lotno = mat.qcm_lotno,
            qcm_dtstart = mat.qcm_dtstart,
            qcm_dtend = mat.qcm_dtend,
            facility = mat.facility,
            lastmodified = mat.lastmodified,
            InstrumentId = row.ToInt("qcd_instid")
          });
      }
      return Persistent;
    }

    /// <summary>
    /// A null facility returns the cache list itself; otherwise FindAll returns a new list.
    /// </summary>
    public static List<QcMaterialViewDto> FromFacility(int? facility_) =>
      facility_ == null? Persistent: Persistent.FindAll(p => p.facility == facility_);
  
    /// <summary>
    /// Fills the cache on first use only when it is empty; the FromFacility overloads do not.
    /// </summary>
    public static List<QcMaterialViewDto> FromId(int? id_)
    {
      if(Persistent.Count == 0)
        FillPersistent();
      
      return Persistent.FindAll(p => p.qcm_id == id_);
    }
    
    /// <summary>
    /// Both values must match exactly, so a null facility matches only entries whose facility is
    /// null, unlike the one-argument overload.
    /// </summary>
    public static List<QcMaterialViewDto> FromFacility(int? facility_, int? instrument_) =>
      Persistent.FindAll(p =>
        p.facility == facility_
        && p.InstrumentId == instrument_
      );

    /// <summary>
    /// Same as the material builder, but a supplied dto list replaces FromFacility(facility) as the
    /// data source, and facility is then not used.
    /// </summary>
    public static xWidgets.ExCb MakeCbOptions(int? facility, List<QcMaterialViewDto> dto = null,
      string DisplayMember = "", string DropDownColumns = "", string DropDownColumnsHeaders = "",
      List<QcMaterialViewDto> opts = null)
    {
      var Cbx = new xWidgets.ExCb
      {
        DisplayMember = "qcm_name",
        ValueMember = "qcm_id",
        DropDownColumns = "qcm_name,qcm_lotno,FacilityName",
        DropDownColumnsHeaders = "Control\r\nLot No.\r\nFacility",
        FacilityCol = "facility",
        FacilityId = null
      };

      if (opts == null)
      {
        Cbx.Opts = new List<int> { FacilityDto.Select.fid.Value };
        if(dto == null)
          Cbx.Bs = xWidgets.ModelBs.MakeBs<QcMaterialViewDto>(FromFacility(facility), new List<QcMaterialViewDto> { QcMaterialViewDto.Select });
        else
          Cbx.Bs = xWidgets.ModelBs.MakeBs<QcMaterialViewDto>(dto, new List<QcMaterialViewDto> { QcMaterialViewDto.Select });
      }
      else
      {
        var Opts = new List<int>();
        foreach (var item in opts)
          Opts.Add(item.qcm_id.Value);

        Cbx.Opts = Opts;
        if (dto == null)
          Cbx.Bs = xWidgets.ModelBs.MakeBs<QcMaterialViewDto>(FromFacility(facility), opts);
        else
          Cbx.Bs = xWidgets.ModelBs.MakeBs<QcMaterialViewDto>(dto, opts);
      }

      if (!string.IsNullOrEmpty(DisplayMember)) Cbx.DisplayMember = DisplayMember;
      if (!string.IsNullOrEmpty(DropDownColumns)) Cbx.DropDownColumns = DropDownColumns;
      if (!string.IsNullOrEmpty(DropDownColumnsHeaders)) Cbx.DropDownColumnsHeaders = DropDownColumnsHeaders;

      return Cbx;
    }
  }
  
  /// <summary>
  /// comments starts as an empty list, so a new instance never has it null.
  /// </summary>
  public class QcResultsDto
  {
    public int? qcr_id { get; set; }
    public int? qcr_qcmid { get; set; }
    public int? qcr_rsid { get; set; }
    public int? qcr_instid { get; set; }
    public DateTime qcr_dtrun { get; set; }
    public string qcr_status { get; set; }
    public string qcr_result { get; set; }
    public string qcr_wgviol { get; set; }
    public string qcr_sd { get; set; }
    public int? qcr_user { get; set; }
    public eStatus status { get; set; }
    public string code { get; set; }
    public List<QcCommentsDto> comments = new List<QcCommentsDto>();
  }
  
  /// <summary>
  /// Groups a definition with its count, mean, standard deviation and results; the numbers stay
  /// zero unless a caller sets them.
  /// </summary>
  public class QcDataDto
  {
    public QcDefDto qcd { get; set; } = new QcDefDto();
    public int n = 0;
    public double mean = 0d;
    public double sd = 0d;
    public List<QcResultsDto> qcdataList = new List<QcResultsDto>();
  }

   /// <summary>
   /// codes is a public field, unlike the other members, which are properties.
   /// </summary>
   public class QcRunsDto
    {
      public int? runNum { get; set ;}
      public DateTime runDT { get; set; }
      public string status { get; set; }
      public List<QcResultsDto> values { get; set; } = new List<QcResultsDto>();
      public List<QcCommentsDto> comments  { get; set; } = new List<QcCommentsDto>();
      public List<QcCodesDto> codes = new List<QcCodesDto>();
    }

  public class QcCodesDto
  {
    public string code {get; set;}
    public int? id {get; set;}
  }
    
  /// <summary>
  /// Pairs a list of runs with a separate list of codes.
  /// </summary>
  public class QcCondensedDto
  {
    public List<QcRunsDto> runs { get; set; } = new List<QcRunsDto>();
    public List<QcCodesDto> codes { get; set; } = new List<QcCodesDto>();
  }
}
