/*
 * Reads and saves QC alpha definitions in the qcalphadef table, with their allowed values in
 * qcalphavalues. The readers load the matching definitions, then run a further query for each one
 * to fill its AlphaValues, and mark every row Retrieved through a constant Status column.
 * InsertOrUpdate acts on each definition by its eStatus and then calls UpdateChildren on the same
 * proxy to apply each child's own status. IsQcAlphaOut tests a result value against a loaded
 * definition's values. Exceptions are caught and turned into an empty list, null or false.
 */
using MySqlClient;
using System;
using System.Collections.Generic;
using prineTia.Framework;
using xLab.Enums;

namespace xLab.Common
{
    /// <summary>
    /// One qcalphadef row together with its child values and its edit status.
    /// </summary>
    public class QcAlphaDefDto
    {
        public int? idx { get; set; }
        public int? qcmid { get; set; }
        public int? qcinstid { get; set; }
        public int? rsid { get; set; }
        public string value { get; set; }
        #region For GUI
        /// <summary>
        /// Starts as an empty list, so iterating it works even before any values are loaded.
        /// </summary>
        public List<QcAlphaValuesDto> AlphaValues { get; set; } = new List<QcAlphaValuesDto>();
        /// <summary>
        /// Decides what InsertOrUpdate does with the row; the read queries set it to Retrieved.
        /// </summary>
        public eStatus Status { get; set; }
        #endregion
    }
    public class QcAlphaValuesDto
    {
        public int? idx { get; set; }
        /// <summary>
        /// Holds the idx of the parent qcalphadef row.
        /// </summary>
        public int? qcadef { get; set; }
        public string value { get; set; }
        #region For GUI
        public eStatus Status { get; set; }
        #endregion
    }
    public class QcAlphaDefModel
    {
        /// <summary>
        /// Returns every definition for the material and instrument pair, each with its values, or
        /// an empty list if the query throws.
        /// </summary>
        public static List<QcAlphaDefDto> FromInstrumentMaterial(int? instid_ ,int? materialid_)
        {
            try
            {
                using (MySqlClient.MySqlClientProxy dbSysPara = new MySqlClient.MySqlClientProxy())
                {
                    // The enum value is cast to int and written into the SQL as a literal column,
                    // so ConvertToList fills Status with Retrieved.
                    string sql = $@"
SELECT
    qcd.`idx`,qcd.`qcmid`,qcd.`qcinstid`,qcd.`rsid`,qcd.`value`,
    {(int)eStatus.Retrieved} AS 'Status'
FROM
    `qcalphadef` qcd
WHERE
    `qcmid` = @Mat
AND
    `qcinstid` = @Inst
";

                    dbSysPara.ClearParameters();
                    dbSysPara.SetAndAdd("@Mat", materialid_, dbSysPara);
                    dbSysPara.SetAndAdd("@Inst", instid_, dbSysPara);

                    var ret = dbSysPara.DtQuery(sql).ConvertToList<QcAlphaDefDto>();

                    // Runs one additional query per definition on the same proxy, so n definitions
                    // cost n+1 queries.
                    foreach (var def in ret) {
                        var strQuery = $@"
SELECT
    av.`idx`,av.`qcadef`,av.`value`,
    {(int)eStatus.Retrieved} AS 'Status'
FROM
    `qcalphavalues` av
WHERE
    av.`qcadef` = {def.idx}
";

                        def.AlphaValues = dbSysPara.DtQuery(strQuery).ConvertToList<QcAlphaValuesDto>();
                    }
                    return ret;
                }
            }
            catch (System.Exception exc)
            {
                return new List<QcAlphaDefDto>();
            }
        }
        /// <summary>
        /// Adds a result filter; it returns null when there is no match or an exception, and loads
        /// children for every match but returns only the first.
        /// </summary>
        public static QcAlphaDefDto FromInstMatResult(int? instid_, int? materialid_, int? rsid_)
        {
            try
            {
                using (MySqlClient.MySqlClientProxy dbSysPara = new MySqlClient.MySqlClientProxy())
                {
                    string sql = $@"
SELECT
    qcd.`idx`,qcd.`qcmid`,qcd.`qcinstid`,qcd.`rsid`,qcd.`value`,
    {(int)eStatus.Retrieved} AS 'Status'
FROM
    `qcalphadef` qcd
WHERE
    `qcmid` = @Mat
AND
    `qcinstid` = @Inst
AND
    `rsid` = @Rsid
";

                    dbSysPara.ClearParameters();
                    dbSysPara.SetAndAdd("@Mat", materialid_, dbSysPara);
                    dbSysPara.SetAndAdd("@Inst", instid_, dbSysPara);
                    dbSysPara.SetAndAdd("@Rsid", rsid_, dbSysPara);

                    var ret = dbSysPara.DtQuery(sql).ConvertToList<QcAlphaDefDto>();
                    if (ret.Count == 0) return null;

                    foreach (var def in ret)
                    {
                        var strQuery = $@"
SELECT
    av.`idx`,av.`qcadef`,av.`value`,
    {(int)eStatus.Retrieved} AS 'Status'
FROM
    `qcalphavalues` av
WHERE
    av.`qcadef` = {def.idx}
";

                        def.AlphaValues = dbSysPara.DtQuery(strQuery).ConvertToList<QcAlphaValuesDto>();
                    }
                    return ret[0];
                }
            }
            catch (System.Exception exc)
            {
                return null;
            }
        }
        /// <summary>
        /// Uses C# string equality, which is ordinal and case-sensitive; with values "POS" and
        /// "NEG", "POS" gives true and "pos" gives false. defDto_ must not be null.
        /// </summary>
        public static bool IsQcAlphaOut(QcAlphaDefDto defDto_, string value_)
        {
            var val = defDto_.AlphaValues.Find(v => v.value == value_);
            if (val == null)
                return false;
            return true;
        }
        /// <summary>
        /// Handles the definitions in list order and returns false at the first failed write,
        /// leaving later items untouched.
        /// </summary>
        public static bool InsertOrUpdate(List<QcAlphaDefDto> ldto_)
        {
            try
            {
                using (MySqlClient.MySqlClientProxy dbSysPara = new MySqlClient.MySqlClientProxy())
                {
                    foreach (var dto_ in ldto_)
                    {
                        // Retrieved and any other status match no case, so nothing is written for
                        // that definition or for its children.
                        switch (dto_.Status)
                        {
                            case eStatus.NewRecord:
                                {
                                    string strInsert = $@"
INSERT INTO
    `qcalphadef`
SET `qcmid` = @Mid,
    `qcinstid` = @Instid,
    `rsid` = @Rsid,
    `value` = @Value";

                                    dbSysPara.ClearParameters();
                                    dbSysPara.SetAndAdd("@Mid", dto_.qcmid, dbSysPara);
                                    dbSysPara.SetAndAdd("@Instid", dto_.qcinstid, dbSysPara);
                                    dbSysPara.SetAndAdd("@Rsid", dto_.rsid, dbSysPara);
                                    dbSysPara.SetAndAdd("@Value", dto_.value, dbSysPara);

                                    // Insert's return value becomes the new idx, and a value below
                                    // 1 is taken as failure. This has to happen before
                                    // UpdateChildren, because the children use this idx.
                                    dto_.idx = dbSysPara.Insert(strInsert);
                                    if (dto_.idx < 1) return false;

                                    // Marking it Retrieved means saving the same list again does
                                    // not insert it twice.
                                    dto_.Status = eStatus.Retrieved;
                                    UpdateChildren(dto_, dbSysPara);
                                }
                                break;
                            case eStatus.Modified:
                                {
                                    string strUpdate = $@"
Update
    `qcalphadef`
SET `qcmid` = @Mid,
    `qcinstid` = @Instid,
    `rsid` = @Rsid,
    `value` = @Value
WHERE
    `idx` = @Idx";
                                    dbSysPara.ClearParameters();
                                    dbSysPara.SetAndAdd("@Mid", dto_.qcmid, dbSysPara);
                                    dbSysPara.SetAndAdd("@Instid", dto_.qcinstid, dbSysPara);
                                    dbSysPara.SetAndAdd("@Rsid", dto_.rsid, dbSysPara);
                                    dbSysPara.SetAndAdd("@Value", dto_.value, dbSysPara);
                                    dbSysPara.SetAndAdd("@Idx", dto_.idx, dbSysPara);

                                    if (!dbSysPara.Update(strUpdate)) return false;

                                    dto_.Status = eStatus.Retrieved;
                                    UpdateChildren(dto_, dbSysPara);
                                }
                                break;
                            case eStatus.Delete:
                                {
                                    string strDelete = $@"
DELETE FROM
    `qcalphadef`
WHERE
    `idx` = @Idx
    ";
                                    dbSysPara.ClearParameters();
                                    dbSysPara.SetAndAdd("@Idx", dto_.idx, dbSysPara);
                                    if (!dbSysPara.Delete(strDelete)) return false;

                                    // Runs after the parent row is deleted, applying each child's
                                    // own status.
                                    UpdateChildren(dto_, dbSysPara);
                                }
                                break;
                        }
                    }
                }
                return true;
            }
            catch (System.Exception exc)
            {
                return false;
            }
        }


        /// <summary>
        /// Inserts NewRecord children under the parent's idx and deletes Delete children; other
        /// statuses are skipped. It stops and returns false at the first failed write.
        /// </summary>
        static bool UpdateChildren(QcAlphaDefDto dto_, MySqlClientProxy dbSQL)
        {
            foreach (var val in dto_.AlphaValues)
            {
                switch (val.Status)
                {
                    case eStatus.NewRecord:
                        {
                            // Copies the parent idx into the object as well, so it matches the
                            // inserted row.
                            val.qcadef = dto_.idx;
                            string strInsert = $@"
INSERT INTO
    `qcalphavalues`
SET
    `qcadef` = @Idx, `value` = @Value
";
                            dbSQL.ClearParameters();
                            dbSQL.SetAndAdd("@Value", val.value, dbSQL);
                            dbSQL.SetAndAdd("@Idx", dto_.idx, dbSQL);

                            val.idx = dbSQL.Insert(strInsert);
                            if (val.idx < 1) return false;
                            val.Status = eStatus.Retrieved;
                        }
                        break;
                    // The deleted child stays in AlphaValues with its Delete status.
                    case eStatus.Delete:
                        string strDelete = $@"
DELETE FROM
    `qcalphavalues`
WHERE
    `idx` = @Idx
";
                        dbSQL.ClearParameters();
                        dbSQL.SetAndAdd("@Idx", val.idx, dbSQL);
                        if (!dbSQL.Delete(strDelete)) return false;
                        break;
                }
            }
            return true;
        }
    }
}
