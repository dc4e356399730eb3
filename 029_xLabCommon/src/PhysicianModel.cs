/*
 * Keeps physician records in static in-memory lists loaded from MySQL, and writes changes back to
 * the database. ReadPersistent runs one query that joins physicians to their location links and
 * locations, builds a DTO per physician, and refills Persistent, SelectionPersistent and PhyToLoc
 * together. Most lookups read only those lists, so ReadPersistent must run before they find
 * anything; the methods ending in R query the database directly instead. InsertOrUpdate chooses
 * insert, update or delete from the DTO's Status, saves the physician row before its location
 * links, then updates the lists and broadcasts the change.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using MySqlClient;
using prineTia.Framework;
using xLab.Enums;
using xWidgets;

namespace xLab.Common
{
    /// <summary>
    /// All state lives in static fields, so every caller in the process shares one physician cache;
    /// instances exist only so Init can build DTOs.
    /// </summary>
    public class PhysicianModel
    {
        //---------------------------------------------------------------//
        //---------------------------------------------------------------//
        public static void Reset()
        {
            // Only Persistent and DbLastModified are cleared here; the next ReadPersistent call
            // replaces all three lists.
            PhysicianModel.DbLastModified = DateTime.MinValue;
            Persistent.Clear();
        }
        //---------------------------------------------------------------//
        public static List<PhysicianDto> ReadPersistent()
        {
            var selectionList = new List<PhysicianSelectDto>();
            var xlist = new List<PhyToLocDto>();
            try
            {
                // A fresh status object means Status shows an error only if this load failed.
                Status = new DataBaseStatus();
                using (var dbSQL = new MySqlClientProxy ())
                {
                    // One model instance serves every Init call, and its lDto list becomes
                    // Persistent once the loop ends.
                    var phy = new PhysicianModel();
                    DbLastModified = DateTime.MinValue;

                    // The LEFT JOINs give one row per physician-location link, and one row with
                    // null link columns for a physician with no links; sorting by last name keeps
                    // Persistent alphabetical.
                    var dt = dbSQL.DtQuery(@"SELECT * 
                                        FROM physicians p1
                                        LEFT JOIN phytolocs ON docid = doc_id 
                                        LEFT JOIN locations ON loc_id = locid 
                                        ORDER BY doc_lname");

                    if (dt.Rows.Count > 0)
                    {
                        var xl = dt.Compute("MAX(lastModified)", null);
                        // MAX over an all-null lastModified column returns DBNull, and the current
                        // time is used in that case.
                        DbLastModified = xl == DBNull.Value ? DateTime.Now : (DateTime)xl;
                        // Rows are grouped by doc_id because one physician spans several joined
                        // rows. For example, physician 7 linked to two locations gives two rows
                        // but one entry here.
                        var list = dt.AsEnumerable().Select(r => new { Did = r.Field<int?>("Doc_id") }).Distinct().ToList();
                        foreach (var itm in list)
                        {
                            var dt2 = dt.AsEnumerable().Where(r => r.Field<int?>("Doc_id") == itm.Did).CopyToDataTable();
                            // The physician's own columns repeat on every joined row, so the first
                            // row of the group is enough to build the DTO.
                            var ff = phy.Init(dt2.Rows[0]);

                            selectionList.Add(new PhysicianSelectDto { doc_id = ff.doc_id.Value, doc_name = ff.PhysicianName, Status = eStatus.Initialized });

                            // Each row in the group can carry one link. A row with a null idx, or
                            // an idx already on the DTO, yields null and is not added to PhyToLoc.
                            foreach (DataRow dr in dt2.Rows)
                            {
                                var d = AddToPhyToLoc(dr, ff);
                                if (d != null) xlist.Add(d);
                            }
                        }
                    }

                    // The lists are replaced only after the query succeeds, so a failed load
                    // leaves the previous cache in place.
                    Persistent = phy.lDto.ToList();
                    SelectionPersistent = selectionList.ToList();
                    PhyToLoc = xlist.ToList();

                    // Selection entries use the display name rather than the last name, so they
                    // get their own sort.
                    SelectionPersistent.Sort((x, y) => x.doc_name.CompareTo(y.doc_name));

                    return Persistent;
                }
            }
            catch (Exception e)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "PhysicianModel-Persistent", e.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "PhysicianModel-Persistent, " + e.Message;
            }

            // Reached only after an exception; callers get an empty list, and the error is
            // recorded in Status.
            return new List<PhysicianDto>();
        }
        //----------------------------`-----------------------------------//
        public static PhysicianDto FromDataRow(DataRow dr)
        {
            // Uses only the cache. The DataRow supplies just its doc_id value.
            return Persistent.Find(p => p.doc_id == dr.ToInt("doc_id"));
        }
        //---------------------------------------------------------------//
        public static ExCb MakeCbOptions(int? facility, string DisplayMember = "", string DropDownColumns = "", string DropDownColumnsHeaders = "", List<PhysicianDto> opts = null, bool fUseView = false)
        {
            // These defaults show code and name columns and bind to doc_id. The optional string
            // arguments below replace them only when they are not empty.
            var default_ = new ExCb
            {
                DisplayMember = nameof(PhysicianDto.PhysicianName),
                ValueMember = nameof(PhysicianDto.doc_id),
                DropDownColumns = nameof(PhysicianDto.PhysicianCode) + "," + nameof(PhysicianDto.PhysicianName),
                DropDownColumnsHeaders = "Code" + "\r\n" + "Name",
                FacilityCol = nameof(PhysicianDto.doc_facility),
                FacilityId = facility
            };

            try
            {
                using (var dbSQL = new MySqlClientProxy())
                {
                    var s = string.Empty;
                    List<PhysicianDto> l = new List<PhysicianDto>();

                    // A facility id filters the cached list by doc_facility, or is passed to the
                    // stored procedure when fUseView is set. Without a facility, the procedure
                    // gets 0, or the whole cache is used.
                    if (facility != null)
                    {
                        if (fUseView)
                        {
                            s = string.Format("CALL ReturnPhysiciansByFacility({0})", facility);
                            l = dbSQL.DtQuery(s).ConvertToList<PhysicianDto>();
                        }
                        else
                            l = Persistent.FindAll(p => p.doc_facility == facility);
                    }
                    else
                    {
                        if (fUseView)
                        {
                            s = "CALL ReturnPhysiciansByFacility(0)";
                            l = dbSQL.DtQuery(s).ConvertToList<PhysicianDto>();
                        }
                        else l = Persistent;
                    }
                        
                    // With no opts, the PhysicianDto.Select entry becomes the single extra option
                    // and its id the only value in Opts. Otherwise, every supplied DTO's id goes
                    // into Opts, so each one needs a non-null doc_id.
                    if (opts is null)
                    {
                        default_.Opts = new List<int>() { PhysicianDto.Select.doc_id.Value };
                        default_.Bs = ModelBs.MakeBs<PhysicianDto>(l, new List<PhysicianDto>() { PhysicianDto.Select });
                    }
                    else
                    {
                        var ll = new List<int>();
                        foreach (var itm in opts)
                        {
                            ll.Add(itm.doc_id.Value);
                        }
                        default_.Opts = ll;
                        default_.Bs = ModelBs.MakeBs(l, opts);
                    }

                    
                    if (!string.IsNullOrEmpty(DisplayMember))
                        default_.DisplayMember = DisplayMember;

                    if (!string.IsNullOrEmpty(DropDownColumns))
                        default_.DropDownColumns = DropDownColumns;

                    if (!string.IsNullOrEmpty(DropDownColumnsHeaders))
                        default_.DropDownColumnsHeaders = DropDownColumnsHeaders;
                }

                return default_;
            }
            catch (Exception e) { }
            // After an exception, the combo settings are returned as far as they got, which may be
            // without Bs or Opts.
            return default_;
        }
        //---------------------------------------------------------------//
        public static List<PhysicianDto> Clone(List<PhysicianDto> other_)
        {
            // Builds new DTO objects field by field, so editing the copy leaves the cached
            // originals unchanged. Fields missing from this initializer, such as lastModified,
            // Signature and FacilityName, are not carried over.
            var list = new List<PhysicianDto>();
            foreach (var itm in other_)
            {
                var p = new PhysicianDto()
                {
                    doc_id = itm.doc_id,
                    doc_addr1 = itm.doc_addr1,
                    doc_addr2 = itm.doc_addr2,
                    doc_city = itm.doc_city,
                    doc_code = itm.doc_code,
                    doc_country = itm.doc_country,
                    doc_email = itm.doc_email,
                    doc_fax = itm.doc_fax,
                    doc_faxvalidate = itm.doc_faxvalidate,
                    doc_fname = itm.doc_fname,
                    doc_lname = itm.doc_lname,
                    doc_middlename = itm.doc_middlename,
                    doc_phone = itm.doc_phone,
                    doc_prefix = itm.doc_prefix,
                    doc_suffix = itm.doc_suffix,
                    doc_state = itm.doc_state,
                    doc_upin = itm.doc_upin,
                    doc_zip = itm.doc_zip,
                    doc_password = itm.doc_password,
                    fullName = itm.fullName,
                    doc_facility = itm.doc_facility,
                    doc_location = itm.doc_location,
                    doc_practice = itm.doc_practice,
                    active = itm.active,
                    Status = itm.Status
                };

                // Link entries are copied as new objects with idx, docId and locId only; their
                // Status is not copied.
                foreach (var kitm in itm.phy2loc)
                {
                    p.phy2loc.Add(new PhyToLocDto
                    {
                        idx = kitm.idx,
                        docId = kitm.docId,
                        locId = kitm.locId
                    });
                }

                list.Add(p);
            }
            return list;

        }
        //---------------------------------------------------------------//
        public static PhysicianDto FromIdR(int? id_)
        {
            // Reads straight from the database, skipping the cache, and never changes Persistent
            // or PhyToLoc.
            try
            {
                var phy = new PhysicianModel();

                using (var dbSQL = new MySqlClientProxy ())
                {
                    var xQry = @"
SELECT 
    * 
FROM 
    physicians p1
LEFT JOIN phytolocs ON docid = doc_id 
LEFT JOIN locations ON loc_id = locid 
WHERE
    doc_id = @ID
";
                    dbSQL.ClearParameters();
                    dbSQL.SetAndAdd("@ID", id_, dbSQL);
                    var dt = dbSQL.DtQuery(xQry);


                    // The WHERE clause allows at most one doc_id, so the loop builds one DTO and
                    // adds each joined link row to it, the same way ReadPersistent does.
                    if (dt.Rows.Count > 0)
                    {
                        PhysicianDto phyto = null;

                        var list = dt.AsEnumerable().Select(r => new { Did = r.Field<int?>("Doc_id") }).Distinct().ToList();
                        foreach (var itm in list)
                        {
                            var dt2 = dt.AsEnumerable().Where(r => r.Field<int?>("Doc_id") == itm.Did).CopyToDataTable();
                            phyto = phy.Init(dt2.Rows[0]);

                            foreach (DataRow dr in dt2.Rows)
                            {
                                var d = AddToPhyToLoc(dr, phyto);
                            }
                        }

                        return phyto;
                    }
                    // Null means there is no such id. Any exception also ends in null at the
                    // bottom, with nothing logged and Status untouched.
                    return null;
                }
            }
            catch (Exception e)  { }
            return null;
        }
        //---------------------------------------------------------------//
        public static PhysicianDto FromId(int? id_, bool fRead = false)
        {
            // With fRead set, the whole cache is reloaded from the database before the search.
            if (fRead)
               ReadPersistent();

            // Find returns the first match or null; a null id_ matches only a cached DTO whose
            // doc_id is null.
            return Persistent.Find(d => d.doc_id == id_);
        }
        //---------------------------------------------------------------//
        public static PhysicianDto FromCodeR(string code_)
        {
            // Queries only the physicians table, with no join, so the returned DTO gets no
            // location links from this query. Missing codes and exceptions both return null.
            try
            {
                var phy = new PhysicianModel();
                using (var dbSQL = new MySqlClientProxy())
                {
                    var query = @"
SELECT 
   *
FROM
    physicians
WHERE
    doc_code = @Code
";
                    dbSQL.ClearParameters();
                    dbSQL.SetAndAdd("@Code", code_, dbSQL);
                    var dt = dbSQL.DtQuery(query);

                    if (dt.Rows.Count == 0) return null;
                    return phy.Init(dt.Rows[0]);
                }
            }
            catch (Exception e) { }
            return null;
        }
        //---------------------------------------------------------------//
        public static PhysicianDto FromCode(string code_, bool fRead = false)
        {
            if (fRead)
               ReadPersistent();

            return Persistent.Find(d => d.doc_code == code_);
        }
        //---------------------------------------------------------------//
        public static PhysicianDto FromNpin(string npin_, bool fRead = false)
        {
            if (fRead)
                ReadPersistent();

            // Matches the given value against the doc_upin field.
            return Persistent.Find(d => d.doc_upin == npin_);
        }
        //---------------------------------------------------------------//
        public static PhysicianDto SetPhysician(DataRow dr_)
        {
            // Returns the model's Dto property after Init, not the value Init returns.
            var phy = new PhysicianModel();
            phy.Init(dr_);
            return phy.Dto;
        }
        //---------------------------------------------------------------//
        public static bool ExistsCode(string code_)
        {
            // Gives the same answer as PhysicianExists: true when any cached physician has this
            // exact code.
            return (Persistent.Find(d => d.doc_code == code_) == null ? false : true);
        }
        //---------------------------------------------------------------//
        public static bool PhysicianExists(string code_)
        {
            return Persistent.Find(p => p.doc_code == code_) != null;
        }
        //---------------------------------------------------------------//
        public static List<PhysicianDto> ReadAll()
        {
            // Returns the live cache list itself, so adding or removing items through it changes
            // Persistent for every caller.
            return Persistent;
        }
        //---------------------------------------------------------------//
        public static List<PhysicianDto> ReadPhysicians()
        {
            // Super users see every cached physician; all other users see only those whose
            // doc_facility equals the current QSCommonEnv.Facility.
            if (UserModel.IsSuperUser(QSCommonEnv.mUID))
            {
                return Persistent;
            }
            return Persistent.FindAll(p => p.doc_facility == QSCommonEnv.Facility);
        }
        //---------------------------------------------------------------//
        public static List<PhysicianDto> FromLocation(int? location_)
        {
            // Uses the PhyToLoc link cache. A physician appears once for each matching link, and
            // links whose physician is not in Persistent are skipped.
            var opts = PhyToLoc.FindAll(p => p.locId == location_);
            var l = new List<PhysicianDto>(); 

            foreach (var doc in opts)
            {
                var p = Persistent.Find(x => x.doc_id == doc.docId);
                if (p != null) l.Add(p);
            }

            return l;
        }
        //---------------------------------------------------------------//
        public static DataTable ToDataTable(string name = "", ePhysicianDtoType type = ePhysicianDtoType.Physiciandto)
        {
            var dt = (Persistent ).ToDataTable(name);
            var finalDataTable = new DataView(dt);
            // The view keeps only the doc_id and fullName columns (distinct set to false) in a
            // table named "Selected".
            return finalDataTable.ToTable("Selected", false, new string[] { "doc_id", "fullName" });
        }
        //---------------------------------------------------------------//
        //---------------------------------------------------------------//
        public static bool InsertOrUpdate( PhysicianDto dto_ )
        {
            try
            {
                // Reset on every call so that Status reports only this save's outcome.
                Status = new DataBaseStatus();
                using (var dbSQL = new MySqlClientProxy ())
                {
                    switch (dto_.Status)
                    {
                        case eStatus.New:
                            // lastModified is set before SetQuery runs, because SetQuery writes it
                            // into the row.
                            dto_.lastModified = DateTime.Now;
                            // Insert returns the new row id, which becomes doc_id. It has to be in
                            // place before UpdatexRef saves links and before AddPersistent builds
                            // the selection entry, which reads doc_id.Value.
                            dto_.doc_id = dbSQL.Insert(SetQuery (dto_,dbSQL, "Insert Into physicians ", true));
                            // An id below 1 means the row was not created; false is returned
                            // before links, Status or the cache change.
                            if (+dto_.doc_id < 1)
                                return false;

                            dto_.Status = eStatus.Initialized;
                            UpdatexRef(dto_ , dbSQL);

                            // FacilityName is not written to the database, so it is looked up here
                            // so the cached DTO can show it.
                            var facilityDto = FacilityModel.FromId(dto_.doc_facility);
                            if (facilityDto != null) dto_.FacilityName = facilityDto.fname;
                            AddPersistent( dto_);
                            break;
                        case eStatus.Modified:
                            dto_.lastModified = DateTime.Now;
                            // A failed update returns false and leaves Status as Modified, so a
                            // later call tries again.
                            if (!dbSQL.Update (SetQuery (dto_, dbSQL, "Update physicians ", false)))
                                return false;
                            dto_.Status = eStatus.Initialized;
                            UpdatexRef(dto_, dbSQL);
                            UpdatePersistent( dto_);
                            break;
                        case eStatus.Deleted:
                            // The physician row is deleted first. Its links are deleted only if
                            // that succeeds, and the result of the link delete is not checked.
                            if (!dbSQL.Delete (string.Format ("Delete From physicians Where doc_id = {0}", dto_.doc_id)))
                                return false;
                            dbSQL.Delete(string.Format("Delete From phytolocs Where docId = {0}", dto_.doc_id));
                            DeletePersistent( dto_);
                            break;
                    }
                    // DTOs in any other status, such as Initialized, fall through with no database
                    // work and return true.
                    return true;
                }
            }
            catch (Exception e)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database,"PhysicianModel-InsertOrUpdate", e.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "PhysicianModel-InsertOrUpdate, " + e.Message;
                // Exceptions are logged, recorded in Status and returned as false. The cache may
                // already hold changes made before the failure.
                return false;
            }
        }
        //---------------------------------------------------------------//
        public PhysicianDto Dto { get; set; }
        /// <summary>
        /// ReadPersistent copies this list into Persistent after running every Init call on one
        /// instance.
        /// </summary>
        public List<PhysicianDto> lDto { get; set; } = new List<PhysicianDto>();
        //---------------------------------------------------------------//
        public PhysicianModel() { }
        /// <summary>
        /// Saves only the location-link changes, using its own proxy; the physician row and the
        /// cache are untouched.
        /// </summary>
        public static void UpdatePhyToLoc (PhysicianDto Dto)
        {
            try
            {
                Status = new DataBaseStatus();
                var dbSQL = new MySqlClientProxy ();
                UpdatexRef(Dto, dbSQL);
            }
            catch (Exception e)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "PhysicianModel-UpdatePhyToLoc", e.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "PhysicianModel-UpdatePhyToLoc, " + e.Message;
            }
        }
        //---------------------------------------------------------------//
        private static void UpdatexRef(PhysicianDto Dto, MySqlClientProxy dbSQL)
        {
            // Each link is handled by its own Status, so a DTO can carry new, changed and deleted
            // links at once. Initialized links are skipped.
            foreach (var kitm in Dto.phy2loc)
            {
                dbSQL.ClearParameters();
                switch (kitm.Status)
                {
                    case eStatus.New:
                        // New links take the owner's docId here, so the owner must already have an
                        // id before this runs.
                        kitm.docId = Dto.docId;
                        kitm.idx = dbSQL.Insert(SetXrefQuery(kitm,dbSQL, "Insert Into phytolocs ", true));
                        // If the insert returns no positive idx, the link stays New and will be
                        // inserted again on the next save.
                        if (kitm.idx > 0) kitm.Status = eStatus.Initialized;
                        break;
                    case eStatus.Modified:
                        if (dbSQL.Update(SetXrefQuery(kitm, dbSQL, "Update phytolocs ", false)))
                            kitm.Status = eStatus.Initialized;
                        break;
                    case eStatus.Deleted:
                        // Deleted links are removed from the database by idx but stay in the DTO's
                        // phy2loc list with status Deleted.
                        dbSQL.Delete(string.Format("Delete From phytolocs Where idx = {0}", kitm.idx));
                        break;
                }
            }
        }
        //---------------------------------------------------------------//
       
        static string SetXrefQuery(PhyToLocDto Dto, MySqlClientProxy dbSQL, string sQuery, bool fNew)
        {
            // Parameters are cleared first, so each statement binds only its own values; the text
            // returned by each SetAndAdd call is appended after its column name.
            dbSQL.ClearParameters();
            // Insert and update share the "SET column = value" form and differ only by the WHERE
            // clause added for updates.
            sQuery += " Set docId = " + dbSQL.SetAndAdd("@DocId", Dto.docId, dbSQL);
            sQuery += " ,locId =  " + dbSQL.SetAndAdd("@locId", Dto.locId, dbSQL);
            if (!fNew) sQuery += " Where idx =  " + dbSQL.SetAndAdd("@IDX", Dto.idx, dbSQL);
            return sQuery;
        }
        static string SetQuery(PhysicianDto Dto, MySqlClientProxy dbSQL, string sQuery, bool fNew)
        {
            // Like SetXrefQuery, this builds one SET list for both insert and update. doc_id is
            // left out, because inserts get it from the database and updates use it only in WHERE.
            dbSQL.ClearParameters();
            sQuery += " Set doc_addr1 = " + dbSQL.SetAndAdd("@Addr1", Dto.doc_addr1, dbSQL);
            sQuery += " ,doc_addr2 =  " + dbSQL.SetAndAdd("@Addr2", Dto.doc_addr2, dbSQL);
            sQuery += " ,doc_city =  " + dbSQL.SetAndAdd("@City", Dto.doc_city, dbSQL);
            sQuery += " ,doc_code =  " + dbSQL.SetAndAdd("@Code", Dto.doc_code, dbSQL);
            sQuery += " ,doc_country =  " + dbSQL.SetAndAdd("@Country", Dto.doc_country, dbSQL);
            sQuery += " ,doc_email =  " + dbSQL.SetAndAdd("@Email", Dto.doc_email, dbSQL);
            sQuery += " ,doc_fax =  " + dbSQL.SetAndAdd("@Fax", Dto.doc_fax, dbSQL);

            sQuery += " ,doc_faxvalidate =  " + dbSQL.SetAndAdd("@FaxValidate", Dto.doc_faxvalidate, dbSQL);
            sQuery += " ,doc_fname =  " + dbSQL.SetAndAdd("@Fname", Dto.doc_fname, dbSQL);
            sQuery += " ,doc_lname =  " + dbSQL.SetAndAdd("@Lname", Dto.doc_lname, dbSQL);
            sQuery += " ,doc_middlename =  " + dbSQL.SetAndAdd("@Middlename", Dto.doc_middlename, dbSQL);
            sQuery += " ,doc_phone =  " + dbSQL.SetAndAdd("@Phone", Dto.doc_phone, dbSQL);
            sQuery += " ,doc_prefix =  " + dbSQL.SetAndAdd("@Prefix", Dto.doc_prefix, dbSQL);
            
            sQuery += " ,doc_state =  " + dbSQL.SetAndAdd("@State", Dto.doc_state, dbSQL);
            // doc_suffix is passed through Truncate(30) before binding.
            sQuery += " ,doc_suffix =  " + dbSQL.SetAndAdd("@Suffix", Dto.doc_suffix.Truncate(30), dbSQL);
            
            sQuery += " ,doc_upin =  " + dbSQL.SetAndAdd("@Upin", Dto.doc_upin, dbSQL);
            sQuery += " ,doc_zip =  " + dbSQL.SetAndAdd("@Zip", Dto.doc_zip, dbSQL);
            sQuery += " ,doc_location =  " + dbSQL.SetAndAdd("@Loc", Dto.doc_location, dbSQL);
            sQuery += " ,doc_password =  " + dbSQL.SetAndAdd("@Password", Dto.doc_password, dbSQL);

            sQuery += " ,doc_practice =  " + dbSQL.SetAndAdd("@Practice", Dto.doc_practice, dbSQL);
            sQuery += " ,lastmodified =  " + dbSQL.SetAndAdd("@DTlastmodified", Dto.lastModified, dbSQL);
            sQuery += " ,doc_facility =  " + dbSQL.SetAndAdd("@Facility", Dto.doc_facility, dbSQL);
            
            sQuery += " ,active =  " + dbSQL.SetAndAdd("@Active", Dto.active, dbSQL);

            // The signature column is written only when Signature is set, so an update without one
            // leaves the stored signature unchanged.
            if (Dto.Signature != null)
            {
                sQuery += " ,signature_blob = @DataBlob";
                // The image bytes go on the request as a binary blob rather than as an ordinary
                // parameter value.
                dbSQL.ClientRequest.BinaryBlob = ImageHelper.imageToByteArray(Dto.Signature);
                dbSQL.AddWithValue("Data_Blob", "true", eStringAfiOptions.Blob);
            }

            if (!fNew)
            {
                // Without this WHERE clause an update would touch every row, so fNew must be false
                // only for updates.
                sQuery += " Where doc_id = " + dbSQL.SetAndAdd("@IDX", Dto.doc_id, dbSQL);
            }
            return sQuery;
        }

        /// <summary>
        /// Builds a link from one joined row. It returns null when the row has no link (idx is null
        /// from the LEFT JOIN) or when the DTO already holds that idx, which keeps repeated rows
        /// from duplicating links.
        /// </summary>
        private static PhyToLocDto AddToPhyToLoc(DataRow dr, PhysicianDto phy)
        {
            if (dr["idx"] == DBNull.Value) return null;
            if (phy.phy2loc.Find(pl => pl.idx == dr.ToInt("idx")) == null)
            {
                var phytoloc = new PhyToLocDto
                {
                    idx = dr.ToInt("idx"),
                    locId = dr.ToInt("locId"),
                    docId = dr.ToInt("docId"),
                    Status = eStatus.Initialized
                };

                phy.phy2loc.Add(phytoloc);
                // The location comes from LocationModel.Persistent, so that cache must be loaded
                // before physicians for the lookup to find a match.
                phy.Locations.Add(LocationModel.Persistent.Find(l => l.loc_id == dr.ToInt ("locid")));
                return phytoloc;
            }
            return null;
        }
        /// <summary>
        /// Holds the newest lastModified from the last load, or MinValue after Reset or before any
        /// load.
        /// </summary>
        private static DateTime DbLastModified = DateTime.MinValue;

        /// <summary>
        /// Shared by all static methods; read it after ReadPersistent, InsertOrUpdate or
        /// UpdatePhyToLoc to see why a call failed.
        /// </summary>
        public static DataBaseStatus Status = new DataBaseStatus();
        /// <summary>
        /// The main physician cache, sorted by doc_lname, which most lookups search.
        /// </summary>
        public static List<PhysicianDto> Persistent = new List<PhysicianDto>();
        /// <summary>
        /// One id-and-name entry per cached physician, sorted by display name for pick lists.
        /// </summary>
        public static List<PhysicianSelectDto> SelectionPersistent = new List<PhysicianSelectDto>();
        /// <summary>
        /// Flat list of all location links from the last load, used by FromLocation; saves through
        /// InsertOrUpdate do not change it.
        /// </summary>
        public static List<PhyToLocDto> PhyToLoc = new List<PhyToLocDto>();
        /// <summary>
        /// Both lists are re-sorted after each add, so a new physician lands in name order, and
        /// listeners are told that the physician cache changed.
        /// </summary>
        static void AddPersistent(PhysicianDto dto_)
        {
            Persistent.Add(dto_);
            SelectionPersistent.Add(new PhysicianSelectDto { doc_id = dto_.doc_id.Value, doc_name = dto_.PhysicianName, Status = eStatus.Initialized });
            SelectionPersistent.Sort((x, y) => x.doc_name.CompareTo(y.doc_name));
            Persistent.Sort((x, y) => x.doc_lname.CompareTo(y.doc_lname));
            PersistentBroadcast.Broadcast(kvPersistent.Physicians);
        }
        static void DeletePersistent(PhysicianDto dto_)
        {
            // The selection entry is found by id, but List.Remove on Persistent uses equality, so
            // dto_ must match the cached entry.
            var item = SelectionPersistent.Find(sp => sp.doc_id == dto_.doc_id);
            SelectionPersistent.Remove(item);
            Persistent.Remove(dto_);
            PersistentBroadcast.Broadcast(kvPersistent.Physicians);
        }
        static void UpdatePersistent(PhysicianDto dto_)
        {
            // An existing entry is removed from both lists and then added again through
            // AddPersistent. For example, changing a last name from "Adams" to "Young" moves the
            // physician from the front of the list to the end when the lists are re-sorted.
            var selectItem = SelectionPersistent.Find(sp => sp.doc_id == dto_.doc_id);
            if (selectItem != null)
            {
                int index = Persistent.FindIndex(i => i.docId == dto_.docId);
                Persistent.RemoveAt(index);

                index = SelectionPersistent.FindIndex(i => i.doc_id == dto_.docId);
                SelectionPersistent.RemoveAt(index);
            }
            // When no selection entry matched, this only adds, so the DTO ends up in the cache
            // either way.
            AddPersistent(dto_);
        }
    }
}
