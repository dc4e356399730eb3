namespace xLab
{
  partial class cUserMaint
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (this.components != null))
      {
        this.components.Dispose();
      }

      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(cUserMaint));
      this.menuStrip1 = new System.Windows.Forms.MenuStrip();
      this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.clearToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.helpF1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.fg_Users = new C1.Win.C1FlexGrid.C1FlexGrid();
      this.gb_Users = new System.Windows.Forms.GroupBox();
      this.btn_DeleteUser = new System.Windows.Forms.Button();
      this.ckb_DisableUser = new System.Windows.Forms.CheckBox();
      this.ckb_Permission = new System.Windows.Forms.CheckBox();
      this.btn_SaveUpdate = new System.Windows.Forms.Button();
      this.brn_Cancel = new System.Windows.Forms.Button();
      this.gcb_Facility = new xWidgets.GenericComboBoxEx();
      this.lbl_Facility = new System.Windows.Forms.Label();
      this.gcb_StartUp = new xWidgets.GenericComboBoxEx();
      this.label2 = new System.Windows.Forms.Label();
      this.gcb_UserGroup = new xWidgets.GenericComboBoxEx();
      this.label17 = new System.Windows.Forms.Label();
      this.label6 = new System.Windows.Forms.Label();
      this.label5 = new System.Windows.Forms.Label();
      this.label4 = new System.Windows.Forms.Label();
      this.label3 = new System.Windows.Forms.Label();
      this.tb_Password = new System.Windows.Forms.TextBox();
      this.tb_Login = new System.Windows.Forms.TextBox();
      this.tb_Fname = new System.Windows.Forms.TextBox();
      this.tb_Lname = new System.Windows.Forms.TextBox();
      this.label1 = new System.Windows.Forms.Label();
      this.tb_code = new System.Windows.Forms.TextBox();
      this.gb_Locations = new System.Windows.Forms.GroupBox();
      this.ar_Facilities = new xWidgets.AddRemoveItems();
      this.gb_WpAcl = new System.Windows.Forms.GroupBox();
      this.lbl_CreatePw = new System.Windows.Forms.Label();
      this.tb_CreateWpPassword = new System.Windows.Forms.TextBox();
      this.tb_ConfirmPw = new System.Windows.Forms.TextBox();
      this.label9 = new System.Windows.Forms.Label();
      this.tb_ChangeWpUserPassword = new System.Windows.Forms.TextBox();
      this.lbl_ChangePw = new System.Windows.Forms.Label();
      this.ckb_Dashboard = new System.Windows.Forms.CheckBox();
      this.ckb_InBox = new System.Windows.Forms.CheckBox();
      this.ckb_AdminSystemSettings = new System.Windows.Forms.CheckBox();
      this.ckb_AdminPhysicians = new System.Windows.Forms.CheckBox();
      this.ckb_AdminUsers = new System.Windows.Forms.CheckBox();
      this.ckb_Admin = new System.Windows.Forms.CheckBox();
      this.ckb_Collections = new System.Windows.Forms.CheckBox();
      this.ckb_Orders = new System.Windows.Forms.CheckBox();
      this.gb_UserList = new System.Windows.Forms.GroupBox();
      this.btn_NewUser = new System.Windows.Forms.Button();
      this.label7 = new System.Windows.Forms.Label();
      this.err = new System.Windows.Forms.ErrorProvider(this.components);
      this.lbl_gbFeedBack = new System.Windows.Forms.Label();
      this.label8 = new System.Windows.Forms.Label();
      this.tb_WpLogin = new System.Windows.Forms.TextBox();
      this.menuStrip1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.fg_Users)).BeginInit();
      this.gb_Users.SuspendLayout();
      this.gb_Locations.SuspendLayout();
      this.gb_WpAcl.SuspendLayout();
      this.gb_UserList.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.err)).BeginInit();
      this.SuspendLayout();
      // 
      // menuStrip1
      // 
      this.menuStrip1.Dock = System.Windows.Forms.DockStyle.None;
      this.menuStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
      this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveToolStripMenuItem,
            this.clearToolStripMenuItem,
            this.helpF1ToolStripMenuItem});
      this.menuStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
      this.menuStrip1.Location = new System.Drawing.Point(0, 0);
      this.menuStrip1.Name = "menuStrip1";
      this.menuStrip1.Size = new System.Drawing.Size(217, 24);
      this.menuStrip1.TabIndex = 47;
      this.menuStrip1.Text = "menuStrip1";
      // 
      // saveToolStripMenuItem
      // 
      this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
      this.saveToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F10;
      this.saveToolStripMenuItem.Size = new System.Drawing.Size(69, 20);
      this.saveToolStripMenuItem.Text = "Save(F10)";
      this.saveToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
      // 
      // clearToolStripMenuItem
      // 
      this.clearToolStripMenuItem.Name = "clearToolStripMenuItem";
      this.clearToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F11;
      this.clearToolStripMenuItem.Size = new System.Drawing.Size(72, 20);
      this.clearToolStripMenuItem.Text = "Clear(F11)";
      this.clearToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.clearToolStripMenuItem.Click += new System.EventHandler(this.clearToolStripMenuItem_Click);
      // 
      // helpF1ToolStripMenuItem
      // 
      this.helpF1ToolStripMenuItem.Name = "helpF1ToolStripMenuItem";
      this.helpF1ToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F1;
      this.helpF1ToolStripMenuItem.Size = new System.Drawing.Size(64, 20);
      this.helpF1ToolStripMenuItem.Text = "Help(F1)";
      this.helpF1ToolStripMenuItem.Click += new System.EventHandler(this.helpF1ToolStripMenuItem_Click);
      // 
      // fg_Users
      // 
      this.fg_Users.BackColor = System.Drawing.Color.Transparent;
      this.fg_Users.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
      this.fg_Users.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
      this.fg_Users.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
      this.fg_Users.Location = new System.Drawing.Point(12, 26);
      this.fg_Users.Name = "fg_Users";
      this.fg_Users.Rows.DefaultSize = 19;
      this.fg_Users.Size = new System.Drawing.Size(927, 555);
      this.fg_Users.StyleInfo = resources.GetString("fg_Users.StyleInfo");
      this.fg_Users.TabIndex = 59;
      // 
      // gb_Users
      // 
      this.gb_Users.Controls.Add(this.btn_DeleteUser);
      this.gb_Users.Controls.Add(this.ckb_DisableUser);
      this.gb_Users.Controls.Add(this.ckb_Permission);
      this.gb_Users.Controls.Add(this.btn_SaveUpdate);
      this.gb_Users.Controls.Add(this.brn_Cancel);
      this.gb_Users.Controls.Add(this.gcb_Facility);
      this.gb_Users.Controls.Add(this.lbl_Facility);
      this.gb_Users.Controls.Add(this.gcb_StartUp);
      this.gb_Users.Controls.Add(this.label2);
      this.gb_Users.Controls.Add(this.gcb_UserGroup);
      this.gb_Users.Controls.Add(this.label17);
      this.gb_Users.Controls.Add(this.label6);
      this.gb_Users.Controls.Add(this.label5);
      this.gb_Users.Controls.Add(this.label4);
      this.gb_Users.Controls.Add(this.label3);
      this.gb_Users.Controls.Add(this.tb_Password);
      this.gb_Users.Controls.Add(this.tb_Login);
      this.gb_Users.Controls.Add(this.tb_Fname);
      this.gb_Users.Controls.Add(this.tb_Lname);
      this.gb_Users.Controls.Add(this.label1);
      this.gb_Users.Controls.Add(this.tb_code);
      this.gb_Users.Location = new System.Drawing.Point(15, 70);
      this.gb_Users.Name = "gb_Users";
      this.gb_Users.Size = new System.Drawing.Size(986, 130);
      this.gb_Users.TabIndex = 60;
      this.gb_Users.TabStop = false;
      this.gb_Users.Text = "groupBox1";
      // 
      // btn_DeleteUser
      // 
      this.btn_DeleteUser.Location = new System.Drawing.Point(752, 84);
      this.btn_DeleteUser.Name = "btn_DeleteUser";
      this.btn_DeleteUser.Size = new System.Drawing.Size(75, 23);
      this.btn_DeleteUser.TabIndex = 82;
      this.btn_DeleteUser.Text = "Delete";
      this.btn_DeleteUser.UseVisualStyleBackColor = true;
      this.btn_DeleteUser.Click += new System.EventHandler(this.btn_DeleteUser_Click);
      // 
      // ckb_DisableUser
      // 
      this.ckb_DisableUser.AutoSize = true;
      this.ckb_DisableUser.Location = new System.Drawing.Point(115, 91);
      this.ckb_DisableUser.Name = "ckb_DisableUser";
      this.ckb_DisableUser.Size = new System.Drawing.Size(86, 17);
      this.ckb_DisableUser.TabIndex = 72;
      this.ckb_DisableUser.Text = "Disable User";
      this.ckb_DisableUser.UseVisualStyleBackColor = true;
      // 
      // ckb_Permission
      // 
      this.ckb_Permission.AutoSize = true;
      this.ckb_Permission.Location = new System.Drawing.Point(115, 71);
      this.ckb_Permission.Name = "ckb_Permission";
      this.ckb_Permission.Size = new System.Drawing.Size(157, 17);
      this.ckb_Permission.TabIndex = 71;
      this.ckb_Permission.Text = "Grant access to all Facilities";
      this.ckb_Permission.UseVisualStyleBackColor = true;
      this.ckb_Permission.Visible = false;
      // 
      // btn_SaveUpdate
      // 
      this.btn_SaveUpdate.Location = new System.Drawing.Point(871, 87);
      this.btn_SaveUpdate.Name = "btn_SaveUpdate";
      this.btn_SaveUpdate.Size = new System.Drawing.Size(75, 23);
      this.btn_SaveUpdate.TabIndex = 70;
      this.btn_SaveUpdate.Text = "Save";
      this.btn_SaveUpdate.UseVisualStyleBackColor = true;
      this.btn_SaveUpdate.Click += new System.EventHandler(this.btn_SaveUpdate_Click);
      // 
      // brn_Cancel
      // 
      this.brn_Cancel.Location = new System.Drawing.Point(6, 87);
      this.brn_Cancel.Name = "brn_Cancel";
      this.brn_Cancel.Size = new System.Drawing.Size(75, 23);
      this.brn_Cancel.TabIndex = 69;
      this.brn_Cancel.Text = "Cancel";
      this.brn_Cancel.UseVisualStyleBackColor = true;
      this.brn_Cancel.Click += new System.EventHandler(this.brn_Cancel_Click);
      // 
      // gcb_Facility
      // 
      this.gcb_Facility.CodeWidth = 0;
      this.gcb_Facility.DisplayMember = "Text";
      this.gcb_Facility.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
      this.gcb_Facility.FacilityColumn = null;
      this.gcb_Facility.FacilityId = null;
      this.gcb_Facility.FormattingEnabled = true;
      this.gcb_Facility.ItemHeight = 14;
      this.gcb_Facility.Location = new System.Drawing.Point(404, 84);
      this.gcb_Facility.Name = "gcb_Facility";
      this.gcb_Facility.NameWidth = 0;
      this.gcb_Facility.Opts = ((System.Collections.Generic.List<int>)(resources.GetObject("gcb_Facility.Opts")));
      this.gcb_Facility.SelectedRow = null;
      this.gcb_Facility.Size = new System.Drawing.Size(280, 20);
      this.gcb_Facility.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
      this.gcb_Facility.TabIndex = 68;
      this.gcb_Facility.SelectedIndexChanged += new System.EventHandler(this.gcb_SelectedIndexChanged);
      // 
      // lbl_Facility
      // 
      this.lbl_Facility.AutoSize = true;
      this.lbl_Facility.Location = new System.Drawing.Point(322, 87);
      this.lbl_Facility.Name = "lbl_Facility";
      this.lbl_Facility.Size = new System.Drawing.Size(65, 13);
      this.lbl_Facility.TabIndex = 67;
      this.lbl_Facility.Text = "xLab Facility";
      // 
      // gcb_StartUp
      // 
      this.gcb_StartUp.CodeWidth = 0;
      this.gcb_StartUp.DisplayMember = "Text";
      this.gcb_StartUp.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
      this.gcb_StartUp.FacilityColumn = null;
      this.gcb_StartUp.FacilityId = null;
      this.gcb_StartUp.FormattingEnabled = true;
      this.gcb_StartUp.ItemHeight = 14;
      this.gcb_StartUp.Location = new System.Drawing.Point(407, 48);
      this.gcb_StartUp.Name = "gcb_StartUp";
      this.gcb_StartUp.NameWidth = 0;
      this.gcb_StartUp.Opts = ((System.Collections.Generic.List<int>)(resources.GetObject("gcb_StartUp.Opts")));
      this.gcb_StartUp.SelectedRow = null;
      this.gcb_StartUp.Size = new System.Drawing.Size(211, 20);
      this.gcb_StartUp.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
      this.gcb_StartUp.TabIndex = 66;
      this.gcb_StartUp.ValueMember = "ustartup";
      this.gcb_StartUp.SelectedIndexChanged += new System.EventHandler(this.gcb_SelectedIndexChanged);
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(322, 50);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(69, 13);
      this.label2.TabIndex = 65;
      this.label2.Text = "Startup Page";
      // 
      // gcb_UserGroup
      // 
      this.gcb_UserGroup.CodeWidth = 0;
      this.gcb_UserGroup.DisplayMember = "Text";
      this.gcb_UserGroup.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
      this.gcb_UserGroup.FacilityColumn = null;
      this.gcb_UserGroup.FacilityId = null;
      this.gcb_UserGroup.FormattingEnabled = true;
      this.gcb_UserGroup.ItemHeight = 14;
      this.gcb_UserGroup.Location = new System.Drawing.Point(96, 45);
      this.gcb_UserGroup.Name = "gcb_UserGroup";
      this.gcb_UserGroup.NameWidth = 0;
      this.gcb_UserGroup.Opts = ((System.Collections.Generic.List<int>)(resources.GetObject("gcb_UserGroup.Opts")));
      this.gcb_UserGroup.SelectedRow = null;
      this.gcb_UserGroup.Size = new System.Drawing.Size(211, 20);
      this.gcb_UserGroup.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
      this.gcb_UserGroup.TabIndex = 64;
      this.gcb_UserGroup.Tag = "ugroup";
      this.gcb_UserGroup.SelectedIndexChanged += new System.EventHandler(this.gcb_SelectedIndexChanged);
      // 
      // label17
      // 
      this.label17.AutoSize = true;
      this.label17.Location = new System.Drawing.Point(29, 48);
      this.label17.Name = "label17";
      this.label17.Size = new System.Drawing.Size(61, 13);
      this.label17.TabIndex = 63;
      this.label17.Text = "User Group";
      // 
      // label6
      // 
      this.label6.AutoSize = true;
      this.label6.Location = new System.Drawing.Point(722, 51);
      this.label6.Name = "label6";
      this.label6.Size = new System.Drawing.Size(53, 13);
      this.label6.TabIndex = 59;
      this.label6.Text = "Password";
      // 
      // label5
      // 
      this.label5.AutoSize = true;
      this.label5.Location = new System.Drawing.Point(738, 25);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(37, 13);
      this.label5.TabIndex = 58;
      this.label5.Text = "Log In";
      // 
      // label4
      // 
      this.label4.AutoSize = true;
      this.label4.Location = new System.Drawing.Point(450, 22);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(57, 13);
      this.label4.TabIndex = 57;
      this.label4.Text = "First Name";
      // 
      // label3
      // 
      this.label3.AutoSize = true;
      this.label3.Location = new System.Drawing.Point(184, 22);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(58, 13);
      this.label3.TabIndex = 56;
      this.label3.Text = "Last Name";
      // 
      // tb_Password
      // 
      this.tb_Password.Location = new System.Drawing.Point(781, 48);
      this.tb_Password.MaxLength = 10;
      this.tb_Password.Name = "tb_Password";
      this.tb_Password.PasswordChar = '*';
      this.tb_Password.Size = new System.Drawing.Size(100, 20);
      this.tb_Password.TabIndex = 55;
      this.tb_Password.Tag = "UPassword";
      this.tb_Password.TextChanged += new System.EventHandler(this.tb_TextChanged);
      // 
      // tb_Login
      // 
      this.tb_Login.Location = new System.Drawing.Point(781, 22);
      this.tb_Login.MaxLength = 10;
      this.tb_Login.Name = "tb_Login";
      this.tb_Login.Size = new System.Drawing.Size(100, 20);
      this.tb_Login.TabIndex = 54;
      this.tb_Login.Tag = "ULogin";
      this.tb_Login.TextChanged += new System.EventHandler(this.tb_TextChanged);
      // 
      // tb_Fname
      // 
      this.tb_Fname.Location = new System.Drawing.Point(513, 19);
      this.tb_Fname.MaxLength = 30;
      this.tb_Fname.Name = "tb_Fname";
      this.tb_Fname.Size = new System.Drawing.Size(200, 20);
      this.tb_Fname.TabIndex = 53;
      this.tb_Fname.Tag = "UFname";
      this.tb_Fname.TextChanged += new System.EventHandler(this.tb_TextChanged);
      // 
      // tb_Lname
      // 
      this.tb_Lname.Location = new System.Drawing.Point(248, 19);
      this.tb_Lname.MaxLength = 30;
      this.tb_Lname.Name = "tb_Lname";
      this.tb_Lname.Size = new System.Drawing.Size(193, 20);
      this.tb_Lname.TabIndex = 52;
      this.tb_Lname.Tag = "ULname";
      this.tb_Lname.TextChanged += new System.EventHandler(this.tb_TextChanged);
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(28, 22);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(32, 13);
      this.label1.TabIndex = 49;
      this.label1.Text = "Code";
      // 
      // tb_code
      // 
      this.tb_code.Location = new System.Drawing.Point(66, 19);
      this.tb_code.MaxLength = 4;
      this.tb_code.Name = "tb_code";
      this.tb_code.Size = new System.Drawing.Size(88, 20);
      this.tb_code.TabIndex = 48;
      this.tb_code.Tag = "ucode";
      this.tb_code.TextChanged += new System.EventHandler(this.tb_TextChanged);
      // 
      // gb_Locations
      // 
      this.gb_Locations.Controls.Add(this.ar_Facilities);
      this.gb_Locations.Location = new System.Drawing.Point(318, 209);
      this.gb_Locations.Name = "gb_Locations";
      this.gb_Locations.Size = new System.Drawing.Size(683, 358);
      this.gb_Locations.TabIndex = 77;
      this.gb_Locations.TabStop = false;
      this.gb_Locations.Text = "Facilitys this User is a Member of";
      this.gb_Locations.Visible = false;
      // 
      // ar_Facilities
      // 
      this.ar_Facilities.Location = new System.Drawing.Point(6, 19);
      this.ar_Facilities.Name = "ar_Facilities";
      this.ar_Facilities.Size = new System.Drawing.Size(625, 327);
      this.ar_Facilities.TabIndex = 75;
      // 
      // gb_WpAcl
      // 
      this.gb_WpAcl.Controls.Add(this.label8);
      this.gb_WpAcl.Controls.Add(this.tb_WpLogin);
      this.gb_WpAcl.Controls.Add(this.lbl_CreatePw);
      this.gb_WpAcl.Controls.Add(this.tb_CreateWpPassword);
      this.gb_WpAcl.Controls.Add(this.tb_ConfirmPw);
      this.gb_WpAcl.Controls.Add(this.label9);
      this.gb_WpAcl.Controls.Add(this.tb_ChangeWpUserPassword);
      this.gb_WpAcl.Controls.Add(this.lbl_ChangePw);
      this.gb_WpAcl.Controls.Add(this.ckb_Dashboard);
      this.gb_WpAcl.Controls.Add(this.ckb_InBox);
      this.gb_WpAcl.Controls.Add(this.ckb_AdminSystemSettings);
      this.gb_WpAcl.Controls.Add(this.ckb_AdminPhysicians);
      this.gb_WpAcl.Controls.Add(this.ckb_AdminUsers);
      this.gb_WpAcl.Controls.Add(this.ckb_Admin);
      this.gb_WpAcl.Controls.Add(this.ckb_Collections);
      this.gb_WpAcl.Controls.Add(this.ckb_Orders);
      this.gb_WpAcl.Location = new System.Drawing.Point(15, 209);
      this.gb_WpAcl.Name = "gb_WpAcl";
      this.gb_WpAcl.Size = new System.Drawing.Size(288, 346);
      this.gb_WpAcl.TabIndex = 78;
      this.gb_WpAcl.TabStop = false;
      this.gb_WpAcl.Text = "Portal Permissions";
      // 
      // lbl_CreatePw
      // 
      this.lbl_CreatePw.AutoSize = true;
      this.lbl_CreatePw.Location = new System.Drawing.Point(32, 273);
      this.lbl_CreatePw.Name = "lbl_CreatePw";
      this.lbl_CreatePw.Size = new System.Drawing.Size(87, 13);
      this.lbl_CreatePw.TabIndex = 13;
      this.lbl_CreatePw.Text = "Create Password";
      // 
      // tb_CreateWpPassword
      // 
      this.tb_CreateWpPassword.Location = new System.Drawing.Point(122, 270);
      this.tb_CreateWpPassword.Name = "tb_CreateWpPassword";
      this.tb_CreateWpPassword.Size = new System.Drawing.Size(145, 20);
      this.tb_CreateWpPassword.TabIndex = 12;
      // 
      // tb_ConfirmPw
      // 
      this.tb_ConfirmPw.Location = new System.Drawing.Point(122, 57);
      this.tb_ConfirmPw.Name = "tb_ConfirmPw";
      this.tb_ConfirmPw.PasswordChar = '*';
      this.tb_ConfirmPw.Size = new System.Drawing.Size(145, 20);
      this.tb_ConfirmPw.TabIndex = 11;
      this.tb_ConfirmPw.TextChanged += new System.EventHandler(this.tb_WpPermissions_Changed);
      // 
      // label9
      // 
      this.label9.AutoSize = true;
      this.label9.Location = new System.Drawing.Point(28, 60);
      this.label9.Name = "label9";
      this.label9.Size = new System.Drawing.Size(91, 13);
      this.label9.TabIndex = 10;
      this.label9.Text = "Confirm Password";
      // 
      // tb_ChangeWpUserPassword
      // 
      this.tb_ChangeWpUserPassword.Location = new System.Drawing.Point(122, 31);
      this.tb_ChangeWpUserPassword.Name = "tb_ChangeWpUserPassword";
      this.tb_ChangeWpUserPassword.PasswordChar = '*';
      this.tb_ChangeWpUserPassword.Size = new System.Drawing.Size(145, 20);
      this.tb_ChangeWpUserPassword.TabIndex = 9;
      this.tb_ChangeWpUserPassword.TextChanged += new System.EventHandler(this.tb_WpPermissions_Changed);
      // 
      // lbl_ChangePw
      // 
      this.lbl_ChangePw.AutoSize = true;
      this.lbl_ChangePw.Location = new System.Drawing.Point(24, 34);
      this.lbl_ChangePw.Name = "lbl_ChangePw";
      this.lbl_ChangePw.Size = new System.Drawing.Size(93, 13);
      this.lbl_ChangePw.TabIndex = 8;
      this.lbl_ChangePw.Text = "Change Password";
      // 
      // ckb_Dashboard
      // 
      this.ckb_Dashboard.AutoSize = true;
      this.ckb_Dashboard.Location = new System.Drawing.Point(144, 135);
      this.ckb_Dashboard.Name = "ckb_Dashboard";
      this.ckb_Dashboard.Size = new System.Drawing.Size(78, 17);
      this.ckb_Dashboard.TabIndex = 7;
      this.ckb_Dashboard.Tag = "Dashboard";
      this.ckb_Dashboard.Text = "Dashboard";
      this.ckb_Dashboard.UseVisualStyleBackColor = true;
      this.ckb_Dashboard.CheckedChanged += new System.EventHandler(this.ckb_CheckedChanged);
      // 
      // ckb_InBox
      // 
      this.ckb_InBox.AutoSize = true;
      this.ckb_InBox.Location = new System.Drawing.Point(144, 112);
      this.ckb_InBox.Name = "ckb_InBox";
      this.ckb_InBox.Size = new System.Drawing.Size(53, 17);
      this.ckb_InBox.TabIndex = 6;
      this.ckb_InBox.Tag = "Inbox";
      this.ckb_InBox.Text = "InBox";
      this.ckb_InBox.UseVisualStyleBackColor = true;
      this.ckb_InBox.CheckedChanged += new System.EventHandler(this.ckb_CheckedChanged);
      // 
      // ckb_AdminSystemSettings
      // 
      this.ckb_AdminSystemSettings.AutoSize = true;
      this.ckb_AdminSystemSettings.Location = new System.Drawing.Point(27, 225);
      this.ckb_AdminSystemSettings.Name = "ckb_AdminSystemSettings";
      this.ckb_AdminSystemSettings.Size = new System.Drawing.Size(133, 17);
      this.ckb_AdminSystemSettings.TabIndex = 5;
      this.ckb_AdminSystemSettings.Tag = "AdminSystemSettings";
      this.ckb_AdminSystemSettings.Text = "Admin System Settings";
      this.ckb_AdminSystemSettings.UseVisualStyleBackColor = true;
      this.ckb_AdminSystemSettings.CheckedChanged += new System.EventHandler(this.ckb_CheckedChanged);
      // 
      // ckb_AdminPhysicians
      // 
      this.ckb_AdminPhysicians.AutoSize = true;
      this.ckb_AdminPhysicians.Location = new System.Drawing.Point(27, 202);
      this.ckb_AdminPhysicians.Name = "ckb_AdminPhysicians";
      this.ckb_AdminPhysicians.Size = new System.Drawing.Size(108, 17);
      this.ckb_AdminPhysicians.TabIndex = 4;
      this.ckb_AdminPhysicians.Tag = "AdminPhysicians";
      this.ckb_AdminPhysicians.Text = "Admin Physicians";
      this.ckb_AdminPhysicians.UseVisualStyleBackColor = true;
      this.ckb_AdminPhysicians.CheckedChanged += new System.EventHandler(this.ckb_CheckedChanged);
      // 
      // ckb_AdminUsers
      // 
      this.ckb_AdminUsers.AutoSize = true;
      this.ckb_AdminUsers.Location = new System.Drawing.Point(27, 179);
      this.ckb_AdminUsers.Name = "ckb_AdminUsers";
      this.ckb_AdminUsers.Size = new System.Drawing.Size(85, 17);
      this.ckb_AdminUsers.TabIndex = 3;
      this.ckb_AdminUsers.Tag = "AdminUsers";
      this.ckb_AdminUsers.Text = "Admin Users";
      this.ckb_AdminUsers.UseVisualStyleBackColor = true;
      this.ckb_AdminUsers.CheckedChanged += new System.EventHandler(this.ckb_CheckedChanged);
      // 
      // ckb_Admin
      // 
      this.ckb_Admin.AutoSize = true;
      this.ckb_Admin.Location = new System.Drawing.Point(6, 158);
      this.ckb_Admin.Name = "ckb_Admin";
      this.ckb_Admin.Size = new System.Drawing.Size(55, 17);
      this.ckb_Admin.TabIndex = 2;
      this.ckb_Admin.Tag = "Admin";
      this.ckb_Admin.Text = "Admin";
      this.ckb_Admin.UseVisualStyleBackColor = true;
      this.ckb_Admin.CheckedChanged += new System.EventHandler(this.ckb_CheckedChanged);
      // 
      // ckb_Collections
      // 
      this.ckb_Collections.AutoSize = true;
      this.ckb_Collections.Location = new System.Drawing.Point(6, 135);
      this.ckb_Collections.Name = "ckb_Collections";
      this.ckb_Collections.Size = new System.Drawing.Size(77, 17);
      this.ckb_Collections.TabIndex = 1;
      this.ckb_Collections.Tag = "Collections";
      this.ckb_Collections.Text = "Collections";
      this.ckb_Collections.UseVisualStyleBackColor = true;
      this.ckb_Collections.CheckedChanged += new System.EventHandler(this.ckb_CheckedChanged);
      // 
      // ckb_Orders
      // 
      this.ckb_Orders.AutoSize = true;
      this.ckb_Orders.Location = new System.Drawing.Point(6, 112);
      this.ckb_Orders.Name = "ckb_Orders";
      this.ckb_Orders.Size = new System.Drawing.Size(57, 17);
      this.ckb_Orders.TabIndex = 0;
      this.ckb_Orders.Tag = "Orders";
      this.ckb_Orders.Text = "Orders";
      this.ckb_Orders.UseVisualStyleBackColor = true;
      this.ckb_Orders.CheckedChanged += new System.EventHandler(this.ckb_CheckedChanged);
      // 
      // gb_UserList
      // 
      this.gb_UserList.Controls.Add(this.btn_NewUser);
      this.gb_UserList.Controls.Add(this.fg_Users);
      this.gb_UserList.Location = new System.Drawing.Point(81, 596);
      this.gb_UserList.Name = "gb_UserList";
      this.gb_UserList.Size = new System.Drawing.Size(519, 121);
      this.gb_UserList.TabIndex = 79;
      this.gb_UserList.TabStop = false;
      // 
      // btn_NewUser
      // 
      this.btn_NewUser.Location = new System.Drawing.Point(12, 588);
      this.btn_NewUser.Name = "btn_NewUser";
      this.btn_NewUser.Size = new System.Drawing.Size(128, 23);
      this.btn_NewUser.TabIndex = 60;
      this.btn_NewUser.Text = "New User";
      this.btn_NewUser.UseVisualStyleBackColor = true;
      this.btn_NewUser.Click += new System.EventHandler(this.btn_NewUser_Click);
      // 
      // label7
      // 
      this.label7.AutoSize = true;
      this.label7.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(102)))), ((int)(((byte)(0)))));
      this.label7.Location = new System.Drawing.Point(20, 33);
      this.label7.Name = "label7";
      this.label7.Size = new System.Drawing.Size(126, 17);
      this.label7.TabIndex = 80;
      this.label7.Text = "User Maintance";
      // 
      // err
      // 
      this.err.ContainerControl = this;
      // 
      // lbl_gbFeedBack
      // 
      this.lbl_gbFeedBack.AutoSize = true;
      this.lbl_gbFeedBack.ForeColor = System.Drawing.Color.Red;
      this.lbl_gbFeedBack.Location = new System.Drawing.Point(268, 37);
      this.lbl_gbFeedBack.Name = "lbl_gbFeedBack";
      this.lbl_gbFeedBack.Size = new System.Drawing.Size(35, 13);
      this.lbl_gbFeedBack.TabIndex = 81;
      this.lbl_gbFeedBack.Text = "label8";
      this.lbl_gbFeedBack.Visible = false;
      // 
      // label8
      // 
      this.label8.AutoSize = true;
      this.label8.Location = new System.Drawing.Point(79, 86);
      this.label8.Name = "label8";
      this.label8.Size = new System.Drawing.Size(37, 13);
      this.label8.TabIndex = 62;
      this.label8.Text = "Log In";
      // 
      // tb_WpLogin
      // 
      this.tb_WpLogin.Location = new System.Drawing.Point(122, 83);
      this.tb_WpLogin.MaxLength = 10;
      this.tb_WpLogin.Name = "tb_WpLogin";
      this.tb_WpLogin.Size = new System.Drawing.Size(100, 20);
      this.tb_WpLogin.TabIndex = 61;
      this.tb_WpLogin.Tag = "ULogin";
      this.tb_WpLogin.TextChanged += new System.EventHandler(this.tb_WpPermissions_Changed);
      // 
      // cUserMaint
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.lbl_gbFeedBack);
      this.Controls.Add(this.label7);
      this.Controls.Add(this.gb_UserList);
      this.Controls.Add(this.gb_WpAcl);
      this.Controls.Add(this.gb_Locations);
      this.Controls.Add(this.gb_Users);
      this.Controls.Add(this.menuStrip1);
      this.Name = "cUserMaint";
      this.Size = new System.Drawing.Size(1024, 720);
      this.menuStrip1.ResumeLayout(false);
      this.menuStrip1.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.fg_Users)).EndInit();
      this.gb_Users.ResumeLayout(false);
      this.gb_Users.PerformLayout();
      this.gb_Locations.ResumeLayout(false);
      this.gb_WpAcl.ResumeLayout(false);
      this.gb_WpAcl.PerformLayout();
      this.gb_UserList.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.err)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private System.Windows.Forms.MenuStrip menuStrip1;
    private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem clearToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem helpF1ToolStripMenuItem;
    private C1.Win.C1FlexGrid.C1FlexGrid fg_Users;
    private System.Windows.Forms.GroupBox gb_Users;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.TextBox tb_code;
    private System.Windows.Forms.Label label6;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.TextBox tb_Password;
    private System.Windows.Forms.TextBox tb_Login;
    private System.Windows.Forms.TextBox tb_Fname;
    private System.Windows.Forms.TextBox tb_Lname;
    private xWidgets.GenericComboBoxEx gcb_UserGroup;
    private System.Windows.Forms.Label label17;
    private xWidgets.GenericComboBoxEx gcb_StartUp;
    private System.Windows.Forms.Label label2;
    private xWidgets.GenericComboBoxEx gcb_Facility;
    private System.Windows.Forms.Label lbl_Facility;
    private System.Windows.Forms.GroupBox gb_Locations;
    private xWidgets.AddRemoveItems ar_Facilities;
    private System.Windows.Forms.Button btn_SaveUpdate;
    private System.Windows.Forms.Button brn_Cancel;
    private System.Windows.Forms.GroupBox gb_WpAcl;
    private System.Windows.Forms.CheckBox ckb_Dashboard;
    private System.Windows.Forms.CheckBox ckb_InBox;
    private System.Windows.Forms.CheckBox ckb_AdminSystemSettings;
    private System.Windows.Forms.CheckBox ckb_AdminPhysicians;
    private System.Windows.Forms.CheckBox ckb_AdminUsers;
    private System.Windows.Forms.CheckBox ckb_Admin;
    private System.Windows.Forms.CheckBox ckb_Collections;
    private System.Windows.Forms.CheckBox ckb_Orders;
    private System.Windows.Forms.CheckBox ckb_DisableUser;
    private System.Windows.Forms.CheckBox ckb_Permission;
    private System.Windows.Forms.GroupBox gb_UserList;
    private System.Windows.Forms.Button btn_NewUser;
    private System.Windows.Forms.Label label7;
    private System.Windows.Forms.ErrorProvider err;
    private System.Windows.Forms.Label lbl_gbFeedBack;
    private System.Windows.Forms.Button btn_DeleteUser;
    private System.Windows.Forms.TextBox tb_ChangeWpUserPassword;
    private System.Windows.Forms.Label lbl_ChangePw;
    private System.Windows.Forms.Label lbl_CreatePw;
    private System.Windows.Forms.TextBox tb_CreateWpPassword;
    private System.Windows.Forms.TextBox tb_ConfirmPw;
    private System.Windows.Forms.Label label9;
    private System.Windows.Forms.Label label8;
    private System.Windows.Forms.TextBox tb_WpLogin;
  }
}
