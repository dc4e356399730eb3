/*
 * Writes and reads web portal race rows in the races table, and each method opens its own
 * MySqlClientProxy for the given database. InsertOrUpdate walks a list and uses each item's Status
 * to choose between an insert and an update. It marks each written item DoNothing, so a second
 * pass skips it. Read loads the whole table and tags every item Readed.
 */
using System;
using System.Collections.Generic;
using prineTia.Framework;
using MySqlClient;
using xLab.Enums;
using xLab.Common.WebPortalAccess;


namespace xLab.Common

{
    public class PortalRaceModel
    {
        /// <summary>
        /// Returns false at the first failed write or on any exception. Items written before that
        /// point stay in the database and keep DoNothing, so a retry with the same list only
        /// resends the rest. Items whose Status is neither New nor Edit are passed over.
        /// </summary>
        public static bool InsertOrUpdate(string ClientId_, List<WebPortalRace> dtos_)
        {
            try
            {
                using (MySqlClientProxy mysql = new MySqlClientProxy(ClientId_))

                {
                    foreach (WebPortalRace dto in dtos_)
                    {
                        switch (dto.Status)
                        {
                            case eStatus.New:
                                {
                                    string sql = @"
INSERT INTO
    races
SET
    `code` = @Code,
    `desc` = @Desc,
    `type` = @Type
";
                                    // Parameters are cleared for each item because one proxy is
                                    // reused for the whole list.
                                    mysql.ClearParameters();
                                    mysql.SetAndAdd("@Code", dto.code, mysql);
                                    mysql.SetAndAdd("@Desc", dto.desc, mysql);
                                    mysql.SetAndAdd("@Type", dto.type, mysql);

                                    // The new row id is kept on the item so that a later Edit can
                                    // target it by idx. An id below 1 counts as a failed insert.
                                    dto.idx = mysql.Insert(sql);
                                    if (dto.idx < 1)
                                    {
                                        return false;
                                    }

                                    dto.Status = eStatus.DoNothing;
                                }
                                break;
                            case eStatus.Edit:
                                {
                                    string sql = @"
UPDATE
    races
SET
    `code` = @Code,
    `desc` = @Desc,
    `type` = @Type
WHERE 
    idx = @IDX
";
                                    mysql.ClearParameters();
                                    mysql.SetAndAdd("@Code", dto.code, mysql);
                                    mysql.SetAndAdd("@Desc", dto.desc, mysql);
                                    mysql.SetAndAdd("@Type", dto.type, mysql);
                                    // idx selects the row, and code, desc and type are all
                                    // overwritten.
                                    mysql.SetAndAdd("@IDX", dto.idx, mysql);

                                    if (!mysql.Update(sql))
                                    {
                                        return false;
                                    }

                                    dto.Status = eStatus.DoNothing;
                                }
                                break;
                        }
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        public static List<WebPortalRace> Read(string dbName)
        {
            List<WebPortalRace> results = new List<WebPortalRace>();

            try
            {
                using (MySqlClientProxy mysql = new MySqlClientProxy(dbName))

                {
                    string sql = @"
SELECT
    *
FROM
    races";

                    results = mysql.DtQuery(sql).ConvertToList<WebPortalRace>();
                    foreach (WebPortalRace dto in results) dto.Status = eStatus.Readed;
                    return results;
                }
            }
            catch (Exception)
            {
                // Returns null rather than a list on any exception, so callers must check for
                // null.
                return null;
            }
        }
    }
}
