/*
 * Keeps the rows of the billingtype table in a static, code-ordered cache, Persistent, and offers
 * lookups, combo-box setup and saving against it. ReadPersistent must run first to fill the cache,
 * since FromCode, FromId, FromDataRow and MakeCbOptions read only the cache. InsertOrUpdate writes
 * each DTO according to its Status, mirrors the change into Persistent and broadcasts
 * kvPersistent.BillingType. BillingTypeDto carries one row plus shared sentinel entries for
 * Select, New, Default, None and All.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using xWidgets;
using xLab.Enums;
using prineTia.Framework;
using MySqlClient;
using xLab.BsModel;

namespace xLab.Common
{
  public static class BillingTypeModelExtensions
  {
    /// <summary>
    /// Appends one DTO per row to lDto without clearing it, so calling it twice on the same model
    /// duplicates entries. Rows are marked Init because they match what is stored.
    /// </summary>
    public static void Init(this BillingTypeModel model_, DataTable dt_)
     {
       foreach (var r in dt_.Rows)
       {
         model_.lDto.Add(
           new BillingTypeDto
           {
             bt_id            = ((System.Data.DataRow)r).ToInt("bt_id" ,true),
             bt_code          = ((System.Data.DataRow)r).ToDbString("bt_code"),
             bt_description   = ((System.Data.DataRow)r).ToDbString("bt_description"),
             lastmodified     = ((System.Data.DataRow)r).DbToDateTime("lastmodified"),
             Status                 = eStatus.Init
           });
       }
     }
  }


  public class BillingTypeModel
  {
    /// <summary>
    /// Holds the largest lastmodified seen by the last ReadPersistent, or the current time when
    /// that column is null in every row; Reset and the start of ReadPersistent set it back to
    /// MinValue.
    /// </summary>
    private static DateTime                   DbLastModified = DateTime.MinValue;
    /// <summary>
    /// Replaced with a new list on every successful ReadPersistent, while the save methods edit it
    /// in place. A reference obtained from Read therefore sees in-place edits but not a later
    /// reload.
    /// </summary>
    public  static List<BillingTypeDto>       Persistent     = new List<BillingTypeDto>();
    public  static DataBaseStatus             Status         = new DataBaseStatus();
    public         BillingTypeDto             Dto            { get; set; }
    public         List<BillingTypeDto>       lDto           = new List<BillingTypeDto>();

    public static  BillingTypeModel            Create()    => new BillingTypeModel();
    public static  void                        Reset()     => DbLastModified = DateTime.MinValue;

    /// <summary>
    /// Runs the caller's query on the caller's connection and maps the rows without touching
    /// Persistent; the query must return the columns Init reads.
    /// </summary>
    public static BillingTypeModel   FromQuery(MySqlClientProxy dbSQL_, string query_)
    {
      var p    = new BillingTypeModel();
      var dt   = dbSQL_.DtQuery(query_);

      p.Init(dt);

      return p;
    }
    public static List<BillingTypeDto> Read()
    {
      return Persistent;
    }

    /// <summary>
    /// Exact, case-sensitive match on code against the cache; returns null when absent or before
    /// ReadPersistent has run.
    /// </summary>
    public static BillingTypeDto FromCode(string code_) => Persistent.Find(l => l.bt_code == code_);

    public static Boolean        isValidTypeCode(string code_) => FromCode(code_) == null ? false : true;

    /// <summary>
    /// Compares nullable ids, so a null id_ matches a cached entry whose bt_id is also null.
    /// </summary>
    public static BillingTypeDto FromId(Int32? id_)
    {
      try
      {
        return Persistent.Find(b => b.bt_id == id_);
      }
      finally
      { }
    }

    /// <summary>
    /// Reloads the whole table ordered by code and replaces Persistent; an empty table yields an
    /// empty cache. On failure Persistent is left as it was, and a separate empty list is returned.
    /// </summary>
    public static List<BillingTypeDto>    ReadPersistent()
    {
      try
      {
        Status = new DataBaseStatus();
        using (var dbSQL = new MySqlClientProxy())
        {
          var p  = new BillingTypeModel();
          DbLastModified = DateTime.MinValue;

          String cmd = @"
Select * from billingtype
 Order By bt_code
";



          DataTable dt = dbSQL.DtQuery(cmd);

          if (dt.Rows.Count > 0)
          {
            // DataTable.Compute returns DBNull when every lastmodified is null, which falls back
            // to DateTime.Now.
            var o            = dt.Compute("MAX(lastmodified)", null);
            DbLastModified   = o == DBNull.Value ? DateTime.Now : (DateTime)o;

            p.Init(dt);
          }

          Persistent    = p.lDto.ToList();          
        }

        return Persistent;
      }
      catch (Exception ex)
      {
        QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "BillingTypeModel-ReadPersistent", ex.Message);
        Status.Status  = eDbStatus.Error;
        Status.Message = "BillingTypeModel- ReadPersistent, " + ex.Message;
        return new List<BillingTypeDto>();
      }
      finally
      {
      }
    }
    /// <summary>
    /// Returns the cached instance with the row's id rather than a DTO built from the row, so
    /// values in the row that differ from the cache are ignored.
    /// </summary>
    public static BillingTypeDto FromDataRow(DataRow dr) => Persistent.Find(p => p.bt_id == dr.ToInt("bt_id", true));

    /// <summary>
    /// Builds combo-box settings over Persistent that show the description and use the id as value.
    /// With no opts, the Select sentinel is the only extra entry. Otherwise the given entries are
    /// passed in and their ids become Opts, so each must have bt_id set, because .Value throws on
    /// null. Non-empty display and column arguments override the defaults.
    /// </summary>
    public static ExCb MakeCbOptions(Int32? facility = null
                                         , String DisplayMember             = ""
                                         , String DropDownColumns           = ""
                                         , String DropDownColumnsHeaders    = ""
                                         , List<BillingTypeDto> opts        = null)
    {
      ExCb cb = new ExCb { DisplayMember = "bt_description", ValueMember = "bt_id", DropDownColumns = "bt_code,bt_description", DropDownColumnsHeaders = "Code\r\nDescription", FacilityCol = "", FacilityId = null};

      if (opts == null)
      {
        cb.Opts = new List<Int32> { BillingTypeDto.Select.bt_id.Value };
        cb.Bs  = ModelBs.MakeBs<BillingTypeDto>(Persistent
                                                 , new List<BillingTypeDto> { BillingTypeDto.Select });
      }
      else
      {
        cb.Opts = new List<Int32>();
        foreach (var x in opts) cb.Opts.Add(x.bt_id.Value);
        cb.Bs = ModelBs.MakeBs<BillingTypeDto>(Persistent, opts);
      }

      if (!String.IsNullOrEmpty(DisplayMember))         cb.DisplayMember       = DisplayMember;
      if (!String.IsNullOrEmpty(DropDownColumns))       cb.DropDownColumns     = DropDownColumns;
      if (!String.IsNullOrEmpty(DropDownColumnsHeaders))cb.DropDownColumnsHeaders = DropDownColumnsHeaders;

      return cb;
    }

    /// <summary>
    /// Acts only on New, Changed and Delete; any other Status writes nothing and still returns
    /// true. New and Changed stamp lastmodified before saving and reset Status to Init, so a
    /// repeated call does nothing. Any failure returns false, with details in Status.
    /// </summary>
    public static bool InsertOrUpdate(BillingTypeDto dto_)
    {
      try
      {
        Boolean flag = false;
        Status = new DataBaseStatus();
        using (var dbSQL = new MySqlClientProxy())
        {
          switch (dto_.Status)
          {
            case eStatus.New:
              dto_.lastmodified           = DateTime.Now;
              // Insert returns the new id; a negative value is treated as failure.
              dto_.bt_id                  = dbSQL.Insert(SetQuery(dto_, dbSQL, "Insert Into billingtype ", true));
              if (dto_.bt_id < 0)          throw new Exception("Failed to Insert: " + dto_.bt_code);

              dto_.Status                 = eStatus.Init;
              flag                        = true;
              AddPersistent(dto_);
              break;

            case eStatus.Changed:
              dto_.lastmodified           = DateTime.Now;
              if (!dbSQL.Update(SetQuery(dto_, dbSQL, "Update billingtype ", false)))
                                           throw new Exception("Failed to Update: " + dto_.bt_code);

              dto_.Status                 = eStatus.Init;
              flag                        = true;
              // Finds the cached entry by id. If none exists, RemoveAt throws after the database
              // update has already succeeded, and the method reports false.
              UpdatePersistent(dto_);
              break;

            case eStatus.Delete:
              if (!dbSQL.Delete(String.Format("Delete From billingtype Where bt_id = {0}", dto_.bt_id)))
                                           throw new Exception("Failed to Delete: " + dto_.bt_code);
              flag = true;
              // Removal is by reference, so the cache changes only when dto_ is the cached
              // instance itself.
              DeletePersistent(dto_);
              break;
          }

          // One broadcast per call, and only when something was written.
          if (flag) PersistentBroadcast.Broadcast(kvPersistent.BillingType);
          return true;
        }
      }
      catch (Exception ex)
      {
        QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "BillingTypeModel-InsertOrUpdate", ex.Message);
        Status.Status  = eDbStatus.Error;
        Status.Message = "BillingTypeModel-InsertOrUpdate, " + ex.Message;
        return false;
      }
    }

    /// <summary>
    /// Saves each DTO on the same connection with no enclosing transaction. When one fails, the
    /// earlier ones stay saved in the table and in the cache, and false is returned. Changed and
    /// deleted entries broadcast as they are saved, while inserts only set flag for one broadcast
    /// after the loop.
    /// </summary>
    public static bool InsertOrUpdate(List<BillingTypeDto> ldto_)
    {
      try
      {
        Boolean flag    = false;
        Status          = new DataBaseStatus();
        using (var dbSQL = new MySqlClientProxy())
        {
          foreach (var dto in ldto_)
          {
            switch (dto.Status)
            {
              case eStatus.New:
                dto.lastmodified          = DateTime.Now;
                dto.bt_id                 = dbSQL.Insert(SetQuery(dto, dbSQL, "Insert Into billingtype ", true));
                if (dto.bt_id < 0)         throw new Exception("Failed to Insert: " + dto.bt_code);

                dto.Status                = eStatus.Init;
                flag                      = true;
                AddPersistent(dto);
                break;

              case eStatus.Changed:
                dto.lastmodified          = DateTime.Now;
                if (!dbSQL.Update(SetQuery(dto, dbSQL, "Update billingtype ", false)))
                                           throw new Exception("Failed to Update: " + dto.bt_code);

                dto.Status                = eStatus.Init;
                PersistentBroadcast.Broadcast(kvPersistent.BillingType);
                UpdatePersistent(dto);
                break;

              case eStatus.Delete:
                if (!dbSQL.Delete(String.Format("Delete From billingtype Where bt_id = {0}", dto.bt_id)))
                  throw new Exception("Failed to Delete: " + dto.bt_code);
                PersistentBroadcast.Broadcast(kvPersistent.BillingType);
                DeletePersistent(dto);
                break;
            }
          }

          if (flag) PersistentBroadcast.Broadcast(kvPersistent.BillingType);
          return true;
        }
      }
      catch (Exception ex)
      {
        QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "BillingTypeModel-InsertOrUpdateAll", ex.Message);
        Status.Status  = eDbStatus.Error;
        Status.Message = "BillingTypeModel-InsertOrUpdateAll, " + ex.Message;
        return false;
      }
    }

    /// <summary>
    /// Converts the cache, not the table, so it reflects the last load plus any saves made since.
    /// </summary>
    public static DataTable ToDataTable(string name = "") => Persistent.ToDataTable(name);

    /// <summary>
    /// Appends a Set clause for code, description and lastmodified, each bound through SetAndAdd,
    /// whose returned text is spliced into the command. Only updates get the Where on bt_id, so
    /// inserts leave the id to the database.
    /// </summary>
    private static string SetQuery(BillingTypeDto Dto_,
                                             MySqlClientProxy dbSQL,
                                             string qString_,
                                             bool fNew)
    {
      qString_ += " Set bt_code = " + dbSQL.SetAndAdd("@Code", (Dto_.bt_code), dbSQL);
      qString_ += " ,bt_description =  " + dbSQL.SetAndAdd("@Desc", (Dto_.bt_description), dbSQL);
      qString_ += " ,lastmodified =  " + dbSQL.SetAndAdd("@DTlastmodified", (Dto_.lastmodified), dbSQL);

      if (!fNew) qString_ += " Where bt_id = " + dbSQL.SetAndAdd("@IDX", (Dto_.bt_id), dbSQL);
      return qString_;
    }

    /// <summary>
    /// Re-sorts by code after each add so the cache keeps the order that ReadPersistent's Order By
    /// produces.
    /// </summary>
    private static void AddPersistent(BillingTypeDto dto_)
    {
      Persistent.Add(dto_);
      Persistent.Sort((x, y) => x.bt_code.CompareTo(y.bt_code));
    }

    private static void DeletePersistent(BillingTypeDto dto_)
    {
      Persistent.Remove(dto_);
    }

    /// <summary>
    /// Replaces by id rather than by reference: the old cached entry is removed and dto_ inserted
    /// in code order, so a changed code moves it to its new position.
    /// </summary>
    private static void UpdatePersistent(BillingTypeDto dto_)
    {
      var index = Persistent.FindIndex(i => i.bt_id == dto_.bt_id);
      Persistent.RemoveAt(index);
      AddPersistent(dto_);
    }
  }

  /// <summary>
  /// One billingtype row plus Status, which drives InsertOrUpdate; a new instance starts as New
  /// with lastmodified set to the current time.
  /// </summary>
  public class BillingTypeDto
  {
    private Int32?                   _bt_id                = null;

    public Int32?                    bt_id                 
    { 
      get => _bt_id;
      set                                   
      {
        _bt_id = value;
      }
    }

    public String                    bt_code               { get; set; } = String.Empty;
    public String                    bt_description        { get; set; } = String.Empty;
    public DateTime                  lastmodified          { get; set; } = DateTime.Now;
    public eStatus                   Status                { get; set; } = eStatus.New;

    /// <summary>
    /// Sentinel entries whose ids come from eBsAdditions, offered as extra choices such as the
    /// Select entry in MakeCbOptions. They are shared static instances, so changing one changes it
    /// for every user.
    /// </summary>
    public static BillingTypeDto Select = new BillingTypeDto { bt_id = (Int32)eBsAdditions.Select, bt_code = BSModel.FromType(eBsAdditions.Select), bt_description = "Select Billing Type" };
    public static BillingTypeDto New    = new BillingTypeDto { bt_id = (Int32)eBsAdditions.New,    bt_code = BSModel.FromType(eBsAdditions.New),    bt_description = "New Billing Type"    };
    public static BillingTypeDto Default= new BillingTypeDto { bt_id = (Int32)eBsAdditions.Default,bt_code = BSModel.FromType(eBsAdditions.Default),bt_description = "Default Billing Type"};
    public static BillingTypeDto None= new BillingTypeDto { bt_id = (Int32)eBsAdditions.None,bt_code = BSModel.FromType(eBsAdditions.None),bt_description = ""};
    public static BillingTypeDto All    = new BillingTypeDto { bt_id = (Int32)eBsAdditions.All,    bt_code = BSModel.FromType(eBsAdditions.All),    bt_description = "All"                 };
  }
}
