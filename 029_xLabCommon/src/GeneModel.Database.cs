/*
 * Keeps an in-memory list of genes, each with the result rows linked to it, and writes gene
 * changes back to the genes and genetoresult tables. ReadPersistent rebuilds the static Persistent
 * list from one joined query. InsertOrUpdate writes NEW and EDIT genes and their results over one
 * connection, then adds or replaces each gene in Persistent. Cache additions and removals
 * broadcast GENES. FromRid and UpdatePersistent search Persistent, so they see only what the last
 * read or save placed there.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using prineTia.Framework;
using xLab.Enums;
using MySqlClient;

namespace xLab.Common
{    
    public class GeneModel
    {
        public GeneDto Dto { get; set; }
        public List<GeneDto> lDto { get; set; } = new List<GeneDto>();

        /// <summary>
        /// Set by ReadPersistent to the newest lastmodified among the joined rows, or to
        /// DateTime.Now when rows exist but none has a value. It stays at MinValue when the query
        /// returns no rows or itself fails.
        /// </summary>
        static DateTime DbLastModified = DateTime.MinValue;

        /// <summary>
        /// Shared cache kept in name order. ReadPersistent replaces the list object, while the add,
        /// update and delete helpers change it in place.
        /// </summary>
        public static List<GeneDto> Persistent = new List<GeneDto>();

        /// <summary>
        /// Returns the genes read, or an empty list on any exception. On success the returned list
        /// is the same object as Persistent. A failed read leaves the earlier cache in place, while
        /// a read with no rows empties it.
        /// </summary>
        public static List<GeneDto> ReadPersistent()
        {
            var ret = new List<GeneDto>();

            try
            {
                using (var dbSql = new MySqlClientProxy())
                {
                    var model = new GeneModel();
                    DbLastModified = DateTime.MinValue;

                    var dt = dbSql.DtQuery(@"
Select
    g.*, gr.* 
FROM
    genes g
LEFT JOIN genetoresult gr on gr.geneidx = g.idx
Order By g.name");
                    if (dt.Rows.Count > 0)
                    {
                        var oLastModified = dt.Compute("MAX(lastmodified)", null);
                        DbLastModified = oLastModified == DBNull.Value ? DateTime.Now : (DateTime)oLastModified;

                        // Every joined row carries its gene's name, so grouping by name gives one
                        // entry per gene, in the order names first appear, which follows the ORDER
                        // BY. Genes sharing a name merge into one.
                        var grouped = dt.AsEnumerable().GroupBy(b => b.Field<string>("name")).Select(g => new { name = g.Key });

                        foreach(var gene in grouped)
                        {
                            // Example: gene A with two genetoresult rows gives two joined rows
                            // here; the first builds the GeneDto and both add a GeneToResultDto,
                            // so results holds two entries.
                            var list = dt.AsEnumerable().Where(b => b.Field<string>("name") == gene.name).ToList();
                            GeneDto dtogene = null;
                            foreach (var dr in list)
                            {
                                if (dtogene == null)
                                {
                                    dtogene = new GeneDto
                                    {
                                        idx = dr.ToInt("idx", true),
                                        name = dr.ToDbString("name"),
                                        cpt = dr.ToDbString("cpt"),
                                        lastmodified = dr.DbToDateTime("lastmodified"),
                                        Status = eStatus.OK
                                    };
                                }

                                // The result's own key is read from idx1, kept apart from the
                                // gene's idx read above.
                                var dtorslt = new GeneToResultDto
                                {
                                    idx = dr.ToInt("idx1", true),
                                    geneidx = dr.ToInt("geneidx", true),
                                    rsid = dr.ToInt("rsid", true),
                                    ncbi = dr.ToDbString("ncbi"),
                                    Status = eStatus.OK
                                };
                                dtogene.results.Add(dtorslt);
                            }
                            ret.Add(dtogene);
                        }
                    }
                    Persistent = ret;
                }
            }
            catch (Exception)
            {
                ret = new List<GeneDto>();
            }
            return ret;
        }
        /// <summary>
        /// Appends, then re-sorts by name with string CompareTo so the cache keeps name order, and
        /// broadcasts GENES once the list is in its new state.
        /// </summary>
        static void AddPersistent(GeneDto dto_)
        {
            Persistent.Add(dto_);
            Persistent.Sort((x, y) => x.name.CompareTo(y.name));
            PersistentBroadcast.Broadcast(kvPersistent.GENES);
        }
        static void DeletePersistent(GeneDto dto_)
        {
            Persistent.Remove(dto_);
            PersistentBroadcast.Broadcast(kvPersistent.GENES);
        }
        /// <summary>
        /// Removes the cached gene with the same idx, then re-adds through AddPersistent so the new
        /// entry is sorted into place and one broadcast goes out.
        /// </summary>
        static void UpdatePersistent(GeneDto dto_)
        {
            var idx = Persistent.FindIndex(i => i.idx == dto_.idx);
            Persistent.RemoveAt(idx);
            AddPersistent(dto_);
        }

        /// <summary>
        /// Writes each result by its Status: NEW rows are inserted and take the returned key, EDIT
        /// rows are updated by idx, and other statuses are skipped. Stops with false at the first
        /// failure; rows written before it stay written and marked OK. Parameters are cleared per
        /// row on the caller's connection so no binding carries over.
        /// </summary>
        static bool InsertOrUpdateGeneToResult(List<GeneToResultDto> lDto, MySqlClientProxy dbSQL)
        {
            foreach(var item in lDto)
            {
                dbSQL.ClearParameters();
                switch (item.Status)
                {
                    case eStatus.NEW:
                        var insert_qry = @"
INSERT INTO
    genetoresult
SET `geneidx` = @GeneIdx,
    `rsid` = @Rsid,
    `ncbi` = @NCBI
    ";

                        dbSQL.SetAndAdd("@GeneIdx", item.geneidx, dbSQL);
                        dbSQL.SetAndAdd("@Rsid", item.rsid, dbSQL);
                        dbSQL.SetAndAdd("@NCBI", item.ncbi, dbSQL);
                        item.idx = dbSQL.Insert(insert_qry);
                        // A key above zero counts as stored, and marking the row OK keeps a later
                        // save from inserting it again.
                        if (item.idx > 0)
                        {
                            item.Status = eStatus.OK;
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case eStatus.EDIT:
                        var update_qry = @"
UPDATE
    genetoresult
SET `geneidx` = @GeneIdx,
    `rsid` = @Rsid,
    `ncbi` = @NCBI
WHERE
    `idx` = @IDX
    ";
                        dbSQL.SetAndAdd("@GeneIdx", item.geneidx, dbSQL);
                        dbSQL.SetAndAdd("@Rsid", item.rsid, dbSQL);
                        dbSQL.SetAndAdd("@NCBI", item.ncbi, dbSQL);
                        dbSQL.SetAndAdd("@IDX", item.idx, dbSQL);

                        if (!dbSQL.Update(update_qry))
                        {
                            return false;
                        }

                        break;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns the first cached gene, in Persistent order, having a result whose rsid equals
        /// rsid_, or null when none matches.
        /// </summary>
        public static GeneDto FromRid(int? rsid_)
        {
            foreach (var dto in Persistent)
            {
                var rslt = dto.results.Find(r => r.rsid == rsid_);
                if(rslt != null)
                {
                    return dto;
                }
            }
            return null;            
        }

        /// <summary>
        /// Handles genes in list order on one connection and returns false at the first failed
        /// insert or update, or on any exception; genes handled before that stay written and
        /// cached. Genes with another status are skipped.
        /// </summary>
        public static bool InsertOrUpdate(List<GeneDto> lDto)
        {
            try
            {
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    for (int i = 0; i < lDto.Count; i++)
                    {
                        var dto = lDto[i];

                        dbSQL.ClearParameters();
                        switch (dto.Status)
                        {
                            case eStatus.NEW:
                                var insert_qry = @"
INSERT INTO
    genes
SET `name` = @Name,
    `cpt` = @CPT,
    `modifier` = @Modifier,
    `lastmodified` = @LastModified
    ";
                                dbSQL.SetAndAdd("@Name", dto.name, dbSQL);
                                dbSQL.SetAndAdd("@CPT", dto.cpt, dbSQL);
                                dbSQL.SetAndAdd("@Modifier", dto.modifier, dbSQL);
                                dbSQL.SetAndAdd("@LastModified", DateTime.Now, dbSQL);
                                dto.idx = dbSQL.Insert(insert_qry);
                                // Insert returns the new key; below 1 means the gene row was not
                                // stored.
                                if (dto.idx < 1)
                                    return false;

                                // The gene is OK as soon as its row exists, before its results are
                                // written, so a failed result write does not lead to the gene
                                // being inserted twice on a later call.
                                dto.Status = eStatus.OK;
                                // New result rows must point at the key just returned, so each
                                // result's geneidx is set before they are written.
                                foreach (var _dto in dto.results)
                                    _dto.geneidx = dto.idx;
                                if (!InsertOrUpdateGeneToResult(dto.results, dbSQL))
                                    return false;                                
                                AddPersistent(dto);

                                break;
                            case eStatus.EDIT:
                                var update_qry = @"
UPDATE
    genes
SET `name` = @Name,
    `cpt` = @CPT,
    `modifier` = @Modifier,
    `lastmodified` = @LastModified
WHERE `idx` = @IDX
    ";
                                dbSQL.SetAndAdd("@Name", dto.name, dbSQL);
                                dbSQL.SetAndAdd("@CPT", dto.cpt, dbSQL);
                                dbSQL.SetAndAdd("@Modifier", dto.modifier, dbSQL);
                                dbSQL.SetAndAdd("@LastModified", DateTime.Now, dbSQL);
                                dbSQL.SetAndAdd("@IDX", dto.idx, dbSQL);

                                // An edit writes the gene row, then its results not yet stored.
                                if (!dbSQL.Update(update_qry))
                                    return false;
                                foreach (var _dto in dto.results)
                                    _dto.geneidx = dto.idx;
                                if (!InsertOrUpdateGeneToResult(dto.results, dbSQL))
                                    return false;

                                UpdatePersistent(dto);
                                break;
                        }
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
