/*
 * Keeps a static, in-memory cache of microbiology source records and writes changes to those
 * records back to MySQL. ReadPersistent fills the cache from m_sources, ordered by src_code, and
 * attaches each source's rows from m_srctomedia. Read, ReadByIdx, ReadByCode and MakeCbOptions
 * serve from that cache only, so ReadPersistent must run before them. The InsertOrUpdate overloads
 * act on each DTO's Status: they write the source row, then its media links, then update the cache
 * and broadcast the change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using prineTia.Framework;
using MySqlClient;
using xLab.Enums;
using xLab.BsModel;
using xWidgets;

namespace xLab.Common
{
    public class MicroSourceModel
    {
        public static List<MicroSourceDto> ReadPersistent()
        {
            try
            {
                using (var dbSql = new MySqlClientProxy())
                {
                    // The instance serves only as a holder: Init fills its lDto, which is then
                    // copied into the static cache.
                    var mdl = new MicroSourceModel();
                    string qSelect = $@"
SELECT
    *
FROM
    m_sources s
ORDER BY s.src_code";
                    var dt = dbSql.DtQuery(qSelect);
                    // With no rows, the mapping is skipped and Persistent becomes an empty list.
                    if (dt.Rows.Count > 0)
                    {
                        // set last dblastmod
                        var res = dt.Compute("MAX(lastmodified)", null);
                        // MAX skips nulls. If every lastmodified is null, Compute returns DBNull
                        // and the current time is used. For rows with 2020-01-01 and 2021-06-01,
                        // the result is 2021-06-01.
                        DbLastModified = res == DBNull.Value ? DateTime.Now : (DateTime)res;

                        // append dto to mdl
                        mdl.Init(dt);

                        // get sources maps list
                        var lSrcToMedia = dbSql.DtQuery("SELECT idx, x_srcidx, x_medidx FROM m_srctomedia").ConvertToList<ScrToMediaDto>();
                        // Loaded links are marked unChanged so a later save does not insert them
                        // again. The link saver acts only on New and Deleted.
                        foreach (var itm in lSrcToMedia) { itm.Status = xLab.Enums.eStatus.unChanged; }

                        // assign maps to sources
                        foreach (var itm in mdl.lDto)
                        {
                            // Links are matched to their source by source index. A source with no
                            // links keeps whatever srctomedia already holds.
                            var lSrc = lSrcToMedia.FindAll(s => s.x_scridx == itm.src_idx);
                            itm.srctomedia.AddRange(lSrc);
                        }
                    }
                    // ToList creates a new list, so Persistent is replaced rather than cleared and
                    // refilled.
                    Persistent = mdl.lDto.ToList();
                    return Persistent;
                }
            }
            catch (Exception ex)
            {
                // On failure, Persistent keeps its previous contents and the caller gets an empty
                // list.
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "TestModel-Persistent", ex.Message);
                return new List<MicroSourceDto>();
            }
        }

        public static List<MicroSourceDto> Read()
        {
            // Returns the shared cache list itself, so changes a caller makes to it change the
            // cache.
            return Persistent;
        }

        public static MicroSourceDto ReadByIdx(int? idx_)
        {
            // List.Find returns null when no cached source has this index.
            return Persistent.Find(p => p.src_idx == idx_);
        }

        public static MicroSourceDto ReadByCode(string code_)
        {
            return Persistent.Find(p => p.src_code == code_);
        }

        public static ExCb MakeCbOptions()
        {
            // The value comes from src_idx and the text from src_name. The header string holds one
            // CRLF-separated header per drop-down column, two in all. The Select record is passed
            // to MakeBs beside the cache, and its index goes into Opts.
            var cb = new ExCb
            {
                DisplayMember = "src_name",
                ValueMember = "src_idx",
                DropDownColumns = "src_code,src_name",
                DropDownColumnsHeaders = "Code\r\nName",
                FacilityCol = "facility",
                FacilityId = null,
                Opts = new List<int> { MicroSourceDto.Select.src_idx.Value },
                Bs = ModelBs.MakeBs<MicroSourceDto>(Persistent, new List<MicroSourceDto> { MicroSourceDto.Select })
            };

            return cb;
        }

        private static bool InsertOrUpdate(MySqlClientProxy dbSQL, MicroSourceDto dto_)
        {
            try
            {
                // Statuses other than New, Modified and Deleted match no case, so nothing is
                // written and the method returns true.
                switch (dto_.Status)
                {
                    case eStatus.New:
                        // force last modified
                        dto_.lastmodified = DateTime.Now;

                        // Insert returns the new src_idx, and a negative value counts as failure.
                        // lastmodified is set first so the inserted row and the cached DTO carry
                        // the same time.
                        dto_.src_idx = dbSQL.Insert(SetQuery(dto_, dbSQL, @"Insert Into m_sources ", true));
                        if (dto_.src_idx < 0)
                            throw new Exception(string.Format("Failed to Insert: {0}", dto_.src_idx));

                        dto_.Status = eStatus.unChanged;

                        // The new index is copied to every link before the links are saved, since
                        // their insert SQL reads x_scridx.
                        foreach (var itm in dto_.srctomedia) { itm.x_scridx = dto_.src_idx; }

                        // A failed link write makes the save fail before the source is cached.
                        if (!InsertOrUpdate(dbSQL, dto_.srctomedia))
                            throw new Exception(string.Format("Failed to save media links: {0}", dto_.src_idx));

                        AddPersistent(dto_);
                        break;

                    case eStatus.Modified:
                        // force last modified
                        dto_.lastmodified = DateTime.Now;
                        if (!dbSQL.Update(SetQuery(dto_, dbSQL, @"Update m_sources ", false)))
                            throw new Exception(string.Format("Failed to Update: {0}", dto_.src_idx));

                        dto_.Status = eStatus.unChanged;

                        foreach (var itm in dto_.srctomedia) { itm.x_scridx = dto_.src_idx; }

                        if (!InsertOrUpdate(dbSQL, dto_.srctomedia))
                            throw new Exception(string.Format("Failed to save media links: {0}", dto_.src_idx));
                        // The cache is updated only after both the source row and its links are
                        // saved.
                        UpdatePersistent(dto_);
                        break;

                    case eStatus.Deleted:
                        // Only the source row is deleted here, and srctomedia is not processed.
                        if (!dbSQL.Delete($"Delete From m_sources Where src_idx = {dto_.src_idx}"))
                            throw new Exception(string.Format("Failed to Delete: {0}", dto_.src_idx));
                        DeletePersistent(dto_);
                        break;
                }
                return true;
            }
            catch (Exception ex)
            {
                // Every exception in this method, including link failures turned into exceptions
                // above, is logged and reported as false.
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "BillingTypeModel-InsertOrUpdate", ex.Message);
                return false;
            }
        }

        public static bool InsertOrUpdate(MicroSourceDto dto_)
        {
            using (var dbSql = new MySqlClientProxy())
            {
                return InsertOrUpdate(dbSql, dto_);
            }
        }

        /// <summary>
        /// All items share one connection. Saving stops at the first failure: items before it have
        /// already been processed and the rest are skipped.
        /// </summary>
        public static bool InsertOrUpdate(List<MicroSourceDto> ldto_)
        {
            using (var dbSQL = new MySqlClientProxy())
            {
                foreach (var itm in ldto_)
                {
                    if (!InsertOrUpdate(dbSQL, itm)) return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Only New and Deleted links are written. A failure returns false without logging, and the
        /// caller turns it into an exception.
        /// </summary>
        private static bool InsertOrUpdate(MySqlClientProxy dbSQL, List<ScrToMediaDto> lDto_)
        {
            foreach (var itm in lDto_)
            {
                switch (itm.Status)
                {
                    case eStatus.New:
                        dbSQL.ClearParameters();
                        string qInsert = $@"
INSERT INTO
    `m_srctomedia`
SET
    `x_srcidx` = {itm.x_scridx},
    `x_medidx` = {itm.x_medidx}";
                        itm.idx = dbSQL.Insert(qInsert);
                        // A returned index below 1 counts as a failed insert.
                        if (itm.idx < 1)
                            return false;

                        itm.Status = eStatus.unChanged;
                        break;

                    case eStatus.Deleted:
                        var qDelete = $@"
DELETE FROM
    `m_srctomedia`
WHERE
    `idx` = {itm.idx}";
                        if (!dbSQL.Delete(qDelete))
                        {
                            return false;
                        }
                        // A deleted link stays in the list with Status Deleted, so a second save
                        // would issue its DELETE again.
                        break;
                }
            }
            return true;
        }
        /// <summary>
        /// Shared by every caller. It is kept sorted by src_code, both by the query's ORDER BY and
        /// by AddPersistent.
        /// </summary>
        public static List<MicroSourceDto> Persistent = new List<MicroSourceDto>();
        /// <summary>
        /// Set only by ReadPersistent, to the newest lastmodified read.
        /// </summary>
        private static DateTime DbLastModified = DateTime.MinValue;

        #region Properties
        public MicroSourceDto Dto { get; set; }

        #endregion

        #region Instances
        public List<MicroSourceDto> lDto = new List<MicroSourceDto>();
        public static MicroSourceModel Create() => new MicroSourceModel();
        #endregion

        #region Constructors
        #endregion

        #region Queries
        /// <summary>
        /// For an insert this builds "Insert Into m_sources  Set src_code = … ,src_name = …
        /// ,src_type = … ,lastmodified = …", using what SetAndAdd returns for each named parameter.
        /// An update also gets " Where src_idx = …".
        /// </summary>
        private static string SetQuery(MicroSourceDto Dto_, MySqlClientProxy dbSQL, string qString_, bool fNew)
        {
            // Parameters from an earlier query on this connection are cleared so they do not carry
            // over.
            dbSQL.ClearParameters();

            qString_ += " Set src_code = " + dbSQL.SetAndAdd("@Code", Dto_.src_code, dbSQL);
            qString_ += " ,src_name =  " + dbSQL.SetAndAdd("@Name", Dto_.src_name, dbSQL);
            qString_ += " ,src_type =  " + dbSQL.SetAndAdd("@Type", Dto_.src_type, dbSQL);
            qString_ += " ,lastmodified =  " + dbSQL.SetAndAdd("@DTlastmodified", Dto_.lastmodified, dbSQL);

            if (!fNew)
                qString_ += " Where src_idx = " + dbSQL.SetAndAdd("@IDX", Dto_.src_idx, dbSQL);

            return qString_;
        }

        #endregion

        #region Persistency
        private static void AddPersistent(MicroSourceDto dto_)
        {
            Persistent.Add(dto_);
            // Re-sorts after every add so the cache keeps the same src_code order as the loading
            // query.
            Persistent.Sort((x, y) => x.src_code.CompareTo(y.src_code));

            // Notifies listeners of the Microbiology cache that it has changed.
            PersistentBroadcast.Broadcast(kvPersistent.Microbiology);
        }

        private static void DeletePersistent(MicroSourceDto dto_)
        {
            // List.Remove matches by the type's equality, so the object passed must equal a cached
            // entry for anything to be removed.
            Persistent.Remove(dto_);
            PersistentBroadcast.Broadcast(kvPersistent.Microbiology);
        }

        private static void UpdatePersistent(MicroSourceDto dto_)
        {
            // Found by src_idx, so a code changed in the edit still matches its cache entry.
            int index = Persistent.FindIndex(i => i.src_idx == dto_.src_idx);
            Persistent.RemoveAt(index);
            // The old entry is removed and the new one added through AddPersistent, which re-sorts
            // and broadcasts.
            AddPersistent(dto_);
        }
        #endregion
    }

}
