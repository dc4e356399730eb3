/*
 * Saves and loads the systests table of one client's database through a MySqlClientProxy opened
 * with the client id. Read loads every row into WebPortalSysTests objects and marks each Readed.
 * Callers then flag items New, Changed or Deleted and hand the list back to InsertOrUpdate. It
 * runs one statement per flagged item over a single connection and sets successful inserts and
 * updates back to Readed. Both methods catch every exception and report failure as false or null.
 */
using MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using prineTia.Framework;
using xLab.Enums;

namespace xLab.Common.WebPortalAccess
{
    public class PortalSysTestModel
    {
        /// <summary>
        /// Walks the list in order and stops at the first failed insert or update, returning false.
        /// Items before it are already written and marked Readed, and items after it are untouched.
        /// Items whose status is not New, Changed or Deleted are skipped. True means the loop ran
        /// to the end, which an empty list also does.
        /// </summary>
        public static bool InsertOrUpdate(string ClientId_, List<WebPortalSysTests> dtos_)
        {
            try
            {
                using (var DLm = new MySqlClientProxy(ClientId_))
                {
                    foreach (WebPortalSysTests dto in dtos_)
                    {
                        switch (dto.Status)
                        {
                            case eStatus.New:
                                {
                                    var Qy = $@"
INSERT INTO
    systests
SET
    `ts_order` = @Order,
    `ts_name` = @Name,
    `ts_code` = @Code,
    `ts_container` = @Container,
    `ts_instructions` = @Instructions,
    `ts_requires_approval` = @RequireApp,
    `ts_supports_priority` = @Priority,
    `ts_visible` = @Visable
";
                                    // One DLm serves the whole loop, so the parameters left by the
                                    // previous item are cleared before this item's values are set.
                                    DLm.ClearParameters();
                                    DLm.SetAndAdd("@Order", dto.ts_order, DLm);
                                    DLm.SetAndAdd("@Name", dto.ts_name, DLm);
                                    DLm.SetAndAdd("@Code", dto.ts_code, DLm);
                                    DLm.SetAndAdd("@Container", dto.ts_container, DLm);
                                    DLm.SetAndAdd("@Instructions", dto.ts_instructions, DLm);
                                    DLm.SetAndAdd("@RequireApp", dto.ts_requires_approval, DLm);
                                    DLm.SetAndAdd("@Priority", dto.ts_supports_priority, DLm);
                                    DLm.SetAndAdd("@Visable", dto.ts_visable, DLm);
                                    // Insert's result is kept as the new row id. A value below 1
                                    // counts as a failed insert and ends the whole call with
                                    // false.
                                    dto.ts_id = DLm.Insert(Qy);
                                    if (dto.ts_id < 1) return false;

                                    dto.Status = eStatus.Readed;
                                    break;
                                }
                            case eStatus.Changed:
                                {
                                    var RQy = $@"
UPDATE
    systests
SET
    `ts_order` = @Order,
    `ts_name` = @Name,
    `ts_code` = @Code,
    `ts_container` = @Container,
    `ts_instructions` = @Instructions,
    `ts_requires_approval` = @RequireApp,
    `ts_supports_priority` = @Priority,
    `ts_visible` = @Visable
WHERE
    `ts_id` = @IDX
";
                                    DLm.ClearParameters();
                                    DLm.SetAndAdd("@Order", dto.ts_order, DLm);
                                    DLm.SetAndAdd("@Name", dto.ts_name, DLm);
                                    DLm.SetAndAdd("@Code", dto.ts_code, DLm);
                                    DLm.SetAndAdd("@Container", dto.ts_container, DLm);
                                    DLm.SetAndAdd("@Instructions", dto.ts_instructions, DLm);
                                    DLm.SetAndAdd("@RequireApp", dto.ts_requires_approval, DLm);
                                    DLm.SetAndAdd("@Priority", dto.ts_supports_priority, DLm);
                                    DLm.SetAndAdd("@Visable", dto.ts_visable, DLm);
                                    // @IDX picks the row by ts_id, so a Changed item must carry
                                    // the id it got from Read or from an earlier insert.
                                    DLm.SetAndAdd("@IDX", dto.ts_id, DLm);

                                    if (!DLm.Update(RQy)) return false;

                                    dto.Status = eStatus.Readed;
                                    break;
                                }
                            case eStatus.Deleted:
                                {
                                    var DQy = $@"
DELETE FROM
    systests
WHERE
    `ts_id` = @IDX
";
                                    DLm.ClearParameters();
                                    DLm.SetAndAdd("@IDX", dto.ts_id, DLm);
                                    // The result of Delete is not checked, and the item keeps its
                                    // Deleted status.
                                    DLm.Delete(DQy);
                                    break;
                                }
                        }
                    }
                    return true;
                }
            }
            catch (Exception)
            {
                // Any exception, for example from opening the connection or running a statement,
                // becomes false.
                return false;
            }
        }

        public static List<WebPortalSysTests> Read(string ClientId_)
        {
            try
            {
                using (var DLm = new MySqlClientProxy(ClientId_))
                {
                    var Qy = $@"
SELECT
    *
FROM
    systests";
                    // Every column of every row is selected and mapped to WebPortalSysTests by
                    // ConvertToList.
                    DataTable DTm = DLm.DtQuery(Qy);

                    List<WebPortalSysTests> dtos = DTm.ConvertToList<WebPortalSysTests>();
                    // Marking each item Readed means an unmodified list passed to InsertOrUpdate
                    // writes nothing.
                    foreach (WebPortalSysTests dto in dtos) dto.Status = eStatus.Readed;

                    return dtos;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
