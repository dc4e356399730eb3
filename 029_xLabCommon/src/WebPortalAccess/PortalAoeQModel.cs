/*
 * Reads and writes the aoe_questions table of one client database through a MySqlClientProxy. Read
 * loads every row and marks each one Clean, so passing that same list to InsertOrUpdate writes
 * nothing until items are set to New or Dirty. InsertOrUpdate inserts New items, updates Dirty
 * ones by aoeq_id, and marks each written item Clean. PortalClientsModel.FirstRead calls Read with
 * the client's db_name as the argument.
 */
using System;
using System.Collections.Generic;
using MySqlClient;
using prineTia.Framework;

namespace xLab.Common.WebPortalAccess
{
    public class PortalAoeQModel
    {
        /// <summary>
        /// Returns an empty list, not null, when the query throws. A failed read therefore looks
        /// the same as an empty table to callers such as FirstRead's AddRange.
        /// </summary>
        public static List<WebPortalAoeQ> Read(string ClientId_)
        {
            try
            {
                using (MySqlClientProxy proxy = new MySqlClientProxy(ClientId_))
                {
                    string sQuery = @"
SELECT 
    `aoeq_id`,
    `aoeq_code`,
    `aoeq_text`,
    `aoeq_ui`,
    `aoeq_options`,
    `aoeq_shared`,
    `aoeq_uid`
FROM
    `aoe_questions`
    ";

                    // Each converted row is set to Clean, so rows that have only been read are
                    // skipped by a later InsertOrUpdate.
                    List<WebPortalAoeQ> list = proxy.DtQuery(sQuery).ConvertToList<WebPortalAoeQ>();
                    foreach (WebPortalAoeQ item in list)
                        item.Status = xLab.Enums.eStatus.Clean;

                    return list;
                }
            }
            catch (Exception Ex_)
            {
                return new List<WebPortalAoeQ>();
            }
        }

        /// <summary>
        /// Items are written in list order on one proxy. The first failed insert or update returns
        /// false at once, so earlier items stay written and Clean while later ones keep their
        /// status. An item whose Status is neither New nor Dirty matches no case and is left as it
        /// is. Any exception also returns false.
        /// </summary>
        public static bool InsertOrUpdate(string ClientId_, List<WebPortalAoeQ> ldto_)
        {
            try
            {
                using (MySqlClientProxy proxy = new MySqlClientProxy(ClientId_))
                {
                    foreach (WebPortalAoeQ dto_ in ldto_)
                    {
                        switch (dto_.Status)
                        {
                            case xLab.Enums.eStatus.New:
                                string sInsert = @"
INSERT INTO
    `aoe_questions`
SET
    `aoeq_code` = @Code,
    `aoeq_text` = @Text,
    `aoeq_ui` = @UiEnum,
    `aoeq_options` = @Options,
    `aoeq_shared` = @Shared,
    `aoeq_uid` = @UID";

                                proxy.ClearParameters();
                                proxy.SetAndAdd("@Code", dto_.aoeq_code);
                                proxy.SetAndAdd("@Text", dto_.aoeq_text);
                                // The UI value is passed as its raw value, as in the update.
                                proxy.SetAndAdd("@UiEnum", dto_.aoeq_ui);
                                proxy.SetAndAdd("@Options", dto_.aoeq_options);
                                proxy.SetAndAdd("@Shared", dto_.aoeq_shared);
                                proxy.SetAndAdd("@UID", dto_.aoeq_uid);

                                // The id returned by Insert is stored on the item. A value below
                                // 1, for example 0, counts as failure.
                                dto_.aoeq_id = proxy.Insert(sInsert);
                                if (dto_.aoeq_id < 1)
                                    return false;

                                dto_.Status = xLab.Enums.eStatus.Clean;
                                break;

                            case xLab.Enums.eStatus.Dirty:
                                // aoeq_uid is set only on insert, so this update leaves the stored
                                // uid unchanged.
                                string sUpdate = @"
UPDATE
    `aoe_questions`
SET
    `aoeq_code` = @Code,
    `aoeq_text` = @Text,
    `aoeq_ui` = @UiEnum,
    `aoeq_options` = @Options,
    `aoeq_shared` = @Shared
WHERE
    `aoeq_id` = @IDX";

                                proxy.ClearParameters();
                                proxy.SetAndAdd("@Code", dto_.aoeq_code);
                                proxy.SetAndAdd("@Text", dto_.aoeq_text);
                                proxy.SetAndAdd("@UiEnum", dto_.aoeq_ui);
                                proxy.SetAndAdd("@Options", dto_.aoeq_options);
                                proxy.SetAndAdd("@Shared", dto_.aoeq_shared);
                                proxy.SetAndAdd("@IDX", dto_.aoeq_id);
                                // On success the item becomes Clean, so a second call with the
                                // same list does not update it again.
                                if (!proxy.Update(sUpdate))
                                    return false;

                                dto_.Status = xLab.Enums.eStatus.Clean;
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
