/*
 * Loads users from the users table into UserDto objects, together with their usertofacility links
 * and, for a single user, the menu entries of the user's group. It also writes users back
 * according to their Status. Init maps one row, derives FacilityName and the readable Password,
 * and appends the result to lDto; InitGroup then fills the menus of that same Dto, so it must run
 * after Init. ReadPersistent fills the static Persistent list, which FromId searches before it
 * queries the database. MakeCbOptions turns user lists into combo box options with sentinel
 * entries.
 */
using System;
using System.Collections.Generic;
using System.Data;
using prineTia.Connector.ClientSocket;
using prineTia.Framework;
using xLab.Enums;
using static WebPortal.Types.WebPortalUser;
using xWidgets;

namespace xLab.Common
{
	/// <summary>
	/// Levels are stored as text in UPermission and compared as strings, so the text "0" marks an
	/// administrator.
	/// </summary>
	public class ePermission
	{
		public const string Administrator = "0";
		public const string PowerUser = "1";
		public const string StandardUser = "2";
	}
	/// <summary>
	/// Status starts as New, so a Dto built in code is inserted by InsertOrUpdate, while Init sets
	/// Existing on rows it reads.
	/// </summary>
	public class UserDto
	{
        public int? UID { get; set; } = null;
		public string UFname { get; set; } = string.Empty;
		public string ULname { get; set; } = string.Empty;
		public string ULogin { get; set; } = string.Empty;
		public string UPassword { get; set; } = string.Empty;
		public string UPermission { get; set; } = string.Empty;		
        public int? UType { get; set; } = null;
		public string USignPass { get; set; } = string.Empty;
		public string USignature { get; set; } = string.Empty;
		public string ucode { get; set; } = string.Empty;
		public int? ugroup { get; set; } = null;
		public int? ustartup { get; set; } = null;
		public string clientUid { get; set; } = string.Empty;
        public eStatus Status { get; set; } = eStatus.New;
		public DateTime lastmodified { get; set; } = DateTime.MinValue;
        public bool allow_autoadd { get; set; } = false;
        public int? facility { get; set; } = null;
        public bool uDNU { get; set; } = false;
        public PermissionList Permissions { get; set; } = new PermissionList();
		public string wplogin { get; set; }
	    /// <summary>
	    /// Init fills this readable form from UPassword, and InsertOrUpdate writes this value, not
	    /// UPassword, into the UPassword column.
	    /// </summary>
	    public string Password { get; set; } = string.Empty;
        public string FacilityName { get; set; } = string.Empty;
        /// <summary>
        /// Joins the names with a comma and leaves a trailing space: "A" and "B" give "A, B ".
        /// </summary>
        public string FullName { get { return UFname + ", " + ULname + " "; } }
        public WebPortal.Types.WebPortalUser.eACL acl { get; set; }
        public List<MenuGroupDto> Menues = new List<MenuGroupDto>();
        public List<UserToFacility> userToFacility { get; set; } = new List<UserToFacility>();
        /// <summary>
        /// The sentinel entries use negative UIDs from -1 to -4. Each is one shared static
        /// instance, so any change made to it is seen by every user of it.
        /// </summary>
        public static UserDto Select = new UserDto { UID = -2, ucode = BsModel.BSModel.FromType(eBsAdditions.Select), ULname = "Select User", facility = -1 };
        public static UserDto New = new UserDto { UID = -1, ucode = BsModel.BSModel.FromType(eBsAdditions.New), ULname = "New User", facility = -1 };
        public static UserDto Default = new UserDto { UID = -3, ucode = BsModel.BSModel.FromType(eBsAdditions.Default), ULname = "Default User", facility = -1 };
        public static UserDto None = new UserDto { UID = -4, ucode = BsModel.BSModel.FromType(eBsAdditions.None), ULname = "", facility = -1 };
    }
    public class MenuGroupDto
    {
        public int? x_id { get; set; }
        public int? x_grp { get; set; }
        public int? x_menu { get; set; }
        public eStatus Status { get; set; }
    }
    public class UserToFacility
    {
        public int? idx { get; set; }
        public int? userid { get; set; }
        public int? facility { get; set; }
        public eStatus Status { get; set; } = eStatus.New;
    }
    public static class UserModelExtensions
    {
		/// <summary>
		/// Makes the new Dto both the model's Dto and a new entry in lDto, so repeated calls
		/// collect every row while Dto holds the last one.
		/// </summary>
		public static void Init(this UserModel model_, DataRow dr)
		{
            var dto_ = new UserDto()
			{
				UID = dr.ToInt("UID"),
				UFname = dr.ToDbString("UFname"),
				ULname = dr.ToDbString("ULname"),
				ULogin = dr.ToDbString("ULogin"),
				UPassword = dr.ToDbString("UPassword"),
				UPermission = dr.ToDbString("UPermission"),
				UType = dr.ToInt("UType"),
				USignPass = dr.ToDbString("USignPass"),
				USignature = dr.ToDbString("USignature"),
				ucode = dr.ToDbString("ucode"),
				ugroup = dr.ToInt("ugroup"),
				ustartup = dr.ToInt("ustartup"),
				clientUid = dr.ToDbString("clientUid"),
				lastmodified = dr.DbToDateTime("lastmodified"),
				facility = dr.ToInt("facility"),
                uDNU = dr.ToBool("uDNU"),
                Status = eStatus.Existing
            };
            // If ToInt yields null for Permissions, .Value throws InvalidOperationException and
            // the whole read fails.
            var perms_ = dr.ToInt("Permissions");
            dto_.Permissions = PermissionList.FromAcl(perms_.Value);
            dto_.wplogin = dr.ToDbString("wplogin");
            dto_.allow_autoadd  = dr.ToBool("allow_autoadd");
            model_.Dto = dto_;

            // A null facility gives "None". Values below 1 are sentinels: -5 gives "All", and any
            // other value, such as -4 or 0, gives "None". A positive id is resolved to a name
            // through FacilityModel.
            if (!dr.ToInt("facility").HasValue)
                model_.Dto.FacilityName = "None";
            else if (dr.ToInt("facility") < 1)
            {
                switch (dr.ToInt("facility"))
                {
                    case -5:
                        {
                            model_.Dto.FacilityName = "All";
                            break;
                        }
                    case -4:
                        {
                            model_.Dto.FacilityName = "None";
                            break;
                        }
                    default:
                        {
                            model_.Dto.FacilityName = "None";
                            break;
                        }
                }
            }
            else
                model_.Dto.FacilityName = FacilityModel.FromId(dr.ToInt("facility")).fname;
			// A stored value of exactly 48 characters is treated as encrypted and decrypted; any
			// other length, empty included, is used as it stands.
			if (model_.Dto.UPassword != null && model_.Dto.UPassword.Length == 48)
				model_.Dto.Password = Crypto.DecryptStringAES(model_.Dto.UPassword, "<aes-passphrase>");
			else
				model_.Dto.Password = model_.Dto.UPassword;
			model_.lDto.Add(model_.Dto);
		}
        /// <summary>
        /// Appends the group's rows to the Dto that Init set. If Init has not run, Dto is null and
        /// this throws; a second call adds the same rows again.
        /// </summary>
        public static void InitGroup(this UserModel model_, DataTable dt_)
        {
            foreach (DataRow row_ in dt_.Rows)
            {
                model_.Dto.Menues.Add(new MenuGroupDto
                {
                    x_id = row_.ToInt("x_id"),
                    x_grp = row_.ToInt("x_grp"),
                    x_menu = row_.ToInt("x_menu"),
                    Status = eStatus.Existing
                });
            }
        }
    }

    /// <summary>
    /// Cache of the users (table users) with their login, password and facility.
    /// </summary>
    public class UserModel
    {
        /// <summary>
        /// A static cache used by FromId, and through it by ReadUserCode and IsSuperUser. It stays
        /// empty until ReadPersistent runs and is then replaced whole, not merged.
        /// </summary>
        public static List<UserDto> Persistent = new List<UserDto>();
        public UserDto Dto { get; set; }
        public List<UserDto> lDto { get; set; } = new List<UserDto>();

        /// <summary>
        /// Loads all users, including those marked do not use. On failure it logs the error and
        /// returns the previous cache unchanged.
        /// </summary>
        public static List<UserDto> ReadPersistent()
        {
            try
            {
                Persistent = ReadUsers(true);
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "UserModel-Persistent", ex.Message);
            }
            return Persistent;
        }

        /// <summary>Every user; without fAll_ those marked "do not use" (uDNU) are left out.</summary>
        public static List<UserDto> ReadUsers(bool fAll_)
        {
            // There is no catch here, so database errors reach the caller. The users must be
            // loaded into lDto before the links are read, because each link is attached by
            // searching that list.
            using (var dbSQL = new MySqlClient.MySqlClientProxy())
            {
                var model = new UserModel();
                foreach (DataRow dr in dbSQL.DtQuery("Select * From users Order By ucode").Rows)
                    model.Init(dr);
                foreach (DataRow dr in dbSQL.DtQuery("Select * From usertofacility").Rows)
                    model.lDto.Find(u => u.UID == dr.ToInt("userid"))?.userToFacility.Add(new UserToFacility { idx = dr.ToInt("idx"), userid = dr.ToInt("userid"), facility = dr.ToInt("facility"), Status = eStatus.Existing });
                return fAll_ ? model.lDto : model.lDto.FindAll(u => !u.uDNU);
            }
        }

        /// <summary>
        /// A cache miss queries the database every time, and the user read that way is not added to
        /// Persistent.
        /// </summary>
        public static UserDto FromId(int? uid_) => Persistent.Find(u => u.UID == uid_) ?? ReadUser(uid_);

        /// <summary>The user row of the id, with the menu entries of its group; null when none.</summary>
        public static UserDto ReadUser(int? uid_)
        {
            using (var dbSQL = new MySqlClient.MySqlClientProxy())
            {
                dbSQL.ClearParameters();
                return Read(dbSQL, dbSQL.DtQuery("Select * From users Where UID = " + dbSQL.SetAndAdd("@Uid", uid_, dbSQL)));
            }
        }

        /// <summary>The user of the code (ucode); null when none.</summary>
        public static UserDto ReadUser(string code_)
        {
            using (var dbSQL = new MySqlClient.MySqlClientProxy())
            {
                dbSQL.ClearParameters();
                return Read(dbSQL, dbSQL.DtQuery("Select * From users Where ucode = " + dbSQL.SetAndAdd("@Code", code_, dbSQL)));
            }
        }

        private static UserDto Read(MySqlClient.MySqlClientProxy dbSQL, DataTable dt_)
        {
            if (dt_.Rows.Count == 0) return null;
            var model = new UserModel();
            model.Init(dt_.Rows[0]);
            dbSQL.ClearParameters();
            model.InitGroup(dbSQL.DtQuery("Select * From xgrptomenu Where x_grp = " + dbSQL.SetAndAdd("@Group", model.Dto.ugroup, dbSQL)));
            return model.Dto;
        }

        /// <summary>
        /// Writes the user by its Status: a new one is inserted (its UID set), another one updated,
        /// a deleted one removed with its facility links; then the facility links (usertofacility)
        /// by theirs. The password is stored as entered.
        /// </summary>
        public static bool InsertOrUpdate(UserDto dto_)
        {
            try
            {
                using (var dbSQL = new MySqlClient.MySqlClientProxy())
                {
                    dbSQL.ClearParameters();
                    // The link rows are deleted before the user row, and the second Delete runs
                    // only when the first returns true. It reuses the @Uid binding added for the
                    // first, so nothing may clear parameters between the two.
                    if (dto_.Status == eStatus.Deleted)
                        return dbSQL.Delete("Delete From usertofacility Where userid = " + dbSQL.SetAndAdd("@Uid", dto_.UID, dbSQL)) && dbSQL.Delete("Delete From users Where UID = @Uid");
                    // One SET clause serves both statements by prefixing "Insert Into" or
                    // "Update", and lastmodified takes the database clock through Now().
                    string sQuery = " users Set ucode = " + dbSQL.SetAndAdd("@Code", dto_.ucode, dbSQL)
                        + ", UFname = " + dbSQL.SetAndAdd("@Fname", dto_.UFname, dbSQL)
                        + ", ULname = " + dbSQL.SetAndAdd("@Lname", dto_.ULname, dbSQL)
                        + ", ULogin = " + dbSQL.SetAndAdd("@Login", dto_.ULogin, dbSQL)
                        + ", UPassword = " + dbSQL.SetAndAdd("@Password", dto_.Password, dbSQL)
                        + ", UPermission = " + dbSQL.SetAndAdd("@Permission", dto_.UPermission, dbSQL)
                        + ", ugroup = " + dbSQL.SetAndAdd("@Group", dto_.ugroup, dbSQL)
                        + ", ustartup = " + dbSQL.SetAndAdd("@Startup", dto_.ustartup, dbSQL)
                        + ", facility = " + dbSQL.SetAndAdd("@Facility", dto_.facility, dbSQL)
                        + ", uDNU = " + dbSQL.SetAndAdd("@Dnu", dto_.uDNU, dbSQL)
                        + ", Permissions = " + dbSQL.SetAndAdd("@Permissions", dto_.Permissions.Serialize(), dbSQL)
                        + ", lastmodified = Now()";
                    // Insert returns the new UID; a value below 1 returns false and leaves Status
                    // as New. Every other status that reaches this point, Existing included, runs
                    // the UPDATE instead.
                    if (dto_.Status == eStatus.New)
                    {
                        dto_.UID = dbSQL.Insert("Insert Into" + sQuery);
                        if (dto_.UID < 1) return false;
                    }
                    else if (!dbSQL.Update("Update" + sQuery + " Where UID = " + dbSQL.SetAndAdd("@Uid", dto_.UID, dbSQL)))
                        return false;
                    dto_.Status = eStatus.Existing;

                    // The loop runs over a copy because deleted links are removed from the list
                    // inside it. Parameters are cleared on each pass because the user write left
                    // @Uid and @Facility bound. New links are inserted under the user's UID, which
                    // a just-inserted user only has at this point. Links with other statuses only
                    // get userid and Existing set locally, and the return value reflects only the
                    // users row.
                    foreach (var utf in dto_.userToFacility.ToArray())
                    {
                        dbSQL.ClearParameters();
                        if (utf.Status == eStatus.New)
                            utf.idx = dbSQL.Insert("Insert Into usertofacility Set userid = " + dbSQL.SetAndAdd("@Uid", dto_.UID, dbSQL) + ", facility = " + dbSQL.SetAndAdd("@Facility", utf.facility, dbSQL));
                        else if (utf.Status == eStatus.Deleted)
                        {
                            dbSQL.Delete("Delete From usertofacility Where idx = " + dbSQL.SetAndAdd("@Idx", utf.idx, dbSQL));
                            dto_.userToFacility.Remove(utf);
                        }
                        utf.userid = dto_.UID;
                        utf.Status = eStatus.Existing;
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                // An exception thrown after the users row was written is also logged and returns
                // false.
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "UserModel-InsertOrUpdate", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// The users as combo box options (value UID); with no opts, Select is the only extra
        /// entry; without fAll_ those marked "do not use" are left out.
        /// </summary>
        public static ExCb MakeCbOptions(int? facility, string DisplayMember = "", string DropDownColumns = "", string DropDownColumnsHeaders = "", List<UserDto> opts = null, bool fAll_ = true)
        {
            // Without opts, Select (UID -2) is the only extra entry and Opts becomes [-2]; an
            // extra entry with a null UID makes .Value throw.
            if (opts == null) opts = new List<UserDto> { UserDto.Select };
            ExCb Cb = new ExCb
            {
                FacilityId = null,
                DisplayMember = string.IsNullOrEmpty(DisplayMember) ? "FullName" : DisplayMember,
                ValueMember = "UID",
                DropDownColumns = string.IsNullOrEmpty(DropDownColumns) ? "ucode,FullName" : DropDownColumns,
                DropDownColumnsHeaders = string.IsNullOrEmpty(DropDownColumnsHeaders) ? "Code\r\nName" : DropDownColumnsHeaders,
                FacilityCol = string.Empty,
                Opts = opts.ConvertAll(u => u.UID.Value),
                Bs = ModelBs.MakeBs<UserDto>(ReadUsers(fAll_), opts)
            };
            return Cb;
        }

        /// <summary>
        /// The users of a facility (all users when facility is null) as combo box options with
        /// Select, listed by code and name with includeNames, else by code.
        /// </summary>
        public static ExCb MakeCbOptions(int? facility = null, bool includeNames = false)
        {
            // With includeNames false, this passes "ucode" and "Code" so only codes are shown.
            // With true, it passes empty strings, which the other overload replaces with FullName
            // and the code and name columns.
            ExCb cb = MakeCbOptions(facility, includeNames ? "" : "ucode", includeNames ? "" : "ucode", includeNames ? "" : "Code");
            // For a facility, the list is rebuilt from all users, do-not-use ones included. It
            // keeps users whose own facility matches or who hold a link to that facility.
            if (facility != null)
                cb.Bs = ModelBs.MakeBs<UserDto>(ReadUsers(true).FindAll(u => u.facility == facility || u.userToFacility.Exists(f => f.facility == facility)), new List<UserDto> { UserDto.Select });
            return cb;
        }

        /// <summary>
        /// Returns an empty string when the user is found neither in the cache nor in the database.
        /// </summary>
        public static string ReadUserCode(int? uid_) => FromId(uid_)?.ucode ?? string.Empty;

        /// <summary>A super user (permission Administrator) works across all facilities.</summary>
        public static bool IsSuperUser(int? uid_) => FromId(uid_)?.UPermission == ePermission.Administrator;
    }
}
