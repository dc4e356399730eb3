/*
 * These tests drive the Users and User Groups screens through the shared XLabSession. Every click
 * and field entry runs on the UI thread inside s.Run, and the outcome is checked with SQL through
 * s.Scalar. NewUser opens Users and fills the common fields, leaving the group and the save to
 * each test. The portal tests run inside WithPortalClient, which builds a throwaway client
 * database for facility 1 from a SQL script, then drops it and its xportalclient row afterwards.
 * SavePortalUser and AddFacility1 touch controls directly, so they are only called inside s.Run.
 * Each test uses its own user codes and logins.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using prineTia.Framework;
using WebPortal.Types;
using xLab.Common;
using xLab.Enums;
using xWidgets;
using Xunit;

[Collection("xLab")]
public class UserTests
{
    private readonly XLabSession s;

    public UserTests(XLabSession s_)
    {
        s = s_;
    }

    /// <summary>
    /// Reads the main menu on the UI thread and flattens it. Each item's text comes before the
    /// texts of its drop-down items, depth first.
    /// </summary>
    private string[] MenuTexts() => s.Run(() => Texts(((MenuStrip)s.Main.Controls["xMainMenu"].Controls["ts_MainMenu"]).Items).ToArray());

    /// <summary>
    /// OfType skips separators and any other non-menu items. The recursion returns nothing for an
    /// empty DropDownItems collection, which ends each branch.
    /// </summary>
    private static System.Collections.Generic.IEnumerable<string> Texts(ToolStripItemCollection items_) =>
        items_.OfType<ToolStripMenuItem>().SelectMany(i => new[] { i.Text }.Concat(Texts(i.DropDownItems)));

    /// <summary>
    /// Leaves the screen in new-user mode with the group unset and nothing saved, so callers finish
    /// the record. It returns the screen so they keep working on the same instance. An empty login_
    /// is passed through as typed.
    /// </summary>
    private Control NewUser(string code_, string login_)
    {
        s.OpenMenu("Users");
        Control users = s.Screen;
        s.Run(() =>
        {
            UserClick.Aim(users.Get<Button>("btn_NewUser"))();
            users.Set("tb_code", code_);
            users.Set("tb_Fname", "Carla");
            users.Set("tb_Lname", "Clerk");
            users.Set("tb_Login", login_);
            users.Set("tb_Password", "pw");
            // The start-up screen 50607 is the same id as the menu node the group test ticks.
            users.Get<GenericComboBoxEx>("gcb_StartUp").Set(50607, eBsAdditions.none);
            users.Get<GenericComboBoxEx>("gcb_Facility").Set(1, eBsAdditions.none);
        });
        return users;
    }

    [Fact]
    public void UserOfAGroupWithOneScreenSeesOnlyThatScreen()
    {
        s.OpenMenu("User Groups");
        Control groups = s.Screen;
        s.Run(() =>
        {
            groups.Press("Btn_AddNew");
            groups.Set("tb_grpName", "Clerks");
            ((ContainerControl)groups).ValidateChildren();
            TreeView tree = groups.Get<TreeView>("tv_menu");
            tree.Nodes.Find("50607", true)[0].Checked = true;
            tree.Nodes.Find("7", true)[0].Checked = true;
            groups.Press("btn_SaveUpdate");
        });
        // Scalar returns the column as an object, so it is converted for the combo and for the
        // string query below.
        int group = Convert.ToInt32(s.Scalar("SELECT grp_id FROM groups WHERE grp_name = 'Clerks'"));
        // Two nodes are ticked, but the saved rows also hold 5 and 506, so the save stores more
        // menu ids than the ticked ones.
        Assert.Equal("5,7,506,50607", s.Scalar($"SELECT GROUP_CONCAT(x_menu ORDER BY x_menu) FROM xgrptomenu WHERE x_grp = {group}"));
        // Another station learns of a new group from the sync server's broadcast, which reloads
        // the cache; the test has no sync server.
        s.Run(() => BuildPersistent.GetModelFunc(kvPersistent.GROUP)());

        // The cache was reloaded above, so the group combo on the Users screen can offer the new
        // group.
        Control users = NewUser("CLK", "clerk");
        s.Run(() => { users.Get<GenericComboBoxEx>("gcb_UserGroup").Set(group, eBsAdditions.none); users.Press("btn_SaveUpdate"); });
        Assert.Equal(group, s.Scalar("SELECT ugroup FROM users WHERE ULogin = 'clerk'"));

        // Logging in as the clerk rebuilds the main menu from the group. The session then logs
        // back in as admin so later tests in the collection start with the full menu.
        s.OpenMenu("Log Out");
        Assert.True(s.LogIn("clerk", "pw"));
        Assert.Equal(new[] { "Utilities", "Maintenance", "Race/Species", "Log Out" }, MenuTexts());
        s.OpenMenu("Log Out");
        Assert.True(s.LogIn("admin", "admin"));
    }

    [Fact]
    public void DeletedUserIsReplacedInTheSampleOrderAndResultTheyEntered()
    {
        Control users = NewUser("DEL", "deluser");
        s.Run(() => { users.Get<GenericComboBoxEx>("gcb_UserGroup").Set(1, eBsAdditions.none); users.Press("btn_SaveUpdate"); });
        object uid = s.Scalar("SELECT UID FROM users WHERE ucode = 'DEL'");
        // Seeds a sample, order and result whose creator and verifier columns point at the new
        // user, so the delete has rows to reassign.
        s.Scalar($"INSERT INTO samples (s_id, s_accno, s_bycreated) VALUES (9501, '9509501', {uid}); INSERT INTO orders (o_id, o_sid, o_verifiedby) VALUES (9501, 9501, {uid});"
            + $" INSERT INTO results (r_id, r_sid, r_verifiedby) VALUES (9501, 9501, {uid})");
        s.Run(() =>
        {
            C1FlexGrid list = users.Get<C1FlexGrid>("fg_Users");
            int row = list.FindRow("DEL", 1, list.Cols["Code"].Index);
            // Clicking the row loads that user into the screen, which the delete button acts on.
            UserClick.Aim(list, new System.Drawing.Point(list.Cols["Code"].Left + 3, list.Rows[row].Top + 3))();
        });
        // The click opens the delete dialog, so it is posted rather than awaited, and the test
        // goes on to drive the dialog. Aim is built on the UI thread and the returned click is
        // queued.
        s.Post(s.Run(() => UserClick.Aim(users.Get<Button>("btn_DeleteUser"))));
        xLab.dDeleteUser delete = s.WaitFor<xLab.dDeleteUser>();
        // User 1 becomes the replacement for the deleted user's rows.
        s.Run(() => delete.Get<GenericComboBoxEx>("gcb_Users").Set(1, eBsAdditions.none));
        s.Run(() => UserClick.Aim(delete.Get<Button>("btn_Proceed"))());

        // The screen goes on once the dialog's loop has ended.
        XLabSession.Until(() => s.Run(() => users.Get<Label>("lbl_gbFeedBack").Text) == "Carla Clerk Deleted");
        Assert.False(s.Run(() => delete.Visible));
        Assert.DoesNotContain("DEL", s.Run(() => users.Column("fg_Users", "Code")));
        Assert.Equal("Carla Clerk Deleted", s.Run(() => users.Get<Label>("lbl_gbFeedBack").Text));
        // All three columns that held the deleted user's id now hold 1.
        Assert.Equal("1 1 1", s.Scalar("SELECT CONCAT_WS(' ', s_bycreated, o_verifiedby, r_verifiedby) FROM samples JOIN orders ON o_sid = s_id JOIN results ON r_sid = s_id WHERE s_id = 9501"));
    }

    [Fact]
    public void UserWithoutLoginIsRefused()
    {
        Control users = NewUser("NOLOG", "");
        s.Run(() => { users.Get<GenericComboBoxEx>("gcb_UserGroup").Set(1, eBsAdditions.none); users.Press("btn_SaveUpdate"); });
        // The login error is set on tb_Login and no row is written.
        Assert.Equal("User's Login is required", s.Run(() => users.Field<ErrorProvider>("err").GetError(users.Get<Control>("tb_Login"))));
        Assert.Equal(0L, s.Scalar("SELECT COUNT(*) FROM users WHERE ucode = 'NOLOG'"));
    }

    [Fact]
    public void UserOfAFacilityWithAPortalClientGetsAPortalUser()
    {
        WithPortalClient(db =>
        {
            Control users = NewUser("WPU", "wpuser");
            s.Run(() =>
            {
                users.Get<GenericComboBoxEx>("gcb_UserGroup").Set(1, eBsAdditions.none);
                AddFacility1(users);
                users.Set("tb_WpLogin", "wpuser");
                users.Set("tb_CreateWpPassword", "secret");
                users.Set("tb_ConfirmPw", "secret");
                // Only In Box is ticked, and the stored portal permissions come out as 4.
                users.Get<CheckBox>("ckb_InBox").Checked = true;
                users.Press("btn_SaveUpdate");
            });
            Assert.Equal("WPU wpuser 4", s.Scalar($"SELECT CONCAT(user_code, ' ', username, ' ', permissions) FROM {db}.user WHERE user_code = 'WPU'"));
            // The stored password is a hash, so it is checked with ValidatePassword rather than
            // compared as text.
            Assert.True(PasswordHash.ValidatePassword("secret", (string)s.Scalar($"SELECT password FROM {db}.user WHERE user_code = 'WPU'")));
            Assert.Equal(1, s.Scalar("SELECT usertofacility.facility FROM usertofacility JOIN users ON UID = userid WHERE ucode = 'WPU'"));
        });
    }

    /// <summary>Gives facility 1 a web-portal client, whose database is made from the template, for body_ (given that database).</summary>
    private void WithPortalClient(Action<string> body_)
    {
        // The client id is "9" followed by eight hex characters of a new GUID, so "9a1b2c3d4"
        // gives database "cl9a1b2c3d4". Each call gets its own database.
        string client = "9" + Guid.NewGuid().ToString("N").Substring(0, 8), db = "cl" + client;
        s.Scalar($"CREATE DATABASE {db}");
        // The schema is loaded with the mariadb command-line client through bash. WaitForExit
        // makes sure the tables exist before the body queries them.
        using (var p = Process.Start(new ProcessStartInfo("bash", $"-c \"mariadb -h 127.0.0.1 -u xlab -pxlab {db} < '{Path.Combine(TestDatabase.Root, "db", "portal_client.sql")}'\"") { UseShellExecute = false }))
            p.WaitForExit();
        // Registering the client against facility 1 is what makes users in facility 1 get a portal
        // user.
        s.Scalar($"INSERT INTO xportalclient (ClientId, ClientUid, Name, facility) VALUES ('{client}', '{client}', 'Portal Client', 1)");
        try
        {
            body_(db);
        }
        finally
        {
            s.Scalar($"DROP DATABASE {db}");
            s.Scalar($"DELETE FROM xportalclient WHERE ClientId = '{client}'");
            s.OpenMenu("Users");
        }
    }

    /// <summary>Puts the user on the screen in facility 1 with this portal login and these portal passwords, and saves (call on the UI thread).</summary>
    private static void SavePortalUser(Control users_, string login_, string password_, string confirm_)
    {
        users_.Get<GenericComboBoxEx>("gcb_UserGroup").Set(1, eBsAdditions.none);
        AddFacility1(users_);
        users_.Set("tb_WpLogin", login_);
        users_.Set("tb_CreateWpPassword", password_);
        users_.Set("tb_ConfirmPw", confirm_);
        // The save's result is not checked here; callers assert the error texts or the rows.
        users_.Press("btn_SaveUpdate");
    }

    /// <summary>Moves facility 1 to the user's facilities (call on the UI thread).</summary>
    private static void AddFacility1(Control users_)
    {
        AddRemoveItems facilities = users_.Get<AddRemoveItems>("ar_Facilities");
        // The first list box of the control's first child is the list of facilities not yet given
        // to the user.
        ListBox source = facilities.Controls[0].Controls.OfType<ListBox>().First();
        FacilityDto facility = FacilityModel.FromId(1);
        // Items show as "code,name". If no item matches, FindIndex gives -1, which clears the
        // selection, and the ">" click then moves nothing.
        source.SelectedIndex = source.Items.Cast<object>().ToList().FindIndex(i => i.ToString() == facility.fcode + "," + facility.fname);
        facilities.Controls[0].Controls.OfType<Button>().First(b => b.Text == ">").PerformClick();
    }

    [Fact]
    public void NewPortalUserWithAnEmptyOrUnconfirmedPasswordIsRefused()
    {
        WithPortalClient(db =>
        {
            Control users = NewUser("WPN", "wpnew");
            ErrorProvider err = s.Run(() => users.Field<ErrorProvider>("err"));
            // With both boxes empty, the error lands on the create-password box.
            s.Run(() => SavePortalUser(users, "wpnew", "", ""));
            Assert.Equal("You must specifiy a password", s.Run(() => err.GetError(users.Get<Control>("tb_CreateWpPassword"))));
            // With different passwords, the error moves to the confirm box.
            s.Run(() => { users.Set("tb_CreateWpPassword", "secret"); users.Set("tb_ConfirmPw", "secrit"); users.Press("btn_SaveUpdate"); });
            Assert.Equal("Passwords do not match", s.Run(() => err.GetError(users.Get<Control>("tb_ConfirmPw"))));
            // Neither the portal database nor the station table holds the user after the refused
            // saves.
            Assert.Equal(0L, s.Scalar($"SELECT COUNT(*) FROM {db}.user WHERE user_code = 'WPN'"));
            Assert.Equal(0L, s.Scalar("SELECT COUNT(*) FROM users WHERE ucode = 'WPN'"));

            s.Run(() => { users.Set("tb_ConfirmPw", "secret"); users.Press("btn_SaveUpdate"); });
            Assert.True(PasswordHash.ValidatePassword("secret", (string)s.Scalar($"SELECT password FROM {db}.user WHERE user_code = 'WPN'")));
            Assert.Equal("User Record Saved!", s.Run(() => users.Get<Label>("lbl_gbFeedBack").Text));

            // The next new user, after this portal user was opened, is asked for a password to create.
            s.Run(() =>
            {
                C1FlexGrid list = users.Get<C1FlexGrid>("fg_Users");
                int row = list.FindRow("WPN", 1, list.Cols["Code"].Index);
                UserClick.Aim(list, new System.Drawing.Point(list.Cols["Code"].Left + 3, list.Rows[row].Top + 3))();
            });
            s.Run(() =>
            {
                // Cancel leaves the opened portal user before a new user is started.
                users.Press("brn_Cancel");
                UserClick.Aim(users.Get<Button>("btn_NewUser"))();
                AddFacility1(users);
            });
            // The password box is shown again for the new user after a portal user with a stored
            // password was opened.
            Assert.True(s.Run(() => users.Get<TextBox>("tb_CreateWpPassword").Visible));
        });
    }

    [Fact]
    public void UpdatedPortalUserWithUnmatchedPasswordsIsNotSaved()
    {
        WithPortalClient(db =>
        {
            Control users = NewUser("WPM", "wpmatch");
            s.Run(() => SavePortalUser(users, "wpmatch", "secret", "secret"));
            s.Run(() =>
            {
                C1FlexGrid list = users.Get<C1FlexGrid>("fg_Users");
                int row = list.FindRow("WPM", 1, list.Cols["Code"].Index);
                UserClick.Aim(list, new System.Drawing.Point(list.Cols["Code"].Left + 3, list.Rows[row].Top + 3))();
            });
            s.Run(() =>
            {
                users.Set("tb_Lname", "Renamed");
                // An existing portal user's password is changed through tb_ChangeWpUserPassword
                // rather than the create box.
                users.Set("tb_ChangeWpUserPassword", "new1");
                users.Set("tb_ConfirmPw", "new2");
                users.Press("btn_SaveUpdate");
            });
            Assert.Equal("Passwords do not match", s.Run(() => users.Field<ErrorProvider>("err").GetError(users.Get<Control>("tb_ConfirmPw"))));
            // The edit group stays open with no feedback. The renamed last name and the portal
            // password are both left as saved, so a mismatch stops the whole save.
            Assert.True(s.Run(() => users.Get<GroupBox>("gb_Users").Visible));
            Assert.False(s.Run(() => users.Get<Label>("lbl_gbFeedBack").Visible));
            Assert.Equal("Clerk", s.Scalar("SELECT ULname FROM users WHERE ucode = 'WPM'"));
            Assert.True(PasswordHash.ValidatePassword("secret", (string)s.Scalar($"SELECT password FROM {db}.user WHERE user_code = 'WPM'")));
        });
    }

    // Issue 96 find 71: the portal login is checked as the portal login the user types.

    [Fact]
    public void PortalLoginIsCheckedAgainstOtherPortalUsersAsTyped()
    {
        WithPortalClient(db =>
        {
            // Another portal user of the client logs in as "olga"; the new user's station login is "olga" too.
            s.Scalar($"INSERT INTO {db}.user (user_code, username, password) VALUES ('OTH', 'olga', 'x')");
            Control users = NewUser("WPO", "olga");
            ErrorProvider err = s.Run(() => users.Field<ErrorProvider>("err"));
            // The portal login "wpo" differs from the station login "olga". The assertion below
            // shows the portal row stores the typed portal login.
            s.Run(() => SavePortalUser(users, "wpo", "secret", "secret"));
            Assert.Equal("wpo", s.Scalar($"SELECT username FROM {db}.user WHERE user_code = 'WPO'"));

            // Opened again, the portal login "olga" is refused and a free one saved.
            s.Run(() =>
            {
                C1FlexGrid list = users.Get<C1FlexGrid>("fg_Users");
                int row = list.FindRow("WPO", 1, list.Cols["Code"].Index);
                UserClick.Aim(list, new System.Drawing.Point(list.Cols["Code"].Left + 3, list.Rows[row].Top + 3))();
                // "olga" is already the username of the seeded portal user OTH, so this save must
                // clash.
                users.Set("tb_WpLogin", "olga");
                users.Press("btn_SaveUpdate");
            });
            Assert.StartsWith("The Log In you entered already exists", s.Run(() => err.GetError(users.Get<Control>("tb_WpLogin"))));
            // A free login updates the same portal row rather than adding one.
            s.Run(() => { users.Set("tb_WpLogin", "wpo2"); users.Press("btn_SaveUpdate"); });
            Assert.Equal("wpo2", s.Scalar($"SELECT username FROM {db}.user WHERE user_code = 'WPO'"));
        });
    }

    // Issue 98 find 94: permissions changed while a facility is added reach the user's other portal facilities.

    [Fact]
    public void PermissionsChangedWhileAFacilityIsAddedReachTheExistingPortalUser()
    {
        WithPortalClient(db =>
        {
            // Facility 9601 has no portal client. The facilities cache is reloaded so the Users
            // screen can list it.
            s.Scalar("INSERT INTO facilities (fid, fcode, fname, ftype, fobs) VALUES (9601, 'NPF', 'No Portal', 1, 0)");
            s.Run(() => BuildPersistent.GetModelFunc(kvPersistent.FACILITIES)());
            try
            {
                Control users = NewUser("WPA", "wpacl");
                s.Run(() => { users.Get<CheckBox>("ckb_InBox").Checked = true; SavePortalUser(users, "wpacl", "secret", "secret"); });
                // Only In Box is ticked, which gives permissions 4.
                Assert.Equal(4, s.Scalar($"SELECT permissions FROM {db}.user WHERE user_code = 'WPA'"));

                // Opened again: Orders ticked too, and the facility without a portal added.
                s.Run(() =>
                {
                    C1FlexGrid list = users.Get<C1FlexGrid>("fg_Users");
                    int row = list.FindRow("WPA", 1, list.Cols["Code"].Index);
                    UserClick.Aim(list, new System.Drawing.Point(list.Cols["Code"].Left + 3, list.Rows[row].Top + 3))();
                    // Ticking Orders as well raises the stored permissions from 4 to 5, even
                    // though the facility added in the same save has no portal.
                    users.Get<CheckBox>("ckb_Orders").Checked = true;
                    AddRemoveItems facilities = users.Get<AddRemoveItems>("ar_Facilities");
                    ListBox source = facilities.Controls[0].Controls.OfType<ListBox>().First();
                    source.SelectedIndex = source.Items.Cast<object>().ToList().FindIndex(i => i.ToString() == "NPF,No Portal");
                    facilities.Controls[0].Controls.OfType<Button>().First(b => b.Text == ">").PerformClick();
                    users.Press("btn_SaveUpdate");
                });
                Assert.Equal("User Record Saved!", s.Run(() => users.Get<Label>("lbl_gbFeedBack").Text));
                Assert.Equal(5, s.Scalar($"SELECT permissions FROM {db}.user WHERE user_code = 'WPA'"));
            }
            finally
            {
                // The cleanup removes the user's link to 9601 before the facility itself. The
                // cache is reloaded so later tests no longer see NPF.
                s.Scalar("DELETE FROM usertofacility WHERE facility = 9601; DELETE FROM facilities WHERE fid = 9601");
                s.Run(() => BuildPersistent.GetModelFunc(kvPersistent.FACILITIES)());
            }
        });
    }
}
