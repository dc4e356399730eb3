/*
 * Stores and reads rows of the ToCollect table, each linking a container, sample, patient and
 * facility to a reason code and reason text. FromContainerIdx loads the rows for one container and
 * returns the first one. ViewByDateTime builds a readable list of rows created since a given time.
 * InsertOrUpdate writes one record according to its Status, and RemovebyContIdx deletes every row
 * for a container. Errors are swallowed and become null, an empty list, false or nothing.
 */
using System;
using System.Collections.Generic;
using prineTia.Framework;
using xLab.Enums;
using MySqlClient;

namespace xLab.Common.Models
{
    public class ToCollectDto
    {
        public ToCollectDto()
        {
        }
        public int idx { get; set; }
        public int cont_idx { get; set; }
        public int sid { get; set; }
        public string patient_mrn { get; set; }
        public int? facility { get; set; }
        /// <summary>
        /// Stored as its integer value by SetQuery; ViewByDateTime shows 1 and 2 as text and any
        /// other value as 'None'.
        /// </summary>
        public eToCollectReason reasoncode { get; set; }
        public string reason { get; set; }
        public DateTime dtcreated { get; set; } = DateTime.Now;
        public eStatus Status { get; set; } = eStatus.New;
    }

    public class ToCollectView
    {

        public string Container { get; set; }

        public string Accession { get; set; }

        public string Patient { get; set; }

        public string Facility { get; set; }

        public string ReasonCode { get; set; }

        public string Reason { get; set; }
    }

    public class ToCollectModel
    {
        /// <summary>
        /// Replaced by every FromContainerIdx call that finds rows and shared by all callers; only
        /// its first element is ever returned.
        /// </summary>
        private static List<ToCollectDto> TempToCollectList = new List<ToCollectDto>();

        /// <summary>
        /// Returns null when no row matches or when any exception occurs. A null containerIdx_
        /// leaves nothing after the equals sign, so the query fails and the method returns null.
        /// With several rows for one container, it returns the first in whatever order the database
        /// gives them.
        /// </summary>
        public static ToCollectDto FromContainerIdx(int? containerIdx_)
        {
            try
            {
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    var sTest = $@"
                SELECT
                    `idx`, `cont_idx`, `sid`, `patient_mrn`,`facility`,`reasoncode`,`reason`,`dtcreated`
                FROM
                    `ToCollect`
                WHERE
                    `cont_idx` = {containerIdx_}";

                    var dt = dbSQL.DtQuery(sTest);
                    if (dt.Rows.Count == 0) return null;

                    // The Status column is added and filled with Read for every row. The converted
                    // records therefore come back marked Read instead of New, and a later
                    // InsertOrUpdate does nothing until the caller changes Status.
                    if (!dt.Columns.Contains("Status")) dt.Columns.Add("Status", typeof(int));
                    for (int i = 0; i < dt.Rows.Count; i++)
                        dt.Rows[i]["Status"] = eStatus.Read;

                    TempToCollectList = dt.ConvertToList<ToCollectDto>();

                    return TempToCollectList[0];

                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Rows created at or after datetime_ come back unordered. The CASE maps reasoncode 1 and 2
        /// to text and every other value, including NULL, to 'None'; for example, reasoncode 2
        /// shows as 'To Be Collected'. Any exception gives an empty list.
        /// </summary>
        public static List<ToCollectView> ViewByDateTime(DateTime datetime_)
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
CASE
    WHEN tc.reasoncode = 1 THEN 'Re-Collect Container'
    WHEN tc.reasoncode = 2 THEN 'To Be Collected'
    ELSE 'None'
END AS 'ReasonCode',
tc.reason AS 'Reason'
FROM ToCollect tc
WHERE tc.dtcreated >= '" + datetime_.ToMySqlDateTimeString() + "'";

                    return dbSQL.DtQuery(sQuery).ConvertToList<ToCollectView>();

                }
            }
            catch (Exception)
            {
                return new List<ToCollectView>();
            }
        }

        /// <summary>
        /// An insert id below 1 returns false and leaves Status as New. For Modified, the result is
        /// true even when the update fails, and Status becomes Read only on success. Deleted
        /// returns Delete's own result, and any other status returns true without a database call.
        /// </summary>
        public static bool InsertOrUpdate(ToCollectDto Dto_)
        {

            try
            {
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {

                    switch (Dto_.Status)
                    {
                        case eStatus.New:
                            Dto_.idx = dbSQL.Insert(SetQuery(Dto_, dbSQL, "INSERT INTO tocollect "));
                            if (Dto_.idx < 1) return false;
                            Dto_.Status = eStatus.Read;
                            break;

                        case eStatus.Modified:
                            if (dbSQL.Update(SetQuery(Dto_, dbSQL, "UPDATE tocollect ", false))) Dto_.Status = eStatus.Read;
                            break;

                        case eStatus.Deleted:
                            // Deleting needs only idx, so parameters are cleared here rather than
                            // through SetQuery.
                            dbSQL.ClearParameters();
                            var sQuery = "DELETE FROM tocollect ";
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
        /// Deletes every ToCollect row for the container and reports nothing back. No matching
        /// rows, a failed delete and an exception all end silently.
        /// </summary>
        public static void RemovebyContIdx(int contIdx_)
        {

            try
            {
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    var sQuery = $@"
                DELETE FROM
                    `ToCollect`
                WHERE
                    `cont_idx` = {contIdx_}";

                    dbSQL.Delete(sQuery);
                }
            }
            catch (Exception)
            { }
        }

        private static string SetQuery(ToCollectDto Dto, MySqlClientProxy dbSQL, string sQuery, bool fNew = true)
        {
            dbSQL.ClearParameters();

            sQuery += " set cont_idx = " + dbSQL.SetAndAdd("@Ctr", Dto.cont_idx, dbSQL);
            sQuery += ", sid = " + dbSQL.SetAndAdd("@Sid", Dto.sid, dbSQL);
            sQuery += ", patient_mrn = " + dbSQL.SetAndAdd("@Pmrn", Dto.patient_mrn, dbSQL);
            sQuery += ", facility = " + dbSQL.SetAndAdd("@Fac", Dto.facility, dbSQL);
            // The enum is written as its number, which is the same value ViewByDateTime's CASE
            // turns into text.
            sQuery += ", reasoncode = " + dbSQL.SetAndAdd("@Rcode", (int)Dto.reasoncode, dbSQL);
            sQuery += ", reason = " + dbSQL.SetAndAdd("@Rea", Dto.reason, dbSQL);
            sQuery += ", dtcreated = " + dbSQL.SetAndAdd("@DT", Dto.dtcreated, dbSQL);

            if (!fNew)
                sQuery += " WHERE idx = " + dbSQL.SetAndAdd("@IDX", Dto.idx, dbSQL);

            return sQuery;
        }

    }
}
