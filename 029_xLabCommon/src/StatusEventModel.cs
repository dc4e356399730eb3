/*
 * Reads and writes rows of the statusevent table. ReadAll returns every row, while ReadBy builds a
 * WHERE clause from column and value pairs, accepting only names found in the FilterColumns
 * whitelist and binding each value as a parameter. InsertOrUpDate chooses an insert, update or
 * delete from the DTO's eStatus. Read rows are tagged Retrieved through a constant column, and any
 * exception becomes null from the readers or false from the writer.
 */
using MySqlClient;
using System;
using System.Collections.Generic;
using prineTia.Framework;
using xLab.Enums;

namespace xLab.Common
{
    public class StatusEventDto
    {
        public int? idx { get; set; }
        public int? kvcommand { get; set; }
        public int? kvtype { get; set; }
        public int? kvstatus { get; set; }
        public int? deviceid { get; set; }
        public int? sampleid { get; set; }
        public int? containerid { get; set; }
        /// <summary>
        /// Not nullable, so an unset value is written as default(DateTime).
        /// </summary>
        public DateTime timestamp { get; set; }
        public int? facilityid { get; set; }
        #region For GUI
        public eStatus Status { get; set; }
        #endregion
    }

    public class StatusEventModel
    {
        /// <summary>
        /// The only column names ReadBy will place in SQL text, matched without regard to case.
        /// </summary>
        private static readonly HashSet<string> FilterColumns = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "idx", "kvcommand", "kvtype", "kvstatus", "deviceid", "sampleid", "containerid", "timestamp", "facilityid"
        };

        /// <summary>
        /// Returns null on an exception, and an empty list when the table has no rows.
        /// </summary>
        public static List<StatusEventDto> ReadAll()
        {
            try
            {
                using (MySqlClient.MySqlClientProxy dbQuery = new MySqlClient.MySqlClientProxy())
                {
                    string strQuery = $@"
SELECT
    idx, kvcommand,kvtype,kvstatus,deviceid,sampleid,containerid, timestamp,facilityid,
    {(int)eStatus.Retrieved} AS `Status`
FROM
    statusevent
";
                    return dbQuery.DtQuery(strQuery).ConvertToList<StatusEventDto>();
                }
            }
            catch (Exception exc)
            {
                return null;
            }
        }

        public static List<StatusEventDto> ReadBy(Dictionary<string, int> params_)
        {
            try
            {
                using (MySqlClient.MySqlClientProxy dbQuery = new MySqlClient.MySqlClientProxy())
                {
                    string strQuery = string.Empty;
                    string strFilterWhere = string.Empty;
                    dbQuery.ClearParameters();
                    strQuery = $@"
    SELECT
    idx, kvcommand,kvtype,kvstatus,deviceid,sampleid,containerid, timestamp,facilityid,
    {(int)eStatus.Retrieved} AS `Status`
FROM
    `statusevent`
    ";
                    if (params_.Count > 0)
                    {
                        foreach (var p in params_)
                        {
                            // A single unknown or null key rejects the whole request with null
                            // before any query is run.
                            if (p.Key == null || !FilterColumns.Contains(p.Key))
                            {
                                return null;
                            }
                            // The first pair opens the WHERE clause, and every later pair is
                            // joined with AND.
                            if (string.IsNullOrWhiteSpace(strFilterWhere))
                            {
                                strFilterWhere =
        "WHERE" + Environment.NewLine +
        "            `" + p.Key + "` = @" + p.Key;
                                // The key is used as written for both the column and the parameter
                                // name, so "DeviceId" passes the case-insensitive check and is
                                // used in that casing.
                                dbQuery.SetAndAdd("@" + p.Key, p.Value, dbQuery);
                            }
                            else
                            {
                                strFilterWhere +=
        Environment.NewLine + "AND" + Environment.NewLine +
        "            `" + p.Key + "` = @" + p.Key;
                                dbQuery.SetAndAdd("@" + p.Key, p.Value, dbQuery);
                            }
                        }
                    }

                    // The base query ends with a line break, so the appended WHERE starts on a new
                    // line.
                    strQuery = strQuery + strFilterWhere;

                    return dbQuery.DtQuery(strQuery).ConvertToList<StatusEventDto>();
                }
            }
            catch (System.Exception exc)
            {
                return null;
            }
        }
        /// <summary>
        /// NewRecord stores the new idx and succeeds only if it is at least 1; Modified and Delete
        /// return the proxy's result; any other status returns true with no database work. Unlike
        /// the QC alpha code, Status is not reset afterward.
        /// </summary>
        public static bool InsertOrUpDate(StatusEventDto dto_)
        {
            try
            {
                using (MySqlClient.MySqlClientProxy dbExec = new MySqlClient.MySqlClientProxy())
                {
                    switch (dto_.Status)
                    {
                        case eStatus.NewRecord:
                            {
                                string strInsert = $@"
INSERT INTO
    `statusevent`
SET
    `kvcommand` = @KvCommand,
    `kvtype` = @KvEventType,
    `kvstatus` = @KvEventStatus,
    `deviceid` = @DeviceId,
    `sampleid` = @SampleId,
    `containerid` = @ContainerId, 
    `timestamp` = @Timestamp,
    `facilityid` = @FacilityId
";
                                dbExec.ClearParameters();
                                dbExec.SetAndAdd("@KvCommand", dto_.kvcommand, dbExec);
                                dbExec.SetAndAdd("@KvEventType", dto_.kvtype, dbExec);
                                dbExec.SetAndAdd("@KvEventStatus", dto_.kvstatus, dbExec);
                                dbExec.SetAndAdd("@DeviceId", dto_.deviceid, dbExec);
                                dbExec.SetAndAdd("@SampleId", dto_.sampleid, dbExec);
                                dbExec.SetAndAdd("@ContainerId", dto_.containerid, dbExec);
                                dbExec.SetAndAdd("@Timestamp", dto_.timestamp, dbExec);
                                dbExec.SetAndAdd("@FacilityId", dto_.facilityid, dbExec);

                                dto_.idx = dbExec.Insert(strInsert);
                                if (dto_.idx < 1) return false;

                                return true;
                            }

                        case eStatus.Modified:
                            {
                                string strUpdate = $@"
UPDATE
    `statusevent`
SET
    `kvcommand` = @KvCommand,
    `kvtype` = @KvEventType,
    `kvstatus` = @KvEventStatus,
    `deviceid` = @DeviceId,
    `sampleid` = @SampleId,
    `containerid` = @ContainerId, 
    `timestamp` = @Timestamp,
    `facilityid` = @FacilityId
WHERE
    `idx` = @IDX
";
                                dbExec.ClearParameters();
                                dbExec.SetAndAdd("@KvCommand", dto_.kvcommand, dbExec);
                                dbExec.SetAndAdd("@KvEventType", dto_.kvtype, dbExec);
                                dbExec.SetAndAdd("@KvEventStatus", dto_.kvstatus, dbExec);
                                dbExec.SetAndAdd("@DeviceId", dto_.deviceid, dbExec);
                                dbExec.SetAndAdd("@SampleId", dto_.sampleid, dbExec);
                                dbExec.SetAndAdd("@ContainerId", dto_.containerid, dbExec);
                                dbExec.SetAndAdd("@Timestamp", dto_.timestamp, dbExec);
                                dbExec.SetAndAdd("@FacilityId", dto_.facilityid, dbExec);
                                dbExec.SetAndAdd("@IDX", dto_.idx, dbExec);

                                return dbExec.Update(strUpdate);
                            }

                        case eStatus.Delete:
                            {
                                string strDelete = $@"
DELETE FROM 
`statusevent`
WHERE
    `idx` = @IDX";

                                dbExec.ClearParameters();
                                dbExec.SetAndAdd("@IDX", dto_.idx, dbExec);
                                return dbExec.Delete(strDelete);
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
    }
}
