/*
 * Maps rows of the portal's user table to WebPortalUserExt objects and writes them back, opening
 * one MySqlClientProxy connection per call for the given client id. The read methods expand the
 * stored integer Permissions column into a permission list with PermissionList.FromAcl, and the
 * writers store it back with Serialize. The three builder methods look a user up by code through
 * ReadbyCode, start a new enabled user when none comes back, give an empty password a hashed
 * default, and set the inbox landing action and ACL. The builders never write to the database, so
 * their result must go through InsertOrUpdate to be saved. InsertOrUpdate picks INSERT, UPDATE or
 * DELETE from the object's Status and marks saved rows as Readed.
 */
using MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using WebPortal.Types;
using prineTia.Framework;
using xLab.Enums;

namespace xLab.Common.WebPortalAccess
{
    public class PortalUserModel
    {
        #region ReadBy


        /// <summary>
        /// Loads every row of the user table with no filter. An empty table gives an empty list.
        /// Any exception, including a null user_id or Permissions column hitting .Value, makes the
        /// whole call return null rather than a partial list.
        /// </summary>
        public static List<WebPortalUserExt> Read(string ClientID)
        {
            try
            {
                List<WebPortalUserExt> list = new List<WebPortalUserExt>();

                var Qy = "SELECT * FROM user";
                using (var DLm = new MySqlClientProxy(ClientID))
                {
                    DataTable DTm = DLm.DtQuery(Qy);
                    foreach (DataRow row in DTm.Rows)
                    {
                        // Each row becomes a user marked Readed; the Permissions column holds an
                        // integer ACL that FromAcl expands into the list form.
                        list.Add(new WebPortalUserExt
                        {
                            enabled = row.ToBool("enabled"),
                            user_id = row.ToInt("user_id").Value,
                            username = row.ToDbString("username"),
                            user_code = row.ToDbString("user_code"),
                            user_fname = row.ToDbString("user_fname"),
                            user_lname = row.ToDbString("user_lname"),
                            action_name = row.ToDbString("action_name"),
                            password = row.ToDbString("password"),
                            Status = eStatus.Readed,
                            Permissions = WebPortalUser.PermissionList.FromAcl(row.ToInt("Permissions").Value)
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
        /// Returns the user whose user_code matches, or null both when no row matches and when the
        /// query throws, so callers cannot tell a missing user from a failed read. If several rows
        /// share the code, the loop keeps overwriting dto and the last row returned wins.
        /// </summary>
        public static WebPortalUserExt ReadbyCode(string ClientId_, string Code_)
        {
            WebPortalUserExt dto = null;
            try
            {
                using (var DLm = new MySqlClientProxy(ClientId_))
                {
                    var Qy = $@"
SELECT
    *
FROM
    user
WHERE
    user_code = @Code";

                    // Parameters are cleared before binding @Code so only this query's value is
                    // sent.
                    DLm.ClearParameters();
                    DLm.SetAndAdd("@Code", Code_, DLm);
                    DataTable DTm = DLm.DtQuery(Qy);
                    foreach (DataRow row in DTm.Rows)
                    {
                        dto = new WebPortalUserExt
                        {
                            enabled = row.ToBool("enabled"),
                            user_id = row.ToInt("user_id").Value,
                            username = row.ToDbString("username"),
                            user_code = row.ToDbString("user_code"),
                            user_fname = row.ToDbString("user_fname"),
                            user_lname = row.ToDbString("user_lname"),
                            action_name = row.ToDbString("action_name"),
                            password = row.ToDbString("password"),
                            Permissions = WebPortalUser.PermissionList.FromAcl(row.ToInt("Permissions").Value)
                        };
                        // Readed matches none of the cases in InsertOrUpdate, so this user is
                        // neither inserted nor updated unless its Status is changed afterwards.
                        dto.Status = eStatus.Readed;
                    }

                    return dto;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Same lookup as ReadbyCode but keyed on username: null on no match or on an exception,
        /// and the last row wins when several share the username.
        /// </summary>
        public static WebPortalUserExt ReadByUsername(string ClientId_, string username_)
        {
            WebPortalUserExt dto = null;
            try
            {
                using (var DLm = new MySqlClientProxy(ClientId_))
                {
                    var Qy = $@"
SELECT
    *
FROM
    user
WHERE
    username = @UserName";

                    DLm.ClearParameters();
                    DLm.SetAndAdd("@UserName", username_, DLm);
                    DataTable DTm = DLm.DtQuery(Qy);
                    foreach (DataRow row in DTm.Rows)
                    {
                        dto = new WebPortalUserExt
                        {
                            enabled = row.ToBool("enabled"),
                            user_id = row.ToInt("user_id").Value,
                            username = row.ToDbString("username"),
                            user_code = row.ToDbString("user_code"),
                            user_fname = row.ToDbString("user_fname"),
                            user_lname = row.ToDbString("user_lname"),
                            action_name = row.ToDbString("action_name"),
                            password = row.ToDbString("password"),
                            Permissions = WebPortalUser.PermissionList.FromAcl(row.ToInt("Permissions").Value)
                        };
                    }

                    return dto;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        #endregion

        #region CreateOrUpdate

        /// <summary>
        /// Builds, but does not save, the portal user for a sales rep, keyed by the rep's code. An
        /// existing user keeps its names and password. A new one uses the code as username and
        /// "first last" as full name, e.g. code "R12" with "Ann" and "Lee" gives username "R12" and
        /// full name "Ann Lee".
        /// </summary>
        public static WebPortalUserExt CreateOrUpdateSalesRepUser(SalesRepDto repDto, string clientId_)
        {
            // Reads the portal_version setting for the current facility; an empty dictionary takes
            // the same branch as version V2.1.0 below.
            xParamDictionary paramDictionary = ParamSysModel.FromTypeKey("web_portal", "portal_version", QSCommonEnv.Facility);

            //Find User
            WebPortalUserExt dto = PortalUserModel.ReadbyCode(clientId_, repDto.code);
            // Null also comes back when the lookup throws, so a read failure leads to a new user
            // object here.
            if (dto == null)
            {
                dto = new WebPortalUserExt
                {
                    enabled = true,
                    user_code = repDto.code,
                    user_fname = repDto.firstname,
                    user_lname = repDto.lastname,
                    full_name = repDto.firstname + " " + repDto.lastname,
                    username = repDto.code
                };
            }
            // The default plain password is the code wrapped in hashes, e.g. "R12" becomes
            // "#R12#", and only its hash is stored.
            string PlainNew = "#" + repDto.code + "#";
            // The default is for a user without a password only; a stored one is kept.
            if (string.IsNullOrEmpty(dto.password)) dto.password = PasswordHash.HashPassword(PlainNew);

            // With no setting or with V2.1.0 the landing action is /portal/inbox, and another
            // stored version takes the else branch. Both branches grant Inbox, Dashboard and
            // Logout and rebuild Permissions from that ACL, so the list and the flags agree.
            if (paramDictionary.Count == 0 || paramDictionary["portal_version"] == "V2.1.0")
            {
                dto.action_name = "/portal/inbox";
                dto.acl = WebPortalUser.eACL.Inbox | WebPortalUser.eACL.Dashboard | WebPortalUser.eACL.Logout;
                dto.Permissions = WebPortalUser.PermissionList.FromAcl((int)dto.acl);
            }
            else
            {
                dto.action_name = "/portal//portal/inbox".ToLower();
                dto.acl = WebPortalUser.eACL.Inbox | WebPortalUser.eACL.Dashboard | WebPortalUser.eACL.Logout;
                dto.Permissions = WebPortalUser.PermissionList.FromAcl((int)dto.acl);
            }
            return dto;
        }

        /// <summary>
        /// Builds, but does not save, the portal user for a physician code, taking names and an
        /// optional password from the xLab physician record. When FromCodeR returns null, a record
        /// holding only the code is used instead. A new user then has null first and last names and
        /// a full name of a single space.
        /// </summary>
        public static WebPortalUserExt CreateOrUdatePhysicianUser(string PhysicianCode_, string clientId_)
        {
            // A physician added on the portal is not in xLab: its user gets the code alone.
            PhysicianDto recPhysi = PhysicianModel.FromCodeR(PhysicianCode_) ?? new PhysicianDto { doc_code = PhysicianCode_ };
            xParamDictionary paramDictionary = ParamSysModel.FromTypeKey("web_portal", "portal_version", QSCommonEnv.Facility);

            //Find User
            WebPortalUserExt dto = PortalUserModel.ReadbyCode(clientId_, PhysicianCode_);
            if (dto == null)
            {
                dto = new WebPortalUserExt
                {
                    enabled = true,
                    user_code = recPhysi.doc_code,
                    user_fname = recPhysi.doc_fname,
                    user_lname = recPhysi.doc_lname,
                    full_name = recPhysi.doc_fname + " " + recPhysi.doc_lname,
                    username = recPhysi.doc_code
                };
            }
            // The plain default is the physician's own doc_password wrapped in hashes. It falls
            // back to the code when that password is null, empty or whitespace, e.g. no password
            // and code "D7" gives "#D7#".
            string PlainNew = "#" + recPhysi.doc_password + "#";
            if (string.IsNullOrWhiteSpace(recPhysi.doc_password)) PlainNew = "#" + recPhysi.doc_code + "#";
            // The default is for a user without a password only; a stored one is kept.
            if (string.IsNullOrEmpty(dto.password)) dto.password = PasswordHash.HashPassword(PlainNew);

            // Both branches set /portal/inbox with Inbox, Dashboard and Logout, so the landing
            // action and permissions come out the same whatever portal_version holds.
            if (paramDictionary.Count == 0 || paramDictionary["portal_version"] != "V2.1.0")
            {
                dto.action_name = "/portal/inbox";
                dto.acl = WebPortalUser.eACL.Inbox | WebPortalUser.eACL.Dashboard | WebPortalUser.eACL.Logout;
                dto.Permissions = WebPortalUser.PermissionList.FromAcl((int)dto.acl);
            }
            else
            {
                dto.action_name = "/portal/inbox";
                dto.acl = WebPortalUser.eACL.Inbox | WebPortalUser.eACL.Dashboard | WebPortalUser.eACL.Logout;
                dto.Permissions = WebPortalUser.PermissionList.FromAcl((int)dto.acl);
            }
            return dto;
        }

        /// <summary>
        /// Builds, but does not save, a portal user for a location code. A new user gets the fixed
        /// names "Office" and "Site", the full name "Site Office" and the code as username.
        /// </summary>
        public static WebPortalUserExt CreateOrUpdateLocationUser(string LocationCode_, string clientId_)
        {
            xParamDictionary paramDictionary = ParamSysModel.FromTypeKey("web_portal", "portal_version", QSCommonEnv.Facility);

            //Find User
            WebPortalUserExt dto = PortalUserModel.ReadbyCode(clientId_, LocationCode_);
            if (dto == null)
            {
                dto = new WebPortalUserExt
                {
                    enabled = true,
                    user_code = LocationCode_,
                    user_fname = "Office",
                    user_lname = "Site",
                    full_name = "Site Office",
                    username = LocationCode_
                };
            }
            // The default password follows the same pattern, "#" + code + "#", hashed and applied
            // only when the user has none.
            string PlainNew = "#" + LocationCode_ + "#";
            // The default is for a user without a password only; a stored one is kept.
            if (string.IsNullOrEmpty(dto.password)) dto.password = PasswordHash.HashPassword(PlainNew);

            // Permissions is rebuilt from acl so the serialized column matches the ACL flags.
            dto.action_name = "/portal/inbox";
            dto.acl = WebPortalUser.eACL.Inbox | WebPortalUser.eACL.Dashboard | WebPortalUser.eACL.Logout;
            dto.Permissions = WebPortalUser.PermissionList.FromAcl((int)dto.acl);
            return dto;
        }


        /// <summary>
        /// Saves a batch over one connection: New entries are inserted, Changed entries updated,
        /// and any other Status, including Deleted, is skipped. It returns false at the first
        /// failed write or on any exception, and entries written before that point are not undone
        /// by this method. True means every New or Changed entry was saved, and an empty list also
        /// returns true.
        /// </summary>
        public static bool InsertOrUpdate(string ClientId_, List<WebPortalUserExt> dtos)
        {
            try
            {
                using (var DLm = new MySqlClientProxy(ClientId_))
                {
                    foreach (WebPortalUserExt dto in dtos)
                    {
                        switch (dto.Status)
                        {
                            case eStatus.New:
                                {
                                    var Qy = $@"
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
                                    // Parameters are cleared for each entry because the same proxy
                                    // is reused across the loop, so each query binds only its own
                                    // entry's values.
                                    DLm.ClearParameters();
                                    DLm.AddWithValue("@Enabled", dto.enabled);
                                    DLm.AddWithValue("@Code", dto.user_code);
                                    DLm.AddWithValue("@Fname", dto.user_fname);
                                    DLm.AddWithValue("@Lname", dto.user_lname);
                                    // full_name is stored from the first and last name here, not
                                    // from dto.full_name, e.g. "Ann" and "Lee" store "Ann Lee".
                                    DLm.AddWithValue("@Fullname", $"{dto.user_fname} {dto.user_lname}");
                                    DLm.AddWithValue("@UserName", dto.username);
                                    DLm.AddWithValue("@Password", dto.password);
                                    DLm.AddWithValue("@ActionName", dto.action_name);
                                    // Serialize writes the permission list back into the column
                                    // that the readers expand with FromAcl.
                                    DLm.AddWithValue("@Permissions", dto.Permissions.Serialize());
                                    // Insert returns the new key, which is kept on the object so a
                                    // later update can target it by user_id.
                                    dto.user_id = DLm.Insert(Qy);

                                    // An id below 1 counts as a failed insert and stops the batch
                                    // with false.
                                    if (dto.user_id < 1) return false;

                                    // Setting Readed keeps a second save of the same object from
                                    // inserting it again.
                                    dto.Status = eStatus.Readed;
                                    break;
                                }
                            case eStatus.Changed:
                                {
                                    var Qy = $@"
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
                                    DLm.ClearParameters();
                                    DLm.AddWithValue("@Enabled", dto.enabled);
                                    DLm.AddWithValue("@Code", dto.user_code);
                                    DLm.AddWithValue("@Fname", dto.user_fname);
                                    DLm.AddWithValue("@Lname", dto.user_lname);
                                    DLm.AddWithValue("@Fullname", $"{dto.user_fname} {dto.user_lname}");
                                    DLm.AddWithValue("@UserName", dto.username);
                                    DLm.AddWithValue("@Password", dto.password);
                                    DLm.AddWithValue("@ActionName", dto.action_name);
                                    DLm.AddWithValue("@Permissions", dto.Permissions.Serialize());
                                    // The update matches on user_id only, so a Changed user must
                                    // carry the id from a read or an earlier insert.
                                    DLm.AddWithValue("@IDX", dto.user_id);

                                    // A false result from Update ends the batch with false, and
                                    // this entry stays Changed.
                                    if (!DLm.Update(Qy)) return false;

                                    dto.Status = eStatus.Readed;
                                    break;
                                }
                        }
                    }
                    return true;
                }
            }
            catch (Exception)
            {
                // Any exception, such as a failed connection, is reported as false with no detail.
                return false;
            }
        }

        /// <summary>
        /// Saves one user according to its Status on its own connection, with the same INSERT and
        /// UPDATE as the batch version plus a DELETE for Deleted. It returns false on a failed
        /// insert, a failed update or an exception, and true otherwise, including for a Status it
        /// does not handle.
        /// </summary>
        public static bool InsertOrUpdate(string ClientId_, WebPortalUserExt dto)
        {
            try
            {
                using (var DLm = new MySqlClientProxy(ClientId_))
                {
                    switch (dto.Status)
                    {
                        case eStatus.New:
                            {
                                var Qy = $@"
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
                                DLm.ClearParameters();
                                DLm.AddWithValue("@Enabled", dto.enabled);
                                DLm.AddWithValue("@Code", dto.user_code);
                                DLm.AddWithValue("@Fname", dto.user_fname);
                                DLm.AddWithValue("@Lname", dto.user_lname);
                                DLm.AddWithValue("@Fullname", $"{dto.user_fname} {dto.user_lname}");
                                DLm.AddWithValue("@UserName", dto.username);
                                DLm.AddWithValue("@Password", dto.password);
                                DLm.AddWithValue("@ActionName", dto.action_name);
                                DLm.AddWithValue("@Permissions", dto.Permissions.Serialize());
                                dto.user_id = DLm.Insert(Qy);

                                if (dto.user_id < 1) return false;

                                dto.Status = eStatus.Readed;
                                break;
                            }
                        case eStatus.Changed:
                            {
                                var Qy = $@"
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
                                DLm.ClearParameters();
                                DLm.AddWithValue("@Enabled", dto.enabled);
                                DLm.AddWithValue("@Code", dto.user_code);
                                DLm.AddWithValue("@Fname", dto.user_fname);
                                DLm.AddWithValue("@Lname", dto.user_lname);
                                DLm.AddWithValue("@Fullname", $"{dto.user_fname} {dto.user_lname}");
                                DLm.AddWithValue("@UserName", dto.username);
                                DLm.AddWithValue("@Password", dto.password);
                                DLm.AddWithValue("@ActionName", dto.action_name);
                                DLm.AddWithValue("@Permissions", dto.Permissions.Serialize());
                                DLm.AddWithValue("@IDX", dto.user_id);

                                if (!DLm.Update(Qy)) return false;

                                dto.Status = eStatus.Readed;
                                break;
                            }

                        // The row is removed by user_id alone, and the object's Status is left as
                        // Deleted.
                        case eStatus.Deleted:
                            {
                                var DQy = $@"
DELETE FROM `user`
WHERE
    `user_id` = @UIDX";
                                DLm.ClearParameters();
                                DLm.SetAndAdd("@UIDX", dto.user_id, DLm);
                                DLm.Delete(DQy);
                                break;
                            }
                    }
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion
    }
}
