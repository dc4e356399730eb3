/*
 * Keeps an in-memory cache of facility records in the static Persistent list and serves lookups,
 * combo box setups and database writes from it. ReadPersistent fills the cache from the facilities
 * table joined with its client links, building one FacilityDto per facility with its links
 * attached. Lookups such as FromId, Read and ParentFacility search only that list, so they find
 * nothing until ReadPersistent has run. InsertOrUpdate writes a DTO according to its Status, then
 * writes its client links and patches the cache, which broadcasts a change. Failures are logged
 * and recorded in the shared static Status rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

using xLab.Enums;


using prineTia.Framework;
using MySqlClient;

using xCb = xWidgets.ExCb;
using ModelBs = xWidgets.ModelBs;

namespace xLab.Common 
{
    //=================================
    // Facility Model
    //=================================
    public class FacilityModel
    {
        /// <summary>
        /// Set by ReadPersistent to the newest lastmodified value among the rows read, or to the
        /// current time when that column holds only nulls; Reset and each reload put it back to
        /// MinValue first.
        /// </summary>
        static DateTime DbLastModified = DateTime.MinValue;
        //-----------------------------
        // Persistent Model
        public static List<FacilityDto> Persistent = new List<FacilityDto>();

        /// <summary>
        /// Outcome of the last ReadPersistent or InsertOrUpdate call, shared by all callers; both
        /// calls start by replacing it with a fresh object, so an error stays visible only until
        /// the next call.
        /// </summary>
        static public DataBaseStatus Status = new DataBaseStatus();
        //-----------------------------
        public static void Reset()
        {
            // With the cache cleared, every lookup below returns null or an empty list until
            // ReadPersistent runs again.
            DbLastModified = DateTime.MinValue;
            Persistent.Clear();
        }
        //-----------------------------
        // FromDataRow query into instance of a class
        public static FacilityDto FromDataRow(DataRow dr)
        {
            // Uses the row only for its fid and returns the cached object with that id, so no
            // other column of the row is read; null when the id is not cached.
            return Persistent.Find(p=>p.fid == dr.ToInt("fid"));
        }
        //-----------------------------
        public static int FacilityCount()
        {
            return Persistent.Count;
        }
        //-----------------------------
        public static xCb  MakeCbOptionsRunFacilities(
                int? facility,
                string DisplayMember = "",
                string DropDownColumns = "",
                string DropDownColumnsHeaders = "",
                List<FacilityDto> opts=null
                )
        {
            List<FacilityDto> f = new List<FacilityDto>();

            // Only facilities whose type is Main or RemoteLab are offered; the empty list assigned
            // above is replaced by the new list FindAll returns.
            f = Persistent.FindAll(p=>p.ftype == FacilityTypes.Main || p.ftype == FacilityTypes.RemoteLab);

            // Defaults: shows fname, stores fid, and lists four drop-down columns whose headers
            // are separated by CRLF, one header per column in the same order.
            xCb cb = new xCb
            {
                DisplayMember = "fname",
                ValueMember = "fid",
                DropDownColumns = "fcode,fname,faddr1,fcity",
                DropDownColumnsHeaders = "Code\r\nName\r\nAddress\r\nCity",
                FacilityCol = "facility",
                FacilityId = null
            };

            // Without opts, the only extra entry is the shared FacilityDto.Select placeholder, and
            // its fid becomes the sole Opts value.
            if (opts == null)
            {
                cb.Opts = new List<int> { FacilityDto.Select.fid.Value };
                cb.Bs = ModelBs.MakeBs(f, new List<FacilityDto> { FacilityDto.Select });
            }
            else
            {
                // Each supplied option must have a fid, since .Value throws
                // InvalidOperationException on a null one; Opts keeps the ids in the order of
                // opts.
                List<int> l = new List<int>();
                foreach (FacilityDto d in opts)
                {
                    l.Add(d.fid.Value);
                }
                cb.Opts = l;
                cb.Bs = ModelBs.MakeBs(f, opts);
            }

            // Empty arguments keep the defaults set above; only non-empty strings override them.
            if(!String.IsNullOrEmpty(DisplayMember)) cb.DisplayMember = DisplayMember;
            if(!String.IsNullOrEmpty(DropDownColumns)) cb.DropDownColumns = DropDownColumns;
            if(!String.IsNullOrEmpty(DropDownColumnsHeaders)) cb.DropDownColumnsHeaders = DropDownColumnsHeaders;

            return cb;
        }

        public static xCb MakeCbOptionsExcludingPortal(
            int? facility,
            string DisplayMember = "",
            string DropDownColumns = "",
            string DropDownColumnsHeaders = "",
            List<FacilityDto> opts = null
        )
        {
            List<FacilityDto> f = new List<FacilityDto>();

            // Same build as MakeCbOptionsRunFacilities, but the source list is every cached
            // facility except WebPortal ones.
            f = Persistent.FindAll(p => p.ftype != FacilityTypes.WebPortal);

            xCb cb = new xCb
            {
                DisplayMember = "fname",
                ValueMember = "fid",
                DropDownColumns = "fcode,fname,faddr1,fcity",
                DropDownColumnsHeaders = "Code\r\nName\r\nAddress\r\nCity",
                FacilityCol = "facility",
                FacilityId = null
            };

            if (opts == null)
            {
                cb.Opts = new List<int> { FacilityDto.Select.fid.Value };
                cb.Bs = ModelBs.MakeBs(f, new List<FacilityDto> { FacilityDto.Select });
            }
            else
            {
                List<int> l = new List<int>();
                foreach (FacilityDto d in opts)
                {
                    l.Add(d.fid.Value);
                }
                cb.Opts = l;
                cb.Bs = ModelBs.MakeBs(f, opts);
            }

            if (!String.IsNullOrEmpty(DisplayMember)) cb.DisplayMember = DisplayMember;
            if (!String.IsNullOrEmpty(DropDownColumns)) cb.DropDownColumns = DropDownColumns;
            if (!String.IsNullOrEmpty(DropDownColumnsHeaders)) cb.DropDownColumnsHeaders = DropDownColumnsHeaders;

            return cb;
        }

        //----------------------------------
        public static xCb MakeCbOptions(
            int? facility,
            string DisplayMember = "",
            string DropDownColumns = "",
            string DropDownColumnsHeaders = "",
            List<FacilityDto> opts = null
        )
        {
            // Unlike the two filtered builders, this one binds the whole Persistent list itself
            // rather than a filtered copy.
            xCb cb = new xCb {
                DisplayMember = "fname",
                ValueMember = "fid",
                DropDownColumns = "fcode,fname,faddr1,fcity",
                DropDownColumnsHeaders = "Code\r\nName\r\nAddress\r\nCity",
                FacilityCol = "facility",
                FacilityId = null
            };

            if (opts == null)
            {
                cb.Opts = new List<int> { FacilityDto.Select.fid.Value };
                cb.Bs = ModelBs.MakeBs(Persistent, new List<FacilityDto> { FacilityDto.Select });
            }
            else
            {
                List<int> l = new List<int>();
                foreach (FacilityDto d in opts)
                {
                    l.Add(d.fid.Value);
                }
                cb.Opts = l;
                cb.Bs = ModelBs.MakeBs(Persistent, opts);
            }

            if(!String.IsNullOrEmpty(DisplayMember)) cb.DisplayMember = DisplayMember;
            if(!String.IsNullOrEmpty(DropDownColumns)) cb.DropDownColumns = DropDownColumns;
            if(!String.IsNullOrEmpty(DropDownColumnsHeaders)) cb.DropDownColumnsHeaders = DropDownColumnsHeaders;

            return cb;
        }

        //==========================
        public FacilityDto Dto { get; set; }

        /// <summary>
        /// Staging list that ReadPersistent fills before it becomes the new Persistent list;
        /// FromQuery fills it through Init.
        /// </summary>
        public List<FacilityDto> lDto = new List<FacilityDto>();
        public static FacilityModel Create()
        {
            return new FacilityModel();
        }
        //==========================
        // FromQuery query into collection of rows
        public static FacilityModel FromQuery(MySqlClientProxy dbSQL_, string query_)
        {
            FacilityModel model = new FacilityModel();
            DataTable dt = dbSQL_.DtQuery(query_);
            model.Init(dt);
            return model;
        }

        public static List<FacilityDto> ReadPersistent()
        {
            // The cache is emptied before querying, so if the query fails the method returns an
            // empty list and Persistent stays empty.
            Persistent.Clear();

            try
            {
                Status = new DataBaseStatus();

                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    FacilityModel model = new FacilityModel();

                    DbLastModified = DateTime.MinValue;

                    // The LEFT JOIN yields one row per client link, plus one row with null link
                    // columns for a facility without links; ORDER BY fname gives the cache its
                    // name order.
                    string query = @"
SELECT 
    * 
FROM facilities f
LEFT JOIN facilitytoclient fc ON fc.facility = f.fid
ORDER BY fname
";

                    DataTable dt = dbSQL.DtQuery(query);

                    // Rows are collapsed on the fid column so each facility is built once; e.g.
                    // facility 5 with two links gives two joined rows but one distinct row.
                    var distinctIds = dt.AsEnumerable().Distinct(new DataRowComparer("fid"));

                    // An empty result returns the still-empty cache, and DbLastModified stays
                    // MinValue.
                    if (!distinctIds.Any())
                        return Persistent;

                    // CopyToDataTable throws on a sequence with no rows, which is why the Any
                    // check has to come first.
                    DataTable dtnew = distinctIds.CopyToDataTable();

                    if (dtnew.Rows.Count > 0)
                    {
                        // MAX is taken over the full joined table, not the distinct copy; Compute
                        // returns DBNull when the column holds no values, which the next line
                        // handles.
                        object result = dt.Compute("MAX(lastmodified)", null);

                        DbLastModified = result == DBNull.Value ? DateTime.Now : (DateTime)result;

                        foreach (DataRow dr in dtnew.Rows)
                        {
                            // Init builds the DTO from the distinct row; its links are then
                            // gathered from the joined table.
                            FacilityDto Dto = model.Init(dr);
                            model.lDto.Add(Dto);

                            // A filter such as "fid = 5" picks every joined row of this facility,
                            // one per link.
                            string match = $"fid = {Dto.fid}";

                            DataRow[] found = dt.Select(match);

                            foreach (DataRow row in found)
                            {
                                // A null idx marks the LEFT JOIN row of a facility with no links,
                                // so no link entry is made for it.
                                if (row.ToInt("idx") == null) continue;

                                // Links read from the database get status OK, so
                                // InsertOrUpdateFacilityToClient, which acts only on New, Changed
                                // and Deleted, leaves them alone until they are edited.
                                Dto.facilityToClient.Add(new FacilityToClientDto
                                {
                                    idx = row.ToInt("idx"),
                                    clienttype = (eClientType)row.ToInt("clienttype").Value,
                                    facility = row.ToInt("facility").Value,
                                    client = row.ToInt("client").Value,
                                    Status = eStatus.OK
                                });
                            }
                        }


                    }

                    // Persistent is replaced by a new list, so a list reference obtained earlier,
                    // for example from Read(null), keeps the old contents.
                    Persistent = model.lDto.ToList();

                    return Persistent;
                }
            }
            catch (Exception error)
            {
                // The caller gets an empty list and no exception; the error text goes to the log
                // and to Status.
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "FacilityModel-Persistent", error.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "FacilityModel-Persistent, " + error.Message;
                return new List<FacilityDto>();
            }
        }
        //------------------------------
        public static List<FacilityDto> Read(int? facility_)
        {
            // A null id returns the live cache list itself, not a copy, so changing the result
            // changes the cache; otherwise FindAll gives a new list of matches.
            if (facility_ == null) return Persistent;
            return Persistent.FindAll(p => p.fid == facility_);
        }
        //------------------------------
        public static List<FacilityDto> ReadExclude(int? facility_)
        {
            // A null id excludes nothing and returns the live cache list; otherwise a new list of
            // every other facility.
            if (facility_ == null) return Persistent;
            return Persistent.FindAll(p => p.fid != facility_);
        }
        //----------------------------------
        public static FacilityDto FromCode(string code_)
        {
            // First facility whose code equals code_ by ordinal, case-sensitive string comparison,
            // or null.
            return Persistent.Find(l => l.fcode == code_);

        }

        public static FacilityDto FromId(int? id_)
        {
            // Null when the id is not cached; a null id matches only a facility whose fid is null.
            FacilityDto dto = Persistent.Find(f => f.fid == id_);

            return dto;

        }
        //-----------------------------
        public static FacilityDto FromType(int? type_)
        {
            // Finds the first Main facility, the same result MainLab gives.
            FacilityDto dto = Persistent.Find(f => f.ftype == FacilityTypes.Main);

            return dto;
        }
        //-----------------------------
        // The main lab is the one with facility type "Main"
        public static FacilityDto MainLab()
        {
            // The cache is kept in name order, so if several facilities are Main, the one first by
            // name is returned.
            return Persistent.Find(p => p.ftype == FacilityTypes.Main);
        }
        //-----------------------------
        /// <summary>
        /// Gets the parent of the client facility, or just the facility.
        /// </summary>
        /// <param name="facility_"></param>
        /// <returns></returns>
        public static FacilityDto ParentFacility(int? facility_)
        {
            // Searches every facility's link list for a link whose client is facility_; e.g. if
            // facility 1 has a link with client 7, ParentFacility(7) returns facility 1.
            FacilityDto dto = Persistent.Find(f => f.facilityToClient.Find(c => c.client == facility_ ) != null);

            // When no facility lists it as a client, the facility itself is returned; e.g.
            // ParentFacility(3) with no such link gives facility 3, or null if 3 is not cached.
            if (dto == null)
            {
                dto = Persistent.Find(f => f.fid == facility_);
            }

            return dto;
        }

        //-----------------------------
        /// <summary>
        /// If the facility is a client, return the client's parent facility
        /// </summary>
        /// <param name="client_">Client id to search for</param>
        /// <returns>Parent Facility</returns>
        public static FacilityDto FromClient(int? client_)
        {
            // Same link search as ParentFacility, but without falling back to the facility itself.
            FacilityDto dto = Persistent.Find(f => f.facilityToClient.Find(c => c.client == client_) != null);

            // When no parent exists, callers get an empty new FacilityDto instead of null, so they
            // must check its fields rather than test for null.
            if (dto == null)
                return new FacilityDto();
            
            return dto;
        }
        //-----------------------------
        public static DataTable ToDataTable(string name="")
        {
            // The table is built from the cache as it is at this moment.
            IList<FacilityDto> values = Persistent;
            return values.ToDataTable(name);
        }
        //-----------------------------
        // Update or insert
        // Set fid to return value from insert
        public static bool InsertOrUpdate(FacilityDto dto_)
        {
            try
            {
                Status = new DataBaseStatus();

                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    // Only New, Changed and Deleted touch the database; any other status falls
                    // through to return true with no write.
                    switch (dto_.Status)
                    {
                        case eStatus.New:
                            {
                                // The timestamp is set before setQuery so that the written
                                // lastmodified matches the DTO kept in the cache.
                                dto_.lastmodified = DateTime.Now;

                                // With fNew true the statement has no WHERE; the id returned by
                                // the insert becomes the DTO's fid.
                                dto_.fid = dbSQL.Insert(setQuery(dto_, dbSQL, "Insert Into facilities ", true));

                                // An id below 1 counts as failure; the DTO keeps status New and is
                                // not added to the cache.
                                if (dto_.fid < 1) return false;

                                dto_.Status = eStatus.OK;

                                // New links are given the new fid before they are written, since
                                // the facility had no id for them to point at until the insert.
                                foreach (FacilityToClientDto c in dto_.facilityToClient)
                                {
                                    c.facility = dto_.fid.Value;
                                }

                                // Links are written on the same connection, after the facility row
                                // exists.
                                InsertOrUpdateFacilityToClient(dto_, dbSQL);

                                // The cache is changed only after the database writes.
                                AddPersistent(dto_);
                            }

                            break;
                        case eStatus.Changed:
                            {
                                dto_.lastmodified = DateTime.Now;

                                // On a failed update the DTO keeps status Changed and the cache is
                                // not touched.
                                if (!(dbSQL.Update(setQuery(dto_, dbSQL, "Update facilities ", false)))) return false;

                                dto_.Status = eStatus.OK;

                                InsertOrUpdateFacilityToClient(dto_, dbSQL);

                                // The cached entry with this fid is replaced by this very object.
                                UpdatePersistent(dto_);

                            }

                            break;
                        case eStatus.Deleted:
                            // Only the facility row is deleted in this branch; its link list is
                            // not passed to InsertOrUpdateFacilityToClient.
                            if (dbSQL.Delete($"Delete From facilities Where fid = {dto_.fid}"))
                            {
                                DeletePersistent(dto_);

                                return true;
                            }

                            return false;
                    }

                    return true;
                }
            }
            catch (Exception error)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "FacilityModel-InsertOrUpdate", error.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "FacilityModel-InsertOrUpdate, " + error.Message;

                return false;
            }
        }

        //-----------------------------
        private static bool InsertOrUpdateFacilityToClient(FacilityDto dto_, MySqlClientProxy dbSQL)
        {
            try
            {
                // Links are handled in list order; a failed insert returns false at once, leaving
                // later links unwritten and deleted ones still in the list.
                foreach (FacilityToClientDto d in dto_.facilityToClient)
                {

                    switch (d.Status)
                    {
                        case eStatus.New:
                            {
                                // New links are written with the clienttype the DTO holds, as
                                // updates are.
                                string query = $@"
INSERT INTO
    `facilitytoclient`
SET
    `clienttype` = {(int)d.clienttype},
    `facility` = {d.facility},
    `client` = {d.client}
";

                                // The new row's idx is stored so that later updates and deletes
                                // can target it.
                                d.idx = dbSQL.Insert(query);

                                if (d.idx < 1) return false;

                                d.Status = eStatus.OK;
                            }
                            break;
                        case eStatus.Changed:
                            {
                                string query = $@"
UPDATE `facilitytoclient`
SET
    `clienttype` = {(int)d.clienttype},
    `facility` = {d.facility},
    `client` = {d.client}
WHERE
    `idx` = {d.idx}
";

                                if (!dbSQL.Update(query)) return false;
                            }
                            break;

                        case eStatus.Deleted:
                            {
                                string query = $@"
DELETE FROM
    `facilitytoclient`
WHERE
    `idx` = {d.idx}";
                                dbSQL.Delete(query);
                            }
                            break;

                    }
                }

                // Deleted links are dropped only after the loop, since removing from a list while
                // foreach enumerates it throws InvalidOperationException.
                dto_.facilityToClient.RemoveAll(c => c.Status == eStatus.Deleted);
            }
            catch (Exception error)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "FacilityModel-InsertOrUpdateFacilityToClient", error.Message);
                // The shared Status is set here too, so an error in the link step is visible to
                // the caller of InsertOrUpdate.
                Status.Status = eDbStatus.Error;
                Status.Message = "FacilityModel-InsertOrUpdateFacilityToClient, " + error.Message;
                return false;
            }

            return true;
        }

        //------------------------------
        static void AddPersistent(FacilityDto dto_)
        {
            Persistent.Add(dto_);
            // Re-sorting keeps the cache in name order; e.g. adding "Beta" to ["Alpha", "Gamma"]
            // places it in the middle.
            Persistent.Sort((x, y) => x.fname.CompareTo(y.fname));

            // After each change, listeners are told through PersistentBroadcast with the
            // CenterCollections key.
            PersistentBroadcast.Broadcast(kvPersistent.CenterCollections);
        }
        //-------------------------------
        static void DeletePersistent(FacilityDto dto_)
        {
            // List.Remove finds the entry by the type's Equals; if dto_ matches no cached object
            // nothing is removed, but the broadcast still goes out.
            Persistent.Remove(dto_);

            PersistentBroadcast.Broadcast(kvPersistent.CenterCollections);
        }
        //------------------------------
        static void UpdatePersistent(FacilityDto dto_)
        {
            // The entry with the same fid is removed and dto_ is added again, so a renamed
            // facility moves to its new place in name order.
            int i = Persistent.FindIndex(x => x.fid == dto_.fid);

            Persistent.RemoveAt(i);

            AddPersistent(dto_);

        }
        //------------------------------
        static string setQuery(
                  FacilityDto Dto_
                , MySqlClientProxy dbSQL
                , string sQuery
                , bool fNew
                )
        {
            // Parameters are cleared first, so only the named values registered by the SetAndAdd
            // calls below go with this statement.
            dbSQL.ClearParameters();

            // Each SetAndAdd registers a value under its @ name and returns the text placed after
            // the column name; inserts and updates use the same column list.
            sQuery = sQuery + " Set fcode = " + dbSQL.SetAndAdd("@fcode", Dto_.fcode, dbSQL, eStringAfiOptions.MakeNull);

            sQuery = sQuery + " ,fname = " + dbSQL.SetAndAdd("@fname", Dto_.fname, dbSQL, eStringAfiOptions.MakeNull);

            sQuery = sQuery + " ,faddr1 = " + dbSQL.SetAndAdd("@faddr1", Dto_.faddr1, dbSQL, eStringAfiOptions.MakeNull);

            sQuery = sQuery + " ,faddr2 = " + dbSQL.SetAndAdd("@faddr2", Dto_.faddr2, dbSQL, eStringAfiOptions.MakeNull);

            sQuery = sQuery + " ,fcity = " + dbSQL.SetAndAdd("@fcity", Dto_.fcity, dbSQL, eStringAfiOptions.MakeNull);

            sQuery = sQuery + " ,fstate = " + dbSQL.SetAndAdd("@fstate", Dto_.fstate, dbSQL, eStringAfiOptions.MakeNull);

            sQuery = sQuery + " ,fzip = " + dbSQL.SetAndAdd("@fzip", Dto_.fzip, dbSQL, eStringAfiOptions.MakeNull);

            sQuery = sQuery + " ,fphone = " + dbSQL.SetAndAdd("@fphone", Dto_.fphone, dbSQL, eStringAfiOptions.MakeNull);

            sQuery = sQuery + " ,ffax = " + dbSQL.SetAndAdd("@ffax", Dto_.ffax, dbSQL, eStringAfiOptions.MakeNull);

            sQuery = sQuery + " ,femail = " + dbSQL.SetAndAdd("@femail", Dto_.femail, dbSQL, eStringAfiOptions.MakeNull);

            sQuery = sQuery + " ,fmedicaldir = " + dbSQL.SetAndAdd("@fmedicaldir", Dto_.fmedicaldir, dbSQL, eStringAfiOptions.MakeNull);

            sQuery = sQuery + " ,flabdirector = " + dbSQL.SetAndAdd("@flabdirector", Dto_.flabdirector, dbSQL, eStringAfiOptions.MakeNull);

            sQuery = sQuery + " ,ftype = " + dbSQL.SetAndAdd("@ftype", Dto_.ftype, dbSQL, eStringAfiOptions.MakeNull);

            sQuery = sQuery + " ,fobs = " + dbSQL.SetAndAdd("@fobs", Dto_.fobs, dbSQL, eStringAfiOptions.MakeNull);

            sQuery = sQuery + " ,fdirectortitle = " + dbSQL.SetAndAdd("@fdirectortitle", Dto_.fdirectortitle, dbSQL, eStringAfiOptions.MakeNull);

            sQuery = sQuery + " ,fdirlastname = " + dbSQL.SetAndAdd("@fdirlastname", Dto_.fdirlastname, dbSQL, eStringAfiOptions.MakeNull);

            sQuery = sQuery + " ,fdirfirstname = " + dbSQL.SetAndAdd("@fdirfirstname", Dto_.fdirfirstname, dbSQL, eStringAfiOptions.MakeNull);

            sQuery = sQuery + " ,fdirinitial = " + dbSQL.SetAndAdd("@fdirinitial", Dto_.fdirinitial, dbSQL, eStringAfiOptions.MakeNull);

            sQuery = sQuery + " ,fclianumber = " + dbSQL.SetAndAdd("@fclianumber", Dto_.fclianumber, dbSQL, eStringAfiOptions.MakeNull);

            sQuery = sQuery + " ,fmnemonic = " + dbSQL.SetAndAdd("@fmnemonic", Dto_.fmnemonic, dbSQL, eStringAfiOptions.MakeNull);

            sQuery = sQuery + " ,lastmodified = " + dbSQL.SetAndAdd("@lastmodified", Dto_.lastmodified, dbSQL, eStringAfiOptions.MakeNull);


            // Only updates get a WHERE; with fNew false the statement ends as "Update facilities
            // Set fcode = ... ,lastmodified = ... Where fid=...", with fid as the last parameter.
            if (!fNew)  sQuery = sQuery + " Where fid=" + dbSQL.SetAndAdd("@fid", Dto_.fid, dbSQL, eStringAfiOptions.MakeNull);

            return sQuery;
        }

    }
}
