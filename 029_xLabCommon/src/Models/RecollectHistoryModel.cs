/*
 * Writes single rows of recollecthistory and reads a display list of them. ViewByDateTime turns
 * container, sample, patient, facility and user ids into readable text through subqueries, and its
 * column aliases match RecollectHistoryView's property names. InsertOrUpdate inserts, updates or
 * deletes one record depending on its Status, and SetQuery builds the parameterised SET clause.
 * Nothing is cached, and exceptions become an empty list or false without logging.
 */
using System;
using System.Collections.Generic;
using prineTia.Framework;
using xLab.Enums;
using MySqlClient;

namespace xLab.Common.Models
{
    /// <summary>
    /// dtcreated defaults to the moment the object is built, so a record saved later keeps that
    /// earlier time unless the caller sets it.
    /// </summary>
    public class RecollectHistoryDto
    {
        public RecollectHistoryDto()
        {
        }

        public int idx { get; set; }
        public int cont_idx { get; set; }
        public int sid { get; set; }
        public string patient_mrn { get; set; }
        public int? facility { get; set; }
        public int? user { get; set; }
        public string reason { get; set; }
        public DateTime dtcreated { get; set; } = DateTime.Now;
        public eStatus Status { get; set; } = eStatus.New;
    }

    public class RecollectHistoryView
    {

        public string Container { get; set; }

        public string Accession { get; set; }

        public string Patient { get; set; }

        public string Facility { get; set; }

        public string User { get; set; }

        public string Reason { get; set; }

        public DateTime Entered { get; set; }
    }

    public class RecollectHistoryModel
    {
        /// <summary>
        /// Returns rows created at or after datetime_, in no fixed order since there is no ORDER
        /// BY. Each subquery gives NULL when nothing matches, so an unknown facility id yields a
        /// null Facility. Any exception gives an empty list.
        /// </summary>
        public static List<RecollectHistoryView> ViewByDateTime(DateTime datetime_)
        {
            try
            {
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    var sQuery = @"
SELECT 
(SELECT cont_id FROM container WHERE cont_idx = tc.cont_idx) AS 'Container',
(SELECT s_accno FROM samples WHERE s_id = tc.sid) AS 'Accession',
(SELECT CONCAT(pt_Fname,' ', pt_lname) FROM patient WHERE pt_mrn = tc.patient_mrn) AS 'Patient',
(SELECT fname FROM facilities WHERE fid = tc.facility) AS 'Facility',
(SELECT CONCAT(UFname, ' ',ULname) FROM users WHERE UID = tc.user) AS 'User',
tc.reason AS 'Reason',
tc.dtcreated AS 'Entered'
FROM recollecthistory tc
WHERE tc.dtcreated >= '" + datetime_.ToMySqlDateTimeString() + "'";

                    return dbSQL.DtQuery(sQuery).ConvertToList<RecollectHistoryView>();
                }
            }
            catch (Exception)
            {
                return new List<RecollectHistoryView>();
            }
        }

        /// <summary>
        /// An insert id below 1 returns false and leaves Status as New. For Modified, the result is
        /// true whether or not the update succeeds, and only a success turns Status to Read, so
        /// callers must check Status. Other statuses return true without a database call.
        /// </summary>
        public static bool InsertOrUpdate(RecollectHistoryDto Dto_)
        {

            try
            {
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {

                    switch (Dto_.Status)
                    {
                        case eStatus.New:
                            Dto_.idx = dbSQL.Insert(SetQuery(Dto_, dbSQL, "INSERT INTO recollecthistory "));
                            if (Dto_.idx < 1) return false;
                            Dto_.Status = eStatus.Read;
                            break;

                        case eStatus.Modified:
                            if (dbSQL.Update(SetQuery(Dto_, dbSQL, "UPDATE recollecthistory ", false))) Dto_.Status = eStatus.Read;
                            break;

                        case eStatus.Deleted:
                            // Deleting needs only the key, so SetQuery is skipped and the
                            // parameters are cleared here instead.
                            dbSQL.ClearParameters();
                            var sQuery = "DELETE FROM recollecthistory ";
                            sQuery += " WHERE idx = " + dbSQL.SetAndAdd("@IDX", Dto_.idx, dbSQL);
                            return dbSQL.Delete(sQuery);
                    }

                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// fNew defaults to true, so insert calls omit it; passing false appends the WHERE idx
        /// clause that an update needs.
        /// </summary>
        private static string SetQuery(RecollectHistoryDto Dto, MySqlClientProxy dbSQL, string sQuery, bool fNew = true)
        {
            dbSQL.ClearParameters();

            sQuery += " set cont_idx = " + dbSQL.SetAndAdd("@Ctr", Dto.cont_idx, dbSQL);
            sQuery += ", sid = " + dbSQL.SetAndAdd("@Sid", Dto.sid, dbSQL);
            sQuery += ", patient_mrn = " + dbSQL.SetAndAdd("@Pmrn", Dto.patient_mrn, dbSQL);
            sQuery += ", facility = " + dbSQL.SetAndAdd("@Fac", Dto.facility, dbSQL);
            sQuery += ", user = " + dbSQL.SetAndAdd("@Rcode", Dto.user, dbSQL);
            sQuery += ", reason = " + dbSQL.SetAndAdd("@Rea", Dto.reason, dbSQL);
            sQuery += ", dtcreated = " + dbSQL.SetAndAdd("@DT", Dto.dtcreated, dbSQL);

            if (!fNew)
                sQuery += " WHERE idx = " + dbSQL.SetAndAdd("@IDX", Dto.idx, dbSQL);

            return sQuery;
        }

    }
}
