/*
 * Keeps a process-wide cache of m_orgclass rows and writes DTO changes back to that table.
 * ReadPersistent loads the whole table into the static Persistent list, which Read, ReadByCode and
 * MakeCbOptions then use without touching the database. InsertOrUpdate chooses INSERT, UPDATE or
 * DELETE from each DTO's Status and builds the SQL text with SetQuery. After each successful write
 * it patches Persistent to match and broadcasts the MicroOrgClass key so other holders can
 * refresh. ReadPersistent must run first, or lookups and combo boxes see an empty list.
 */
using MySqlClient;
using static xLab.Common.QSCommonEnv;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using prineTia.Framework;
using xLab.Enums;
using xWidgets;

namespace xLab.Common.Models
{
    public class MicroOrgClassModel
    {
        /// <summary>
        /// No method in this class reads or sets Dto; the static members work on Persistent and on
        /// a model's lDto instead.
        /// </summary>
        public MicroOrgClassDto Dto { get; set; }

        /// <summary>
        /// Reloads the whole table ordered by oc_code and replaces Persistent with a new list built
        /// from the rows Init adds to a throwaway model's lDto. An empty table leaves Persistent
        /// empty and DbLastModified unchanged. On any exception the error is logged, Persistent
        /// keeps its old contents, and the caller gets a new empty list rather than the cache.
        /// </summary>
        public static List<MicroOrgClassDto> ReadPersistent()
        {
            try
            {
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    MicroOrgClassModel Model = new MicroOrgClassModel();
                    string qString_ = @"
SELECT
    *
FROM
    m_orgclass
ORDER BY oc_code";

                    DataTable dTable_ = dbSQL.DtQuery(qString_);
                    if (dTable_.Rows.Count > 0)
                    {
                        // Compute returns DBNull when every lastmodified is null, and in that case
                        // the current time is recorded as the newest change.
                        object dt = dTable_.Compute("MAX(lastmodified)", null);
                        DbLastModified = dt == DBNull.Value ? DateTime.Now : (DateTime)dt;
                        Model.Init(dTable_);
                    }

                    // ToList copies lDto, so the model instance can be dropped while Persistent
                    // keeps the rows.
                    Persistent = Model.lDto.ToList();
                    return Persistent;
                }
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "TestModel-Persistent", ex.Message);
                return new List<MicroOrgClassDto>();
            }
        }

        /// <summary>
        /// Shared by every caller in the process. Insert, update and delete keep it in step with
        /// the table and sorted by oc_code.
        /// </summary>
        public static List<MicroOrgClassDto> Persistent = new List<MicroOrgClassDto>();
        /// <summary>
        /// Returns the cached list itself, not a copy, so any change a caller makes to it alters
        /// the cache for everyone.
        /// </summary>
        public static List<MicroOrgClassDto> Read()
        {
            return Persistent;
        }

        public static MicroOrgClassDto FromDataRow(DataRow dr_)
        {
            MicroOrgClassModel Model = new MicroOrgClassModel();

            return Model.Init(dr_);
        }

        /// <summary>
        /// Scans the cache in order and returns null when no entry has exactly that code; the ==
        /// comparison is case-sensitive.
        /// </summary>
        public static MicroOrgClassDto ReadByCode(string code_)
        {
            return MicroOrgClassModel.Persistent.Find(p => p.oc_code == code_);
        }

        public List<MicroOrgClassDto> lDto = new List<MicroOrgClassDto>();
        public static MicroOrgClassModel Create() => new MicroOrgClassModel();
        /// <summary>
        /// Holds the newest lastmodified from the last load; ReadPersistent writes it.
        /// </summary>
        static DateTime DbLastModified = DateTime.MinValue;

        public MicroOrgClassModel() { }

        #region DISPLAY OPTIONS

        /// <summary>
        /// Builds an ExCb that shows oc_name and lists code and name columns, then lets any
        /// non-empty label argument override those defaults. Without opts, Opts holds only the id
        /// of MicroOrgClassDto.Select, and that single item goes to ModelBs.MakeBs along with the
        /// cache. With opts, Opts holds their oc_idx values, so every entry must have oc_idx set or
        /// .Value throws.
        /// </summary>
        public static ExCb MakeCbOptions(int? facility,
                                         string DisplayMember = "",
                                         string DropDownColumns = "",
                                         string DropDownColumnsHeaders = "",
                                         List<MicroOrgClassDto> opts = null)
        {
            #region MESSY
            ExCb idCb = new ExCb()
            {
                DisplayMember = "oc_name",
                ValueMember = "oc_idx",
                DropDownColumns = "oc_code,oc_name",
                DropDownColumnsHeaders = "Code\r\nName",
                FacilityCol = "",
                FacilityId = null
            };
            if (opts is null)
            {
                idCb.Opts = new List<int>() { MicroOrgClassDto.Select.oc_idx.Value };
                idCb.Bs = ModelBs.MakeBs(MicroOrgClassModel.Persistent, new List<MicroOrgClassDto>() { MicroOrgClassDto.Select });
            }
            else
            {
                List<int> values = new List<int>();
                foreach (var i in opts)
                    values.Add(i.oc_idx.Value);
                idCb.Opts = values;
                idCb.Bs = ModelBs.MakeBs(MicroOrgClassModel.Persistent, opts);
            }
            #endregion

            #region SET LABELS
            if (!string.IsNullOrEmpty(DisplayMember)) idCb.DisplayMember = DisplayMember;
            if (!string.IsNullOrEmpty(DropDownColumns)) idCb.DropDownColumns = DropDownColumns;
            if (!string.IsNullOrEmpty(DropDownColumnsHeaders)) idCb.DropDownColumnsHeaders = DropDownColumnsHeaders;
            #endregion

            return idCb;
        }

        #endregion

        /// <summary>
        /// Appends a MySQL "SET col = value" list to the INSERT or UPDATE prefix, sending each
        /// value through SetAndAdd under its own parameter name. Parameters are cleared first
        /// because the list overload of InsertOrUpdate reuses one proxy across DTOs. Only updates
        /// (fNew false) get the WHERE on oc_idx. For example, a changed row yields "Update
        /// m_orgclass  Set oc_code = … ,lastmodified = … Where oc_idx = …".
        /// </summary>
        private static string SetQuery(MicroOrgClassDto Dto_,
                                              MySqlClientProxy dbSQL,
                                              string qString_,
                                              bool fNew)
        {
            dbSQL.ClearParameters();

            qString_ += " Set oc_code = " + dbSQL.SetAndAdd("@Code", Dto_.oc_code, dbSQL);
            qString_ += " ,oc_name =  " + dbSQL.SetAndAdd("@Name", Dto_.oc_name, dbSQL);
            qString_ += " ,oc_reportable =  " + dbSQL.SetAndAdd("@Class", Dto_.oc_reportable, dbSQL);
            qString_ += " ,lastmodified =  " + dbSQL.SetAndAdd("@DTlastmodified", Dto_.lastmodified, dbSQL);

            if (!fNew)
                qString_ += " Where oc_idx = " + dbSQL.SetAndAdd("@IDX", Dto_.oc_idx, dbSQL);

            return qString_;
        }

        #region INSERT OR UPDATE

        /// <summary>
        /// Re-sorts by oc_code after appending so the cache keeps the order that ReadPersistent's
        /// ORDER BY gives, then broadcasts the change. The sort calls CompareTo on oc_code, so
        /// cached entries need a non-null code.
        /// </summary>
        static void AddPersistent(MicroOrgClassDto dto_)
        {
            MicroOrgClassModel.Persistent.Add(dto_);

            MicroOrgClassModel.Persistent.Sort((x, y) => x.oc_code.CompareTo(y.oc_code));

            PersistentBroadcast.Broadcast(kvPersistent.MicroOrgClass);
        }

        /// <summary>
        /// List.Remove uses the list's default equality, so dto_ must equal an entry in the cache,
        /// which means the same instance unless the DTO overrides Equals. If none matches, nothing
        /// is removed but the broadcast still goes out.
        /// </summary>
        static void DeletePersistent(MicroOrgClassDto dto_)
        {
            MicroOrgClassModel.Persistent.Remove(dto_);

            PersistentBroadcast.Broadcast(kvPersistent.MicroOrgClass);
        }

        static void UpdatePersistent(MicroOrgClassDto dto_)
        {
            // The entry is matched by oc_idx, the key the database update uses, so an edited code
            // still finds it.
            int idx = MicroOrgClassModel.Persistent.FindIndex(i => i.oc_idx == dto_.oc_idx);
            // Removing and re-adding lets AddPersistent re-sort, because the edit may have changed
            // oc_code.
            MicroOrgClassModel.Persistent.RemoveAt(idx);
            AddPersistent(dto_);
        }

        /// <summary>
        /// Returns true once both the row and the cache are changed. It also returns true with
        /// nothing done when Status matches none of the three cases. Any exception, including the
        /// ones thrown here for a failed write, is logged and yields false.
        /// </summary>
        static bool InsertOrUpdate(MySqlClientProxy dbSQL, MicroOrgClassDto dto_)
        {
            try
            {
                switch (dto_.Status)
                {
                    case eStatus.New:

                        // Stamped before SetQuery runs so this time is the one written to
                        // lastmodified.
                        dto_.lastmodified = DateTime.Now;
                        // The value Insert returns becomes the row key; a null or negative value
                        // counts as a failed insert.
                        dto_.oc_idx = (int?)dbSQL.Insert(SetQuery(dto_, dbSQL, "Insert Into m_orgclass ", true));

                        if (dto_.oc_idx == null || dto_.oc_idx < 0)
                            throw new Exception(string.Format("Failed to Insert: {0}", dto_.oc_idx));

                        // The DTO is marked Persisted and cached only after the write succeeds, so
                        // on failure it stays New.
                        dto_.Status = eStatus.Persisted;
                        AddPersistent(dto_);
                        break;

                    case eStatus.Changed:

                        dto_.lastmodified = DateTime.Now;

                        if (!dbSQL.Update(SetQuery(dto_, dbSQL, "Update m_orgclass ", false)))
                            throw new Exception(string.Format("Failed to Update: {0}", dto_.oc_idx));

                        dto_.Status = eStatus.Persisted;
                        UpdatePersistent(dto_);
                        break;

                    case eStatus.Deleted:

                        if (!dbSQL.Delete(string.Format("Delete From m_orgclass Where oc_idx = {0}", dto_.oc_idx)))
                            throw new Exception(string.Format("Failed to Delete: {0}", dto_.oc_idx));

                        // Status stays Deleted after the row and the cache entry are removed.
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

        public static bool InsertOrUpdate(MicroOrgClassDto dto_)
        {
            using (MySqlClientProxy dbSQL = new MySqlClientProxy())
            {
                return InsertOrUpdate(dbSQL, dto_);
            }
        }

        /// <summary>
        /// Runs every DTO on one shared proxy and stops at the first failure. DTOs handled before
        /// that point stay written and cached, and an empty list returns true.
        /// </summary>
        public static bool InsertOrUpdate(List<MicroOrgClassDto> ldto_)
        {
            using (MySqlClientProxy dbSQL = new MySqlClientProxy())
            {
                foreach (MicroOrgClassDto dto in ldto_)
                {
                    if (!InsertOrUpdate(dbSQL, dto)) return false;
                }
            }

            return true;

        }

        #endregion
    }
}
