using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;

namespace xLab.ScreenControls
{
    public partial class cWebPortalSetUp : UserControl, CommonLib.IControlInit
    {
        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(cWebPortalSetUp));
            this.tctrl_Client = new System.Windows.Forms.TabControl();
            this.tab_ClientInfo = new System.Windows.Forms.TabPage();
            this.btn_DeleteClient = new System.Windows.Forms.Button();
            this.btn_CLientSave = new System.Windows.Forms.Button();
            this.expandCollapsePanel1 = new MakarovDev.ExpandCollapsePanel.ExpandCollapsePanel();
            this.advancedFlowLayoutPanel1 = new MakarovDev.ExpandCollapsePanel.AdvancedFlowLayoutPanel();
            this.xcp_SiteProperties = new MakarovDev.ExpandCollapsePanel.ExpandCollapsePanel();
            this.ntb_LocationId = new xWidgets.numericTextBox();
            this.btn_NewLocation = new System.Windows.Forms.Button();
            this.pb_Host = new System.Windows.Forms.ProgressBar();
            this.label15 = new System.Windows.Forms.Label();
            this.dtp_Host = new System.Windows.Forms.DateTimePicker();
            this.ckb_HostInterim = new System.Windows.Forms.CheckBox();
            this.ckb_HostFinal = new System.Windows.Forms.CheckBox();
            this.ckb_HostAuto = new System.Windows.Forms.CheckBox();
            this.label13 = new System.Windows.Forms.Label();
            this.lcb_Loc = new xWidgets.LocationComboBoxEx();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.tb_ClientId = new System.Windows.Forms.TextBox();
            this.mtb_ClientZip = new System.Windows.Forms.MaskedTextBox();
            this.tb_ClientState = new System.Windows.Forms.TextBox();
            this.tb_ClientCity = new System.Windows.Forms.TextBox();
            this.tb_ClientAddr2 = new System.Windows.Forms.TextBox();
            this.tb_ClientAddr1 = new System.Windows.Forms.TextBox();
            this.tb_ClientName = new System.Windows.Forms.TextBox();
            this.xcp_License = new MakarovDev.ExpandCollapsePanel.ExpandCollapsePanel();
            this.tb_ClientUID = new System.Windows.Forms.TextBox();
            this.label47 = new System.Windows.Forms.Label();
            this.tb_LicenseKey = new System.Windows.Forms.TextBox();
            this.label26 = new System.Windows.Forms.Label();
            this.btn_PurchaseLicense = new System.Windows.Forms.Button();
            this.xcp_AuthorizedPhysicians = new MakarovDev.ExpandCollapsePanel.ExpandCollapsePanel();
            this.label8 = new System.Windows.Forms.Label();
            this.ar_Physicians = new xWidgets.AddRemoveItems();
            this.tab_LoginCreds = new System.Windows.Forms.TabPage();
            this.btn_NewUser = new System.Windows.Forms.Button();
            this.gb_UserCred = new System.Windows.Forms.GroupBox();
            this.cb_LandingPage = new System.Windows.Forms.ComboBox();
            this.label38 = new System.Windows.Forms.Label();
            this.label37 = new System.Windows.Forms.Label();
            this.lba_Access = new xWidgets.ListBoxAdvEx();
            this.Orders = new DevComponents.DotNetBar.ListBoxItem();
            this.Collections = new DevComponents.DotNetBar.ListBoxItem();
            this.InBox = new DevComponents.DotNetBar.ListBoxItem();
            this.Dashboard = new DevComponents.DotNetBar.ListBoxItem();
            this.Admin = new DevComponents.DotNetBar.ListBoxItem();
            this.AdminUsers = new DevComponents.DotNetBar.ListBoxItem();
            this.AdminPhysicians = new DevComponents.DotNetBar.ListBoxItem();
            this.AdminSystemSettings = new DevComponents.DotNetBar.ListBoxItem();
            this.tb_User_PwConfirm = new System.Windows.Forms.TextBox();
            this.tb_User_Login = new System.Windows.Forms.TextBox();
            this.tb_UserCode = new System.Windows.Forms.TextBox();
            this.label25 = new System.Windows.Forms.Label();
            this.tb_UserLname = new System.Windows.Forms.TextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.tb_User_Pw = new System.Windows.Forms.TextBox();
            this.tb_UserFname = new System.Windows.Forms.TextBox();
            this.btn_CredsSave = new System.Windows.Forms.Button();
            this.label23 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.fg_LogInCreds = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tab_Attributes = new System.Windows.Forms.TabPage();
            this.gb_HostArrtibutes = new System.Windows.Forms.GroupBox();
            this.ckb_HostAll = new System.Windows.Forms.CheckBox();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.rb_CollNever = new System.Windows.Forms.RadioButton();
            this.rb_CollDT = new System.Windows.Forms.RadioButton();
            this.rb_CollAll = new System.Windows.Forms.RadioButton();
            this.gb_defaultParam = new System.Windows.Forms.GroupBox();
            this.cb_CollectedBy = new System.Windows.Forms.ComboBox();
            this.cb_CollectedDT = new System.Windows.Forms.ComboBox();
            this.cb_ReceivedBy = new System.Windows.Forms.ComboBox();
            this.cb_ReceivedDT = new System.Windows.Forms.ComboBox();
            this.cb_OrderBy = new System.Windows.Forms.ComboBox();
            this.cb_OrderDT = new System.Windows.Forms.ComboBox();
            this.label31 = new System.Windows.Forms.Label();
            this.label32 = new System.Windows.Forms.Label();
            this.label33 = new System.Windows.Forms.Label();
            this.label34 = new System.Windows.Forms.Label();
            this.label35 = new System.Windows.Forms.Label();
            this.label36 = new System.Windows.Forms.Label();
            this.gb_InBound = new System.Windows.Forms.GroupBox();
            this.ckb_Accession = new System.Windows.Forms.CheckBox();
            this.ckb_eAddICD = new System.Windows.Forms.CheckBox();
            this.ckb_LogTestCodes = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cb_VerifDOB = new System.Windows.Forms.ComboBox();
            this.tb_VerifFirstName = new System.Windows.Forms.TextBox();
            this.tb_VerifLastName = new System.Windows.Forms.TextBox();
            this.label28 = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.ckb_MismatchLog = new System.Windows.Forms.CheckBox();
            this.ckb_MismatchDOB = new System.Windows.Forms.CheckBox();
            this.ckb_MissMatchName = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label27 = new System.Windows.Forms.Label();
            this.cb_LabelPrinter = new System.Windows.Forms.ComboBox();
            this.rb_eLabelCollected = new System.Windows.Forms.RadioButton();
            this.rb_eLabelAlways = new System.Windows.Forms.RadioButton();
            this.tab_TestSelection = new System.Windows.Forms.TabPage();
            this.gcb_Clients = new xWidgets.GenericComboBoxEx();
            this.label19 = new System.Windows.Forms.Label();
            this.tb_TestName = new System.Windows.Forms.TextBox();
            this.tb_currentTest = new System.Windows.Forms.TextBox();
            this.lbl_Warning = new System.Windows.Forms.Label();
            this.lbl_instruction = new System.Windows.Forms.Label();
            this.lb_Tests = new System.Windows.Forms.ListBox();
            this.fg_Request = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tab_ICD = new System.Windows.Forms.TabPage();
            this.label18 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.tb_IcdNameFilter = new System.Windows.Forms.TextBox();
            this.btn_SelectIcdAll = new System.Windows.Forms.Button();
            this.label9 = new System.Windows.Forms.Label();
            this.tb_SelectICD = new System.Windows.Forms.TextBox();
            this.fg_ICDTo = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.fg_icd = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.ar_Icds = new xWidgets.AddRemoveItems();
            this.tab_Required = new System.Windows.Forms.TabPage();
            this.gb_Default = new System.Windows.Forms.GroupBox();
            this.lb_defaults = new System.Windows.Forms.ListBox();
            this.rb_Sample = new System.Windows.Forms.RadioButton();
            this.rb_Insurance = new System.Windows.Forms.RadioButton();
            this.rb_Encounter = new System.Windows.Forms.RadioButton();
            this.rb_Demographics = new System.Windows.Forms.RadioButton();
            this.fg_Required = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tab_WPLook = new System.Windows.Forms.TabPage();
            this.lbl_MWPL = new System.Windows.Forms.Label();
            this.btn_SaveUpdate = new System.Windows.Forms.Button();
            this.gb_LoginContent = new System.Windows.Forms.GroupBox();
            this.btn_FooterBackground = new System.Windows.Forms.Button();
            this.tb_FooterBackground = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.rtb_Content = new System.Windows.Forms.RichTextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.gb_Header = new System.Windows.Forms.GroupBox();
            this.btn_HeaderBackground = new System.Windows.Forms.Button();
            this.tb_HeaderBackground = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.rtb_Header = new System.Windows.Forms.RichTextBox();
            this.btn_LogoBrowse = new System.Windows.Forms.Button();
            this.tb_LogoPath = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.pb_logo = new System.Windows.Forms.PictureBox();
            this.btn_NewClient = new System.Windows.Forms.Button();
            this.fg_xPortalClient = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpF1ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.lbl_NoxPortal = new System.Windows.Forms.Label();
            this.lbl_SaveComplete = new System.Windows.Forms.Label();
            this.tt = new System.Windows.Forms.ToolTip(this.components);
            this.err = new System.Windows.Forms.ErrorProvider(this.components);
            this.gcb_Faciilities = new xWidgets.GenericComboBoxEx();
            this.lbl_Facility = new System.Windows.Forms.Label();
            this.label39 = new System.Windows.Forms.Label();
            this.gcb_CopyFromFacility = new xWidgets.GenericComboBoxEx();
            this.tctrl_Client.SuspendLayout();
            this.tab_ClientInfo.SuspendLayout();
            this.expandCollapsePanel1.SuspendLayout();
            this.advancedFlowLayoutPanel1.SuspendLayout();
            this.xcp_SiteProperties.SuspendLayout();
            this.xcp_License.SuspendLayout();
            this.xcp_AuthorizedPhysicians.SuspendLayout();
            this.tab_LoginCreds.SuspendLayout();
            this.gb_UserCred.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_LogInCreds)).BeginInit();
            this.tab_Attributes.SuspendLayout();
            this.gb_HostArrtibutes.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.gb_defaultParam.SuspendLayout();
            this.gb_InBound.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.tab_TestSelection.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Request)).BeginInit();
            this.tab_ICD.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_ICDTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_icd)).BeginInit();
            this.tab_Required.SuspendLayout();
            this.gb_Default.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Required)).BeginInit();
            this.tab_WPLook.SuspendLayout();
            this.gb_LoginContent.SuspendLayout();
            this.gb_Header.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pb_logo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_xPortalClient)).BeginInit();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.err)).BeginInit();
            this.SuspendLayout();
            // 
            // tctrl_Client
            // 
            this.tctrl_Client.Controls.Add(this.tab_ClientInfo);
            this.tctrl_Client.Controls.Add(this.tab_LoginCreds);
            this.tctrl_Client.Controls.Add(this.tab_Attributes);
            this.tctrl_Client.Controls.Add(this.tab_TestSelection);
            this.tctrl_Client.Controls.Add(this.tab_ICD);
            this.tctrl_Client.Controls.Add(this.tab_Required);
            this.tctrl_Client.Controls.Add(this.tab_WPLook);
            this.tctrl_Client.Location = new System.Drawing.Point(241, 82);
            this.tctrl_Client.Name = "tctrl_Client";
            this.tctrl_Client.SelectedIndex = 0;
            this.tctrl_Client.Size = new System.Drawing.Size(758, 605);
            this.tctrl_Client.TabIndex = 6;
            // 
            // tab_ClientInfo
            // 
            this.tab_ClientInfo.Controls.Add(this.btn_DeleteClient);
            this.tab_ClientInfo.Controls.Add(this.btn_CLientSave);
            this.tab_ClientInfo.Controls.Add(this.expandCollapsePanel1);
            this.tab_ClientInfo.Location = new System.Drawing.Point(4, 22);
            this.tab_ClientInfo.Name = "tab_ClientInfo";
            this.tab_ClientInfo.Padding = new System.Windows.Forms.Padding(3);
            this.tab_ClientInfo.Size = new System.Drawing.Size(750, 579);
            this.tab_ClientInfo.TabIndex = 0;
            this.tab_ClientInfo.Text = "Client Information";
            this.tab_ClientInfo.UseVisualStyleBackColor = true;
            // 
            // btn_DeleteClient
            // 
            this.btn_DeleteClient.Location = new System.Drawing.Point(45, 536);
            this.btn_DeleteClient.Name = "btn_DeleteClient";
            this.btn_DeleteClient.Size = new System.Drawing.Size(151, 23);
            this.btn_DeleteClient.TabIndex = 3;
            this.btn_DeleteClient.Text = "Delete Web Portal Client";
            this.btn_DeleteClient.UseVisualStyleBackColor = true;
            this.btn_DeleteClient.Click += new System.EventHandler(this.btn_DeleteClient_Click);
            // 
            // btn_CLientSave
            // 
            this.btn_CLientSave.Location = new System.Drawing.Point(655, 538);
            this.btn_CLientSave.Name = "btn_CLientSave";
            this.btn_CLientSave.Size = new System.Drawing.Size(79, 23);
            this.btn_CLientSave.TabIndex = 2;
            this.btn_CLientSave.Text = "Save-Update";
            this.btn_CLientSave.UseVisualStyleBackColor = true;
            this.btn_CLientSave.Click += new System.EventHandler(this.btn_ClientSave_Click);
            // 
            // expandCollapsePanel1
            // 
            this.expandCollapsePanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.expandCollapsePanel1.BackColor = System.Drawing.SystemColors.Control;
            this.expandCollapsePanel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.expandCollapsePanel1.ButtonSize = MakarovDev.ExpandCollapsePanel.ExpandCollapseButton.ExpandButtonSize.Normal;
            this.expandCollapsePanel1.ButtonStyle = MakarovDev.ExpandCollapsePanel.ExpandCollapseButton.ExpandButtonStyle.Circle;
            this.expandCollapsePanel1.Controls.Add(this.advancedFlowLayoutPanel1);
            this.expandCollapsePanel1.ExpandedHeight = 0;
            this.expandCollapsePanel1.IsExpanded = true;
            this.expandCollapsePanel1.Location = new System.Drawing.Point(7, 18);
            this.expandCollapsePanel1.Name = "expandCollapsePanel1";
            this.expandCollapsePanel1.Size = new System.Drawing.Size(726, 494);
            this.expandCollapsePanel1.TabIndex = 0;
            this.expandCollapsePanel1.Text = "Click to Expand";
            this.expandCollapsePanel1.UseAnimation = true;
            // 
            // advancedFlowLayoutPanel1
            // 
            this.advancedFlowLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.advancedFlowLayoutPanel1.AutoScroll = true;
            this.advancedFlowLayoutPanel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.advancedFlowLayoutPanel1.Controls.Add(this.xcp_SiteProperties);
            this.advancedFlowLayoutPanel1.Controls.Add(this.xcp_License);
            this.advancedFlowLayoutPanel1.Controls.Add(this.xcp_AuthorizedPhysicians);
            this.advancedFlowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.advancedFlowLayoutPanel1.Location = new System.Drawing.Point(11, 50);
            this.advancedFlowLayoutPanel1.Name = "advancedFlowLayoutPanel1";
            this.advancedFlowLayoutPanel1.Size = new System.Drawing.Size(702, 439);
            this.advancedFlowLayoutPanel1.TabIndex = 1;
            this.advancedFlowLayoutPanel1.WrapContents = false;
            // 
            // xcp_SiteProperties
            // 
            this.xcp_SiteProperties.ButtonSize = MakarovDev.ExpandCollapsePanel.ExpandCollapseButton.ExpandButtonSize.Normal;
            this.xcp_SiteProperties.ButtonStyle = MakarovDev.ExpandCollapsePanel.ExpandCollapseButton.ExpandButtonStyle.Circle;
            this.xcp_SiteProperties.Controls.Add(this.ntb_LocationId);
            this.xcp_SiteProperties.Controls.Add(this.btn_NewLocation);
            this.xcp_SiteProperties.Controls.Add(this.pb_Host);
            this.xcp_SiteProperties.Controls.Add(this.label15);
            this.xcp_SiteProperties.Controls.Add(this.dtp_Host);
            this.xcp_SiteProperties.Controls.Add(this.ckb_HostInterim);
            this.xcp_SiteProperties.Controls.Add(this.ckb_HostFinal);
            this.xcp_SiteProperties.Controls.Add(this.ckb_HostAuto);
            this.xcp_SiteProperties.Controls.Add(this.label13);
            this.xcp_SiteProperties.Controls.Add(this.lcb_Loc);
            this.xcp_SiteProperties.Controls.Add(this.label1);
            this.xcp_SiteProperties.Controls.Add(this.label2);
            this.xcp_SiteProperties.Controls.Add(this.label3);
            this.xcp_SiteProperties.Controls.Add(this.label4);
            this.xcp_SiteProperties.Controls.Add(this.label5);
            this.xcp_SiteProperties.Controls.Add(this.label6);
            this.xcp_SiteProperties.Controls.Add(this.label7);
            this.xcp_SiteProperties.Controls.Add(this.tb_ClientId);
            this.xcp_SiteProperties.Controls.Add(this.mtb_ClientZip);
            this.xcp_SiteProperties.Controls.Add(this.tb_ClientState);
            this.xcp_SiteProperties.Controls.Add(this.tb_ClientCity);
            this.xcp_SiteProperties.Controls.Add(this.tb_ClientAddr2);
            this.xcp_SiteProperties.Controls.Add(this.tb_ClientAddr1);
            this.xcp_SiteProperties.Controls.Add(this.tb_ClientName);
            this.xcp_SiteProperties.ExpandedHeight = 0;
            this.xcp_SiteProperties.IsExpanded = true;
            this.xcp_SiteProperties.Location = new System.Drawing.Point(3, 3);
            this.xcp_SiteProperties.Name = "xcp_SiteProperties";
            this.xcp_SiteProperties.Size = new System.Drawing.Size(677, 339);
            this.xcp_SiteProperties.TabIndex = 0;
            this.xcp_SiteProperties.Text = "Site Properties";
            this.xcp_SiteProperties.UseAnimation = true;
            // 
            // ntb_LocationId
            // 
            this.ntb_LocationId.Location = new System.Drawing.Point(580, 103);
            this.ntb_LocationId.Maximum = 0;
            this.ntb_LocationId.Name = "ntb_LocationId";
            this.ntb_LocationId.Size = new System.Drawing.Size(32, 21);
            this.ntb_LocationId.TabIndex = 36;
            this.ntb_LocationId.Tag = "location_id";
            this.ntb_LocationId.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ntb_LocationId.Visible = false;
            // 
            // btn_NewLocation
            // 
            this.btn_NewLocation.Location = new System.Drawing.Point(19, 46);
            this.btn_NewLocation.Name = "btn_NewLocation";
            this.btn_NewLocation.Size = new System.Drawing.Size(180, 26);
            this.btn_NewLocation.TabIndex = 35;
            this.btn_NewLocation.Text = "Create new location";
            this.btn_NewLocation.UseVisualStyleBackColor = true;
            this.btn_NewLocation.Visible = false;
            this.btn_NewLocation.Click += new System.EventHandler(this.btn_NewLocation_Click);
            // 
            // pb_Host
            // 
            this.pb_Host.Location = new System.Drawing.Point(185, 290);
            this.pb_Host.Name = "pb_Host";
            this.pb_Host.Size = new System.Drawing.Size(472, 23);
            this.pb_Host.TabIndex = 34;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(202, 264);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(187, 15);
            this.label15.TabIndex = 33;
            this.label15.Text = "For Samples collected on or after";
            // 
            // dtp_Host
            // 
            this.dtp_Host.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtp_Host.Location = new System.Drawing.Point(395, 263);
            this.dtp_Host.Name = "dtp_Host";
            this.dtp_Host.Size = new System.Drawing.Size(133, 21);
            this.dtp_Host.TabIndex = 32;
            this.dtp_Host.Value = new System.DateTime(2014, 5, 7, 0, 0, 0, 0);
            this.dtp_Host.CloseUp += new System.EventHandler(this.dtp_Host_CloseUp);
            // 
            // ckb_HostInterim
            // 
            this.ckb_HostInterim.AutoSize = true;
            this.ckb_HostInterim.Location = new System.Drawing.Point(22, 308);
            this.ckb_HostInterim.Name = "ckb_HostInterim";
            this.ckb_HostInterim.Size = new System.Drawing.Size(103, 19);
            this.ckb_HostInterim.TabIndex = 31;
            this.ckb_HostInterim.Text = "Intrim Reports";
            this.ckb_HostInterim.UseVisualStyleBackColor = true;
            // 
            // ckb_HostFinal
            // 
            this.ckb_HostFinal.AutoSize = true;
            this.ckb_HostFinal.Location = new System.Drawing.Point(22, 285);
            this.ckb_HostFinal.Name = "ckb_HostFinal";
            this.ckb_HostFinal.Size = new System.Drawing.Size(99, 19);
            this.ckb_HostFinal.TabIndex = 30;
            this.ckb_HostFinal.Text = "Final Reports";
            this.ckb_HostFinal.UseVisualStyleBackColor = true;
            // 
            // ckb_HostAuto
            // 
            this.ckb_HostAuto.AutoSize = true;
            this.ckb_HostAuto.Location = new System.Drawing.Point(22, 260);
            this.ckb_HostAuto.Name = "ckb_HostAuto";
            this.ckb_HostAuto.Size = new System.Drawing.Size(90, 19);
            this.ckb_HostAuto.TabIndex = 29;
            this.ckb_HostAuto.Text = "Auto Report";
            this.ckb_HostAuto.UseVisualStyleBackColor = true;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(19, 75);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(290, 15);
            this.label13.TabIndex = 28;
            this.label13.Text = "Select an existing Location to be a Web Poral Client:";
            // 
            // lcb_Loc
            // 
            this.lcb_Loc.CodeWidth = 0;
            this.lcb_Loc.DisplayMember = "Text";
            this.lcb_Loc.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.lcb_Loc.FacilityColumn = null;
            this.lcb_Loc.FacilityId = null;
            this.lcb_Loc.FormattingEnabled = true;
            this.lcb_Loc.ItemHeight = 16;
            this.lcb_Loc.Location = new System.Drawing.Point(315, 75);
            this.lcb_Loc.Name = "lcb_Loc";
            this.lcb_Loc.NameWidth = 0;
            this.lcb_Loc.Opts = ((System.Collections.Generic.List<int>)(resources.GetObject("lcb_Loc.Opts")));
            this.lcb_Loc.SelectedObject = null;
            this.lcb_Loc.SelectedRow = null;
            this.lcb_Loc.Size = new System.Drawing.Size(297, 22);
            this.lcb_Loc.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.lcb_Loc.TabIndex = 27;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(143, 103);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 15);
            this.label1.TabIndex = 26;
            this.label1.Text = "Client ID:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(294, 238);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(27, 15);
            this.label2.TabIndex = 25;
            this.label2.Text = "Zip:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(161, 238);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(38, 15);
            this.label3.TabIndex = 24;
            this.label3.Text = "State:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(170, 208);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(29, 15);
            this.label4.TabIndex = 23;
            this.label4.Text = "City:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(138, 182);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(61, 15);
            this.label5.TabIndex = 22;
            this.label5.Text = "Address2:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(145, 156);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(54, 15);
            this.label6.TabIndex = 21;
            this.label6.Text = "Address:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(121, 130);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(78, 15);
            this.label7.TabIndex = 20;
            this.label7.Text = "Client Name:";
            // 
            // tb_ClientId
            // 
            this.tb_ClientId.Location = new System.Drawing.Point(205, 100);
            this.tb_ClientId.MaxLength = 10;
            this.tb_ClientId.Name = "tb_ClientId";
            this.tb_ClientId.Size = new System.Drawing.Size(104, 21);
            this.tb_ClientId.TabIndex = 7;
            this.tb_ClientId.Tag = "ClientId";
            // 
            // mtb_ClientZip
            // 
            this.mtb_ClientZip.Location = new System.Drawing.Point(327, 235);
            this.mtb_ClientZip.Mask = "00000-9999";
            this.mtb_ClientZip.Name = "mtb_ClientZip";
            this.mtb_ClientZip.Size = new System.Drawing.Size(72, 21);
            this.mtb_ClientZip.TabIndex = 13;
            this.mtb_ClientZip.Tag = "Zip";
            // 
            // tb_ClientState
            // 
            this.tb_ClientState.Location = new System.Drawing.Point(205, 235);
            this.tb_ClientState.MaxLength = 2;
            this.tb_ClientState.Name = "tb_ClientState";
            this.tb_ClientState.Size = new System.Drawing.Size(48, 21);
            this.tb_ClientState.TabIndex = 12;
            this.tb_ClientState.Tag = "State";
            // 
            // tb_ClientCity
            // 
            this.tb_ClientCity.Location = new System.Drawing.Point(205, 205);
            this.tb_ClientCity.MaxLength = 40;
            this.tb_ClientCity.Name = "tb_ClientCity";
            this.tb_ClientCity.Size = new System.Drawing.Size(207, 21);
            this.tb_ClientCity.TabIndex = 11;
            this.tb_ClientCity.Tag = "City";
            // 
            // tb_ClientAddr2
            // 
            this.tb_ClientAddr2.Location = new System.Drawing.Point(205, 179);
            this.tb_ClientAddr2.MaxLength = 60;
            this.tb_ClientAddr2.Name = "tb_ClientAddr2";
            this.tb_ClientAddr2.Size = new System.Drawing.Size(297, 21);
            this.tb_ClientAddr2.TabIndex = 10;
            // 
            // tb_ClientAddr1
            // 
            this.tb_ClientAddr1.Location = new System.Drawing.Point(205, 153);
            this.tb_ClientAddr1.MaxLength = 60;
            this.tb_ClientAddr1.Name = "tb_ClientAddr1";
            this.tb_ClientAddr1.Size = new System.Drawing.Size(297, 21);
            this.tb_ClientAddr1.TabIndex = 9;
            this.tb_ClientAddr1.Tag = "Address";
            // 
            // tb_ClientName
            // 
            this.tb_ClientName.Location = new System.Drawing.Point(205, 127);
            this.tb_ClientName.MaxLength = 100;
            this.tb_ClientName.Name = "tb_ClientName";
            this.tb_ClientName.Size = new System.Drawing.Size(297, 21);
            this.tb_ClientName.TabIndex = 8;
            this.tb_ClientName.Tag = "Client Name";
            // 
            // xcp_License
            // 
            this.xcp_License.ButtonSize = MakarovDev.ExpandCollapsePanel.ExpandCollapseButton.ExpandButtonSize.Normal;
            this.xcp_License.ButtonStyle = MakarovDev.ExpandCollapsePanel.ExpandCollapseButton.ExpandButtonStyle.Circle;
            this.xcp_License.Controls.Add(this.tb_ClientUID);
            this.xcp_License.Controls.Add(this.label47);
            this.xcp_License.Controls.Add(this.tb_LicenseKey);
            this.xcp_License.Controls.Add(this.label26);
            this.xcp_License.Controls.Add(this.btn_PurchaseLicense);
            this.xcp_License.ExpandedHeight = 0;
            this.xcp_License.IsExpanded = true;
            this.xcp_License.Location = new System.Drawing.Point(3, 348);
            this.xcp_License.Name = "xcp_License";
            this.xcp_License.Size = new System.Drawing.Size(677, 116);
            this.xcp_License.TabIndex = 3;
            this.xcp_License.Text = "Licensing";
            this.xcp_License.UseAnimation = true;
            // 
            // tb_ClientUID
            // 
            this.tb_ClientUID.Location = new System.Drawing.Point(205, 76);
            this.tb_ClientUID.Name = "tb_ClientUID";
            this.tb_ClientUID.Size = new System.Drawing.Size(329, 21);
            this.tb_ClientUID.TabIndex = 25;
            this.tb_ClientUID.Tag = "Client_UID";
            // 
            // label47
            // 
            this.label47.AutoSize = true;
            this.label47.Location = new System.Drawing.Point(138, 79);
            this.label47.Name = "label47";
            this.label47.Size = new System.Drawing.Size(65, 15);
            this.label47.TabIndex = 24;
            this.label47.Text = "Client UID:";
            // 
            // tb_LicenseKey
            // 
            this.tb_LicenseKey.Location = new System.Drawing.Point(205, 48);
            this.tb_LicenseKey.MaxLength = 40;
            this.tb_LicenseKey.Name = "tb_LicenseKey";
            this.tb_LicenseKey.Size = new System.Drawing.Size(219, 21);
            this.tb_LicenseKey.TabIndex = 22;
            this.tb_LicenseKey.Tag = "License Key";
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(134, 52);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(73, 15);
            this.label26.TabIndex = 23;
            this.label26.Text = "License Key";
            // 
            // btn_PurchaseLicense
            // 
            this.btn_PurchaseLicense.Location = new System.Drawing.Point(3, 40);
            this.btn_PurchaseLicense.Name = "btn_PurchaseLicense";
            this.btn_PurchaseLicense.Size = new System.Drawing.Size(115, 23);
            this.btn_PurchaseLicense.TabIndex = 11;
            this.btn_PurchaseLicense.Text = "Purchase License";
            this.btn_PurchaseLicense.UseVisualStyleBackColor = true;
            this.btn_PurchaseLicense.Click += new System.EventHandler(this.btn_PurchaseLicense_Click);
            // 
            // xcp_AuthorizedPhysicians
            // 
            this.xcp_AuthorizedPhysicians.ButtonSize = MakarovDev.ExpandCollapsePanel.ExpandCollapseButton.ExpandButtonSize.Normal;
            this.xcp_AuthorizedPhysicians.ButtonStyle = MakarovDev.ExpandCollapsePanel.ExpandCollapseButton.ExpandButtonStyle.Circle;
            this.xcp_AuthorizedPhysicians.Controls.Add(this.label8);
            this.xcp_AuthorizedPhysicians.Controls.Add(this.ar_Physicians);
            this.xcp_AuthorizedPhysicians.ExpandedHeight = 0;
            this.xcp_AuthorizedPhysicians.IsExpanded = true;
            this.xcp_AuthorizedPhysicians.Location = new System.Drawing.Point(3, 470);
            this.xcp_AuthorizedPhysicians.Name = "xcp_AuthorizedPhysicians";
            this.xcp_AuthorizedPhysicians.Size = new System.Drawing.Size(677, 430);
            this.xcp_AuthorizedPhysicians.TabIndex = 1;
            this.xcp_AuthorizedPhysicians.Text = "Authorized Physicians";
            this.xcp_AuthorizedPhysicians.UseAnimation = true;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(3, 42);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(561, 30);
            this.label8.TabIndex = 4;
            this.label8.Text = "Authorized Physicians are the Physicians that are providers at this Web Portal Cl" +
                "ient.  These Physicians\r\nwill have access to Patient Reports at this Web Portal C" +
                "lient.";
            // 
            // ar_Physicians
            // 
            this.ar_Physicians.Location = new System.Drawing.Point(0, 75);
            this.ar_Physicians.Name = "ar_Physicians";
            this.ar_Physicians.Size = new System.Drawing.Size(635, 348);
            this.ar_Physicians.TabIndex = 3;
            // 
            // tab_LoginCreds
            // 
            this.tab_LoginCreds.Controls.Add(this.btn_NewUser);
            this.tab_LoginCreds.Controls.Add(this.gb_UserCred);
            this.tab_LoginCreds.Controls.Add(this.fg_LogInCreds);
            this.tab_LoginCreds.Location = new System.Drawing.Point(4, 22);
            this.tab_LoginCreds.Name = "tab_LoginCreds";
            this.tab_LoginCreds.Padding = new System.Windows.Forms.Padding(3);
            this.tab_LoginCreds.Size = new System.Drawing.Size(750, 579);
            this.tab_LoginCreds.TabIndex = 6;
            this.tab_LoginCreds.Text = "Login Credentials";
            this.tab_LoginCreds.UseVisualStyleBackColor = true;
            // 
            // btn_NewUser
            // 
            this.btn_NewUser.Location = new System.Drawing.Point(20, 459);
            this.btn_NewUser.Name = "btn_NewUser";
            this.btn_NewUser.Size = new System.Drawing.Size(75, 23);
            this.btn_NewUser.TabIndex = 2;
            this.btn_NewUser.Text = "New User";
            this.btn_NewUser.UseVisualStyleBackColor = true;
            this.btn_NewUser.Click += new System.EventHandler(this.btn_NewUser_Click);
            // 
            // gb_UserCred
            // 
            this.gb_UserCred.Controls.Add(this.cb_LandingPage);
            this.gb_UserCred.Controls.Add(this.label38);
            this.gb_UserCred.Controls.Add(this.label37);
            this.gb_UserCred.Controls.Add(this.lba_Access);
            this.gb_UserCred.Controls.Add(this.tb_User_PwConfirm);
            this.gb_UserCred.Controls.Add(this.tb_User_Login);
            this.gb_UserCred.Controls.Add(this.tb_UserCode);
            this.gb_UserCred.Controls.Add(this.label25);
            this.gb_UserCred.Controls.Add(this.tb_UserLname);
            this.gb_UserCred.Controls.Add(this.label24);
            this.gb_UserCred.Controls.Add(this.tb_User_Pw);
            this.gb_UserCred.Controls.Add(this.tb_UserFname);
            this.gb_UserCred.Controls.Add(this.btn_CredsSave);
            this.gb_UserCred.Controls.Add(this.label23);
            this.gb_UserCred.Controls.Add(this.label22);
            this.gb_UserCred.Controls.Add(this.label21);
            this.gb_UserCred.Controls.Add(this.label20);
            this.gb_UserCred.Location = new System.Drawing.Point(293, 39);
            this.gb_UserCred.Name = "gb_UserCred";
            this.gb_UserCred.Size = new System.Drawing.Size(429, 516);
            this.gb_UserCred.TabIndex = 1;
            this.gb_UserCred.TabStop = false;
            this.gb_UserCred.Text = "groupBox1";
            // 
            // cb_LandingPage
            // 
            this.cb_LandingPage.FormattingEnabled = true;
            this.cb_LandingPage.Location = new System.Drawing.Point(220, 254);
            this.cb_LandingPage.Name = "cb_LandingPage";
            this.cb_LandingPage.Size = new System.Drawing.Size(162, 21);
            this.cb_LandingPage.TabIndex = 18;
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Location = new System.Drawing.Point(239, 233);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(73, 13);
            this.label38.TabIndex = 17;
            this.label38.Text = "Landing Page";
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Location = new System.Drawing.Point(31, 224);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(75, 13);
            this.label37.TabIndex = 16;
            this.label37.Text = "Access Rights";
            // 
            // lba_Access
            // 
            this.lba_Access.AutoScroll = true;
            // 
            // 
            // 
            this.lba_Access.BackgroundStyle.Class = "ListBoxAdv";
            this.lba_Access.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lba_Access.ContainerControlProcessDialogKey = true;
            this.lba_Access.DragDropSupport = true;
            this.lba_Access.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.Orders,
            this.Collections,
            this.InBox,
            this.Dashboard,
            this.Admin,
            this.AdminUsers,
            this.AdminPhysicians,
            this.AdminSystemSettings});
            this.lba_Access.LicenseKey = "<DOTNETBAR-LICENSE-KEY>";
            this.lba_Access.Location = new System.Drawing.Point(27, 254);
            this.lba_Access.Name = "lba_Access";
            this.lba_Access.SelectionMode = DevComponents.DotNetBar.eSelectionMode.MultiSimple;
            this.lba_Access.Size = new System.Drawing.Size(150, 179);
            this.lba_Access.TabIndex = 15;
            this.lba_Access.Text = "listBoxAdvEx1";
            // 
            // Orders
            // 
            this.Orders.Name = "Orders";
            this.Orders.Text = "Orders";
            // 
            // Collections
            // 
            this.Collections.Name = "Collections";
            this.Collections.Text = "Collections";
            // 
            // InBox
            // 
            this.InBox.Name = "InBox";
            this.InBox.Text = "In Box";
            // 
            // Dashboard
            // 
            this.Dashboard.Name = "Dashboard";
            this.Dashboard.Text = "Dashboard";
            // 
            // Admin
            // 
            this.Admin.Name = "Admin";
            this.Admin.Text = "Admin";
            // 
            // AdminUsers
            // 
            this.AdminUsers.Name = "AdminUsers";
            this.AdminUsers.Text = "User Administration";
            // 
            // AdminPhysicians
            // 
            this.AdminPhysicians.Name = "AdminPhysicians";
            this.AdminPhysicians.Text = "Physician Administration";
            // 
            // AdminSystemSettings
            // 
            this.AdminSystemSettings.Name = "AdminSystemSettings";
            this.AdminSystemSettings.Text = "System Settings";
            // 
            // tb_User_PwConfirm
            // 
            this.tb_User_PwConfirm.Location = new System.Drawing.Point(76, 189);
            this.tb_User_PwConfirm.MaxLength = 70;
            this.tb_User_PwConfirm.Name = "tb_User_PwConfirm";
            this.tb_User_PwConfirm.PasswordChar = '*';
            this.tb_User_PwConfirm.Size = new System.Drawing.Size(190, 20);
            this.tb_User_PwConfirm.TabIndex = 14;
            this.tb_User_PwConfirm.TextChanged += new System.EventHandler(this.tb_UserCode_TextChanged);
            // 
            // tb_User_Login
            // 
            this.tb_User_Login.Location = new System.Drawing.Point(76, 137);
            this.tb_User_Login.MaxLength = 100;
            this.tb_User_Login.Name = "tb_User_Login";
            this.tb_User_Login.Size = new System.Drawing.Size(265, 20);
            this.tb_User_Login.TabIndex = 13;
            this.tb_User_Login.TextChanged += new System.EventHandler(this.tb_UserCode_TextChanged);
            // 
            // tb_UserCode
            // 
            this.tb_UserCode.Location = new System.Drawing.Point(76, 43);
            this.tb_UserCode.MaxLength = 10;
            this.tb_UserCode.Name = "tb_UserCode";
            this.tb_UserCode.Size = new System.Drawing.Size(101, 20);
            this.tb_UserCode.TabIndex = 12;
            this.tb_UserCode.TextChanged += new System.EventHandler(this.tb_UserCode_TextChanged);
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(9, 46);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(35, 13);
            this.label25.TabIndex = 11;
            this.label25.Text = "Code:";
            // 
            // tb_UserLname
            // 
            this.tb_UserLname.Location = new System.Drawing.Point(77, 95);
            this.tb_UserLname.MaxLength = 100;
            this.tb_UserLname.Name = "tb_UserLname";
            this.tb_UserLname.Size = new System.Drawing.Size(265, 20);
            this.tb_UserLname.TabIndex = 10;
            this.tb_UserLname.TextChanged += new System.EventHandler(this.tb_UserCode_TextChanged);
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(10, 98);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(61, 13);
            this.label24.TabIndex = 9;
            this.label24.Text = "Last Name:";
            // 
            // tb_User_Pw
            // 
            this.tb_User_Pw.Location = new System.Drawing.Point(76, 163);
            this.tb_User_Pw.MaxLength = 70;
            this.tb_User_Pw.Name = "tb_User_Pw";
            this.tb_User_Pw.PasswordChar = '*';
            this.tb_User_Pw.Size = new System.Drawing.Size(190, 20);
            this.tb_User_Pw.TabIndex = 7;
            this.tb_User_Pw.TextChanged += new System.EventHandler(this.tb_UserCode_TextChanged);
            // 
            // tb_UserFname
            // 
            this.tb_UserFname.Location = new System.Drawing.Point(76, 69);
            this.tb_UserFname.MaxLength = 100;
            this.tb_UserFname.Name = "tb_UserFname";
            this.tb_UserFname.Size = new System.Drawing.Size(265, 20);
            this.tb_UserFname.TabIndex = 5;
            this.tb_UserFname.TextChanged += new System.EventHandler(this.tb_UserCode_TextChanged);
            // 
            // btn_CredsSave
            // 
            this.btn_CredsSave.Location = new System.Drawing.Point(281, 487);
            this.btn_CredsSave.Name = "btn_CredsSave";
            this.btn_CredsSave.Size = new System.Drawing.Size(75, 23);
            this.btn_CredsSave.TabIndex = 4;
            this.btn_CredsSave.Text = "Save";
            this.btn_CredsSave.UseVisualStyleBackColor = true;
            this.btn_CredsSave.Click += new System.EventHandler(this.btn_CredsSave_Click);
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(10, 192);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(60, 13);
            this.label23.TabIndex = 3;
            this.label23.Text = "ConfirmPw:";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(14, 166);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(56, 13);
            this.label22.TabIndex = 2;
            this.label22.Text = "Password:";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(34, 140);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(36, 13);
            this.label21.TabIndex = 1;
            this.label21.Text = "Login:";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(10, 72);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(60, 13);
            this.label20.TabIndex = 0;
            this.label20.Text = "First Name:";
            // 
            // fg_LogInCreds
            // 
            this.fg_LogInCreds.ColumnInfo = "10,1,0,0,0,95,Columns:1{Caption:\"User Name\";}\t2{Style:\"DataType:System.String;TextAl" +
    "ign:LeftCenter;\";}\t";
            this.fg_LogInCreds.Location = new System.Drawing.Point(20, 39);
            this.fg_LogInCreds.Name = "fg_LogInCreds";
            this.fg_LogInCreds.Rows.DefaultSize = 19;
            this.fg_LogInCreds.Size = new System.Drawing.Size(267, 393);
            this.fg_LogInCreds.TabIndex = 0;
            // 
            // tab_Attributes
            // 
            this.tab_Attributes.Controls.Add(this.gb_HostArrtibutes);
            this.tab_Attributes.Controls.Add(this.groupBox6);
            this.tab_Attributes.Controls.Add(this.gb_defaultParam);
            this.tab_Attributes.Controls.Add(this.gb_InBound);
            this.tab_Attributes.Controls.Add(this.groupBox3);
            this.tab_Attributes.Location = new System.Drawing.Point(4, 22);
            this.tab_Attributes.Name = "tab_Attributes";
            this.tab_Attributes.Padding = new System.Windows.Forms.Padding(3);
            this.tab_Attributes.Size = new System.Drawing.Size(750, 579);
            this.tab_Attributes.TabIndex = 2;
            this.tab_Attributes.Text = "Attributes";
            this.tab_Attributes.UseVisualStyleBackColor = true;
            // 
            // gb_HostArrtibutes
            // 
            this.gb_HostArrtibutes.Controls.Add(this.ckb_HostAll);
            this.gb_HostArrtibutes.Location = new System.Drawing.Point(15, 376);
            this.gb_HostArrtibutes.Name = "gb_HostArrtibutes";
            this.gb_HostArrtibutes.Size = new System.Drawing.Size(729, 78);
            this.gb_HostArrtibutes.TabIndex = 20;
            this.gb_HostArrtibutes.TabStop = false;
            this.gb_HostArrtibutes.Text = "Attributes";
            this.gb_HostArrtibutes.Visible = false;
            // 
            // ckb_HostAll
            // 
            this.ckb_HostAll.AutoSize = true;
            this.ckb_HostAll.Location = new System.Drawing.Point(20, 42);
            this.ckb_HostAll.Name = "ckb_HostAll";
            this.ckb_HostAll.Size = new System.Drawing.Size(127, 17);
            this.ckb_HostAll.TabIndex = 1;
            this.ckb_HostAll.Text = "All Samples Reported";
            this.ckb_HostAll.UseVisualStyleBackColor = true;
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.rb_CollNever);
            this.groupBox6.Controls.Add(this.rb_CollDT);
            this.groupBox6.Controls.Add(this.rb_CollAll);
            this.groupBox6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox6.Location = new System.Drawing.Point(545, 525);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(205, 21);
            this.groupBox6.TabIndex = 12;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Sample Collection Status";
            this.groupBox6.Visible = false;
            // 
            // rb_CollNever
            // 
            this.rb_CollNever.AutoSize = true;
            this.rb_CollNever.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rb_CollNever.Location = new System.Drawing.Point(24, 80);
            this.rb_CollNever.Name = "rb_CollNever";
            this.rb_CollNever.Size = new System.Drawing.Size(141, 17);
            this.rb_CollNever.TabIndex = 2;
            this.rb_CollNever.TabStop = true;
            this.rb_CollNever.Text = "Never mark as Collected";
            this.rb_CollNever.UseVisualStyleBackColor = true;
            // 
            // rb_CollDT
            // 
            this.rb_CollDT.AutoSize = true;
            this.rb_CollDT.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rb_CollDT.Location = new System.Drawing.Point(24, 55);
            this.rb_CollDT.Name = "rb_CollDT";
            this.rb_CollDT.Size = new System.Drawing.Size(309, 17);
            this.rb_CollDT.TabIndex = 1;
            this.rb_CollDT.TabStop = true;
            this.rb_CollDT.Text = "Mark Sample as Collected Based upon Collected Data/Time";
            this.rb_CollDT.UseVisualStyleBackColor = true;
            // 
            // rb_CollAll
            // 
            this.rb_CollAll.AutoSize = true;
            this.rb_CollAll.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rb_CollAll.Location = new System.Drawing.Point(24, 30);
            this.rb_CollAll.Name = "rb_CollAll";
            this.rb_CollAll.Size = new System.Drawing.Size(166, 17);
            this.rb_CollAll.TabIndex = 0;
            this.rb_CollAll.TabStop = true;
            this.rb_CollAll.Text = "Mark all Samples as Collected";
            this.rb_CollAll.UseVisualStyleBackColor = true;
            // 
            // gb_defaultParam
            // 
            this.gb_defaultParam.Controls.Add(this.cb_CollectedBy);
            this.gb_defaultParam.Controls.Add(this.cb_CollectedDT);
            this.gb_defaultParam.Controls.Add(this.cb_ReceivedBy);
            this.gb_defaultParam.Controls.Add(this.cb_ReceivedDT);
            this.gb_defaultParam.Controls.Add(this.cb_OrderBy);
            this.gb_defaultParam.Controls.Add(this.cb_OrderDT);
            this.gb_defaultParam.Controls.Add(this.label31);
            this.gb_defaultParam.Controls.Add(this.label32);
            this.gb_defaultParam.Controls.Add(this.label33);
            this.gb_defaultParam.Controls.Add(this.label34);
            this.gb_defaultParam.Controls.Add(this.label35);
            this.gb_defaultParam.Controls.Add(this.label36);
            this.gb_defaultParam.Location = new System.Drawing.Point(455, 6);
            this.gb_defaultParam.Name = "gb_defaultParam";
            this.gb_defaultParam.Size = new System.Drawing.Size(289, 231);
            this.gb_defaultParam.TabIndex = 19;
            this.gb_defaultParam.TabStop = false;
            this.gb_defaultParam.Text = "Default Parameters";
            // 
            // cb_CollectedBy
            // 
            this.cb_CollectedBy.FormattingEnabled = true;
            this.cb_CollectedBy.Location = new System.Drawing.Point(134, 176);
            this.cb_CollectedBy.Name = "cb_CollectedBy";
            this.cb_CollectedBy.Size = new System.Drawing.Size(121, 21);
            this.cb_CollectedBy.TabIndex = 11;
            // 
            // cb_CollectedDT
            // 
            this.cb_CollectedDT.FormattingEnabled = true;
            this.cb_CollectedDT.Items.AddRange(new object[] {
            "None",
            "Now",
            "Use Host"});
            this.cb_CollectedDT.Location = new System.Drawing.Point(134, 149);
            this.cb_CollectedDT.Name = "cb_CollectedDT";
            this.cb_CollectedDT.Size = new System.Drawing.Size(83, 21);
            this.cb_CollectedDT.TabIndex = 10;
            // 
            // cb_ReceivedBy
            // 
            this.cb_ReceivedBy.FormattingEnabled = true;
            this.cb_ReceivedBy.Location = new System.Drawing.Point(134, 122);
            this.cb_ReceivedBy.Name = "cb_ReceivedBy";
            this.cb_ReceivedBy.Size = new System.Drawing.Size(121, 21);
            this.cb_ReceivedBy.TabIndex = 9;
            // 
            // cb_ReceivedDT
            // 
            this.cb_ReceivedDT.FormattingEnabled = true;
            this.cb_ReceivedDT.Items.AddRange(new object[] {
            "None",
            "Now",
            "Use Host"});
            this.cb_ReceivedDT.Location = new System.Drawing.Point(134, 96);
            this.cb_ReceivedDT.Name = "cb_ReceivedDT";
            this.cb_ReceivedDT.Size = new System.Drawing.Size(83, 21);
            this.cb_ReceivedDT.TabIndex = 8;
            // 
            // cb_OrderBy
            // 
            this.cb_OrderBy.FormattingEnabled = true;
            this.cb_OrderBy.Location = new System.Drawing.Point(134, 69);
            this.cb_OrderBy.Name = "cb_OrderBy";
            this.cb_OrderBy.Size = new System.Drawing.Size(121, 21);
            this.cb_OrderBy.TabIndex = 7;
            // 
            // cb_OrderDT
            // 
            this.cb_OrderDT.FormattingEnabled = true;
            this.cb_OrderDT.Items.AddRange(new object[] {
            "None",
            "Now",
            "Use Host"});
            this.cb_OrderDT.Location = new System.Drawing.Point(134, 42);
            this.cb_OrderDT.Name = "cb_OrderDT";
            this.cb_OrderDT.Size = new System.Drawing.Size(83, 21);
            this.cb_OrderDT.TabIndex = 6;
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(62, 179);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(66, 13);
            this.label31.TabIndex = 5;
            this.label31.Text = "Collected By";
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(23, 152);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(105, 13);
            this.label32.TabIndex = 4;
            this.label32.Text = "Collected Date/Time";
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(60, 125);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(68, 13);
            this.label33.TabIndex = 3;
            this.label33.Text = "Received By";
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(21, 99);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(107, 13);
            this.label34.TabIndex = 2;
            this.label34.Text = "Received Date/Time";
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(80, 72);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(48, 13);
            this.label35.TabIndex = 1;
            this.label35.Text = "Order By";
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Location = new System.Drawing.Point(41, 45);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(87, 13);
            this.label36.TabIndex = 0;
            this.label36.Text = "Order Date/Time";
            // 
            // gb_InBound
            // 
            this.gb_InBound.Controls.Add(this.ckb_Accession);
            this.gb_InBound.Controls.Add(this.ckb_eAddICD);
            this.gb_InBound.Controls.Add(this.ckb_LogTestCodes);
            this.gb_InBound.Controls.Add(this.groupBox2);
            this.gb_InBound.Controls.Add(this.groupBox4);
            this.gb_InBound.Location = new System.Drawing.Point(6, 6);
            this.gb_InBound.Name = "gb_InBound";
            this.gb_InBound.Size = new System.Drawing.Size(435, 231);
            this.gb_InBound.TabIndex = 18;
            this.gb_InBound.TabStop = false;
            this.gb_InBound.Text = "Inbound Parameters";
            // 
            // ckb_Accession
            // 
            this.ckb_Accession.AutoSize = true;
            this.ckb_Accession.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ckb_Accession.Checked = true;
            this.ckb_Accession.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckb_Accession.Location = new System.Drawing.Point(172, 202);
            this.ckb_Accession.Name = "ckb_Accession";
            this.ckb_Accession.Size = new System.Drawing.Size(222, 17);
            this.ckb_Accession.TabIndex = 11;
            this.ckb_Accession.Text = "Use Placer Sample ID as zalnoRel Accession";
            this.ckb_Accession.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ckb_Accession.UseVisualStyleBackColor = true;
            // 
            // ckb_eAddICD
            // 
            this.ckb_eAddICD.AutoSize = true;
            this.ckb_eAddICD.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ckb_eAddICD.Checked = true;
            this.ckb_eAddICD.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckb_eAddICD.Location = new System.Drawing.Point(236, 179);
            this.ckb_eAddICD.Name = "ckb_eAddICD";
            this.ckb_eAddICD.Size = new System.Drawing.Size(158, 17);
            this.ckb_eAddICD.TabIndex = 8;
            this.ckb_eAddICD.Text = "Add unknown ICD\'s to zalnoRel";
            this.ckb_eAddICD.UseVisualStyleBackColor = true;
            // 
            // ckb_LogTestCodes
            // 
            this.ckb_LogTestCodes.AutoSize = true;
            this.ckb_LogTestCodes.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ckb_LogTestCodes.Location = new System.Drawing.Point(244, 157);
            this.ckb_LogTestCodes.Name = "ckb_LogTestCodes";
            this.ckb_LogTestCodes.Size = new System.Drawing.Size(150, 17);
            this.ckb_LogTestCodes.TabIndex = 6;
            this.ckb_LogTestCodes.Text = "Log Unknown Test Codes";
            this.ckb_LogTestCodes.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cb_VerifDOB);
            this.groupBox2.Controls.Add(this.tb_VerifFirstName);
            this.groupBox2.Controls.Add(this.tb_VerifLastName);
            this.groupBox2.Controls.Add(this.label28);
            this.groupBox2.Controls.Add(this.label29);
            this.groupBox2.Controls.Add(this.label30);
            this.groupBox2.Location = new System.Drawing.Point(193, 22);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(211, 119);
            this.groupBox2.TabIndex = 5;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Verification";
            // 
            // cb_VerifDOB
            // 
            this.cb_VerifDOB.FormattingEnabled = true;
            this.cb_VerifDOB.Items.AddRange(new object[] {
            "Yes",
            "No"});
            this.cb_VerifDOB.Location = new System.Drawing.Point(123, 82);
            this.cb_VerifDOB.Name = "cb_VerifDOB";
            this.cb_VerifDOB.Size = new System.Drawing.Size(65, 21);
            this.cb_VerifDOB.TabIndex = 5;
            this.cb_VerifDOB.Text = "Yes";
            // 
            // tb_VerifFirstName
            // 
            this.tb_VerifFirstName.Location = new System.Drawing.Point(123, 55);
            this.tb_VerifFirstName.Name = "tb_VerifFirstName";
            this.tb_VerifFirstName.Size = new System.Drawing.Size(38, 20);
            this.tb_VerifFirstName.TabIndex = 4;
            this.tb_VerifFirstName.Text = "10";
            // 
            // tb_VerifLastName
            // 
            this.tb_VerifLastName.Location = new System.Drawing.Point(123, 23);
            this.tb_VerifLastName.MaxLength = 2;
            this.tb_VerifLastName.Name = "tb_VerifLastName";
            this.tb_VerifLastName.Size = new System.Drawing.Size(38, 20);
            this.tb_VerifLastName.TabIndex = 3;
            this.tb_VerifLastName.Text = "10";
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(84, 90);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(33, 13);
            this.label28.TabIndex = 2;
            this.label28.Text = "DOB:";
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(15, 58);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(102, 13);
            this.label29.TabIndex = 1;
            this.label29.Text = "No Char First Name:";
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(14, 26);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(103, 13);
            this.label30.TabIndex = 0;
            this.label30.Text = "No Char Last Name:";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.ckb_MismatchLog);
            this.groupBox4.Controls.Add(this.ckb_MismatchDOB);
            this.groupBox4.Controls.Add(this.ckb_MissMatchName);
            this.groupBox4.Location = new System.Drawing.Point(17, 22);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(158, 119);
            this.groupBox4.TabIndex = 4;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Allow Overwrite on Mismatch";
            // 
            // ckb_MismatchLog
            // 
            this.ckb_MismatchLog.AutoSize = true;
            this.ckb_MismatchLog.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ckb_MismatchLog.Checked = true;
            this.ckb_MismatchLog.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckb_MismatchLog.Location = new System.Drawing.Point(36, 66);
            this.ckb_MismatchLog.Name = "ckb_MismatchLog";
            this.ckb_MismatchLog.Size = new System.Drawing.Size(103, 17);
            this.ckb_MismatchLog.TabIndex = 4;
            this.ckb_MismatchLog.Text = "Log Mismatches";
            this.ckb_MismatchLog.UseVisualStyleBackColor = true;
            // 
            // ckb_MismatchDOB
            // 
            this.ckb_MismatchDOB.AutoSize = true;
            this.ckb_MismatchDOB.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ckb_MismatchDOB.Checked = true;
            this.ckb_MismatchDOB.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckb_MismatchDOB.Location = new System.Drawing.Point(87, 42);
            this.ckb_MismatchDOB.Name = "ckb_MismatchDOB";
            this.ckb_MismatchDOB.Size = new System.Drawing.Size(52, 17);
            this.ckb_MismatchDOB.TabIndex = 3;
            this.ckb_MismatchDOB.Text = "DOB:";
            this.ckb_MismatchDOB.UseVisualStyleBackColor = true;
            // 
            // ckb_MissMatchName
            // 
            this.ckb_MissMatchName.AutoSize = true;
            this.ckb_MissMatchName.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ckb_MissMatchName.Checked = true;
            this.ckb_MissMatchName.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckb_MissMatchName.Location = new System.Drawing.Point(22, 19);
            this.ckb_MissMatchName.Name = "ckb_MissMatchName";
            this.ckb_MissMatchName.Size = new System.Drawing.Size(117, 17);
            this.ckb_MissMatchName.TabIndex = 2;
            this.ckb_MissMatchName.Text = "If any part of name:";
            this.ckb_MissMatchName.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label27);
            this.groupBox3.Controls.Add(this.cb_LabelPrinter);
            this.groupBox3.Controls.Add(this.rb_eLabelCollected);
            this.groupBox3.Controls.Add(this.rb_eLabelAlways);
            this.groupBox3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox3.Location = new System.Drawing.Point(458, 554);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(125, 19);
            this.groupBox3.TabIndex = 10;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Label Printing";
            this.groupBox3.Visible = false;
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label27.Location = new System.Drawing.Point(21, 83);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(66, 13);
            this.label27.TabIndex = 15;
            this.label27.Text = "Label Printer";
            // 
            // cb_LabelPrinter
            // 
            this.cb_LabelPrinter.FormattingEnabled = true;
            this.cb_LabelPrinter.Location = new System.Drawing.Point(93, 80);
            this.cb_LabelPrinter.Name = "cb_LabelPrinter";
            this.cb_LabelPrinter.Size = new System.Drawing.Size(197, 23);
            this.cb_LabelPrinter.TabIndex = 14;
            // 
            // rb_eLabelCollected
            // 
            this.rb_eLabelCollected.AutoSize = true;
            this.rb_eLabelCollected.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rb_eLabelCollected.Location = new System.Drawing.Point(20, 42);
            this.rb_eLabelCollected.Name = "rb_eLabelCollected";
            this.rb_eLabelCollected.Size = new System.Drawing.Size(230, 17);
            this.rb_eLabelCollected.TabIndex = 1;
            this.rb_eLabelCollected.TabStop = true;
            this.rb_eLabelCollected.Text = "Only Print Labels if order received Collected";
            this.rb_eLabelCollected.UseVisualStyleBackColor = true;
            // 
            // rb_eLabelAlways
            // 
            this.rb_eLabelAlways.AutoSize = true;
            this.rb_eLabelAlways.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rb_eLabelAlways.Location = new System.Drawing.Point(20, 19);
            this.rb_eLabelAlways.Name = "rb_eLabelAlways";
            this.rb_eLabelAlways.Size = new System.Drawing.Size(218, 17);
            this.rb_eLabelAlways.TabIndex = 0;
            this.rb_eLabelAlways.TabStop = true;
            this.rb_eLabelAlways.Text = "Allways Print Labels when order received";
            this.rb_eLabelAlways.UseVisualStyleBackColor = true;
            // 
            // tab_TestSelection
            // 
            this.tab_TestSelection.Controls.Add(this.gcb_CopyFromFacility);
            this.tab_TestSelection.Controls.Add(this.label39);
            this.tab_TestSelection.Controls.Add(this.gcb_Clients);
            this.tab_TestSelection.Controls.Add(this.label19);
            this.tab_TestSelection.Controls.Add(this.tb_TestName);
            this.tab_TestSelection.Controls.Add(this.tb_currentTest);
            this.tab_TestSelection.Controls.Add(this.lbl_Warning);
            this.tab_TestSelection.Controls.Add(this.lbl_instruction);
            this.tab_TestSelection.Controls.Add(this.lb_Tests);
            this.tab_TestSelection.Controls.Add(this.fg_Request);
            this.tab_TestSelection.Location = new System.Drawing.Point(4, 22);
            this.tab_TestSelection.Name = "tab_TestSelection";
            this.tab_TestSelection.Padding = new System.Windows.Forms.Padding(3);
            this.tab_TestSelection.Size = new System.Drawing.Size(750, 579);
            this.tab_TestSelection.TabIndex = 1;
            this.tab_TestSelection.Text = "Test Selection";
            this.tab_TestSelection.UseVisualStyleBackColor = true;
            // 
            // gcb_Clients
            // 
            this.gcb_Clients.CodeWidth = 0;
            this.gcb_Clients.DisplayMember = "Text";
            this.gcb_Clients.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.gcb_Clients.FacilityColumn = null;
            this.gcb_Clients.FacilityId = null;
            this.gcb_Clients.FormattingEnabled = true;
            this.gcb_Clients.ItemHeight = 14;
            this.gcb_Clients.Location = new System.Drawing.Point(443, 7);
            this.gcb_Clients.Name = "gcb_Clients";
            this.gcb_Clients.NameWidth = 0;
            this.gcb_Clients.Opts = ((System.Collections.Generic.List<int>)(resources.GetObject("gcb_Clients.Opts")));
            this.gcb_Clients.SelectedRow = null;
            this.gcb_Clients.Size = new System.Drawing.Size(279, 20);
            this.gcb_Clients.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.gcb_Clients.TabIndex = 10;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(323, 11);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(119, 13);
            this.label19.TabIndex = 9;
            this.label19.Text = "Copy From Portal Client:";
            // 
            // tb_TestName
            // 
            this.tb_TestName.Location = new System.Drawing.Point(111, 61);
            this.tb_TestName.Name = "tb_TestName";
            this.tb_TestName.Size = new System.Drawing.Size(233, 20);
            this.tb_TestName.TabIndex = 8;
            // 
            // tb_currentTest
            // 
            this.tb_currentTest.Location = new System.Drawing.Point(5, 61);
            this.tb_currentTest.Name = "tb_currentTest";
            this.tb_currentTest.Size = new System.Drawing.Size(100, 20);
            this.tb_currentTest.TabIndex = 7;
            // 
            // lbl_Warning
            // 
            this.lbl_Warning.AutoSize = true;
            this.lbl_Warning.Location = new System.Drawing.Point(12, 12);
            this.lbl_Warning.Name = "lbl_Warning";
            this.lbl_Warning.Size = new System.Drawing.Size(35, 13);
            this.lbl_Warning.TabIndex = 6;
            this.lbl_Warning.Text = "label2";
            // 
            // lbl_instruction
            // 
            this.lbl_instruction.AutoSize = true;
            this.lbl_instruction.Location = new System.Drawing.Point(12, 30);
            this.lbl_instruction.Name = "lbl_instruction";
            this.lbl_instruction.Size = new System.Drawing.Size(35, 13);
            this.lbl_instruction.TabIndex = 5;
            this.lbl_instruction.Text = "label2";
            // 
            // lb_Tests
            // 
            this.lb_Tests.FormattingEnabled = true;
            this.lb_Tests.Location = new System.Drawing.Point(526, 61);
            this.lb_Tests.Name = "lb_Tests";
            this.lb_Tests.Size = new System.Drawing.Size(218, 407);
            this.lb_Tests.TabIndex = 2;
            this.lb_Tests.SelectedIndexChanged += new System.EventHandler(this.lb_Tests_SelectedIndexChanged);
            // 
            // fg_Request
            // 
            this.fg_Request.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_Request.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.fg_Request.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.fg_Request.Location = new System.Drawing.Point(6, 87);
            this.fg_Request.Name = "fg_Request";
            this.fg_Request.Rows.DefaultSize = 19;
            this.fg_Request.Size = new System.Drawing.Size(514, 385);
            this.fg_Request.StyleInfo = resources.GetString("fg_Request.StyleInfo");
            this.fg_Request.TabIndex = 1;
            // 
            // tab_ICD
            // 
            this.tab_ICD.Controls.Add(this.label18);
            this.tab_ICD.Controls.Add(this.label17);
            this.tab_ICD.Controls.Add(this.label14);
            this.tab_ICD.Controls.Add(this.tb_IcdNameFilter);
            this.tab_ICD.Controls.Add(this.btn_SelectIcdAll);
            this.tab_ICD.Controls.Add(this.label9);
            this.tab_ICD.Controls.Add(this.tb_SelectICD);
            this.tab_ICD.Controls.Add(this.fg_ICDTo);
            this.tab_ICD.Controls.Add(this.fg_icd);
            this.tab_ICD.Controls.Add(this.ar_Icds);
            this.tab_ICD.Location = new System.Drawing.Point(4, 22);
            this.tab_ICD.Name = "tab_ICD";
            this.tab_ICD.Padding = new System.Windows.Forms.Padding(3);
            this.tab_ICD.Size = new System.Drawing.Size(750, 579);
            this.tab_ICD.TabIndex = 3;
            this.tab_ICD.Text = "ICD Codes";
            this.tab_ICD.UseVisualStyleBackColor = true;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(470, 49);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(72, 13);
            this.label18.TabIndex = 176;
            this.label18.Text = "(ESC to clear)";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(470, 24);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(72, 13);
            this.label17.TabIndex = 175;
            this.label17.Text = "(ESC to clear)";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(9, 49);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(84, 13);
            this.label14.TabIndex = 174;
            this.label14.Text = "ICD Name Filter:";
            // 
            // tb_IcdNameFilter
            // 
            this.tb_IcdNameFilter.Location = new System.Drawing.Point(118, 46);
            this.tb_IcdNameFilter.Name = "tb_IcdNameFilter";
            this.tb_IcdNameFilter.Size = new System.Drawing.Size(346, 20);
            this.tb_IcdNameFilter.TabIndex = 173;
            this.tb_IcdNameFilter.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tb_IcdNameFilter_KeyUp);
            // 
            // btn_SelectIcdAll
            // 
            this.btn_SelectIcdAll.Location = new System.Drawing.Point(585, 28);
            this.btn_SelectIcdAll.Name = "btn_SelectIcdAll";
            this.btn_SelectIcdAll.Size = new System.Drawing.Size(115, 23);
            this.btn_SelectIcdAll.TabIndex = 172;
            this.btn_SelectIcdAll.Text = "Select All Listed ICD Codes";
            this.btn_SelectIcdAll.UseVisualStyleBackColor = true;
            this.btn_SelectIcdAll.Click += new System.EventHandler(this.btn_SelectIcdAll_Click);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(12, 24);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(81, 13);
            this.label9.TabIndex = 171;
            this.label9.Text = "ICD Code Filter:";
            // 
            // tb_SelectICD
            // 
            this.tb_SelectICD.Location = new System.Drawing.Point(118, 21);
            this.tb_SelectICD.Name = "tb_SelectICD";
            this.tb_SelectICD.Size = new System.Drawing.Size(346, 20);
            this.tb_SelectICD.TabIndex = 169;
            this.tb_SelectICD.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tb_SelectICD_KeyUp);
            // 
            // fg_ICDTo
            // 
            this.fg_ICDTo.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_ICDTo.Location = new System.Drawing.Point(358, 80);
            this.fg_ICDTo.Name = "fg_ICDTo";
            this.fg_ICDTo.Rows.DefaultSize = 19;
            this.fg_ICDTo.Size = new System.Drawing.Size(361, 493);
            this.fg_ICDTo.TabIndex = 6;
            // 
            // fg_icd
            // 
            this.fg_icd.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_icd.Location = new System.Drawing.Point(6, 80);
            this.fg_icd.Name = "fg_icd";
            this.fg_icd.Rows.DefaultSize = 19;
            this.fg_icd.Size = new System.Drawing.Size(331, 493);
            this.fg_icd.TabIndex = 5;
            // 
            // ar_Icds
            // 
            this.ar_Icds.Location = new System.Drawing.Point(235, 15);
            this.ar_Icds.Name = "ar_Icds";
            this.ar_Icds.Size = new System.Drawing.Size(155, 21);
            this.ar_Icds.TabIndex = 170;
            this.ar_Icds.Visible = false;
            // 
            // tab_Required
            // 
            this.tab_Required.Controls.Add(this.gb_Default);
            this.tab_Required.Controls.Add(this.rb_Sample);
            this.tab_Required.Controls.Add(this.rb_Insurance);
            this.tab_Required.Controls.Add(this.rb_Encounter);
            this.tab_Required.Controls.Add(this.rb_Demographics);
            this.tab_Required.Controls.Add(this.fg_Required);
            this.tab_Required.Location = new System.Drawing.Point(4, 22);
            this.tab_Required.Name = "tab_Required";
            this.tab_Required.Padding = new System.Windows.Forms.Padding(3);
            this.tab_Required.Size = new System.Drawing.Size(750, 579);
            this.tab_Required.TabIndex = 4;
            this.tab_Required.Text = "Order Entry Settings";
            this.tab_Required.UseVisualStyleBackColor = true;
            // 
            // gb_Default
            // 
            this.gb_Default.Controls.Add(this.lb_defaults);
            this.gb_Default.Location = new System.Drawing.Point(492, 96);
            this.gb_Default.Name = "gb_Default";
            this.gb_Default.Size = new System.Drawing.Size(244, 468);
            this.gb_Default.TabIndex = 5;
            this.gb_Default.TabStop = false;
            this.gb_Default.Text = "Default";
            // 
            // lb_defaults
            // 
            this.lb_defaults.FormattingEnabled = true;
            this.lb_defaults.Location = new System.Drawing.Point(13, 19);
            this.lb_defaults.Name = "lb_defaults";
            this.lb_defaults.Size = new System.Drawing.Size(218, 173);
            this.lb_defaults.TabIndex = 0;
            this.lb_defaults.SelectedIndexChanged += new System.EventHandler(this.lb_defaults_SelectedIndexChanged);
            // 
            // rb_Sample
            // 
            this.rb_Sample.AutoSize = true;
            this.rb_Sample.Location = new System.Drawing.Point(128, 54);
            this.rb_Sample.Name = "rb_Sample";
            this.rb_Sample.Size = new System.Drawing.Size(60, 17);
            this.rb_Sample.TabIndex = 4;
            this.rb_Sample.Text = "Sample";
            this.rb_Sample.UseVisualStyleBackColor = true;
            this.rb_Sample.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
            // 
            // rb_Insurance
            // 
            this.rb_Insurance.AutoSize = true;
            this.rb_Insurance.Location = new System.Drawing.Point(128, 31);
            this.rb_Insurance.Name = "rb_Insurance";
            this.rb_Insurance.Size = new System.Drawing.Size(72, 17);
            this.rb_Insurance.TabIndex = 3;
            this.rb_Insurance.Text = "Insurance";
            this.rb_Insurance.UseVisualStyleBackColor = true;
            this.rb_Insurance.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
            // 
            // rb_Encounter
            // 
            this.rb_Encounter.AutoSize = true;
            this.rb_Encounter.Location = new System.Drawing.Point(29, 54);
            this.rb_Encounter.Name = "rb_Encounter";
            this.rb_Encounter.Size = new System.Drawing.Size(74, 17);
            this.rb_Encounter.TabIndex = 2;
            this.rb_Encounter.Text = "Encounter";
            this.rb_Encounter.UseVisualStyleBackColor = true;
            this.rb_Encounter.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
            // 
            // rb_Demographics
            // 
            this.rb_Demographics.AutoSize = true;
            this.rb_Demographics.Checked = true;
            this.rb_Demographics.Location = new System.Drawing.Point(29, 31);
            this.rb_Demographics.Name = "rb_Demographics";
            this.rb_Demographics.Size = new System.Drawing.Size(93, 17);
            this.rb_Demographics.TabIndex = 1;
            this.rb_Demographics.TabStop = true;
            this.rb_Demographics.Text = "Demographics";
            this.rb_Demographics.UseVisualStyleBackColor = true;
            this.rb_Demographics.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
            // 
            // fg_Required
            // 
            this.fg_Required.ColumnInfo = resources.GetString("fg_Required.ColumnInfo");
            this.fg_Required.Location = new System.Drawing.Point(16, 97);
            this.fg_Required.Name = "fg_Required";
            this.fg_Required.Rows.DefaultSize = 19;
            this.fg_Required.Size = new System.Drawing.Size(470, 468);
            this.fg_Required.TabIndex = 0;
            // 
            // tab_WPLook
            // 
            this.tab_WPLook.Controls.Add(this.lbl_MWPL);
            this.tab_WPLook.Controls.Add(this.btn_SaveUpdate);
            this.tab_WPLook.Controls.Add(this.gb_LoginContent);
            this.tab_WPLook.Controls.Add(this.gb_Header);
            this.tab_WPLook.Controls.Add(this.btn_LogoBrowse);
            this.tab_WPLook.Controls.Add(this.tb_LogoPath);
            this.tab_WPLook.Controls.Add(this.label10);
            this.tab_WPLook.Controls.Add(this.pb_logo);
            this.tab_WPLook.Location = new System.Drawing.Point(4, 22);
            this.tab_WPLook.Name = "tab_WPLook";
            this.tab_WPLook.Padding = new System.Windows.Forms.Padding(3);
            this.tab_WPLook.Size = new System.Drawing.Size(750, 579);
            this.tab_WPLook.TabIndex = 5;
            this.tab_WPLook.Text = "My Web Portal Look";
            this.tab_WPLook.UseVisualStyleBackColor = true;
            // 
            // lbl_MWPL
            // 
            this.lbl_MWPL.AutoSize = true;
            this.lbl_MWPL.Location = new System.Drawing.Point(17, 555);
            this.lbl_MWPL.Name = "lbl_MWPL";
            this.lbl_MWPL.Size = new System.Drawing.Size(151, 13);
            this.lbl_MWPL.TabIndex = 7;
            this.lbl_MWPL.Text = "My Web Portal Look Updated!";
            this.lbl_MWPL.Visible = false;
            // 
            // btn_SaveUpdate
            // 
            this.btn_SaveUpdate.Location = new System.Drawing.Point(649, 550);
            this.btn_SaveUpdate.Name = "btn_SaveUpdate";
            this.btn_SaveUpdate.Size = new System.Drawing.Size(95, 23);
            this.btn_SaveUpdate.TabIndex = 6;
            this.btn_SaveUpdate.Text = "Save/Update";
            this.btn_SaveUpdate.UseVisualStyleBackColor = true;
            this.btn_SaveUpdate.Click += new System.EventHandler(this.btn_SaveUpdate_Click);
            // 
            // gb_LoginContent
            // 
            this.gb_LoginContent.Controls.Add(this.btn_FooterBackground);
            this.gb_LoginContent.Controls.Add(this.tb_FooterBackground);
            this.gb_LoginContent.Controls.Add(this.label12);
            this.gb_LoginContent.Controls.Add(this.rtb_Content);
            this.gb_LoginContent.Controls.Add(this.label16);
            this.gb_LoginContent.Location = new System.Drawing.Point(20, 328);
            this.gb_LoginContent.Name = "gb_LoginContent";
            this.gb_LoginContent.Size = new System.Drawing.Size(709, 216);
            this.gb_LoginContent.TabIndex = 5;
            this.gb_LoginContent.TabStop = false;
            this.gb_LoginContent.Text = "Login Content";
            // 
            // btn_FooterBackground
            // 
            this.btn_FooterBackground.Location = new System.Drawing.Point(267, 183);
            this.btn_FooterBackground.Name = "btn_FooterBackground";
            this.btn_FooterBackground.Size = new System.Drawing.Size(136, 23);
            this.btn_FooterBackground.TabIndex = 12;
            this.btn_FooterBackground.Text = "Select Background Color";
            this.btn_FooterBackground.UseVisualStyleBackColor = true;
            this.btn_FooterBackground.Visible = false;
            this.btn_FooterBackground.Click += new System.EventHandler(this.btn_FooterBackground_Click);
            // 
            // tb_FooterBackground
            // 
            this.tb_FooterBackground.Location = new System.Drawing.Point(145, 185);
            this.tb_FooterBackground.Name = "tb_FooterBackground";
            this.tb_FooterBackground.Size = new System.Drawing.Size(116, 20);
            this.tb_FooterBackground.TabIndex = 11;
            this.tb_FooterBackground.Text = "Footer Background";
            this.tb_FooterBackground.Visible = false;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(6, 188);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(128, 13);
            this.label12.TabIndex = 10;
            this.label12.Text = "Footer Background Color:";
            this.label12.Visible = false;
            // 
            // rtb_Content
            // 
            this.rtb_Content.Location = new System.Drawing.Point(67, 19);
            this.rtb_Content.Name = "rtb_Content";
            this.rtb_Content.Size = new System.Drawing.Size(636, 162);
            this.rtb_Content.TabIndex = 9;
            this.rtb_Content.Text = "";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(17, 74);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(44, 13);
            this.label16.TabIndex = 8;
            this.label16.Text = "Content";
            // 
            // gb_Header
            // 
            this.gb_Header.Controls.Add(this.btn_HeaderBackground);
            this.gb_Header.Controls.Add(this.tb_HeaderBackground);
            this.gb_Header.Controls.Add(this.label11);
            this.gb_Header.Controls.Add(this.rtb_Header);
            this.gb_Header.Location = new System.Drawing.Point(40, 150);
            this.gb_Header.Name = "gb_Header";
            this.gb_Header.Size = new System.Drawing.Size(664, 155);
            this.gb_Header.TabIndex = 4;
            this.gb_Header.TabStop = false;
            this.gb_Header.Text = "Header";
            // 
            // btn_HeaderBackground
            // 
            this.btn_HeaderBackground.Location = new System.Drawing.Point(272, 124);
            this.btn_HeaderBackground.Name = "btn_HeaderBackground";
            this.btn_HeaderBackground.Size = new System.Drawing.Size(136, 23);
            this.btn_HeaderBackground.TabIndex = 3;
            this.btn_HeaderBackground.Text = "Select Background Color";
            this.btn_HeaderBackground.UseVisualStyleBackColor = true;
            this.btn_HeaderBackground.Visible = false;
            this.btn_HeaderBackground.Click += new System.EventHandler(this.btn_HeaderBackground_Click);
            // 
            // tb_HeaderBackground
            // 
            this.tb_HeaderBackground.Location = new System.Drawing.Point(150, 126);
            this.tb_HeaderBackground.Name = "tb_HeaderBackground";
            this.tb_HeaderBackground.Size = new System.Drawing.Size(116, 20);
            this.tb_HeaderBackground.TabIndex = 2;
            this.tb_HeaderBackground.Text = "Header Background";
            this.tb_HeaderBackground.Visible = false;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(11, 129);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(133, 13);
            this.label11.TabIndex = 1;
            this.label11.Text = "Header Background Color:";
            this.label11.Visible = false;
            // 
            // rtb_Header
            // 
            this.rtb_Header.Location = new System.Drawing.Point(14, 24);
            this.rtb_Header.Name = "rtb_Header";
            this.rtb_Header.Size = new System.Drawing.Size(644, 96);
            this.rtb_Header.TabIndex = 0;
            this.rtb_Header.Text = "";
            // 
            // btn_LogoBrowse
            // 
            this.btn_LogoBrowse.Location = new System.Drawing.Point(548, 22);
            this.btn_LogoBrowse.Name = "btn_LogoBrowse";
            this.btn_LogoBrowse.Size = new System.Drawing.Size(75, 23);
            this.btn_LogoBrowse.TabIndex = 2;
            this.btn_LogoBrowse.Text = "Browse";
            this.btn_LogoBrowse.UseVisualStyleBackColor = true;
            this.btn_LogoBrowse.Click += new System.EventHandler(this.btn_LogoBrowse_Click);
            // 
            // tb_LogoPath
            // 
            this.tb_LogoPath.Location = new System.Drawing.Point(54, 22);
            this.tb_LogoPath.Name = "tb_LogoPath";
            this.tb_LogoPath.Size = new System.Drawing.Size(472, 20);
            this.tb_LogoPath.TabIndex = 1;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(17, 25);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(31, 13);
            this.label10.TabIndex = 0;
            this.label10.Text = "Logo";
            // 
            // pb_logo
            // 
            this.pb_logo.Location = new System.Drawing.Point(54, 48);
            this.pb_logo.Name = "pb_logo";
            this.pb_logo.Size = new System.Drawing.Size(192, 96);
            this.pb_logo.TabIndex = 3;
            this.pb_logo.TabStop = false;
            // 
            // btn_NewClient
            // 
            this.btn_NewClient.Location = new System.Drawing.Point(38, 553);
            this.btn_NewClient.Name = "btn_NewClient";
            this.btn_NewClient.Size = new System.Drawing.Size(149, 23);
            this.btn_NewClient.TabIndex = 5;
            this.btn_NewClient.Text = "New Client";
            this.btn_NewClient.UseVisualStyleBackColor = true;
            this.btn_NewClient.Click += new System.EventHandler(this.btn_NewClient_Click);
            // 
            // fg_xPortalClient
            // 
            this.fg_xPortalClient.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_xPortalClient.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.fg_xPortalClient.Location = new System.Drawing.Point(25, 82);
            this.fg_xPortalClient.Name = "fg_xPortalClient";
            this.fg_xPortalClient.Rows.DefaultSize = 19;
            this.fg_xPortalClient.Size = new System.Drawing.Size(196, 455);
            this.fg_xPortalClient.TabIndex = 4;
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.menuStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.menuStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveToolStripMenuItem,
            this.helpF1ToolStripMenuItem1});
            this.menuStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(151, 24);
            this.menuStrip1.TabIndex = 8;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F10;
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(72, 20);
            this.saveToolStripMenuItem.Text = "Save (F10)";
            this.saveToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.btn_SaveUpdate_Click);
            // 
            // helpF1ToolStripMenuItem1
            // 
            this.helpF1ToolStripMenuItem1.Name = "helpF1ToolStripMenuItem1";
            this.helpF1ToolStripMenuItem1.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.helpF1ToolStripMenuItem1.Size = new System.Drawing.Size(67, 20);
            this.helpF1ToolStripMenuItem1.Text = "Help (F1)";
            // 
            // lbl_NoxPortal
            // 
            this.lbl_NoxPortal.AutoSize = true;
            this.lbl_NoxPortal.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_NoxPortal.Location = new System.Drawing.Point(49, 60);
            this.lbl_NoxPortal.Name = "lbl_NoxPortal";
            this.lbl_NoxPortal.Size = new System.Drawing.Size(148, 16);
            this.lbl_NoxPortal.TabIndex = 9;
            this.lbl_NoxPortal.Text = "Licenses Remaining";
            this.lbl_NoxPortal.Visible = false;
            // 
            // lbl_SaveComplete
            // 
            this.lbl_SaveComplete.AutoSize = true;
            this.lbl_SaveComplete.Location = new System.Drawing.Point(49, 36);
            this.lbl_SaveComplete.Name = "lbl_SaveComplete";
            this.lbl_SaveComplete.Size = new System.Drawing.Size(123, 13);
            this.lbl_SaveComplete.TabIndex = 10;
            this.lbl_SaveComplete.Text = "Web Portal Client Saved";
            // 
            // tt
            // 
            this.tt.AutomaticDelay = 100;
            this.tt.AutoPopDelay = 15000;
            this.tt.InitialDelay = 100;
            this.tt.IsBalloon = true;
            this.tt.ReshowDelay = 20;
            // 
            // err
            // 
            this.err.ContainerControl = this;
            // 
            // gcb_Faciilities
            // 
            this.gcb_Faciilities.CodeWidth = 0;
            this.gcb_Faciilities.DisplayMember = "Text";
            this.gcb_Faciilities.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.gcb_Faciilities.FacilityColumn = null;
            this.gcb_Faciilities.FacilityId = null;
            this.gcb_Faciilities.FormattingEnabled = true;
            this.gcb_Faciilities.ItemHeight = 14;
            this.gcb_Faciilities.Location = new System.Drawing.Point(677, 36);
            this.gcb_Faciilities.Name = "gcb_Faciilities";
            this.gcb_Faciilities.NameWidth = 0;
            this.gcb_Faciilities.Opts = ((System.Collections.Generic.List<int>)(resources.GetObject("gcb_Faciilities.Opts")));
            this.gcb_Faciilities.SelectedRow = null;
            this.gcb_Faciilities.Size = new System.Drawing.Size(268, 20);
            this.gcb_Faciilities.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.gcb_Faciilities.TabIndex = 70;
            // 
            // lbl_Facility
            // 
            this.lbl_Facility.AutoSize = true;
            this.lbl_Facility.Location = new System.Drawing.Point(622, 40);
            this.lbl_Facility.Name = "lbl_Facility";
            this.lbl_Facility.Size = new System.Drawing.Size(39, 13);
            this.lbl_Facility.TabIndex = 69;
            this.lbl_Facility.Text = "Facility";
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Location = new System.Drawing.Point(329, 35);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(95, 13);
            this.label39.TabIndex = 11;
            this.label39.Text = "Copy From Facility:";
            // 
            // gcb_CopyFromFacility
            // 
            this.gcb_CopyFromFacility.CodeWidth = 0;
            this.gcb_CopyFromFacility.DisplayMember = "Text";
            this.gcb_CopyFromFacility.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.gcb_CopyFromFacility.FacilityColumn = null;
            this.gcb_CopyFromFacility.FacilityId = null;
            this.gcb_CopyFromFacility.FormattingEnabled = true;
            this.gcb_CopyFromFacility.ItemHeight = 14;
            this.gcb_CopyFromFacility.Location = new System.Drawing.Point(443, 31);
            this.gcb_CopyFromFacility.Name = "gcb_CopyFromFacility";
            this.gcb_CopyFromFacility.NameWidth = 0;
            this.gcb_CopyFromFacility.Opts = ((System.Collections.Generic.List<int>)(resources.GetObject("gcb_CopyFromFacility.Opts")));
            this.gcb_CopyFromFacility.SelectedRow = null;
            this.gcb_CopyFromFacility.Size = new System.Drawing.Size(279, 20);
            this.gcb_CopyFromFacility.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.gcb_CopyFromFacility.TabIndex = 12;
            // 
            // cXportalSetup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gcb_Faciilities);
            this.Controls.Add(this.lbl_Facility);
            this.Controls.Add(this.lbl_SaveComplete);
            this.Controls.Add(this.lbl_NoxPortal);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.tctrl_Client);
            this.Controls.Add(this.btn_NewClient);
            this.Controls.Add(this.fg_xPortalClient);
            this.Name = "cXportalSetup";
            this.Size = new System.Drawing.Size(1024, 710);
            this.tctrl_Client.ResumeLayout(false);
            this.tab_ClientInfo.ResumeLayout(false);
            this.expandCollapsePanel1.ResumeLayout(false);
            this.expandCollapsePanel1.PerformLayout();
            this.advancedFlowLayoutPanel1.ResumeLayout(false);
            this.xcp_SiteProperties.ResumeLayout(false);
            this.xcp_SiteProperties.PerformLayout();
            this.xcp_License.ResumeLayout(false);
            this.xcp_License.PerformLayout();
            this.xcp_AuthorizedPhysicians.ResumeLayout(false);
            this.xcp_AuthorizedPhysicians.PerformLayout();
            this.tab_LoginCreds.ResumeLayout(false);
            this.gb_UserCred.ResumeLayout(false);
            this.gb_UserCred.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_LogInCreds)).EndInit();
            this.tab_Attributes.ResumeLayout(false);
            this.gb_HostArrtibutes.ResumeLayout(false);
            this.gb_HostArrtibutes.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.gb_defaultParam.ResumeLayout(false);
            this.gb_defaultParam.PerformLayout();
            this.gb_InBound.ResumeLayout(false);
            this.gb_InBound.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.tab_TestSelection.ResumeLayout(false);
            this.tab_TestSelection.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Request)).EndInit();
            this.tab_ICD.ResumeLayout(false);
            this.tab_ICD.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_ICDTo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_icd)).EndInit();
            this.tab_Required.ResumeLayout(false);
            this.tab_Required.PerformLayout();
            this.gb_Default.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fg_Required)).EndInit();
            this.tab_WPLook.ResumeLayout(false);
            this.tab_WPLook.PerformLayout();
            this.gb_LoginContent.ResumeLayout(false);
            this.gb_LoginContent.PerformLayout();
            this.gb_Header.ResumeLayout(false);
            this.gb_Header.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pb_logo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_xPortalClient)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.err)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
