/*
 * Loads every sales rep together with its location links from the database into a shared static
 * cache, then serves lookups, combo-box setup and saves from that cache. ReadPersistent fills
 * Persistent and RepToLoc from one joined query and is expected to run before the lookup methods.
 * InsertOrUpdate writes a rep by its Status, then its location links through updateXref, then
 * refreshes the cache and broadcasts the change. Status records the outcome of the last failed
 * database call.
 */
using System.Collections.Generic;
using MySqlClient;
using System;
using System.Linq;
using System.Data;
using xLab.Enums;
using prineTia.Framework;
using xWidgets;

namespace xLab.Common
{
    public class SalesRepModel
    {
        public SalesRepDto Dto { get; set; }
        public List<SalesRepDto> lDto { get; set; } = new List<SalesRepDto>();

        #region Persistent
        private static DateTime DbLastModified = DateTime.MinValue;

        public static DataBaseStatus Status = new DataBaseStatus();
        public static List<SalesRepDto> Persistent = new List<SalesRepDto>();
        public static List<RepToLocDto> RepToLoc = new List<RepToLocDto>();

        /// <summary>
        /// Rebuilds the cache from scratch; on any exception it logs, sets Status to Error and
        /// returns an empty list while Persistent and RepToLoc keep their previous contents,
        /// because both are only reassigned after every row has been processed.
        /// </summary>
        public static List<SalesRepDto> ReadPersistent()
        {
            
            try
            {
                Status = new DataBaseStatus();
                using (var dbSQL = new MySqlClient.MySqlClientProxy())
                {
                    var lc = new SalesRepModel();
                    List<RepToLocDto> rtl = new List<RepToLocDto>();
                    DbLastModified = DateTime.MinValue;
                    // Seeds the working list with a copy of the current cache.
                    if (Persistent.Count > 0) lc.lDto = Persistent.ToList();

                    // The left joins give one row per rep and location pair, or one row with null
                    // link columns for a rep with no locations, so a rep can span several rows.
                    string sQuery = @"
SELECT
    r.*, std.*, l.*
FROM
    salesrep r
LEFT JOIN salesreptoloc std ON std.repid = r.idx
LEFT JOIN locations l ON l.loc_id = std.locid
Order By r.lastname";

                    var _ds = dbSQL.DtQuery(sQuery);
                    // With no rows at all, the cache and RepToLoc are left as they were.
                    if (_ds.Rows.Count > 0)
                    {
                        var max = _ds.Compute("MAX(lastModified)", null);
                        // A rep set whose lastModified values are all null stamps the load time
                        // instead.
                        DbLastModified = (max == DBNull.Value ? DateTime.Now : (DateTime)max);

                        var idq = _ds.AsEnumerable()
                            .Select(r => new { Rid = r.Field<int?>("idx") })
                            .Distinct()
                            .ToList();

                        // Example: rep 7 linked to locations 3 and 5 yields two rows; Init runs
                        // once on the first, and AddToPhyToLoc runs for both rows against the same
                        // dto.
                        foreach (var itm in idq)
                        {
                            var _d = _ds.AsEnumerable().Where(r => r.Field<int?>("idx") == itm.Rid).CopyToDataTable();
                            var _dt = _d.Rows[0];
                            var dto = lc.Init(_dt);
                            foreach (DataRow dr in _d.Rows)
                            {
                                
                                    RepToLocDto pl = AddToPhyToLoc(dr, dto);
                                    if (pl != null) rtl.Add(pl);
                                
                            }
                        }


                        RepToLoc = rtl.ToList();
                        Persistent = lc.lDto.ToList();
                    }
                }
                return Persistent;

            }
            catch (Exception e)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "SalesRepModel-Persistent", e.Message);

                Status.Status = eDbStatus.Error;
                Status.Message = "SalesRepModel-Persistent, " + e.Message;
                return new List<SalesRepDto>();
            }

        }

        /// <summary>
        /// Returns the new link, or null when the row has no link or the rep already holds a link
        /// with that xidx, so repeated rows never duplicate a link.
        /// </summary>
        private static RepToLocDto AddToPhyToLoc(DataRow dr, SalesRepDto rep)
        {
            if (dr["xidx"] == DBNull.Value) return null;

            if (rep.rep2loc.Find(pl => pl.xidx == dr.ToInt("xidx", true).Value) == null)
            {
                var newPl = new RepToLocDto
                {
                    xidx = dr.ToInt("xidx", true).Value,
                    locId = dr.ToInt("locId", true).Value,
                    repId = rep.idx,
                    Status = eStatus.Persisted,
                    
                };
                rep.rep2loc.Add(newPl);
                // Reads LocationModel.Persistent, so locations must be loaded first; an id not
                // found there adds a null entry.
                rep.Locations.Add(LocationModel.Persistent.Find(l => l.loc_id == dr.ToInt("locid", true)));
                return newPl;
            }
            else return null;
        }



        public static List<SalesRepDto> Active()
        {
            return Persistent.FindAll(p => p.active == true);
        }

        public static SalesRepDto FromCode(string code_)
        {
            // Both sides are upper-cased, so "ab1" and "AB1" match; the first match wins.
            return Persistent.Find(p => p.code.ToUpper() == code_.ToUpper());
        }


        public static SalesRepDto FromId(int? id_)
        {
            return Persistent.Find(p => p.idx == id_);
        }



        /// <summary>
        /// A null location returns an empty list; the comparer collapses a rep linked to the same
        /// location more than once into one entry.
        /// </summary>
        public static List<SalesRepDto> FromLocation(int? location_)
        {
            List<SalesRepDto> lst = new List<SalesRepDto>();
            if (!location_.HasValue) return lst;

            var result = Persistent.SelectMany(f => f.rep2loc, (rep, link) => new { rep, link })
                                  .Where(t => t.link.locId == location_)
                                  .Select(t => t.rep)
                                  .Distinct(new SalesRepDtoComparer());

            return result.ToList();

        }



        /// <summary>
        /// Empty display, column or header arguments keep the defaults below. Without opts the
        /// option list holds only the Select placeholder; with opts it holds the idx of each given
        /// rep instead.
        /// </summary>
        public static ExCb MakeCbOptions(int? facility = null, string DisplayMember = "", string DropDownColumns = "", string DropDownColumnsHeaders = "", List<SalesRepDto> opts = null)
        {
            var _cb = new ExCb
            {
                DisplayMember = "lastname",
                ValueMember = "idx",
                DropDownColumns = "code,lastname,firstname,middle",
                DropDownColumnsHeaders = "Code\r\nLast Name\r\nFirst Name\r\nMiddle",
                FacilityCol = "facility",
                FacilityId = facility,
                
                Opts = new List<int> { SalesRepDto. Select.idx.Value },
                Bs = ModelBs.MakeBs(Persistent, new List<SalesRepDto> { SalesRepDto. Select })

            };
            if (opts == null)
            {

                _cb.Opts = new List<int> { SalesRepDto.Select.idx.Value };
                _cb.Bs = ModelBs.MakeBs(Persistent, new List<SalesRepDto> { SalesRepDto.Select });
            }
            else {
                List<int> options = new List<int>();
                foreach (SalesRepDto opt in opts) {
                    
                    options.Add(opt.idx.Value);
                }
                
                _cb.Opts = options;
                _cb.Bs = ModelBs.MakeBs(Persistent, opts);
            }

            if (!string.IsNullOrEmpty(DisplayMember)) _cb.DisplayMember = DisplayMember;
            if (!string.IsNullOrEmpty(DropDownColumns)) _cb.DropDownColumns = DropDownColumns;
            if (!string.IsNullOrEmpty(DropDownColumnsHeaders)) _cb.DropDownColumnsHeaders = DropDownColumnsHeaders;

            return _cb;
        }
        #endregion
        #region Methods
        /// <summary>
        /// Only New and Modified do anything; any other status returns true without touching the
        /// database. Returns false on a failed write or an exception, with the exception also
        /// logged and placed in Status.
        /// </summary>
        public static bool InsertOrUpdate(SalesRepDto Dto_)
        {
            
            
            try
            {
                using (var dbSQL = new MySqlClient.MySqlClientProxy())
                {

                    switch (Dto_.Status)
                    {
                        case eStatus.New:
                            Dto_.lastmodified = DateTime.Now;
                            // A negative id from Insert ends the save before any link or the cache
                            // is touched.
                            Dto_.idx = dbSQL.Insert(setQuery(Dto_, dbSQL, "Insert Into salesrep ", true));
                            if (Dto_.idx < 0) return false;
                            Dto_.Status = eStatus.Persisted;


                            //Iterate and update xref table
                            updateXref(Dto_, dbSQL);
                            
                            AddPersistent(Dto_);
                            break;

                        case eStatus.Modified:
                            Dto_.lastmodified = DateTime.Now;
                            if (!dbSQL.Update(setQuery(Dto_, dbSQL, "Update salesrep ", false))) return false;
                            Dto_.Status = eStatus.Persisted;


                            //Iterate and update xref table
                            updateXref(Dto_, dbSQL);


                            // Replaces the cached entry that has the same idx with this object.
                            UpdatePersistent(Dto_);
                            break;
                    }
                }
              
            }
            catch (Exception e)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "SalesRepModel-Persistent", e.Message);

                Status.Status = eDbStatus.Error;
                Status.Message = "SalesRepModel-Persistent, " + e.Message;
                
                return false;
            }


            return true;
        }

        /// <summary>
        /// Link failures are not reported to the caller: a failed insert or update just leaves that
        /// link's Status unchanged, and deleted links stay in rep2loc after their row is removed.
        /// </summary>
        private static void updateXref(SalesRepDto Dto, MySqlClientProxy dbSQL)
        {
            foreach (var plo in Dto.rep2loc)
            {
                // Cleared for each link so parameters from the previous link's statement are not
                // carried over.
                dbSQL.ClearParameters();
                switch (plo.Status)
                {
                    case eStatus.New:
                        plo.repId = Dto.idx;
                        plo.xidx = dbSQL.Insert(SetXrefQuery(plo, dbSQL, "Insert Into salesreptoloc ", true));
                        if (plo.xidx > 0) plo.Status = eStatus.Persisted;
                        break;

                    case eStatus.Modified:
                        if (dbSQL.Update(SetXrefQuery(plo, dbSQL, "Update salesreptoloc ", false))) plo.Status = eStatus.Persisted;
                        break;

                    case eStatus.Deleted:
                        dbSQL.Delete(String.Format("Delete From salesreptoloc Where xidx = {0}", plo.xidx));
                        break;
                }
            }
        }

        /// <summary>
        /// Builds a MySQL INSERT ... SET or UPDATE ... SET statement; the Where clause on xidx is
        /// added only for updates.
        /// </summary>
        private static string SetXrefQuery(RepToLocDto Dto, MySqlClientProxy dbSQL, string sQuery, bool fNew)
        {

            dbSQL.ClearParameters();
            sQuery += " Set repid = " + dbSQL.SetAndAdd("@DocId", Dto.repId, dbSQL);
            sQuery += " ,locId =  " + dbSQL.SetAndAdd("@locId", Dto.locId, dbSQL);

            
            if (!fNew)  sQuery += " Where xidx =  " + dbSQL.SetAndAdd("@IDX", Dto.xidx, dbSQL);

            return sQuery;
        }
        /// <summary>
        /// Same pattern as SetXrefQuery for the rep row, covering every column; the parameter list
        /// is cleared first so it only holds this statement's values.
        /// </summary>
        private static string setQuery(SalesRepDto Dto_, MySqlClientProxy dbSQL, string sQuery, bool fNew)
        {

            dbSQL.ClearParameters();
            sQuery += " Set code = " + dbSQL.SetAndAdd("@Code", Dto_.code, dbSQL);
            sQuery += " ,firstname = " + dbSQL.SetAndAdd("@Fname", Dto_.firstname, dbSQL);
            sQuery += " ,middle = " + dbSQL.SetAndAdd("@Mname", Dto_.middle, dbSQL);
            sQuery += " ,lastname = " + dbSQL.SetAndAdd("@Lname", Dto_.lastname, dbSQL);
            sQuery += " ,addr1 = " + dbSQL.SetAndAdd("@Addr1", Dto_.addr1, dbSQL);
            sQuery += " ,addr2 = " + dbSQL.SetAndAdd("@Addr2", Dto_.addr2, dbSQL);
            sQuery += " ,city = " + dbSQL.SetAndAdd("@City", Dto_.city, dbSQL);
            sQuery += " ,state = " + dbSQL.SetAndAdd("@State", Dto_.state, dbSQL);
            sQuery += " ,zip = " + dbSQL.SetAndAdd("@Zip", Dto_.zip, dbSQL);
            sQuery += " ,homephone = " + dbSQL.SetAndAdd("@HomePhone", Dto_.homephone, dbSQL);
            sQuery += " ,cellphone = " + dbSQL.SetAndAdd("@CellPhone", Dto_.cellphone, dbSQL);
            sQuery += " ,faxphone = " + dbSQL.SetAndAdd("@FaxPhone", Dto_.faxphone, dbSQL);
            sQuery += " ,email = " + dbSQL.SetAndAdd("@Email", Dto_.email, dbSQL);
            sQuery += " ,emailpassword = " + dbSQL.SetAndAdd("@EmailPassword", Dto_.emailpassword, dbSQL);
            sQuery += " ,active = " + dbSQL.SetAndAdd("@Active", Dto_.active, dbSQL);
            sQuery += " ,lastmodified = " + dbSQL.SetAndAdd("@DTlastmodified", Dto_.lastmodified, dbSQL);


            if (!fNew) sQuery += " Where idx = " + dbSQL.SetAndAdd("@IDX", Dto_.idx, dbSQL);

            return sQuery;
        }

        /// <summary>
        /// Re-sorting by last name keeps the cache in the same order as the read query, then
        /// listeners are told the sales rep list changed.
        /// </summary>
        private static void AddPersistent(SalesRepDto dto_)
        {
            Persistent.Add(dto_);
            Persistent.Sort((x, y) => x.lastname.CompareTo(y.lastname));
            PersistentBroadcast.Broadcast(kvPersistent.SalesRep);
        }
        /// <summary>
        /// Removes the entry by reference and notifies listeners without re-sorting.
        /// </summary>
        private static void DeletePersistent(SalesRepDto dto_)
        {
            Persistent.Remove(dto_);

            PersistentBroadcast.Broadcast(kvPersistent.SalesRep);
        }
        /// <summary>
        /// Expects a cached rep with this idx to exist; re-adding through AddPersistent re-sorts,
        /// so a changed last name moves the entry.
        /// </summary>
        private static void UpdatePersistent(SalesRepDto dto_)
        {
            var idx = Persistent.FindIndex(i => i.idx == dto_.idx);
            Persistent.RemoveAt(idx);


            AddPersistent(dto_);
        }
        #endregion
    }
}
