/*
 * Loads medical-necessity rules (rows of state, CPT and ICD in commonxlab.medicalnecessity) from
 * MySQL into static caches, and reads and writes single rule rows. ReadPersistent fills Persistent
 * with one entry per state and CPT. IsReimbursble searches that entry's ICD list, so
 * ReadPersistent must run before any check, or every check passes for lack of a rule.
 * ReadCptGroups fills DictIcdMedNec keyed by CPT alone, and ReadIcdPersistent fills
 * IcdCptPersistent with the CPTs of each ICD. FromState and ByCpt return raw rows, and the two
 * InsertOrUpdate methods write rows back according to each row's Status, opening a new connection
 * per call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using MySqlClient;
using prineTia;
using prineTia.Framework;
using xLab.Enums;

namespace xLab.Common
{
    public class MedicalNecessityModel
    {
        /// <summary>
        /// Cache grouped by state and CPT. ReadPersistent replaces it whole, IsReimbursble reads
        /// it, and the private helpers at the end edit it in place.
        /// </summary>
        public static List<MedicalNecessityGroupDto> Persistent = new List<MedicalNecessityGroupDto>();
        /// <summary>
        /// Cache grouped by ICD, carrying the joined icd table columns; ReadIcdPersistent replaces
        /// it whole.
        /// </summary>
        public static List<IcdMedicalNecessityGroupDto> IcdCptPersistent = new List<IcdMedicalNecessityGroupDto>();
        /// <summary>
        /// Keyed by CPT; each value holds the comma-joined ICDs both as one string and split into a
        /// list.
        /// </summary>
        public static Dictionary<string, CptMedicalNecessityGroupDto> DictIcdMedNec = new Dictionary<string, CptMedicalNecessityGroupDto>();

        public static List<CptMedicalNecessityGroupDto> CptIcdPersistent = new List<CptMedicalNecessityGroupDto>();

        public static List<MedicalNecessityGroupDto> ReadPersistent()
        {
            try
            {
                using (var connection = new MySqlClientProxy())
                {
                    // Rows are grouped by state and cpt, so a CPT listed in several states becomes
                    // one row per state, whose ICDS string joins the ICDs of that state.
                    var sql = @"
SET SESSION group_concat_max_len = @@max_allowed_packet;
SELECT state,cpt, GROUP_CONCAT(icd) AS 'ICDS'
FROM `commonxlab`.`medicalnecessity`
GROUP BY state,cpt
";
                    // The SET statement runs first on the same session and raises the GROUP_CONCAT
                    // length limit to the packet size, so long ICD lists come back whole rather
                    // than cut at the server's default limit.
                    var dt = connection.DtQuery(sql);
                    Persistent = dt.ConvertToList<MedicalNecessityGroupDto>();
                    return Persistent;
                }
            }
            catch (Exception)
            {
                // Persistent is only replaced after a successful query, so on any exception the
                // previous cache stays and callers get an empty list.
                return new List<MedicalNecessityGroupDto>();
            }
        }

        /// <summary>
        /// Fills DictIcdMedNec from the rules grouped by CPT. The dictionary is never cleared, so a
        /// second call throws on the first duplicate key, and the empty catch stops loading at that
        /// point.
        /// </summary>
        public static void ReadCptGroups()
        {
            try
            {
                using (var connection = new MySqlClientProxy())
                {
                    // Grouping by CPT alone merges the ICDs of every state for a CPT into one row.
                    var sql = @"
SET SESSION group_concat_max_len = @@max_allowed_packet;
SELECT state,cpt, GROUP_CONCAT(icd) AS 'ICDS'
FROM `commonxlab`.`medicalnecessity`
GROUP BY cpt
";

                    var dt = connection.DtQuery(sql);
                    foreach (System.Data.DataRow row in dt.Rows)
                    {
                        var cptkey = row.ToDbString("cpt");
                        var icds = row.ToDbString("ICDS");
                        // The string is split as it is: repeats are kept and spaces are not
                        // trimmed, so "E11,I10,E11" gives three entries.
                        var Distict_Icd = icds.Split(',').ToList();
                        CptMedicalNecessityGroupDto dto = new CptMedicalNecessityGroupDto
                        {
                            state = row.ToDbString("state"),
                            cpt = cptkey,
                            icds = icds,
                            icdList = Distict_Icd
                        };

                        DictIcdMedNec.Add(cptkey, dto);
                    }
                }
            }
            catch (Exception)
            {
            }
        }


        public static List<IcdMedicalNecessityGroupDto> ReadIcdPersistent()
        {
            try
            {
                using (var connection = new MySqlClientProxy())
                {
                    // The WHERE on i.idx keeps only rules whose icd has a matching icd_code in the
                    // icd table. Grouping by icd then gives one row per ICD, with its CPTs
                    // comma-joined in ICPTS.
                    var sql = @"
SELECT i.idx, i.icd_code, i.icd_desc, i.lastmodified, state,icd, GROUP_CONCAT(cpt) AS 'ICPTS'
FROM `commonxlab`.`medicalnecessity`
LEFT JOIN `commonxlab`.`icd` i ON i.icd_code = icd
WHERE i.idx IS NOT NULL
GROUP BY icd
";
                    var dt = connection.DtQuery(sql);
                    IcdCptPersistent = dt.ConvertToList<IcdMedicalNecessityGroupDto>();
                    return IcdCptPersistent;
                }
            }
            catch (Exception)
            {
                return new List<IcdMedicalNecessityGroupDto>();
            }
        }

        public static ResponseMedicalNecessity IsReimbursble(string state_, string cpt_, string icd_,DateTime lastRun)
        {
            // Default answer: reimbursable with no reason code. It is returned when no rule exists
            // for the state and CPT, or when the rule admits the ICD.
            var retVal = new ResponseMedicalNecessity {IsReimbusable = true, ReasonCode = ReimbursableReasonCode.None};
            try
            {
                // The state must equal the state stored on the grouped row; each state of a CPT
                // has its own row.
                var persist = Persistent.Find(p => p.cpt == cpt_ && p.state == state_);
                if (persist == null)
                    return retVal;
                // The rule's ICDs are stored as one comma-joined string, as built by the
                // GROUP_CONCAT in ReadPersistent.
                var items = persist.icds.Split(',');
                // An entry of exactly "0" in the list lets every ICD pass. For example, icds
                // "0,E11" returns reimbursable for any icd_.
                if (Array.IndexOf(items, "0") != -1)
                    return retVal;
                // The match is exact and case-sensitive. With icds "E11,I10", icd_ "I10" passes,
                // while "i10" or "J45" falls through to NotFound.
                if (Array.IndexOf(items, icd_) != -1)
                    return retVal;
                return new ResponseMedicalNecessity {IsReimbusable = false, ReasonCode = ReimbursableReasonCode.NotFound};
            }
            catch (Exception)
            {
                // Any exception, such as a null icds string, reports not reimbursable with reason
                // Error.
                return new ResponseMedicalNecessity { IsReimbusable = false, ReasonCode = ReimbursableReasonCode.Error };
            }
        }

        public static List<MedicalNecessityMapDto> FromState(string state_)
        {
            try
            {
                var retVal = new List<MedicalNecessityMapDto>();
                using (var connection = new MySqlClientProxy())
                {
                    var sql = @"
SELECT
    `idx`,`state`,`cpt`,`icd`,`frequency`,`experimental`
FROM
    `commonxlab`.`medicalnecessity`
WHERE
    `state` = @State;";
                    connection.ClearParameters();
                    connection.SetAndAdd(@"@State", state_, connection);
                    var dt = connection.DtQuery(sql);
                    retVal = dt.ConvertToList<MedicalNecessityMapDto>();
                    // Rows come back marked Clean, so InsertOrUpdate skips them until a caller
                    // marks them New, Dirty or Delete.
                    foreach (var medicalNecessityMapDto in retVal)
                        medicalNecessityMapDto.Status = eStatus.Clean;
                    return retVal;
                }
            }
            catch (Exception)
            {
                return new List<MedicalNecessityMapDto>();
            }
        }

        public static List<MedicalNecessityMapDto> ByCpt(string state_, string cpt_)
        {
            try
            {
                using (var connection = new MySqlClientProxy())
                {
                    var sql = @"
SELECT
    `idx`,`state`,`cpt`,`icd`,`frequency`,`experimental`
FROM
    `commonxlab`.`medicalnecessity`
WHERE
    `cpt` = @Cpt
AND
    `state` = @State;";
                    connection.ClearParameters();
                    connection.SetAndAdd(@"@Cpt", cpt_, connection);
                    connection.SetAndAdd(@"@State", state_, connection);
                    var dt = connection.DtQuery(sql);
                    // Unlike FromState, this does not set Status on the rows, so they keep
                    // whatever ConvertToList leaves.
                    return dt.ConvertToList<MedicalNecessityMapDto>();
                }
            }
            catch (Exception)
            {
                return new List<MedicalNecessityMapDto>();
            }
        }

        /// <summary>
        /// Writes one row chosen by its Status. It returns false when the insert gives no id, the
        /// update or delete reports failure, or anything throws. A Clean row does nothing and
        /// returns true.
        /// </summary>
        public static bool InsertOrUpdate(MedicalNecessityMapDto dto_)
        {
            try
            {
                using (var connection = new MySqlClientProxy())
                {
                    switch (dto_.Status)
                    {
                        case eStatus.New:
                            {
                                var sql = @"
INSERT INTO
    `commonxlab`.`medicalnecessity`
SET
    `state` = @State,
    `cpt` = @Cpt,
    `icd` = @Icd,
    `frequency` = @Freq,
    `experimental` = @Exp";
                                connection.ClearParameters();
                                connection.SetAndAdd(@"@State", dto_.state, connection);
                                connection.SetAndAdd(@"@Cpt", dto_.cpt, connection);
                                connection.SetAndAdd(@"@Icd", dto_.icd, connection);
                                connection.SetAndAdd(@"@Freq", dto_.frequency, connection);
                                connection.SetAndAdd(@"@Exp", dto_.experimental, connection);
                                // The value returned by Insert is taken as the new idx. Below 1
                                // counts as a failure, and the dto stays New.
                                var nVal = connection.Insert(sql);
                                if (nVal < 1)
                                {
                                    return false;
                                }
                                dto_.idx = nVal;
                                dto_.Status = eStatus.Clean;
                            }
                            break;
                        case eStatus.Dirty:
                            // The state column is not in the SET list, so an update cannot move a
                            // rule to another state; idx selects the row.
                            var u_sql = @"
UPDATE
    `commonxlab`.`medicalnecessity`
SET
    `cpt` = @Cpt,
    `icd` = @Icd,
    `frequency` = @Freq,
    `experimental` = @Exp
WHERE
    `idx` = @IDX";
                            connection.ClearParameters();
                            connection.SetAndAdd(@"@IDX", dto_.idx, connection);
                            connection.SetAndAdd(@"@Cpt", dto_.cpt, connection);
                            connection.SetAndAdd(@"@Icd", dto_.icd, connection);
                            connection.SetAndAdd(@"@Freq", dto_.frequency, connection);
                            connection.SetAndAdd(@"@Exp", dto_.experimental, connection);
                            if (!connection.Update(u_sql))
                                return false;
                            dto_.Status = eStatus.Clean;
                            break;
                        case eStatus.Delete:
                            var d_sql = @"
DELETE FROM
    `commonxlab`.`medicalnecessity`
WHERE
    `idx` = @IDX";
                            connection.ClearParameters();
                            connection.SetAndAdd(@"@IDX", dto_.idx, connection);
                            if (!connection.Delete(d_sql))
                                return false;
                            break;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Applies the same per-row logic to a list over one connection. It stops at the first
        /// failure and returns false; rows handled before that are already written and marked
        /// Clean, and later rows are untouched.
        /// </summary>
        public static bool InsertOrUpdate(List<MedicalNecessityMapDto> ldto_)
        {
            try
            {
                using (var connection = new MySqlClientProxy())
                {
                    foreach (var dto_ in ldto_)
                    {
                        switch (dto_.Status)
                        {
                            case eStatus.New:
                            {
                                var sql = @"
INSERT INTO
    `commonxlab`.`medicalnecessity`
SET
    `state` = @State,
    `cpt` = @Cpt,
    `icd` = @Icd,
    `frequency` = @Freq,
    `experimental` = @Exp";
                                // One connection serves every row of the loop, so the previous
                                // row's parameters are cleared before binding new ones.
                                connection.ClearParameters();
                                connection.SetAndAdd(@"@State", dto_.state, connection);
                                connection.SetAndAdd(@"@Cpt", dto_.cpt, connection);
                                connection.SetAndAdd(@"@Icd", dto_.icd, connection);
                                connection.SetAndAdd(@"@Freq", dto_.frequency, connection);
                                connection.SetAndAdd(@"@Exp", dto_.experimental, connection);
                                var nVal = connection.Insert(sql);
                                if (nVal < 1)
                                {
                                    return false;
                                }
                                dto_.idx = nVal;
                                dto_.Status = eStatus.Clean;
                            }
                                break;
                            case eStatus.Dirty:
                                var u_sql = @"
UPDATE
    `commonxlab`.`medicalnecessity`
SET
    `cpt` = @Cpt,
    `icd` = @Icd,
    `frequency` = @Freq,
    `experimental` = @Exp
WHERE
    `idx` = @IDX";
                                connection.ClearParameters();
                                connection.SetAndAdd(@"@IDX", dto_.idx, connection);
                                connection.SetAndAdd(@"@Cpt", dto_.cpt, connection);
                                connection.SetAndAdd(@"@Icd", dto_.icd, connection);
                                connection.SetAndAdd(@"@Freq", dto_.frequency, connection);
                                connection.SetAndAdd(@"@Exp", dto_.experimental, connection);
                                if (!connection.Update(u_sql))
                                    return false;
                                dto_.Status = eStatus.Clean;
                                break;
                            case eStatus.Delete:
                                var d_sql = @"
DELETE FROM
    `commonxlab`.`medicalnecessity`
WHERE
    `idx` = @IDX";
                                connection.ClearParameters();
                                connection.SetAndAdd(@"@IDX", dto_.idx, connection);
                                if (!connection.Delete(d_sql))
                                    return false;
                                break;
                        }
                    }
                }

            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        private static void AddPersistent(MedicalNecessityGroupDto dto_)
        {
            Persistent.Add(dto_);
            // Each change to Persistent is followed by a broadcast under the
            // MedicalNecessityGroupList key.
            PersistentBroadcast.Broadcast(kvPersistent.MedicalNecessityGroupList);
        }

        private static void DeletePersistent(MedicalNecessityGroupDto dto_)
        {
            Persistent.Remove(dto_);
            PersistentBroadcast.Broadcast(kvPersistent.MedicalNecessityGroupList);
        }

        private static void UpdatePersistent(MedicalNecessityGroupDto dto_)
        {
            // Finds the first entry with the same CPT, whatever its state, and removes it.
            // AddPersistent then appends the given dto at the end, so list order changes and the
            // broadcast comes from AddPersistent.
            var index = Persistent.FindIndex(i => i.cpt == dto_.cpt);
            Persistent.RemoveAt(index);
            AddPersistent(dto_);
        }
    }
}
