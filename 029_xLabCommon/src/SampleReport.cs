/*
 * Stores and loads the rendered report bytes for one accession number in the samplereports table.
 * SampleReportDto carries the row id, the accession number and the bytes, and its Status selects
 * what InsertOrUpdate does. Read and InsertOrUpdate each open their own MySqlClientProxy with the
 * parameterless constructor. Both turn any exception into an empty or false result instead of
 * throwing.
 */
using System;
using System.Data;
using prineTia.Framework;
using MySqlClient;
using xLab.Enums;

namespace xLab.Common

{
    public class SampleReportDto
    {
        public int idx { get; set; }
        public string accno { get; set; }
        public byte[] report { get; set; }

        public eStatus Status { get; set; }
    }
    public class SampleReport
    {
        /// <summary>
        /// Only the first matching row is used. When nothing matches, or anything throws, a freshly
        /// constructed dto is returned, so a missing report looks the same as a read failure. Check
        /// idx or report before use.
        /// </summary>
        public static SampleReportDto Read(string accno_)
        {
            SampleReportDto dto = new SampleReportDto();

            using (MySqlClientProxy mysql = new MySqlClientProxy())
            {
                try
                {
                    string sql = @"
SELECT
    *
FROM
    samplereports
WHERE
    accno = @Accno
";
                    mysql.ClearParameters();
                    mysql.SetAndAdd("@Accno", accno_, mysql);

                    DataTable dt = mysql.DtQuery(sql);
                    if (dt.Rows.Count == 0)
                    {
                        return dto;
                    }

                    DataRow dr = dt.Rows[0];

                    dto = new SampleReportDto()
                    {
                        idx = dr.ToInt("idx").Value,
                        accno = dr.ToDbString("accno")
                    };

                    // The report column is cast straight to byte[]. A DBNull value makes the cast
                    // throw, and the catch below turns that into an empty dto.
                    int txtLen = ((byte[])dr["report"]).Length;
                    dto.report = new byte[txtLen];
                    // The bytes are copied into a new array, so dto.report does not share the
                    // array held by the DataRow.
                    Buffer.BlockCopy((byte[])dr["report"], 0, dto.report, 0, txtLen);

                    dto.Status = eStatus.DoNothing;
                }
                catch (Exception)
                {    // Don't care
                    dto = new SampleReportDto();
                }

                return dto;
            }
        }

        /// <summary>
        /// Returns false when a write fails or throws, and true when the status is not New, Edit or
        /// Delete, so true does not prove a write happened.
        /// </summary>
        public static bool InsertOrUpdate(SampleReportDto dto_)
        {
            using (MySqlClientProxy mysql = new MySqlClientProxy())

            {
                string sql = string.Empty;

                try
                {
                    switch (dto_.Status)
                    {
                        // On success only idx is set and Status stays New, so passing the same dto
                        // again inserts a second row.
                        case eStatus.New:
                            {
                                mysql.ClearParameters();
                                sql = @"
INSERT INTO
    samplereports
SET
    accno = @Accno,
    report = @Report
";
                                mysql.SetAndAdd("@Accno", dto_.accno, mysql);
                                mysql.SetAndAdd("@Report", dto_.report, mysql);

                                int id = mysql.Insert(sql);
                                if (id < 1)
                                {
                                    return false;
                                }

                                dto_.idx = id;
                            }
                            break;

                        case eStatus.Edit:
                            {
                                mysql.ClearParameters();
                                // Only the report bytes change; accno is left as it is, and the
                                // row is found by idx.
                                sql = @"
UPDATE 
    samplereports
SET
    report = @Report
WHERE
    idx = @Idx
";
                                mysql.SetAndAdd("@Idx", dto_.idx, mysql);
                                mysql.SetAndAdd("@Report", dto_.report, mysql);

                                return mysql.Update(sql);
                            }

                        case eStatus.Delete:
                            {
                                sql = @"
DELETE FROM 
    samplereports
WHERE
    idx = @Idx
";
                                mysql.ClearParameters();
                                mysql.SetAndAdd("@Idx", dto_.idx, mysql);

                                return mysql.Delete(sql);
                            }
                    }
                }
                catch (Exception)
                {
                    return false;
                }

                // Reached only after a successful insert or an unhandled status, because Edit and
                // Delete return from their own cases.
                return true;
            }
        }
    }
}
