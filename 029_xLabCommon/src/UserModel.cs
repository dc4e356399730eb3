using System;
using System.Collections.Generic;
using System.Data;
using prineTia.Connector.ClientSocket;
using prineTia.Framework;
using xLab.Enums;
using static WebPortal.Types.WebPortalUser;

namespace xLab.Common
{
	public class ePermission
	{
		public const string Administrator = "0";
		public const string PowerUser = "1";
		public const string StandardUser = "2";
	}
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
	    public string Password { get; set; } = string.Empty;
        public string FacilityName { get; set; } = string.Empty;
        public string FullName { get { return UFname + ", " + ULname + " "; } }
        public eACL acl { get; set; } = eACL.None;
        public List<MenuGroupDto> Menues = new List<MenuGroupDto>();
        public List<UserToFacility> userToFacility { get; set; } = new List<UserToFacility>();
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
            var perms_ = dr.ToInt("Permissions");
            dto_.Permissions = PermissionList.FromAcl(perms_.Value);
            dto_.wplogin = dr.ToDbString("wplogin");
            dto_.allow_autoadd  = dr.ToBool("allow_autoadd");
            model_.Dto = dto_;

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
			if (model_.Dto.UPassword != null && model_.Dto.UPassword.Length == 48)
				model_.Dto.Password = Crypto.DecryptStringAES(model_.Dto.UPassword, "<aes-passphrase>");
			else
				model_.Dto.Password = model_.Dto.UPassword;
			model_.lDto.Add(model_.Dto);
		}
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
        public static List<UserDto> Persistent = new List<UserDto>();
        public UserDto Dto { get; set; }
        public List<UserDto> lDto { get; set; } = new List<UserDto>();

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
            using (var dbSQL = new MySqlClient.MySqlClientProxy())
            {
                var model = new UserModel();
                foreach (DataRow dr in dbSQL.DtQuery("Select * From users Order By ucode").Rows)
                    model.Init(dr);
                return fAll_ ? model.lDto : model.lDto.FindAll(u => !u.uDNU);
            }
        }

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

        public static string ReadUserCode(int? uid_) => FromId(uid_)?.ucode ?? string.Empty;

        /// <summary>A super user (permission Administrator) works across all facilities.</summary>
        public static bool IsSuperUser(int? uid_) => FromId(uid_)?.UPermission == ePermission.Administrator;
    }
}
