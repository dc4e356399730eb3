/*
 * Stores and loads rows of the requiredfields table for a given client database. Each row's Status
 * drives saving: rows marked New are inserted, rows marked Modified are updated by idx, and each
 * one written becomes Loaded, while rows with any other Status are skipped. Read marks every row
 * it returns as Loaded, so saving them again writes nothing until a caller sets Modified. Each
 * method opens its own MySqlClientProxy and turns any exception into false or null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using MySqlClient;
using prineTia.Framework;
using xLab.Enums;

namespace xLab.Common.WebPortalAccess
{
    /// <summary>
    /// One requiredfields row; idx is filled in by an insert, and the default New status means a
    /// freshly built row is inserted on its next save.
    /// </summary>
    public class WebRequiredFields
    {
        public int idx { get; set; }
        public string fdto { get; set; }
        public string ftag { get; set; }
        public string fdefault { get; set; }
        public bool frequired { get; set; }
        public bool fvisible { get; set; }
        public string fid { get; set; }

        public xLab.Enums.eStatus Status { get; set; } = xLab.Enums.eStatus.New;
    }

    public class PortalRequiredModel
    {
        /// <summary>
        /// Writes the rows over one connection and returns true only if all succeed. It stops with
        /// false at the first failure, leaving earlier rows written and Loaded and later ones
        /// untouched; an empty list returns true.
        /// </summary>
        public static bool InsertOrUpdate(string client, List<WebRequiredFields> dtos)
        {
            try
            {
                using (var MyCon = new MySqlClientProxy(client))
                {
                    foreach (WebRequiredFields Dto_ in dtos)
                    {
                        // With no default case, a Loaded row skips the database entirely.
                        switch (Dto_.Status)
                        {
                            case eStatus.New:
                                const string sqlI = @"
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
                                // The same connection object serves every row, so the previous
                                // row's parameters are cleared before binding.
                                MyCon.ClearParameters();
                                MyCon.SetAndAdd("@FDto", Dto_.fdto, MyCon);
                                MyCon.SetAndAdd("@FTag", Dto_.ftag, MyCon);
                                MyCon.SetAndAdd("@FDefault", Dto_.fdefault, MyCon);
                                MyCon.SetAndAdd("@FRequired", Dto_.frequired, MyCon);
                                MyCon.SetAndAdd("@FVisible", Dto_.fvisible, MyCon);
                                MyCon.SetAndAdd("@FFid", Dto_.fid, MyCon);

                                // The value Insert returns becomes idx; below 1 counts as failure,
                                // e.g. 0 returns false with the row still New.
                                Dto_.idx = MyCon.Insert(sqlI);
                                if (Dto_.idx < 1)
                                    return false;
                                // Marking Loaded keeps a repeated save of the same list from
                                // inserting this row twice.
                                Dto_.Status = eStatus.Loaded;
                                break;
                            // The update matches on idx, so a Modified row must carry the idx from
                            // an insert or from Read.
                            case eStatus.Modified:
                                const string sqlU = @"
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
                                MyCon.ClearParameters();
                                MyCon.SetAndAdd("@FDto", Dto_.fdto, MyCon);
                                MyCon.SetAndAdd("@FTag", Dto_.ftag, MyCon);
                                MyCon.SetAndAdd("@FDefault", Dto_.fdefault, MyCon);
                                MyCon.SetAndAdd("@FRequired", Dto_.frequired, MyCon);
                                MyCon.SetAndAdd("@FVisible", Dto_.fvisible, MyCon);
                                MyCon.SetAndAdd("@FFid", Dto_.fid, MyCon);
                                MyCon.SetAndAdd("@IDX", Dto_.idx, MyCon);

                                // On a false result the row keeps its Modified status and the
                                // method returns false.
                                if (!MyCon.Update(sqlU))
                                    return false;
                                Dto_.Status = eStatus.Loaded;
                                break;
                        }
                    }
                    return true;
                }
            }
            catch (Exception)
            {
                // Exceptions from opening the connection, from a null list or from any statement
                // all end here as false.
                return false;
            }
        }


        /// <summary>
        /// Single-row form with the same Status rules; any Status other than New or Modified
        /// returns true without writing, and a null row throws inside the try and yields false.
        /// </summary>
        public static bool InsertOrUpdate(string client, WebRequiredFields Dto_)
        {
            try
            {
                using (var MyCon = new MySqlClientProxy(client))
                {
                    switch (Dto_.Status)
                    {
                        case eStatus.New:
                            const string sqlI = @"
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
                            MyCon.ClearParameters();
                            MyCon.SetAndAdd("@FDto", Dto_.fdto, MyCon);
                            MyCon.SetAndAdd("@FTag", Dto_.ftag, MyCon);
                            MyCon.SetAndAdd("@FDefault", Dto_.fdefault, MyCon);
                            MyCon.SetAndAdd("@FRequired", Dto_.frequired, MyCon);
                            MyCon.SetAndAdd("@FVisible", Dto_.fvisible, MyCon);
                            MyCon.SetAndAdd("@FFid", Dto_.fid, MyCon);

                            Dto_.idx = MyCon.Insert(sqlI);
                            if (Dto_.idx < 1)
                                return false;
                            Dto_.Status = eStatus.Loaded;
                            break;
                        case eStatus.Modified:
                            const string sqlU = @"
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
                            MyCon.ClearParameters();
                            MyCon.SetAndAdd("@FDto", Dto_.fdto, MyCon);
                            MyCon.SetAndAdd("@FTag", Dto_.ftag, MyCon);
                            MyCon.SetAndAdd("@FDefault", Dto_.fdefault, MyCon);
                            MyCon.SetAndAdd("@FRequired", Dto_.frequired, MyCon);
                            MyCon.SetAndAdd("@FVisible", Dto_.fvisible, MyCon);
                            MyCon.SetAndAdd("@FFid", Dto_.fid, MyCon);
                            MyCon.SetAndAdd("@IDX", Dto_.idx, MyCon);

                            if (!MyCon.Update(sqlU))
                                return false;
                            Dto_.Status = eStatus.Loaded;
                            break;
                    }
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }


        /// <summary>
        /// Returns null rather than an empty list when anything throws, so callers must check for
        /// null.
        /// </summary>
        public static List<WebRequiredFields> Read(string client)
        {
            try
            {
                using (var MyCon = new MySqlClientProxy(client))
                {
                    const string sql = @"
SELECT
    *
FROM
    requiredfields";

                    DataTable dt = MyCon.DtQuery(sql);
                    List<WebRequiredFields> recordsLib = prineTia.Framework.DataTableExtensions.ConvertToList<WebRequiredFields>(dt);

                    // Overwriting Status with Loaded makes a later save skip these rows unless a
                    // caller marks them Modified.
                    foreach (WebRequiredFields Dto_ in recordsLib)
                        Dto_.Status = eStatus.Loaded;

                    return recordsLib;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
