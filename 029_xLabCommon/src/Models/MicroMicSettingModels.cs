/*
 * Loads the m_miccodes, m_micranges and m_organisms tables into static Persistent lists and writes
 * edits back through the same classes. A class DTO with shared placeholder entries sits alongside
 * them. ReadPersistent queries a table, turns the rows into DTOs through an Init extension and
 * replaces the static list. Read, ReadByCode, Exists and the filtered Read answer from that list
 * without a query. InsertOrUpdate picks an insert, update or delete from each DTO's Status, builds
 * the SQL with SetQuery, then patches the list and broadcasts. ReadPersistent must run first, and
 * the static lists have no locking.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using xLab.Common;
using xLab.Common.Models;
using prineTia.Framework;
using xLab.Enums;
using xLab.BsModel;
using xLab.Types;
using System.Windows.Forms;
using MySqlClient;
using System.Data;
using System.Net.Mail;
using xWidgets;



namespace xLab.Common.Models
{
    /// <summary>
    /// Static members hold and maintain the cached m_miccodes rows; an instance exists only so
    /// ReadPersistent and FromDataRow can call the Init extensions on it.
    /// </summary>
    public class MicroMicCodeModel
    {

        public MicroMicCodeDto Dto { get; set; }


        /// <summary>
        /// ReadPersistent assigns a new list here, so a reference taken earlier from Read keeps the
        /// old list after a reload, while AddPersistent and the other patchers change whichever
        /// list is current in place.
        /// </summary>
        public static List<MicroMicCodeDto> Persistent = new List<MicroMicCodeDto>();
        /// <summary>
        /// Set only by ReadPersistent, and left at its previous value when the table comes back
        /// empty.
        /// </summary>
        static private DateTime DbLastModified = DateTime.MinValue;
        public static List<MicroMicCodeDto> ReadPersistent()
        {

            try
            {
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {

                    // A fresh model on each call means lDto starts empty, so rows from an earlier
                    // load cannot carry over.
                    MicroMicCodeModel model = new MicroMicCodeModel();


                    // The ORDER BY gives the same mc_code order that AddPersistent restores after
                    // each insert, so the list stays ordered whether it came from a load or from
                    // later saves.
                    string qry = @"
SELECT
    *
FROM
    m_miccodes
ORDER BY mc_code";

                    DataTable dt = dbSQL.DtQuery(qry);
                    // With zero rows both the timestamp and Init are skipped, so Persistent
                    // becomes an empty list and DbLastModified keeps its earlier value.
                    if (dt.Rows.Count > 0)
                    {

                        // DataTable.Compute returns DBNull when every lastmodified is null; that
                        // case falls back to the local clock instead of casting DBNull, which
                        // would throw.
                        object comp = dt.Compute("MAX(lastmodified)", null);
                        DbLastModified = comp == System.DBNull.Value ? DateTime.Now : (DateTime)comp;

                        model.Init(dt);
                    }

                    // ToList copies lDto, so the throwaway model and the cache never share a list.
                    Persistent = model.lDto.ToList();

                    return Persistent;

                }

            }
            catch (Exception ex)
            {
                // Any failure, such as a connection error, ends here before Persistent is
                // reassigned, so the previous cache survives while the caller gets a new empty
                // list.
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "TestModel-Persistent", ex.Message);
                return new List<MicroMicCodeDto>();
            }


        }

        public List<MicroMicCodeDto> lDto = new List<MicroMicCodeDto>();

        public static List<MicroMicCodeDto> Read()
        {

            // Returns the live cache, not a copy; a caller that edits it changes what every other
            // reader sees.
            return Persistent;



        }
        public static MicroMicCodeDto ReadByCode(string code_)
        {
            // Find returns the first entry whose mc_code equals code_ exactly (ordinal,
            // case-sensitive), or null when none match or nothing has been loaded.
            return Persistent.Find(p => p.mc_code == code_);
        }

        public static MicroMicCodeDto FromDataRow(DataRow dr_)
        {
            var model = new MicroMicCodeModel();

            // The model is created only to reach the single-row Init extension.
            return model.Init(dr_);


        }

        /// <summary>
        /// Builds a combo box over the cached codes: by default it shows mc_name, stores mc_idx and
        /// lists code and name columns; each non-empty string argument then replaces the matching
        /// default.
        /// </summary>
        public static ExCb MakeCbOptions(int? facility, string DisplayMember = "", string DropDownColumns = "", string DropDownColumnsHeaders = "", List<MicroMicCodeDto> opts = null)

        {

            ExCb ocb = new ExCb
            {
                DisplayMember = "mc_name",
                ValueMember = "mc_idx",
                DropDownColumns = "mc_code,mc_name",
                DropDownColumnsHeaders = "Code\r\nName",

                FacilityCol = "",
                FacilityId = null,

            };

            if (opts == null)
            {

                // With no opts, the Select placeholder goes to MakeBs and Opts holds -2, the
                // oc_idx of MicroOrgClassDto.Select.
                ocb.Opts = new List<int> { MicroOrgClassDto.Select.oc_idx.Value };
                ocb.Bs = ModelBs.MakeBs(Persistent, new List<MicroMicCodeDto>{ MicroMicCodeDto.Select});

            }
            else
            {
                List<int> lopts = new List<int>();

                foreach (var dto in opts)
                {
                    // Value throws InvalidOperationException when mc_idx is null, as for a DTO
                    // never saved, so every entry in opts needs an index.
                    lopts.Add(dto.mc_idx.Value);
                }

                ocb.Opts = lopts;

                // opts takes the place of the Select list as the second argument to MakeBs.
                ocb.Bs = ModelBs.MakeBs(Persistent,opts);

            }

            if (!string.IsNullOrEmpty(DisplayMember))
                ocb.DisplayMember = DisplayMember;

            if (!string.IsNullOrEmpty(DropDownColumns))
                ocb.DropDownColumns = DropDownColumns;

            if (!string.IsNullOrEmpty(DropDownColumnsHeaders))
                ocb.DropDownColumnsHeaders = DropDownColumnsHeaders;

            return ocb;


        }


        //Database Update/Insert

        static bool InsertOrUpdate(MySqlClientProxy dbSQL, MicroMicCodeDto dto_)
        {
            // Any exception in the switch, including the ones thrown below for a failed insert,
            // update or delete, is logged and becomes false, so callers only ever see a bool.
            try
            {


                // Statuses other than New, Dirty and Deleted skip every case and still return
                // true, so saving an unchanged DTO does nothing.
                switch (dto_.Status)
                {
                    case eStatus.New:
                        // Set before SetQuery so the stored row and the DTO carry the same time;
                        // if the insert fails the DTO keeps this time but stays New and can be
                        // saved again.
                        dto_.lastmodified = DateTime.Now;

                        // The value Insert returns becomes the row index, and a negative one
                        // counts as failure. Example: Insert returns 17, mc_idx becomes 17, Status
                        // becomes Same and the DTO joins the cache.
                        dto_.mc_idx = dbSQL.Insert(SetQuery(dto_, dbSQL, "Insert Into m_miccodes ", true));
                        if (dto_.mc_idx < 0)
                            throw new Exception(string.Format("Failed to Insert: {0}", dto_.mc_idx));

                        // Marking Same before caching means a second save of the same object does
                        // nothing instead of inserting a duplicate row.
                        dto_.Status = eStatus.Same;
                        AddPersistent(dto_);
                        break;

                    case eStatus.Dirty:

                        dto_.lastmodified = DateTime.Now;

                        // Update reports failure as false, and the throw turns that into the catch
                        // path; Status then stays Dirty.
                        if (!dbSQL.Update(SetQuery(dto_, dbSQL, "Update m_miccodes ", false)))
                            throw new Exception(string.Format("Failed to Update: {0}", dto_.mc_idx));

                        dto_.Status = eStatus.Same;
                        // Needs a cached entry with this mc_idx; without one, RemoveAt(-1) throws
                        // ArgumentOutOfRangeException and the catch returns false after the
                        // database update has already run.
                        UpdatePersistent(dto_);

                        break;

                    case eStatus.Deleted:

                        if (!dbSQL.Delete(string.Format("Delete From m_miccodes Where mc_idx = {0}", dto_.mc_idx)))
                            throw new Exception(string.Format("Failed to Delete: {0}", dto_.mc_idx));

                        // Status stays Deleted afterwards, so saving the same object again sends
                        // the delete again.
                        DeletePersistent(dto_);


                        break;

                }

                return true;
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "BillingTypeModel-InsertOrUpdate", ex.Message);
                return false;
            }
        }
        public static bool InsertOrUpdate(MicroMicCodeDto dto_)
        {
            using (MySqlClientProxy dbSQL = new MySqlClientProxy())
            {
                // Each single save opens and disposes its own connection.
                return InsertOrUpdate(dbSQL, dto_);
            }
        }
        public static bool InsertOrUpdate(List<MicroMicCodeDto> ldto_)
        {

            // One connection serves the whole list; SetQuery clears its parameters before each
            // statement.
            using (MySqlClientProxy dbSQL = new MySqlClientProxy())
            {
                foreach (var dto_ in ldto_)
                {
                    // Stops at the first failure: earlier DTOs are already written and cached, and
                    // later ones are never tried. An empty list returns true.
                    if (!InsertOrUpdate(dbSQL, dto_))
                        return false;
                }

            }

            return true;
        }

        // Constructor

        public static MicroMicCodeModel Create() => new MicroMicCodeModel();

        public MicroMicCodeModel()
        {

        }

        /// <summary>
        /// Uses MySQL's SET form, which both INSERT INTO and UPDATE accept, so one builder serves
        /// both; fNew only decides whether a WHERE on mc_idx is added. Example: "Update m_miccodes
        /// " gains Set mc_code, mc_name, mc_order and lastmodified, then Where mc_idx.
        /// </summary>
        static string SetQuery(MicroMicCodeDto Dto_, MySqlClientProxy dbSQL, string qString_, bool fNew)
        {



            // Clearing first matters when one connection is reused across saves, since the
            // previous DTO's parameters would otherwise still be bound.
            dbSQL.ClearParameters();
            qString_ += " Set mc_code = " + dbSQL.SetAndAdd("@Code", Dto_.mc_code, dbSQL);
            qString_ += " ,mc_name =  " + dbSQL.SetAndAdd("@Name", Dto_.mc_name, dbSQL);
            // mc_order is bound under the name @Class; a name only has to be unique within this
            // one statement.
            qString_ += " ,mc_order =  " + dbSQL.SetAndAdd("@Class", Dto_.mc_order, dbSQL);
            qString_ += " ,lastmodified =  " + dbSQL.SetAndAdd("@DTlastmodified", Dto_.lastmodified, dbSQL);

            if (!fNew) qString_ += " Where mc_idx = " + dbSQL.SetAndAdd("@IDX", Dto_.mc_idx, dbSQL);

            return qString_;
        }
        static void AddPersistent(MicroMicCodeDto dto_)
        {
            Persistent.Add(dto_);

            // Sorting after every add keeps the mc_code order of the load query, at the cost of a
            // full sort per insert.
            Persistent.Sort((x, y) => x.mc_code.CompareTo(y.mc_code));

            // Runs after the list has changed, so listeners that react by calling Read see the new
            // contents.
            PersistentBroadcast.Broadcast(kvPersistent.MicroMicCodeDto);

        }

        static void DeletePersistent(MicroMicCodeDto dto_)
        {


            // List.Remove matches through Equals, so the entry must be this object or compare
            // equal to it; a missing entry is skipped silently, but the broadcast still goes out.
            Persistent.Remove(dto_);

            PersistentBroadcast.Broadcast(kvPersistent.MicroMicCodeDto);

        }
        static void UpdatePersistent(MicroMicCodeDto dto_)
        {
            // Finds the entry to replace by mc_idx, since the code itself can be edited.
            int idx = Persistent.FindIndex(i => i.mc_idx == dto_.mc_idx);

            // RemoveAt followed by AddPersistent leaves dto_ itself in the cache instead of the
            // old object and re-sorts, so an edited mc_code moves to its new place.
            Persistent.RemoveAt(idx);

            AddPersistent(dto_);

        }
    }


    /// <summary>
    /// One row of m_micranges: the four text fields default to empty strings and Status starts as
    /// New, so a newly built object is inserted on its first save.
    /// </summary>
    public class MicroMicSenseDto
    {
        public int? mr_idx { get; set; } = null;

        public string mr_orgclass { get; set; } = string.Empty;
        public string mr_antibioticcode { get; set; } = string.Empty;
        public string mr_value { get; set; } = string.Empty;
        public string mr_miccode { get; set; } = string.Empty;

        /// <summary>
        /// Stays at MinValue until Init loads a row or InsertOrUpdate stamps the DTO.
        /// </summary>
        public DateTime lastmodified { get; set; } = DateTime.MinValue;

        public eStatus Status { get; set; } = eStatus.New;


    }
    static public class MicroMicSenseModelExtensions
    {

        /// <summary>
        /// Appends one DTO per row and never clears lDto, so calling it twice on one model
        /// duplicates entries; rows arrive marked Same, so they are not written back until their
        /// Status changes.
        /// </summary>
        static public void Init(this MicroMicSenseModel model_, DataTable dt_)
        {
            foreach (DataRow dr in dt_.Rows)
            {
                model_.lDto.Add(new MicroMicSenseDto
                {

                    mr_idx = dr.ToInt("mr_idx"),

                    mr_orgclass = dr.ToDbString("mr_orgclass"),
                    mr_antibioticcode = dr.ToDbString("mr_antibioticcode"),
                    mr_value = dr.ToDbString("mr_value"),
                    mr_miccode = dr.ToDbString("mr_miccode"),

                    lastmodified = dr.DbToDateTime("lastmodified"),

                    Status = eStatus.Same

                });
            }
        }
    }

    public class MicroMicSenseModel
    {

        public MicroMicSenseDto Dto { get; set; }


        /// <summary>
        /// Unlike the other two caches, this list is neither ordered by its query nor sorted on
        /// insert, so it holds the database's unspecified order after a load, with new rows added
        /// at the end.
        /// </summary>
        public static List<MicroMicSenseDto> Persistent = new List<MicroMicSenseDto>();
        static private DateTime DbLastModified = DateTime.MinValue;
        public static List<MicroMicSenseDto> ReadPersistent()
        {

            try
            {
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {

                    MicroMicSenseModel model = new MicroMicSenseModel();


                    string qry = @"
SELECT
    *
FROM
    m_micranges
";

                    DataTable dt = dbSQL.DtQuery(qry);
                    if (dt.Rows.Count > 0)
                    {

                        object comp = dt.Compute("MAX(lastmodified)", null);
                        // The timestamp is only recorded here; no method in this class reads it
                        // back.
                        DbLastModified = comp == System.DBNull.Value ? DateTime.Now : (DateTime)comp;

                        model.Init(dt);
                    }

                    Persistent = model.lDto.ToList();

                    return Persistent;

                }

            }
            catch (Exception ex)
            {
                // Every loader logs under the same "TestModel-Persistent" tag, so the log line
                // alone does not name the table that failed.
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "TestModel-Persistent", ex.Message);
                return new List<MicroMicSenseDto>();
            }
        }

        public List<MicroMicSenseDto> lDto = new List<MicroMicSenseDto>();

        public static List<MicroMicSenseDto> Read()
        {

            return Persistent;
        }
        /// <summary>
        /// Matches on the four text fields alone, ignoring mr_idx and lastmodified. Example: an
        /// unsaved DTO with the same class, antibiotic code, value and code as a cached row returns
        /// true even though its mr_idx is null.
        /// </summary>
        public static bool  Exists(MicroMicSenseDto dto_)
        {
            var dto = Persistent.Find(p => p.mr_antibioticcode == dto_.mr_antibioticcode && p.mr_miccode == dto_.mr_miccode &&
            p.mr_orgclass == dto_.mr_orgclass && p.mr_value == dto_.mr_value

            );

            if (dto == null)
                return false;
            
            return true;
        }




        //Database Update/Insert

        static bool InsertOrUpdate(MySqlClientProxy dbSQL, MicroMicSenseDto dto_)
        {
            try
            {


                // Works like the code model's dispatch; only the table, key column and cache
                // differ.
                switch (dto_.Status)
                {
                    case eStatus.New:
                        dto_.lastmodified = DateTime.Now;

                        // The negative-index check catches a failed insert before the DTO is
                        // marked Same or cached.
                        dto_.mr_idx = dbSQL.Insert(SetQuery(dto_, dbSQL, "Insert Into m_micranges ", true));
                        if (dto_.mr_idx < 0)
                            throw new Exception(string.Format("Failed to Insert: {0}", dto_.mr_idx));

                        dto_.Status = eStatus.Same;
                        AddPersistent(dto_);
                        break;

                    case eStatus.Dirty:

                        dto_.lastmodified = DateTime.Now;

                        if (!dbSQL.Update(SetQuery(dto_, dbSQL, "Update m_micranges ", false)))
                            throw new Exception(string.Format("Failed to Update: {0}", dto_.mr_idx));

                        dto_.Status = eStatus.Same;
                        UpdatePersistent(dto_);

                        break;

                    case eStatus.Deleted:

                        if (!dbSQL.Delete(string.Format("Delete From m_micranges Where mr_idx = {0}", dto_.mr_idx)))
                            throw new Exception(string.Format("Failed to Delete: {0}", dto_.mr_idx));

                        DeletePersistent(dto_);


                        break;

                }

                return true;
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "BillingTypeModel-InsertOrUpdate", ex.Message);
                return false;
            }
        }
        public static bool InsertOrUpdate(MicroMicSenseDto dto_)
        {
            using (MySqlClientProxy dbSQL = new MySqlClientProxy())
            {
                return InsertOrUpdate(dbSQL, dto_);
            }
        }
        public static bool InsertOrUpdate(List<MicroMicSenseDto> ldto_)
        {

            using (MySqlClientProxy dbSQL = new MySqlClientProxy())
            {
                foreach (var dto_ in ldto_)
                {
                    if (!InsertOrUpdate(dbSQL, dto_))
                        return false;
                }

            }

            return true;
        }

        // Constructor

        public static MicroMicSenseModel Create() => new MicroMicSenseModel();

        public MicroMicSenseModel()
        {

        }

        static string SetQuery(MicroMicSenseDto Dto_, MySqlClientProxy dbSQL, string qString_, bool fNew)
        {



            // Parameter names such as @Class and @Code mean different columns in each model, which
            // works because every statement clears and binds its own set.
            dbSQL.ClearParameters();
            qString_ += " Set mr_orgclass = " + dbSQL.SetAndAdd("@Class", Dto_.mr_orgclass, dbSQL);
            qString_ += " ,mr_antibioticcode =  " + dbSQL.SetAndAdd("@Anti", Dto_.mr_antibioticcode, dbSQL);
            qString_ += " ,mr_value =  " + dbSQL.SetAndAdd("@Value", Dto_.mr_value, dbSQL);
            qString_ += " ,mr_miccode =  " + dbSQL.SetAndAdd("@Code", Dto_.mr_miccode, dbSQL);
            qString_ += " ,lastmodified =  " + dbSQL.SetAndAdd("@DTlastmodified", Dto_.lastmodified, dbSQL);

            if (!fNew) qString_ += " Where mr_idx = " + dbSQL.SetAndAdd("@IDX", Dto_.mr_idx, dbSQL);

            return qString_;
        }
        static void AddPersistent(MicroMicSenseDto dto_)
        {
            // Appends without sorting, so new ranges stay at the end until the next
            // ReadPersistent.
            Persistent.Add(dto_);

      

            PersistentBroadcast.Broadcast(kvPersistent.MicroMicSenseDto);

        }

        static void DeletePersistent(MicroMicSenseDto dto_)
        {


            Persistent.Remove(dto_);

            PersistentBroadcast.Broadcast(kvPersistent.MicroMicSenseDto);

        }
        static void UpdatePersistent(MicroMicSenseDto dto_)
        {
            // FindIndex gives -1 when no cached row has this mr_idx, and RemoveAt(-1) then throws
            // into InsertOrUpdate's catch.
            int idx = Persistent.FindIndex(i => i.mr_idx == dto_.mr_idx);

            Persistent.RemoveAt(idx);

            AddPersistent(dto_);

        }
    }


    /// <summary>
    /// One m_organisms row; org_class has no initializer, unlike the other text fields, so it is
    /// null until set or loaded, and that affects matching in Read(class_).
    /// </summary>
    public class MicroOrganismDto
    {
        public int? org_idx { get; set; } = null;

        public string org_code { get; set; } = string.Empty;
        public string org_name { get; set; } = string.Empty;
        public string org_class { get; set; }

        public DateTime lastmodified { get; set; } = DateTime.MinValue;

        public eStatus Status { get; set; } = eStatus.New;


    }
    static public class MicroOrganismModelExtensions
    {

        /// <summary>
        /// Appends every row as a Same DTO without clearing lDto first; org_class is filled from
        /// the row here, replacing the null default.
        /// </summary>
        static public void Init(this MicroOrganismModel model_, DataTable dt_)
        {
            foreach (DataRow dr in dt_.Rows)
            {
                model_.lDto.Add(new MicroOrganismDto
                {


                    org_idx = dr.ToInt("org_idx"),
                    org_code = dr.ToDbString("org_code"),
                    org_name = dr.ToDbString("org_name"),
                    org_class = dr.ToDbString("org_class"),
                    lastmodified = dr.DbToDateTime("lastmodified"),
                    Status = eStatus.Same

                });
            }
        }
    }


    public class MicroOrganismModel
    {

        public MicroOrganismDto Dto { get; set; }


        /// <summary>
        /// Ordered by org_code both by the load query and by AddPersistent.
        /// </summary>
        public static List<MicroOrganismDto> Persistent = new List<MicroOrganismDto>();
        static private DateTime DbLastModified = DateTime.MinValue;
        public static List<MicroOrganismDto> ReadPersistent()
        {

            try
            {
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {

                    MicroOrganismModel model = new MicroOrganismModel();


                    string qry = @"
SELECT
    *
FROM
    m_organisms
ORDER BY org_code";

                    DataTable dt = dbSQL.DtQuery(qry);
                    if (dt.Rows.Count > 0)
                    {

                        object comp = dt.Compute("MAX(lastmodified)", null);
                        DbLastModified = comp == System.DBNull.Value ? DateTime.Now : (DateTime)comp;

                        model.Init(dt);
                    }

                    Persistent = model.lDto.ToList();

                    return Persistent;

                }

            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "TestModel-Persistent", ex.Message);
                return new List<MicroOrganismDto>();
            }


        }

        public List<MicroOrganismDto> lDto = new List<MicroOrganismDto>();

        public static List<MicroOrganismDto> Read()
        {

            return Persistent;



        }

        public static MicroOrganismDto ReadByCode(string code_)
        {

            // Returns the first exact match on org_code, or null.
            return Persistent.Find(p => p.org_code == code_);

        }

        public static List<MicroOrganismDto> Read(string class_ )
        {
         

           // Uses exact string equality: an unknown class gives an empty list rather than null,
           // and a null class_ returns organisms whose org_class is null.
           return Persistent.FindAll(p => p.org_class == class_);
             



        }



        //Database Update/Insert

        static bool InsertOrUpdate(MySqlClientProxy dbSQL, MicroOrganismDto dto_)
        {
            try
            {


                // A Deleted organism is removed from the cache but keeps its Deleted status.
                switch (dto_.Status)
                {
                    case eStatus.New:
                        dto_.lastmodified = DateTime.Now;

                        dto_.org_idx = dbSQL.Insert(SetQuery(dto_, dbSQL, "Insert Into m_organisms ", true));
                        if (dto_.org_idx < 0)
                            throw new Exception(string.Format("Failed to Insert: {0}", dto_.org_idx));

                        dto_.Status = eStatus.Same;
                        AddPersistent(dto_);
                        break;

                    case eStatus.Dirty:

                        dto_.lastmodified = DateTime.Now;

                        if (!dbSQL.Update(SetQuery(dto_, dbSQL, "Update m_organisms ", false)))
                            throw new Exception(string.Format("Failed to Update: {0}", dto_.org_idx));

                        dto_.Status = eStatus.Same;
                        UpdatePersistent(dto_);

                        break;

                    case eStatus.Deleted:

                        if (!dbSQL.Delete(string.Format("Delete From m_organisms Where org_idx = {0}", dto_.org_idx)))
                            throw new Exception(string.Format("Failed to Delete: {0}", dto_.org_idx));

                        DeletePersistent(dto_);


                        break;

                }

                return true;
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "BillingTypeModel-InsertOrUpdate", ex.Message);
                return false;
            }
        }
        public static bool InsertOrUpdate(MicroOrganismDto dto_)
        {
            using (MySqlClientProxy dbSQL = new MySqlClientProxy())
            {
                return InsertOrUpdate(dbSQL, dto_);
            }
        }
        public static bool InsertOrUpdate(List<MicroOrganismDto> ldto_)
        {

            using (MySqlClientProxy dbSQL = new MySqlClientProxy())
            {
                foreach (var dto_ in ldto_)
                {
                    if (!InsertOrUpdate(dbSQL, dto_))
                        return false;
                }

            }

            return true;
        }

        // Constructor

        public static MicroOrganismModel Create() => new MicroOrganismModel();

        public MicroOrganismModel()
        {

        }

        /// <summary>
        /// Same SET-form builder as the other models; only the update form gets the org_idx WHERE
        /// clause.
        /// </summary>
        static string SetQuery(MicroOrganismDto Dto_, MySqlClientProxy dbSQL, string qString_, bool fNew)
        {



            dbSQL.ClearParameters();
            qString_ += " Set org_code = " + dbSQL.SetAndAdd("@Code", Dto_.org_code, dbSQL);
            qString_ += " ,org_name =  " + dbSQL.SetAndAdd("@Name", Dto_.org_name, dbSQL);
            qString_ += " ,org_class =  " + dbSQL.SetAndAdd("@Class", Dto_.org_class, dbSQL);
            qString_ += " ,lastmodified =  " + dbSQL.SetAndAdd("@DTlastmodified", Dto_.lastmodified, dbSQL);

            // Updates are keyed by org_idx, as is the cache.
            if (!fNew) qString_ += " Where org_idx = " + dbSQL.SetAndAdd("@IDX", Dto_.org_idx, dbSQL);

            return qString_;
        }
        static void AddPersistent(MicroOrganismDto dto_)
        {
            Persistent.Add(dto_);

            // string.CompareTo compares by the current culture, so this order can differ from the
            // database collation used by ORDER BY org_code.
            Persistent.Sort((x, y) => x.org_code.CompareTo(y.org_code));

            PersistentBroadcast.Broadcast(kvPersistent.MicroOrganismDto);

        }

        static void DeletePersistent(MicroOrganismDto dto_)
        {


            Persistent.Remove(dto_);

            PersistentBroadcast.Broadcast(kvPersistent.MicroOrganismDto);

        }
        static void UpdatePersistent(MicroOrganismDto dto_)
        {
            // Matches on org_idx, since an organism's code can be edited.
            int idx = Persistent.FindIndex(i => i.org_idx == dto_.org_idx);

            Persistent.RemoveAt(idx);

            AddPersistent(dto_);

        }
    }


    /// <summary>
    /// An oc_ row plus five static placeholder rows that lists can offer in front of real classes.
    /// </summary>
    public class MicroOrgClassDto
    {



        public int? oc_idx { get; set; } = null;

 

        /// <summary>
        /// Placeholders use oc_idx -1 to -5, kept apart from stored rows, whose indexes come from a
        /// non-negative insert result; each is one shared instance, so changing a field changes it
        /// for every user.
        /// </summary>
        public static MicroOrgClassDto Select = new MicroOrgClassDto()
        {
            oc_idx = -2,
            oc_code = BSModel.FromType(eBsAdditions.Select),
            oc_name = "Select Class"
        };
        public static MicroOrgClassDto New = new MicroOrgClassDto()
        {
            oc_idx = -1,
            oc_code = BSModel.FromType(eBsAdditions.New),
            oc_name = "New Class"
        };
        public static MicroOrgClassDto Default = new MicroOrgClassDto()
        {
            oc_idx = -3,
            oc_code = BSModel.FromType(eBsAdditions.Default),
            oc_name = "Default Class"
        };
        /// <summary>
        /// None has an empty name, so it shows as a blank choice.
        /// </summary>
        public static MicroOrgClassDto None = new MicroOrgClassDto()
        {
            oc_idx = -4,
            oc_code = BSModel.FromType(eBsAdditions.None),
            oc_name = ""
        };
        public static MicroOrgClassDto All = new MicroOrgClassDto()
        {
            oc_idx = -5,
            
            oc_code = BSModel.FromType(eBsAdditions.All),
            oc_name = "All Classes"

        };



        public string oc_code { get; set; } = string.Empty;
        public string oc_name { get; set; } = string.Empty;
        /// <summary>
        /// No initializer, so a new class is not reportable until set.
        /// </summary>
        public bool oc_reportable { get; set; }

 

        public DateTime lastmodified { get; set; } = DateTime.MinValue;

        public eStatus Status { get; set; } = eStatus.New;

    }


    static public class  MicroOrgClassModelExtensions
    {

        /// <summary>
        /// Appends rows as Same DTOs without clearing lDto, so repeated calls on one model
        /// duplicate them.
        /// </summary>
        static public void Init(this MicroOrgClassModel model_, DataTable dt_)
        {
            foreach (DataRow dr in dt_.Rows)
            {
                model_.lDto.Add(new MicroOrgClassDto
                {


                    oc_idx = dr.ToInt("oc_idx"),
         
                    oc_code = dr.ToDbString("oc_code"),
                    oc_name = dr.ToDbString("oc_name"),
                    oc_reportable = dr.ToBool("oc_reportable"),
                    lastmodified = dr.DbToDateTime("lastmodified"),
                    Status = eStatus.Same

                });
            }
        }

        /// <summary>
        /// Builds one DTO from a single row and returns it without adding it to lDto.
        /// </summary>
        static public MicroOrgClassDto Init(this MicroOrgClassModel model_, DataRow dr_)
        {

         return new MicroOrgClassDto
            {


                oc_idx = dr_.ToInt("oc_idx"),

                oc_code = dr_.ToDbString("oc_code"),
                oc_name = dr_.ToDbString("oc_name"),
                oc_reportable = dr_.ToBool("oc_reportable"),
                lastmodified = dr_.DbToDateTime("lastmodified"),
                Status = eStatus.Same

            };
        }
    }
}
