/*
 * Reads, creates and saves QC cups and their result rows in the qccup and qccresults tables
 * through MySqlClientProxy. Each public method opens and disposes its own connection. Loaded cups
 * and results are marked Synced, and saveQCCup uses each object's status to decide whether to
 * insert, update, delete or skip it. A cup is written first so that its qcc_id can be copied into
 * each result's qccr_qccid before the results are written on the same connection.
 */
using System;
using System.Data;
using System.Linq;
using prineTia.Framework;
using xLab.Enums;

namespace xLab.Common
{
    public class QcCupModel
    {

        /// <summary>
        /// Loads the cup with the given qcc_id and its result rows. Only the first matching row is
        /// used. When no row matches, a freshly constructed QcCupDto is returned and no results are
        /// read.
        /// </summary>
        public static QcCupDto readQCCup(int cupid)
        {
            using(var dbsql = new MySqlClient.MySqlClientProxy())
            {
                string query = $"Select * from qccup Where qcc_id={cupid}";
                var l = dbsql.DtQuery(query).ConvertToList<QcCupDto>();
                if (l.Count == 0) return new QcCupDto();

                // Marking the cup and each result Synced means saveQCCup leaves them untouched
                // until a caller sets another status, because its switch has no Synced case.
                l[0].status = eStatus.Synced;
                //Read Results
                query = @"
SELECT
    *
FROM
    qccresults
WHERE
    qccr_qccid = @CUPID
";
                // Parameters are cleared before the second query so that only @CUPID is bound,
                // using the id read back from the cup row.
                dbsql.ClearParameters();
                dbsql.SetAndAdd("@CUPID", l[0].qcc_id, dbsql, eStringAfiOptions.Default);
                var lr = dbsql.DtQuery(query).ConvertToList<QcCresultsDto>();
                l[0].qcrlist = lr;
                foreach(var r in l[0].qcrlist)
                    r.status = eStatus.Synced;
                return l[0];
            }
        }

        /// <summary>
        /// Works like the id overload but looks the cup up by its qcc_cup value through a bound
        /// parameter. If several rows share that value, the first one returned is used.
        /// </summary>
        public static QcCupDto readQCCup(string cup_)
        {
            using (var dbsql = new MySqlClient.MySqlClientProxy())
            {
                string query = "Select * from qccup Where qcc_cup=@CUP";
                dbsql.ClearParameters();
                dbsql.SetAndAdd("@CUP", cup_, dbsql, eStringAfiOptions.Default);
                var l = dbsql.DtQuery(query).ConvertToList<QcCupDto>();
                if (l.Count == 0) return new QcCupDto();

                l[0].status = eStatus.Synced;
                //Read Results
                query = @"
SELECT
    *
FROM
    qccresults
WHERE
    qccr_qccid = @CUPID
";
                dbsql.ClearParameters();
                dbsql.SetAndAdd("@CUPID", l[0].qcc_id, dbsql, eStringAfiOptions.Default);
                var lr = dbsql.DtQuery(query).ConvertToList<QcCresultsDto>();
                l[0].qcrlist = lr;
                foreach (var r in l[0].qcrlist)
                    r.status = eStatus.Synced;

                return l[0];
            }
        }

        /// <summary>
        /// Builds a new open cup for the given material on the workstation's instrument and returns
        /// saveQCCup's outcome. The connection opened here serves only the definition lookup,
        /// because saveQCCup opens its own.
        /// </summary>
        public static bool createNewCup(WorkstationDto thisWorkstation, int qcm)
        {
            using (var dbsql = new MySqlClient.MySqlClientProxy())
            {
                QcCupDto qcd_ = new QcCupDto();
                qcd_.qcc_qcmid = qcm;
                qcd_.qcc_instid = thisWorkstation.InstrumentId;
                qcd_.qcc_referenceby = thisWorkstation.Instrument.inst_referenceby;
                qcd_.qcc_wid = thisWorkstation.Id;
                qcd_.qcc_status = "O";
                qcd_.qcc_dtcreated = DateTime.Now;
                qcd_.status = eStatus.New;

                //Read the rsid
                string rsquery = $"Select qcd_rsid From qcdef where qcd_qcmid={qcm} and qcd_instid={thisWorkstation.InstrumentId} " +
                    $"And qcd_rsid IN(SELECT x_rs FROM xref_wstotest INNER JOIN xtsrs ON x_ts = x_testid WHERE x_wid = {thisWorkstation.Id})";
                // Picks the result sets that qcdef defines for this material and instrument,
                // limited to those linked to the workstation's tests through xref_wstotest and
                // xtsrs. Each returned row becomes one New result with status "O". With no rows,
                // the cup is still saved with an empty result list.
                var rs = dbsql.DtQuery(rsquery);
                foreach (DataRow r in rs.Rows)
                {
                    var qcr_ = new QcCresultsDto();
                    qcr_.qccr_status = "O";
                    qcr_.qccr_rsid = (r["qcd_rsid"].OtoInt());
                    qcr_.status = eStatus.New;
                    qcd_.qcrlist.Add(qcr_);
                }
                return saveQCCup(qcd_);
            }            
        }

        /// <summary>
        /// Writes the cup according to its status and returns false on the first failure. For New,
        /// the id returned by Insert replaces qcc_id, and a negative id counts as failure. The cup
        /// is set Synced before its results are saved, so a later result failure returns false
        /// while the cup keeps Synced and its id. Delete removes only the qccup row and does not
        /// visit the results.
        /// </summary>
        public static bool saveQCCup(QcCupDto thisQCCup)
        {
            using (var dbsql = new MySqlClient.MySqlClientProxy())
            {
                switch (thisQCCup.status)
                {
                    case eStatus.New:
                        thisQCCup.qcc_id = dbsql.Insert(setupQCCQuery(thisQCCup, dbsql, "Insert Into qccup ", true));
                        if (thisQCCup.qcc_id < 0)
                        {
                            return false;
                        }
                        thisQCCup.status = eStatus.Synced;
                        if (!saveQCCR(thisQCCup, dbsql)) return false;
                        break;

                    case eStatus.Modified:
                        if (dbsql.Update(setupQCCQuery(thisQCCup, dbsql, "Update qccup ", false)))
                        {
                            thisQCCup.status = eStatus.Synced;
                        }
                        else return false;

                        if (!saveQCCR(thisQCCup, dbsql)) return false;
                        break;

                    case eStatus.Delete:
                        return dbsql.Delete($"Delete From qccup Where qcc_id={thisQCCup.qcc_id}");
                }

                return true;
            }
        }

        /// <summary>
        /// Returns the workstation's cups as a table whose aliased columns read as headers.
        /// Although qcmaterial is left-joined, the facility test in WHERE drops cups with no
        /// material row, because qm.facility is NULL for them.
        /// </summary>
        public static DataTable ReadCups(WorkstationDto ws_)
        {
            using (var dbsql = new MySqlClient.MySqlClientProxy())
            {
                string query = $@"
SELECT
    qc.qcc_id, qc.qcc_cup AS 'CUP', qm.qcm_name AS 'Control',  
    qc.qcc_status AS 'Status', qc.qcc_dtcreated AS 'Date Time'
FROM 
    qccup qc
LEFT JOIN 
    qcmaterial qm ON qm.qcm_id = qc.qcc_qcmid
WHERE 
    qc.qcc_wid = {ws_.Id} 
AND 
    qm.facility = {ws_.WsFacility}
";
                return dbsql.DtQuery(query);
            }
        }

        /// <summary>
        /// Copies the cup's id into every result before saving it, so results of a cup that was
        /// just inserted point at the new row. Stops at the first failing result, which leaves the
        /// later results unsaved and their status unchanged.
        /// </summary>
        private static bool saveQCCR(QcCupDto localCup, MySqlClient.MySqlClientProxy dbSQL)
        {
            foreach(QcCresultsDto r in localCup.qcrlist)
            {
                r.qccr_qccid = localCup.qcc_id;
                if (!saveQCCResults(r, dbSQL)) return false;
            }
            return true;
        }

        /// <summary>
        /// Applies the same status rules as saveQCCup to one result row. New inserts and stores the
        /// returned id, with a negative id meaning failure. Modified updates, and Delete removes
        /// the row by qccr_id. Synced or any other status is skipped and returns true.
        /// </summary>
        private static bool saveQCCResults(QcCresultsDto localResult, MySqlClient.MySqlClientProxy dbSQL)
        {
            switch (localResult.status)
            {
                case eStatus.New:
                    localResult.qccr_id = dbSQL.Insert(setupQCCRQuery(localResult, dbSQL, "Insert Into qccresults ", true));
                    if (localResult.qccr_id < 0)
                        return false;
                    else
                        localResult.status = eStatus.Synced;
                    break;
                case eStatus.Modified:
                    if (dbSQL.Update(setupQCCRQuery(localResult, dbSQL, "Update qccresults ", false)))
                        localResult.status = eStatus.Synced;
                    else return false;
                    break;
                case eStatus.Delete:
                    return dbSQL.Delete($"Delete From qccresults Where qccr_id={localResult.qccr_id}");
            }
            return true;
        }

        /// <summary>
        /// Clears earlier parameters, then builds MySQL "INSERT ... SET" or "UPDATE ... SET" text
        /// for a cup and binds its values on dbSQL. The prefix passed in names the statement and
        /// table. When newflag is true, the WHERE clause is omitted and qcc_id is not in the column
        /// list.
        /// </summary>
        private static string setupQCCQuery(QcCupDto localCup, MySqlClient.MySqlClientProxy dbSQL, string query, bool newflag)
        {
            dbSQL.ClearParameters();
            query = $"{query} Set qcc_qcmid = @Qcm,";
            query = $"{query} qcc_instid = @Instid,";
            query = $"{query} qcc_cup = @Cup,";
            query = $"{query} qcc_seq = @Seq,";
            query = $"{query} qcc_traycup = @Traycup,";
            query = $"{query} qcc_wid = @Wid,";
            query = $"{query} qcc_status = @Status,";
            query = $"{query} qcc_dtcreated = @DTcreated,";
            query = $"{query} qcc_referenceby = @Referenceby";
            if (!newflag) query = $"{query} Where qcc_id = @QCCID";

            dbSQL.AddWithValue("@Qcm", localCup.qcc_qcmid, eStringAfiOptions.SetNull);
            dbSQL.AddWithValue("@Instid", localCup.qcc_instid, eStringAfiOptions.SetNull);
            dbSQL.AddWithValue("@Cup", localCup.qcc_cup, eStringAfiOptions.SetNull);
            dbSQL.AddWithValue("@Seq", localCup.qcc_seq, eStringAfiOptions.SetNull);
            dbSQL.AddWithValue("@Traycup", localCup.qcc_traycup, eStringAfiOptions.SetNull);
            dbSQL.AddWithValue("@Wid", localCup.qcc_wid, eStringAfiOptions.SetNull);
            dbSQL.AddWithValue("@Status", localCup.qcc_status, eStringAfiOptions.SetNull);
            dbSQL.AddWithValue("@DTcreated", localCup.qcc_dtcreated, eStringAfiOptions.SetNull);
            dbSQL.AddWithValue("@Referenceby", localCup.qcc_referenceby, eStringAfiOptions.SetNull);
            // @QCCID is bound for both kinds of statement, but only the update text refers to it.
            dbSQL.AddWithValue("@QCCID", localCup.qcc_id, eStringAfiOptions.SetNull);
            return query;
        }

        /// <summary>
        /// Builds the result-row statement with the same prefix, newflag and parameter-clearing
        /// rules as setupQCCQuery. qccr_qccid must already hold the cup id, which saveQCCR sets.
        /// </summary>
        private static string setupQCCRQuery(QcCresultsDto localResult, MySqlClient.MySqlClientProxy dbSQL, string query, bool newflag)
        {
            dbSQL.ClearParameters();
            query = $"{query} Set qccr_qccid = @Qccid,";
            query = $"{query} qccr_rsid = @Rsid,";
            query = $"{query} qccr_status = @Status,";
            query = $"{query} qccr_result = @Result,";
            query = $"{query} qccr_dtrun = @DTrun,";
            query = $"{query} qccr_sd = @SD,";
            query = $"{query} qccr_wg = @WG,";
            query = $"{query} qccr_comments = @Cmt";
            if (!newflag) query = $"{query} Where qccr_id = @QCCRID";

            dbSQL.AddWithValue("@Qccid", localResult.qccr_qccid, eStringAfiOptions.SetNull);
            dbSQL.AddWithValue("@Rsid", localResult.qccr_rsid, eStringAfiOptions.SetNull);
            dbSQL.AddWithValue("@Status", localResult.qccr_status, eStringAfiOptions.SetNull);
            dbSQL.AddWithValue("@Result", localResult.qccr_result, eStringAfiOptions.SetNull);
            dbSQL.AddWithValue("@DTrun", localResult.qccr_dtrun, eStringAfiOptions.SetNull);
            dbSQL.AddWithValue("@SD", localResult.qccr_sd, eStringAfiOptions.SetNull);
            dbSQL.AddWithValue("@WG", localResult.qccr_wg, eStringAfiOptions.SetNull);
            // @QCCRID is bound even for an insert, where the text does not use it.
            dbSQL.AddWithValue("@QCCRID", localResult.qccr_id, eStringAfiOptions.SetNull);
            dbSQL.AddWithValue("@Cmt", localResult.qccr_comments, eStringAfiOptions.SetNull);
            return query;
        }
    }
}
