/*
 * Defines WebPortalSysTests, one row of the systests table, and PortalSysTestModel, which saves
 * and loads such rows per client database through the Share proxy. Saving follows Status. New
 * inserts and stores the generated ts_id, Dirty updates the row with that ts_id, and any other
 * status is skipped. Each written object becomes Updated, and failures, including exceptions,
 * surface as false or null.
 */
using System;
using System.Collections.Generic;
using prineTia.Framework;
using Share = MySqlClient.MySqlClientProxy;
using xLab.Types;
using xLab.Enums;

namespace xLab.Common
{
    public class WebPortalSysTests
    {
        /// <summary>
        /// Nullable so that an unsaved test can have no id. It is filled from the insert result and
        /// is the key used for updates.
        /// </summary>
        public int? ts_id { get; set; }
        public int ts_order { get; set; }
        public string ts_name { get; set; }
        public string ts_code { get; set; }
        public string ts_container { get; set; }
        public string ts_instructions { get; set; }
        /// <summary>
        /// Chooses whether a save inserts, updates or skips this object, and is set to Updated
        /// after a successful write.
        /// </summary>
        public eStatus Status { get; set; }
    }

    public class PortalSysTestModel
    {
        /// <summary>
        /// Writes the list over one connection and stops at the first failure with false. Earlier
        /// objects stay written and marked Updated, and later ones keep their status.
        /// </summary>
        public static bool InsertOrUpdate(string ClientId_, List<WebPortalSysTests> dtos_)
        {
            try
            {
                using (Share SHare = new Share(ClientId_))
                {
                    foreach (WebPortalSysTests Dto_ in dtos_)
                    {
                        switch (Dto_.Status)
                        {
                            case eStatus.New:
                                string sQuery = @"
INSERT INTO
    systests
SET
    `ts_order` = @Order,
    `ts_name` = @Name,
    `ts_code` = @Code,
    `ts_container` = @Container,
    `ts_instructions` = @Instructions
";
                                SHare.ClearParameters();
                                SHare.SetAndAdd("@Order", Dto_.ts_order, SHare);
                                SHare.SetAndAdd("@Name", Dto_.ts_name, SHare);
                                SHare.SetAndAdd("@Code", Dto_.ts_code, SHare);
                                SHare.SetAndAdd("@Container", Dto_.ts_container, SHare);
                                SHare.SetAndAdd("@Instructions", Dto_.ts_instructions, SHare);

                                Dto_.ts_id = SHare.Insert(sQuery);

                                // A ts_id below 1 is treated as a failed insert, and the rest of
                                // the list is not processed.
                                if (Dto_.ts_id < 1)
                                { return false; }

                                Dto_.Status = eStatus.Updated;

                                break;

                            case eStatus.Dirty:
                                string sQuery1 = @"
UPDATE
    systests
SET
    `ts_order` = @Order,
    `ts_name` = @Name,
    `ts_code` = @Code,
    `ts_container` = @Container,
    `ts_instructions` = @Instructions
WHERE
    `ts_id` = @IDX
";
                                SHare.ClearParameters();
                                SHare.SetAndAdd("@Order", Dto_.ts_order, SHare);
                                SHare.SetAndAdd("@Name", Dto_.ts_name, SHare);
                                SHare.SetAndAdd("@Code", Dto_.ts_code, SHare);
                                SHare.SetAndAdd("@Container", Dto_.ts_container, SHare);
                                SHare.SetAndAdd("@Instructions", Dto_.ts_instructions, SHare);
                                SHare.SetAndAdd("@IDX", Dto_.ts_id, SHare);

                                if (!SHare.Update(sQuery1))
                                { return false; }

                                Dto_.Status = eStatus.Updated;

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

        public static List<WebPortalSysTests> Read(string ClientId_)
        {
            try
            {
                using (Share SHare = new Share(ClientId_))
                {
                    string sQuery1 = @"
SELECT
    *
FROM
    systests";

                    // Maps every systests column onto WebPortalSysTests by name, and returns null
                    // when the query or the mapping throws.
                    return SHare.DtQuery(sQuery1).ConvertToList<WebPortalSysTests>();
                }

            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
