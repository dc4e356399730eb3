/*
 * Loads priority rows from MySQL, gives each one a limit per turnaround type, and saves priorities
 * with their limits back. ReadAll, FromCode and FromId each read turnaround types and all priority
 * limits first. They then query priority and pair every loaded priority with each type, reusing a
 * stored limit when one matches and otherwise creating a zero placeholder. ReadAll also replaces
 * the static Persistent list that MakeCbOptions binds to, so ReadAll has to run before
 * MakeCbOptions if the list is to have rows. InsertOrUpdate writes the priority row and then its
 * limits on the same connection, because new limits take the priority's idx.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using prineTia.Framework;
using MySqlClient;
using xLab.Enums;
using xWidgets;

namespace xLab.Common
{
    public class PriorityModel
    {
        /// <summary>
        /// Shared by every caller and replaced whole, not merged, on each successful ReadAll;
        /// FromCode and FromId never touch it. Until ReadAll succeeds it is the empty list created
        /// here.
        /// </summary>
        public static List<PriorityDto> Persistent = new List<PriorityDto>();

        /// <summary>
        /// Filled by Init on a throwaway instance; the query methods then add limits to these DTOs
        /// and hand them out.
        /// </summary>
        public List<PriorityDto> lDto = new List<PriorityDto>();

        #region DTO Properties

        public PriorityDto Dto { get; set; }
        public static PriorityModel Create() { return (new PriorityModel()); }

        #endregion DTO Properties

        #region Constructor Methods

        public PriorityModel()
        {
        }

        #endregion Constructor Methods

        #region Queries
        public static List<PriorityDto> ReadAll()
        {
            // Turnaround types and limits are read on their own connections before the priority
            // query runs. If the limit read fails it returns null, and an empty list is returned
            // without touching the cache.
            var tTypes = TurnaroundTypeModel.ReadAll();
            var priorityLimitAll = ReadAllPriorityLimits();
            if (priorityLimitAll == null) return new List<PriorityDto>();

            try
            {
                var myDbM = new PriorityModel();
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    string qString = @"
SELECT
    `idx`,`code`,`desc`, `backcolor`, `forecolor`, `font`
FROM
    `priority`";
                    var tabl = dbSQL.DtQuery(qString);
                    myDbM.Init(tabl);
                    foreach (var pri in myDbM.lDto)
                    {
                        foreach (var tt in tTypes)
                        {
                            // Find returns the first stored limit for this priority and type,
                            // whatever its facility. With 3 turnaround types, each priority gains
                            // 3 limits, one per type, in tTypes order.
                            var item = priorityLimitAll.Find(pl => pl.priorityid == pri.idx && pl.typeid == tt.idx);
                            if (item == null)
                            {
                                // No stored row exists for this pair, so a placeholder with limit
                                // 0 and facility 1 keeps the limits list covering every type. Its
                                // idx and Status are not set here, so whether InsertOrUpdateLimits
                                // later inserts it depends on PriorityLimitDto's default Status.
                                item = new PriorityLimitDto()
                                {
                                    priorityid = pri.idx,
                                    facilityid = 1,
                                    typeid = tt.idx,
                                    limit = 0,
                                    turnaroundType = tt
                                };
                            } // if (item == null)
                            else
                            {
                                // The found row is the same instance held in priorityLimitAll, not
                                // a copy, and is linked to its turnaround type object here.
                                item.turnaroundType = tt;
                            } // else
                            pri.limits.Add(item);
                        } // foreach (var tt in tTypes)
                    } // foreach (var pri in myDbM.lDto)

                    // The cache is swapped only after every priority has its limits. The returned
                    // list is a new List over the same DTO objects: adding or removing items in it
                    // leaves Persistent alone, but editing a DTO shows up in both.
                    PriorityModel.Persistent = myDbM.lDto;
                    return myDbM.lDto.ToList();
                }  // using (MySqlClientProxy dbSQL = new MySqlClientProxy())
            }
            catch (Exception)
            {
                // Any failure in the query or the pairing gives an empty list and leaves
                // Persistent as it was.
                return new List<PriorityDto>();
            }
        }

        /// <summary>
        /// Runs the same load-and-pair steps as ReadAll for the priority whose code equals code_.
        /// It returns null when the limit read fails, when no row matches or when anything throws,
        /// and it never updates Persistent.
        /// </summary>
        public static PriorityDto FromCode(string code_)
        {
            var tTypes = TurnaroundTypeModel.ReadAll();
            var priorityLimitAll = ReadAllPriorityLimits();
            if (priorityLimitAll == null) return null;

            var qString = @"
SELECT
    `idx`,`code`,`desc`, `backcolor`, `forecolor`, `font`
FROM
    `priority`
WHERE
    `code` = @Code";

            try
            {
                var myDbM = new PriorityModel();
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    dbSQL.ClearParameters();
                    // code_ is bound as a parameter value rather than placed in the SQL text.
                    dbSQL.SetAndAdd("@Code", code_, dbSQL);
                    var tabl = dbSQL.DtQuery(qString);
                    if (tabl.Rows.Count == 0) return null;
                    myDbM.Init(tabl);
                    foreach (var pri in myDbM.lDto)
                    {
                        foreach (var tt in tTypes)
                        {
                            var item = priorityLimitAll.Find(pl => pl.priorityid == pri.idx && pl.typeid == tt.idx);
                            if (item == null)
                            {
                                item = new PriorityLimitDto()
                                {
                                    priorityid = pri.idx,
                                    facilityid = 1,
                                    typeid = tt.idx,
                                    limit = 0,
                                    turnaroundType = tt
                                };
                            } // if (item == null)
                            else
                            {
                                item.turnaroundType = tt;
                            } // else
                            pri.limits.Add(item);
                        } // foreach (var tt in tTypes)
                    } // foreach (var pri in myDbM.lDto)

                    // If several rows share the code, the first one in lDto is returned; the
                    // others were given limits too but are dropped.
                    return myDbM.lDto[0];
                } // using (MySqlClientProxy dbSQL = new MySqlClientProxy())
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Works like FromCode but matches on idx; null means no row, a failed limit read or an
        /// exception.
        /// </summary>
        public static PriorityDto FromId(int id_)
        {
            var tTypes = TurnaroundTypeModel.ReadAll();
            var priorityLimitAll = ReadAllPriorityLimits();
            if (priorityLimitAll == null) return null;

            var qString = @"
SELECT
    `idx`,`code`,`desc`, `backcolor`, `forecolor`, `font`
FROM
    `priority`
WHERE
    `idx` = @IDX";

            try
            {
                var myDbM = new PriorityModel();
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    dbSQL.ClearParameters();
                    dbSQL.SetAndAdd("@IDX", id_, dbSQL);
                    var tabl = dbSQL.DtQuery(qString);
                    if (tabl.Rows.Count == 0) return null;
                    myDbM.Init(tabl);
                    foreach (var pri in myDbM.lDto)
                    {
                        foreach (var tt in tTypes)
                        {
                            var item = priorityLimitAll.Find(pl => pl.priorityid == pri.idx && pl.typeid == tt.idx);
                            if (item == null)
                            {
                                item = new PriorityLimitDto()
                                {
                                    priorityid = pri.idx,
                                    facilityid = 1,
                                    typeid = tt.idx,
                                    limit = 0,
                                    turnaroundType = tt
                                };
                            } // if (item == null)
                            else
                            {
                                item.turnaroundType = tt;
                            } // else
                            pri.limits.Add(item);
                        } // foreach (var tt in tTypes)
                    } // foreach (var pri in myDbM.lDto)

                    return myDbM.lDto[0];
                } // using (MySqlClientProxy dbSQL = new MySqlClientProxy())
            }
            catch (Exception)
            {
                return null;
            }
        }
        #endregion

        #region cb Queries

        /// <summary>
        /// Builds combo box options over the Persistent list plus the PriorityDto.Select entry,
        /// showing desc and storing idx. Each optional argument replaces its default only when it
        /// is not null or empty. The default headers are CRLF-separated, one per column in
        /// DropDownColumns, so "Code\r\nDescription" labels code and desc.
        /// </summary>
        public static ExCb MakeCbOptions(int? facility, string DisplayMember = "", string DropDownColumns = "", string DropDownColumnsHeaders = "")
        {
            var _bs = new ExCb
            {
                DisplayMember = "desc",
                ValueMember = "idx",
                DropDownColumns = "code,desc",
                DropDownColumnsHeaders = "Code" + "\r\n" + "Description",
                FacilityCol = "facility",
                FacilityId = facility,
                Opts = new List<int>() { PriorityDto.Select.idx.Value },
                Bs = ModelBs.MakeBs<PriorityDto>(PriorityModel.Persistent, new List<PriorityDto>() { PriorityDto.Select })
            };
            if (!string.IsNullOrEmpty(DisplayMember)) _bs.DisplayMember = DisplayMember;
            if (!string.IsNullOrEmpty(DropDownColumns)) _bs.DropDownColumns = DropDownColumns;
            if (!string.IsNullOrEmpty(DropDownColumnsHeaders)) _bs.DropDownColumnsHeaders = DropDownColumnsHeaders;
            return _bs;
        }

        #endregion Query

        #region " Update/Insert Methods "

        /// <summary>
        /// Returns true only when the header write for the DTO's status and every limit write
        /// succeed. New rows are inserted and get their idx and Stored status. Modified rows are
        /// updated by idx and stay Modified. Any other status skips the header write but still
        /// writes limits. A false result can come after the priority row was already written, and
        /// any exception gives false.
        /// </summary>
        public static bool InsertOrUpdate(PriorityDto dto_)
        {
            try
            {
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    switch (dto_.Status)
                    {
                        case eStatus.New:
                            // The id from Insert becomes dto_.idx, which the limit inserts use as
                            // priorityid; a value below 1 counts as failure.
                            dto_.idx = dbSQL.Insert(SetQuery(dto_, dbSQL, "INSERT INTO priority ", true));
                            if (dto_.idx < 1) return false;
                            dto_.Status = eStatus.Stored;
                            break;

                        case eStatus.Modified:
                            if (!dbSQL.Update(SetQuery(dto_, dbSQL, "UPDATE priority ", false))) return false;
                            break;
                    }

                    // Passes on the same proxy; InsertOrUpdateLimits clears the parameters
                    // SetQuery left before it binds its own.
                    return InsertOrUpdateLimits(dto_, dbSQL);
                }
            }
            catch (Exception ex)
            {
                var err = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Writes each limit by its own Status. New ones are inserted under dto_.idx, not the
        /// item's priorityid, and take the new idx and Stored status. Modified ones update only
        /// `limit` by idx, and other statuses are skipped. It stops at the first failure with
        /// earlier limits already written, and an empty list returns true.
        /// </summary>
        private static bool InsertOrUpdateLimits(PriorityDto dto_, MySqlClientProxy dbSQL)
        {
            foreach(var item in dto_.limits)
            {
                switch(item.Status)
                {
                    case eStatus.New:
                        var query = @"
INSERT INTO
    `prioritylimits`
SET
    `priorityid` = @PriorityID,
    `facilityid` = @FacilityID,
    `typeid` = @TypeID,
    `limit` = @Limit
";
                         // The parameters from SetQuery or from the previous limit are still on
                         // the shared proxy, so they are cleared before rebinding.
                         dbSQL.ClearParameters();
                         dbSQL.SetAndAdd("@PriorityID", dto_.idx, dbSQL);
                         dbSQL.SetAndAdd("@FacilityID", item.facilityid, dbSQL);
                         dbSQL.SetAndAdd("@TypeID", item.typeid, dbSQL);
                         dbSQL.SetAndAdd("@Limit", item.limit, dbSQL);
                        item.idx = dbSQL.Insert(query);
                        if (item.idx < 1) return false;
                        item.Status = eStatus.Stored;
                        break;
                    case eStatus.Modified:
                        var qUpdate = @"
UPDATE 
    `prioritylimits`
SET
    `limit` = @Limit
WHERE
    `idx` = @IDX
";
                        dbSQL.ClearParameters();
                        dbSQL.SetAndAdd("@IDX", item.idx, dbSQL);
                        dbSQL.SetAndAdd("@Limit", item.limit, dbSQL);
                        // Unlike an insert, a successful update leaves item.Status as Modified.
                        if (!dbSQL.Update(qUpdate)) return false;
                        break;
                }

            }
            return true;
        }

        /// <summary>
        /// Reads every prioritylimits row across all facilities and priorities and marks each one
        /// Stored, so rows left unchanged are skipped on save. Returning null on any exception lets
        /// callers tell a failed read apart from a real result.
        /// </summary>
        private static List<PriorityLimitDto> ReadAllPriorityLimits()
        {
            try
            {
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    var ret = dbSQL.DtQuery("Select * from prioritylimits").ConvertTo<PriorityLimitDto>();
                    foreach (var item in ret) item.Status = eStatus.Stored;
                    return ret;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Appends a SET clause for code, desc, backcolor, forecolor and font. Each SetAndAdd call
        /// binds a value on dbSQL and supplies the text placed after its column. With fNew false a
        /// WHERE on idx is added, so "UPDATE priority " changes that one row only. Parameters are
        /// not cleared here, so the proxy must not carry earlier ones.
        /// </summary>
        private static string SetQuery(PriorityDto Dto_, MySqlClientProxy dbSQL, string qString_, bool fNew)
        {
            qString_ += " Set `code` = " + dbSQL.SetAndAdd("@Code", Dto_.code, dbSQL);
            qString_ += " ,`desc` =  " + dbSQL.SetAndAdd("@Desc", Dto_.desc, dbSQL);
            qString_ += " ,`backcolor` = " + dbSQL.SetAndAdd("@Bgcolor", Dto_.backcolor, dbSQL);
            qString_ += " ,`forecolor` =  " + dbSQL.SetAndAdd("@Fgcolor", Dto_.forecolor, dbSQL);
            qString_ += " ,`font` =  " + dbSQL.SetAndAdd("@Font", Dto_.font, dbSQL);

            if (!fNew) qString_ += " Where `idx` = " + dbSQL.SetAndAdd("@IDX", Dto_.idx, dbSQL);
            return qString_;
        }

        #endregion " Update/Insert Methods "
    }
}
