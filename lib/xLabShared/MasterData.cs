/*
 * Defines the master data records and the helpers that read and write them: worklists,
 * instruments, instrument codes, users, races and species, physicians, locations, facilities,
 * insurers, bill types and prices, containers, sample and visit types, panels, system settings and
 * screen defaults. Most helpers go through Records, which opens a connection per call, binds one
 * value as @P and maps the rows onto record fields; the others open a connection themselves and
 * bind named parameters. Saving goes by record status: Records.Save turns every status but Deleted
 * into New or Modified from whether the key column holds a value. Defaults and SysParms are
 * singletons that cache their tables until refreshed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using System.Linq;
using MySqlClient;
using prineTia.Framework;
using xLab.Enums;

namespace xLabShared
{
    #region records
    /// <summary>A worklist (workstations) of an instrument; faclility is the facility's name.</summary>
    public class Workstation : LabRecord
    {
        public NullableInt32Container w_id = new NullableInt32Container();
        public StringContainer w_name = new StringContainer();
        public NullableInt32Container w_instrument = new NullableInt32Container();
        public NullableInt32Container w_facility = new NullableInt32Container();
        public NullableInt32Container w_labelprinter = new NullableInt32Container();
        public NullableInt32Container w_labelscript = new NullableInt32Container();
        public NullableInt32Container w_labelscount = new NullableInt32Container();
        /// <summary>
        /// Filled only by reads that join facilities for fname; the Column attribute names that
        /// joined column.
        /// </summary>
        [Column("fname")] public StringContainer faclility = new StringContainer();
        [Column("w_type")] public Int32Container w_type_ = new Int32Container();
        [Column("w_referenceby")] public Int32Container w_referenceby_ = new Int32Container();
        [Column("w_status")] public Int32Container w_status_ = new Int32Container();

        /// <summary>
        /// The enum properties cast the stored integers both ways; an integer with no matching
        /// member still casts without error.
        /// </summary>
        public WorkstationDownloadType w_type { get { return (WorkstationDownloadType)w_type_.Get(); } set { w_type_.Set((int)value); } }
        public WorkstationRefBy w_referenceby { get { return (WorkstationRefBy)w_referenceby_.Get(); } set { w_referenceby_.Set((int)value); } }
        public WorkstationStatus w_status { get { return (WorkstationStatus)w_status_.Get(); } set { w_status_.Set((int)value); } }

        /// <summary>
        /// Never null after the reads here: readWorkstation puts an empty Instrument in place of a
        /// missing one, and readWorkstationsByInst leaves the one created here.
        /// </summary>
        public Instrument instrument = new Instrument();
    }

    /// <summary>An instrument (instruments) with its device.</summary>
    public class Instrument : LabRecord
    {
        public NullableInt32Container inst_id = new NullableInt32Container();
        public NullableInt32Container inst_devid = new NullableInt32Container();
        public Int32Container inst_attributes = new Int32Container();
        [Column("inst_type")] public Int32Container inst_type_ = new Int32Container();
        [Column("inst_wstype")] public Int32Container inst_wstype_ = new Int32Container();
        [Column("inst_referenceby")] public Int32Container inst_referenceby_ = new Int32Container();

        public InstrumentType inst_type { get { return (InstrumentType)inst_type_.Get(); } set { inst_type_.Set((int)value); } }
        public WorkstationType inst_wstype { get { return (WorkstationType)inst_wstype_.Get(); } set { inst_wstype_.Set((int)value); } }
        public WorkstationRefBy inst_referenceby { get { return (WorkstationRefBy)inst_referenceby_.Get(); } set { inst_referenceby_.Set((int)value); } }

        /// <summary>
        /// Filled from the devices columns of the same joined row by the instrument reads.
        /// </summary>
        public xDevice device = new xDevice();
    }

    /// <summary>The code an instrument uses for a result (resultequate).</summary>
    public class ResultEquate : LabRecord
    {
        public NullableInt32Container reid = new NullableInt32Container();
        public NullableInt32Container rsid = new NullableInt32Container();
        /// <summary>
        /// Ties the code to an instrument; deleteInstrument removes every row carrying the
        /// instrument's id.
        /// </summary>
        public NullableInt32Container instid = new NullableInt32Container();
        public StringContainer icode = new StringContainer();
        public BooleanContainer download = new BooleanContainer();
    }

    /// <summary>The code an instrument uses for a test (testequate).</summary>
    public class TestEquate : LabRecord
    {
        public NullableInt32Container teid = new NullableInt32Container();
        public NullableInt32Container tsid = new NullableInt32Container();
        public NullableInt32Container instid = new NullableInt32Container();
        public StringContainer icode = new StringContainer();
        public BooleanContainer download = new BooleanContainer();
    }

    /// <summary>A user (users).</summary>
    public class User
    {
        /// <summary>
        /// User does not derive from LabRecord, and this status is a UserStatus, not the eStatus
        /// the save helpers check.
        /// </summary>
        public UserStatus status { get; set; }
        public NullableInt32Container UID = new NullableInt32Container();
        public StringContainer ucode = new StringContainer();
        public StringContainer UFname = new StringContainer();
        public StringContainer ULname = new StringContainer();
        public StringContainer ULogin = new StringContainer();
        public StringContainer UPassword = new StringContainer();
        public NullableInt32Container ugroup = new NullableInt32Container();
        public NullableInt32Container ustartup = new NullableInt32Container();
    }

    /// <summary>A race or species (racestatic, sr_type says which).</summary>
    public class RACE : LabRecord
    {
        public NullableInt32Container sr_idx = new NullableInt32Container();
        public StringContainer sr_code = new StringContainer();
        public StringContainer sr_desc = new StringContainer();
        [Column("sr_type")] public Int32Container sr_type_ = new Int32Container();
        /// <summary>
        /// saveRace sets this to Race before saving, and the race and species reads filter on it.
        /// </summary>
        public RaceType sr_type { get { return (RaceType)sr_type_.Get(); } set { sr_type_.Set((int)value); } }
    }

    /// <summary>A physician (physicians).</summary>
    public class PHYSICIANS : LabRecord
    {
        public NullableInt32Container doc_id = new NullableInt32Container();
        public StringContainer doc_code = new StringContainer();
        public StringContainer doc_fname = new StringContainer();
        public StringContainer doc_lname = new StringContainer();
        public StringContainer doc_middlename = new StringContainer();
        public StringContainer doc_phone = new StringContainer();
        public NullableInt32Container doc_location = new NullableInt32Container();

        /// <summary>"Last, First".</summary>
        public string PhysicianName { get { return doc_lname.Get() + "," + doc_fname.Get(); } }

        /// <summary>
        /// Builds a new container on each call: first and middle names are joined and trimmed
        /// before the last name is added, so an empty middle name leaves a single space. Example:
        /// first "F", middle "", last "L" gives "F L"; with middle "M" it gives "F M L". Setting
        /// the returned container changes nothing on the physician.
        /// </summary>
        public StringContainer fullName
        {
            get
            {
                var name = new StringContainer();
                name.Set((doc_fname.Get() + " " + doc_middlename.Get()).Trim() + " " + doc_lname.Get());
                return name;
            }
        }
    }

    /// <summary>A location (locations).</summary>
    public class LOCATIONS : LabRecord
    {
        public NullableInt32Container loc_id = new NullableInt32Container();
        public StringContainer loc_code = new StringContainer();
        public StringContainer loc_name = new StringContainer();

        public int? LocationId { get { return loc_id.Get(); } }
        public string LocationCode { get { return loc_code.Get(); } }
        public string LocationName { get { return loc_name.Get(); } }
    }

    /// <summary>A facility (facilities).</summary>
    public class FACILITIES : LabRecord
    {
        public NullableInt32Container fid = new NullableInt32Container();
        public StringContainer fcode = new StringContainer();
        public StringContainer fname = new StringContainer();
        public StringContainer fmnemonic = new StringContainer();
        public StringContainer faddr1 = new StringContainer();
        public StringContainer faddr2 = new StringContainer();
        public StringContainer fcity = new StringContainer();
        public StringContainer fstate = new StringContainer();
        public StringContainer fzip = new StringContainer();
        public StringContainer fphone = new StringContainer();
        public StringContainer ffax = new StringContainer();
        public StringContainer femail = new StringContainer();
        public StringContainer fclianumber = new StringContainer();
        public StringContainer flabdirector = new StringContainer();
        public StringContainer fmedicaldir = new StringContainer();
        public StringContainer fdirectortitle = new StringContainer();
        public StringContainer fdirfirstname = new StringContainer();
        public StringContainer fdirinitial = new StringContainer();
        public StringContainer fdirlastname = new StringContainer();
        public BooleanContainer fobs = new BooleanContainer();
        [Column("ftype")] public Int32Container ftype_ = new Int32Container();
        public FacilityTypes ftype { get { return (FacilityTypes)ftype_.Get(); } set { ftype_.Set((int)value); } }
    }

    /// <summary>An insurance company (insurance).</summary>
    public class INSURANCE : LabRecord
    {
        public NullableInt32Container ins_id = new NullableInt32Container();
        public StringContainer ins_name = new StringContainer();
        public StringContainer ins_addr1 = new StringContainer();
        public StringContainer ins_addr2 = new StringContainer();
        public StringContainer ins_city = new StringContainer();
        public StringContainer ins_state = new StringContainer();
        public StringContainer ins_zip = new StringContainer();
        public StringContainer ins_phone = new StringContainer();
        public NullableInt32Container ins_billtype = new NullableInt32Container();
    }

    /// <summary>A bill type (billingtype).</summary>
    public class BillType : LabRecord
    {
        public NullableInt32Container bt_id = new NullableInt32Container();
        public StringContainer bt_code = new StringContainer();
        public StringContainer bt_description = new StringContainer();
    }

    /// <summary>The price of an item under a bill type (billschedule).</summary>
    public class FeeSchedule : LabRecord
    {
        public NullableInt32Container bs_id = new NullableInt32Container();
        public NullableInt32Container bs_billtype = new NullableInt32Container();
        public NullableInt32Container bs_item = new NullableInt32Container();
        public NullableDecimalContainer bs_cost = new NullableDecimalContainer();
        public NullableDecimalContainer bs_price = new NullableDecimalContainer();
        public NullableDecimalContainer bs_workload = new NullableDecimalContainer();
        [Column("bs_itemtype")] public Int32Container bs_itemtype_ = new Int32Container();
        /// <summary>
        /// Says what bs_item refers to, stored as the integer of a BillItemType member.
        /// </summary>
        public BillingHelper.BillItemType bs_itemtype { get { return (BillingHelper.BillItemType)bs_itemtype_.Get(); } set { bs_itemtype_.Set((int)value); } }
    }

    /// <summary>A container type (containerstatic).</summary>
    public class CONTAINERS : LabRecord
    {
        public NullableInt32Container cs_id = new NullableInt32Container();
        public StringContainer cs_code = new StringContainer();
        public StringContainer cs_name = new StringContainer();
        public NullableInt32Container cs_type = new NullableInt32Container();
    }

    /// <summary>A sample type (sampletype; st_name is its description).</summary>
    public class SampleTypes : LabRecord
    {
        public NullableInt32Container st_idx = new NullableInt32Container();
        [Column("st_desc")] public StringContainer st_name = new StringContainer();
    }

    /// <summary>A visit type (visittypestatic).</summary>
    public class VisitType
    {
        /// <summary>
        /// Plain auto-properties rather than containers; readVisitTypes converts the table straight
        /// into this type.
        /// </summary>
        public int? vt_id { get; set; }
        public string vt_code { get; set; }
        public string vt_descr { get; set; }
    }

    /// <summary>A test of a panel.</summary>
    public class PANELTESTS : LabRecord
    {
        public NullableInt32Container ts_id = new NullableInt32Container();
        public StringContainer ts_code = new StringContainer();
        public StringContainer ts_name = new StringContainer();
    }

    /// <summary>A panel (panels) with its tests (xpantotest).</summary>
    public class PANELS : LabRecord
    {
        public NullableInt32Container pan_id = new NullableInt32Container();
        public StringContainer pan_code = new StringContainer();
        public StringContainer pan_name = new StringContainer();
        public StringContainer pan_cpt = new StringContainer();
        public StringContainer pan_loinc = new StringContainer();
        public StringContainer pan_uid = new StringContainer();
        /// <summary>
        /// Filled by readPanelsAll from xpantotest; writePanelsAll rewrites the panel's xpantotest
        /// rows from this list.
        /// </summary>
        public List<PANELTESTS> testlist = new List<PANELTESTS>();
    }

    /// <summary>Every panel.</summary>
    public class PANELSALL
    {
        public List<PANELS> panels = new List<PANELS>();
    }

    /// <summary>A system setting (sysparms).</summary>
    public class Parms : LabRecord
    {
        public NullableInt32Container sys_id = new NullableInt32Container();
        public StringContainer sys_key = new StringContainer();
        public BooleanContainer sys_bool = new BooleanContainer();
        public StringContainer sys_string = new StringContainer();
        public NullableInt32Container sys_int = new NullableInt32Container();
        /// <summary>
        /// The facility the setting applies to; getParms prefers a row whose facility equals the
        /// current one.
        /// </summary>
        public NullableInt32Container facility = new NullableInt32Container();
    }

    /// <summary>A screen field default (defaults).</summary>
    public class DEFAULTS : LabRecord
    {
        public NullableInt32Container def_id = new NullableInt32Container();
        public StringContainer def_ptype = new StringContainer();
        public StringContainer def_name = new StringContainer();
        public StringContainer def_field = new StringContainer();
        /// <summary>
        /// A number here; Defaults hands it on as text in fieldtype.
        /// </summary>
        public NullableInt32Container def_type = new NullableInt32Container();
        public StringContainer def_value = new StringContainer();
        public StringContainer def_dvalue = new StringContainer();
        public StringContainer def_errortext = new StringContainer();
        public StringContainer def_labeltext = new StringContainer();
        /// <summary>
        /// Orders the rows of readDefaultsAll and becomes taborder in Defaults, 0 when null.
        /// </summary>
        public NullableInt32Container def_order = new NullableInt32Container();
        public BooleanContainer def_required = new BooleanContainer();
        public BooleanContainer def_visable = new BooleanContainer();
    }
    #endregion

    #region helpers
    /// <summary>Reads and writes instruments, worklists and instrument codes.</summary>
    public class WorkstationHelper
    {
        public Workstation readWorkstation(int wid_)
        {
            using (var dbSQL = new MySqlClientProxy())
            {
                dbSQL.AddWithValue("@Id", wid_);
                // The facility join is Left, so a worklist without a facility still reads, with
                // faclility empty.
                DataTable dt = dbSQL.DtQuery("Select workstations.*, fname From workstations Left Join facilities On fid = w_facility Where w_id = @Id");
                if (dt.Rows.Count == 0) return null;
                Workstation ws = DbRecord.Read<Workstation>(dt.Rows[0]);
                // readInstrument opens a second connection and gives null for a missing
                // instrument; an empty Instrument takes its place, so callers can always reach
                // ws.instrument.device.
                ws.instrument = readInstrument(ws.w_instrument.Get()) ?? new Instrument();
                return ws;
            }
        }

        public List<Workstation> readWorkstationsByInst(int? instid_)
        {
            using (var dbSQL = new MySqlClientProxy())
            {
                dbSQL.AddWithValue("@Id", instid_);
                // Only worklist rows and the facility name are read; instrument is not filled. A
                // null instid_ binds a null @Id, and w_instrument = NULL matches no row in SQL, so
                // the list comes back empty.
                return DbRecord.ReadAll<Workstation>(dbSQL.DtQuery("Select workstations.*, fname From workstations Left Join facilities On fid = w_facility Where w_instrument = @Id Order By w_name"));
            }
        }

        public ABList<Instrument> readAllInstruments()
        {
            using (var dbSQL = new MySqlClientProxy())
            {
                ABList<Instrument> list = new ABList<Instrument>();
                // Inner Join: only instruments with a device row are listed, sorted by device
                // name, each row filling both the instrument and its device.
                foreach (DataRow dr in dbSQL.DtQuery("Select * From instruments Join devices On dev_id = inst_devid Order By dev_name").Rows)
                {
                    Instrument inst = DbRecord.Read<Instrument>(dr);
                    DbRecord.Fill(inst.device, dr);
                    list.Add(inst);
                }
                return list;
            }
        }

        /// <summary>Writes the instrument row only (not its device).</summary>
        public bool writeInstrumentOnly(Instrument inst_)
        {
            using (var dbSQL = new MySqlClientProxy())
            {
                // A null inst_id inserts, and a positive Insert result counts as success;
                // otherwise the row is updated by inst_id. The device is never written here.
                if (!inst_.inst_id.Get().HasValue)
                    return DbRecord.Insert(dbSQL, "instruments", inst_, "inst_id") > 0;
                return DbRecord.Update(dbSQL, "instruments", inst_, "inst_id");
            }
        }

        /// <summary>Deletes the instrument, its codes and its device.</summary>
        public bool deleteInstrument(Instrument inst_)
        {
            using (var dbSQL = new MySqlClientProxy())
            {
                dbSQL.AddWithValue("@Id", inst_.inst_id.Get());
                dbSQL.AddWithValue("@Dev", inst_.inst_devid.Get());
                // The && runs the deletes in this order and stops at the first that reports false:
                // codes, then the instrument, then its device; later deletes are then not
                // attempted.
                return dbSQL.Delete("Delete From resultequate Where instid = @Id") && dbSQL.Delete("Delete From testequate Where instid = @Id")
                    && dbSQL.Delete("Delete From instruments Where inst_id = @Id") && dbSQL.Delete("Delete From devices Where dev_id = @Dev");
            }
        }

        public bool writeResultEquate(ResultEquate equate_)
        {
            // Only -1 from DbRecord.Save is treated as failure; the record's status and key decide
            // what Save does.
            using (var dbSQL = new MySqlClientProxy())
                return DbRecord.Save(dbSQL, "resultequate", equate_, "reid") != -1;
        }

        public bool writeTestEquate(TestEquate equate_)
        {
            using (var dbSQL = new MySqlClientProxy())
                return DbRecord.Save(dbSQL, "testequate", equate_, "teid") != -1;
        }

        /// <summary>Whether every result of the test is on some worklist (xwsres).</summary>
        public bool allTestResultsOnWorkstation(object tsid_)
        {
            // Counts the test's result links in xtsrs whose result is on no worklist; zero means
            // all are, and a test with no results also gives true. The Is Not Null filter matters:
            // a single null x_rsid in the subquery would make Not In unknown for every row, the
            // count zero and the answer always true. Example: results 5 and 6 with only 5 in
            // xwsres give a count of 1, so false.
            using (var dbSQL = new MySqlClientProxy())
                return dbSQL.GetScalarInt("Select Count(*) From xtsrs Where x_ts = " + dbSQL.SetAndAdd("@Ts", tsid_)
                    + " And x_rs Not In (Select x_rsid From xwsres Where x_rsid Is Not Null)") == 0;
        }

        private Instrument readInstrument(int? instid_)
        {
            using (var dbSQL = new MySqlClientProxy())
            {
                dbSQL.AddWithValue("@Id", instid_);
                // Left Join, unlike readAllInstruments, so an instrument without a device row
                // still reads with its device unset; null when the id matches nothing.
                DataTable dt = dbSQL.DtQuery("Select * From instruments Left Join devices On dev_id = inst_devid Where inst_id = @Id");
                if (dt.Rows.Count == 0) return null;
                Instrument inst = DbRecord.Read<Instrument>(dt.Rows[0]);
                DbRecord.Fill(inst.device, dt.Rows[0]);
                return inst;
            }
        }
    }

    /// <summary>Reads and writes users.</summary>
    public class UserHelper
    {
        public ABList<User> readUsersAll()
        {
            // Every user sorted by last then first name; Records.All binds a null @P that this
            // query does not use.
            return Records.All<User>("Select * From users Order By ULname, UFname");
        }

        /// <summary>A page of the users: limit_ rows from offset_.</summary>
        public ABList<User> readUsersAll(int limit_, int offset_)
        {
            // Both numbers are bound as parameters. Example: limit 20 with offset 40 gives users
            // 41 to 60 of the name order.
            using (var dbSQL = new MySqlClientProxy())
                return DbRecord.ReadAll<User>(dbSQL.DtQuery("Select * From users Order By ULname, UFname Limit " + dbSQL.SetAndAdd("@Limit", limit_) + " Offset " + dbSQL.SetAndAdd("@Offset", offset_)));
        }

        public User readUser(int? uid_)
        {
            // FirstOrDefault gives null when no row matches; a null uid binds a null @P, and UID =
            // NULL matches nothing in SQL.
            return Records.All<User>("Select * From users Where UID = @P", uid_).FirstOrDefault();
        }

        /// <summary>The user of the code (ucode); null when none.</summary>
        public User readUser(string code_)
        {
            return Records.All<User>("Select * From users Where ucode = @P", code_).FirstOrDefault();
        }

        /// <summary>"First Last" of the user; empty for an unknown id.</summary>
        public string readUserName(int? uid_)
        {
            User u = readUser(uid_);
            // Trim drops the joining space when a name part is empty: first name "F" with an empty
            // last name gives "F".
            return u == null ? string.Empty : (u.UFname.Get() + " " + u.ULname.Get()).Trim();
        }

        /// <summary>Whether the user is in the administrators' group (group 1, the one the seed's administrator has).</summary>
        public bool isAdministrator(int? uid_)
        {
            User u = readUser(uid_);
            // False for an unknown user as well as for a user in any other group.
            return u != null && u.ugroup.Get() == 1;
        }

        /// <summary>Inserts a user without an id, updates any other.</summary>
        public bool writeUser(User user_)
        {
            using (var dbSQL = new MySqlClientProxy())
            {
                // A null UID inserts, and a positive Insert result counts as success; otherwise
                // the row with that UID is updated.
                if (!user_.UID.Get().HasValue)
                    return DbRecord.Insert(dbSQL, "users", user_, "UID") > 0;
                return DbRecord.Update(dbSQL, "users", user_, "UID");
            }
        }
    }

    /// <summary>Reads and writes races and species (racestatic).</summary>
    public class RaceHelper
    {
        public ABList<RACE> readRaceAll()
        {
            // Races and species share racestatic; the sr_type value bound as @P picks which.
            return Records.All<RACE>("Select * From racestatic Where sr_type = @P Order By sr_code", (int)RaceType.Race);
        }

        public ABList<RACE> readSpeciesAll()
        {
            return Records.All<RACE>("Select * From racestatic Where sr_type = @P Order By sr_code", (int)RaceType.Species);
        }

        public bool readRaces(out DataTable races_)
        {
            // Columns are renamed Code and Description for display; the table is handed back even
            // when empty, and the result only tells whether it has rows.
            races_ = Records.Table("Select sr_idx, sr_code As Code, sr_desc As Description From racestatic Where sr_type = @P Order By sr_code", (int)RaceType.Race);
            return races_.Rows.Count > 0;
        }

        public bool readSpecies(out DataTable species_)
        {
            species_ = Records.Table("Select sr_idx, sr_code As Code, sr_desc As Description From racestatic Where sr_type = @P Order By sr_code", (int)RaceType.Species);
            return species_.Rows.Count > 0;
        }

        /// <summary>The description of the species; empty for none.</summary>
        public string readSpeciesByID(int? idx_)
        {
            RACE r = Records.All<RACE>("Select * From racestatic Where sr_idx = @P", idx_).FirstOrDefault();
            return r == null ? string.Empty : r.sr_desc.Get();
        }

        /// <summary>The species' id, null for an unknown code.</summary>
        public int? getSpeciesIdByCode(string code_)
        {
            // The code is bound and the type inlined as its integer, so a race with the same code
            // is not matched.
            RACE r = Records.All<RACE>("Select * From racestatic Where sr_code = @P And sr_type = " + (int)RaceType.Species, code_).FirstOrDefault();
            return r == null ? null : r.sr_idx.Get();
        }

        public bool codeExists(string code_)
        {
            // Matches races and species alike, so a code counts as existing if either uses it.
            return Records.All<RACE>("Select * From racestatic Where sr_code = @P", code_).Count > 0;
        }

        /// <summary>Whether a patient has the race or species.</summary>
        public bool isUsed(int idx_)
        {
            // The one bound value is compared with both the race and the species column; Limit 1
            // stops at the first patient found.
            return Records.Table("Select pt_mrn From patient Where pt_race = @P Or pt_species = @P Limit 1", idx_).Rows.Count > 0;
        }

        public bool saveRace(RACE race_)
        {
            // The type is set to Race whatever the record held, so the row is always stored as a
            // race.
            race_.sr_type = RaceType.Race;
            return Records.Save("racestatic", race_, "sr_idx");
        }

        public bool saveSpecies(RACE species_)
        {
            return Records.Save("racestatic", species_, "sr_idx");
        }
    }

    public class PhysicianHelper
    {
        public ABList<PHYSICIANS> readPhysiciansAll()
        {
            return Records.All<PHYSICIANS>("Select * From physicians Order By doc_lname, doc_fname");
        }

        /// <summary>Every physician, as readPhysiciansAll.</summary>
        public ABList<PHYSICIANS> readPhysician()
        {
            return readPhysiciansAll();
        }

        public PHYSICIANS readPhysician(int? docid_)
        {
            // Null when no physician has the id, including a null id, since doc_id = NULL matches
            // nothing.
            return Records.All<PHYSICIANS>("Select * From physicians Where doc_id = @P", docid_).FirstOrDefault();
        }
    }

    public class LocationsHelper
    {
        public ABList<LOCATIONS> readLocationsAll()
        {
            return Records.All<LOCATIONS>("Select * From locations Order By loc_name");
        }

        public bool locationExists(string code_)
        {
            // True when any row has the code, whatever its id, so a saved location's own code also
            // counts.
            return Records.All<LOCATIONS>("Select * From locations Where loc_code = @P", code_).Count > 0;
        }

        public bool saveLocation(LOCATIONS location_)
        {
            // Records.Save inserts when loc_id is null and updates otherwise.
            return Records.Save("locations", location_, "loc_id");
        }
    }

    public class FacilityHelper
    {
        public ABList<FACILITIES> readFacilitiesAll()
        {
            return Records.All<FACILITIES>("Select * From facilities Order By fcode");
        }

        public FACILITIES readFacility(string code_)
        {
            // Null when no facility has the code.
            return Records.All<FACILITIES>("Select * From facilities Where fcode = @P", code_).FirstOrDefault();
        }

        public bool saveFacility(FACILITIES facility_)
        {
            return Records.Save("facilities", facility_, "fid");
        }
    }

    public class InsuranceHelper
    {
        /// <summary>Whether a company of that name is there already.</summary>
        public bool insuranceExists(INSURANCE insurance_)
        {
            // Only the name is compared, so a saved company finds its own row.
            return Records.All<INSURANCE>("Select * From insurance Where ins_name = @P", insurance_.ins_name.Get()).Count > 0;
        }

        public bool saveInsurance(INSURANCE insurance_)
        {
            return Records.Save("insurance", insurance_, "ins_id");
        }
    }

    /// <summary>Bill types and their fee schedules.</summary>
    public class BillingHelper
    {
        /// <summary>What a fee schedule row prices (bs_itemtype).</summary>
        public enum BillItemType
        {
            None = 0, Test = 1, Panel = 2
        }

        public ABList<BillType> readBillTypeAll()
        {
            return Records.All<BillType>("Select * From billingtype Order By bt_code");
        }

        public bool writeBillType(BillType billType_)
        {
            return Records.Save("billingtype", billType_, "bt_id");
        }

        /// <summary>Whether a bill type has the code already.</summary>
        public bool isValidTypeCode(string code_)
        {
            // True when some bill type already has the code.
            return Records.All<BillType>("Select * From billingtype Where bt_code = @P", code_).Count > 0;
        }

        public ABList<FeeSchedule> readFeeSchedule4BillType(int billType_)
        {
            return Records.All<FeeSchedule>("Select * From billschedule Where bs_billtype = @P", billType_);
        }

        public bool writeFeeSchedules(ABList<FeeSchedule> schedules_)
        {
            // All stops at the first failed save: schedules before it stay written and later ones
            // are not tried. An empty list gives true.
            return schedules_.All(s => Records.Save("billschedule", s, "bs_id"));
        }
    }

    public class ContainerHelper
    {
        public ABList<CONTAINERS> readContainersAll()
        {
            return Records.All<CONTAINERS>("Select * From containerstatic Order By cs_code");
        }

        public ABList<CONTAINERS> ReadAllContainers()
        {
            return readContainersAll();
        }

        public CONTAINERS readContainerByID(int? id_)
        {
            return Records.All<CONTAINERS>("Select * From containerstatic Where cs_id = @P", id_).FirstOrDefault();
        }

        public DataTable readDTContainersAll()
        {
            return Records.Table("Select * From containerstatic Order By cs_code", null);
        }

        public ABList<SampleTypes> readSampleTypesAll()
        {
            return Records.All<SampleTypes>("Select * From sampletype Order By st_code");
        }

        public SampleTypes readSampleType(int? idx_)
        {
            return Records.All<SampleTypes>("Select * From sampletype Where st_idx = @P", idx_).FirstOrDefault();
        }
    }

    public class VisitHelper
    {
        public List<VisitType> readVisitTypes()
        {
            return Records.Table("Select * From visittypestatic Order By vt_id", null).ConvertToList<VisitType>();
        }
    }

    /// <summary>Panels and the tests they order (xpantotest).</summary>
    public class PanelHelper
    {
        public bool panelExist(string code_)
        {
            return Records.All<PANELS>("Select * From panels Where pan_code = @P", code_).Count > 0;
        }

        public PANELSALL readPanelsAll()
        {
            PANELSALL all = new PANELSALL();
            // One query for the panels, then one per panel for its tests, joined to teststatic for
            // code and name.
            all.panels = Records.All<PANELS>("Select * From panels Order By pan_code");
            foreach (PANELS p in all.panels)
                p.testlist = Records.All<PANELTESTS>("Select ts_id, ts_code, ts_name From xpantotest Join teststatic On ts_id = x_testid Where x_panid = @P", p.pan_id.Get());
            return all;
        }

        /// <summary>Writes each changed panel and rewrites its test list.</summary>
        public bool writePanelsAll(PANELSALL all_)
        {
            using (var dbSQL = new MySqlClientProxy())
            {
                // Iterates over a copy because deleted panels are removed from all_.panels inside
                // the loop.
                foreach (PANELS p in all_.panels.ToList())
                {
                    // Delete is folded into Deleted because Records.Save keeps only Deleted and
                    // turns every other status into New or Modified.
                    bool deleted = p.status == eStatus.Deleted || p.status == eStatus.Delete;
                    // A panel is handled when it is deleted, itself changed, or any of its tests
                    // changed; otherwise it is skipped.
                    bool changed = deleted || p.status != eStatus.Unchanged || p.testlist.Any(t => t.status != eStatus.Unchanged);
                    if (!changed) continue;
                    if (deleted) p.status = eStatus.Deleted;
                    // The panel row is saved, on its own connection, only when its status changed;
                    // a failed save stops the whole write with false while earlier panels stay
                    // written. For a new panel the links below use the pan_id the save leaves.
                    if (p.status != eStatus.Unchanged && !Records.Save("panels", p, "pan_id")) return false;
                    dbSQL.ClearParameters();
                    // Links are always rewritten in full: all of the panel's xpantotest rows are
                    // deleted here, then one is inserted per remaining test.
                    dbSQL.Delete("Delete From xpantotest Where x_panid = " + dbSQL.SetAndAdd("@Pan", p.pan_id.Get()));
                    // A deleted panel keeps no links and leaves the list.
                    if (deleted)
                    {
                        all_.panels.Remove(p);
                        continue;
                    }
                    // Tests marked Deleted or Delete are dropped before inserting; every other
                    // test, whatever its status, gets a link row and is marked Unchanged.
                    p.testlist.RemoveAll(t => t.status == eStatus.Deleted || t.status == eStatus.Delete);
                    foreach (PANELTESTS t in p.testlist)
                    {
                        dbSQL.ClearParameters();
                        dbSQL.Insert("Insert Into xpantotest (x_panid, x_testid) Values (" + dbSQL.SetAndAdd("@Pan", p.pan_id.Get()) + ", " + dbSQL.SetAndAdd("@Ts", t.ts_id.Get()) + ")");
                        t.status = eStatus.Unchanged;
                    }
                }
                return true;
            }
        }
    }

    /// <summary>Screen field defaults (defaults).</summary>
    public class defaultHelper
    {
        /// <summary>The defaults a query on the defaults table gives.</summary>
        public ABList<DEFAULTS> readDefaults(string query_)
        {
            // The query text runs as given with a null @P bound, and its rows are mapped onto
            // DEFAULTS.
            return Records.All<DEFAULTS>(query_);
        }

        /// <summary>The defaults of a screen part (def_ptype "patient", "visit", "sample" ...).</summary>
        public ABList<DEFAULTS> readDefaultsAll(string group_)
        {
            return Records.All<DEFAULTS>("Select * From defaults Where def_ptype = @P Order By def_order", group_);
        }

        public bool writeDefault(DEFAULTS default_)
        {
            return Records.Save("defaults", default_, "def_id");
        }
    }

    /// <summary>The field defaults of the order entry screens, by part, read once and on refreshDefaults.</summary>
    public class Defaults
    {
        /// <summary>One field's default value and rules.</summary>
        public class fields
        {
            public string fieldname;
            public string fieldtype;
            public string value;
            public string labeltext;
            public string errortext;
            public bool required;
            public bool visable;
            public int taborder;
        }

        /// <summary>
        /// Created on first use of Instance; the private constructor loads all three lists then.
        /// </summary>
        public static Defaults Instance { get; } = new Defaults();

        /// <summary>
        /// Replaced, not cleared, on each refresh, so a list a caller already holds keeps the old
        /// entries.
        /// </summary>
        public List<fields> patientDefaults = new List<fields>();
        public List<fields> visitDefaults = new List<fields>();
        public List<fields> sampleDefaults = new List<fields>();

        private Defaults()
        {
            refreshDefaults();
        }

        /// <summary>
        /// The three parts are read one after another. An exception is logged and ends the refresh,
        /// so parts assigned before it hold new data and the rest keep their previous lists, empty
        /// on the first load.
        /// </summary>
        public void refreshDefaults()
        {
            try
            {
                defaultHelper dh = new defaultHelper();
                patientDefaults = dh.readDefaultsAll("patient").Select(toFields).ToList();
                visitDefaults = dh.readDefaultsAll("visit").Select(toFields).ToList();
                sampleDefaults = dh.readDefaultsAll("sample").Select(toFields).ToList();
            }
            catch (Exception ex)
            {
                xLogger.Instance.logEvnt(xLogger.ErrorType.Database, "refreshDefaults", ex.Message);
            }
        }

        /// <summary>
        /// fieldtype is def_type as text, an empty string when it is null; taborder is def_order,
        /// or 0 when null.
        /// </summary>
        private static fields toFields(DEFAULTS d)
        {
            return new fields
            {
                fieldname = d.def_field.Get(), fieldtype = Convert.ToString(d.def_type.Get()), value = d.def_value.Get(), labeltext = d.def_labeltext.Get(),
                errortext = d.def_errortext.Get(), required = d.def_required.Get(), visable = d.def_visable.Get(), taborder = d.def_order.Get() ?? 0
            };
        }
    }

    /// <summary>The system settings (sysparms) by key; the SYS* members are the keys.</summary>
    public class SysParms
    {
        /// <summary>
        /// Created on first use; sysparms is not read until the first getParms or refreshParms.
        /// </summary>
        public static SysParms Instance { get; } = new SysParms();

        /// <summary>
        /// These are the sys_key values to pass to getParms; the fields are public and writable, so
        /// changing one changes the key every later lookup uses.
        /// </summary>
        public string SYSdateformat = "DateFormat";
        public string SYStimeformat = "TimeFormat";
        public string SYSBackupCheck = "BackupCheck";
        public string SYSDefaultPO = "DefaultPO";
        public string SYSCollectAll = "CollectAll";
        public string SYSRequired = "Required";
        public string SYSSelected = "Selected";
        public string SYSUseVisit = "UseVisit";
        public string SYSUsePM = "UsePM";
        public string SYSUseRefRng = "UseRefRng";
        public string SysMedCarryForward = "MedForward";
        public string SysRequireMed = "MedRequire";
        public string SysScreenConsistency = "Consitentonscreen";
        public string SysReportReview = "ReportReview";
        public string SysPmAlways = "PmAlways";
        public string SysResRequired = "ResRequired";

        /// <summary>
        /// Cached rows of sysparms, null until first loaded and then replaced whole by each
        /// refresh.
        /// </summary>
        private List<Parms> m_Parms;

        private SysParms()
        {
        }

        /// <summary>The setting of the key (of the facility, else the common one); null when there is none.</summary>
        public Parms getParms(string key_)
        {
            // Loads the cache on the first call.
            if (m_Parms == null) refreshParms();
            int? facility = GlobalData.Instance.Facility;
            // Prefers a row for the current facility, else takes the first row with the key
            // whatever its facility. Example: with rows (K, facility 2) and (K, null) and current
            // facility 2, the first is chosen; with facility 3, whichever K row comes first in the
            // cache. When the current facility is null, the first search already matches a row
            // whose facility is null.
            return m_Parms.Find(p => p.sys_key.Get() == key_ && p.facility.Get() == facility)
                ?? m_Parms.Find(p => p.sys_key.Get() == key_);
        }

        public void refreshParms()
        {
            m_Parms = Records.All<Parms>("Select * From sysparms").ToList();
        }

        /// <summary>Writes the setting (a new one is inserted) and reads the settings again.</summary>
        public bool updateParms(Parms parms_)
        {
            if (parms_.status == eStatus.Unchanged) parms_.status = eStatus.Modified;
            bool ok = Records.Save("sysparms", parms_, "sys_id");
            // The cache is reloaded even when the save failed, so it always reflects the table.
            refreshParms();
            return ok;
        }
    }

    /// <summary>Groups of named settings (paramsys: type, key, value).</summary>
    public class ParamSysHelper
    {
        /// <summary>The keys and values of the group.</summary>
        public xParamDictionary readParamSys(string type_)
        {
            xParamDictionary dict = new xParamDictionary();
            // Column names are backtick-quoted so they are read as identifiers; a key repeated in
            // the group keeps its last row's value.
            foreach (DataRow dr in Records.Table("Select `key`, `value` From paramsys Where `type` = @P", type_).Rows)
                dict[dr["key"].ToString()] = dr["value"].ToString();
            return dict;
        }

        public void addOrUpdateParamSys(xParamDictionary dict_, string key_, string value_)
        {
            // Changes the dictionary in memory only; nothing is written until
            // updateOrInsertParamSys.
            dict_[key_] = value_;
        }

        /// <summary>A flag or number kept as its text ("True", "12").</summary>
        public void addOrUpdateParamSys(xParamDictionary dict_, string key_, object value_)
        {
            // Convert.ToString gives "True" or "False" for a bool and an empty string for null.
            dict_[key_] = Convert.ToString(value_);
        }

        /// <summary>Writes every key of the dictionary into the group, updating the keys that are there.</summary>
        public bool updateOrInsertParamSys(xParamDictionary dict_, string type_)
        {
            using (var dbSQL = new MySqlClientProxy())
            {
                bool ok = true;
                // Each key is counted first, then updated with a new lastmodified or inserted. A
                // failure does not stop the loop: ok is and-ed with each result, so one failed key
                // makes the answer false while the rest are still written. Keys of the group not
                // in the dictionary are left alone.
                foreach (var kv in dict_)
                {
                    dbSQL.ClearParameters();
                    dbSQL.AddWithValue("@Type", type_);
                    dbSQL.AddWithValue("@Key", kv.Key);
                    dbSQL.AddWithValue("@Value", kv.Value);
                    if (dbSQL.GetScalarInt("Select Count(*) From paramsys Where `type` = @Type And `key` = @Key") > 0)
                        ok &= dbSQL.Update("Update paramsys Set `value` = @Value, lastmodified = Now() Where `type` = @Type And `key` = @Key");
                    else
                        ok &= dbSQL.Insert("Insert Into paramsys (`type`, `key`, `value`, lastmodified) Values (@Type, @Key, @Value, Now())") > 0;
                }
                return ok;
            }
        }

        /// <summary>Whether the drug screen reports are set up (report_type drugscreen).</summary>
        public bool hasDrugScreen()
        {
            return readParamSys("report_type").ParamBool("drugscreen");
        }

        /// <summary>Whether pain management is in use (the UsePM setting).</summary>
        public bool hasPainManagement()
        {
            // False when the setting is missing as well as when its sys_bool is false.
            Parms p = SysParms.Instance.getParms(SysParms.Instance.SYSUsePM);
            return p != null && p.sys_bool.Get();
        }
    }

    /// <summary>Plain reads and saves of one table's records, values bound as @P.</summary>
    internal static class Records
    {
        public static DataTable Table(string query_, object value_)
        {
            using (var dbSQL = new MySqlClientProxy())
            {
                // value_ is bound as @P whether or not the query uses it; the connection is closed
                // once the table has been read.
                dbSQL.AddWithValue("@P", value_);
                return dbSQL.DtQuery(query_);
            }
        }

        public static ABList<T> All<T>(string query_, object value_ = null) where T : new()
        {
            return DbRecord.ReadAll<T>(Table(query_, value_));
        }

        /// <summary>Inserts a record whose key is not set, deletes a Deleted one and updates any other.</summary>
        public static bool Save(string table_, LabRecord record_, string key_)
        {
            using (var dbSQL = new MySqlClientProxy())
            {
                // A Deleted record stays Deleted; any other status becomes New when the key column
                // is null and Modified otherwise, so Unchanged records are written too. Only -1
                // from DbRecord.Save counts as failure.
                if (record_.status != eStatus.Deleted)
                    record_.status = DbRecord.Value(record_, key_) == null ? eStatus.New : eStatus.Modified;
                return DbRecord.Save(dbSQL, table_, record_, key_) != -1;
            }
        }
    }
    #endregion
}
