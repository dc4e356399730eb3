/*
 * Stores and reads free-text comments tied to a QC definition, material and result set in the
 * qcdcomments table. QcDefCommentDto carries one comment row. ReadComments returns the comments
 * whose modifiedresult_timestamp falls within a range of whole days, and InsertOrUpdate writes one
 * comment. Both methods open their own connection and catch exceptions, logging them and returning
 * an empty list or false instead of throwing.
 */
using System;
using prineTia.Framework;
using System.Collections.Generic;
using xLab.Enums;

namespace xLab.Common
{
    /// <summary>
    /// Holds one qcdcomments row. idx receives the id returned by an insert, and Status stays New
    /// until InsertOrUpdate succeeds.
    /// </summary>
    public class QcDefCommentDto
    {
        public int? idx { get; set; }
        public int? qcd_id { get; set; }
        public int? qcm_id { get; set; }
        public int? rsid { get; set; }
        public string comment { get; set; }
        public int? userid { get; set; }
        public DateTime timestamp { get; set; }
        public DateTime modifiedresult_timestamp { get; set; }
        public eStatus Status { get; set; } = eStatus.New;
    }

     public class QcDefCommentModel
    {
        /// <summary>
        /// Filters on all three ids and on modifiedresult_timestamp. Only four columns are
        /// selected, so returned items keep idx, qcd_id, qcm_id and rsid null and Status as New. An
        /// error produces an empty list, which looks the same as having no matching rows.
        /// </summary>
        public static List<QcDefCommentDto> ReadComments(int? qcd_id_, int? qcm_id_,
            int? rsid_, DateTime starttimestamp_, DateTime endtimestamp_)
        {
            try
            {
                List<QcDefCommentDto> lDto = new List<QcDefCommentDto>();

                using (var dbSQL = new MySqlClient.MySqlClientProxy())
                {
                    string query = @"
SELECT
     `userid`,`comment`,`timestamp`,`modifiedresult_timestamp`
FROM
    `qcdcomments`
WHERE
    `qcd_id` = @QCDID
AND
    `qcm_id` = @QCMID
AND
    `rsid` = @RSID
AND
    `modifiedresult_timestamp` >= @StartDate
AND
    `modifiedresult_timestamp` < @EndDate
    ";

                    dbSQL.ClearParameters();
                    dbSQL.SetAndAdd("@QCDID", qcd_id_, dbSQL, eStringAfiOptions.Default);
                    dbSQL.SetAndAdd("@QCMID", qcm_id_, dbSQL, eStringAfiOptions.Default);
                    dbSQL.SetAndAdd("@RSID", rsid_, dbSQL, eStringAfiOptions.Default);
                    // The start is cut to midnight. The end bound is midnight after the end date,
                    // so an end date of 5 March includes comments stamped at any time on 5 March.
                    dbSQL.SetAndAdd("@StartDate", starttimestamp_.Date, dbSQL, eStringAfiOptions.Default);
                    dbSQL.SetAndAdd("@EndDate", endtimestamp_.Date.AddDays(1), dbSQL, eStringAfiOptions.Default);
                    var dt = dbSQL.DtQuery(query);
                    foreach (System.Data.DataRow r in dt.Rows)
                    {
                        lDto.Add(new QcDefCommentDto
                        {
                            userid = r.ToInt("userid"),
                            comment = r.ToDbString("comment"),
                            timestamp = r.DbToDateTime("timestamp"),
                            modifiedresult_timestamp = r.DbToDateTime("modifiedresult_timestamp")
                        });
                    }
                    return lDto;
                }
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "qcmaterialModel-InsertOrUpdate", ex.Message);
                return new List<QcDefCommentDto>();
            }
        }

        /// <summary>
        /// The statement is an INSERT only, so each call adds a new row and no existing row is
        /// updated. The value returned by Insert is kept in idx, and any value below 1 counts as
        /// failure and leaves Status unchanged.
        /// </summary>
        public static bool InsertOrUpdate(QcDefCommentDto Dto_)
        {            
            try
            {
                using (var dbSQL = new MySqlClient.MySqlClientProxy())
                {
                    string query = @"
INSERT INTO
    `qcdcomments`
SET
    `qcd_id` = @QCDID,
    `qcm_id` = @QCMID,
    `rsid` = @RSID,
    `comment` = @COMMENT,
    `userid` = @USERID,
    `timestamp` = @DATETIME,
    `modifiedresult_timestamp` = @MODDATETIME
    ";

                    dbSQL.ClearParameters();
                    dbSQL.SetAndAdd("@QCDID", Dto_.qcd_id, dbSQL, eStringAfiOptions.Default);
                    dbSQL.SetAndAdd("@QCMID", Dto_.qcm_id, dbSQL, eStringAfiOptions.Default);
                    dbSQL.SetAndAdd("@RSID", Dto_.rsid, dbSQL, eStringAfiOptions.Default);
                    dbSQL.SetAndAdd("@COMMENT", Dto_.comment, dbSQL, eStringAfiOptions.Default);
                    dbSQL.SetAndAdd("@USERID", Dto_.userid, dbSQL, eStringAfiOptions.Default);
                    dbSQL.SetAndAdd("@DATETIME", Dto_.timestamp, dbSQL, eStringAfiOptions.Default);
                    dbSQL.SetAndAdd("@MODDATETIME", Dto_.modifiedresult_timestamp, dbSQL,eStringAfiOptions.Default);
                    Dto_.idx = dbSQL.Insert(query);
                    if (Dto_.idx < 1)
                    {
                        return false;
                    }
                    // Status becomes Synced only after a successful insert. On an exception, the
                    // message is logged and false is returned with Status left as it was.
                    Dto_.Status = eStatus.Synced;
                    return true;
                }

            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "qcmaterialModel-InsertOrUpdate", ex.Message);
                return false;
            }
        }
    }
}
