/*
 * Merges one or more selected xLab users into a single surviving user, chosen by the caller, and
 * updates the portal client databases to match. The constructor stores the surviving user. The
 * Shown handler builds the table map in m_Tables, opens the log and shows the warning. Next asks
 * for confirmation, and Merge Users fills the selection list. Proceed then runs five steps on a
 * background task: collect the portal accounts for each client, rewrite user columns in the xLab
 * tables through UpdateXlabTables, repoint portal samples and orders, and mark the portal and xLab
 * accounts Deleted. The caller reads UserDeleted after the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Extensions;
using prineTia.Framework;
using xLab;

namespace xLab
{
    /// <summary>
    /// Dialog that walks through warning, confirmation, user selection and merge. The merge state
    /// lives in the fields below and is rebuilt on each Proceed run.
    /// </summary>
    public class dMergeUsers : Form
    {
        #region Class

        /// <summary>
        /// Read by the caller after the dialog closes. Proceed sets it to true before any work
        /// starts, and the outer catch sets it back to false when the merge throws.
        /// </summary>
        public bool UserDeleted = false;
        /// <summary>
        /// UID of the surviving user, taken from the constructor argument. Proceed returns without
        /// doing anything while this is below 1.
        /// </summary>
        private int m_ReplacementUser = -1;
        private xLab.Common.UserDto m_DestinationUser = null;
        /// <summary>
        /// Built in the constructor as "Last, First  [code]", with two spaces before the bracket,
        /// and used in the warning text.
        /// </summary>
        private string m_MergeIntoStr = string.Empty;
        private List<xLab.Common.UserDto> m_MergeFrom = new List<xLab.Common.UserDto>();
        /// <summary>
        /// One entry per portal client reached through a selected user's facilities. Proceed fills
        /// it while collecting information and then reads it in the portal update and portal delete
        /// steps.
        /// </summary>
        private List<PortalUserList> m_portalUserList = new List<PortalUserList>();

        /// <summary>
        /// Holds one entry per selected xLab user whose portal account was mapped back. Entries are
        /// matched by object reference.
        /// </summary>
        private List<ToDeleteWhenDone> m_DeleteWhenDone = new List<ToDeleteWhenDone>();

        /// <summary>
        /// Groups a selected xLab user with the first portal client it was seen in and every portal
        /// account of that user that was moved.
        /// </summary>
        private class ToDeleteWhenDone
        {
            public xLab.Common.UserDto xLabUser = null;
            public xLab.Common.WebPortalAccess.PortalClientsDto client = null;
            public List<xLab.Common.WebPortalAccess.WebPortalUserExt> wpUsers = new List<xLab.Common.WebPortalAccess.WebPortalUserExt>();
        }

        /// <summary>
        /// Per-client merge plan. clientToUser is the surviving portal account, which is null when
        /// the surviving user has none in that client until the portal step creates or finds one.
        /// clientFromUsers lists the source accounts whose records move to it.
        /// </summary>
        private class PortalUserList
        {
            public xLab.Common.WebPortalAccess.PortalClientsDto client = null;
            public xLab.Common.WebPortalAccess.WebPortalUserExt clientToUser = null;
            public List<xLab.Common.WebPortalAccess.WebPortalUserExt> clientFromUsers = new List<xLab.Common.WebPortalAccess.WebPortalUserExt>();
        }

        /// <summary>
        /// Style manager bound to rtb_MergeFrom, the progress log box.
        /// </summary>
        private ManagerTextStyle.TextStyleManager tsm;
        private ManagerTextStyle.TextStyleManager tsmWarning;
        /// <summary>
        /// Filled in the Shown handler. UpdateXlabTables iterates this list, so it only rewrites
        /// tables after the dialog has been shown.
        /// </summary>
        private List<UpdateTables> m_Tables = new List<UpdateTables>();
#region Table data
        /// <summary>
        /// Column names are stored with backticks because they are inserted directly into SQL text.
        /// The key column is stripped of backticks before it is used as a DataRow column name.
        /// </summary>
        string[] m_Patient = { "`pt_createby`" };
        string[] m_Sample = { "`s_bycreated`", "`s_byordered`", "`s_bycollected`", "`s_byreceived`", "`s_reviewedby`" };
        string[] m_Order = { "`o_editby`", "`o_verifiedby`", "`o_collectedby`", "`o_orderedby`", "`o_reviewedby`" };
        string[] m_Container = { "`cont_bycollected`", "`cont_shippedby`", "`cont_receivedby`", "`cont_orderedby`", "`cont_byverified`", "`cont_bystored`" };
        string[] m_Results = { "`r_verifiedby`" };
        string[] m_ContainerEvents = { "`by`" };
        string[] m_Hxtech = { "`hxt_UID`" };
        string[] m_OrderCancelHistory = { "`cancel_by`" };
        string[] m_Qcresults = { "`qcr_user`" };
#endregion
        /// <summary>
        /// One xLab table to rewrite: its name, the columns that hold a user ID, and the key column
        /// used to address a single row in the UPDATE.
        /// </summary>
        class UpdateTables
        {
            public string table { get; set; }
            public string[] columns { get; set; }
            public string keyColumn { get; set;}
        }

        /// <summary>
        /// Progress logger that writes to rtb_MergeFrom, drives pb_progress and writes a log file
        /// once it is configured in the Shown handler.
        /// </summary>
        private LoggingAndProgress.LogProg m_LogP = new LoggingAndProgress.LogProg();

        /// <summary>
        /// Logger for the warning box. DisplayWarning replaces this instance each time it runs.
        /// </summary>
        private LoggingAndProgress.LogProg m_logPwarning = new LoggingAndProgress.LogProg();
        /// <summary>
        /// Set in the Shown handler to a subfolder of the common application data folder. The log
        /// file goes under it.
        /// </summary>
        private string m_ProgramDataPath = string.Empty;
        #endregion

        #region Controls

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lbl_Table;
        private System.Windows.Forms.ProgressBar pb_progress;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.Button btn_Proceed;
        private System.Windows.Forms.RichTextBox rtb_MergeFrom;
        private xWidgets.AddRemoveItems ar_Users;
        private System.Windows.Forms.RichTextBox rtb_WarningAndCaveats;
        private System.Windows.Forms.Button btn_MergeUsers;
        private System.Windows.Forms.Button btn_Next;
        private System.Windows.Forms.Button btn_Done;
        private System.Windows.Forms.ProgressBar pb_Facilities;

        #endregion

        /// <summary>
        /// Reads UID.Value, so the surviving user must already have a UID when the dialog is built.
        /// </summary>
        public dMergeUsers(xLab.Common.UserDto mergto_)
        {
            InitializeComponent();
            m_DestinationUser = mergto_;
            m_ReplacementUser = m_DestinationUser.UID.Value;
            // For example, surname Doe, first name Jane and code JD give "Doe, Jane  [JD]".
            m_MergeIntoStr = m_DestinationUser.ULname + ", " + m_DestinationUser.UFname + "  [" + m_DestinationUser.ucode + "]";
        }

        /// <summary>
        /// Runs once the form is first displayed, after InitializeComponent. It replaces several
        /// designer positions and sizes, builds the table map, starts the log file and shows the
        /// warning page.
        /// </summary>
        private void dMergeUsers_Shown(object sender, EventArgs e)
        {
            // Folder for the log file. Combine only builds the path here; createLogFile is called
            // with the result further down.
            m_ProgramDataPath = System.IO.Path.Combine(Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData), "TorsaLor");
            pb_progress.Visible = false;
            lbl_Table.Visible = false;
            btn_Proceed.Enabled = false;

            // Each entry lists the columns in one xLab table that store a user UID, plus that
            // table's key column. Every column array has at least one entry, so the WHERE clause
            // built from it is never empty.
            m_Tables = new List<UpdateTables> {
                new UpdateTables {table = "patient", columns = m_Patient, keyColumn = "`pt_mrn`" },
                new UpdateTables {table = "samples", columns = m_Sample, keyColumn = "`s_id`" },
                new UpdateTables {table = "orders", columns = m_Order, keyColumn = "`o_id`" },
                new UpdateTables {table = "results", columns = m_Results, keyColumn = "`r_id`" },
                new UpdateTables {table = "container", columns = m_Container, keyColumn = "`cont_idx`" },
                new UpdateTables {table = "containerevents", columns = m_ContainerEvents, keyColumn = "`idx`" },
                new UpdateTables {table = "hxtech", columns = m_Hxtech, keyColumn = "`hxt_idx`" },
                new UpdateTables {table = "ordercancelhistory", columns = m_OrderCancelHistory, keyColumn = "`idx`" },
                new UpdateTables {table = "qcresults", columns = m_Qcresults, keyColumn = "`qcr_id`" }
            };

            // The warning box is enlarged to fill most of the form and is the only content area
            // visible on the first page.
            rtb_WarningAndCaveats.Location = new Point(18, 22);
            rtb_WarningAndCaveats.Size = new Size(753, 494);
            rtb_WarningAndCaveats.Visible = true;

            // The selection list and the progress controls are placed in the same area but stay
            // hidden until later pages.
            ar_Users.Location = new Point(18, 12);
            ar_Users.Size = new Size(727, 350);
            ar_Users.Visible = false;

            lbl_Table.Location = new Point(27, 40);
            lbl_Table.Size = new Size(34, 13);
            lbl_Table.Visible = false;

            pb_progress.Location = new Point(85, 44);
            pb_progress.Size = new Size(585, 10);
            pb_progress.Visible = false;

            rtb_MergeFrom.Location = new Point(18, 77);
            rtb_MergeFrom.Size = new Size(741, 363);
            rtb_MergeFrom.Visible = false;

            // Style manager for the progress log box, created before any logging takes place.
            tsm = new ManagerTextStyle.TextStyleManager(rtb_MergeFrom);
            m_LogP.rtb_Progress = rtb_MergeFrom;
            m_LogP.Pb = pb_progress;
            // Log files go into a subfolder of the program data path.
            m_LogP.m_LogFilePath = System.IO.Path.Combine(m_ProgramDataPath, @"MigrateUserLog");
            // Repeats the hiding done above, so only the warning box remains visible before
            // DisplayWarning writes into it.
            ar_Users.Visible = false;
            lbl_Table.Visible = false;
            pb_progress.Visible = false;
            rtb_MergeFrom.Visible = false;
            // Creates the log file before the first rtbAdd, so the working directory line can also
            // be written to the file.
            m_LogP.createLogFile("MigrateUser");
            m_LogP.rtbAdd("Working Dir: " + System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), false);
            DisplayWarning();
        }
        /// <summary>
        /// Clears the warning box and rewrites the full warning, so calling it again does not stack
        /// the text. Lines marked with the error style are the main warnings, and the success style
        /// marks the recommended precautions.
        /// </summary>
        private void DisplayWarning()
        {
            // Both the style manager and the logger are rebound to the warning box on every call.
            tsmWarning = new ManagerTextStyle.TextStyleManager(rtb_WarningAndCaveats);
            m_logPwarning = new LoggingAndProgress.LogProg();
            m_logPwarning.rtb_Progress = rtb_WarningAndCaveats;
            string mergeToStr = m_DestinationUser.ucode + " " + m_DestinationUser.ULname + "," + m_DestinationUser.UFname;
            rtb_WarningAndCaveats.Clear();
            m_logPwarning.rtbAdd("WARNING:", tsmWarning.Error);
            m_logPwarning.rtbAdd("This application will allow you to Merge users.", tsmWarning.Default);
            m_logPwarning.rtbAdd("The User " + m_MergeIntoStr + " will be the Surving User and", tsmWarning.Default);
            m_logPwarning.rtbAdd("the users you select on the next screen will be merged into " + m_MergeIntoStr, tsmWarning.Default);
            m_logPwarning.rtbAdd("Once completed, the surviving user, in this case: " + m_MergeIntoStr + "\r\nwill become the user of record in xLab for ALL data where any of the selected users were used.\r\nThis means that, for example, if you select 'Doe, Jane' as a selected user to be merged into '" + m_MergeIntoStr + "' then all places in xLab where\r\n'Doe, Jane' was the person of record, '" + m_MergeIntoStr + "' will become the person of record.", tsmWarning.Default);
            m_logPwarning.rtbAdd("ALL of the users you selected to merge into " + m_MergeIntoStr + " will be:", false);
            m_logPwarning.rtbAdd("1. Removed from xLab completely and", false);
            m_logPwarning.rtbAdd("2. Removed from any Portal Clients.",false);
            m_logPwarning.rtbAdd("THIS OPERATION CANNOT BE UNDONE!  IT IS HIGHLY RECCOMMENDED THAT YOU:", tsmWarning.Error);
            m_logPwarning.rtbAdd("1. Backup your database,", tsmWarning.Success);
            m_logPwarning.rtbAdd("2. Ensure no one is using xLab or any Portals.  This includes Workstations both local and remote,", tsmWarning.Success);
            m_logPwarning.rtbAdd("Select 'Next' to continer or 'Cancel' to exit", false);


        }
        /// <summary>
        /// Fills the selection widget with every user except the surviving one. The selected items
        /// are returned later by GetDestination and cast back to UserDto.
        /// </summary>
        private void SetupArUsers()
        {
            string mergeToStr = "Merge into " + m_DestinationUser.ULname + ", " + m_DestinationUser.UFname + " [" + m_DestinationUser.ucode + "]";
            ar_Users.initializeControl("Users", mergeToStr, "Select Users");
            // Clearing after initialization keeps a second call from listing users twice.
            ar_Users.Clear();
            ar_Users.EnableAll(false);
            // Reads the full user list. The false argument is passed through unchanged to
            // ReadUsers.
            List<xLab.Common.UserDto> lstUsers = xLab.Common.UserModel.ReadUsers(false);
            foreach (var itm in lstUsers)
            {
                // A user is listed only when it is a different object and also has a different
                // UID. For example, a separately loaded copy of the surviving user with the same
                // UID is left out.
                if (itm != m_DestinationUser && itm.UID != m_DestinationUser.UID)
                {
                    // Shows the user as "(code) full name" and stores the UserDto itself as the
                    // item, so Proceed can cast the selections directly.
                    ar_Users.AddToSource("(" + itm.ucode + ") " + itm.FullName, itm);
                }
            }
        }
        
        /// <summary>
        /// Returns the portal account that should own the merged portal records, and writes it to
        /// the client database named by dbName. When wpExistingUser is null it builds a new enabled
        /// or disabled account; otherwise it updates the given account. Both branches finish with
        /// InsertOrUpdate.
        /// </summary>
        private xLab.Common.WebPortalAccess.WebPortalUserExt AddOrUpdateWpUser ( string dbName, xLab.Common.UserDto thisUser,  xLab.Common.WebPortalAccess.WebPortalUserExt wpExistingUser )
        { 
            if (wpExistingUser == null)
            {
                // Only a new account gets a password, hashed from the xLab password. An existing
                // account keeps its current password and enabled flag.
                string passwd = WebPortal.Types.PasswordHash.HashPassword(thisUser.UPassword);
                
                // A new account takes its enabled flag from the inverse of uDNU, starts on the
                // inbox page and has status New, so InsertOrUpdate treats it as an insert.
                var newUser = new xLab.Common.WebPortalAccess.WebPortalUserExt
                {
                    enabled = !thisUser.uDNU,                // bool  
                    user_code = thisUser.ucode,                  // string
                    user_fname = thisUser.UFname,                 // string
                    user_lname = thisUser.ULname,                 // string
                    full_name = thisUser.UFname + " " + thisUser.ULname, // string
                    username = thisUser.wplogin,                 // string
                    password = passwd,                          // string
                    action_name = "/portal/inbox",                 // string
                    Permissions = WebPortal.Types.WebPortalUser.PermissionList.FromAcl(thisUser.acl), // WebPortalUser.PermissionList
                    acl = thisUser.acl,                  // long
                    Status = xLab.Enums.eStatus.New
                };
                // Writethrough to client database
                xLab.Common.WebPortalAccess.PortalUserModel.InsertOrUpdate( dbName, newUser);
                return newUser;
            }
            else
            {
                // The existing account is brought in line with the surviving xLab user's code,
                // names, portal login and ACL. Permissions is rebuilt from acl so the two fields
                // stay consistent.
                wpExistingUser.user_code = thisUser.ucode;                 // string
                wpExistingUser.user_fname = thisUser.UFname;                // string
                wpExistingUser.user_lname = thisUser.ULname;                // string
                wpExistingUser.full_name = thisUser.UFname + " " + thisUser.ULname; 
                wpExistingUser.username = thisUser.wplogin;                // string
                wpExistingUser.Permissions = WebPortal.Types.WebPortalUser.PermissionList.FromAcl(thisUser.acl);
                wpExistingUser.acl = thisUser.acl;

                // Writethrough to client database 
                wpExistingUser.Status = xLab.Enums.eStatus.Updated;
                // Status Updated is set first so InsertOrUpdate writes this account as an update.
                xLab.Common.WebPortalAccess.PortalUserModel.InsertOrUpdate(dbName, wpExistingUser);
                
                return wpExistingUser;
            }
        }
        /// <summary>
        /// For each table in m_Tables, selects every row where any listed column equals the source
        /// UID, then updates only the matching columns of that row to the surviving UID, addressed
        /// by the key column. The method contains no await, so it runs to completion on the calling
        /// thread. It always returns true, and any database exception propagates to the caller.
        /// </summary>
        private async Task<bool> UpdateXlabTables(xLab.Common.UserDto xLabuser)
        {
            this.InvokeIfRequired(code =>  m_LogP.rtbAdd("Updating xLab Tables for " + xLabuser.ULname + ", " + xLabuser.UFname + "  [" + xLabuser.ucode + "]", false));
            // One connection serves every table for this user and is disposed after the last
            // table.
            using (MySqlClient.MySqlClientProxy proxy = new MySqlClient.MySqlClientProxy())
            {
                foreach (UpdateTables table in m_Tables)
                {
                    // Builds a comma-separated column list followed by the key column. For samples
                    // this gives
                    // "`s_bycreated`,`s_byordered`,`s_bycollected`,`s_byreceived`,`s_reviewedby`,`s_id`".
                    string selectList = string.Empty;
                    foreach (string column in table.columns)
                    {
                        if (string.IsNullOrWhiteSpace(selectList))
                        {
                            selectList = column;
                        }
                        else
                        {
                            selectList = selectList + "," + column;
                        }
                    }
                    // The key column is always selected so each returned row can be addressed in
                    // its own UPDATE.
                    if (string.IsNullOrWhiteSpace(selectList))
                    {
                        selectList = table.keyColumn;
                    }
                    else
                    {
                        selectList = selectList + "," + table.keyColumn;
                    }
                    // Joins one equality per column with "or". For patient with UID 42 this gives
                    // "`pt_createby` = 42", and for results it gives "`r_verifiedby` = 42".
                    string whereList = string.Empty;
                    foreach (string column in table.columns)
                    {
                        if (string.IsNullOrWhiteSpace(whereList))
                        {
                            whereList = string.Format("{0} = {1}", column, xLabuser.UID);
                        }
                        else
                        {
                            whereList = string.Format("{0} or {1} = {2}", whereList, column, xLabuser.UID);
                        }
                    }
                    string sql = @"
SELECT
    " + selectList + @"  
FROM
    " + table.table + @"
WHERE " + whereList + @"
";
                    DataTable dt = proxy.DtQuery(sql);
                    // Tables with no matching rows leave the progress bar and label unchanged.
                    if (dt.Rows.Count > 0)
                    {
                        bool bFoundOne = false;
                        // Progress controls are touched on the UI thread, with one step per
                        // returned row.
                        this.InvokeIfRequired(code => {
                            pb_progress.Maximum = dt.Rows.Count;
                            pb_progress.Minimum = 0;
                            pb_progress.Value = 0;
                            pb_progress.Visible = true;
                            lbl_Table.Text = "Table: " + table.table;
                            lbl_Table.Visible = true;
                        });

                            foreach (DataRow row in dt.Rows)
                        {
                            // Per-row buffers sized to the table's column count. Matches fill them
                            // from index 0, and unused slots stay null so the SET builder skips
                            // them.
                            int columnCnt = 0;
                            int maxColumns = table.columns.Length;
                            string[] newValue = new string[maxColumns];
                            string[] columnName = new string[maxColumns];
                            string _keyColumn = string.Empty;
                            string _keyValue = string.Empty;
                            bFoundOne = false;
                            foreach (string column in table.columns)
                            {
                                // Checks each listed column separately, because one row may
                                // reference the source user in several columns.
                                if (row.ToInt(column, true) == xLabuser.UID)
                                {
                                    bFoundOne = true;
                                    _keyColumn = table.keyColumn;
                                    // DataTable column names come back without backticks, so they
                                    // are removed before the value is read.
                                    _keyValue = row[_keyColumn.Replace("`", "")].ToString();
                                    columnName[columnCnt] = column;
                                    newValue[columnCnt] = m_DestinationUser.UID.ToString();
                                    columnCnt++;
                                }

                            }
                            // A row where no column compares equal still advances the bar, so the
                            // bar can reach its maximum.
                            if (!bFoundOne)
                            {
                                if (pb_progress.Value < pb_progress.Maximum)
                                    pb_progress.Value++;
                            }
                            else
                            {
                                // This is the one to update.  Build update string
                                string setList = string.Empty;
                                // For a samples row where s_byordered and s_reviewedby equal 42
                                // and the surviving UID is 7, this builds "Set `s_byordered` = 7,
                                // `s_reviewedby` = 7". Columns holding other users are left out
                                // and keep their values.
                                for (int ndx = 0; ndx < newValue.Length; ndx++)
                                {
                                    if (!string.IsNullOrWhiteSpace(columnName[ndx]))
                                    {
                                        if (string.IsNullOrEmpty(setList))
                                        {
                                            setList = "Set " + columnName[ndx] + " = " + newValue[ndx];
                                        }
                                        else
                                        {
                                            setList = setList + ", " + columnName[ndx] + " = " + newValue[ndx];
                                        }
                                    }
                                }
                                // The key value is written as a quoted SQL string, with each
                                // backslash and single quote doubled. For example, a key O'1
                                // becomes 'O''1'.
                                string updateSQL = @"
UPDATE
    " + table.table + @"
    " + setList + @"
WHERE 
    " + _keyColumn + @" = '" + _keyValue.Replace("\\", "\\\\").Replace("'", "''") + @"'
";
                                proxy.Update(updateSQL);
                                this.InvokeIfRequired(code => {
                                    if (pb_progress.Value < pb_progress.Maximum)
                                        pb_progress.Value++;
                                });
                            }
                        }
                    }
                }
            }

            // Always true; failures surface as exceptions instead of a false result.
            return true;
            
        }

        /// <summary>
        /// Runs the merge in a fixed order: map portal accounts, rewrite xLab tables, move portal
        /// samples and orders, mark portal accounts deleted, then mark xLab users deleted. Any
        /// exception, including one logged in the per-client portal block, jumps to the outer catch and skips both
        /// delete steps, so the accounts are only marked deleted after their records have moved.
        /// </summary>
        private async void btn_Proceed_Click(object sender, EventArgs e)
        {
            // Proceed does nothing but log a line until at least one user is selected.
            List<object> destin = ar_Users.GetDestination();
            if (destin.Count == 0)
            {
                m_LogP.rtbAdd("No Users were selected", false);
                return;
            }
            if (m_ReplacementUser < 1)
            {
                return;
            }
            // Every button is disabled for the whole run. Only Done is re-enabled, after the
            // background work finishes.
            btn_Proceed.Enabled = false;
            btn_Next.Enabled = false;
            btn_MergeUsers.Enabled = false;
            btn_Done.Enabled = false;
            btn_Cancel.Enabled = false;
            // Set before the work starts; the outer catch clears it again if anything throws.
            UserDeleted = true;
            ar_Users.Visible = false;
            rtb_MergeFrom.Visible = true;
            pb_progress.Visible = true;
            // The merge runs off the UI thread, and all control updates inside go through
            // InvokeIfRequired. Awaiting from the click handler resumes on the UI thread, so the
            // Done button lines below run there.
            await Task.Run(async () =>
            {
                try
                {
                    // The client list is rebuilt on each run, so entries from a previous attempt
                    // are not carried over.
                    m_portalUserList = new List<PortalUserList>();
                    m_portalUserList.Clear();

                    // Users to mark Deleted at the end, added only after their xLab tables have
                    // been rewritten.
                    List<xLab.Common.UserDto> xLabDeleteList = new List<xLab.Common.UserDto>();
                    using (MySqlClient.MySqlClientProxy proxy = new MySqlClient.MySqlClientProxy())
                    {

                        this.InvokeIfRequired(code => m_LogP.rtbAdd("Collecting Information", false));
                        {
                            // Step one: for each selected user, each facility link is resolved to
                            // a facility, and its fcode is looked up as a portal client id.
                            // Facilities with no portal client are skipped.
                            List<object> destinations = ar_Users.GetDestination();
                            foreach (object aritm in destinations)
                            {
                                xLab.Common.UserDto xLabFromUser = (xLab.Common.UserDto)aritm;
                                foreach (xLab.Common.UserToFacility userToFacility in xLabFromUser.userToFacility)
                                {
                                    xLab.Common.FacilityDto thisFacility = xLab.Common.FacilityModel.FromId(userToFacility.facility);
                                    xLab.Common.WebPortalAccess.PortalClientsDto client = xLab.Common.WebPortalAccess.PortalClientsModel.FromClientId(thisFacility.fcode);
                                    if (client != null)
                                    {
                                        
                                        // Search the user list for the destinaiton user that is to replace the ones selected
                                        xLab.Common.WebPortalAccess.WebPortalUserExt destUser = client.users.Find(u => u.user_code.ToUpper() == m_DestinationUser.ucode.ToUpper());
                                        // Search the user list for the source user that is given in the portal.  This will be replaced with the destinaiton portal user.
                                        xLab.Common.WebPortalAccess.WebPortalUserExt fromUser = client.users.Find(u => u.user_code.ToUpper() == xLabFromUser.ucode.ToUpper());
                                        // A client gets an entry only when at least one selected
                                        // user has an account in it. The entry is found again by
                                        // client reference, and the surviving account is recorded
                                        // only when the entry is first created.
                                        if (fromUser != null)
                                        {
                                            PortalUserList pUser = m_portalUserList.Find(pu => pu.client == client);
                                            if (pUser == null)
                                            {
                                                PortalUserList aItem = new PortalUserList
                                                {
                                                    client = client,
                                                    clientToUser = destUser
                                                };
                                                m_portalUserList.Add(aItem);
                                                pUser = aItem;
                                            }
                                            // Reference check: if the source lookup returned the
                                            // same object as the surviving account, that object is
                                            // not queued for moving or deletion.
                                            if (destUser != fromUser)
                                            {
                                                pUser.clientFromUsers.Add(fromUser);
                                            }
                                        }

                                    }
                                }
                            }
                            // Now Update xLab information
                            this.InvokeIfRequired(code => m_LogP.rtbAdd("Updating xLab Tables", false));
                            // Step two reads the selection again and rewrites the xLab tables for
                            // each selected user. Contains keeps a user from being queued twice
                            // for deletion.
                            destinations = ar_Users.GetDestination();
                            foreach (object aruser in destinations)
                            {

                                await UpdateXlabTables((xLab.Common.UserDto)aruser);
                                if (!xLabDeleteList.Contains((xLab.Common.UserDto)aruser))
                                {
                                    xLabDeleteList.Add((xLab.Common.UserDto)aruser);
                                }

                            }
                            // Work through the list of portal users that need to be replaced with a single portal user
                            this.InvokeIfRequired(code => m_LogP.rtbAdd("Updating Portal Users", false));
                            // Step three: for every source portal account, ensure the client has a
                            // surviving account, then move that account's portal samples and
                            // orders to it.
                            foreach (PortalUserList pitm in m_portalUserList)
                            {
                                foreach (xLab.Common.WebPortalAccess.WebPortalUserExt itm in pitm.clientFromUsers)
                                {

                                    var thisUser = itm;
                                    var portalUser = pitm.clientToUser;
                                    this.InvokeIfRequired(code => m_LogP.rtbAdd("Updating " + pitm.client.client_id, false));
                                    // Runs only while the client has no surviving account. The
                                    // first source account in the client fills it in, and later
                                    // source accounts reuse it.
                                    if (portalUser == null)
                                    {
                                        // Any commas are removed from the surviving user's
                                        // FullName before it is compared exactly with each
                                        // account's full_name.
                                        string fullName = m_DestinationUser.FullName.Replace(",", "");
                                        var existingUser = pitm.client.users
                                                   .Find(u => u.full_name == fullName);
                                        if (existingUser != null)
                                        {
                                            //  Exists → update the record
                                            this.InvokeIfRequired(code => m_LogP.rtbAdd("Updating portal user", false));
                                            // Both branches call AddOrUpdateWpUser; when
                                            // existingUser is null the method creates a new
                                            // account instead of updating one.
                                            portalUser = AddOrUpdateWpUser(pitm.client.db_name, m_DestinationUser, existingUser);
                                        }
                                        else
                                        {
                                            // Doesn't exist in portal db, so just create a portal user 
                                            this.InvokeIfRequired(code => m_LogP.rtbAdd("Creating portal user", false));
                                            portalUser = AddOrUpdateWpUser(pitm.client.db_name, m_DestinationUser, existingUser);
                                        }
                                        // Storing the account on the client entry makes later
                                        // source users in the same client reuse it instead of
                                        // creating another.
                                        pitm.clientToUser = portalUser;
                                    }
                                    // Maps the portal account back to its selected xLab user by
                                    // ucode, ignoring case. With no match, this account's portal samples
                                    // and orders are not moved.
                                    xLab.Common.UserDto xLabUser = null;
                                    foreach (xLab.Common.UserDto tmpUser in ar_Users.GetDestination())
                                    {
                                        if (tmpUser.ucode.ToUpper() == thisUser.user_code.ToUpper())
                                        {
                                            xLabUser = tmpUser;
                                            break;
                                        }
                                    }
                                    if (xLabUser != null)
                                    {
                                        // Label used only in the progress messages for this source
                                        // account.
                                        string sXlabFrom = xLabUser.ULname + ", " + xLabUser.UFname + " [" + xLabUser.ucode + "]";
                                        string sXLabTo = m_DestinationUser.ULname + ", " + m_DestinationUser.UFname + "  [" + m_DestinationUser.ucode + "]";

                                        /* Now, set the xLab user to be deleted later   */

                                        ToDeleteWhenDone xLabToDelete = m_DeleteWhenDone.Find(u => u.xLabUser == xLabUser);
                                        // The entry is created the first time this xLab user is
                                        // seen and records the client of that first sighting.
                                        // Later clients only add to its portal account list.
                                        if (xLabToDelete == null)
                                        {
                                            xLabToDelete = new ToDeleteWhenDone
                                            {
                                                xLabUser = xLabUser,
                                                client = pitm.client

                                            };
                                            m_DeleteWhenDone.Add(xLabToDelete);
                                        }
                                        xLabToDelete.wpUsers.Add(thisUser);


                                        //update the WPUser
                                        try
                                        {
                                            // Connects to this client's own database, named by
                                            // db_name, instead of the xLab database.
                                            using (MySqlClient.MySqlClientProxy pClientProxy = new MySqlClient.MySqlClientProxy(pitm.client.db_name))
                                            {

                                                this.InvokeIfRequired(code => m_LogP.rtbAdd("Updating portal samples in " + pitm.client.client_id + " for " + sXlabFrom, false));
                                                // When the source and surviving accounts share a
                                                // user_id there is nothing to move, so the sample
                                                // pass is skipped. The order pass below has no such
                                                // check.
                                                if (thisUser.user_id != portalUser.user_id)
                                                {
                                                    // Selects every sample where either column holds the
                                                    // source account's id, using a parameter for the id.
                                                    string qForOrderedOrCollected = @"
SELECT 
    `sid`,`orderedby`, `collectedby`
FROM
    `sample`
WHERE
    `orderedby` = @From
OR
    `collectedby` = @From
";
                                                    pClientProxy.ClearParameters();
                                                    pClientProxy.SetAndAdd("@From", thisUser.user_id, pClientProxy);
                                                    DataTable dtRows = pClientProxy.DtQuery(qForOrderedOrCollected);
                                                    // Only the columns equal to the source id are
                                                    // replaced in the row, then both columns are written
                                                    // back so the other one keeps its value. For
                                                    // example, orderedby 12 and collectedby 30, moving
                                                    // 12 to 5, is written as 5 and 30.
                                                    foreach (DataRow row in dtRows.Rows)
                                                    {
                                                        // Parameters are cleared for each row so every
                                                        // UPDATE carries only its own three values.
                                                        pClientProxy.ClearParameters();
                                                        if (row.ToInt("orderedby", true) == thisUser.user_id)
                                                        {
                                                            row["orderedby"] = portalUser.user_id;
                                                        }
                                                        if (row.ToInt("collectedby", true) == thisUser.user_id)
                                                        {
                                                            row["collectedby"] = portalUser.user_id;
                                                        }
                                                        string uForOrderedOrCollected = @"
UPDATE
    `sample`
SET
    `orderedby` = @OrderedBy,
    `collectedby` = @CollectedBy
WHERE
    `sid` = @SID";
                                                        pClientProxy.SetAndAdd("@OrderedBy", row.ToInt("orderedby", true), pClientProxy);
                                                        pClientProxy.SetAndAdd("@CollectedBy", row.ToInt("collectedby", true), pClientProxy);
                                                        pClientProxy.SetAndAdd("@SID", row.ToInt("sid", true), pClientProxy);
                                                        pClientProxy.NonQuery(uForOrderedOrCollected);
                                                    }
                                                }




                                                //Update ORders 
                                                this.InvokeIfRequired(code => m_LogP.rtbAdd("Updating portal orders in " + pitm.client.client_id + " for " + sXlabFrom, false));
                                                // Same pattern for orders, covering the requestor
                                                // and collector identifiers.
                                                string qOrders = @"
SELECT
    `order_id`,`requestor_identifier`,`collector_identifier`
FROM
    `orders`
WHERE
    `requestor_identifier` = @id
OR
    `collector_identifier` = @id";
                                                pClientProxy.ClearParameters();
                                                pClientProxy.SetAndAdd("@id", thisUser.user_id, pClientProxy);
                                                DataTable dt = pClientProxy.DtQuery(qOrders);
                                                if (dt.Rows.Count > 0)
                                                {
                                                    foreach (DataRow row in dt.Rows)
                                                    {
                                                        pClientProxy.ClearParameters();
                                                        string uOrders = @"
UPDATE
    `orders`
SET
    `requestor_identifier` = @Requestor,
    `collector_identifier` = @Collector
WHERE
    `order_id` = @IDX
    ";
                                                        // The requestor keeps its current value unless it
                                                        // equals the source id, in which case it takes the
                                                        // surviving account's id.
                                                        if (row.ToInt("requestor_identifier", true) != thisUser.user_id)
                                                        {
                                                            pClientProxy.SetAndAdd("@Requestor", row.ToInt("requestor_identifier", true), pClientProxy);
                                                        }
														else
														{
															pClientProxy.SetAndAdd("@Requestor", portalUser.user_id, pClientProxy);
														}
                                                        if (row.ToInt("`collector_identifier`", true) != thisUser.user_id)
                                                        {
                                                            pClientProxy.SetAndAdd("@Collector", row.ToInt("collector_identifier", true), pClientProxy);
                                                        }
														else
														{
															pClientProxy.SetAndAdd("@Collector", portalUser.user_id, pClientProxy);
														}
                                                        // The order is addressed by order_id, and each order
                                                        // is written in its own statement.
                                                        pClientProxy.SetAndAdd("@IDX", row.ToInt("order_id", true), pClientProxy);
                                                        pClientProxy.NonQuery(uOrders);

                                                    }
                                                }
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            // Only the stack trace is written to the log, not the
                                            // exception message.
                                            this.InvokeIfRequired(code => m_LogP.rtbAdd("Exception: " + ex.StackTrace, false));
                                            throw;
                                        }

                                        // Advances once for each source portal account that was
                                        // mapped back to a selected xLab user and had its records
                                        // moved.
                                        this.InvokeIfRequired(code => pb_Facilities.Value = pb_Facilities.Value + 1);
                                    }
                                }
                            }
                            // Step four: marks every source account Deleted in its client database
                            // and writes it through InsertOrUpdate. An account that shares its
                            // user_id with the surviving account is left as it is. clientToUser
                            // has been set in step three for every entry that has source accounts.
                            this.InvokeIfRequired(code => m_LogP.rtbAdd("Removing discarded users from Portal client", false));
                            foreach (PortalUserList pitm in m_portalUserList)
                            {
                                // Adjust the user status so they won't load
                                foreach (xLab.Common.WebPortalAccess.WebPortalUserExt itm in pitm.clientFromUsers)
                                {
                                    var thisUser = itm;
                                    if (thisUser.user_id != pitm.clientToUser.user_id)
                                    {
                                        itm.Status = xLab.Enums.eStatus.Deleted;
                                        xLab.Common.WebPortalAccess.PortalUserModel.InsertOrUpdate(pitm.client.db_name, itm);
                                    }

                                }
                            }
                            // Finally, go on and mark all the xlab users with a deleted state 
                            foreach (xLab.Common.UserDto itm in xLabDeleteList)
                            {
                                itm.Status = xLab.Enums.eStatus.Deleted;
                                xLab.Common.UserModel.InsertOrUpdate(itm);

                            }

                        }
                        return;
                    }
                }
                catch (Exception ex)
                {
                    // A failure at any step reports to the caller that the merge did not complete.
                    // Changes already written before the exception stay in place.
                    UserDeleted = false;
                    this.InvokeIfRequired(code => m_LogP.rtbAdd("Exception: " + ex.StackTrace, false));
                    return;
                }

            });
            // Runs on the UI thread after the background task ends, whether it succeeded or
            // failed, so the user can close the dialog.
            btn_Done.Enabled = true;
            btn_Done.Visible = true;
        }


        /// <summary>
        /// Closes the dialog with UserDeleted set to false.
        /// </summary>
        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            UserDeleted = false;
            this.Close();
        }

        /// <summary>
        /// Fills the selection list, switches from the warning page to the list, and makes Proceed
        /// available.
        /// </summary>
        private void btn_MergeUsers_Click(object sender, EventArgs e)
        {
            SetupArUsers();
            rtb_WarningAndCaveats.Visible = false;
            ar_Users.Visible = true;
            btn_MergeUsers.Enabled = false;
            btn_Proceed.Enabled = true;
            btn_Proceed.Visible = true;
        }

        /// <summary>
        /// Asks for explicit confirmation of the warning. OK reveals the Merge Users button and the
        /// selection list, which stays empty until Merge Users is clicked; Cancel closes the
        /// dialog.
        /// </summary>
        private void btn_Next_Click(object sender, EventArgs e)
        {
            string destinationUserStr = m_DestinationUser.ULname + ", " + m_DestinationUser.UFname + " [" + m_DestinationUser.ucode + "]";

            if (MessageBox.Show("\r\nI have read and understand the Warnings and Caveats given.  I understand that all selected users\r\nwill be replaced by " + destinationUserStr + " AND\r\nall of the selected users will be removed from xLab and any portal clients that use them.", "WARNING", MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                btn_MergeUsers.Visible = true;
                rtb_WarningAndCaveats.Visible = false;
                ar_Users.Visible = true;

            }
            else
            {
                Close();
            }
        }

        /// <summary>
        /// Handler wired to the Cancel button in InitializeComponent. It leaves UserDeleted
        /// unchanged, which is still false here because Cancel is disabled once Proceed starts.
        /// </summary>
        private void btn_Cancel_Click_1(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Closes the dialog after a merge attempt. The result is reported through UserDeleted.
        /// </summary>
        private void btn_Done_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Disposes the designer component container when one exists, then the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Several controls start hidden, and the Shown handler later replaces the
        /// positions and sizes of the warning box, selection list, label, progress bar and log box.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbl_Table = new System.Windows.Forms.Label();
            this.pb_progress = new System.Windows.Forms.ProgressBar();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.btn_Proceed = new System.Windows.Forms.Button();
            this.rtb_MergeFrom = new System.Windows.Forms.RichTextBox();
            this.ar_Users = new xWidgets.AddRemoveItems();
            this.rtb_WarningAndCaveats = new System.Windows.Forms.RichTextBox();
            this.btn_MergeUsers = new System.Windows.Forms.Button();
            this.btn_Next = new System.Windows.Forms.Button();
            this.btn_Done = new System.Windows.Forms.Button();
            this.pb_Facilities = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // lbl_Table
            // 
            this.lbl_Table.AutoSize = true;
            this.lbl_Table.Location = new System.Drawing.Point(15, 44);
            this.lbl_Table.Name = "lbl_Table";
            this.lbl_Table.Size = new System.Drawing.Size(34, 13);
            this.lbl_Table.TabIndex = 8;
            this.lbl_Table.Text = "Table";
            // 
            // pb_progress
            // 
            this.pb_progress.Location = new System.Drawing.Point(85, 44);
            this.pb_progress.Name = "pb_progress";
            this.pb_progress.Size = new System.Drawing.Size(585, 10);
            this.pb_progress.TabIndex = 7;
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Location = new System.Drawing.Point(18, 522);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 10;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click_1);
            // 
            // btn_Proceed
            // 
            this.btn_Proceed.Location = new System.Drawing.Point(713, 522);
            this.btn_Proceed.Name = "btn_Proceed";
            this.btn_Proceed.Size = new System.Drawing.Size(75, 23);
            this.btn_Proceed.TabIndex = 9;
            this.btn_Proceed.Text = "Proceed";
            this.btn_Proceed.UseVisualStyleBackColor = true;
            this.btn_Proceed.Visible = false;
            this.btn_Proceed.Click += new System.EventHandler(this.btn_Proceed_Click);
            // 
            // rtb_MergeFrom
            // 
            this.rtb_MergeFrom.Location = new System.Drawing.Point(18, 69);
            this.rtb_MergeFrom.Name = "rtb_MergeFrom";
            this.rtb_MergeFrom.Size = new System.Drawing.Size(741, 152);
            this.rtb_MergeFrom.TabIndex = 11;
            this.rtb_MergeFrom.Text = "";
            // 
            // ar_Users
            // 
            this.ar_Users.Location = new System.Drawing.Point(18, 399);
            this.ar_Users.Name = "ar_Users";
            this.ar_Users.Size = new System.Drawing.Size(727, 51);
            this.ar_Users.TabIndex = 14;
            // 
            // rtb_WarningAndCaveats
            // 
            this.rtb_WarningAndCaveats.Location = new System.Drawing.Point(35, 260);
            this.rtb_WarningAndCaveats.Name = "rtb_WarningAndCaveats";
            this.rtb_WarningAndCaveats.Size = new System.Drawing.Size(753, 24);
            this.rtb_WarningAndCaveats.TabIndex = 16;
            this.rtb_WarningAndCaveats.Text = "";
            // 
            // btn_MergeUsers
            // 
            this.btn_MergeUsers.Location = new System.Drawing.Point(340, 522);
            this.btn_MergeUsers.Name = "btn_MergeUsers";
            this.btn_MergeUsers.Size = new System.Drawing.Size(75, 23);
            this.btn_MergeUsers.TabIndex = 18;
            this.btn_MergeUsers.Text = "Merge Users";
            this.btn_MergeUsers.UseVisualStyleBackColor = true;
            this.btn_MergeUsers.Visible = false;
            this.btn_MergeUsers.Click += new System.EventHandler(this.btn_MergeUsers_Click);
            // 
            // btn_Next
            // 
            this.btn_Next.Location = new System.Drawing.Point(437, 522);
            this.btn_Next.Name = "btn_Next";
            this.btn_Next.Size = new System.Drawing.Size(75, 23);
            this.btn_Next.TabIndex = 19;
            this.btn_Next.Text = "Next";
            this.btn_Next.UseVisualStyleBackColor = true;
            this.btn_Next.Click += new System.EventHandler(this.btn_Next_Click);
            // 
            // btn_Done
            // 
            this.btn_Done.Location = new System.Drawing.Point(536, 522);
            this.btn_Done.Name = "btn_Done";
            this.btn_Done.Size = new System.Drawing.Size(75, 23);
            this.btn_Done.TabIndex = 20;
            this.btn_Done.Text = "Done";
            this.btn_Done.UseVisualStyleBackColor = true;
            this.btn_Done.Visible = false;
            this.btn_Done.Click += new System.EventHandler(this.btn_Done_Click);
            // 
            // pb_Facilities
            // 
            this.pb_Facilities.Location = new System.Drawing.Point(85, 28);
            this.pb_Facilities.Name = "pb_Facilities";
            this.pb_Facilities.Size = new System.Drawing.Size(585, 10);
            this.pb_Facilities.TabIndex = 21;
            this.pb_Facilities.Visible = false;
            // 
            // dMergeUsers
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 547);
            this.Controls.Add(this.pb_Facilities);
            this.Controls.Add(this.btn_Done);
            this.Controls.Add(this.btn_Next);
            this.Controls.Add(this.btn_MergeUsers);
            this.Controls.Add(this.rtb_WarningAndCaveats);
            this.Controls.Add(this.ar_Users);
            this.Controls.Add(this.rtb_MergeFrom);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_Proceed);
            this.Controls.Add(this.lbl_Table);
            this.Controls.Add(this.pb_progress);
            this.Name = "dMergeUsers";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Remove Duplicates or Merge users";
            this.Shown += new System.EventHandler(this.dMergeUsers_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
