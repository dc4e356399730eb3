/*
 * Reads and writes refsamples rows for one reference lab instrument. Read runs one joined query
 * per call, builds a new RefsamplesDto for each result row and marks it EXISTING. InsertOrUpdate
 * uses the DTO's Status to choose between an insert, an update or no write, and both writes use
 * the column list from setQuery. Each method opens its own MySqlClientProxy in a using block and
 * turns any exception into a log entry plus an empty list or false, so callers see a failure only
 * as missing data.
 */
using System;
using System.Collections.Generic;
using System.Data;
using prineTia.Framework;
using MySqlClient;
using prineTia;
using prineTia.Global;
using static xLab.Common.QSCommonEnv;
using xLab.Enums;

namespace xLab.Common
{
    /// <summary>
    /// One row of refsamples, joined with sample, visit and patient data for display, and with
    /// each container (cup) of the sample on the reference lab's instrument, one row for each; only
    /// idx, instid, sid, uploaded, recieved and status are written back.
    /// </summary>
    public class RefsamplesDto
    {
        public int? idx { get; set; }

        public int? instid { get; set; }

        public int? sid { get; set; }

        /// <summary>
        /// MinValue means no time is set yet; setQuery writes the value to the uploaded column as
        /// it is, and Read fills it from the Uploaded column.
        /// </summary>
        public DateTime uploaded { get; set; } = DateTime.MinValue;
       
        public DateTime recieved { get; set; } = DateTime.MinValue;
      
        public string status { get; set; } = string.Empty;
   
        public string testlist { get; set; } = string.Empty;

        public string Accession { get; set; }

        public string Patient { get; set; }

        public DateTime DOB { get; set; }

        public string MRN { get; set; }

        public string Sex { get; set; }

        public int? cup_idx { get; set; }

        public string ContainerId { get; set; }

        public DateTime Collected { get; set; }

        /// <summary>
        /// Drives InsertOrUpdate: NEW inserts and becomes EXISTING once a valid idx comes back,
        /// MODIFIED updates by idx, and any other value writes nothing.
        /// </summary>
        public eStatus Status { get; set; } = eStatus.NEW;
    }
    public class ReferenceLabSamplesModel
    {
        /// <summary>
        /// Collects the DTOs built by Read; each Read call uses a fresh model, so rows never build
        /// up across calls.
        /// </summary>
        public List<RefsamplesDto> lDto { get; set; } = new List<RefsamplesDto>();
        public ReferenceLabSamplesModel() { }
        public RefsamplesDto Dto { get; set; }
        /// <summary>
        /// Returns the refsamples rows for one instid, one for each cup of the sample on that
        /// instrument, optionally limited to the given status values. An empty status_ list means
        /// no status filter. Any exception is logged and gives an empty list, the same result as
        /// finding no rows.
        /// </summary>
        public static List<RefsamplesDto> Read(int? instid_, List<string> status_)
        {
            try
            {
                ReferenceLabSamplesModel model = new ReferenceLabSamplesModel();

                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {

                    // The cups join matches both the sample and the instrument, so a sample with
                    // three cups on instid gives three rows, while a sample with no cups still
                    // gives one row with empty cup columns; TestList joins the test codes of all
                    // the sample's orders with ', '.
                    string sQry = string.Format(
                        @"
SELECT
    r.idx,r.instid,r.status,
    CONCAT(p.pt_lname,',',p.pt_fname,' ',p.pt_mi) AS 'Patient', 
    p.pt_dob AS 'DOB', p.pt_sex AS 'Sex', p.pt_mrn AS 'MRN',
    s.s_accno AS 'Accession', s.s_id AS 'Sid', s.s_dtcollected AS 'Collected',
    c.cup_idx, c.cup_id AS 'ContainerId',
    r.uploaded AS 'Uploaded',
    r.recieved AS 'Received',

    (
        SELECT GROUP_CONCAT(ts.ts_code SEPARATOR ', ')
        FROM orders o
        LEFT JOIN teststatic ts ON ts.ts_id = o.o_testid
        WHERE o.o_sid = s.s_id 
    ) AS 'TestList'
FROM refsamples r
LEFT JOIN samples s ON s.s_id = r.sid
LEFT JOIN visit v ON v.v_id = s.s_visit
LEFT JOIN patient p ON p.pt_mrn = v.v_ptmrn
LEFT JOIN cups c ON c.cup_sid = r.sid AND c.cup_instrument = r.instid
WHERE
    r.instid = {0}
", instid_);

                    string sRefStat = "";

                    // Example: status_ = {"sent", "O'K"} adds AND status IN ('sent','O''K') on new
                    // lines after the instid condition. Backslashes and quotes are doubled so each
                    // value stays inside its quoted literal, and a null entry becomes ''. A null
                    // status_ throws here, and the catch then returns an empty list.
                    if (status_.Count > 0)
                    {
                        foreach (string sr in status_)
                        {
                            string sv = (sr ?? string.Empty).Replace("\\", "\\\\").Replace("'", "''");
                            if (string.IsNullOrWhiteSpace(sRefStat)) { sRefStat = "\r\nAND\r\n    status IN ('" + sv + "'"; }
                            else { sRefStat += ",'" + sv + "'"; }
                        }

                        sRefStat += ")";

                        sQry += "\r\n" + sRefStat;
                    }



                    DataTable dt = dbSQL.DtQuery(sQry);

                    foreach (DataRow dr in dt.Rows)
                    {

                        // Dto is only a scratch reference, and each row gets its own object; with
                        // Status EXISTING, a later InsertOrUpdate writes nothing unless the caller
                        // sets MODIFIED.
                        model.Dto = new RefsamplesDto()
                        {
                            idx = dr.ToInt("idx"),
                            instid = dr.ToInt("instid"),
                            uploaded = dr.DbToDateTime("Uploaded"),
                            recieved = dr.DbToDateTime("Received"),

                            sid = dr.ToInt("sid"),
                            testlist = dr.ToDbString("TestList"),
                            Accession = dr.ToDbString("Accession"),
                            Patient = dr.ToDbString("Patient"),
                            DOB = dr.DbToDateTime("DOB"),
                            MRN = dr.ToDbString("MRN"),
                            Sex = dr.ToDbString("Sex"),
                            cup_idx = dr.ToInt("cup_idx"),
                            ContainerId = dr.ToDbString("ContainerId"),
                            Collected = dr.DbToDateTime("Collected"),

                            status = dr.ToDbString("status"),
                            Status = eStatus.EXISTING
                        };

                        model.lDto.Add(model.Dto);
                    }

                    return model.lDto;
                }

            }
            catch (Exception Ex)
            {
                xLog.logEvnt(xLogger.ErrorType.Database, "RefLabModel-ReadCupsToDownload", Ex.Message);
                return new List<RefsamplesDto>();
            }
        }
        public static bool InsertOrUpdate(RefsamplesDto Dto_)
        {
            try
            {
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    switch (Dto_.Status)
                    {
                        case eStatus.NEW:
                            // Insert's return value becomes the row's idx; a value below 1 counts
                            // as failure and Status stays NEW, so a retry inserts again.
                            Dto_.idx = dbSQL.Insert(setQuery(Dto_, dbSQL, "INSERT INTO refsamples ", true));
                            if (Dto_.idx < 1) return false;
                            Dto_.Status = eStatus.EXISTING;
                            break;

                        // Updates by idx, so idx must come from an earlier Read or insert.
                        case eStatus.MODIFIED:
                            if (!dbSQL.Update(setQuery(Dto_, dbSQL, "UPDATE refsamples ", false))) return false;
                            return true;
                    }
                }

                // Reached after a successful insert and for any Status other than NEW or MODIFIED,
                // which writes nothing.
                return true;

            }
            catch (Exception Ex)
            {
                xLog.logEvnt(xLogger.ErrorType.Database, "InstrumentModel-Persistent", Ex.Message);
                return false;
            }
        }
        /// <summary>
        /// Clears earlier parameters, then builds MySQL's INSERT ... SET or UPDATE ... SET form
        /// from one column list, so both write the same five columns; only updates get the idx
        /// condition, and inserts leave idx to the database.
        /// </summary>
        private static string setQuery(RefsamplesDto Dto, MySqlClientProxy dbSQL, string query, bool fNew)
        {
            dbSQL.ClearParameters();

            query += " Set instid = " + dbSQL.SetAndAdd("@Instid", Dto.instid, dbSQL);
            query += " ,uploaded =  " + dbSQL.SetAndAdd("@Uploaded", Dto.uploaded, dbSQL);
            query += " ,recieved = " + dbSQL.SetAndAdd("@Recieved", Dto.recieved, dbSQL);
            query += " ,sid = " + dbSQL.SetAndAdd("@Sid", Dto.sid, dbSQL);
            query += " ,status = " + dbSQL.SetAndAdd("@Status", Dto.status, dbSQL);

            if (!fNew)
            {

                query += " Where idx = " + dbSQL.SetAndAdd("@IDX", Dto.idx, dbSQL);
            }

            return query;
        }

    }
}
