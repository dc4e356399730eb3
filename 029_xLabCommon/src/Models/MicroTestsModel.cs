/*
 * Keeps a process-wide cached list of test records loaded from m_tests together with their linked
 * media and source ids, and writes single records back while keeping that cache in step.
 * ReadPersistent runs one joined query and collapses its one-row-per-link result to one row per
 * ts_id. It fills a temporary model through the Init extension, attaches each test's media and
 * sources, and then replaces the static Persistent list. Read and FromId only consult that cached
 * list, so ReadPersistent must run first. InsertOrUpdate branches on a record's Status, runs a
 * parameterised statement built by SetQuery, then adds, replaces or removes the cache entry and
 * broadcasts the change.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using prineTia.Framework;

using MySqlClient;

using xLab.BsModel;
using xLab.Enums;
using WebPortal.Types;

namespace xLab.Common.Models
{
    /// <summary>
    /// Holds one test row plus its linked media and sources; Status tells InsertOrUpdate whether to
    /// insert, update or delete it, and it starts as New.
    /// </summary>
    public class MicroTestDto
    {
        public MicroTestDto()
        {
        }

        /// <summary>
        /// Null until the row is read or inserted; InsertOrUpdate overwrites it with the insert
        /// result, and FromId and UpdatePersistent match entries on it.
        /// </summary>
        public int? ts_id { get; set; } = null;
        public string ts_code { get; set; } = string.Empty;
        public string ts_name { get; set; } = string.Empty;
        public int? ts_type { get; set; } = null;
        public decimal? ts_volume { get; set; } = null;
        public int? ts_primarycontainer { get; set; } = null;
        public int? ts_alqcontainer { get; set; } = null;
        public int? SampleTypeId { get; set; } = null;
        public bool ts_confidential { get; set; } = false;
        public string ts_cpt { get; set; } = string.Empty;
        public string ts_billcode { get; set; } = string.Empty;
        public string ts_note { get; set; } = string.Empty;
        public string ts_uid { get; set; } = string.Empty;
        public string ts_loinc { get; set; } = string.Empty;
        public bool ts_noreport { get; set; } = false;
        public bool IsOrderable { get; set; } = false;
        public string cs_notes { get; set; } = string.Empty;
        /// <summary>
        /// InsertOrUpdate overwrites this with the current time before every insert or update, so a
        /// caller-set value is never written.
        /// </summary>
        public DateTime ts_lastmodified { get; set; } = DateTime.MinValue;
        public int? ts_group { get; set; } = null;
        public eStatus Status { get; set; } = eStatus.New;
        public bool TestOnWorklist { get; set; } = false;
        public bool AllResultsOnWorklist { get; set; } = false;

        /// <summary>
        /// Public fields rather than properties; ReadPersistent fills them, and InsertOrUpdate
        /// hands them to MicroMediaModel and MicroSourceModel after each insert or update.
        /// </summary>
        public List<MicroMediaDto> Media = new List<MicroMediaDto>();
        public List<MicroSourceDto> Sources = new List<MicroSourceDto>();

        /// <summary>
        /// The negative ts_id values keep these entries apart from rows saved through
        /// InsertOrUpdate, which treats an insert id below zero as failure.
        /// </summary>
        public static TestsDto Select = new TestsDto
        {
            ts_id = -2,
            ts_code = BSModel.FromType(eBsAdditions.Select),
            ts_name = "Select Test"
        };

        public static TestsDto New = new TestsDto
        {
            ts_id = -1,
            ts_code = BSModel.FromType(eBsAdditions.New),
            ts_name = "New Test"
        };

        public static TestsDto Default = new TestsDto
        {
            ts_id = -3,
            ts_code = BSModel.FromType(eBsAdditions.Default),
            ts_name = "Default Test"
        };

        public static TestsDto None = new TestsDto
        {
            ts_id = -4,
            ts_code = BSModel.FromType(eBsAdditions.None),
            ts_name = ""
        };
    }

    public static class MicroTestsModelExtensions
    {
        /// <summary>
        /// Appends one entry per row without clearing lDto, so calling it twice on one model
        /// duplicates entries. Each entry is marked Read, so a later InsertOrUpdate does nothing
        /// until the caller changes Status. Media and Sources stay empty here; ReadPersistent fills
        /// them afterwards.
        /// </summary>
        public static void Init(this MicroTestsModel model_, System.Data.DataTable dt_)
        {
            foreach (System.Data.DataRow r in dt_.Rows)
            {
                model_.lDto.Add(new MicroTestDto
                {
                    ts_id = r.ToInt("ts_id"),
                    ts_code = r.ToDbString("ts_code"),
                    ts_name = r.ToDbString("ts_name"),
                    ts_type = r.ToInt("ts_type"),
                    ts_volume = r.ToDecimal("ts_volume"),
                    ts_primarycontainer = r.ToInt("ts_primarycontainer"),
                    ts_alqcontainer = r.ToInt("ts_alqcontainer"),
                    ts_confidential = r.ToBool("ts_confidential"),
                    ts_note = r.ToDbString("ts_note"),
                    ts_noreport = r.ToBool("ts_noreport"),
                    ts_uid = r.ToDbString("ts_uid"),
                    ts_loinc = r.ToDbString("ts_loinc"),
                    ts_lastmodified = r.DbToDateTime("ts_lastmodified"),
                    ts_group = r.ToInt("ts_group"),
                    ts_cpt = r.ToDbString("ts_cpt"),
                    Status = eStatus.Read
                });
            }
        }
    }

    public class MicroTestsModel
    {
        #region Persistent

        /// <summary>
        /// Shared by every caller in the process. ReadPersistent replaces it wholesale, while
        /// AddPersistent, DeletePersistent and UpdatePersistent change it in place and keep it
        /// sorted by ts_code.
        /// </summary>
        public static List<MicroTestDto> Persistent = new List<MicroTestDto>();
        /// <summary>
        /// Set by ReadPersistent to the newest ts_lastmodified among the loaded rows, or to the
        /// current time when that column is null in all of them.
        /// </summary>
        static DateTime DbLastModified = DateTime.MinValue;

        /// <summary>
        /// On any exception this logs the error and returns a new empty list, leaving Persistent as
        /// it was. When the query returns no rows, Persistent becomes an empty list.
        /// </summary>
        public static List<MicroTestDto> ReadPersistent()
        {
            try
            {
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    MicroTestsModel model_ = new MicroTestsModel();

                    // The two LEFT JOINs give one row per media/source pair for each test. A test
                    // with 2 media and 3 sources comes back as 6 rows, and a test with neither
                    // still appears once, with null link columns.
                    string sTest = @"
SELECT
    t.*, mts.x_media, sts.x_source
FROM
    m_tests t
LEFT JOIN m_tstomedia mts ON mts.x_ts = t.ts_id
LEFT JOIN m_tstosource sts ON sts.x_ts = t.ts_id
ORDER BY t.ts_code";

                    DataTable dt = dbSQL.DtQuery(sTest);

                    // This guard also protects CopyToDataTable, which throws on an empty sequence.
                    if (dt.Rows.Count > 0)
                    {
                        object lastModTmp = dt.Compute("MAX(ts_lastmodified)", null);
                        DbLastModified = (lastModTmp == DBNull.Value) ? DateTime.Now : (DateTime)lastModTmp;

                        // Collapses the joined rows to one per ts_id, so the 6 rows in the example
                        // become 1 before Init reads them.
                        DataTable distinctTable = dt.AsEnumerable().Distinct(new DataRowComparer("ts_id")).CopyToDataTable();

                        model_.Init(distinctTable);

                        foreach (var test in model_.lDto)
                        {
                            // Rows with a null x_media are dropped, and duplicates created by the
                            // source join are removed, so the 6 rows in the example yield 2 media.
                            var media = dt.AsEnumerable()
                                .Where(d => d.Field<int?>("ts_id") == test.ts_id)
                                .Where(d => d.Field<int?>("x_media") != null).Distinct(new DataRowComparer("x_media"))
                                .ToList();

                            foreach (DataRow dr in media)
                            {
                                test.Media.Add(MicroMediaModel.FromIdx(dr.ToInt("x_media")));
                            }

                            var sources = dt.AsEnumerable()
                                .Where(d => d.Field<int?>("ts_id") == test.ts_id)
                                .Where(d => d.Field<int?>("x_source") != null).Distinct(new DataRowComparer("x_source"))
                                .ToList();

                            foreach (DataRow dr in sources)
                            {
                                test.Sources.Add(MicroSourceModel.ReadByIdx(dr.ToInt("x_source")));
                            }
                        }
                    }

                    // ToList makes a new list, so the temporary model's list and the cache are
                    // separate lists that still share the same record objects.
                    Persistent = model_.lDto.ToList();
                    return Persistent;
                }
            }
            catch (Exception e)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "MicroTestModel-Persistent", e.Message);
                return new List<MicroTestDto>();
            }
        }

        /// <summary>
        /// Returns the cached list itself rather than a copy, so a caller that changes it changes
        /// the cache.
        /// </summary>
        public static List<MicroTestDto> Read()
        {
            return Persistent;
        }

        /// <summary>
        /// Linear search of the cache, returning the first match or null when none matches.
        /// </summary>
        public static MicroTestDto FromId(int? id_)
        {
            return Persistent.Find(p => p.ts_id == id_);
        }

        /// <summary>
        /// Returns false after any logged exception. It returns true for a Status other than New,
        /// Modified or Deleted, without touching the database. The m_tests row is written first,
        /// then Status becomes Read, then the child lists are saved, and last the cache is updated.
        /// If a child save throws, the row is already written and marked Read, but the cache is
        /// left unchanged and the method returns false.
        /// </summary>
        public static bool InsertOrUpdate(MicroTestDto dto_)
        {
            try
            {
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    switch (dto_.Status)
                    {
                        case eStatus.New:

                            // Set before SetQuery so that the new timestamp is written with the
                            // row.
                            dto_.ts_lastmodified = DateTime.Now;
                            dto_.ts_id = dbSQL.Insert(SetQuery(dto_, dbSQL, "Insert Into m_tests ", true));

                            if (dto_.ts_id < 0) throw new Exception(String.Format("Failed to Insert: {0}", dto_.ts_id));

                            dto_.Status = eStatus.Read;

                            MicroMediaModel.InsertOrUpdate(dto_.Media);
                            MicroSourceModel.InsertOrUpdate(dto_.Sources);


                            // The cache receives this same object, so later edits to dto_ show up
                            // in Persistent as well.
                            AddPersistent(dto_);

                            break;

                        case eStatus.Modified:

                            dto_.ts_lastmodified = DateTime.Now;

                            if (!dbSQL.Update(SetQuery(dto_, dbSQL, "Update m_tests ", false))) throw new Exception(String.Format("Failed to Update: {0}", dto_.ts_id));

                            dto_.Status = eStatus.Read;

                            MicroMediaModel.InsertOrUpdate(dto_.Media);
                            MicroSourceModel.InsertOrUpdate(dto_.Sources);

                            UpdatePersistent(dto_);
                            break;

                        // Only the m_tests row is deleted here. The cache entry is removed through
                        // List.Remove, which matches by reference because MicroTestDto does not
                        // override Equals. dto_ must therefore be the object held in Persistent,
                        // for example one returned by FromId.
                        case eStatus.Deleted:

                            if (!dbSQL.Delete(String.Format("Delete From m_tests where ts_id = {0}", dto_.ts_id))) throw new Exception(String.Format("Failed to Delete: {0}", dto_.ts_id));

                            DeletePersistent(dto_);
                            break;
                    }
                    return true;
                }
            }
            catch (Exception e)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "MicroTestModel-InsertOrUpdate", e.Message);
                return false;
            }
        }
        #endregion

        public MicroTestDto Dto { get; set; }
        public static MicroTestsModel Create() => new MicroTestsModel();

        /// <summary>
        /// Filled by Init; ReadPersistent builds a fresh model on each call, so this list starts
        /// empty there.
        /// </summary>
        public List<MicroTestDto> lDto = new List<MicroTestDto>();

        public MicroTestsModel()
        {
        }

        #region DB


        /// <summary>
        /// Clears the proxy's earlier parameters first, then builds a MySQL "SET column = value"
        /// clause. Each value goes through SetAndAdd, and its return value is spliced into the
        /// text. The same builder serves both the "Insert Into m_tests" and "Update m_tests"
        /// prefixes.
        /// </summary>
        static private string SetQuery(MicroTestDto Dto, MySqlClientProxy dbSQL, string sQuery, bool fNew)
        {
            dbSQL.ClearParameters();

            sQuery += " Set ts_code = " + dbSQL.SetAndAdd("@RCode", Dto.ts_code, dbSQL);
            sQuery += ", ts_name = " + dbSQL.SetAndAdd("@RName", Dto.ts_name, dbSQL);
            sQuery += ", ts_type = " + dbSQL.SetAndAdd("@RType", Dto.ts_type, dbSQL);
            sQuery += ", ts_volume = " + dbSQL.SetAndAdd("@Volumn", Dto.ts_volume, dbSQL);
            sQuery += ", ts_primarycontainer = " + dbSQL.SetAndAdd("@Primary", Dto.ts_primarycontainer, dbSQL);
            sQuery += ", ts_alqcontainer = " + dbSQL.SetAndAdd("@Aliquate", Dto.ts_alqcontainer, dbSQL);
            sQuery += ", ts_confidential = " + dbSQL.SetAndAdd("@Confidential", Dto.ts_confidential, dbSQL);
            sQuery += ", ts_cpt = " + dbSQL.SetAndAdd("@Cpt", Dto.ts_cpt, dbSQL);
            sQuery += ", ts_billcode = " + dbSQL.SetAndAdd("@Billcode", Dto.ts_billcode, dbSQL);
            sQuery += ", ts_uid = " + dbSQL.SetAndAdd("@UID", Dto.ts_uid, dbSQL);
            sQuery += ", ts_loinc = " + dbSQL.SetAndAdd("@Loinc", Dto.ts_loinc, dbSQL);
            sQuery += ", ts_noreport = " + dbSQL.SetAndAdd("@NoReport", Dto.ts_noreport, dbSQL);
            sQuery += ", ts_note = " + dbSQL.SetAndAdd("@Note", Dto.ts_note, dbSQL);
            sQuery += ", ts_group = " + dbSQL.SetAndAdd("@Group", Dto.ts_group, dbSQL);
            sQuery += ", ts_lastmodified = " + dbSQL.SetAndAdd("@LastModified", Dto.ts_lastmodified, dbSQL);

            // Inserts carry no ts_id; the new id instead comes back from dbSQL.Insert.
            if (!fNew)
                sQuery += " where ts_id= " + dbSQL.SetAndAdd("@IDX", Dto.ts_id, dbSQL);

            return sQuery;
        }

        static private void AddPersistent(MicroTestDto dto_)
        {
            Persistent.Add(dto_);
            // String CompareTo is culture-sensitive, so this order can differ from the database's
            // ORDER BY t.ts_code. Every cached ts_code must be non-null for the comparison to run.
            Persistent.Sort((x, y) => x.ts_code.CompareTo(y.ts_code));
            // Runs after every add, including the one inside UpdatePersistent, so an update
            // broadcasts once.
            PersistentBroadcast.Broadcast(kvPersistent.MICROTEST);
        }

        static private void DeletePersistent(MicroTestDto dto_)
        {
            Persistent.Remove(dto_);
            PersistentBroadcast.Broadcast(kvPersistent.MICROTEST);
        }

        static private void UpdatePersistent(MicroTestDto dto_)
        {
            // Finds the entry by ts_id, the key the database update uses, so an edited code still
            // finds it.
            var index = Persistent.FindIndex(i => i.ts_id == dto_.ts_id);
            // Removing before re-adding keeps a single entry per ts_id and lets AddPersistent sort
            // it into place under a possibly changed code.
            Persistent.RemoveAt(index);
            AddPersistent(dto_);
        }
        #endregion
    }

}
