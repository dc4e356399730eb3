/*
 * Keeps a process-wide, name-sorted cache of label scripts (Persistent). ReadPersistent loads it
 * from the lblscript table, and InsertOrUpdate keeps it in step by writing each change to the
 * database first and changing the cache only when that write succeeds. FromId, FromInstrument,
 * Read and the combo-box builder MakeCbOptions read only the cache, so they find nothing until it
 * has been loaded or filled by inserts. Every cache change made through the private helpers is
 * announced by PersistentBroadcast under the PS_LABELS key. Database exceptions are logged and
 * recorded in the shared static Status instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using MySqlClient;
using prineTia.Framework;
using xWidgets;
using static xLab.Common.QSCommonEnv;
using xLab.Enums;
namespace xLab.Common
{
    public class LabelScriptModel
    {
        /// <summary>
        /// Newest lastmodified known for the table: ReadPersistent sets it to the column maximum,
        /// and each insert or update moves it to the current time.
        /// </summary>
        private static DateTime DbLastModified = DateTime.MinValue;
        /// <summary>
        /// Shared error state, set to Error with a message when ReadPersistent or InsertOrUpdate
        /// catches an exception; nothing in this class sets it back.
        /// </summary>
        public static DataBaseStatus Status = new DataBaseStatus();
        public LabelScriptDto Dto { get; set; }
        public List<LabelScriptDto> lDto { get; set; } = new List<LabelScriptDto>();

        #region -- Persistent data and funtions --
        public static List<LabelScriptDto> Persistent = new List<LabelScriptDto>();
        /// <summary>
        /// Appends the entry and re-sorts the whole list by lbl_name with the default string
        /// ordering, so the cache stays in name order after every insert; listeners are notified
        /// afterwards.
        /// </summary>
        private static void AddPersistent(LabelScriptDto dto_)
        {
            Persistent.Add(dto_);
            Persistent.Sort(
                delegate (LabelScriptDto x, LabelScriptDto y)
                {
                    return x.lbl_name.CompareTo(y.lbl_name);
                });
            PersistentBroadcast.Broadcast(kvPersistent.PS_LABELS);
        }
        private static void DeletePersistent(LabelScriptDto dto_)
        {
            Persistent.Remove(dto_);
            PersistentBroadcast.Broadcast(kvPersistent.PS_LABELS);
        }
        /// <summary>
        /// Replaces the entry with the same lbl_id by removing it and re-adding it through
        /// AddPersistent, so a renamed script moves to its new sorted place and only one broadcast
        /// is sent.
        /// </summary>
        private static void UpdatePersistent(LabelScriptDto dto_)
        {
            int index = Persistent.FindIndex(i => i.lbl_id == dto_.lbl_id);
            Persistent.RemoveAt(index);
            AddPersistent(dto_);
        }
        public static void Reset() // clear library in case of client logout, server has no use for it
        {
            DbLastModified = DateTime.MinValue;
            Persistent.Clear();
        }
        /// <summary>
        /// Matches on the row's lbl_id alone and returns the cached object, not the row's values,
        /// or null when that id is not cached.
        /// </summary>
        public static LabelScriptDto FromDataRow(DataRow dr)
        {
            return Persistent.Find(p => p.lbl_id == dr.ToInt("lbl_id"));
        }
        /// <summary>
        /// Runs query_ on the caller's connection and hands the resulting table to Init on a fresh
        /// model; nothing in this method adds the result to Persistent.
        /// </summary>
        public static LabelScriptModel FromQuery(MySqlClientProxy dbSQL_, string query_)
        {
            LabelScriptModel lm = new LabelScriptModel();
            DataTable dt = dbSQL_.DtQuery(query_);
            lm.Init(dt);
            return lm;
        }        
        /// <summary>
        /// Builds a combo box over one facility's cached scripts, shown by lbl_name and valued by
        /// lbl_id; each of the three string parameters overrides its default only when it is
        /// non-empty.
        /// </summary>
        public static ExCb MakeCbOptions(
                                Int32? facility,
                                String DisplayMember = "",
                                String DropDownColumns = "",
                                String DropDownColumnsHeaders = "",
                                List<LabelScriptDto> opts = null)
        {
            ExCb cb = new ExCb()
            {
                DisplayMember = "lbl_name",
                ValueMember = "lbl_id",
                DropDownColumns = "lbl_name",
                DropDownColumnsHeaders = "Name",
                FacilityCol = "lbl_facility",
                FacilityId = facility,
            };
            if (opts == null) //using global, default or named
            {
                // Without a caller list, the Select placeholder is the only addition: its id goes
                // into Opts and it is passed to MakeBs together with the facility's scripts.
                cb.Opts = new List<int> { LabelScriptDto.Select.lbl_id.Value };
                cb.Bs = ModelBs.MakeBs(LabelScriptModel.Read(facility), new List<LabelScriptDto> { LabelScriptDto.Select });
            }
            else
            {
                // With a caller list, every entry needs a non-null lbl_id, because .Value throws
                // on null; an empty list gives no additions.
                List<int> c = new List<int>();
                foreach(LabelScriptDto o in opts) 
                { 
                    c.Add(o.lbl_id.Value);
                }
                cb.Opts = c;
                cb.Bs = ModelBs.MakeBs(LabelScriptModel.Read(facility), opts);
            }
            if (!String.IsNullOrEmpty(DisplayMember)) cb.DisplayMember = DisplayMember;
            if (!String.IsNullOrEmpty(DropDownColumns)) cb.DropDownColumns = DropDownColumns;
            if (!String.IsNullOrEmpty(DropDownColumnsHeaders)) cb.DropDownColumnsHeaders = DropDownColumnsHeaders;
            return cb;
        }
        public static LabelScriptDto FromInstrument(Int32? instId_)
        {
            // Returns the first match in cache order, which is name order, so when several scripts
            // share an instrument the alphabetically first one wins; facility is not considered.
            return Persistent.Find(l => l.lbl_inst == instId_);
        }
        public static LabelScriptDto FromId(Int32? id_)
        {
            return Persistent.Find(l => l.lbl_id == id_);
        }
        /// <summary>
        /// Reloads the whole table into a new list that replaces Persistent, with no broadcast. On
        /// an exception it returns an empty list and leaves Persistent as it was, because the
        /// assignment is the last step.
        /// </summary>
        public static List<LabelScriptDto> ReadPersistent()
        {
            try
            {
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    LabelScriptModel lm = new LabelScriptModel();
                    // Reset first, so an empty table leaves it at MinValue.
                    DbLastModified = DateTime.MinValue;
                    DataTable d = dbSQL.DtQuery(@"Select * from lblscript
                                    Order By lbl_name");
                    if (d.Rows.Count > 0)
                    {
                        object MaxDate = d.Compute("MAX(lastmodified)", string.Empty);
                        // When every lastmodified is null, Compute returns DBNull and the current
                        // time is used instead.
                        DbLastModified = (MaxDate == DBNull.Value) ? DateTime.Now : (DateTime)MaxDate;
                        lm.Init(d);
                    }
                    // With no rows Init is skipped, lDto is still its empty initial list, and the
                    // cache becomes empty.
                    Persistent = lm.lDto.ToList();
                    return Persistent;
                }
            }
            catch (Exception x)
            {
                xLog.logEvnt(xLogger.ErrorType.Database, "LabelScriptModel-Persistent", x.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "LabelScriptModel-Persistent, " + x.Message;
                return new List<LabelScriptDto>() { };
            }
        }
        public static DataTable ToDataTable(string name = "")  // return datatable in order for controls to bind and read from
        {
            return Persistent.ToDataTable(name);
        }
        //  Create the default lbl_script FOR EACH NEW FACILITY
        public static void CreateDefaults4Facility(Int32? facility_)
        {
            // FindAll returns a new list, so the inserts below, which add to Persistent, do not
            // disturb this loop; only entries stored under facility -3 are copied.
            List<LabelScriptDto> slbl = Persistent.FindAll(l=>l.lbl_facility == -3);
            foreach (LabelScriptDto lbl in slbl)
            {
                // Each copy gets a fresh timestamp, the target facility and status New, so
                // InsertOrUpdate inserts it and assigns its own lbl_id; a failed insert is not
                // reported to the caller.
                LabelScriptDto nd = new LabelScriptDto
                {
                    lbl_name = lbl.lbl_name,
                    lbl_model = lbl.lbl_model,
                    lbl_inst = lbl.lbl_inst,
                    lbl_script = lbl.lbl_script,
                    lastmodified = DateTime.Now,
                    lbl_facility = facility_,
                    Status = eStatus.New,
                };
                InsertOrUpdate(nd);
            }
        }
        #endregion
        #region -- Data query functions --
        /// <summary>
        /// Dispatches on Dto_.Status: New inserts, Modified updates and Delete removes, while any
        /// other status does nothing and still returns true. The cache changes only after the
        /// database call succeeds, and a successful New or Modified leaves the DTO Active.
        /// </summary>
        public static bool InsertOrUpdate(LabelScriptDto Dto_)
        {
            try
            {
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    switch (Dto_.Status)
                    {
                        case eStatus.New:
                            DbLastModified = DateTime.Now;
                            Dto_.lastmodified = DbLastModified;
                            // The value returned by Insert becomes lbl_id; null or negative counts
                            // as failure, and the DTO then stays New and is not cached.
                            Dto_.lbl_id = dbSQL.Insert(setQuery(Dto_, dbSQL, "Insert Into lblscript ", true));
                            if (Dto_.lbl_id == null || Dto_.lbl_id < 0)
                                return false;
                            Dto_.Status = eStatus.Active;
                            AddPersistent(Dto_);
                            break;
                        case eStatus.Modified:
                            DbLastModified = DateTime.Now;
                            Dto_.lastmodified = DbLastModified;
                            // An update failure returns false before the cache is touched, but the
                            // DTO's lastmodified has already been changed.
                            if (!dbSQL.Update(setQuery(Dto_, dbSQL, "Update lblscript ", false)))
                                return false;
                            Dto_.Status = eStatus.Active;
                            UpdatePersistent(Dto_);
                            break;
                        case eStatus.Delete:
                            string sQuery = string.Format("Delete From lblscript Where lbl_id={0}", Dto_.lbl_id);
                            bool fRes = dbSQL.Delete(sQuery);
                            if (!fRes)
                                return false;
                            DeletePersistent(Dto_);
                            break;
                    }
                    return true;
                }
            }
            catch (Exception x)
            {
                xLog.logEvnt(xLogger.ErrorType.Database, "LabelScriptModel-InsertOrUpdate", x.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "LabelScriptModel-InsertOrUpdate, " + x.Message;
                return false;
            }
        }
        /// <summary>
        /// Exact match on lbl_facility, so a null facility_ selects only the scripts whose facility
        /// is null.
        /// </summary>
        public static List<LabelScriptDto> Read(Int32? facility_)
        {
            return Persistent.FindAll(p => p.lbl_facility == facility_);
        }
        #endregion
        #region -- helpers --
        /// <summary>
        /// Builds the statement in MySQL's SET form, where each column's value text comes from
        /// SetAndAdd with a named parameter. Parameters are cleared first so that values from an
        /// earlier statement on the same connection do not carry over. When fNew is false, a Where
        /// on lbl_id is appended, which limits the update to that id.
        /// </summary>
        private static string setQuery(LabelScriptDto Dto, MySqlClientProxy dbSQL, string sQuery, Boolean fNew)
        {
            dbSQL.ClearParameters();
            sQuery += " Set lbl_name = " + dbSQL.SetAndAdd("@Lname", Dto.lbl_name);
            sQuery += " ,lbl_model =  " + dbSQL.SetAndAdd("@Lmodel", Dto.lbl_model);
            sQuery += " ,lbl_inst =  " + dbSQL.SetAndAdd("@Linst", Dto.lbl_inst);
            sQuery += " ,lbl_script =  " + dbSQL.SetAndAdd("@Lscript", Dto.lbl_script);
            sQuery += " ,lastmodified =  " + dbSQL.SetAndAdd("@DTlastmodified", Dto.lastmodified);
            sQuery += " ,lbl_facility =  " + dbSQL.SetAndAdd("@Facility", Dto.lbl_facility);
            if (!fNew)
                sQuery += " Where lbl_id = " + dbSQL.SetAndAdd("@IDX", Dto.lbl_id);
            return sQuery;
        }
        #endregion
    }
}
