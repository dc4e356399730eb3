/*
 * Stores and loads one binary report per accession number in the samplereports table.
 * SampleReportDto carries the row id, accno, the report bytes and a Status, and InsertOrUpdate
 * uses Status to choose INSERT, UPDATE or DELETE. Unlike the portal models, both methods open
 * MySqlClientProxy without a client id. Read lets exceptions reach the caller, while
 * InsertOrUpdate turns them into false.
 */
using MySqlClient;
using System;
using System.Data;
using prineTia.Framework;
using xLab.Enums;

namespace xLab.Common.WebPortalAccess
{
    public class SampleReportDto
    {
        /// <summary>
        /// Row id, which stays 0 until an insert succeeds.
        /// </summary>
        public int idx { get; set; } = 0;
        public string accno { get; set; }
        public byte[] report { get; set; }

        /// <summary>
        /// Defaults to New, so a freshly built dto is inserted by InsertOrUpdate.
        /// </summary>
        public eStatus Status { get; set; } = eStatus.New;
    }

    public class SampleReport
    {
        /// <summary>
        /// Returns the first row matching accno_. When none matches, the result is a blank dto with
        /// idx 0 and Status New, which callers can tell apart from a found row by its Readed
        /// status.
        /// </summary>
        public static SampleReportDto Read(string accno_)
        {
            SampleReportDto dto = new SampleReportDto();
            using (var DLm = new MySqlClientProxy())
            {
                try
                {
                    string Qy = $@"
SELECT
    *
FROM
    samplereports
WHERE
    accno = @Accno
";
                    DLm.ClearParameters();
                    DLm.SetAndAdd("@Accno", accno_, DLm);
                    DataTable DTm = DLm.DtQuery(Qy);
                    if (DTm.Rows.Count == 0) return dto;

                    var row = DTm.Rows[0];

                    dto = new SampleReportDto()
                    {
                        idx = row.ToInt("idx").Value,
                        accno = row.ToDbString("accno"),
                    };
                    // A NULL report column leaves report null. Otherwise the bytes are copied into
                    // a new array, so the dto does not share the array held by the DataTable row.
                    if (row["report"] != DBNull.Value)
                    {
                        var len = ((byte[])row["report"]).Length;
                        dto.report = new byte[len];
                        Buffer.BlockCopy((byte[])row["report"], 0, dto.report, 0, len);
                    }
                    dto.Status = eStatus.Readed;

                    return dto;
                }
                catch (Exception)
                {
                    // Rethrowing hands the exception to the caller, and the using block still
                    // disposes DLm.
                    throw;
                }
            }
        }

        /// <summary>
        /// Writes dto_ according to its Status and returns whether the statement succeeded. Any
        /// other status returns true without touching the database.
        /// </summary>
        public static bool InsertOrUpdate(SampleReportDto dto_)
        {
            using (var DLm = new MySqlClientProxy())
            {
                string Qy = string.Empty;

                try
                {
                    switch (dto_.Status)
                    {
                        case eStatus.New:
                            {
                                DLm.ClearParameters();
                                Qy = $@"
INSERT INTO
    samplereports
SET
    accno = @Accno,
    report = @Report
";
                                DLm.SetAndAdd("@Accno", dto_.accno, DLm);
                                DLm.SetAndAdd("@Report", dto_.report, DLm);

                                var Id = DLm.Insert(Qy);
                                if (Id < 1) return false;

                                // The new id is kept on the dto so that a later Changed or Deleted
                                // call can target the row.
                                dto_.idx = Id;
                                dto_.Status = eStatus.Readed;
                                break;
                            }
                        case eStatus.Changed:
                            {
                                DLm.ClearParameters();
                                // Only the report column changes, and accno stays as stored. The
                                // Update result is returned directly and Status is left unchanged.
                                Qy = $@"
UPDATE 
    samplereports
SET
    report = @Report
WHERE
    idx = @Idx
";
                                DLm.SetAndAdd("@Idx", dto_.idx, DLm);
                                DLm.SetAndAdd("@Report", dto_.report, DLm);
                                return DLm.Update(Qy);
                            }
                        case eStatus.Deleted:
                            {
                                Qy = $@"
DELETE FROM 
    samplereports
WHERE
    idx = @Idx
";
                                DLm.ClearParameters();
                                DLm.SetAndAdd("@Idx", dto_.idx, DLm);
                                // Delete's result becomes the return value, and Status is left
                                // unchanged.
                                return DLm.Delete(Qy);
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
}
