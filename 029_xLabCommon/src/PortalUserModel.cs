/*
 * Maps portal login users between the user table of a client's MySQL database and WebPortalUser
 * objects, and creates default users for sales reps, locations and physicians. Each database
 * method opens its own Share connection for the given client id, binds parameters, runs one or
 * more statements and turns any exception into a null, false or -1 result. Permissions travel as
 * one integer column: FromAcl expands it into one Permission per eACL flag on read, and Serialize
 * ORs the enabled ones back on write. Objects carry a Status: rows from Read come back Updated,
 * and the save methods write only New objects (insert) or Dirty ones (update), then mark them
 * Updated. The GetOrAdd methods look a user up by code through ReadbyCode and insert a new one
 * through InsertWebUser only when that lookup returns null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using prineTia.Framework;
using Share = MySqlClient.MySqlClientProxy;
using xLab.Types;
using xLab.Enums;

using WebPortal.Types;
namespace xLab.Common
{
    /// <summary>Local constants to for server Session dictionary keys</summary>
    public class eActionName
    {
        /// <summary>
        /// These are plain string constants. The creation methods below store InBox as the
        /// action_name of every user they build.
        /// </summary>
        public const string Orders = "Orders";
        public const string Collections = "Collections";
        public const string InBox = "InBox";
        public const string Dashboard = "Dashboard";
        public const string Admin = "Admin";
        public const string Logout = "Logout";
        public const string AdminUsers = "AdminUsers";
        public const string AdminPhysicians = "AdminPhysicians";
        public const string AdminSystemSettings = "AdminSystemSettings";
    }

    /// <summary>
    /// Holds one row of the user table. Status records whether the save methods must insert it
    /// (New), update it (Dirty) or leave it alone (Updated).
    /// </summary>
    public class WebPortalUser
    {
        /// <summary>
        /// Holds one eACL flag and its enum name. Enabled tells whether that flag is set in the
        /// user's stored permission mask.
        /// </summary>
        public class Permission
        {
            public eACL Acl { get; set; }
            public string Name { get; set; }
            public bool Enabled { get; set; }
        }

        /// <summary>
        /// Holds the expanded form of the permissions column. FromAcl builds it from the stored
        /// int, and Serialize turns it back into that int.
        /// </summary>
        public class PermissionList : List<Permission>
        {
            /// <summary>
            /// ORs together the flags of the enabled entries. An empty list, or one with nothing
            /// enabled, gives (int)eACL.None.
            /// </summary>
            public int Serialize()
            {
                eACL acl = eACL.None;
                foreach (Permission p in this)
                {
                    if (p.Enabled)
                    {
                        // Entries that repeat or overlap the same bits simply OR together again,
                        // so duplicates do not change the result.
                        acl |= p.Acl;
                    }
                }

                return (int)acl;
            }

            /// <summary>
            /// Builds one entry for every named eACL value except None, in the order Enum.GetValues
            /// returns them, so the list has the same length whatever value_ is. Bits in value_
            /// that belong to no named value get no entry, so Serialize drops them on the way back.
            /// </summary>
            public static PermissionList FromAcl(int value_)
            {
                eACL acl = (eACL)value_;
                PermissionList pl = new PermissionList();
                foreach (eACL v in Enum.GetValues(typeof(eACL)))
                {
                    if (v != eACL.None)
                    {
                        // A value made of several bits is enabled only when all of its bits are
                        // set. For example, with a value of 3 and a mask of 1, (1 & 3) gives 1,
                        // not 3, so that entry stays disabled.
                        pl.Add(new Permission() { Acl = v, Name = Enum.GetName(typeof(eACL), v), Enabled = (acl & v) == v });
                    }
                }
                return pl;
            }
        }

        /// <summary>
        /// This is the database key. It stays 0 on a new object until an insert stores the id that
        /// Insert returned.
        /// </summary>
        public int user_id { get; set; }
        public bool enabled { get; set; }
        public string user_code { get; set; }
        public string user_fname { get; set; }
        public string user_lname { get; set; }
        /// <summary>
        /// Read and ReadbyCode never fill this field. InsertWebUser writes it as given, while the
        /// two save methods rebuild the column from first and last name instead.
        /// </summary>
        public string full_name { get; set; }
        public string username { get; set; }
        /// <summary>
        /// The creation methods fill this with the output of PasswordHash.HashPassword, and the
        /// read methods copy the column value unchanged.
        /// </summary>
        public string password { get; set; }
        public string action_name { get; set; }
        /// <summary>
        /// This field is not read from or written to the database. The creation methods use it only
        /// to build Permissions, and Serialize of Permissions is what gets stored.
        /// </summary>
        public eACL acl { get; set; }
        public eStatus Status { get; set; }
        /// <summary>
        /// Starts as an empty list so Serialize has a list to work on for a fresh object. An empty
        /// list is saved as eACL.None.
        /// </summary>
        public PermissionList Permissions { get; set; } = new PermissionList();
    }

    public class PortalUserModel
    {
        /// <summary>
        /// Returns every row of the user table, or an empty list when the table has no rows. It
        /// returns null if the query or the mapping of any row throws, so the caller never gets a
        /// partial list.
        /// </summary>
        public static List<WebPortalUser> Read(string ClientID)
        {
            try
            {
                List<WebPortalUser> list = new List<WebPortalUser>();
                using (Share SHare = new Share(ClientID))
                {
                    string sQuery = @"
SELECT
    *
FROM
    user";

                    foreach (DataRow dr in SHare.DtQuery(sQuery).Rows)
                    {
                        // Each user is marked Updated, so InsertOrUpdate skips it until the caller
                        // sets it to Dirty. full_name is not read from the row.
                        list.Add(new WebPortalUser()
                        {
                            enabled = dr.ToBool("enabled"),
                            user_id = dr.ToInt("user_id", true).Value,
                            username = dr.ToDbString("username"),
                            user_code = dr.ToDbString("user_code"),
                            user_fname = dr.ToDbString("user_fname"),
                            user_lname = dr.ToDbString("user_lname"),
                            action_name = dr.ToDbString("action_name"),
                            password = dr.ToDbString("password"),
                            Status = eStatus.Updated,
                            Permissions = WebPortalUser.PermissionList.FromAcl(dr.ToInt("Permissions", true).Value),
                        });
                    }

                    return list;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Returns the user whose user_code equals Code_. It returns null both when no row matches
        /// and when anything throws, and the GetOrAdd methods act on that null either way.
        /// </summary>
        public static WebPortalUser ReadbyCode(string ClientId_, string Code_)
        {
            WebPortalUser User_ = null;

            try
            {
                using (Share SHare = new Share(ClientId_))
                {
                    string sQuery = @"
SELECT
    *
FROM
    user
WHERE
    user_code = @Code";

                    // The parameter set is cleared before @Code is bound, so the query carries
                    // only this value.
                    SHare.ClearParameters();
                    SHare.SetAndAdd("@Code", Code_, SHare);

                    foreach (DataRow dr in SHare.DtQuery(sQuery).Rows)
                    {
                        // If several rows share the code, each one replaces User_, and the last
                        // row returned is the result.
                        User_ = new WebPortalUser();

                        User_.enabled = dr.ToBool("enabled");
                        User_.user_id = dr.ToInt("user_id", true).Value;
                        User_.username = dr.ToDbString("username");
                        User_.user_code = dr.ToDbString("user_code");
                        User_.user_fname = dr.ToDbString("user_fname");
                        User_.user_lname = dr.ToDbString("user_lname");
                        User_.action_name = dr.ToDbString("action_name");
                        User_.password = dr.ToDbString("password");
                        // Unlike Read, this method does not assign Status to the user it returns.
                        User_.Permissions = WebPortalUser.PermissionList.FromAcl(dr.ToInt("Permissions", true).Value);
                    }

                    return User_;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Returns true when a user with the rep's code already exists, and that user is left
        /// unchanged. It also returns true when a new user is inserted, and false only when
        /// InsertWebUser returns less than 1.
        /// </summary>
        public static bool GetOrAddSalesRepUser(SalesRepDto repDto, string clientId_)
        {
            // A null here can also come from a failed read, and in that case an insert is still
            // attempted.
            var user = PortalUserModel.ReadbyCode(clientId_, repDto.code);

            if (user != null)
            {
                return true;
            }

            user = new WebPortalUser();

            user.enabled = true;
            user.user_code = repDto.code;
            user.user_fname = repDto.firstname;
            user.user_lname = repDto.lastname;
            user.full_name = repDto.firstname + " " + repDto.lastname;
            user.username = repDto.code;
            var mypwd = (repDto.emailpassword ?? "");

            // A null, empty or whitespace-only emailpassword falls back to the default #code#. For
            // code R12 that gives "#R12#" before hashing.
            if (string.IsNullOrWhiteSpace(repDto.emailpassword))
            {
                mypwd = "#" + repDto.code + "#";
            }
            // Only the hash is kept on the object, so the clear-text password never reaches the
            // insert.
            user.password = PasswordHash.HashPassword(mypwd);
            user.action_name = eActionName.InBox;
            // Every user created in this file gets these three flags. FromAcl turns them into the
            // Permissions list that InsertWebUser serializes into the permissions column.
            user.acl = eACL.InBox | eACL.Dashboard | eACL.Logout;
            user.Permissions = WebPortalUser.PermissionList.FromAcl((int)user.acl);

            // A result below 1 covers both an insert that gave no id and the -1 that InsertWebUser
            // returns on an exception.
            if (PortalUserModel.InsertWebUser(clientId_, user) < 1)
            { return false; }

            return true;
        }
        /// <summary>
        /// Creates the shared login for a location, with the same lookup, defaults and return rules
        /// as GetOrAddSalesRepUser. The location code serves as both user_code and username.
        /// </summary>
        public static bool GetOrAddLocationUser(string LocationCode_, string clientId_)
        {
            var user = PortalUserModel.ReadbyCode(clientId_, LocationCode_);

            if (user != null)
            {
                return true;
            }

            user = new WebPortalUser();

            user.enabled = true;
            user.user_code = LocationCode_;
            user.user_fname = "Office";
            user.user_lname = "Site";
            user.full_name = "Site Office";
            user.username = LocationCode_;
            // '#' is a char, but adding the string code makes the whole expression a string. So
            // code L7 gives "#L7#", the same form as the other defaults.
            var mypwd = '#' + LocationCode_ + '#';
            user.password = PasswordHash.HashPassword(mypwd);
            user.action_name = eActionName.InBox;
            user.acl = eACL.InBox | eACL.Dashboard | eACL.Logout;
            user.Permissions = WebPortalUser.PermissionList.FromAcl((int)user.acl);

            if (PortalUserModel.InsertWebUser(clientId_, user) < 1)
            { return false; }

            return true;
        }

        /// <summary>
        /// Builds a physician user with the same defaults as GetOrAddPhysicianUser but saves
        /// nothing. It does not assign Status, and InsertOrUpdatePortalUser inserts the user only
        /// if its Status is New.
        /// </summary>
        public static WebPortalUser NewPhysicianUser(PhysicianDto phy)
        {
            WebPortalUser user = new WebPortalUser();

            user.enabled = true;
            user.user_code = phy.doc_code;
            user.user_fname = phy.doc_fname;
            user.user_lname = phy.doc_lname;
            user.full_name = phy.doc_fname + " " + phy.doc_lname;
            user.username = phy.doc_code;
            string mypwd = phy.doc_password;

            // A null, empty or whitespace-only doc_password is replaced by #doc_code#, for example
            // "#P5#" for code P5.
            if (string.IsNullOrWhiteSpace(mypwd))
            {
                mypwd = '#' + phy.doc_code + '#';
            }
            user.password = PasswordHash.HashPassword(mypwd);
            user.action_name = eActionName.InBox;
            user.acl = eACL.InBox | eACL.Dashboard | eACL.Logout;
            user.Permissions = WebPortalUser.PermissionList.FromAcl((int)user.acl);

            return user;
        }

        /// <summary>
        /// Returns true without a database change when the code already has a user. Otherwise it
        /// inserts a user built from the physician record, and returns false only when that insert
        /// yields less than 1.
        /// </summary>
        public static bool GetOrAddPhysicianUser(string PhysicianCode_, int? PhysicianId_, string clientId_)
        {
            var user = PortalUserModel.ReadbyCode(clientId_, PhysicianCode_);

            if (user != null)
            {
                return true;
            }
            // A physician added on the portal is not in xLab: its user gets the code alone.
            PhysicianDto phy = PhysicianModel.FromCode(PhysicianCode_, false) ?? new PhysicianDto { doc_code = PhysicianCode_ };

            user = new WebPortalUser();

            user.enabled = true;
            user.user_code = phy.doc_code;
            user.user_fname = phy.doc_fname;
            user.user_lname = phy.doc_lname;
            // String concatenation treats null as empty, so with the code-only fallback DTO
            // full_name becomes a single space. The names stay null and the password falls back to
            // #code#.
            user.full_name = phy.doc_fname + " " + phy.doc_lname;
            user.username = phy.doc_code;
            string mypwd = phy.doc_password;

            if (string.IsNullOrWhiteSpace(mypwd))
            {
                mypwd = '#' + phy.doc_code + '#';
            }
            user.password = PasswordHash.HashPassword(mypwd);
            user.action_name = eActionName.InBox;
            user.acl = eACL.InBox | eACL.Dashboard | eACL.Logout;
            user.Permissions = WebPortalUser.PermissionList.FromAcl((int)user.acl);

            if (PortalUserModel.InsertWebUser(clientId_, user) < 1)
            { return false; }

            return true;
        }
        /// <summary>
        /// Saves one user according to its Status: New inserts and Dirty updates the row by
        /// user_id. Any other Status writes nothing and still returns true. It returns false on a
        /// failed insert, a failed update or any exception.
        /// </summary>
        public static bool InsertOrUpdatePortalUser(string ClientId_, WebPortalUser dto_)
        {
            try
            {
                using (Share SHare = new Share(ClientId_))
                {
                    switch (dto_.Status)
                    {
                        case eStatus.New:
                            string sQuery = @"
INSERT INTO
user
SET
    `enabled` = @Enabled,
    `user_code` = @Code,
    `user_fname` = @Fname,
    `user_lname` = @Lname,
    `full_name` = @Fullname,
    `username` = @UserName,
    `password` = @Password,
    `action_name` = @ActionName,
    `permissions` = @Permissions
";
                            // This statement stores first and last name joined by a space as
                            // Fullname, and user_code as UserName. So the full_name and username
                            // fields of dto_ are not used here, unlike in InsertWebUser.
                            SHare.ClearParameters();
                            SHare.AddWithValue("@Enabled", dto_.enabled, eStringAfiOptions.LimitLeft | eStringAfiOptions.PadRight);
                            SHare.AddWithValue("@Code", dto_.user_code, eStringAfiOptions.LimitLeft | eStringAfiOptions.PadRight);
                            SHare.AddWithValue("@Fname", dto_.user_fname, eStringAfiOptions.LimitLeft | eStringAfiOptions.PadRight);
                            SHare.AddWithValue("@Lname", dto_.user_lname, eStringAfiOptions.LimitLeft | eStringAfiOptions.PadRight);
                            SHare.AddWithValue("@Fullname", dto_.user_fname + " " + dto_.user_lname, eStringAfiOptions.LimitLeft | eStringAfiOptions.PadRight);
                            SHare.AddWithValue("@UserName", dto_.user_code, eStringAfiOptions.LimitLeft | eStringAfiOptions.PadRight);
                            SHare.AddWithValue("@Password", dto_.password, eStringAfiOptions.LimitLeft | eStringAfiOptions.PadRight);
                            SHare.AddWithValue("@ActionName", dto_.action_name, eStringAfiOptions.LimitLeft | eStringAfiOptions.PadRight);
                            SHare.AddWithValue("@Permissions", dto_.Permissions.Serialize(), eStringAfiOptions.LimitLeft | eStringAfiOptions.PadRight);

                            // Insert's result is stored as user_id. A value below 1 counts as
                            // failure, stays in user_id, and leaves Status as New.
                            dto_.user_id = SHare.Insert(sQuery);

                            if (dto_.user_id < 1)
                            { return false; }

                            // Marking the user Updated makes a repeat call with the same object
                            // write nothing.
                            dto_.Status = eStatus.Updated;

                            break;

                        case eStatus.Dirty:
                            string sQuery1 = @"
UPDATE 
user
SET
    `enabled` = @Enabled,
    `user_code` = @Code,
    `user_fname` = @Fname,
    `user_lname` = @Lname,
    `full_name` = @Fullname,
    `username` = @UserName,
    `password` = @Password,
    `action_name` = @ActionName,
    `permissions` = @Permissions
WHERE
    `user_id` = @IDX
";
                            // @IDX binds user_id, so a Dirty object must carry the id from a read
                            // or from an earlier insert.
                            SHare.ClearParameters();
                            SHare.AddWithValue("@Enabled", dto_.enabled, eStringAfiOptions.LimitLeft | eStringAfiOptions.PadRight);
                            SHare.AddWithValue("@Code", dto_.user_code, eStringAfiOptions.LimitLeft | eStringAfiOptions.PadRight);
                            SHare.AddWithValue("@Fname", dto_.user_fname, eStringAfiOptions.LimitLeft | eStringAfiOptions.PadRight);
                            SHare.AddWithValue("@Lname", dto_.user_lname, eStringAfiOptions.LimitLeft | eStringAfiOptions.PadRight);
                            SHare.AddWithValue("@Fullname", dto_.user_fname + " " + dto_.user_lname, eStringAfiOptions.LimitLeft | eStringAfiOptions.PadRight);
                            SHare.AddWithValue("@UserName", dto_.user_code, eStringAfiOptions.LimitLeft | eStringAfiOptions.PadRight);
                            SHare.AddWithValue("@Password", dto_.password, eStringAfiOptions.LimitLeft | eStringAfiOptions.PadRight);
                            SHare.AddWithValue("@ActionName", dto_.action_name, eStringAfiOptions.LimitLeft | eStringAfiOptions.PadRight);
                            SHare.AddWithValue("@Permissions", dto_.Permissions.Serialize(), eStringAfiOptions.LimitLeft | eStringAfiOptions.PadRight);
                            SHare.AddWithValue("@IDX", dto_.user_id, eStringAfiOptions.LimitLeft | eStringAfiOptions.PadRight);

                            // When Update returns false, the method returns false and Status stays
                            // Dirty.
                            if (!SHare.Update(sQuery1))
                            { return false; }

                            dto_.Status = eStatus.Updated;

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
        /// Saves a list over one connection, following the same per-status rules as
        /// InsertOrUpdatePortalUser. It stops at the first failure and returns false, and items
        /// before it have already been sent and marked Updated. An empty list, or one with nothing
        /// New or Dirty, returns true.
        /// </summary>
        public static bool InsertOrUpdate(string ClientId_, List<WebPortalUser> dtos)
        {
            try
            {
                using (Share SHare = new Share(ClientId_))
                {
                    foreach (WebPortalUser Dto_ in dtos)
                    {
                        switch (Dto_.Status)
                        {
                            case eStatus.New:
                                string sQuery = @"
INSERT INTO
user
SET
    `enabled` = @Enabled,
    `user_code` = @Code,
    `user_fname` = @Fname,
    `user_lname` = @Lname,
    `full_name` = @Fullname,
    `username` = @UserName,
    `password` = @Password,
    `action_name` = @ActionName,
    `permissions` = @Permissions
";
                                // SHare is reused across the loop, so its parameters are cleared
                                // first and each statement carries only this user's values.
                                SHare.ClearParameters();
                                SHare.AddWithValue("@Enabled", Dto_.enabled, eStringAfiOptions.LimitLeft | eStringAfiOptions.PadRight);
                                SHare.AddWithValue("@Code", Dto_.user_code, eStringAfiOptions.LimitLeft | eStringAfiOptions.PadRight);
                                SHare.AddWithValue("@Fname", Dto_.user_fname, eStringAfiOptions.LimitLeft | eStringAfiOptions.PadRight);
                                SHare.AddWithValue("@Lname", Dto_.user_lname, eStringAfiOptions.LimitLeft | eStringAfiOptions.PadRight);
                                SHare.AddWithValue("@Fullname", Dto_.user_fname + " " + Dto_.user_lname, eStringAfiOptions.LimitLeft | eStringAfiOptions.PadRight);
                                SHare.AddWithValue("@UserName", Dto_.user_code, eStringAfiOptions.LimitLeft | eStringAfiOptions.PadRight);
                                SHare.AddWithValue("@Password", Dto_.password, eStringAfiOptions.LimitLeft | eStringAfiOptions.PadRight);
                                SHare.AddWithValue("@ActionName", Dto_.action_name, eStringAfiOptions.LimitLeft | eStringAfiOptions.PadRight);
                                SHare.AddWithValue("@Permissions", Dto_.Permissions.Serialize(), eStringAfiOptions.LimitLeft | eStringAfiOptions.PadRight);

                                Dto_.user_id = SHare.Insert(sQuery);

                                // A failed insert ends the whole loop, so the users after it are
                                // not attempted.
                                if (Dto_.user_id < 1)
                                { return false; }

                                Dto_.Status = eStatus.Updated;

                                break;

                            case eStatus.Dirty:
                                string sQuery1 = @"
UPDATE 
user
SET
    `enabled` = @Enabled,
    `user_code` = @Code,
    `user_fname` = @Fname,
    `user_lname` = @Lname,
    `full_name` = @Fullname,
    `username` = @UserName,
    `password` = @Password,
    `action_name` = @ActionName,
    `permissions` = @Permissions
WHERE
    `user_id` = @IDX
";
                                // The update binds the same fields as the insert plus @IDX.
                                // Fullname is again rebuilt from first and last name, and UserName
                                // from user_code.
                                SHare.ClearParameters();
                                SHare.AddWithValue("@Enabled", Dto_.enabled, eStringAfiOptions.LimitLeft | eStringAfiOptions.PadRight);
                                SHare.AddWithValue("@Code", Dto_.user_code, eStringAfiOptions.LimitLeft | eStringAfiOptions.PadRight);
                                SHare.AddWithValue("@Fname", Dto_.user_fname, eStringAfiOptions.LimitLeft | eStringAfiOptions.PadRight);
                                SHare.AddWithValue("@Lname", Dto_.user_lname, eStringAfiOptions.LimitLeft | eStringAfiOptions.PadRight);
                                SHare.AddWithValue("@Fullname", Dto_.user_fname + " " + Dto_.user_lname, eStringAfiOptions.LimitLeft | eStringAfiOptions.PadRight);
                                SHare.AddWithValue("@UserName", Dto_.user_code, eStringAfiOptions.LimitLeft | eStringAfiOptions.PadRight);
                                SHare.AddWithValue("@Password", Dto_.password, eStringAfiOptions.LimitLeft | eStringAfiOptions.PadRight);
                                SHare.AddWithValue("@ActionName", Dto_.action_name, eStringAfiOptions.LimitLeft | eStringAfiOptions.PadRight);
                                SHare.AddWithValue("@Permissions", Dto_.Permissions.Serialize(), eStringAfiOptions.LimitLeft | eStringAfiOptions.PadRight);
                                SHare.AddWithValue("@IDX", Dto_.user_id, eStringAfiOptions.LimitLeft | eStringAfiOptions.PadRight);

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
        /// Inserts dto_ as given, including its own full_name and username, and returns the id from
        /// Insert. Any exception returns -1. Callers treat every value below 1 as failure.
        /// </summary>
        private static int InsertWebUser(string ClientId_, WebPortalUser dto_)
        {
            try
            {
                using (Share SHare = new Share(ClientId_))
                {
                    string sQuery = @"
INSERT INTO
user
SET
    `enabled` = @Enabled,
    `user_code` = @Code,
    `user_fname` = @Fname,
    `user_lname` = @Lname,
    `full_name` = @Fullname,
    `username` = @UserName,
    `password` = @Password,
    `action_name` = @ActionName,
    `permissions` = @Permissions
";
                    SHare.ClearParameters();
                    SHare.AddWithValue("@Enabled", dto_.enabled, eStringAfiOptions.LimitLeft | eStringAfiOptions.PadRight);
                    SHare.AddWithValue("@Code", dto_.user_code, eStringAfiOptions.LimitLeft | eStringAfiOptions.PadRight);
                    SHare.AddWithValue("@Fname", dto_.user_fname, eStringAfiOptions.LimitLeft | eStringAfiOptions.PadRight);
                    SHare.AddWithValue("@Lname", dto_.user_lname, eStringAfiOptions.LimitLeft | eStringAfiOptions.PadRight);
                    SHare.AddWithValue("@Fullname", dto_.full_name, eStringAfiOptions.LimitLeft | eStringAfiOptions.PadRight);
                    SHare.AddWithValue("@UserName", dto_.username, eStringAfiOptions.LimitLeft | eStringAfiOptions.PadRight);
                    SHare.AddWithValue("@Password", dto_.password, eStringAfiOptions.LimitLeft | eStringAfiOptions.PadRight);
                    SHare.AddWithValue("@ActionName", dto_.action_name, eStringAfiOptions.LimitLeft | eStringAfiOptions.PadRight);
                    SHare.AddWithValue("@Permissions", dto_.Permissions.Serialize(), eStringAfiOptions.LimitLeft | eStringAfiOptions.PadRight);

                    dto_.user_id = SHare.Insert(sQuery);

                    // Status moves to Updated only on a positive id, so a failed insert leaves it
                    // as it was.
                    if (dto_.user_id > 0)
                    {
                        dto_.Status = eStatus.Updated;
                    }

                    return dto_.user_id;
                }
            }
            catch (Exception)
            {
                return -1;
            }
        }
    }

}
