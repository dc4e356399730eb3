/*
 * Holds comment rows for QC results, then reads and writes them through MySqlClientProxy.
 * ReadComments fetches comments either for one result or for a type and run time, and marks them
 * Stored. writeQCComment and saveQCComments walk a list and act on each entry's status. Both build
 * their statements through setQCCommentQuery, which clears and rebinds the proxy's parameters for
 * each row, so one connection owned by the caller serves the whole loop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using xLab.Enums;
using prineTia.Framework;
using MySqlClient;

namespace xLab.Common
{
    public class QcCommentsDto
    {
        public QACommentType qcc_type;
        public eStatus status;
        public int? qcc_id { get; set; }
        public int? qcc_qrcid { get; set; }
        public int? qcc_user { get; set; }
        public string qcc_status { get; set; }
        public string qcc_comment { get; set; }
        public DateTime qcc_dt { get; set; }
    }

    public class QcCommentsModel
    {
        /// <summary>
        /// With EachRun, id picks the result and rundt is ignored. For any other type id is
        /// ignored, and only comments whose qcc_dt equals rundt exactly come back. Rows come newest
        /// first and are marked Stored.
        /// </summary>
        public static List<QcCommentsDto> ReadComments(int? id, QACommentType type, DateTime rundt)
        {
            using (MySqlClientProxy dbSQL = new MySqlClientProxy())
            {
                var qString = string.Empty;
                if (type == QACommentType.EachRun)
                { // Query for each run.
                    qString = "Select * from qccomments Where qcc_qcrid=@ID And qcc_type=@Type Order By qcc_dt DESC";
                    dbSQL.ClearParameters();
                    dbSQL.AddWithValue("@ID", id);
                    dbSQL.AddWithValue("@Type", (int)type);
                }
                else
                {
                    // query based on type.
                    qString = "Select * from qccomments Where qcc_type=@Type And qcc_dt=@Rundt Order By qcc_dt DESC";
                    dbSQL.ClearParameters();
                    dbSQL.AddWithValue("@Type",(int)type);
                    dbSQL.AddWithValue("@Rundt",rundt);
                }
                var ret = dbSQL.DtQuery(qString).ConvertToList<QcCommentsDto>();
                foreach (var item in ret) item.status = eStatus.Stored;
                return ret;
            } // using (MySqlClientProxy dbSQL = new MySqlClientProxy())
        }
       

        /// <summary>
        /// Inserts only entries whose status is New and marks them Stored with the returned id;
        /// other entries are left untouched. Unlike saveQCComments, it writes qcc_qrcid as it
        /// already stands. It returns false at the first negative id, and earlier inserts stay in
        /// place.
        /// </summary>
        public static bool writeQCComment(List<QcCommentsDto> comments_, MySqlClientProxy dbSQL, QACommentType type)
        {
            var qString = string.Empty;
            foreach (var item in comments_)
            {
                if(item.status != eStatus.New)
                    continue;
                item.qcc_id = dbSQL.Insert(setQCCommentQuery(item, dbSQL, "Insert Into qccomments ", true));
                if(item.qcc_id < 0)
                    return false;
                item.status = eStatus.Stored;
            }
            return true;
        }

        private static string setQCCommentQuery(QcCommentsDto thisComment, MySqlClientProxy dbSQL, string query, bool newflag)
        {
            dbSQL.ClearParameters();
            query = $"{query} Set qcc_qcrid=@QCRID,";
            query = $"{query} qcc_user=@User,";
            query = $"{query} qcc_status=@Status,";
            query = $"{query} qcc_comment=@Comment,";
            query = $"{query} qcc_dt=@DT,";
            query = $"{query} qcc_type=@Type";
            if(!newflag) query = $"{query} Where qcc_id=@IDX";

            dbSQL.AddWithValue("@QCRID", thisComment.qcc_qrcid);
            dbSQL.AddWithValue("@User", thisComment.qcc_user);
            dbSQL.AddWithValue("@Status", thisComment.qcc_status);
            dbSQL.AddWithValue("@Comment", thisComment.qcc_comment);
            dbSQL.AddWithValue("@DT", thisComment.qcc_dt);
            dbSQL.AddWithValue("@Type", thisComment.qcc_type);
            dbSQL.AddWithValue("@IDX", thisComment.qcc_id);

            return query;
        }
    

        /// <summary>
        /// Points every New or Modified comment at localQCResults.qcr_id before writing, so the
        /// result row must already have its id. New entries are inserted and Modified ones updated
        /// by qcc_id; both then become Stored. Any other status is left alone. The first failure
        /// returns false, and earlier writes are kept.
        /// </summary>
        public static bool saveQCComments(QcResultsDto localQCResults, MySqlClientProxy dbSQL)
        {
            var qString = string.Empty;
            foreach (var item in localQCResults.comments)
            {
                switch (item.status)
                {
                    case eStatus.New:
                        item.qcc_qrcid = localQCResults.qcr_id;
                        item.qcc_id = dbSQL.Insert(setQCCommentQuery(item, dbSQL, "Insert Into qccomments ", true));
                        if (item.qcc_id < 0) return false;
                        item.status = eStatus.Stored;
                        break;
                    case eStatus.Modified:
                        item.qcc_qrcid = localQCResults.qcr_id;
                        if (!dbSQL.Update(setQCCommentQuery(item, dbSQL, "Update qccomments ", false)))
                            return false;
                        item.status = eStatus.Stored;
                        break;
                    case eStatus.Deleted:
                        break;
                }
            }
            return true;
        }
    }
}
