/*
 * Synchronises billing types between portal objects and the billingtype table of a client
 * database. Each WebPortalBillingType carries an eStatus that tells InsertOrUpdate whether to
 * insert, update or delete it, and that status is reset once the row is written. Read loads every
 * row and marks each one Retrieved. As a result, a list that is read, edited and written back only
 * touches the rows whose status was changed.
 */
using MySqlClient;
using prineTia.Framework;
using xLab.Enums;
using System;
using System.Collections.Generic;
using System.Data;

namespace xLab.Common
{
    public class WebPortalBillingType
    {
        /// <summary>
        /// Stays null until an insert returns the new key or Read fills it; update and delete match
        /// on this value.
        /// </summary>
        public int? idx { get; set; } = null;
        public string code { get; set; } = null;
        public string desc { get; set; } = null;
        public bool req_insurance { get; set; }

        // Set by Portal
        // Insert if 0
        // Update if 2
        // Retrieve if 4
        // Remove if 3
        public eStatus Status { get; set; } = eStatus.None;
    }

    public class PortalBillingTypeModel
    {
        /// <summary>
        /// Opens one connection for the whole list and handles the DTOs in order. It stops and
        /// returns false at the first failed insert or update, or on any exception. Rows already
        /// written stay written, and their status is already Retrieved. A retry after a failure
        /// therefore skips them: with three new items where the second insert returns 0, only the
        /// first row exists and only the second and third are still None.
        /// </summary>
        public static bool InsertOrUpdate(string ClientId_, List<WebPortalBillingType> dtos_)
        {
            try
            {
                using (MySqlClientProxy client = new MySqlClientProxy(ClientId_))
                {
                    foreach (WebPortalBillingType dto in dtos_)
                    {
                        // Retrieved, and any other status without a case, falls through the switch
                        // untouched, so those rows are not written.
                        switch (dto.Status)
                        {
                            case eStatus.None:
                                {
                                    string InsertSql = @"
INSERT INTO
    billingtype
SET
    `code` = @Code,
    `desc` = @Desc,
    `req_insurance` = @RegIns
";
                                    // Set Parameters
                                    client.ClearParameters();
                                    // Parameters are cleared before each statement because the
                                    // same client is reused for every DTO in the loop.
                                    client.SetAndAdd("@Code", dto.code, client);
                                    client.SetAndAdd("@Desc", dto.desc, client);
                                    client.SetAndAdd("@RegIns", dto.req_insurance, client);

                                    // The value returned by Insert is stored as the key, so later
                                    // updates or deletes of this DTO hit the new row.
                                    dto.idx = client.Insert(InsertSql);

                                    // If ID == 0 or less, then Error
                                    if (dto.idx < 1) return false;

                                    // Else Reset Status to 4
                                    dto.Status = eStatus.Retrieved;
                                }
                                break;
                            // An update needs a valid idx. A DTO that was never inserted has a
                            // null idx and cannot match a row.
                            case eStatus.Update:
                                {
                                    string SqlUpdate = @"
UPDATE
    billingtype
SET
    `code` = @Code,
    `desc` = @Desc,
    `req_insurance` = @RegIns
WHERE 
    idx = @IDX
";
                                    client.ClearParameters();
                                    client.SetAndAdd("@Code", dto.code, client);
                                    client.SetAndAdd("@Desc", dto.desc, client);
                                    client.SetAndAdd("@RegIns", dto.req_insurance, client);
                                    client.SetAndAdd("@IDX", dto.idx, client);

                                    // A false result from Update ends the whole batch with false,
                                    // just like a failed insert.
                                    if (!client.Update(SqlUpdate)) return false;
                                    dto.Status = eStatus.Retrieved;


                                }
                                break;
                            case eStatus.Remove:
                                {
                                    string sqlDelete = @"
DELETE FROM
    billingtype
WHERE 
    idx = @IDX
";

                                    client.ClearParameters();
                                    client.SetAndAdd("@IDX", dto.idx, client);
                                    // The result of Delete is not checked, and the DTO keeps its
                                    // Remove status afterwards.
                                    client.Delete(sqlDelete);
                                }
                                break;


                        }
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Reads every billingtype row into DTOs through ConvertToList and marks each one
        /// Retrieved. It returns null on any exception, which callers can tell apart from an empty
        /// list when the table has no rows.
        /// </summary>
        public static List<WebPortalBillingType> Read(string ClientId_)
        {
            try
            {
                using (MySqlClientProxy client = new MySqlClientProxy(ClientId_))
                {
                    string Sql_ = @"
SELECT
    *
FROM
    billingtype";

                    DataTable dt = client.DtQuery(Sql_);

                    List<WebPortalBillingType> dtos = dt.ConvertToList<WebPortalBillingType>();
                    foreach (WebPortalBillingType dto in dtos)
                        dto.Status = eStatus.Retrieved;

                    return dtos;

                }
            }
            catch (Exception ex)
            {
                return null;
            }

        }
    }
}
