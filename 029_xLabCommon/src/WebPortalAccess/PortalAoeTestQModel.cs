/*
 * Reads and writes the aoe_test_questions table of one client database. Each row links a question
 * uid to a test id with a required flag. Read returns every row, and InsertOrUpdate inserts New
 * items and updates Dirty ones by aoetq_id, marking each written item Clean. FirstRead calls Read
 * with the client's db_name.
 */
using System;
using System.Collections.Generic;
using prineTia.Framework;
using MySqlClient;
using xLab.Enums;

namespace xLab.Common.WebPortalAccess
{
    public class PortalAoeTestQModel
    {
        public static List<WebPortalAoeTestQ> Read(string ClientId_)
        {
            try
            {
                using (MySqlClientProxy proxy = new MySqlClientProxy(ClientId_))
                {
                    string sQuery = @"
SELECT 
    `aoetq_id`,
    `aoetq_question_uid`,
    `aoetq_test_id`,
    `aoetq_required`
FROM
    `aoe_test_questions`
    ";

                    // Status is not set on these rows, so the value from ConvertToList and the
                    // type's defaults decides what a later InsertOrUpdate does with them. An
                    // exception gives an empty list rather than null.
                    List<WebPortalAoeTestQ> list = proxy.DtQuery(sQuery).ConvertToList<WebPortalAoeTestQ>();

                    return list;
                }
            }
            catch (Exception Ex_)
            {
                return new List<WebPortalAoeTestQ>();
            }
        }

        /// <summary>
        /// Stops at the first insert whose id is below 1, or at the first failed update, and
        /// returns false. Earlier items remain written. Statuses other than New and Dirty are
        /// skipped, and an exception returns false.
        /// </summary>
        public static bool InsertOrUpdate(string ClientId_, List<WebPortalAoeTestQ> ldto_)
        {
            try
            {
                using (MySqlClientProxy proxy = new MySqlClientProxy(ClientId_))
                {
                    foreach (WebPortalAoeTestQ dto_ in ldto_)
                    {
                        switch (dto_.Status)
                        {
                            case eStatus.New:
                                string sInsert = @"
INSERT INTO
    `aoe_test_questions`
SET
    `aoetq_question_uid` = @Question,
    `aoetq_test_id` = @TestId,
    `aoetq_required` = @Required";

                                proxy.ClearParameters();
                                proxy.SetAndAdd("@Question", dto_.aoetq_question_uid);
                                proxy.SetAndAdd("@TestId", dto_.aoetq_test_id);
                                proxy.SetAndAdd("@Required", dto_.aoetq_required);

                                dto_.aoetq_id = proxy.Insert(sInsert);
                                if (dto_.aoetq_id < 1)
                                    return false;

                                dto_.Status = eStatus.Clean;
                                break;

                            case eStatus.Dirty:
                                // Every inserted column, including the question uid, is rewritten
                                // here, keyed on aoetq_id.
                                string sUpdate = @"
UPDATE
    `aoe_test_questions`
SET
    `aoetq_question_uid` = @Question,
    `aoetq_test_id` = @TestId,
    `aoetq_required` = @Required
WHERE
    `aoetq_id` = @IDX";

                                proxy.ClearParameters();
                                proxy.SetAndAdd("@Question", dto_.aoetq_question_uid);
                                proxy.SetAndAdd("@TestId", dto_.aoetq_test_id);
                                proxy.SetAndAdd("@Required", dto_.aoetq_required);
                                proxy.SetAndAdd("@IDX", dto_.aoetq_id);
                                if (!proxy.Update(sUpdate))
                                    return false;

                                dto_.Status = eStatus.Clean;
                                break;
                        }
                    }

                    return true;
                }
            }
            catch (Exception Ex_)
            {
                return false;
            }
        }
    }
}
