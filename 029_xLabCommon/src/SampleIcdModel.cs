/*
 * Reads and writes the xsamptoicd rows that link a sample to codes, each with a sequence number.
 * Read loads a sample's rows and marks them Edit, and InsertOrUpdate walks a sample's list and
 * acts on each entry's Status, so entries loaded by Read are left alone until their status is
 * changed.
 */
using MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using prineTia.Connector.ServerSocket;
using prineTia.Framework;
using xLab.Enums;
using xLab.Types;

namespace xLab.Common
{
    /// <summary>
    /// One sample-to-code link; a new instance starts as New so it is inserted on the next save.
    /// </summary>
    public class SampleIcdDto
    {
        public int? x_sid { get; set; }
        public string x_icd { get; set; }
        public int? x_seq { get; set; }
        [SkipAttribute(true)]
        public eStatus Status { get; set; } = eStatus.New;
    }
    public class SampleIcdModel
    {
        /// <summary>
        /// Returns all links for a sample, each marked Edit. A database exception is logged and
        /// yields an empty list.
        /// </summary>
        public static List<SampleIcdDto> Read(int? sid_)
        {
            DataTable dt = new DataTable();
            List<SampleIcdDto> lstSifDto;
            try
            {
                using (MySqlClientProxy dbSql = new MySqlClientProxy())
                {
                    string sQuery = @"
SELECT
    *
FROM
    xsamptoicd
WHERE
    x_sid = @SID
";
                    dbSql.ClearParameters();
                    dbSql.SetAndAdd("@SID", sid_, dbSql);
                    dt = dbSql.DtQuery(sQuery);
                }
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "sampleIcdModel-Read", ex.Message);
                return new List<SampleIcdDto>();
            }
            // Conversion runs outside the try, so an exception thrown while mapping the table
            // reaches the caller instead of being logged.
            lstSifDto = dt.ConvertToList<SampleIcdDto>();
            foreach(SampleIcdDto dto in lstSifDto)
            {
                dto.Status = eStatus.Edit;
            }          
            return lstSifDto;
        }
        /// <summary>
        /// Inserts new codes, marking them Edit, and deletes marked codes for a sample, and leaves
        /// every other status alone. It returns false when a delete fails or an exception is thrown.
        /// Exceptions are logged, and an insert's result is not checked.
        /// </summary>
        public static bool InsertOrUpdate(SampleDto sampledto)
        {
            try
            {
                string sQuery = string.Empty;
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    foreach (SampleIcdDto dto in sampledto.sampleIcds)
                    {
                        dbSQL.ClearParameters();
                        switch (dto.Status)
                        {
                            case eStatus.New:
                                // The sample's id is copied onto the entry so it is stored under
                                // that sample.
                                dto.x_sid = sampledto.s_id;
                                sQuery = @"
INSERT INTO
    xsamptoicd
SET
    x_sid = @SID,
    x_icd = @ICD,
    x_seq = @SEQ

";
                                dbSQL.SetAndAdd("@SID", dto.x_sid,dbSQL);
                                dbSQL.SetAndAdd("@ICD", dto.x_icd, dbSQL);
                                dbSQL.SetAndAdd("@SEQ", dto.x_seq, dbSQL);
                                dbSQL.Insert(sQuery);
                                dto.Status = eStatus.Edit;
                                break;
                            case eStatus.Delete:
                                // A delete matches on sample and code together, so every row with
                                // that code for the sample is removed, whatever its sequence.
                                sQuery = @"
DELETE FROM
    xsamptoicd
WHERE
    x_sid = @SID
AND
    x_icd = @ICD
";
                                dbSQL.SetAndAdd("@SID", dto.x_sid, dbSQL);
                                dbSQL.SetAndAdd("@ICD", dto.x_icd, dbSQL);
                                if (!dbSQL.Delete(sQuery)) return false;
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "SampleMedicationsModel-InsertOrUpdate", ex.Message);
                return false;
            }
            return true;
        }
    }
}
