/*
 * Maintains application user accounts in a grid-and-editor screen, and mirrors each user onto web
 * portal user records for every assigned facility that maps to a portal client. InitControl lays
 * out the group boxes, loads the combo options and the portal helper, and then fillFGUser fills
 * the grid and hooks the mouse-up handler that opens a row for editing. Opening a row or clicking
 * New User sets the shared state (m_UpdateState, m_CurrentUser, m_WpCurrentUser,
 * m_CurrentFacilities). btn_SaveUpdate_Click later compares that state against the facility picker
 * to find which facilities were added or removed. Saving validates the form, writes portal users
 * to each client database, upserts the user and then patches the grid in place.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace xLab
{
  using WebPortal.Types;

  using C1.Win.C1FlexGrid;

  using CommonLib;

  using prineTia.Framework;

  using xLab.Common;

  using WebPortalAccess = xLab.Common.WebPortalAccess;

  using xWidgets;

  public partial class cUserMaint : UserControl, IControlInit
  {
    #region Fields

    /// <summary>
    /// Portal clients loaded from the helper in InitControl.
    /// </summary>
    private List<PortalClientDto> m_Clients = new List<PortalClientDto>();
    /// <summary>
    /// Facilities the user had when editing began. GetFacilitiesAdded and GetFacilitiesRemoved diff
    /// the picker against this baseline. It is reset to empty for a new user, so every picked
    /// facility then counts as added.
    /// </summary>
    private List<FacilityDto> m_CurrentFacilities = new List<FacilityDto>();
    /// <summary>
    /// Users loaded by fillFGUser. Grid rows are matched back to entries by ucode, and each newly
    /// saved user is appended here.
    /// </summary>
    private List<UserDto> userList;
    /// <summary>
    /// Created in InitControl. Every facility-to-portal-client lookup goes through it, so the
    /// picker and save handlers need InitControl to have run first.
    /// </summary>
    private xPortalHelper wph;

    /// <summary>
    /// True after a grid row is opened for editing and false for New User. It picks the save branch
    /// and decides whether validateSave checks that the code is unique.
    /// </summary>
    private bool m_UpdateState;

    /// <summary>
    /// Grid row being edited. An update save writes the name and group back to this index.
    /// </summary>
    private int m_CurrentRow;

    /// <summary>
    /// Set by the checkbox and permission-text change handlers. When it is true, an update save
    /// also rewrites the ACL on portal users at facilities that were kept, not only at facilities
    /// that were added.
    /// </summary>
    private bool m_PermissionsChanged;

    /// <summary>
    /// Portal record found for the edited user while the row was opened. With several portal
    /// clients, the last match wins. Null means no portal account exists, which shows the
    /// create-password fields instead of the change-password ones.
    /// </summary>
    private WebPortalAccess.WebPortalUserExt m_WpCurrentUser;

    /// <summary>
    /// User being edited or created. Update save and delete act on this instance directly.
    /// </summary>
    private UserDto m_CurrentUser;

    #endregion

    #region Constructors and Destructors

    public cUserMaint()
    {
      this.InitializeComponent();
    }

    #endregion

    #region Methods

    /// <summary>
    /// Sets up layout and data sources and then fills the grid. Only the user list starts visible;
    /// the editor, portal ACL and facility boxes appear when a row is opened or New User is
    /// clicked.
    /// </summary>
    public void InitControl()
    {
      MenuColors.SetScreenToolStrip(this.menuStrip1);
      this.BackColor = System.Drawing.Color.Transparent;

      try
      {
        // The editor box sits over the same area as the user list, and the two are toggled so that
        // only one shows at a time.
        this.gb_Users.Location = (System.Drawing.Point)this.Scaled(15, 70);
        this.gb_Users.Size = this.Scaled(986, 130);
        this.gb_Users.Visible = false;

        this.gb_WpAcl.Location = (System.Drawing.Point)this.Scaled(15, 209);
        this.gb_WpAcl.Size = this.Scaled(288, 346);
        this.gb_WpAcl.Visible = false;

        this.gb_Locations.Location = (System.Drawing.Point)this.Scaled(316, 209);
        this.gb_Locations.Size = this.Scaled(683, 358);
        this.gb_Locations.Visible = false;

        this.gb_UserList.Location = (System.Drawing.Point)this.Scaled(36, 75);
        this.gb_UserList.Size = this.Scaled(960, 626);
        this.gb_UserList.Visible = true;

        // update user's group cebonex
        ModelBs.SetComboEx(this.gcb_UserGroup, GroupModel.MakeCbOptions(null, "", "", "", null), AutoCompleteMode.SuggestAppend);
        this.gcb_UserGroup.Set(null, xLab.Enums.eBsAdditions.none);

        ModelBs.SetComboEx(this.gcb_StartUp, MenuModel.MakeCbOptions(null, eMainMenuType.Screen, "", "", "", null), AutoCompleteMode.SuggestAppend);
        this.gcb_StartUp.Set(null, xLab.Enums.eBsAdditions.none);

        // Besides the stored facilities, the base-facility combo also offers FacilityDto.None as
        // an entry.
        ModelBs.SetComboEx(this.gcb_Facility, FacilityModel.MakeCbOptions(null, null, null, null, new List<FacilityDto>() { FacilityDto.None }), AutoCompleteMode.SuggestAppend);
        // Unsubscribing before subscribing keeps one handler attached even if InitControl runs
        // more than once; otherwise each extra call would fire the handler again.
        this.ar_Facilities.OnAddToDestination -= this.Ar_Facilities_OnAddToDestination;
        this.ar_Facilities.OnAddToDestination += this.Ar_Facilities_OnAddToDestination;

        this.ar_Facilities.OnRemoveFromDestination -= this.Ar_Facilities_OnRemoveFromDestination;
        this.ar_Facilities.OnRemoveFromDestination += this.Ar_Facilities_OnRemoveFromDestination;

        // Only super users see the permission checkbox and the base-facility picker. Everyone else
        // gets the base facility preset to the session facility, with the picker hidden.
        if (UserModel.IsSuperUser(QSCommonEnv.mUID))
        {
          this.ckb_Permission.Visible = true;
          this.gcb_Facility.Visible = true;
          this.lbl_Facility.Visible = true;
        }
        else
        {
          this.ckb_Permission.Visible = false;
          this.gcb_Facility.Visible = false;
          this.lbl_Facility.Visible = false;
          this.gcb_Facility.Set(QSCommonEnv.Facility, xLab.Enums.eBsAdditions.none);
        }

        this.wph = new xPortalHelper();
        this.m_Clients = this.wph.ReadxPortalClients();

        this.gb_WpAcl.Visible = false;

        // The create and change password fields share one position, and only their visibility
        // decides which one the user sees.
        this.lbl_ChangePw.Location = new System.Drawing.Point(24, 34);
        this.tb_ChangeWpUserPassword.Location = new System.Drawing.Point(122, 31);
        this.lbl_CreatePw.Location = new System.Drawing.Point(24, 34);
        this.tb_CreateWpPassword.Location = new System.Drawing.Point(122, 31);
        this.lbl_CreatePw.Visible = false;
        this.tb_CreateWpPassword.Text = string.Empty;
        this.tb_CreateWpPassword.Visible = false;
        this.lbl_ChangePw.Visible = false;
        this.tb_ChangeWpUserPassword.Text = string.Empty;
        this.tb_ChangeWpUserPassword.Visible = false;
      }
      catch (Exception)
      {
      }

      // Placed outside the try, so the grid is still filled if any setup step above throws.
      this.fillFGUser();
    }

    /// <summary>
    /// Runs after a facility leaves the picker. It scans all remaining facilities and hides the
    /// portal ACL box only when none of them maps to a portal client. This handler never shows the
    /// box; that happens on add.
    /// </summary>
    private void Ar_Facilities_OnRemoveFromDestination(object sender, AddRemoveItems.myEventArgs e)
    {
      bool hasWpClient = false;
      var currents = this.ar_Facilities.GetDestination().Cast<FacilityDto>().ToList();
      foreach (var facility in currents)
      {
        var client = this.wph.GetFacilityClient(facility);
        if (client != null)
        {
          hasWpClient = true;
        }
      }

      if (!hasWpClient)
      {
        this.gb_WpAcl.Visible = false;
      }
    }

    /// <summary>
    /// When the added facility has a portal client, it shows the ACL box and picks the password
    /// fields. The create-password field appears when the user has no portal account, and the
    /// change-password field appears otherwise; the confirm box shows in both cases. Facilities
    /// without a client change nothing.
    /// </summary>
    private void Ar_Facilities_OnAddToDestination(object sender, AddRemoveItems.myEventArgs e)
    {
      FacilityDto facility = (FacilityDto)e.obj;
      var client = this.wph.GetFacilityClient(facility);
      if (client != null)
      {
        if (this.m_WpCurrentUser == null)
        {
          this.tb_CreateWpPassword.Visible = true;
          this.lbl_CreatePw.Visible = true;
          this.tb_ConfirmPw.Visible = true;
          this.tb_ChangeWpUserPassword.Visible = false;
          this.lbl_ChangePw.Visible = false;
        }
        else
        {
          this.tb_CreateWpPassword.Visible = false;
          this.lbl_CreatePw.Visible = false;
          this.tb_ConfirmPw.Visible = true;
          this.tb_ChangeWpUserPassword.Visible = true;
          this.lbl_ChangePw.Visible = true;
        }
        this.gb_WpAcl.Visible = true;
      }
    }

    #endregion

    /// <summary>
    /// Tells the host that this screen holds no pending changes.
    /// </summary>
    public bool isDirty()
    {
      return false;
    }

    /// <summary>
    /// Rebuilds the grid from scratch, with row 0 as the header and one row per user from index 1.
    /// Cells are addressed by column name. The mouse-up handler is detached during the fill and
    /// reattached at the end, so repeated calls (for example after a delete) leave exactly one
    /// subscription.
    /// </summary>
    private void fillFGUser()
    {
      // A count of 1 drops all data rows and keeps only the header.
      this.fg_Users.Rows.Count = 1;
      this.fg_Users.Cols.Count = 6;
      this.fg_Users.Cols[1].Name = "Code";
      this.fg_Users.Cols[2].Name = "Name";
      this.fg_Users.Cols[3].Name = "Group";
      this.fg_Users.Cols[4].Name = "BaseFacility";
      this.fg_Users.Cols[5].Name = "Facilities";
      Row hdr = this.fg_Users.Rows[0];
      hdr[1] = "Code";
      hdr[2] = "User Name";
      hdr[3] = "User Group";
      hdr[4] = "Base Facility";
      hdr[5] = "Facilities";

      this.fg_Users.ExtendLastCol = true;
      this.fg_Users.MouseUp -= this.Fg_Users_MouseUp;
      this.userList = UserModel.ReadUsers(true);
      this.fg_Users.SuspendLayout();
      // All rows are added in one call and then filled by index. irow starts at 1 to skip the
      // header.
      this.fg_Users.Rows.Add(this.userList.Count);
      int irow = 1;
      foreach (var thisUser in this.userList)
      {
        var r = this.fg_Users.Rows[irow++];
        r["Code"] = thisUser.ucode;
        // Name is shown as "first,last" with no space, for example "Ann,Lee". Save writes the same
        // format back.
        r["Name"] = string.Format("{0},{1}", thisUser.UFname, thisUser.ULname);

        if (thisUser.ugroup != null)
        {
          // Group name comes from the cached GroupModel.Persistent list, matched by group id.
          GroupDto group = GroupModel.Persistent.Find(p => p.grp_id == thisUser.ugroup);
          r["Group"] = group.grp_name;
        }
        else
        {
          r["Group"] = string.Empty;
        }

        string sText = string.Empty;
        sText.OtoString();

        // Builds a comma-separated list of facility codes: codes A then B give "A, B". The first
        // code is added without a separator because sText is still blank at that point.
        foreach (UserToFacility utf in thisUser.userToFacility)
        {
          if (string.IsNullOrWhiteSpace(sText))
          {
            sText = FacilityModel.FromId(utf.facility).fcode;
          }
          else
          {
            sText = sText + ", " + FacilityModel.FromId(utf.facility).fcode;
          }

        }

        r["Facilities"] = sText;

        // The base facility column is filled only for a positive id; null or 0 leave it blank.
        if (thisUser.facility != null && thisUser.facility > 0)
        {
          var facility = FacilityModel.FromId(thisUser.facility);
          r["BaseFacility"] = facility.fname;
        }
      }

      this.fg_Users.AutoSizeCols();
      this.fg_Users.MouseUp += this.Fg_Users_MouseUp;
    }

    /// <summary>
    /// Opens the clicked row in the editor. The guard ignores the header row, positions outside the
    /// data rows (MouseRow below 1) and column 0 or no column.
    /// </summary>
    private void Fg_Users_MouseUp(object sender, MouseEventArgs e)
    {
      int nRow = this.fg_Users.MouseRow;
      int nCol = this.fg_Users.MouseCol;
      if (nRow < 1 || nRow > this.fg_Users.Rows.Count - 1 || nCol < 1)
      {
        return;
      }

      this.gb_UserList.Visible = false;

      this.m_CurrentRow = nRow;
      this.m_UpdateState = true;
      this.m_PermissionsChanged = false;

      Row r = this.fg_Users.Rows[nRow];
      this.gb_UserList.Text = string.Format("Editing {0}", this.fg_Users.Rows[nRow]["Name"]);
      bool hasWpClient = false;

      this.m_CurrentFacilities = new List<FacilityDto>();
      // The user is matched by the code shown in the row. Codes are kept unique because
      // validateSave rejects an existing code for new users.
      UserDto user = this.userList.Find(u => u.ucode == this.fg_Users.Rows[nRow]["Code"].OtoString());
      this.m_CurrentUser = user;
      this.m_WpCurrentUser = null;
      // For each assigned facility with a portal client, reads the portal user by code from that
      // client's database. Any client sets hasWpClient, even when no portal user exists there yet.
      foreach (var userToFacility in user.userToFacility)
      {
        var facility = FacilityModel.FromId(userToFacility.facility);
        var client = this.wph.GetFacilityClient(facility);
        if (client != null)
        {
          var wpUser = WebPortalAccess.PortalUserModel.ReadbyCode(client.clientDb, user.ucode);
          if (wpUser != null)
          {
            this.m_WpCurrentUser = wpUser;
          }
          hasWpClient = true;
        }

        this.m_CurrentFacilities.Add(facility);
      }

      // Initialize the Available Facilities
      this.InitFacilityItems();
      this.SetFacilityItems(this.m_CurrentFacilities);

      // Shows change-password fields for an existing portal account and create-password fields
      // otherwise; both boxes are emptied.
      if (this.m_WpCurrentUser != null)
      {
        this.lbl_CreatePw.Visible = false;
        this.tb_CreateWpPassword.Text = string.Empty;
        this.tb_CreateWpPassword.Visible = false;
        this.lbl_ChangePw.Visible = true;
        this.tb_ChangeWpUserPassword.Text = string.Empty;
        this.tb_ChangeWpUserPassword.Visible = true;
      }
      else
      {
        this.lbl_CreatePw.Visible = true;
        this.tb_CreateWpPassword.Text = string.Empty;
        this.tb_CreateWpPassword.Visible = true;
        this.lbl_ChangePw.Visible = false;
        this.tb_ChangeWpUserPassword.Text = string.Empty;
        this.tb_ChangeWpUserPassword.Visible = false;
      }

      if (hasWpClient)
      {
        this.gb_WpAcl.Visible = true;
      }
      else
      {
        this.gb_WpAcl.Visible = false;
      }

      // Must run after m_WpCurrentUser is set, because populateGBUser reads it to tick the
      // permission checkboxes.
      this.populateGBUser(r);
      if (this.m_WpCurrentUser != null)
      {
        // Set after populateGBUser, whose clearFields call empties the text boxes in the edit
        // boxes.
        this.tb_WpLogin.Text = this.m_WpCurrentUser.username;
      }

      this.gb_Users.Text = "Editing " + this.m_CurrentUser.FullName;
      // The code is the key used to find both the user and the portal records, so it cannot be
      // edited on an existing user.
      this.tb_code.Enabled = false;
      this.tb_Lname.Focus();
      this.gb_Users.Visible = true;
      this.gb_Locations.Visible = true;
    }

    /// <summary>
    /// Resets the picker and lists every facility from FacilityModel.Read(null) as a source item
    /// labelled "code,name".
    /// </summary>
    private void InitFacilityItems()
    {
      this.ar_Facilities.initializeControl("Facilities", "For this User", "");
      this.ar_Facilities.Clear();
      this.ar_Facilities.EnableAll(true);
      var dbRows = FacilityModel.Read(null);
      foreach (var facility in dbRows)
      {
        this.ar_Facilities.AddToSource(facility.fcode + "," + facility.fname, facility);
      }
    }

    /// <summary>
    /// Marks each given facility as both current and destination, using the same "code,name" label
    /// as the source. An empty list leaves the destination cleared.
    /// </summary>
    private void SetFacilityItems(List<FacilityDto> list_)
    {
      this.ar_Facilities.ClearDestination();
      if (list_.Count == 0)
      {
        return;
      }

      // populate any previous assigned Facilities
      foreach (var facility in list_)
      {
        this.ar_Facilities.AddToCurrent(facility.fcode + "," + facility.fname, facility);
        this.ar_Facilities.AddToDestination(facility.fcode + "," + facility.fname, facility);
      }
    }

    /// <summary>
    /// Blanks text boxes, unticks checkboxes, resets GenericComboBoxEx selections and clears their
    /// error marks. It recurses into nested group boxes, passing this.err for them. Other control
    /// types are left untouched.
    /// </summary>
    private void ClearGb(GroupBox gb_, ErrorProvider err_)
    {
      foreach (Control ctl in gb_.Controls)
      {
        if (ctl is TextBox)
        {
          ctl.Text = "";
          err_.SetError((TextBox)ctl, "");
        }
        else
        {
          if (ctl is CheckBox)
          {
            ((CheckBox)ctl).Checked = false;
            err_.SetError((CheckBox)ctl, "");
          }
          else
          {
            if (ctl is GenericComboBoxEx)
            {
              err_.SetError((GenericComboBoxEx)ctl, "");
              ((GenericComboBoxEx)ctl).Set(null, xLab.Enums.eBsAdditions.none);
            }
            else
            {
              if (ctl is GroupBox)
              {
                this.ClearGb((GroupBox)ctl, this.err);
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Same clearing as ClearGb, applied to the children of a Panel; nested group boxes are handed
    /// to ClearGb.
    /// </summary>
    private void ClearPanel(Panel gb_, ErrorProvider err_)
    {
      foreach (Control ctl in gb_.Controls)
      {
        if (ctl is TextBox)
        {
          ctl.Text = "";
          err_.SetError((TextBox)ctl, "");
        }
        else
        {
          if (ctl is CheckBox)
          {
            ((CheckBox)ctl).Checked = false;
            err_.SetError((CheckBox)ctl, "");
          }
          else
          {
            if (ctl is GenericComboBoxEx)
            {
              err_.SetError((GenericComboBoxEx)ctl, "");
              ((GenericComboBoxEx)ctl).Set(null, xLab.Enums.eBsAdditions.none);
            }
            else
            {
              if (ctl is GroupBox)
              {
                this.ClearGb((GroupBox)ctl, this.err);
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// gb_Locations is not cleared here. The facility picker is reset separately through
    /// InitFacilityItems and SetFacilityItems.
    /// </summary>
    private void clearFields()
    {
      this.ClearGb(this.gb_Users, this.err);
      this.ClearGb(this.gb_UserList, this.err);
      this.ClearGb(this.gb_WpAcl, this.err);
    }

    /// <summary>
    /// Fills the editor from the row's user. It clears first because SetPermissionCkb only ticks
    /// boxes and never unticks them, so a previous user's permissions would otherwise remain.
    /// </summary>
    private void populateGBUser(Row fgRow)
    {
      this.clearFields();
      this.tb_code.Text = fgRow["Code"].ToString();
      UserDto user = this.userList.Find(u => u.ucode == fgRow["Code"].ToString());
      this.tb_Fname.Text = user.UFname;
      this.tb_Lname.Text = user.ULname;
      this.tb_Login.Text = user.ULogin;
      this.tb_Password.Text = user.Password;
      this.ckb_DisableUser.Checked = user.uDNU;

      this.gcb_UserGroup.Set(user.ugroup, xLab.Enums.eBsAdditions.none);
      this.gcb_StartUp.Set(user.ustartup, xLab.Enums.eBsAdditions.none);
      this.btn_SaveUpdate.Enabled = true;
      // UPermission "0" maps to a ticked box. setUserClass writes back "0" when ticked and "1"
      // otherwise.
      if (user.UPermission == "0")
      {
        this.ckb_Permission.Checked = true;
      }
      else
      {
        this.ckb_Permission.Checked = false;
      }

      if (UserModel.IsSuperUser(QSCommonEnv.mUID))
      {
        this.ckb_Permission.Visible = true;
      }
      else
      {
        this.ckb_Permission.Visible = false;
        this.gcb_Facility.Visible = false;
        this.lbl_Facility.Visible = false;
      }

      this.gcb_Facility.Set(user.facility, xLab.Enums.eBsAdditions.none);

      // Wp Permissions
      if (this.m_WpCurrentUser != null)
      {
        int acl = this.m_WpCurrentUser.Permissions.Serialize();
        user.acl = (WebPortalUser.eACL)acl;
        foreach (var p in this.m_WpCurrentUser.Permissions)
        {
          this.SetPermissionCkb(p.Name);
        }
      }
      else
      {
        foreach (var p in user.Permissions)
        {
          this.SetPermissionCkb(p.Name);
        }
      }
    }

    /// <summary>
    /// Ticks the checkbox named "ckb_" plus the permission name, searching only the direct children
    /// of gb_WpAcl; a permission named Foo ticks ckb_Foo. Names with no matching box are ignored.
    /// </summary>
    private void SetPermissionCkb(string name_)
    {
      var found = this.gb_WpAcl.Controls.Find("ckb_" + name_, false);
      if (found.Length == 0)
      {
        return;
      }

      ((CheckBox)found[0]).Checked = true;
    }

    /// <summary>
    /// Rebuilds the ACL from scratch: it starts at 0 and ORs in the flag named by each ticked
    /// checkbox's Tag. Only controls whose exact type is CheckBox count. Enum.Parse throws if a Tag
    /// is not an eACL member name. Note that reading uses the control Name, while this method uses
    /// Tag.
    /// </summary>
    private void GetPermissions(UserDto user_)
    {
      user_.acl = (WebPortalUser.eACL)0;
      foreach (Control ctl in this.gb_WpAcl.Controls)
      {
        if (ctl.GetType() != typeof(CheckBox))
        {
          continue;
        }

        var ckb = (CheckBox)ctl;
        var name = ckb.Tag.OtoString();
        if (ckb.Checked)
        {
          var permission = (WebPortalUser.eACL)Enum.Parse(typeof(WebPortalUser.eACL), name);
          user_.acl = user_.acl | permission;
        }
      }
    }

    /// <summary>
    /// Prepares a blank edit for a new user. Clearing m_WpCurrentUser makes the add handler show
    /// the create-password field, and the empty baseline makes every picked facility count as added
    /// on save.
    /// </summary>
    private void btn_NewUser_Click(object sender, EventArgs e)
    {
      this.m_UpdateState = false;
      this.m_CurrentUser = new UserDto();
      this.m_WpCurrentUser = null;
      this.m_PermissionsChanged = false;
      this.m_CurrentFacilities = new List<FacilityDto>();
      this.InitFacilityItems();
      this.SetFacilityItems(this.m_CurrentFacilities);
      this.gb_Users.Text = "Creating New User";
      this.tb_code.Enabled = true;
      this.tb_code.Focus();
      this.gb_Users.Visible = true;
      this.gb_Locations.Visible = true;
      this.gb_UserList.Visible = false;
    }

    private void saveToolStripMenuItem_Click(object sender, EventArgs e)
    {
      this.btn_SaveUpdate_Click(sender, e);
    }

    private void clearToolStripMenuItem_Click(object sender, EventArgs e)
    {
      this.brn_Cancel_Click(sender, e);
    }

    private void helpF1ToolStripMenuItem_Click(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Discards the edit and returns to the list; the user object is dropped and the fields are
    /// blanked.
    /// </summary>
    private void brn_Cancel_Click(object sender, EventArgs e)
    {
      this.clearFields();
      this.m_CurrentUser = null;
      this.gb_Users.Visible = false;
      this.gb_Locations.Visible = false;
      this.gb_UserList.Visible = true;
    }

    /// <summary>
    /// Returns the picker facilities with no match in the baseline. Matching uses FacilityDto's ==,
    /// and Find returning null means there was no match.
    /// </summary>
    private List<FacilityDto> GetFacilitiesAdded()
    {
      List<FacilityDto> result = new List<FacilityDto>();
      var destinations = this.ar_Facilities.GetDestination().Cast<FacilityDto>().ToList();
      foreach (var facility in destinations)
      {
        if (this.m_CurrentFacilities.Find(f => f == facility) == null)
        {
          result.Add(facility);
        }
      }

      return result;
    }

    /// <summary>
    /// The reverse diff: baseline facilities that are no longer in the picker.
    /// </summary>
    private List<FacilityDto> GetFacilitiesRemoved()
    {
      List<FacilityDto> result = new List<FacilityDto>();
      var destinations = this.ar_Facilities.GetDestination().Cast<FacilityDto>().ToList();
      foreach (var facility in this.m_CurrentFacilities)
      {
        if (destinations.Find(f => f == facility) == null)
        {
          result.Add(facility);
        }
      }

      return result;
    }

    /// <summary>
    /// Saves the form. It validates, diffs the picker against the baseline, then takes the update
    /// or create branch. A portal check that fails sets an error mark and returns before the user
    /// is upserted. Portal records already written for facilities earlier in the loop stay written.
    /// </summary>
    private void btn_SaveUpdate_Click(object sender, EventArgs e)
    {
      if (!this.validateSave())
      {
        return;
      }

      UserDto thisUser = new UserDto();
      WebPortalAccess.WebPortalUserExt wpUser;

      var destinations = this.ar_Facilities.GetDestination().Cast<FacilityDto>().ToList();
      var facilitiesAdded = this.GetFacilitiesAdded();
      var facilitiesRemoved = this.GetFacilitiesRemoved();
      if (this.m_UpdateState)
      {
        // Update User
        thisUser = this.m_CurrentUser;
        // Copies the form into the existing user, including an ACL rebuilt from the checkboxes.
        this.setUserClass(thisUser);

        // Added facilities without a portal client only get a link. Those with a client get a
        // portal upsert, which also adds the link.
        foreach (var facility in facilitiesAdded)
        {
          PortalClientDto client = this.wph.GetFacilityClient(facility);
          if (client == null)
          {
            // Discret User, Station Login
            this.AddToUserToFacility(thisUser, facility);
          }
          else
          {
            if (!this.AddOrUpdateWpUser(client, thisUser, facility))
            {
              return;
            }
          }
        }

        // Removal is handled here only for facilities that map to a portal client. Their portal
        // record is disabled and the user's link is marked deleted.
        foreach (var facility in facilitiesRemoved)
        {
          PortalClientDto client = this.wph.GetFacilityClient(facility);
          if (client != null)
          {
            // Remvove WebPortalUser
            wpUser = WebPortalAccess.PortalUserModel.ReadbyCode(client.clientDb, thisUser.ucode);
            if (wpUser != null)
            {
              wpUser.enabled = false;
              wpUser.Status = xLab.Enums.eStatus.updated;
              WebPortalAccess.PortalUserModel.InsertOrUpdate(client.clientDb, wpUser);
            }

            this.RemoveFromUserToFacility(thisUser, facility);
          }
        }

        // if permission changes we need to update the acls for all users (the added ones have them)
        if (this.m_PermissionsChanged)
        {
          // Kept facilities are the destination minus the added ones. The added ones already
          // received the current ACL in the loop above.
          foreach (var facility in destinations.Except(facilitiesAdded))
          {
            PortalClientDto client = this.wph.GetFacilityClient(facility);
            if (client != null && !this.AddOrUpdateWpUser(client, thisUser, facility))
            {
              return;
            }
          }
        }

        thisUser.Status = xLab.Enums.eStatus.updated;
        // Update User Permissions before upserting user
        thisUser.Permissions = WebPortalUser.PermissionList.FromAcl(thisUser.acl);
        
        UserModel.InsertOrUpdate(thisUser);
        // Update FG
        this.fg_Users.Rows[this.m_CurrentRow]["Name"] = string.Format("{0},{1}", thisUser.UFname, thisUser.ULname);
        var group = GroupModel.Persistent.Find(p => p.grp_id == thisUser.ugroup);
        if (group != null)
        {
          this.fg_Users.Rows[this.m_CurrentRow]["Group"] = group.grp_name;
        }
        else 
        {
          this.fg_Users.Rows[this.m_CurrentRow]["Group"] = string.Empty;
        }
      }
      else
      {
        // new user
        thisUser = this.setUserClass(thisUser);
        // For each added facility with a portal client, this applies the same login-collision
        // checks as AddOrUpdateWpUser. A create password is always required here, and the portal
        // record is built new with status add.
        this.GetPermissions(thisUser);
        foreach (var facility in facilitiesAdded)
        {
          PortalClientDto client = this.wph.GetFacilityClient(facility);
          if (client == null)
          {
            // Discret User, Station Login
            this.AddToUserToFacility(thisUser, facility);
          }
          else
          {         
            wpUser = WebPortalAccess.PortalUserModel.ReadbyCode(client.clientDb, thisUser.ucode);
            var other = WebPortalAccess.PortalUserModel.ReadByUsername(client.clientDb, this.tb_WpLogin.Text);
            if (wpUser == null && other != null)
            {
              var message = "The Log In you entered already exists for another Portal User\r\nat " + client.Name;
              this.err.SetError(this.tb_WpLogin, message);
              return;
            }

            if (other != null)
            {
              // Reaching this point with other set means wpUser is non-null, because the null case
              // returned just above.
              if (wpUser.user_code != other.user_code)
              {
                var message = "The Log In you entered already exists for another Portal User\r\nat " + client.Name;
                this.err.SetError(this.tb_WpLogin, message);
                return;
              }
            }

            if (string.IsNullOrWhiteSpace(this.tb_CreateWpPassword.Text))
            {
              this.err.SetError(this.tb_CreateWpPassword, "You must specifiy a password");
              return;
            }

            if (string.Compare(this.tb_CreateWpPassword.Text, this.tb_ConfirmPw.Text) != 0)
            {
              this.err.SetError(this.tb_ConfirmPw, "Passwords do not match");
              return;
            }

            wpUser = new WebPortalAccess.WebPortalUserExt();
            // Portal enabled is the inverse of the disable-user checkbox.
            wpUser.enabled = thisUser.uDNU ? false : true;
            wpUser.user_code = thisUser.ucode;
            wpUser.user_fname = thisUser.UFname;
            wpUser.user_lname = thisUser.ULname;
            wpUser.full_name = thisUser.UFname + " " + thisUser.ULname;
            wpUser.username = this.tb_WpLogin.Text;
            // Only the hash from PasswordHash is stored on the portal record.
            wpUser.password = PasswordHash.HashPassword(this.tb_CreateWpPassword.Text);
            wpUser.action_name = "/portal/inbox";

            wpUser.Permissions = WebPortal.Types.WebPortalUser.PermissionList.FromAcl(thisUser.acl);
            wpUser.acl = thisUser.acl;
            wpUser.Status = xLab.Enums.eStatus.add;
            WebPortalAccess.PortalUserModel.InsertOrUpdate(client.clientDb, wpUser);

            this.AddToUserToFacility(thisUser, facility);
          }
        }

        foreach (var facility in facilitiesRemoved)
        {
          PortalClientDto client = this.wph.GetFacilityClient(facility);
          if (client != null)
          {
            wpUser = WebPortalAccess.PortalUserModel.ReadbyCode(client.clientDb, thisUser.ucode);
            if (wpUser != null)
            {
              wpUser.enabled = false;
              wpUser.Status = xLab.Enums.eStatus.updated;
            }

            WebPortalAccess.PortalUserModel.InsertOrUpdate(client.clientDb, wpUser);
          }
        }

        thisUser.Permissions = WebPortalUser.PermissionList.FromAcl(thisUser.acl);
        UserModel.InsertOrUpdate(thisUser);

        // Update FG
        this.fg_Users.Rows.Add();
        this.fg_Users.Rows[this.fg_Users.Rows.Count - 1]["Code"] = thisUser.ucode;
        this.fg_Users.Rows[this.fg_Users.Rows.Count - 1]["Name"] = string.Format("{0},{1}", thisUser.UFname, thisUser.ULname);
        var group1 = GroupModel.Persistent.Find(p => p.grp_id == thisUser.ugroup);
        if (group1 != null)
        {
          this.fg_Users.Rows[this.fg_Users.Rows.Count - 1]["Group"] = group1.grp_name;
        }
        else
        {
          this.fg_Users.Rows[this.fg_Users.Rows.Count - 1]["Group"] = string.Empty;
        }

        this.userList.Add(thisUser);
      }

      // Shared finish for both branches: shows the saved message, clears the editor and returns to
      // the list.
      this.fg_Users.AutoSizeCols();
      this.fg_Users.Refresh();
      this.lbl_gbFeedBack.Text = "User Record Saved!";
      this.lbl_gbFeedBack.ForeColor = System.Drawing.Color.DarkGreen;
      this.lbl_gbFeedBack.Visible = true;
      this.clearFields();
      this.gb_Users.Visible = false;
      this.gb_Locations.Visible = false;
      this.gb_WpAcl.Visible = false;
      this.gb_UserList.Visible = true;
    }

    /// <summary>
    /// Upserts the portal user for one client and links the facility, returning false after setting
    /// an error mark so the caller stops. A login clashes when another record holds the username
    /// and either this user has no record here or the holder has a different code. With no record
    /// here and no portal account anywhere, a create password and matching confirm are required.
    /// With an account elsewhere, a change password is optional; when it is blank, the existing
    /// hash is reused. With a record here, a blank change password keeps the stored hash.
    /// </summary>
    private bool AddOrUpdateWpUser(PortalClientDto client, UserDto thisUser, FacilityDto facility)
    {
      var wpUser = WebPortalAccess.PortalUserModel.ReadbyCode(client.clientDb, thisUser.ucode);
      var other = WebPortalAccess.PortalUserModel.ReadByUsername(client.clientDb, this.tb_WpLogin.Text);
      if (wpUser == null && other != null)
      {
        var message = "The Log In you entered already exists for another Portal User\r\nat " + client.Name;
        this.err.SetError(this.tb_WpLogin, message);
        return false;
      }

      // other being set implies wpUser is non-null here, since the null case has already returned.
      if (other != null)
      {
        if (wpUser.user_code != other.user_code)
        {
          var message = "The Log In you entered already exists for another Portal User\r\nat " + client.Name;
          this.err.SetError(this.tb_WpLogin, message);
          return false;
        }
      }

      var uP = string.Empty;
      if (wpUser == null)
      {
        if (this.m_WpCurrentUser == null)
        {
          if (string.IsNullOrWhiteSpace(this.tb_CreateWpPassword.Text))
          {
            this.err.SetError(this.tb_CreateWpPassword, "You must specifiy a password");
            return false;
          }

          if (string.Compare(this.tb_CreateWpPassword.Text, this.tb_ConfirmPw.Text) != 0)
          {
            this.err.SetError(this.tb_ConfirmPw, "Passwords do not match");
            return false;
          }

          uP = PasswordHash.HashPassword(this.tb_CreateWpPassword.Text);
        }
        else
        {
          if (!string.IsNullOrWhiteSpace(this.tb_ChangeWpUserPassword.Text))
          {
            if (string.Compare(this.tb_ChangeWpUserPassword.Text, this.tb_ConfirmPw.Text) != 0)
            {
              this.err.SetError(this.tb_ConfirmPw, "Passwords do not match");
              return false;
            }

            uP = PasswordHash.HashPassword(this.tb_ChangeWpUserPassword.Text);
          }
          else
          {
            // Copies the already hashed password from the account found at another client, so the
            // new record gets the same hash.
            uP = this.m_WpCurrentUser.password;
          }
        }

        wpUser = new WebPortalAccess.WebPortalUserExt();
        wpUser.enabled = thisUser.uDNU ? false : true;
        wpUser.user_code = thisUser.ucode;
        wpUser.user_fname = thisUser.UFname;
        wpUser.user_lname = thisUser.ULname;
        wpUser.full_name = thisUser.UFname + " " + thisUser.ULname;
        wpUser.username = this.tb_WpLogin.Text;
        wpUser.password = uP;
        wpUser.action_name = "/portal/inbox";

        wpUser.Permissions = WebPortal.Types.WebPortalUser.PermissionList.FromAcl(thisUser.acl);
        wpUser.acl = thisUser.acl;
        wpUser.Status = xLab.Enums.eStatus.add;
      }
      else
      {
        if (!string.IsNullOrWhiteSpace(this.tb_ChangeWpUserPassword.Text))
        {
          if (string.Compare(this.tb_ChangeWpUserPassword.Text, this.tb_ConfirmPw.Text) != 0)
          {
            this.err.SetError(this.tb_ConfirmPw, "Passwords do not match");
            return false;
          }

          wpUser.password = PasswordHash.HashPassword(this.tb_ChangeWpUserPassword.Text);
        }

        wpUser.enabled = thisUser.uDNU ? false : true;
        wpUser.username = this.tb_WpLogin.Text;
        wpUser.user_fname = thisUser.UFname;
        wpUser.user_lname = thisUser.ULname;
        wpUser.full_name = thisUser.UFname + " " + thisUser.ULname;
        wpUser.action_name = "/portal/inbox";
        wpUser.Permissions = WebPortal.Types.WebPortalUser.PermissionList.FromAcl(thisUser.acl);
        wpUser.acl = thisUser.acl;
        wpUser.Status = xLab.Enums.eStatus.updated;
      }

      // Writes the record and links the facility; the link is skipped if it already exists.
      WebPortalAccess.PortalUserModel.InsertOrUpdate(client.clientDb, wpUser);
      this.AddToUserToFacility(thisUser, facility);
      return true;
    }

    /// <summary>
    /// Marks the link deleted rather than removing it from the list, so the later user upsert
    /// carries the change. Does nothing if the link is absent.
    /// </summary>
    private void RemoveFromUserToFacility(UserDto thisUser, FacilityDto facility)
    {
      var utf = thisUser.userToFacility.Find(u => u.facility == facility.fid);
      if (utf != null)
      {
        utf.Status = xLab.Enums.eStatus.deleted;
      }
    }

    /// <summary>
    /// Adds a link with status add only when none exists, so repeated calls for one facility never
    /// duplicate it.
    /// </summary>
    private void AddToUserToFacility(UserDto thisUser, FacilityDto facility)
    {
      var f = thisUser.userToFacility.Find(u => u.facility == facility.fid);
      if (f == null)
      {
        var x = new UserToFacility();
        x.facility = facility.fid;
        x.Status = xLab.Enums.eStatus.add;
        thisUser.userToFacility.Add(x);
      }
    }

    /// <summary>
    /// Checks every field before returning. Each invalid control is marked and each valid one is
    /// cleared, so all problems show at once. The code-uniqueness lookup runs only when a code was
    /// entered and a new user is being created.
    /// </summary>
    private bool validateSave()
    {
      bool isValid = true;
      if (this.tb_code.Text == string.Empty)
      {
        this.err.SetError(this.tb_code, "A User Code is required");
        isValid = false;
      }
      else
      {
        this.err.SetError(this.tb_code, "");
      }

      if (isValid && (this.m_CurrentUser == null || !this.m_UpdateState))
      {
        // if this is a new user check for unique code
        UserDto thisUser = UserModel.ReadUser(this.tb_code.Text);
        if (thisUser != null)
        {
          this.err.SetError(this.tb_code, "You entered a User Code that already exists for a User");
          isValid = false;
        }
        else
        {
          this.err.SetError(this.tb_code, "");
        }
      }

      if (this.tb_Lname.Text == string.Empty)
      {
        this.err.SetError(this.tb_Lname, "User Last Name is Required");
        isValid = false;
      }
      else
      {
        this.err.SetError(this.tb_Lname, "");
      }

      if (this.tb_Fname.Text == string.Empty)
      {
        this.err.SetError(this.tb_Fname, "User's Fist Name is required");
        isValid = false;
      }
      else
      {
        this.err.SetError(this.tb_Fname, "");
      }

      if (this.tb_Login.Text == string.Empty)
      {
        this.err.SetError(this.tb_Login, "User's Login is required");
        isValid = false;
      }
      else
      {
        this.err.SetError(this.tb_Login, "");
      }

      if (this.tb_Password.Text == string.Empty)
      {
        this.err.SetError(this.tb_Password, "User Password is required");
        isValid = false;
      }
      else
      {
        this.err.SetError(this.tb_Password, "");
      }

      if (this.gcb_UserGroup.GetSelected(xLab.Enums.eBsAdditions.none) < 1)
      {
        this.err.SetError(this.gcb_UserGroup, "You must select a User Group for this User");
        isValid = false;
      }
      else
      {
        this.err.SetError(this.gcb_UserGroup, "");
      }

      if (this.gcb_StartUp.Get() < 1)
      {
        this.err.SetError(this.gcb_StartUp, "You must select a start page for this User");
        isValid = false;
      }
      else
      {
        this.err.SetError(this.gcb_StartUp, "");
      }

      // Passes when the facility selection is -4 or at least 1, or when the permission checkbox is
      // ticked.
      if (this.gcb_Facility.GetSelected(xLab.Enums.eBsAdditions.none) != -4 && this.gcb_Facility.GetSelected(xLab.Enums.eBsAdditions.none) < 1 && this.ckb_Permission.Checked == false)
      {
        this.err.SetError(this.gcb_Facility, "You must select a Facility for this User");
        isValid = false;
      }

      if (!isValid)
      {
        this.lbl_gbFeedBack.Text = "Missing Information";
        this.lbl_gbFeedBack.Visible = true;
      }
      else
      {
        this.lbl_gbFeedBack.Visible = false;
      }

      return isValid;
    }

    /// <summary>
    /// Copies the form into the given user and returns the same instance. A facility selection of
    /// -5 stores null; any other value is stored as selected. GetPermissions runs last, so acl
    /// reflects the checkboxes.
    /// </summary>
    private UserDto setUserClass(UserDto user)
    {
      user.ucode = this.tb_code.Text;
      user.UFname = this.tb_Fname.Text;
      user.ULname = this.tb_Lname.Text;
      user.ULogin = this.tb_Login.Text;
      user.Password = this.tb_Password.Text;
      user.ugroup = this.gcb_UserGroup.Get();
      user.ustartup = this.gcb_StartUp.Get();
      if (this.ckb_Permission.Checked)
      {
        user.UPermission = "0";
      }
      else
      {
        user.UPermission = "1";
      }

      if (this.gcb_Facility.GetSelected(xLab.Enums.eBsAdditions.none) == -5)
      {
        user.facility = null;
      }
      else
      {
        user.facility = this.gcb_Facility.GetSelected(xLab.Enums.eBsAdditions.none);
      }

      user.uDNU = this.ckb_DisableUser.Checked;
      this.GetPermissions(user);
      return user;
    }

    /// <summary>
    /// Typing clears the error mark on that text box.
    /// </summary>
    private void tb_TextChanged(object sender, EventArgs e)
    {
      TextBox t = (TextBox)sender;
      this.err.SetError(t, "");
    }

    /// <summary>
    /// Flags a permission edit, so an update save rewrites the ACL on portal users at kept
    /// facilities.
    /// </summary>
    private void ckb_CheckedChanged(object sender, EventArgs e)
    {
      this.m_PermissionsChanged = true;
    }

    private void gcb_SelectedIndexChanged(object sender, EventArgs e)
    {
      var t = (GenericComboBoxEx)sender;
      this.err.SetError(t, "");
    }

    /// <summary>
    /// Deletes the user after the dialog confirms: marks the status deleted, upserts, reloads the
    /// grid and returns to the list. It then disables the portal record, found by code, in the
    /// client database of every facility that has a portal client. m_CurrentUser is still used
    /// after clearFields, which only blanks controls.
    /// </summary>
    private void btn_DeleteUser_Click(object sender, EventArgs e)
    {
      dDeleteUser frm = new dDeleteUser(this.m_CurrentUser);
      frm.ShowDialog();
      if (frm.UserDeleted)
      {
        this.m_CurrentUser.Status = xLab.Enums.eStatus.deleted;
        UserModel.InsertOrUpdate(this.m_CurrentUser);
        this.fillFGUser();
        this.lbl_gbFeedBack.Text = this.m_CurrentUser.UFname + " " + this.m_CurrentUser.ULname + " Deleted";
        this.lbl_gbFeedBack.Visible = true;
        this.clearFields();
        this.gb_Users.Visible = false;
        this.gb_Locations.Visible = false;
        this.gb_WpAcl.Visible = false;
        this.gb_UserList.Visible = true;
        // let's go tell all the portals
        var facilities = FacilityModel.Read(null);
        foreach (var facility in facilities)
        {
          var client = this.wph.GetFacilityClient(facility);
          if (client != null)
          {
            var wpUser = WebPortalAccess.PortalUserModel.ReadbyCode(client.clientDb, this.m_CurrentUser.ucode);
            if (wpUser != null)
            {
              wpUser.enabled = false;
              WebPortalAccess.PortalUserModel.InsertOrUpdate(client.clientDb, wpUser);
            }
          }
        }
      }
    }

    /// <summary>
    /// Changes to the portal permission inputs set the same flag as the checkboxes.
    /// </summary>
    private void tb_WpPermissions_Changed(object sender, EventArgs e)
    {
      this.m_PermissionsChanged = true;
    }
  }
}
