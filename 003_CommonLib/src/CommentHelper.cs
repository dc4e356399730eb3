/*
 * Reads and writes rows of the MySQL comments table through MySQLHelper, turning each row into a
 * COMMENT and back. Each public method opens its own MySQLHelper, catches any exception by logging
 * it as Fatal, and disconnects in finally. Callers therefore never see an exception: they get
 * null, an empty or partial list, or false. Lookups by code embed the escaped code in a quoted SQL
 * literal, while saves use named parameters and pick insert or update from the object's status.
 * readCommentsAll reuses readComments with no types so that no Where clause is built.
 */
using System.Collections.Generic;
using System.Data;
using xLabShared;
using xLab.Enums;

namespace CommonLib
{
    public class CommentHelper
    {
        xLogger logger = xLogger.Instance;

        public COMMENT readComment(string code)
        {
            MySQLHelper dbSql = null;
            COMMENT c = null;

            try
            {
                dbSql = new MySQLHelper();
                // The code is escaped and wrapped in single quotes, so quotes inside it cannot end
                // the literal.
                string strQry = string.Format("Select * From Comments Where cmt_code='{0}'", escapeValue(code));

                DataTable dt = new DataTable();

                dt = dbSql.dtQuery(strQry);

                // Only the first matching row is read; when nothing matches, c stays null and null
                // is returned, the same as after a logged exception.
                if (dt.Rows.Count > 0)
                {
                    c = new COMMENT();
                    c.cmt_code.Set(dt.Rows[0]["cmt_code"]);
                    c.cmt_cmt.Set(dt.Rows[0]["cmt_cmt"]);
                    // cmt_type is stored as an integer column and cast back to the enum; a missing
                    // or non-numeric value throws and the method returns null.
                    c.cmt_type = (CommType)System.Convert.ToInt32(dt.Rows[0]["cmt_type"]);
                    // Marked unChanged so that passing it straight to saveComment runs no query
                    // until the caller sets status to Edited.
                    c.status = eStatus.unChanged;
                }
            }
            catch (System.Exception ex)
            {
                logger.logEvnt(xLogger.ErrorType.Fatal, "CommentHelper", ex.Message.ToString());
            }
            finally
            {
                if (dbSql != null) dbSql.Disconnect();
            }

            return c;
        }

        /// <summary>
        /// Only New and Edited trigger a query; any other status returns true without touching the
        /// database. The status is reset to unChanged even when NonQuery returns false, so a failed
        /// save is reported only through the return value.
        /// </summary>
        public bool saveComment(COMMENT thisComment)
        {
            MySQLHelper dbSql = null;
            bool ret = true;
            string strQry = string.Empty;

            try
            {
                dbSql = new MySQLHelper();

                switch (thisComment.status)
                {
                    case eStatus.New:
                        strQry = "Insert Into comments ";
                        strQry = setupCommentQuery(strQry, true);
                        // Parameters go onto dbSql.command after the text is built; their names
                        // @Code, @Comment and @Type must match the placeholders setupCommentQuery
                        // writes.
                        setupCommentParameters(thisComment, dbSql);
                        if (!dbSql.NonQuery(strQry)) ret = false;
                        thisComment.status = eStatus.unChanged;
                        break;
                    case eStatus.Edited:
                        strQry = "Update comments ";
                        strQry = setupCommentQuery(strQry, false);
                        setupCommentParameters(thisComment, dbSql);
                        if (!dbSql.NonQuery(strQry)) ret = false;
                        thisComment.status = eStatus.unChanged;
                        break;
                }
            }
            catch (System.Exception ex)
            {
                ret = false;
                logger.logEvnt(xLogger.ErrorType.Fatal, "CommentHelper", ex.Message.ToString());
            }
            finally
            {
                if (dbSql != null) dbSql.Disconnect();
            }

            return ret;
        }

        private string setupCommentQuery(string query, bool newflag)
        {
            query = string.Format("{0} Set cmt_code=@Code, cmt_cmt=@Comment, cmt_type=@Type", query);

            if (!newflag)
            {
                query = string.Format("{0} Where cmt_code = @Code", query);
            }

            return query;
        }

        private void setupCommentParameters(COMMENT thisComment, MySQLHelper dbSQL)
        {
            // Clears parameters left on the command from earlier use, so that each name is added
            // only once.
            clearParameters(dbSQL);

            dbSQL.command.Parameters.AddWithValue("@Code", thisComment.cmt_code.Get());
            dbSQL.command.Parameters.AddWithValue("@Comment", thisComment.cmt_cmt.Get());
            dbSQL.command.Parameters.AddWithValue("@Type", thisComment.cmt_type);
        }

        private void clearParameters(MySQLHelper dbSQL)
        {
            int cnt = dbSQL.command.Parameters.Count;

            // The count is taken before the loop and index 0 is removed each time, because
            // removing shrinks the collection and would break an index that moves forward.
            for (int i = 0; i < cnt; i++)
            {
                dbSQL.command.Parameters.RemoveAt(0);
            }
        }

        /// <summary>
        /// MySqlHelper.EscapeString escapes quote and backslash characters for use inside a quoted
        /// literal; null is passed through unchanged.
        /// </summary>
        private static string escapeValue(string value)
        {
            return value == null ? null : MySql.Data.MySqlClient.MySqlHelper.EscapeString(value);
        }

        public ABList<COMMENT> readComments(List<CommType> types)
        {
            string condition = string.Empty;
            ABList<COMMENT> cl = new ABList<COMMENT>();

            // Chains one equality per type with Or: for two types with values 1 and 3 it gives "
            // Where cmt_type=1 Or cmt_type=3"; an empty list leaves condition empty and every row
            // is read.
            foreach (CommType type in types)
            {
                if (condition == string.Empty)
                {
                    condition = string.Format(" Where cmt_type={0}", (int)type);
                }
                else
                {
                    condition = string.Format("{0} Or cmt_type={1}", condition, (int)type);
                }
            }

            DataTable dt = new DataTable();
            string sqlCmd = "Select * From comments";

            if (condition != string.Empty)
            {
                sqlCmd = string.Format("{0} {1}", sqlCmd, condition);
            }

            MySQLHelper dbSql = null;

            try
            {
                dbSql = new MySQLHelper();

                dt = dbSql.dtQuery(sqlCmd);

                // If a row fails to convert, the loop stops, the exception is logged, and the rows
                // already added are still returned.
                foreach (DataRow dr in dt.Rows)
                {
                    COMMENT c = new COMMENT();
                    c.cmt_code.Set(dr["cmt_code"]);
                    c.cmt_cmt.Set(dr["cmt_cmt"]);
                    c.cmt_type = (CommType)System.Convert.ToInt32(dr["cmt_type"]);
                    c.status = eStatus.unChanged;

                    cl.Add(c);
                }
            }
            catch (System.Exception ex)
            {
                logger.logEvnt(xLogger.ErrorType.Fatal, "CommentHelper", ex.Message.ToString());
            }
            finally
            {
                if (dbSql != null) dbSql.Disconnect();
            }

            return cl;
        }

        public ABList<COMMENT> readCommentsAll()
        {
            // An empty type list makes readComments add no Where clause.
            List<CommType> tl = new List<CommType>();
            return readComments(tl);
        }

        public bool commentExists(string code)
        {
            bool ret = false;
            string sqlCmd = string.Format("Select Count(*) from comments Where cmt_code='{0}'", escapeValue(code));

            MySQLHelper dbSql = null;

            try
            {
                dbSql = new MySQLHelper();

                // The count query returns 0 when there is no match; because failures are caught
                // and leave ret false, false means either no such code or a failed query.
                int i = dbSql.getScalarInt(sqlCmd);

                if (i > 0)
                {
                    ret = true;
                }
            }
            catch (System.Exception ex)
            {
                logger.logEvnt(xLogger.ErrorType.Fatal, "CommentHelper", ex.Message.ToString());
            }
            finally
            {
                if (dbSql != null) dbSql.Disconnect();
            }

            return ret;
        }
    }
}
