/*
 * Persists and loads rows of the requiredfields table for one client database, moving
 * WebRequiredFields objects to and from MySQL through the MySqlClientProxy aliased as Share. Each
 * object's Status chooses the statement. New objects are inserted and get their generated idx
 * back, Dirty objects are updated by idx, and any other status is skipped. After a successful
 * write the status becomes Updated, so saving the same objects again does nothing until a caller
 * marks them New or Dirty. Every method catches all exceptions and reports failure as false or
 * null instead of throwing.
 */
using System;
using System.Collections.Generic;
using prineTia.Framework;
using Share = MySqlClient.MySqlClientProxy;
using xLab.Types;
using xLab.Enums;

namespace xLab.Common
{
    public class PortalRequiredModel
    {
        /// <summary>
        /// Saves a batch over one connection opened for the client. The loop stops at the first
        /// failed row and returns false. Rows before it have already been written and marked
        /// Updated, and rows after it keep their status. An empty list opens the connection and
        /// returns true.
        /// </summary>
        public static bool InsertOrUpdate(string client, List<WebRequiredFields> dtos)
        {
            try
            {
                using (Share SHare = new Share(client))
                {
                    foreach (WebRequiredFields Dto_ in dtos)
                    {
                        switch (Dto_.Status)
                        {
                            case eStatus.New:
                                string sQuery = @"
INSERT INTO
    requiredfields
SET
    `fdto` = @FDto,
    `ftag` = @FTag,
    `fdefault` = @FDefault,
    `frequired` = @FRequired,
    `fvisible` = @FVisible,
    `fid` = @FFid
";
                                // Parameters are cleared per row because the same Share object is
                                // reused through the whole loop, and values bound for the previous
                                // row must not reach this statement.
                                SHare.ClearParameters();
                                SHare.SetAndAdd("@FDto", Dto_.fdto, SHare);
                                SHare.SetAndAdd("@FTag", Dto_.ftag, SHare);
                                SHare.SetAndAdd("@FDefault", Dto_.fdefault, SHare);
                                SHare.SetAndAdd("@FRequired", Dto_.frequired, SHare);
                                SHare.SetAndAdd("@FVisible", Dto_.fvisible, SHare);
                                SHare.SetAndAdd("@FFid", Dto_.fid, SHare);

                                // Insert hands back the new row's idx, and anything below 1 counts
                                // as a failed insert that ends the batch with false.
                                Dto_.idx = SHare.Insert(sQuery);

                                if (Dto_.idx < 1)
                                { return false; }

                                // Status changes only after success, so calling again with the
                                // same list writes just the rows that did not get through.
                                Dto_.Status = eStatus.Updated;

                                break;

                            case eStatus.Dirty:
                                string sQuery1 = @"
UPDATE
    requiredfields
SET
    `fdto` = @FDto,
    `ftag` = @FTag,
    `fdefault` = @FDefault,
    `frequired` = @FRequired,
    `fvisible` = @FVisible,
    `fid` = @FFid
WHERE
    `idx` = @IDX
";
                                SHare.ClearParameters();
                                SHare.SetAndAdd("@FDto", Dto_.fdto, SHare);
                                SHare.SetAndAdd("@FTag", Dto_.ftag, SHare);
                                SHare.SetAndAdd("@FDefault", Dto_.fdefault, SHare);
                                SHare.SetAndAdd("@FRequired", Dto_.frequired, SHare);
                                SHare.SetAndAdd("@FVisible", Dto_.fvisible, SHare);
                                SHare.SetAndAdd("@FFid", Dto_.fid, SHare);
                                // @IDX selects the row to change, so a Dirty object must carry the
                                // idx it was read with or received from an earlier insert.
                                SHare.SetAndAdd("@IDX", Dto_.idx, SHare);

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

        /// <summary>
        /// Single-object form of the batch save with the same status rules. A status other than New
        /// or Dirty returns true without touching the database.
        /// </summary>
        public static bool InsertOrUpdate(string client, WebRequiredFields Dto_)
        {
            try
            {
                using (Share SHare = new Share(client))
                {
                    switch (Dto_.Status)
                    {
                        case eStatus.New:
                            string sQuery = @"
INSERT INTO
    requiredfields
SET
    `fdto` = @FDto,
    `ftag` = @FTag,
    `fdefault` = @FDefault,
    `frequired` = @FRequired,
    `fvisible` = @FVisible,
    `fid` = @FFid
";
                            SHare.ClearParameters();
                            SHare.SetAndAdd("@FDto", Dto_.fdto, SHare);
                            SHare.SetAndAdd("@FTag", Dto_.ftag, SHare);
                            SHare.SetAndAdd("@FDefault", Dto_.fdefault, SHare);
                            SHare.SetAndAdd("@FRequired", Dto_.frequired, SHare);
                            SHare.SetAndAdd("@FVisible", Dto_.fvisible, SHare);
                            SHare.SetAndAdd("@FFid", Dto_.fid, SHare);

                            Dto_.idx = SHare.Insert(sQuery);

                            if (Dto_.idx < 1)
                            { return false; }

                            Dto_.Status = eStatus.Updated;

                            break;

                        case eStatus.Dirty:
                            string sQuery1 = @"
UPDATE
    requiredfields
SET
    `fdto` = @FDto,
    `ftag` = @FTag,
    `fdefault` = @FDefault,
    `frequired` = @FRequired,
    `fvisible` = @FVisible,
    `fid` = @FFid
WHERE
    `idx` = @IDX
";
                            SHare.ClearParameters();
                            SHare.SetAndAdd("@FDto", Dto_.fdto, SHare);
                            SHare.SetAndAdd("@FTag", Dto_.ftag, SHare);
                            SHare.SetAndAdd("@FDefault", Dto_.fdefault, SHare);
                            SHare.SetAndAdd("@FRequired", Dto_.frequired, SHare);
                            SHare.SetAndAdd("@FVisible", Dto_.fvisible, SHare);
                            SHare.SetAndAdd("@FFid", Dto_.fid, SHare);
                            SHare.SetAndAdd("@IDX", Dto_.idx, SHare);

                            if (!SHare.Update(sQuery1))
                            { return false; }

                            Dto_.Status = eStatus.Updated;

                            break;
                    }
                }
            }
            catch (Exception)
            {

                return false;
            }

            return true;
        }

        /// <summary>
        /// Loads every row of requiredfields and maps the columns onto WebRequiredFields through
        /// ConvertToList. It returns null when the query or the mapping throws, so callers must
        /// check for null before using the list.
        /// </summary>
        public static List<WebRequiredFields> Read(string client)
        {
            try
            {
                using (Share SHare = new Share(client))
                {
                    string sQuery1 = @"
SELECT
    *
FROM
    requiredfields";

                    return SHare.DtQuery(sQuery1).ConvertToList<WebRequiredFields>();
                }

            }
            catch (Exception)
            {
                return null;
            }
        }
              
    }
}
