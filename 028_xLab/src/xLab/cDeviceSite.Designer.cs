using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;

using CommonControls;
using CommonLib;
using C1.Win.C1FlexGrid;
using Reporting;


namespace xLab
{
    partial class cDeviceSite
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();

            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(cDeviceSite));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpF1ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tab_PatientReports = new System.Windows.Forms.TabPage();
            this.pb_Printer = new System.Windows.Forms.ProgressBar();
            this.gb_LocalPrinter = new System.Windows.Forms.GroupBox();
            this.dtp_NewPrinter = new System.Windows.Forms.DateTimePicker();
            this.label9 = new System.Windows.Forms.Label();
            this.lbl_PrinterFeedback = new System.Windows.Forms.Label();
            this.btn_SavePrinter = new System.Windows.Forms.Button();
            this.tb_Alias = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btn_BrowsePrinter = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.tb_PrinterName = new System.Windows.Forms.TextBox();
            this.btn_CreateLocalPrinter = new System.Windows.Forms.Button();
            this.gb_Schedule = new System.Windows.Forms.GroupBox();
            this.btn_printerRemove = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.dtp_ReportPrinter = new System.Windows.Forms.DateTimePicker();
            this.rb_Cum = new System.Windows.Forms.RadioButton();
            this.rb_Sample = new System.Windows.Forms.RadioButton();
            this.ckb_Interim = new System.Windows.Forms.CheckBox();
            this.ckb_Final = new System.Windows.Forms.CheckBox();
            this.ckb_AllSamples = new System.Windows.Forms.CheckBox();
            this.ckb_Auto = new System.Windows.Forms.CheckBox();
            this.gb_Locs = new System.Windows.Forms.GroupBox();
            this.fg_Locs = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.gb_Docs = new System.Windows.Forms.GroupBox();
            this.fg_Docs = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.fg_ReportOutput = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tab_LabelPrinter = new System.Windows.Forms.TabPage();
            this.gb_LabelLocations = new System.Windows.Forms.GroupBox();
            this.fg_LabelLocations = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.gb_LocalLabel = new System.Windows.Forms.GroupBox();
            this.btn_removeLabelPrinter = new System.Windows.Forms.Button();
            this.tb_LabelModel = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.lbl_LabelFeedback = new System.Windows.Forms.Label();
            this.btn_LabelSave = new System.Windows.Forms.Button();
            this.tb_LabelAlias = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.btn_LabelBrowse = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.tb_LabelPrinter = new System.Windows.Forms.TextBox();
            this.btn_CreateLabelPrinter = new System.Windows.Forms.Button();
            this.fg_LabelPrinters = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tab_Fax = new System.Windows.Forms.TabPage();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.rtb_Validation = new System.Windows.Forms.RichTextBox();
            this.gb_CoverSheet = new System.Windows.Forms.GroupBox();
            this.label46 = new System.Windows.Forms.Label();
            this.ckb_UseLogo = new System.Windows.Forms.CheckBox();
            this.tb_Subject = new System.Windows.Forms.TextBox();
            this.label45 = new System.Windows.Forms.Label();
            this.rtb_Comments = new System.Windows.Forms.TextBox();
            this.label40 = new System.Windows.Forms.Label();
            this.ckb_UseCoverSheet = new System.Windows.Forms.CheckBox();
            this.pb_Fax = new System.Windows.Forms.ProgressBar();
            this.gb_FaxLocations = new System.Windows.Forms.GroupBox();
            this.ckb_PatientLocation = new System.Windows.Forms.CheckBox();
            this.ckb_DrawLocation = new System.Windows.Forms.CheckBox();
            this.gb_FaxAttributes = new System.Windows.Forms.GroupBox();
            this.label19 = new System.Windows.Forms.Label();
            this.dtp_Fax = new System.Windows.Forms.DateTimePicker();
            this.rb_FaxCum = new System.Windows.Forms.RadioButton();
            this.rb_FaxSample = new System.Windows.Forms.RadioButton();
            this.ckb_FaxInterim = new System.Windows.Forms.CheckBox();
            this.ckb_FaxFinal = new System.Windows.Forms.CheckBox();
            this.ckb_FaxAuto = new System.Windows.Forms.CheckBox();
            this.gb_FaxPhysicians = new System.Windows.Forms.GroupBox();
            this.ckb_CopyToPhysicians = new System.Windows.Forms.CheckBox();
            this.ckb_PrimaryPhysician = new System.Windows.Forms.CheckBox();
            this.ckb_OrderingPhysician = new System.Windows.Forms.CheckBox();
            this.fg_Fax = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tab_Host = new System.Windows.Forms.TabPage();
            this.gb_HostLocations = new System.Windows.Forms.GroupBox();
            this.fg_HostLocations = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.gb_HostPhysicians = new System.Windows.Forms.GroupBox();
            this.fg_HostPhysicians = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.gb_HostArrtibutes = new System.Windows.Forms.GroupBox();
            this.pb_Host = new System.Windows.Forms.ProgressBar();
            this.ckb_ToOrderOnly = new System.Windows.Forms.CheckBox();
            this.btn_RemoveHost = new System.Windows.Forms.Button();
            this.label10 = new System.Windows.Forms.Label();
            this.dtp_Host = new System.Windows.Forms.DateTimePicker();
            this.ckb_HostInterim = new System.Windows.Forms.CheckBox();
            this.ckb_HostFinal = new System.Windows.Forms.CheckBox();
            this.ckb_HostAll = new System.Windows.Forms.CheckBox();
            this.ckb_HostAuto = new System.Windows.Forms.CheckBox();
            this.fg_Host = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tab_email = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.tb_eMailAddress = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.btn_TestEmail = new System.Windows.Forms.Button();
            this.tb_eMailName = new System.Windows.Forms.TextBox();
            this.tb_password = new System.Windows.Forms.TextBox();
            this.tb_username = new System.Windows.Forms.TextBox();
            this.tb_ServerPort = new System.Windows.Forms.TextBox();
            this.ckb_SSL = new System.Windows.Forms.CheckBox();
            this.label15 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.tb_SMTPServer = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.gb_emailLocations = new System.Windows.Forms.GroupBox();
            this.ckb_emailPatientLocation = new System.Windows.Forms.CheckBox();
            this.ckb_emailDrawLocation = new System.Windows.Forms.CheckBox();
            this.gb_emailPhysicians = new System.Windows.Forms.GroupBox();
            this.ckb_emailCopyTo = new System.Windows.Forms.CheckBox();
            this.ckb_emailPrimaryPhysician = new System.Windows.Forms.CheckBox();
            this.ckb_emailOrderingPhysician = new System.Windows.Forms.CheckBox();
            this.gb_EmailAttributes = new System.Windows.Forms.GroupBox();
            this.pb_Email = new System.Windows.Forms.ProgressBar();
            this.rb_emailCum = new System.Windows.Forms.RadioButton();
            this.rb_emailSample = new System.Windows.Forms.RadioButton();
            this.label7 = new System.Windows.Forms.Label();
            this.dtp_email = new System.Windows.Forms.DateTimePicker();
            this.ckb_emailIntrim = new System.Windows.Forms.CheckBox();
            this.ckb_emailFinal = new System.Windows.Forms.CheckBox();
            this.ckb_emailAuto = new System.Windows.Forms.CheckBox();
            this.tab_xPortal = new System.Windows.Forms.TabPage();
            this.tctrl_Client = new System.Windows.Forms.TabControl();
            this.tab_ClientInfo = new System.Windows.Forms.TabPage();
            this.gb_ClientDetail = new System.Windows.Forms.GroupBox();
            this.btn_WebPortal = new System.Windows.Forms.Button();
            this.btn_CreateInstall = new System.Windows.Forms.Button();
            this.tb_ClientUID = new System.Windows.Forms.TextBox();
            this.label47 = new System.Windows.Forms.Label();
            this.tb_ClientId = new System.Windows.Forms.TextBox();
            this.label37 = new System.Windows.Forms.Label();
            this.mcb_ClientPhysician = new xWidgets.MultiColumnComboBox();
            this.btn_ClientSave = new System.Windows.Forms.Button();
            this.tb_LicenseKey = new System.Windows.Forms.TextBox();
            this.label26 = new System.Windows.Forms.Label();
            this.btn_PurchaseLicense = new System.Windows.Forms.Button();
            this.label25 = new System.Windows.Forms.Label();
            this.mtb_ClientZip = new System.Windows.Forms.MaskedTextBox();
            this.tb_ClientState = new System.Windows.Forms.TextBox();
            this.tb_ClientCity = new System.Windows.Forms.TextBox();
            this.tb_ClientAddr2 = new System.Windows.Forms.TextBox();
            this.tb_ClientAddr1 = new System.Windows.Forms.TextBox();
            this.tb_ClientName = new System.Windows.Forms.TextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.tab_TestSelection = new System.Windows.Forms.TabPage();
            this.tb_TestName = new System.Windows.Forms.TextBox();
            this.tb_currentTest = new System.Windows.Forms.TextBox();
            this.lbl_Warning = new System.Windows.Forms.Label();
            this.lbl_instruction = new System.Windows.Forms.Label();
            this.lb_Tests = new System.Windows.Forms.ListBox();
            this.fg_Request = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tab_Attributes = new System.Windows.Forms.TabPage();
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
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.rb_CollNever = new System.Windows.Forms.RadioButton();
            this.rb_CollDT = new System.Windows.Forms.RadioButton();
            this.rb_CollAll = new System.Windows.Forms.RadioButton();
            this.ckb_Accession = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label27 = new System.Windows.Forms.Label();
            this.cb_LabelPrinter = new System.Windows.Forms.ComboBox();
            this.rb_eLabelCollected = new System.Windows.Forms.RadioButton();
            this.rb_eLabelAlways = new System.Windows.Forms.RadioButton();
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
            this.btn_NewClient = new System.Windows.Forms.Button();
            this.fg_xPortalClient = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tab_FileIO = new System.Windows.Forms.TabPage();
            this.gb_PhysiciansAndLocations = new System.Windows.Forms.GroupBox();
            this.gb_FileIoLocations = new System.Windows.Forms.GroupBox();
            this.fg_FileIoLocs = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.gb_FileIoPhysicians = new System.Windows.Forms.GroupBox();
            this.fg_FileIoDocs = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.gb_FileIoDetails = new System.Windows.Forms.GroupBox();
            this.ckb_FileIoRequireCreds = new System.Windows.Forms.CheckBox();
            this.gb_FileIoCreds = new System.Windows.Forms.GroupBox();
            this.tb_FileIoDomain = new System.Windows.Forms.TextBox();
            this.label50 = new System.Windows.Forms.Label();
            this.tb_FileIoPassword = new System.Windows.Forms.TextBox();
            this.label49 = new System.Windows.Forms.Label();
            this.tb_FileIoUser = new System.Windows.Forms.TextBox();
            this.label48 = new System.Windows.Forms.Label();
            this.ckb_IncludeAccession = new System.Windows.Forms.CheckBox();
            this.ckb_IncludeMRN = new System.Windows.Forms.CheckBox();
            this.ckb_IncludePatientName = new System.Windows.Forms.CheckBox();
            this.ckb_LocationFolder = new System.Windows.Forms.CheckBox();
            this.ckb_PhysicianFolders = new System.Windows.Forms.CheckBox();
            this.label43 = new System.Windows.Forms.Label();
            this.btn_PathBrowse = new System.Windows.Forms.Button();
            this.label42 = new System.Windows.Forms.Label();
            this.tb_FileIoPath = new System.Windows.Forms.TextBox();
            this.btn_CreateFileDevice = new System.Windows.Forms.Button();
            this.gb_FileIoDevice = new System.Windows.Forms.GroupBox();
            this.btn_FileIoCancel = new System.Windows.Forms.Button();
            this.tb_FileIoDeviceName = new System.Windows.Forms.TextBox();
            this.label44 = new System.Windows.Forms.Label();
            this.btn_FileIoCreate = new System.Windows.Forms.Button();
            this.tb_FileIoAlias = new System.Windows.Forms.TextBox();
            this.label41 = new System.Windows.Forms.Label();
            this.gb_FileIoSchedule = new System.Windows.Forms.GroupBox();
            this.btn_FileIoScheduleCancel = new System.Windows.Forms.Button();
            this.btn_FileIoSaveAll = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.label38 = new System.Windows.Forms.Label();
            this.pb_FileIo = new System.Windows.Forms.ProgressBar();
            this.dtp_FileIo = new System.Windows.Forms.DateTimePicker();
            this.rb_FileIoCum = new System.Windows.Forms.RadioButton();
            this.rb_FileIoSample = new System.Windows.Forms.RadioButton();
            this.ckb_FileIoInterim = new System.Windows.Forms.CheckBox();
            this.ckb_FileIoFinal = new System.Windows.Forms.CheckBox();
            this.ckb_FileIoAll = new System.Windows.Forms.CheckBox();
            this.ckb_FileIOAuto = new System.Windows.Forms.CheckBox();
            this.fg_FileIoOutput = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.lbl_feedback = new System.Windows.Forms.Label();
            this.err = new System.Windows.Forms.ErrorProvider(this.components);
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.tt = new System.Windows.Forms.ToolTip(this.components);
            this.cb_hosts = new System.Windows.Forms.ComboBox();
            this.menuStrip1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tab_PatientReports.SuspendLayout();
            this.gb_LocalPrinter.SuspendLayout();
            this.gb_Schedule.SuspendLayout();
            this.gb_Locs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Locs)).BeginInit();
            this.gb_Docs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Docs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_ReportOutput)).BeginInit();
            this.tab_LabelPrinter.SuspendLayout();
            this.gb_LabelLocations.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_LabelLocations)).BeginInit();
            this.gb_LocalLabel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_LabelPrinters)).BeginInit();
            this.tab_Fax.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.gb_CoverSheet.SuspendLayout();
            this.gb_FaxLocations.SuspendLayout();
            this.gb_FaxAttributes.SuspendLayout();
            this.gb_FaxPhysicians.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Fax)).BeginInit();
            this.tab_Host.SuspendLayout();
            this.gb_HostLocations.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_HostLocations)).BeginInit();
            this.gb_HostPhysicians.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_HostPhysicians)).BeginInit();
            this.gb_HostArrtibutes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Host)).BeginInit();
            this.tab_email.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.gb_emailLocations.SuspendLayout();
            this.gb_emailPhysicians.SuspendLayout();
            this.gb_EmailAttributes.SuspendLayout();
            this.tab_xPortal.SuspendLayout();
            this.tctrl_Client.SuspendLayout();
            this.tab_ClientInfo.SuspendLayout();
            this.gb_ClientDetail.SuspendLayout();
            this.tab_TestSelection.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Request)).BeginInit();
            this.tab_Attributes.SuspendLayout();
            this.gb_defaultParam.SuspendLayout();
            this.gb_InBound.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_xPortalClient)).BeginInit();
            this.tab_FileIO.SuspendLayout();
            this.gb_PhysiciansAndLocations.SuspendLayout();
            this.gb_FileIoLocations.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_FileIoLocs)).BeginInit();
            this.gb_FileIoPhysicians.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_FileIoDocs)).BeginInit();
            this.gb_FileIoDetails.SuspendLayout();
            this.gb_FileIoCreds.SuspendLayout();
            this.gb_FileIoDevice.SuspendLayout();
            this.gb_FileIoSchedule.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_FileIoOutput)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.err)).BeginInit();
            this.SuspendLayout();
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
            this.menuStrip1.TabIndex = 7;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F10;
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(72, 20);
            this.saveToolStripMenuItem.Text = "Save (F10)";
            this.saveToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // helpF1ToolStripMenuItem1
            // 
            this.helpF1ToolStripMenuItem1.Name = "helpF1ToolStripMenuItem1";
            this.helpF1ToolStripMenuItem1.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.helpF1ToolStripMenuItem1.Size = new System.Drawing.Size(67, 20);
            this.helpF1ToolStripMenuItem1.Text = "Help (F1)";
            this.helpF1ToolStripMenuItem1.Click += new System.EventHandler(this.helpF1ToolStripMenuItem1_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tab_PatientReports);
            this.tabControl1.Controls.Add(this.tab_LabelPrinter);
            this.tabControl1.Controls.Add(this.tab_Fax);
            this.tabControl1.Controls.Add(this.tab_Host);
            this.tabControl1.Controls.Add(this.tab_email);
            this.tabControl1.Controls.Add(this.tab_xPortal);
            this.tabControl1.Controls.Add(this.tab_FileIO);
            this.tabControl1.Location = new System.Drawing.Point(20, 44);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(995, 663);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControl1_Selecting);
            this.tabControl1.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabControl1_Selected);
            // 
            // tab_PatientReports
            // 
            this.tab_PatientReports.Controls.Add(this.pb_Printer);
            this.tab_PatientReports.Controls.Add(this.gb_LocalPrinter);
            this.tab_PatientReports.Controls.Add(this.btn_CreateLocalPrinter);
            this.tab_PatientReports.Controls.Add(this.gb_Schedule);
            this.tab_PatientReports.Controls.Add(this.gb_Locs);
            this.tab_PatientReports.Controls.Add(this.gb_Docs);
            this.tab_PatientReports.Controls.Add(this.fg_ReportOutput);
            this.tab_PatientReports.Location = new System.Drawing.Point(4, 22);
            this.tab_PatientReports.Name = "tab_PatientReports";
            this.tab_PatientReports.Padding = new System.Windows.Forms.Padding(3);
            this.tab_PatientReports.Size = new System.Drawing.Size(987, 637);
            this.tab_PatientReports.TabIndex = 0;
            this.tab_PatientReports.Text = "Report Printers";
            this.tab_PatientReports.UseVisualStyleBackColor = true;
            // 
            // pb_Printer
            // 
            this.pb_Printer.Location = new System.Drawing.Point(300, 540);
            this.pb_Printer.Name = "pb_Printer";
            this.pb_Printer.Size = new System.Drawing.Size(643, 23);
            this.pb_Printer.TabIndex = 9;
            // 
            // gb_LocalPrinter
            // 
            this.gb_LocalPrinter.Controls.Add(this.dtp_NewPrinter);
            this.gb_LocalPrinter.Controls.Add(this.label9);
            this.gb_LocalPrinter.Controls.Add(this.lbl_PrinterFeedback);
            this.gb_LocalPrinter.Controls.Add(this.btn_SavePrinter);
            this.gb_LocalPrinter.Controls.Add(this.tb_Alias);
            this.gb_LocalPrinter.Controls.Add(this.label2);
            this.gb_LocalPrinter.Controls.Add(this.btn_BrowsePrinter);
            this.gb_LocalPrinter.Controls.Add(this.label1);
            this.gb_LocalPrinter.Controls.Add(this.tb_PrinterName);
            this.gb_LocalPrinter.Location = new System.Drawing.Point(300, 355);
            this.gb_LocalPrinter.Name = "gb_LocalPrinter";
            this.gb_LocalPrinter.Size = new System.Drawing.Size(643, 179);
            this.gb_LocalPrinter.TabIndex = 14;
            this.gb_LocalPrinter.TabStop = false;
            this.gb_LocalPrinter.Text = "Create Local Printer";
            // 
            // dtp_NewPrinter
            // 
            this.dtp_NewPrinter.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtp_NewPrinter.Location = new System.Drawing.Point(307, 43);
            this.dtp_NewPrinter.Name = "dtp_NewPrinter";
            this.dtp_NewPrinter.Size = new System.Drawing.Size(112, 20);
            this.dtp_NewPrinter.TabIndex = 8;
            this.dtp_NewPrinter.Value = new System.DateTime(2016, 10, 10, 9, 49, 25, 0);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(17, 47);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(284, 13);
            this.label9.TabIndex = 7;
            this.label9.Text = "Initialize this new Printer for Samples Collected on or before";
            // 
            // lbl_PrinterFeedback
            // 
            this.lbl_PrinterFeedback.AutoSize = true;
            this.lbl_PrinterFeedback.Location = new System.Drawing.Point(17, 20);
            this.lbl_PrinterFeedback.Name = "lbl_PrinterFeedback";
            this.lbl_PrinterFeedback.Size = new System.Drawing.Size(35, 13);
            this.lbl_PrinterFeedback.TabIndex = 6;
            this.lbl_PrinterFeedback.Text = "label3";
            // 
            // btn_SavePrinter
            // 
            this.btn_SavePrinter.Location = new System.Drawing.Point(562, 142);
            this.btn_SavePrinter.Name = "btn_SavePrinter";
            this.btn_SavePrinter.Size = new System.Drawing.Size(75, 23);
            this.btn_SavePrinter.TabIndex = 5;
            this.btn_SavePrinter.Text = "Save";
            this.btn_SavePrinter.UseVisualStyleBackColor = true;
            this.btn_SavePrinter.Click += new System.EventHandler(this.btn_SavePrinter_Click);
            // 
            // tb_Alias
            // 
            this.tb_Alias.Location = new System.Drawing.Point(73, 72);
            this.tb_Alias.Name = "tb_Alias";
            this.tb_Alias.Size = new System.Drawing.Size(100, 20);
            this.tb_Alias.TabIndex = 4;
            this.tb_Alias.TextChanged += new System.EventHandler(this.tb_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(38, 75);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Alias";
            // 
            // btn_BrowsePrinter
            // 
            this.btn_BrowsePrinter.Location = new System.Drawing.Point(511, 98);
            this.btn_BrowsePrinter.Name = "btn_BrowsePrinter";
            this.btn_BrowsePrinter.Size = new System.Drawing.Size(75, 23);
            this.btn_BrowsePrinter.TabIndex = 2;
            this.btn_BrowsePrinter.Text = "Browse";
            this.btn_BrowsePrinter.UseVisualStyleBackColor = true;
            this.btn_BrowsePrinter.Click += new System.EventHandler(this.btn_BrowsePrinter_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(1, 94);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(66, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Local Printer";
            // 
            // tb_PrinterName
            // 
            this.tb_PrinterName.Location = new System.Drawing.Point(73, 98);
            this.tb_PrinterName.Name = "tb_PrinterName";
            this.tb_PrinterName.Size = new System.Drawing.Size(416, 20);
            this.tb_PrinterName.TabIndex = 0;
            this.tb_PrinterName.TextChanged += new System.EventHandler(this.tb_TextChanged);
            // 
            // btn_CreateLocalPrinter
            // 
            this.btn_CreateLocalPrinter.Location = new System.Drawing.Point(20, 428);
            this.btn_CreateLocalPrinter.Name = "btn_CreateLocalPrinter";
            this.btn_CreateLocalPrinter.Size = new System.Drawing.Size(261, 23);
            this.btn_CreateLocalPrinter.TabIndex = 13;
            this.btn_CreateLocalPrinter.Text = "Create Local Printer";
            this.btn_CreateLocalPrinter.UseVisualStyleBackColor = true;
            this.btn_CreateLocalPrinter.Click += new System.EventHandler(this.btn_CreateLocalPrinter_Click);
            // 
            // gb_Schedule
            // 
            this.gb_Schedule.Controls.Add(this.btn_printerRemove);
            this.gb_Schedule.Controls.Add(this.label6);
            this.gb_Schedule.Controls.Add(this.dtp_ReportPrinter);
            this.gb_Schedule.Controls.Add(this.rb_Cum);
            this.gb_Schedule.Controls.Add(this.rb_Sample);
            this.gb_Schedule.Controls.Add(this.ckb_Interim);
            this.gb_Schedule.Controls.Add(this.ckb_Final);
            this.gb_Schedule.Controls.Add(this.ckb_AllSamples);
            this.gb_Schedule.Controls.Add(this.ckb_Auto);
            this.gb_Schedule.Location = new System.Drawing.Point(306, 31);
            this.gb_Schedule.Name = "gb_Schedule";
            this.gb_Schedule.Size = new System.Drawing.Size(643, 134);
            this.gb_Schedule.TabIndex = 12;
            this.gb_Schedule.TabStop = false;
            this.gb_Schedule.Text = "Attributes";
            // 
            // btn_printerRemove
            // 
            this.btn_printerRemove.Location = new System.Drawing.Point(482, 92);
            this.btn_printerRemove.Name = "btn_printerRemove";
            this.btn_printerRemove.Size = new System.Drawing.Size(75, 23);
            this.btn_printerRemove.TabIndex = 8;
            this.btn_printerRemove.Text = "Remove";
            this.btn_printerRemove.UseVisualStyleBackColor = true;
            this.btn_printerRemove.Click += new System.EventHandler(this.btn_printerRemove_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(135, 20);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(162, 13);
            this.label6.TabIndex = 7;
            this.label6.Text = "For Samples collected on or after";
            // 
            // dtp_ReportPrinter
            // 
            this.dtp_ReportPrinter.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtp_ReportPrinter.Location = new System.Drawing.Point(303, 14);
            this.dtp_ReportPrinter.Name = "dtp_ReportPrinter";
            this.dtp_ReportPrinter.Size = new System.Drawing.Size(133, 20);
            this.dtp_ReportPrinter.TabIndex = 6;
            this.dtp_ReportPrinter.Value = new System.DateTime(2012, 1, 1, 0, 0, 0, 0);
            this.dtp_ReportPrinter.ValueChanged += new System.EventHandler(this.dtp_ReportPrinter_ValueChanged);
            // 
            // rb_Cum
            // 
            this.rb_Cum.AutoSize = true;
            this.rb_Cum.Location = new System.Drawing.Point(197, 64);
            this.rb_Cum.Name = "rb_Cum";
            this.rb_Cum.Size = new System.Drawing.Size(117, 17);
            this.rb_Cum.TabIndex = 5;
            this.rb_Cum.TabStop = true;
            this.rb_Cum.Text = "Cumulative Reports";
            this.rb_Cum.UseVisualStyleBackColor = true;
            this.rb_Cum.CheckedChanged += new System.EventHandler(this.CheckedChanged);
            // 
            // rb_Sample
            // 
            this.rb_Sample.AutoSize = true;
            this.rb_Sample.Location = new System.Drawing.Point(197, 41);
            this.rb_Sample.Name = "rb_Sample";
            this.rb_Sample.Size = new System.Drawing.Size(100, 17);
            this.rb_Sample.TabIndex = 4;
            this.rb_Sample.TabStop = true;
            this.rb_Sample.Text = "Sample Reports";
            this.rb_Sample.UseVisualStyleBackColor = true;
            this.rb_Sample.CheckedChanged += new System.EventHandler(this.CheckedChanged);
            // 
            // ckb_Interim
            // 
            this.ckb_Interim.AutoSize = true;
            this.ckb_Interim.Location = new System.Drawing.Point(20, 88);
            this.ckb_Interim.Name = "ckb_Interim";
            this.ckb_Interim.Size = new System.Drawing.Size(97, 17);
            this.ckb_Interim.TabIndex = 3;
            this.ckb_Interim.Text = "Interim Reports";
            this.ckb_Interim.UseVisualStyleBackColor = true;
            this.ckb_Interim.CheckedChanged += new System.EventHandler(this.CheckedChanged);
            // 
            // ckb_Final
            // 
            this.ckb_Final.AutoSize = true;
            this.ckb_Final.Location = new System.Drawing.Point(20, 65);
            this.ckb_Final.Name = "ckb_Final";
            this.ckb_Final.Size = new System.Drawing.Size(88, 17);
            this.ckb_Final.TabIndex = 2;
            this.ckb_Final.Text = "Final Reports";
            this.ckb_Final.UseVisualStyleBackColor = true;
            this.ckb_Final.CheckedChanged += new System.EventHandler(this.CheckedChanged);
            // 
            // ckb_AllSamples
            // 
            this.ckb_AllSamples.AutoSize = true;
            this.ckb_AllSamples.Location = new System.Drawing.Point(20, 42);
            this.ckb_AllSamples.Name = "ckb_AllSamples";
            this.ckb_AllSamples.Size = new System.Drawing.Size(127, 17);
            this.ckb_AllSamples.TabIndex = 1;
            this.ckb_AllSamples.Text = "All Samples Reported";
            this.ckb_AllSamples.UseVisualStyleBackColor = true;
            this.ckb_AllSamples.CheckedChanged += new System.EventHandler(this.CheckedChanged);
            // 
            // ckb_Auto
            // 
            this.ckb_Auto.AutoSize = true;
            this.ckb_Auto.Location = new System.Drawing.Point(20, 19);
            this.ckb_Auto.Name = "ckb_Auto";
            this.ckb_Auto.Size = new System.Drawing.Size(83, 17);
            this.ckb_Auto.TabIndex = 0;
            this.ckb_Auto.Text = "Auto Report";
            this.ckb_Auto.UseVisualStyleBackColor = true;
            this.ckb_Auto.CheckedChanged += new System.EventHandler(this.CheckedChanged);
            // 
            // gb_Locs
            // 
            this.gb_Locs.Controls.Add(this.fg_Locs);
            this.gb_Locs.Location = new System.Drawing.Point(624, 190);
            this.gb_Locs.Name = "gb_Locs";
            this.gb_Locs.Size = new System.Drawing.Size(181, 165);
            this.gb_Locs.TabIndex = 11;
            this.gb_Locs.TabStop = false;
            this.gb_Locs.Text = "Locations";
            // 
            // fg_Locs
            // 
            this.fg_Locs.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_Locs.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.fg_Locs.Location = new System.Drawing.Point(6, 30);
            this.fg_Locs.Name = "fg_Locs";
            this.fg_Locs.Rows.DefaultSize = 19;
            this.fg_Locs.Size = new System.Drawing.Size(275, 305);
            this.fg_Locs.TabIndex = 0;
            // 
            // gb_Docs
            // 
            this.gb_Docs.Controls.Add(this.fg_Docs);
            this.gb_Docs.Location = new System.Drawing.Point(300, 190);
            this.gb_Docs.Name = "gb_Docs";
            this.gb_Docs.Size = new System.Drawing.Size(223, 155);
            this.gb_Docs.TabIndex = 10;
            this.gb_Docs.TabStop = false;
            this.gb_Docs.Text = "Physicians";
            // 
            // fg_Docs
            // 
            this.fg_Docs.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_Docs.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.fg_Docs.Location = new System.Drawing.Point(6, 30);
            this.fg_Docs.Name = "fg_Docs";
            this.fg_Docs.Rows.DefaultSize = 19;
            this.fg_Docs.Size = new System.Drawing.Size(225, 308);
            this.fg_Docs.TabIndex = 0;
            // 
            // fg_ReportOutput
            // 
            this.fg_ReportOutput.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_ReportOutput.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.fg_ReportOutput.Location = new System.Drawing.Point(20, 44);
            this.fg_ReportOutput.Name = "fg_ReportOutput";
            this.fg_ReportOutput.Rows.DefaultSize = 19;
            this.fg_ReportOutput.Size = new System.Drawing.Size(261, 365);
            this.fg_ReportOutput.TabIndex = 9;
            // 
            // tab_LabelPrinter
            // 
            this.tab_LabelPrinter.Controls.Add(this.gb_LabelLocations);
            this.tab_LabelPrinter.Controls.Add(this.gb_LocalLabel);
            this.tab_LabelPrinter.Controls.Add(this.btn_CreateLabelPrinter);
            this.tab_LabelPrinter.Controls.Add(this.fg_LabelPrinters);
            this.tab_LabelPrinter.Location = new System.Drawing.Point(4, 22);
            this.tab_LabelPrinter.Name = "tab_LabelPrinter";
            this.tab_LabelPrinter.Padding = new System.Windows.Forms.Padding(3);
            this.tab_LabelPrinter.Size = new System.Drawing.Size(987, 637);
            this.tab_LabelPrinter.TabIndex = 3;
            this.tab_LabelPrinter.Text = "Label Printers";
            this.tab_LabelPrinter.UseVisualStyleBackColor = true;
            // 
            // gb_LabelLocations
            // 
            this.gb_LabelLocations.Controls.Add(this.fg_LabelLocations);
            this.gb_LabelLocations.Location = new System.Drawing.Point(655, 245);
            this.gb_LabelLocations.Name = "gb_LabelLocations";
            this.gb_LabelLocations.Size = new System.Drawing.Size(287, 318);
            this.gb_LabelLocations.TabIndex = 16;
            this.gb_LabelLocations.TabStop = false;
            this.gb_LabelLocations.Text = "Locations";
            // 
            // fg_LabelLocations
            // 
            this.fg_LabelLocations.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_LabelLocations.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
            this.fg_LabelLocations.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.fg_LabelLocations.Location = new System.Drawing.Point(6, 19);
            this.fg_LabelLocations.Name = "fg_LabelLocations";
            this.fg_LabelLocations.Rows.DefaultSize = 19;
            this.fg_LabelLocations.Size = new System.Drawing.Size(275, 257);
            this.fg_LabelLocations.TabIndex = 0;
            // 
            // gb_LocalLabel
            // 
            this.gb_LocalLabel.Controls.Add(this.btn_removeLabelPrinter);
            this.gb_LocalLabel.Controls.Add(this.tb_LabelModel);
            this.gb_LocalLabel.Controls.Add(this.label3);
            this.gb_LocalLabel.Controls.Add(this.lbl_LabelFeedback);
            this.gb_LocalLabel.Controls.Add(this.btn_LabelSave);
            this.gb_LocalLabel.Controls.Add(this.tb_LabelAlias);
            this.gb_LocalLabel.Controls.Add(this.label4);
            this.gb_LocalLabel.Controls.Add(this.btn_LabelBrowse);
            this.gb_LocalLabel.Controls.Add(this.label5);
            this.gb_LocalLabel.Controls.Add(this.tb_LabelPrinter);
            this.gb_LocalLabel.Location = new System.Drawing.Point(299, 44);
            this.gb_LocalLabel.Name = "gb_LocalLabel";
            this.gb_LocalLabel.Size = new System.Drawing.Size(643, 195);
            this.gb_LocalLabel.TabIndex = 15;
            this.gb_LocalLabel.TabStop = false;
            this.gb_LocalLabel.Text = "Create Local Label Printer";
            // 
            // btn_removeLabelPrinter
            // 
            this.btn_removeLabelPrinter.Location = new System.Drawing.Point(29, 149);
            this.btn_removeLabelPrinter.Name = "btn_removeLabelPrinter";
            this.btn_removeLabelPrinter.Size = new System.Drawing.Size(75, 23);
            this.btn_removeLabelPrinter.TabIndex = 9;
            this.btn_removeLabelPrinter.Text = "Remove";
            this.btn_removeLabelPrinter.UseVisualStyleBackColor = true;
            this.btn_removeLabelPrinter.Click += new System.EventHandler(this.btn_removeLabelPrinter_Click);
            // 
            // tb_LabelModel
            // 
            this.tb_LabelModel.Location = new System.Drawing.Point(78, 88);
            this.tb_LabelModel.Name = "tb_LabelModel";
            this.tb_LabelModel.Size = new System.Drawing.Size(100, 20);
            this.tb_LabelModel.TabIndex = 2;
            this.tb_LabelModel.TextChanged += new System.EventHandler(this.tb_TextChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(36, 91);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(36, 13);
            this.label3.TabIndex = 7;
            this.label3.Text = "Model";
            // 
            // lbl_LabelFeedback
            // 
            this.lbl_LabelFeedback.AutoSize = true;
            this.lbl_LabelFeedback.Location = new System.Drawing.Point(162, 176);
            this.lbl_LabelFeedback.Name = "lbl_LabelFeedback";
            this.lbl_LabelFeedback.Size = new System.Drawing.Size(35, 13);
            this.lbl_LabelFeedback.TabIndex = 6;
            this.lbl_LabelFeedback.Text = "label3";
            // 
            // btn_LabelSave
            // 
            this.btn_LabelSave.Location = new System.Drawing.Point(562, 147);
            this.btn_LabelSave.Name = "btn_LabelSave";
            this.btn_LabelSave.Size = new System.Drawing.Size(75, 23);
            this.btn_LabelSave.TabIndex = 5;
            this.btn_LabelSave.Text = "Save";
            this.btn_LabelSave.UseVisualStyleBackColor = true;
            this.btn_LabelSave.Click += new System.EventHandler(this.btn_LabelSave_Click);
            // 
            // tb_LabelAlias
            // 
            this.tb_LabelAlias.Location = new System.Drawing.Point(78, 62);
            this.tb_LabelAlias.Name = "tb_LabelAlias";
            this.tb_LabelAlias.Size = new System.Drawing.Size(100, 20);
            this.tb_LabelAlias.TabIndex = 1;
            this.tb_LabelAlias.TextChanged += new System.EventHandler(this.tb_TextChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(43, 65);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(29, 13);
            this.label4.TabIndex = 3;
            this.label4.Text = "Alias";
            // 
            // btn_LabelBrowse
            // 
            this.btn_LabelBrowse.Location = new System.Drawing.Point(562, 25);
            this.btn_LabelBrowse.Name = "btn_LabelBrowse";
            this.btn_LabelBrowse.Size = new System.Drawing.Size(75, 23);
            this.btn_LabelBrowse.TabIndex = 90;
            this.btn_LabelBrowse.Text = "Browse";
            this.btn_LabelBrowse.UseVisualStyleBackColor = true;
            this.btn_LabelBrowse.Click += new System.EventHandler(this.btn_LabelBrowse_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 35);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(66, 13);
            this.label5.TabIndex = 1;
            this.label5.Text = "Local Printer";
            // 
            // tb_LabelPrinter
            // 
            this.tb_LabelPrinter.Location = new System.Drawing.Point(78, 32);
            this.tb_LabelPrinter.Name = "tb_LabelPrinter";
            this.tb_LabelPrinter.Size = new System.Drawing.Size(416, 20);
            this.tb_LabelPrinter.TabIndex = 0;
            this.tb_LabelPrinter.TextChanged += new System.EventHandler(this.tb_TextChanged);
            // 
            // btn_CreateLabelPrinter
            // 
            this.btn_CreateLabelPrinter.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btn_CreateLabelPrinter.Location = new System.Drawing.Point(20, 427);
            this.btn_CreateLabelPrinter.Name = "btn_CreateLabelPrinter";
            this.btn_CreateLabelPrinter.Size = new System.Drawing.Size(265, 23);
            this.btn_CreateLabelPrinter.TabIndex = 1;
            this.btn_CreateLabelPrinter.Text = "Create Local Label Printer";
            this.btn_CreateLabelPrinter.UseVisualStyleBackColor = true;
            this.btn_CreateLabelPrinter.Click += new System.EventHandler(this.btn_CreateLabelPrinter_Click);
            // 
            // fg_LabelPrinters
            // 
            this.fg_LabelPrinters.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_LabelPrinters.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
            this.fg_LabelPrinters.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.fg_LabelPrinters.Location = new System.Drawing.Point(20, 44);
            this.fg_LabelPrinters.Name = "fg_LabelPrinters";
            this.fg_LabelPrinters.Rows.DefaultSize = 19;
            this.fg_LabelPrinters.Size = new System.Drawing.Size(261, 365);
            this.fg_LabelPrinters.TabIndex = 0;
            // 
            // tab_Fax
            // 
            this.tab_Fax.Controls.Add(this.groupBox7);
            this.tab_Fax.Controls.Add(this.gb_CoverSheet);
            this.tab_Fax.Controls.Add(this.pb_Fax);
            this.tab_Fax.Controls.Add(this.gb_FaxLocations);
            this.tab_Fax.Controls.Add(this.gb_FaxAttributes);
            this.tab_Fax.Controls.Add(this.gb_FaxPhysicians);
            this.tab_Fax.Controls.Add(this.fg_Fax);
            this.tab_Fax.Location = new System.Drawing.Point(4, 22);
            this.tab_Fax.Name = "tab_Fax";
            this.tab_Fax.Padding = new System.Windows.Forms.Padding(3);
            this.tab_Fax.Size = new System.Drawing.Size(987, 637);
            this.tab_Fax.TabIndex = 1;
            this.tab_Fax.Text = "Faxing";
            this.tab_Fax.UseVisualStyleBackColor = true;
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.rtb_Validation);
            this.groupBox7.Location = new System.Drawing.Point(299, 243);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(681, 102);
            this.groupBox7.TabIndex = 20;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "Fax Validation Text";
            // 
            // rtb_Validation
            // 
            this.rtb_Validation.Location = new System.Drawing.Point(11, 22);
            this.rtb_Validation.Name = "rtb_Validation";
            this.rtb_Validation.Size = new System.Drawing.Size(661, 70);
            this.rtb_Validation.TabIndex = 0;
            this.rtb_Validation.Text = "";
            this.rtb_Validation.TextChanged += new System.EventHandler(this.fax_Changed);
            // 
            // gb_CoverSheet
            // 
            this.gb_CoverSheet.Controls.Add(this.label46);
            this.gb_CoverSheet.Controls.Add(this.ckb_UseLogo);
            this.gb_CoverSheet.Controls.Add(this.tb_Subject);
            this.gb_CoverSheet.Controls.Add(this.label45);
            this.gb_CoverSheet.Controls.Add(this.rtb_Comments);
            this.gb_CoverSheet.Controls.Add(this.label40);
            this.gb_CoverSheet.Controls.Add(this.ckb_UseCoverSheet);
            this.gb_CoverSheet.Location = new System.Drawing.Point(299, 351);
            this.gb_CoverSheet.Name = "gb_CoverSheet";
            this.gb_CoverSheet.Size = new System.Drawing.Size(681, 188);
            this.gb_CoverSheet.TabIndex = 19;
            this.gb_CoverSheet.TabStop = false;
            this.gb_CoverSheet.Text = "Fax Cover Sheet";
            // 
            // label46
            // 
            this.label46.AutoSize = true;
            this.label46.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, (System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label46.Location = new System.Drawing.Point(247, 22);
            this.label46.Name = "label46";
            this.label46.Size = new System.Drawing.Size(161, 13);
            this.label46.TabIndex = 6;
            this.label46.Text = "See Help(F1) for KeyWords";
            // 
            // ckb_UseLogo
            // 
            this.ckb_UseLogo.AutoSize = true;
            this.ckb_UseLogo.Location = new System.Drawing.Point(148, 18);
            this.ckb_UseLogo.Name = "ckb_UseLogo";
            this.ckb_UseLogo.Size = new System.Drawing.Size(72, 17);
            this.ckb_UseLogo.TabIndex = 5;
            this.ckb_UseLogo.Text = "Use Logo";
            this.ckb_UseLogo.UseVisualStyleBackColor = true;
            this.ckb_UseLogo.CheckedChanged += new System.EventHandler(this.fax_Changed);
            // 
            // tb_Subject
            // 
            this.tb_Subject.Location = new System.Drawing.Point(78, 44);
            this.tb_Subject.Name = "tb_Subject";
            this.tb_Subject.Size = new System.Drawing.Size(595, 20);
            this.tb_Subject.TabIndex = 4;
            this.tb_Subject.TextChanged += new System.EventHandler(this.fax_Changed);
            // 
            // label45
            // 
            this.label45.AutoSize = true;
            this.label45.Location = new System.Drawing.Point(3, 74);
            this.label45.Name = "label45";
            this.label45.Size = new System.Drawing.Size(56, 13);
            this.label45.TabIndex = 3;
            this.label45.Text = "Comments";
            // 
            // rtb_Comments
            // 
            this.rtb_Comments.Location = new System.Drawing.Point(62, 74);
            this.rtb_Comments.Multiline = true;
            this.rtb_Comments.Name = "rtb_Comments";
            this.rtb_Comments.Size = new System.Drawing.Size(611, 109);
            this.rtb_Comments.TabIndex = 2;
            this.rtb_Comments.TextChanged += new System.EventHandler(this.fax_Changed);
            // 
            // label40
            // 
            this.label40.AutoSize = true;
            this.label40.Location = new System.Drawing.Point(6, 47);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(66, 13);
            this.label40.TabIndex = 1;
            this.label40.Text = "Subject Line";
            // 
            // ckb_UseCoverSheet
            // 
            this.ckb_UseCoverSheet.AutoSize = true;
            this.ckb_UseCoverSheet.Location = new System.Drawing.Point(6, 18);
            this.ckb_UseCoverSheet.Name = "ckb_UseCoverSheet";
            this.ckb_UseCoverSheet.Size = new System.Drawing.Size(127, 17);
            this.ckb_UseCoverSheet.TabIndex = 0;
            this.ckb_UseCoverSheet.Text = "Use Fax Cover Sheet";
            this.ckb_UseCoverSheet.UseVisualStyleBackColor = true;
            this.ckb_UseCoverSheet.CheckedChanged += new System.EventHandler(this.fax_Changed);
            // 
            // pb_Fax
            // 
            this.pb_Fax.Location = new System.Drawing.Point(300, 545);
            this.pb_Fax.Name = "pb_Fax";
            this.pb_Fax.Size = new System.Drawing.Size(643, 23);
            this.pb_Fax.TabIndex = 18;
            // 
            // gb_FaxLocations
            // 
            this.gb_FaxLocations.Controls.Add(this.ckb_PatientLocation);
            this.gb_FaxLocations.Controls.Add(this.ckb_DrawLocation);
            this.gb_FaxLocations.Location = new System.Drawing.Point(633, 132);
            this.gb_FaxLocations.Name = "gb_FaxLocations";
            this.gb_FaxLocations.Size = new System.Drawing.Size(255, 102);
            this.gb_FaxLocations.TabIndex = 17;
            this.gb_FaxLocations.TabStop = false;
            this.gb_FaxLocations.Text = "Fax To Locations";
            // 
            // ckb_PatientLocation
            // 
            this.ckb_PatientLocation.AutoSize = true;
            this.ckb_PatientLocation.Location = new System.Drawing.Point(9, 52);
            this.ckb_PatientLocation.Name = "ckb_PatientLocation";
            this.ckb_PatientLocation.Size = new System.Drawing.Size(103, 17);
            this.ckb_PatientLocation.TabIndex = 1;
            this.ckb_PatientLocation.Text = "Patient Location";
            this.ckb_PatientLocation.UseVisualStyleBackColor = true;
            this.ckb_PatientLocation.CheckedChanged += new System.EventHandler(this.fax_Changed);
            // 
            // ckb_DrawLocation
            // 
            this.ckb_DrawLocation.AutoSize = true;
            this.ckb_DrawLocation.Location = new System.Drawing.Point(9, 29);
            this.ckb_DrawLocation.Name = "ckb_DrawLocation";
            this.ckb_DrawLocation.Size = new System.Drawing.Size(95, 17);
            this.ckb_DrawLocation.TabIndex = 0;
            this.ckb_DrawLocation.Text = "Draw Location";
            this.ckb_DrawLocation.UseVisualStyleBackColor = true;
            this.ckb_DrawLocation.CheckedChanged += new System.EventHandler(this.fax_Changed);
            // 
            // gb_FaxAttributes
            // 
            this.gb_FaxAttributes.Controls.Add(this.label19);
            this.gb_FaxAttributes.Controls.Add(this.dtp_Fax);
            this.gb_FaxAttributes.Controls.Add(this.rb_FaxCum);
            this.gb_FaxAttributes.Controls.Add(this.rb_FaxSample);
            this.gb_FaxAttributes.Controls.Add(this.ckb_FaxInterim);
            this.gb_FaxAttributes.Controls.Add(this.ckb_FaxFinal);
            this.gb_FaxAttributes.Controls.Add(this.ckb_FaxAuto);
            this.gb_FaxAttributes.Location = new System.Drawing.Point(300, 32);
            this.gb_FaxAttributes.Name = "gb_FaxAttributes";
            this.gb_FaxAttributes.Size = new System.Drawing.Size(643, 94);
            this.gb_FaxAttributes.TabIndex = 14;
            this.gb_FaxAttributes.TabStop = false;
            this.gb_FaxAttributes.Text = "Attributes";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(165, 23);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(162, 13);
            this.label19.TabIndex = 9;
            this.label19.Text = "For Samples collected on or after";
            // 
            // dtp_Fax
            // 
            this.dtp_Fax.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtp_Fax.Location = new System.Drawing.Point(333, 19);
            this.dtp_Fax.Name = "dtp_Fax";
            this.dtp_Fax.Size = new System.Drawing.Size(133, 20);
            this.dtp_Fax.TabIndex = 8;
            this.dtp_Fax.Value = new System.DateTime(2012, 1, 1, 0, 0, 0, 0);
            this.dtp_Fax.ValueChanged += new System.EventHandler(this.fax_Changed);
            // 
            // rb_FaxCum
            // 
            this.rb_FaxCum.AutoSize = true;
            this.rb_FaxCum.Location = new System.Drawing.Point(177, 64);
            this.rb_FaxCum.Name = "rb_FaxCum";
            this.rb_FaxCum.Size = new System.Drawing.Size(117, 17);
            this.rb_FaxCum.TabIndex = 5;
            this.rb_FaxCum.TabStop = true;
            this.rb_FaxCum.Text = "Cumulative Reports";
            this.rb_FaxCum.UseVisualStyleBackColor = true;
            this.rb_FaxCum.CheckedChanged += new System.EventHandler(this.fax_Changed);
            // 
            // rb_FaxSample
            // 
            this.rb_FaxSample.AutoSize = true;
            this.rb_FaxSample.Location = new System.Drawing.Point(177, 41);
            this.rb_FaxSample.Name = "rb_FaxSample";
            this.rb_FaxSample.Size = new System.Drawing.Size(100, 17);
            this.rb_FaxSample.TabIndex = 4;
            this.rb_FaxSample.TabStop = true;
            this.rb_FaxSample.Text = "Sample Reports";
            this.rb_FaxSample.UseVisualStyleBackColor = true;
            this.rb_FaxSample.CheckedChanged += new System.EventHandler(this.fax_Changed);
            // 
            // ckb_FaxInterim
            // 
            this.ckb_FaxInterim.AutoSize = true;
            this.ckb_FaxInterim.Location = new System.Drawing.Point(20, 65);
            this.ckb_FaxInterim.Name = "ckb_FaxInterim";
            this.ckb_FaxInterim.Size = new System.Drawing.Size(97, 17);
            this.ckb_FaxInterim.TabIndex = 3;
            this.ckb_FaxInterim.Text = "Interim Reports";
            this.ckb_FaxInterim.UseVisualStyleBackColor = true;
            this.ckb_FaxInterim.CheckedChanged += new System.EventHandler(this.fax_Changed);
            // 
            // ckb_FaxFinal
            // 
            this.ckb_FaxFinal.AutoSize = true;
            this.ckb_FaxFinal.Location = new System.Drawing.Point(20, 42);
            this.ckb_FaxFinal.Name = "ckb_FaxFinal";
            this.ckb_FaxFinal.Size = new System.Drawing.Size(88, 17);
            this.ckb_FaxFinal.TabIndex = 2;
            this.ckb_FaxFinal.Text = "Final Reports";
            this.ckb_FaxFinal.UseVisualStyleBackColor = true;
            this.ckb_FaxFinal.CheckedChanged += new System.EventHandler(this.fax_Changed);
            // 
            // ckb_FaxAuto
            // 
            this.ckb_FaxAuto.AutoSize = true;
            this.ckb_FaxAuto.Location = new System.Drawing.Point(20, 19);
            this.ckb_FaxAuto.Name = "ckb_FaxAuto";
            this.ckb_FaxAuto.Size = new System.Drawing.Size(83, 17);
            this.ckb_FaxAuto.TabIndex = 0;
            this.ckb_FaxAuto.Text = "Auto Report";
            this.ckb_FaxAuto.UseVisualStyleBackColor = true;
            this.ckb_FaxAuto.CheckedChanged += new System.EventHandler(this.fax_Changed);
            // 
            // gb_FaxPhysicians
            // 
            this.gb_FaxPhysicians.Controls.Add(this.ckb_CopyToPhysicians);
            this.gb_FaxPhysicians.Controls.Add(this.ckb_PrimaryPhysician);
            this.gb_FaxPhysicians.Controls.Add(this.ckb_OrderingPhysician);
            this.gb_FaxPhysicians.Location = new System.Drawing.Point(300, 132);
            this.gb_FaxPhysicians.Name = "gb_FaxPhysicians";
            this.gb_FaxPhysicians.Size = new System.Drawing.Size(252, 102);
            this.gb_FaxPhysicians.TabIndex = 12;
            this.gb_FaxPhysicians.TabStop = false;
            this.gb_FaxPhysicians.Text = "Fax to Physician";
            // 
            // ckb_CopyToPhysicians
            // 
            this.ckb_CopyToPhysicians.AutoSize = true;
            this.ckb_CopyToPhysicians.Location = new System.Drawing.Point(13, 75);
            this.ckb_CopyToPhysicians.Name = "ckb_CopyToPhysicians";
            this.ckb_CopyToPhysicians.Size = new System.Drawing.Size(119, 17);
            this.ckb_CopyToPhysicians.TabIndex = 2;
            this.ckb_CopyToPhysicians.Text = "Copy To Physicians";
            this.ckb_CopyToPhysicians.UseVisualStyleBackColor = true;
            this.ckb_CopyToPhysicians.CheckedChanged += new System.EventHandler(this.fax_Changed);
            // 
            // ckb_PrimaryPhysician
            // 
            this.ckb_PrimaryPhysician.AutoSize = true;
            this.ckb_PrimaryPhysician.Location = new System.Drawing.Point(13, 52);
            this.ckb_PrimaryPhysician.Name = "ckb_PrimaryPhysician";
            this.ckb_PrimaryPhysician.Size = new System.Drawing.Size(108, 17);
            this.ckb_PrimaryPhysician.TabIndex = 1;
            this.ckb_PrimaryPhysician.Text = "Primary Physician";
            this.ckb_PrimaryPhysician.UseVisualStyleBackColor = true;
            this.ckb_PrimaryPhysician.CheckedChanged += new System.EventHandler(this.fax_Changed);
            // 
            // ckb_OrderingPhysician
            // 
            this.ckb_OrderingPhysician.AutoSize = true;
            this.ckb_OrderingPhysician.Location = new System.Drawing.Point(13, 29);
            this.ckb_OrderingPhysician.Name = "ckb_OrderingPhysician";
            this.ckb_OrderingPhysician.Size = new System.Drawing.Size(114, 17);
            this.ckb_OrderingPhysician.TabIndex = 0;
            this.ckb_OrderingPhysician.Text = "Ordering Physician";
            this.ckb_OrderingPhysician.UseVisualStyleBackColor = true;
            this.ckb_OrderingPhysician.CheckedChanged += new System.EventHandler(this.fax_Changed);
            // 
            // fg_Fax
            // 
            this.fg_Fax.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_Fax.Location = new System.Drawing.Point(20, 44);
            this.fg_Fax.Name = "fg_Fax";
            this.fg_Fax.Rows.DefaultSize = 19;
            this.fg_Fax.Size = new System.Drawing.Size(261, 365);
            this.fg_Fax.TabIndex = 0;
            // 
            // tab_Host
            // 
            this.tab_Host.Controls.Add(this.gb_HostLocations);
            this.tab_Host.Controls.Add(this.gb_HostPhysicians);
            this.tab_Host.Controls.Add(this.gb_HostArrtibutes);
            this.tab_Host.Controls.Add(this.fg_Host);
            this.tab_Host.Location = new System.Drawing.Point(4, 22);
            this.tab_Host.Name = "tab_Host";
            this.tab_Host.Padding = new System.Windows.Forms.Padding(3);
            this.tab_Host.Size = new System.Drawing.Size(987, 637);
            this.tab_Host.TabIndex = 2;
            this.tab_Host.Text = "Hosts";
            this.tab_Host.UseVisualStyleBackColor = true;
            // 
            // gb_HostLocations
            // 
            this.gb_HostLocations.Controls.Add(this.fg_HostLocations);
            this.gb_HostLocations.Location = new System.Drawing.Point(640, 197);
            this.gb_HostLocations.Name = "gb_HostLocations";
            this.gb_HostLocations.Size = new System.Drawing.Size(287, 379);
            this.gb_HostLocations.TabIndex = 15;
            this.gb_HostLocations.TabStop = false;
            this.gb_HostLocations.Text = "Locations";
            // 
            // fg_HostLocations
            // 
            this.fg_HostLocations.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_HostLocations.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.fg_HostLocations.Location = new System.Drawing.Point(6, 30);
            this.fg_HostLocations.Name = "fg_HostLocations";
            this.fg_HostLocations.Rows.DefaultSize = 19;
            this.fg_HostLocations.Size = new System.Drawing.Size(275, 332);
            this.fg_HostLocations.TabIndex = 0;
            // 
            // gb_HostPhysicians
            // 
            this.gb_HostPhysicians.Controls.Add(this.fg_HostPhysicians);
            this.gb_HostPhysicians.Location = new System.Drawing.Point(316, 197);
            this.gb_HostPhysicians.Name = "gb_HostPhysicians";
            this.gb_HostPhysicians.Size = new System.Drawing.Size(281, 379);
            this.gb_HostPhysicians.TabIndex = 14;
            this.gb_HostPhysicians.TabStop = false;
            this.gb_HostPhysicians.Text = "Physicians";
            // 
            // fg_HostPhysicians
            // 
            this.fg_HostPhysicians.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_HostPhysicians.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.fg_HostPhysicians.Location = new System.Drawing.Point(6, 30);
            this.fg_HostPhysicians.Name = "fg_HostPhysicians";
            this.fg_HostPhysicians.Rows.DefaultSize = 19;
            this.fg_HostPhysicians.Size = new System.Drawing.Size(225, 332);
            this.fg_HostPhysicians.TabIndex = 0;
            // 
            // gb_HostArrtibutes
            // 
            this.gb_HostArrtibutes.Controls.Add(this.cb_hosts);
            this.gb_HostArrtibutes.Controls.Add(this.pb_Host);
            this.gb_HostArrtibutes.Controls.Add(this.ckb_ToOrderOnly);
            this.gb_HostArrtibutes.Controls.Add(this.btn_RemoveHost);
            this.gb_HostArrtibutes.Controls.Add(this.label10);
            this.gb_HostArrtibutes.Controls.Add(this.dtp_Host);
            this.gb_HostArrtibutes.Controls.Add(this.ckb_HostInterim);
            this.gb_HostArrtibutes.Controls.Add(this.ckb_HostFinal);
            this.gb_HostArrtibutes.Controls.Add(this.ckb_HostAll);
            this.gb_HostArrtibutes.Controls.Add(this.ckb_HostAuto);
            this.gb_HostArrtibutes.Location = new System.Drawing.Point(316, 21);
            this.gb_HostArrtibutes.Name = "gb_HostArrtibutes";
            this.gb_HostArrtibutes.Size = new System.Drawing.Size(548, 151);
            this.gb_HostArrtibutes.TabIndex = 13;
            this.gb_HostArrtibutes.TabStop = false;
            this.gb_HostArrtibutes.Text = "Attributes";
            // 
            // pb_Host
            // 
            this.pb_Host.Location = new System.Drawing.Point(20, 122);
            this.pb_Host.Name = "pb_Host";
            this.pb_Host.Size = new System.Drawing.Size(372, 23);
            this.pb_Host.TabIndex = 12;
            // 
            // ckb_ToOrderOnly
            // 
            this.ckb_ToOrderOnly.AutoSize = true;
            this.ckb_ToOrderOnly.Location = new System.Drawing.Point(202, 42);
            this.ckb_ToOrderOnly.Name = "ckb_ToOrderOnly";
            this.ckb_ToOrderOnly.Size = new System.Drawing.Size(259, 17);
            this.ckb_ToOrderOnly.TabIndex = 11;
            this.ckb_ToOrderOnly.Text = "Send result only for Order received from this Host:";
            this.ckb_ToOrderOnly.UseVisualStyleBackColor = true;
            // 
            // btn_RemoveHost
            // 
            this.btn_RemoveHost.Location = new System.Drawing.Point(425, 111);
            this.btn_RemoveHost.Name = "btn_RemoveHost";
            this.btn_RemoveHost.Size = new System.Drawing.Size(75, 23);
            this.btn_RemoveHost.TabIndex = 10;
            this.btn_RemoveHost.Text = "Remove";
            this.btn_RemoveHost.UseVisualStyleBackColor = true;
            this.btn_RemoveHost.Click += new System.EventHandler(this.btn_RemoveHost_Click);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(199, 20);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(162, 13);
            this.label10.TabIndex = 9;
            this.label10.Text = "For Samples collected on or after";
            // 
            // dtp_Host
            // 
            this.dtp_Host.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtp_Host.Location = new System.Drawing.Point(367, 14);
            this.dtp_Host.Name = "dtp_Host";
            this.dtp_Host.Size = new System.Drawing.Size(133, 20);
            this.dtp_Host.TabIndex = 8;
            this.dtp_Host.Value = new System.DateTime(2014, 5, 7, 0, 0, 0, 0);
            this.dtp_Host.ValueChanged += new System.EventHandler(this.CheckedChanged);
            // 
            // ckb_HostInterim
            // 
            this.ckb_HostInterim.AutoSize = true;
            this.ckb_HostInterim.Location = new System.Drawing.Point(20, 88);
            this.ckb_HostInterim.Name = "ckb_HostInterim";
            this.ckb_HostInterim.Size = new System.Drawing.Size(91, 17);
            this.ckb_HostInterim.TabIndex = 3;
            this.ckb_HostInterim.Text = "Intrim Reports";
            this.ckb_HostInterim.UseVisualStyleBackColor = true;
            this.ckb_HostInterim.CheckedChanged += new System.EventHandler(this.CheckedChanged);
            // 
            // ckb_HostFinal
            // 
            this.ckb_HostFinal.AutoSize = true;
            this.ckb_HostFinal.Location = new System.Drawing.Point(20, 65);
            this.ckb_HostFinal.Name = "ckb_HostFinal";
            this.ckb_HostFinal.Size = new System.Drawing.Size(88, 17);
            this.ckb_HostFinal.TabIndex = 2;
            this.ckb_HostFinal.Text = "Final Reports";
            this.ckb_HostFinal.UseVisualStyleBackColor = true;
            this.ckb_HostFinal.CheckedChanged += new System.EventHandler(this.CheckedChanged);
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
            this.ckb_HostAll.CheckedChanged += new System.EventHandler(this.CheckedChanged);
            // 
            // ckb_HostAuto
            // 
            this.ckb_HostAuto.AutoSize = true;
            this.ckb_HostAuto.Location = new System.Drawing.Point(20, 19);
            this.ckb_HostAuto.Name = "ckb_HostAuto";
            this.ckb_HostAuto.Size = new System.Drawing.Size(83, 17);
            this.ckb_HostAuto.TabIndex = 0;
            this.ckb_HostAuto.Text = "Auto Report";
            this.ckb_HostAuto.UseVisualStyleBackColor = true;
            this.ckb_HostAuto.CheckedChanged += new System.EventHandler(this.CheckedChanged);
            // 
            // fg_Host
            // 
            this.fg_Host.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_Host.Location = new System.Drawing.Point(15, 43);
            this.fg_Host.Name = "fg_Host";
            this.fg_Host.Rows.DefaultSize = 19;
            this.fg_Host.Size = new System.Drawing.Size(240, 275);
            this.fg_Host.TabIndex = 0;
            // 
            // tab_email
            // 
            this.tab_email.Controls.Add(this.groupBox1);
            this.tab_email.Controls.Add(this.gb_emailLocations);
            this.tab_email.Controls.Add(this.gb_emailPhysicians);
            this.tab_email.Controls.Add(this.gb_EmailAttributes);
            this.tab_email.Location = new System.Drawing.Point(4, 22);
            this.tab_email.Name = "tab_email";
            this.tab_email.Padding = new System.Windows.Forms.Padding(3);
            this.tab_email.Size = new System.Drawing.Size(987, 637);
            this.tab_email.TabIndex = 4;
            this.tab_email.Text = "E-Mail";
            this.tab_email.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.label18);
            this.groupBox1.Controls.Add(this.tb_eMailAddress);
            this.groupBox1.Controls.Add(this.label17);
            this.groupBox1.Controls.Add(this.btn_TestEmail);
            this.groupBox1.Controls.Add(this.tb_eMailName);
            this.groupBox1.Controls.Add(this.tb_password);
            this.groupBox1.Controls.Add(this.tb_username);
            this.groupBox1.Controls.Add(this.tb_ServerPort);
            this.groupBox1.Controls.Add(this.ckb_SSL);
            this.groupBox1.Controls.Add(this.label15);
            this.groupBox1.Controls.Add(this.label14);
            this.groupBox1.Controls.Add(this.label13);
            this.groupBox1.Controls.Add(this.label12);
            this.groupBox1.Controls.Add(this.tb_SMTPServer);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Location = new System.Drawing.Point(11, 25);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(447, 417);
            this.groupBox1.TabIndex = 25;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "eMail Server Settings";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(56, 42);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(35, 13);
            this.label8.TabIndex = 22;
            this.label8.Text = "Name";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label18.Location = new System.Drawing.Point(21, 118);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(111, 13);
            this.label18.TabIndex = 15;
            this.label18.Text = "Server Information";
            // 
            // tb_eMailAddress
            // 
            this.tb_eMailAddress.Location = new System.Drawing.Point(97, 65);
            this.tb_eMailAddress.Name = "tb_eMailAddress";
            this.tb_eMailAddress.Size = new System.Drawing.Size(247, 20);
            this.tb_eMailAddress.TabIndex = 15;
            this.tb_eMailAddress.TextChanged += new System.EventHandler(this.tb_TextChanged);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(19, 67);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(72, 13);
            this.label17.TabIndex = 13;
            this.label17.Text = "eMail address";
            // 
            // btn_TestEmail
            // 
            this.btn_TestEmail.Location = new System.Drawing.Point(88, 344);
            this.btn_TestEmail.Name = "btn_TestEmail";
            this.btn_TestEmail.Size = new System.Drawing.Size(107, 23);
            this.btn_TestEmail.TabIndex = 21;
            this.btn_TestEmail.Text = "Test Settings";
            this.btn_TestEmail.UseVisualStyleBackColor = true;
            this.btn_TestEmail.Click += new System.EventHandler(this.btn_TestEmail_Click);
            // 
            // tb_eMailName
            // 
            this.tb_eMailName.Location = new System.Drawing.Point(97, 39);
            this.tb_eMailName.Name = "tb_eMailName";
            this.tb_eMailName.Size = new System.Drawing.Size(248, 20);
            this.tb_eMailName.TabIndex = 14;
            // 
            // tb_password
            // 
            this.tb_password.Location = new System.Drawing.Point(88, 279);
            this.tb_password.Name = "tb_password";
            this.tb_password.PasswordChar = '*';
            this.tb_password.Size = new System.Drawing.Size(133, 20);
            this.tb_password.TabIndex = 20;
            this.tb_password.TextChanged += new System.EventHandler(this.tb_TextChanged);
            // 
            // tb_username
            // 
            this.tb_username.Location = new System.Drawing.Point(88, 253);
            this.tb_username.Name = "tb_username";
            this.tb_username.Size = new System.Drawing.Size(220, 20);
            this.tb_username.TabIndex = 19;
            this.tb_username.TextChanged += new System.EventHandler(this.tb_TextChanged);
            // 
            // tb_ServerPort
            // 
            this.tb_ServerPort.Location = new System.Drawing.Point(127, 164);
            this.tb_ServerPort.Name = "tb_ServerPort";
            this.tb_ServerPort.Size = new System.Drawing.Size(77, 20);
            this.tb_ServerPort.TabIndex = 17;
            this.tb_ServerPort.TextChanged += new System.EventHandler(this.tb_TextChanged);
            // 
            // ckb_SSL
            // 
            this.ckb_SSL.AutoSize = true;
            this.ckb_SSL.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ckb_SSL.Location = new System.Drawing.Point(47, 190);
            this.ckb_SSL.Name = "ckb_SSL";
            this.ckb_SSL.Size = new System.Drawing.Size(121, 17);
            this.ckb_SSL.TabIndex = 18;
            this.ckb_SSL.Text = "Use SSL Encryption";
            this.ckb_SSL.UseVisualStyleBackColor = true;
            this.ckb_SSL.CheckedChanged += new System.EventHandler(this.CheckedChanged);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(61, 167);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(60, 13);
            this.label15.TabIndex = 5;
            this.label15.Text = "Server Port";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(29, 282);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(53, 13);
            this.label14.TabIndex = 4;
            this.label14.Text = "Password";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(22, 256);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(60, 13);
            this.label13.TabIndex = 3;
            this.label13.Text = "User Name";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.Location = new System.Drawing.Point(21, 224);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(105, 13);
            this.label12.TabIndex = 2;
            this.label12.Text = "Login Information";
            // 
            // tb_SMTPServer
            // 
            this.tb_SMTPServer.Location = new System.Drawing.Point(127, 138);
            this.tb_SMTPServer.Name = "tb_SMTPServer";
            this.tb_SMTPServer.Size = new System.Drawing.Size(267, 20);
            this.tb_SMTPServer.TabIndex = 16;
            this.tb_SMTPServer.TextChanged += new System.EventHandler(this.tb_TextChanged);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(21, 141);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(99, 13);
            this.label11.TabIndex = 0;
            this.label11.Text = "Mail Server (SMTP)";
            // 
            // gb_emailLocations
            // 
            this.gb_emailLocations.Controls.Add(this.ckb_emailPatientLocation);
            this.gb_emailLocations.Controls.Add(this.ckb_emailDrawLocation);
            this.gb_emailLocations.Location = new System.Drawing.Point(812, 200);
            this.gb_emailLocations.Name = "gb_emailLocations";
            this.gb_emailLocations.Size = new System.Drawing.Size(169, 123);
            this.gb_emailLocations.TabIndex = 24;
            this.gb_emailLocations.TabStop = false;
            this.gb_emailLocations.Text = "Email To Locations";
            // 
            // ckb_emailPatientLocation
            // 
            this.ckb_emailPatientLocation.AutoSize = true;
            this.ckb_emailPatientLocation.Location = new System.Drawing.Point(9, 52);
            this.ckb_emailPatientLocation.Name = "ckb_emailPatientLocation";
            this.ckb_emailPatientLocation.Size = new System.Drawing.Size(103, 17);
            this.ckb_emailPatientLocation.TabIndex = 1;
            this.ckb_emailPatientLocation.Text = "Patient Location";
            this.ckb_emailPatientLocation.UseVisualStyleBackColor = true;
            this.ckb_emailPatientLocation.CheckedChanged += new System.EventHandler(this.CheckedChanged);
            // 
            // ckb_emailDrawLocation
            // 
            this.ckb_emailDrawLocation.AutoSize = true;
            this.ckb_emailDrawLocation.Location = new System.Drawing.Point(9, 29);
            this.ckb_emailDrawLocation.Name = "ckb_emailDrawLocation";
            this.ckb_emailDrawLocation.Size = new System.Drawing.Size(95, 17);
            this.ckb_emailDrawLocation.TabIndex = 0;
            this.ckb_emailDrawLocation.Text = "Draw Location";
            this.ckb_emailDrawLocation.UseVisualStyleBackColor = true;
            this.ckb_emailDrawLocation.CheckedChanged += new System.EventHandler(this.CheckedChanged);
            // 
            // gb_emailPhysicians
            // 
            this.gb_emailPhysicians.Controls.Add(this.ckb_emailCopyTo);
            this.gb_emailPhysicians.Controls.Add(this.ckb_emailPrimaryPhysician);
            this.gb_emailPhysicians.Controls.Add(this.ckb_emailOrderingPhysician);
            this.gb_emailPhysicians.Location = new System.Drawing.Point(477, 200);
            this.gb_emailPhysicians.Name = "gb_emailPhysicians";
            this.gb_emailPhysicians.Size = new System.Drawing.Size(199, 123);
            this.gb_emailPhysicians.TabIndex = 23;
            this.gb_emailPhysicians.TabStop = false;
            this.gb_emailPhysicians.Text = "Email to Physician";
            // 
            // ckb_emailCopyTo
            // 
            this.ckb_emailCopyTo.AutoSize = true;
            this.ckb_emailCopyTo.Location = new System.Drawing.Point(13, 75);
            this.ckb_emailCopyTo.Name = "ckb_emailCopyTo";
            this.ckb_emailCopyTo.Size = new System.Drawing.Size(119, 17);
            this.ckb_emailCopyTo.TabIndex = 2;
            this.ckb_emailCopyTo.Text = "Copy To Physicians";
            this.ckb_emailCopyTo.UseVisualStyleBackColor = true;
            this.ckb_emailCopyTo.CheckedChanged += new System.EventHandler(this.CheckedChanged);
            // 
            // ckb_emailPrimaryPhysician
            // 
            this.ckb_emailPrimaryPhysician.AutoSize = true;
            this.ckb_emailPrimaryPhysician.Location = new System.Drawing.Point(13, 52);
            this.ckb_emailPrimaryPhysician.Name = "ckb_emailPrimaryPhysician";
            this.ckb_emailPrimaryPhysician.Size = new System.Drawing.Size(108, 17);
            this.ckb_emailPrimaryPhysician.TabIndex = 1;
            this.ckb_emailPrimaryPhysician.Text = "Primary Physician";
            this.ckb_emailPrimaryPhysician.UseVisualStyleBackColor = true;
            this.ckb_emailPrimaryPhysician.CheckedChanged += new System.EventHandler(this.CheckedChanged);
            // 
            // ckb_emailOrderingPhysician
            // 
            this.ckb_emailOrderingPhysician.AutoSize = true;
            this.ckb_emailOrderingPhysician.Location = new System.Drawing.Point(13, 29);
            this.ckb_emailOrderingPhysician.Name = "ckb_emailOrderingPhysician";
            this.ckb_emailOrderingPhysician.Size = new System.Drawing.Size(114, 17);
            this.ckb_emailOrderingPhysician.TabIndex = 0;
            this.ckb_emailOrderingPhysician.Text = "Ordering Physician";
            this.ckb_emailOrderingPhysician.UseVisualStyleBackColor = true;
            this.ckb_emailOrderingPhysician.CheckedChanged += new System.EventHandler(this.CheckedChanged);
            // 
            // gb_EmailAttributes
            // 
            this.gb_EmailAttributes.Controls.Add(this.pb_Email);
            this.gb_EmailAttributes.Controls.Add(this.rb_emailCum);
            this.gb_EmailAttributes.Controls.Add(this.rb_emailSample);
            this.gb_EmailAttributes.Controls.Add(this.label7);
            this.gb_EmailAttributes.Controls.Add(this.dtp_email);
            this.gb_EmailAttributes.Controls.Add(this.ckb_emailIntrim);
            this.gb_EmailAttributes.Controls.Add(this.ckb_emailFinal);
            this.gb_EmailAttributes.Controls.Add(this.ckb_emailAuto);
            this.gb_EmailAttributes.Location = new System.Drawing.Point(477, 33);
            this.gb_EmailAttributes.Name = "gb_EmailAttributes";
            this.gb_EmailAttributes.Size = new System.Drawing.Size(504, 161);
            this.gb_EmailAttributes.TabIndex = 22;
            this.gb_EmailAttributes.TabStop = false;
            this.gb_EmailAttributes.Text = "Attributes";
            // 
            // pb_Email
            // 
            this.pb_Email.Location = new System.Drawing.Point(13, 123);
            this.pb_Email.Name = "pb_Email";
            this.pb_Email.Size = new System.Drawing.Size(485, 23);
            this.pb_Email.TabIndex = 12;
            // 
            // rb_emailCum
            // 
            this.rb_emailCum.AutoSize = true;
            this.rb_emailCum.Location = new System.Drawing.Point(232, 87);
            this.rb_emailCum.Name = "rb_emailCum";
            this.rb_emailCum.Size = new System.Drawing.Size(117, 17);
            this.rb_emailCum.TabIndex = 11;
            this.rb_emailCum.TabStop = true;
            this.rb_emailCum.Text = "Cumulative Reports";
            this.rb_emailCum.UseVisualStyleBackColor = true;
            this.rb_emailCum.CheckedChanged += new System.EventHandler(this.CheckedChanged);
            // 
            // rb_emailSample
            // 
            this.rb_emailSample.AutoSize = true;
            this.rb_emailSample.Location = new System.Drawing.Point(232, 64);
            this.rb_emailSample.Name = "rb_emailSample";
            this.rb_emailSample.Size = new System.Drawing.Size(100, 17);
            this.rb_emailSample.TabIndex = 10;
            this.rb_emailSample.TabStop = true;
            this.rb_emailSample.Text = "Sample Reports";
            this.rb_emailSample.UseVisualStyleBackColor = true;
            this.rb_emailSample.CheckedChanged += new System.EventHandler(this.CheckedChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(144, 16);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(162, 13);
            this.label7.TabIndex = 9;
            this.label7.Text = "For Samples collected on or after";
            // 
            // dtp_email
            // 
            this.dtp_email.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtp_email.Location = new System.Drawing.Point(312, 10);
            this.dtp_email.Name = "dtp_email";
            this.dtp_email.Size = new System.Drawing.Size(133, 20);
            this.dtp_email.TabIndex = 8;
            this.dtp_email.Value = new System.DateTime(2014, 5, 7, 0, 0, 0, 0);
            this.dtp_email.ValueChanged += new System.EventHandler(this.CheckedChanged);
            // 
            // ckb_emailIntrim
            // 
            this.ckb_emailIntrim.AutoSize = true;
            this.ckb_emailIntrim.Location = new System.Drawing.Point(20, 88);
            this.ckb_emailIntrim.Name = "ckb_emailIntrim";
            this.ckb_emailIntrim.Size = new System.Drawing.Size(91, 17);
            this.ckb_emailIntrim.TabIndex = 3;
            this.ckb_emailIntrim.Text = "Intrim Reports";
            this.ckb_emailIntrim.UseVisualStyleBackColor = true;
            this.ckb_emailIntrim.CheckedChanged += new System.EventHandler(this.CheckedChanged);
            // 
            // ckb_emailFinal
            // 
            this.ckb_emailFinal.AutoSize = true;
            this.ckb_emailFinal.Location = new System.Drawing.Point(20, 65);
            this.ckb_emailFinal.Name = "ckb_emailFinal";
            this.ckb_emailFinal.Size = new System.Drawing.Size(88, 17);
            this.ckb_emailFinal.TabIndex = 2;
            this.ckb_emailFinal.Text = "Final Reports";
            this.ckb_emailFinal.UseVisualStyleBackColor = true;
            this.ckb_emailFinal.CheckedChanged += new System.EventHandler(this.CheckedChanged);
            // 
            // ckb_emailAuto
            // 
            this.ckb_emailAuto.AutoSize = true;
            this.ckb_emailAuto.Location = new System.Drawing.Point(20, 19);
            this.ckb_emailAuto.Name = "ckb_emailAuto";
            this.ckb_emailAuto.Size = new System.Drawing.Size(83, 17);
            this.ckb_emailAuto.TabIndex = 0;
            this.ckb_emailAuto.Text = "Auto Report";
            this.ckb_emailAuto.UseVisualStyleBackColor = true;
            this.ckb_emailAuto.CheckedChanged += new System.EventHandler(this.CheckedChanged);
            // 
            // tab_xPortal
            // 
            this.tab_xPortal.Controls.Add(this.tctrl_Client);
            this.tab_xPortal.Controls.Add(this.btn_NewClient);
            this.tab_xPortal.Controls.Add(this.fg_xPortalClient);
            this.tab_xPortal.Location = new System.Drawing.Point(4, 22);
            this.tab_xPortal.Name = "tab_xPortal";
            this.tab_xPortal.Padding = new System.Windows.Forms.Padding(3);
            this.tab_xPortal.Size = new System.Drawing.Size(987, 637);
            this.tab_xPortal.TabIndex = 5;
            this.tab_xPortal.Text = "xPortal";
            this.tab_xPortal.UseVisualStyleBackColor = true;
            // 
            // tctrl_Client
            // 
            this.tctrl_Client.Controls.Add(this.tab_ClientInfo);
            this.tctrl_Client.Controls.Add(this.tab_TestSelection);
            this.tctrl_Client.Controls.Add(this.tab_Attributes);
            this.tctrl_Client.Location = new System.Drawing.Point(335, 46);
            this.tctrl_Client.Name = "tctrl_Client";
            this.tctrl_Client.SelectedIndex = 0;
            this.tctrl_Client.Size = new System.Drawing.Size(646, 542);
            this.tctrl_Client.TabIndex = 3;
            this.tctrl_Client.Deselecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tctrl_Client_Deselecting);
            // 
            // tab_ClientInfo
            // 
            this.tab_ClientInfo.Controls.Add(this.gb_ClientDetail);
            this.tab_ClientInfo.Location = new System.Drawing.Point(4, 22);
            this.tab_ClientInfo.Name = "tab_ClientInfo";
            this.tab_ClientInfo.Padding = new System.Windows.Forms.Padding(3);
            this.tab_ClientInfo.Size = new System.Drawing.Size(638, 516);
            this.tab_ClientInfo.TabIndex = 0;
            this.tab_ClientInfo.Text = "Client Information";
            this.tab_ClientInfo.UseVisualStyleBackColor = true;
            // 
            // gb_ClientDetail
            // 
            this.gb_ClientDetail.Controls.Add(this.btn_WebPortal);
            this.gb_ClientDetail.Controls.Add(this.btn_CreateInstall);
            this.gb_ClientDetail.Controls.Add(this.tb_ClientUID);
            this.gb_ClientDetail.Controls.Add(this.label47);
            this.gb_ClientDetail.Controls.Add(this.tb_ClientId);
            this.gb_ClientDetail.Controls.Add(this.label37);
            this.gb_ClientDetail.Controls.Add(this.mcb_ClientPhysician);
            this.gb_ClientDetail.Controls.Add(this.btn_ClientSave);
            this.gb_ClientDetail.Controls.Add(this.tb_LicenseKey);
            this.gb_ClientDetail.Controls.Add(this.label26);
            this.gb_ClientDetail.Controls.Add(this.btn_PurchaseLicense);
            this.gb_ClientDetail.Controls.Add(this.label25);
            this.gb_ClientDetail.Controls.Add(this.mtb_ClientZip);
            this.gb_ClientDetail.Controls.Add(this.tb_ClientState);
            this.gb_ClientDetail.Controls.Add(this.tb_ClientCity);
            this.gb_ClientDetail.Controls.Add(this.tb_ClientAddr2);
            this.gb_ClientDetail.Controls.Add(this.tb_ClientAddr1);
            this.gb_ClientDetail.Controls.Add(this.tb_ClientName);
            this.gb_ClientDetail.Controls.Add(this.label24);
            this.gb_ClientDetail.Controls.Add(this.label23);
            this.gb_ClientDetail.Controls.Add(this.label22);
            this.gb_ClientDetail.Controls.Add(this.label21);
            this.gb_ClientDetail.Controls.Add(this.label20);
            this.gb_ClientDetail.Controls.Add(this.label16);
            this.gb_ClientDetail.Location = new System.Drawing.Point(6, 18);
            this.gb_ClientDetail.Name = "gb_ClientDetail";
            this.gb_ClientDetail.Size = new System.Drawing.Size(601, 479);
            this.gb_ClientDetail.TabIndex = 1;
            this.gb_ClientDetail.TabStop = false;
            // 
            // btn_WebPortal
            // 
            this.btn_WebPortal.Location = new System.Drawing.Point(204, 410);
            this.btn_WebPortal.Name = "btn_WebPortal";
            this.btn_WebPortal.Size = new System.Drawing.Size(166, 23);
            this.btn_WebPortal.TabIndex = 23;
            this.btn_WebPortal.Text = "Initialize-Update WebPortal";
            this.btn_WebPortal.UseVisualStyleBackColor = true;
            this.btn_WebPortal.Visible = false;
            this.btn_WebPortal.Click += new System.EventHandler(this.btn_WebPortal_Click);
            // 
            // btn_CreateInstall
            // 
            this.btn_CreateInstall.Location = new System.Drawing.Point(6, 410);
            this.btn_CreateInstall.Name = "btn_CreateInstall";
            this.btn_CreateInstall.Size = new System.Drawing.Size(146, 23);
            this.btn_CreateInstall.TabIndex = 22;
            this.btn_CreateInstall.Text = "Create xPortal Installation";
            this.btn_CreateInstall.UseVisualStyleBackColor = true;
            this.btn_CreateInstall.Visible = false;
            this.btn_CreateInstall.Click += new System.EventHandler(this.btn_CreateInstall_Click);
            // 
            // tb_ClientUID
            // 
            this.tb_ClientUID.Location = new System.Drawing.Point(124, 276);
            this.tb_ClientUID.Name = "tb_ClientUID";
            this.tb_ClientUID.Size = new System.Drawing.Size(329, 20);
            this.tb_ClientUID.TabIndex = 21;
            this.tb_ClientUID.Tag = "Client_UID";
            // 
            // label47
            // 
            this.label47.AutoSize = true;
            this.label47.Location = new System.Drawing.Point(57, 279);
            this.label47.Name = "label47";
            this.label47.Size = new System.Drawing.Size(58, 13);
            this.label47.TabIndex = 20;
            this.label47.Text = "Client UID:";
            // 
            // tb_ClientId
            // 
            this.tb_ClientId.Location = new System.Drawing.Point(121, 32);
            this.tb_ClientId.MaxLength = 3;
            this.tb_ClientId.Name = "tb_ClientId";
            this.tb_ClientId.Size = new System.Drawing.Size(58, 20);
            this.tb_ClientId.TabIndex = 0;
            this.tb_ClientId.Tag = "ClientId";
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Location = new System.Drawing.Point(65, 35);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(50, 13);
            this.label37.TabIndex = 19;
            this.label37.Text = "Client ID:";
            // 
            // mcb_ClientPhysician
            // 
            this.mcb_ClientPhysician.AutoComplete = false;
            this.mcb_ClientPhysician.AutoDropdown = false;
            this.mcb_ClientPhysician.BackColorEven = System.Drawing.Color.White;
            this.mcb_ClientPhysician.BackColorOdd = System.Drawing.Color.White;
            this.mcb_ClientPhysician.ColumnNames = "";
            this.mcb_ClientPhysician.ColumnWidthDefault = 75;
            this.mcb_ClientPhysician.ColumnWidths = "";
            this.mcb_ClientPhysician.DisplayMember = "Physician";
            this.mcb_ClientPhysician.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.mcb_ClientPhysician.FormattingEnabled = true;
            this.mcb_ClientPhysician.LinkedColumnIndex = 0;
            this.mcb_ClientPhysician.LinkedTextBox = null;
            this.mcb_ClientPhysician.Location = new System.Drawing.Point(124, 205);
            this.mcb_ClientPhysician.Name = "mcb_ClientPhysician";
            this.mcb_ClientPhysician.Size = new System.Drawing.Size(219, 21);
            this.mcb_ClientPhysician.TabIndex = 7;
            this.mcb_ClientPhysician.Tag = "Physician";
            this.mcb_ClientPhysician.ValueMember = "Physician";
            // 
            // btn_ClientSave
            // 
            this.btn_ClientSave.Location = new System.Drawing.Point(520, 410);
            this.btn_ClientSave.Name = "btn_ClientSave";
            this.btn_ClientSave.Size = new System.Drawing.Size(75, 23);
            this.btn_ClientSave.TabIndex = 9;
            this.btn_ClientSave.Text = "Save";
            this.btn_ClientSave.UseVisualStyleBackColor = true;
            this.btn_ClientSave.Click += new System.EventHandler(this.btn_ClientSave_Click);
            // 
            // tb_LicenseKey
            // 
            this.tb_LicenseKey.Location = new System.Drawing.Point(124, 241);
            this.tb_LicenseKey.MaxLength = 40;
            this.tb_LicenseKey.Name = "tb_LicenseKey";
            this.tb_LicenseKey.Size = new System.Drawing.Size(219, 20);
            this.tb_LicenseKey.TabIndex = 8;
            this.tb_LicenseKey.Tag = "License Key";
            this.tb_LicenseKey.Validating += new System.ComponentModel.CancelEventHandler(this.tb_LicenseKey_Validating);
            this.tb_LicenseKey.Validated += new System.EventHandler(this.tb_LicenseKey_Validated);
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(53, 244);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(65, 13);
            this.label26.TabIndex = 15;
            this.label26.Text = "License Key";
            // 
            // btn_PurchaseLicense
            // 
            this.btn_PurchaseLicense.Location = new System.Drawing.Point(467, 35);
            this.btn_PurchaseLicense.Name = "btn_PurchaseLicense";
            this.btn_PurchaseLicense.Size = new System.Drawing.Size(115, 23);
            this.btn_PurchaseLicense.TabIndex = 10;
            this.btn_PurchaseLicense.Text = "Purchase License";
            this.btn_PurchaseLicense.UseVisualStyleBackColor = true;
            this.btn_PurchaseLicense.Visible = false;
            this.btn_PurchaseLicense.Click += new System.EventHandler(this.btn_PurchaseLicense_Click);
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(66, 208);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(52, 13);
            this.label25.TabIndex = 13;
            this.label25.Text = "Physician";
            // 
            // mtb_ClientZip
            // 
            this.mtb_ClientZip.Location = new System.Drawing.Point(243, 166);
            this.mtb_ClientZip.Mask = "00000-9999";
            this.mtb_ClientZip.Name = "mtb_ClientZip";
            this.mtb_ClientZip.Size = new System.Drawing.Size(72, 20);
            this.mtb_ClientZip.TabIndex = 6;
            this.mtb_ClientZip.Tag = "Zip";
            // 
            // tb_ClientState
            // 
            this.tb_ClientState.Location = new System.Drawing.Point(124, 166);
            this.tb_ClientState.MaxLength = 2;
            this.tb_ClientState.Name = "tb_ClientState";
            this.tb_ClientState.Size = new System.Drawing.Size(48, 20);
            this.tb_ClientState.TabIndex = 5;
            this.tb_ClientState.Tag = "State";
            // 
            // tb_ClientCity
            // 
            this.tb_ClientCity.Location = new System.Drawing.Point(121, 136);
            this.tb_ClientCity.MaxLength = 40;
            this.tb_ClientCity.Name = "tb_ClientCity";
            this.tb_ClientCity.Size = new System.Drawing.Size(207, 20);
            this.tb_ClientCity.TabIndex = 4;
            this.tb_ClientCity.Tag = "City";
            // 
            // tb_ClientAddr2
            // 
            this.tb_ClientAddr2.Location = new System.Drawing.Point(121, 110);
            this.tb_ClientAddr2.MaxLength = 60;
            this.tb_ClientAddr2.Name = "tb_ClientAddr2";
            this.tb_ClientAddr2.Size = new System.Drawing.Size(297, 20);
            this.tb_ClientAddr2.TabIndex = 3;
            // 
            // tb_ClientAddr1
            // 
            this.tb_ClientAddr1.Location = new System.Drawing.Point(121, 84);
            this.tb_ClientAddr1.MaxLength = 60;
            this.tb_ClientAddr1.Name = "tb_ClientAddr1";
            this.tb_ClientAddr1.Size = new System.Drawing.Size(297, 20);
            this.tb_ClientAddr1.TabIndex = 2;
            this.tb_ClientAddr1.Tag = "Address";
            // 
            // tb_ClientName
            // 
            this.tb_ClientName.Location = new System.Drawing.Point(121, 58);
            this.tb_ClientName.MaxLength = 100;
            this.tb_ClientName.Name = "tb_ClientName";
            this.tb_ClientName.Size = new System.Drawing.Size(297, 20);
            this.tb_ClientName.TabIndex = 1;
            this.tb_ClientName.Tag = "Client Name";
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(212, 169);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(25, 13);
            this.label24.TabIndex = 5;
            this.label24.Text = "Zip:";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(83, 169);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(35, 13);
            this.label23.TabIndex = 4;
            this.label23.Text = "State:";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(88, 139);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(27, 13);
            this.label22.TabIndex = 3;
            this.label22.Text = "City:";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(61, 113);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(54, 13);
            this.label21.TabIndex = 2;
            this.label21.Text = "Address2:";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(67, 87);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(48, 13);
            this.label20.TabIndex = 1;
            this.label20.Text = "Address:";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(48, 61);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(67, 13);
            this.label16.TabIndex = 0;
            this.label16.Text = "Client Name:";
            // 
            // tab_TestSelection
            // 
            this.tab_TestSelection.Controls.Add(this.tb_TestName);
            this.tab_TestSelection.Controls.Add(this.tb_currentTest);
            this.tab_TestSelection.Controls.Add(this.lbl_Warning);
            this.tab_TestSelection.Controls.Add(this.lbl_instruction);
            this.tab_TestSelection.Controls.Add(this.lb_Tests);
            this.tab_TestSelection.Controls.Add(this.fg_Request);
            this.tab_TestSelection.Location = new System.Drawing.Point(4, 22);
            this.tab_TestSelection.Name = "tab_TestSelection";
            this.tab_TestSelection.Padding = new System.Windows.Forms.Padding(3);
            this.tab_TestSelection.Size = new System.Drawing.Size(638, 516);
            this.tab_TestSelection.TabIndex = 1;
            this.tab_TestSelection.Text = "Test Selection";
            this.tab_TestSelection.UseVisualStyleBackColor = true;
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
            this.lb_Tests.Location = new System.Drawing.Point(414, 30);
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
            this.fg_Request.Size = new System.Drawing.Size(402, 385);
            this.fg_Request.StyleInfo = resources.GetString("fg_Request.StyleInfo");
            this.fg_Request.TabIndex = 1;
            // 
            // tab_Attributes
            // 
            this.tab_Attributes.Controls.Add(this.gb_defaultParam);
            this.tab_Attributes.Controls.Add(this.gb_InBound);
            this.tab_Attributes.Location = new System.Drawing.Point(4, 22);
            this.tab_Attributes.Name = "tab_Attributes";
            this.tab_Attributes.Padding = new System.Windows.Forms.Padding(3);
            this.tab_Attributes.Size = new System.Drawing.Size(638, 516);
            this.tab_Attributes.TabIndex = 2;
            this.tab_Attributes.Text = "Attributes";
            this.tab_Attributes.UseVisualStyleBackColor = true;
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
            this.gb_defaultParam.Location = new System.Drawing.Point(6, 228);
            this.gb_defaultParam.Name = "gb_defaultParam";
            this.gb_defaultParam.Size = new System.Drawing.Size(354, 231);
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
            this.gb_InBound.Controls.Add(this.groupBox6);
            this.gb_InBound.Controls.Add(this.ckb_Accession);
            this.gb_InBound.Controls.Add(this.groupBox3);
            this.gb_InBound.Controls.Add(this.ckb_eAddICD);
            this.gb_InBound.Controls.Add(this.ckb_LogTestCodes);
            this.gb_InBound.Controls.Add(this.groupBox2);
            this.gb_InBound.Controls.Add(this.groupBox4);
            this.gb_InBound.Location = new System.Drawing.Point(6, 6);
            this.gb_InBound.Name = "gb_InBound";
            this.gb_InBound.Size = new System.Drawing.Size(435, 155);
            this.gb_InBound.TabIndex = 18;
            this.gb_InBound.TabStop = false;
            this.gb_InBound.Text = "Inbound Parameters";
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.rb_CollNever);
            this.groupBox6.Controls.Add(this.rb_CollDT);
            this.groupBox6.Controls.Add(this.rb_CollAll);
            this.groupBox6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox6.Location = new System.Drawing.Point(17, 233);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(387, 130);
            this.groupBox6.TabIndex = 12;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Sample Collection Status";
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
            // ckb_Accession
            // 
            this.ckb_Accession.AutoSize = true;
            this.ckb_Accession.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ckb_Accession.Location = new System.Drawing.Point(172, 202);
            this.ckb_Accession.Name = "ckb_Accession";
            this.ckb_Accession.Size = new System.Drawing.Size(222, 17);
            this.ckb_Accession.TabIndex = 11;
            this.ckb_Accession.Text = "Use Placer Sample ID as xLab Accession";
            this.ckb_Accession.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ckb_Accession.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label27);
            this.groupBox3.Controls.Add(this.cb_LabelPrinter);
            this.groupBox3.Controls.Add(this.rb_eLabelCollected);
            this.groupBox3.Controls.Add(this.rb_eLabelAlways);
            this.groupBox3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox3.Location = new System.Drawing.Point(17, 394);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(387, 118);
            this.groupBox3.TabIndex = 10;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Label Printing";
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
            // ckb_eAddICD
            // 
            this.ckb_eAddICD.AutoSize = true;
            this.ckb_eAddICD.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ckb_eAddICD.Location = new System.Drawing.Point(236, 179);
            this.ckb_eAddICD.Name = "ckb_eAddICD";
            this.ckb_eAddICD.Size = new System.Drawing.Size(158, 17);
            this.ckb_eAddICD.TabIndex = 8;
            this.ckb_eAddICD.Text = "Add unknown ICD's to xLab";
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
            // 
            // tb_VerifFirstName
            // 
            this.tb_VerifFirstName.Location = new System.Drawing.Point(123, 55);
            this.tb_VerifFirstName.Name = "tb_VerifFirstName";
            this.tb_VerifFirstName.Size = new System.Drawing.Size(38, 20);
            this.tb_VerifFirstName.TabIndex = 4;
            // 
            // tb_VerifLastName
            // 
            this.tb_VerifLastName.Location = new System.Drawing.Point(123, 23);
            this.tb_VerifLastName.Name = "tb_VerifLastName";
            this.tb_VerifLastName.Size = new System.Drawing.Size(38, 20);
            this.tb_VerifLastName.TabIndex = 3;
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
            this.ckb_MissMatchName.Location = new System.Drawing.Point(22, 19);
            this.ckb_MissMatchName.Name = "ckb_MissMatchName";
            this.ckb_MissMatchName.Size = new System.Drawing.Size(117, 17);
            this.ckb_MissMatchName.TabIndex = 2;
            this.ckb_MissMatchName.Text = "If any part of name:";
            this.ckb_MissMatchName.UseVisualStyleBackColor = true;
            // 
            // btn_NewClient
            // 
            this.btn_NewClient.Location = new System.Drawing.Point(19, 512);
            this.btn_NewClient.Name = "btn_NewClient";
            this.btn_NewClient.Size = new System.Drawing.Size(149, 23);
            this.btn_NewClient.TabIndex = 2;
            this.btn_NewClient.Text = "New Client";
            this.btn_NewClient.UseVisualStyleBackColor = true;
            this.btn_NewClient.Click += new System.EventHandler(this.btn_NewClient_Click);
            // 
            // fg_xPortalClient
            // 
            this.fg_xPortalClient.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_xPortalClient.Location = new System.Drawing.Point(6, 41);
            this.fg_xPortalClient.Name = "fg_xPortalClient";
            this.fg_xPortalClient.Rows.DefaultSize = 19;
            this.fg_xPortalClient.Size = new System.Drawing.Size(314, 455);
            this.fg_xPortalClient.TabIndex = 0;
            // 
            // tab_FileIO
            // 
            this.tab_FileIO.Controls.Add(this.gb_PhysiciansAndLocations);
            this.tab_FileIO.Controls.Add(this.gb_FileIoDetails);
            this.tab_FileIO.Controls.Add(this.btn_CreateFileDevice);
            this.tab_FileIO.Controls.Add(this.gb_FileIoDevice);
            this.tab_FileIO.Controls.Add(this.gb_FileIoSchedule);
            this.tab_FileIO.Controls.Add(this.fg_FileIoOutput);
            this.tab_FileIO.Location = new System.Drawing.Point(4, 22);
            this.tab_FileIO.Name = "tab_FileIO";
            this.tab_FileIO.Padding = new System.Windows.Forms.Padding(3);
            this.tab_FileIO.Size = new System.Drawing.Size(987, 637);
            this.tab_FileIO.TabIndex = 6;
            this.tab_FileIO.Text = "FileIO";
            this.tab_FileIO.UseVisualStyleBackColor = true;
            // 
            // gb_PhysiciansAndLocations
            // 
            this.gb_PhysiciansAndLocations.Controls.Add(this.gb_FileIoLocations);
            this.gb_PhysiciansAndLocations.Controls.Add(this.gb_FileIoPhysicians);
            this.gb_PhysiciansAndLocations.Location = new System.Drawing.Point(193, 300);
            this.gb_PhysiciansAndLocations.Name = "gb_PhysiciansAndLocations";
            this.gb_PhysiciansAndLocations.Size = new System.Drawing.Size(780, 267);
            this.gb_PhysiciansAndLocations.TabIndex = 22;
            this.gb_PhysiciansAndLocations.TabStop = false;
            this.gb_PhysiciansAndLocations.Text = "Specific Physicians and Locations for this Device";
            // 
            // gb_FileIoLocations
            // 
            this.gb_FileIoLocations.Controls.Add(this.fg_FileIoLocs);
            this.gb_FileIoLocations.Location = new System.Drawing.Point(478, 20);
            this.gb_FileIoLocations.Name = "gb_FileIoLocations";
            this.gb_FileIoLocations.Size = new System.Drawing.Size(305, 233);
            this.gb_FileIoLocations.TabIndex = 17;
            this.gb_FileIoLocations.TabStop = false;
            this.gb_FileIoLocations.Text = "Locations";
            // 
            // fg_FileIoLocs
            // 
            this.fg_FileIoLocs.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_FileIoLocs.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.fg_FileIoLocs.Location = new System.Drawing.Point(6, 30);
            this.fg_FileIoLocs.Name = "fg_FileIoLocs";
            this.fg_FileIoLocs.Rows.DefaultSize = 19;
            this.fg_FileIoLocs.Size = new System.Drawing.Size(275, 189);
            this.fg_FileIoLocs.TabIndex = 0;
            // 
            // gb_FileIoPhysicians
            // 
            this.gb_FileIoPhysicians.Controls.Add(this.fg_FileIoDocs);
            this.gb_FileIoPhysicians.Location = new System.Drawing.Point(71, 20);
            this.gb_FileIoPhysicians.Name = "gb_FileIoPhysicians";
            this.gb_FileIoPhysicians.Size = new System.Drawing.Size(268, 244);
            this.gb_FileIoPhysicians.TabIndex = 16;
            this.gb_FileIoPhysicians.TabStop = false;
            this.gb_FileIoPhysicians.Text = "Physicians";
            // 
            // fg_FileIoDocs
            // 
            this.fg_FileIoDocs.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_FileIoDocs.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.fg_FileIoDocs.Location = new System.Drawing.Point(6, 30);
            this.fg_FileIoDocs.Name = "fg_FileIoDocs";
            this.fg_FileIoDocs.Rows.DefaultSize = 19;
            this.fg_FileIoDocs.Size = new System.Drawing.Size(225, 203);
            this.fg_FileIoDocs.TabIndex = 0;
            // 
            // gb_FileIoDetails
            // 
            this.gb_FileIoDetails.Controls.Add(this.ckb_FileIoRequireCreds);
            this.gb_FileIoDetails.Controls.Add(this.gb_FileIoCreds);
            this.gb_FileIoDetails.Controls.Add(this.ckb_IncludeAccession);
            this.gb_FileIoDetails.Controls.Add(this.ckb_IncludeMRN);
            this.gb_FileIoDetails.Controls.Add(this.ckb_IncludePatientName);
            this.gb_FileIoDetails.Controls.Add(this.ckb_LocationFolder);
            this.gb_FileIoDetails.Controls.Add(this.ckb_PhysicianFolders);
            this.gb_FileIoDetails.Controls.Add(this.label43);
            this.gb_FileIoDetails.Controls.Add(this.btn_PathBrowse);
            this.gb_FileIoDetails.Controls.Add(this.label42);
            this.gb_FileIoDetails.Controls.Add(this.tb_FileIoPath);
            this.gb_FileIoDetails.Location = new System.Drawing.Point(19, 133);
            this.gb_FileIoDetails.Name = "gb_FileIoDetails";
            this.gb_FileIoDetails.Size = new System.Drawing.Size(954, 161);
            this.gb_FileIoDetails.TabIndex = 21;
            this.gb_FileIoDetails.TabStop = false;
            this.gb_FileIoDetails.Text = "File Creation Details";
            // 
            // ckb_FileIoRequireCreds
            // 
            this.ckb_FileIoRequireCreds.AutoSize = true;
            this.ckb_FileIoRequireCreds.Location = new System.Drawing.Point(34, 88);
            this.ckb_FileIoRequireCreds.Name = "ckb_FileIoRequireCreds";
            this.ckb_FileIoRequireCreds.Size = new System.Drawing.Size(216, 17);
            this.ckb_FileIoRequireCreds.TabIndex = 2;
            this.ckb_FileIoRequireCreds.Text = "File Location Required Login Credentials";
            this.ckb_FileIoRequireCreds.UseVisualStyleBackColor = true;
            this.ckb_FileIoRequireCreds.CheckedChanged += new System.EventHandler(this.ckb_FileIoRequireCreds_CheckedChanged);
            // 
            // gb_FileIoCreds
            // 
            this.gb_FileIoCreds.Controls.Add(this.tb_FileIoDomain);
            this.gb_FileIoCreds.Controls.Add(this.label50);
            this.gb_FileIoCreds.Controls.Add(this.tb_FileIoPassword);
            this.gb_FileIoCreds.Controls.Add(this.label49);
            this.gb_FileIoCreds.Controls.Add(this.tb_FileIoUser);
            this.gb_FileIoCreds.Controls.Add(this.label48);
            this.gb_FileIoCreds.Location = new System.Drawing.Point(20, 108);
            this.gb_FileIoCreds.Name = "gb_FileIoCreds";
            this.gb_FileIoCreds.Size = new System.Drawing.Size(614, 45);
            this.gb_FileIoCreds.TabIndex = 41;
            this.gb_FileIoCreds.TabStop = false;
            // 
            // tb_FileIoDomain
            // 
            this.tb_FileIoDomain.Location = new System.Drawing.Point(459, 17);
            this.tb_FileIoDomain.Name = "tb_FileIoDomain";
            this.tb_FileIoDomain.Size = new System.Drawing.Size(143, 20);
            this.tb_FileIoDomain.TabIndex = 34;
            // 
            // label50
            // 
            this.label50.AutoSize = true;
            this.label50.Location = new System.Drawing.Point(410, 20);
            this.label50.Name = "label50";
            this.label50.Size = new System.Drawing.Size(43, 13);
            this.label50.TabIndex = 33;
            this.label50.Text = "Domain";
            // 
            // tb_FileIoPassword
            // 
            this.tb_FileIoPassword.Location = new System.Drawing.Point(279, 17);
            this.tb_FileIoPassword.Name = "tb_FileIoPassword";
            this.tb_FileIoPassword.PasswordChar = '*';
            this.tb_FileIoPassword.Size = new System.Drawing.Size(113, 20);
            this.tb_FileIoPassword.TabIndex = 32;
            // 
            // label49
            // 
            this.label49.AutoSize = true;
            this.label49.Location = new System.Drawing.Point(220, 20);
            this.label49.Name = "label49";
            this.label49.Size = new System.Drawing.Size(53, 13);
            this.label49.TabIndex = 31;
            this.label49.Text = "Password";
            // 
            // tb_FileIoUser
            // 
            this.tb_FileIoUser.Location = new System.Drawing.Point(82, 17);
            this.tb_FileIoUser.Name = "tb_FileIoUser";
            this.tb_FileIoUser.Size = new System.Drawing.Size(123, 20);
            this.tb_FileIoUser.TabIndex = 30;
            // 
            // label48
            // 
            this.label48.AutoSize = true;
            this.label48.Location = new System.Drawing.Point(18, 20);
            this.label48.Name = "label48";
            this.label48.Size = new System.Drawing.Size(60, 13);
            this.label48.TabIndex = 29;
            this.label48.Text = "User Name";
            // 
            // ckb_IncludeAccession
            // 
            this.ckb_IncludeAccession.AutoSize = true;
            this.ckb_IncludeAccession.Location = new System.Drawing.Point(679, 90);
            this.ckb_IncludeAccession.Name = "ckb_IncludeAccession";
            this.ckb_IncludeAccession.Size = new System.Drawing.Size(151, 17);
            this.ckb_IncludeAccession.TabIndex = 40;
            this.ckb_IncludeAccession.Text = "Include Sample Accession";
            this.ckb_IncludeAccession.UseVisualStyleBackColor = true;
            // 
            // ckb_IncludeMRN
            // 
            this.ckb_IncludeMRN.AutoSize = true;
            this.ckb_IncludeMRN.Location = new System.Drawing.Point(679, 67);
            this.ckb_IncludeMRN.Name = "ckb_IncludeMRN";
            this.ckb_IncludeMRN.Size = new System.Drawing.Size(179, 17);
            this.ckb_IncludeMRN.TabIndex = 39;
            this.ckb_IncludeMRN.Text = "Include Medical Record Number";
            this.ckb_IncludeMRN.UseVisualStyleBackColor = true;
            // 
            // ckb_IncludePatientName
            // 
            this.ckb_IncludePatientName.AutoSize = true;
            this.ckb_IncludePatientName.Location = new System.Drawing.Point(679, 44);
            this.ckb_IncludePatientName.Name = "ckb_IncludePatientName";
            this.ckb_IncludePatientName.Size = new System.Drawing.Size(128, 17);
            this.ckb_IncludePatientName.TabIndex = 38;
            this.ckb_IncludePatientName.Text = "Include Patient Name";
            this.ckb_IncludePatientName.UseVisualStyleBackColor = true;
            // 
            // ckb_LocationFolder
            // 
            this.ckb_LocationFolder.AutoSize = true;
            this.ckb_LocationFolder.Location = new System.Drawing.Point(36, 50);
            this.ckb_LocationFolder.Name = "ckb_LocationFolder";
            this.ckb_LocationFolder.Size = new System.Drawing.Size(210, 17);
            this.ckb_LocationFolder.TabIndex = 37;
            this.ckb_LocationFolder.Text = "Create Separate Folders for Locations?";
            this.ckb_LocationFolder.UseVisualStyleBackColor = true;
            // 
            // ckb_PhysicianFolders
            // 
            this.ckb_PhysicianFolders.AutoSize = true;
            this.ckb_PhysicianFolders.Location = new System.Drawing.Point(267, 50);
            this.ckb_PhysicianFolders.Name = "ckb_PhysicianFolders";
            this.ckb_PhysicianFolders.Size = new System.Drawing.Size(214, 17);
            this.ckb_PhysicianFolders.TabIndex = 36;
            this.ckb_PhysicianFolders.Text = "Create Separate Folders for Physicians?";
            this.ckb_PhysicianFolders.UseVisualStyleBackColor = true;
            // 
            // label43
            // 
            this.label43.AutoSize = true;
            this.label43.Location = new System.Drawing.Point(676, 22);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(98, 13);
            this.label43.TabIndex = 35;
            this.label43.Text = "Result File Naming:";
            // 
            // btn_PathBrowse
            // 
            this.btn_PathBrowse.Location = new System.Drawing.Point(542, 22);
            this.btn_PathBrowse.Name = "btn_PathBrowse";
            this.btn_PathBrowse.Size = new System.Drawing.Size(75, 23);
            this.btn_PathBrowse.TabIndex = 1;
            this.btn_PathBrowse.Text = "Browse";
            this.btn_PathBrowse.UseVisualStyleBackColor = true;
            this.btn_PathBrowse.Click += new System.EventHandler(this.btn_PathBrowse_Click);
            // 
            // label42
            // 
            this.label42.AutoSize = true;
            this.label42.Location = new System.Drawing.Point(26, 25);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(67, 13);
            this.label42.TabIndex = 27;
            this.label42.Text = "Output Path:";
            // 
            // tb_FileIoPath
            // 
            this.tb_FileIoPath.Location = new System.Drawing.Point(97, 22);
            this.tb_FileIoPath.Name = "tb_FileIoPath";
            this.tb_FileIoPath.Size = new System.Drawing.Size(416, 20);
            this.tb_FileIoPath.TabIndex = 0;
            this.tb_FileIoPath.TextChanged += new System.EventHandler(this.tb_FileIoPath_TextChanged);
            // 
            // btn_CreateFileDevice
            // 
            this.btn_CreateFileDevice.Location = new System.Drawing.Point(19, 464);
            this.btn_CreateFileDevice.Name = "btn_CreateFileDevice";
            this.btn_CreateFileDevice.Size = new System.Drawing.Size(261, 23);
            this.btn_CreateFileDevice.TabIndex = 20;
            this.btn_CreateFileDevice.Text = "Create File Device";
            this.btn_CreateFileDevice.UseVisualStyleBackColor = true;
            this.btn_CreateFileDevice.Click += new System.EventHandler(this.btn_CreateFileDevice_Click);
            // 
            // gb_FileIoDevice
            // 
            this.gb_FileIoDevice.Controls.Add(this.btn_FileIoCancel);
            this.gb_FileIoDevice.Controls.Add(this.tb_FileIoDeviceName);
            this.gb_FileIoDevice.Controls.Add(this.label44);
            this.gb_FileIoDevice.Controls.Add(this.btn_FileIoCreate);
            this.gb_FileIoDevice.Controls.Add(this.tb_FileIoAlias);
            this.gb_FileIoDevice.Controls.Add(this.label41);
            this.gb_FileIoDevice.Location = new System.Drawing.Point(19, 559);
            this.gb_FileIoDevice.Name = "gb_FileIoDevice";
            this.gb_FileIoDevice.Size = new System.Drawing.Size(954, 72);
            this.gb_FileIoDevice.TabIndex = 18;
            this.gb_FileIoDevice.TabStop = false;
            this.gb_FileIoDevice.Text = "Create File Device";
            // 
            // btn_FileIoCancel
            // 
            this.btn_FileIoCancel.Location = new System.Drawing.Point(6, 43);
            this.btn_FileIoCancel.Name = "btn_FileIoCancel";
            this.btn_FileIoCancel.Size = new System.Drawing.Size(75, 23);
            this.btn_FileIoCancel.TabIndex = 3;
            this.btn_FileIoCancel.Text = "Cancel";
            this.btn_FileIoCancel.UseVisualStyleBackColor = true;
            this.btn_FileIoCancel.Click += new System.EventHandler(this.btn_FileIoCancel_Click);
            // 
            // tb_FileIoDeviceName
            // 
            this.tb_FileIoDeviceName.Location = new System.Drawing.Point(133, 19);
            this.tb_FileIoDeviceName.Name = "tb_FileIoDeviceName";
            this.tb_FileIoDeviceName.Size = new System.Drawing.Size(210, 20);
            this.tb_FileIoDeviceName.TabIndex = 0;
            // 
            // label44
            // 
            this.label44.AutoSize = true;
            this.label44.Location = new System.Drawing.Point(89, 22);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(38, 13);
            this.label44.TabIndex = 13;
            this.label44.Text = "Name:";
            // 
            // btn_FileIoCreate
            // 
            this.btn_FileIoCreate.Location = new System.Drawing.Point(873, 15);
            this.btn_FileIoCreate.Name = "btn_FileIoCreate";
            this.btn_FileIoCreate.Size = new System.Drawing.Size(75, 23);
            this.btn_FileIoCreate.TabIndex = 2;
            this.btn_FileIoCreate.Text = "Create";
            this.btn_FileIoCreate.UseVisualStyleBackColor = true;
            this.btn_FileIoCreate.Click += new System.EventHandler(this.btn_FileIoCreate_Click);
            // 
            // tb_FileIoAlias
            // 
            this.tb_FileIoAlias.Location = new System.Drawing.Point(386, 20);
            this.tb_FileIoAlias.Name = "tb_FileIoAlias";
            this.tb_FileIoAlias.Size = new System.Drawing.Size(100, 20);
            this.tb_FileIoAlias.TabIndex = 1;
            // 
            // label41
            // 
            this.label41.AutoSize = true;
            this.label41.Location = new System.Drawing.Point(351, 25);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(29, 13);
            this.label41.TabIndex = 3;
            this.label41.Text = "Alias";
            // 
            // gb_FileIoSchedule
            // 
            this.gb_FileIoSchedule.Controls.Add(this.btn_FileIoScheduleCancel);
            this.gb_FileIoSchedule.Controls.Add(this.btn_FileIoSaveAll);
            this.gb_FileIoSchedule.Controls.Add(this.button1);
            this.gb_FileIoSchedule.Controls.Add(this.label38);
            this.gb_FileIoSchedule.Controls.Add(this.pb_FileIo);
            this.gb_FileIoSchedule.Controls.Add(this.dtp_FileIo);
            this.gb_FileIoSchedule.Controls.Add(this.rb_FileIoCum);
            this.gb_FileIoSchedule.Controls.Add(this.rb_FileIoSample);
            this.gb_FileIoSchedule.Controls.Add(this.ckb_FileIoInterim);
            this.gb_FileIoSchedule.Controls.Add(this.ckb_FileIoFinal);
            this.gb_FileIoSchedule.Controls.Add(this.ckb_FileIoAll);
            this.gb_FileIoSchedule.Controls.Add(this.ckb_FileIOAuto);
            this.gb_FileIoSchedule.Location = new System.Drawing.Point(19, 23);
            this.gb_FileIoSchedule.Name = "gb_FileIoSchedule";
            this.gb_FileIoSchedule.Size = new System.Drawing.Size(954, 104);
            this.gb_FileIoSchedule.TabIndex = 13;
            this.gb_FileIoSchedule.TabStop = false;
            this.gb_FileIoSchedule.Text = "Attributes";
            // 
            // btn_FileIoScheduleCancel
            // 
            this.btn_FileIoScheduleCancel.Location = new System.Drawing.Point(699, 13);
            this.btn_FileIoScheduleCancel.Name = "btn_FileIoScheduleCancel";
            this.btn_FileIoScheduleCancel.Size = new System.Drawing.Size(75, 23);
            this.btn_FileIoScheduleCancel.TabIndex = 16;
            this.btn_FileIoScheduleCancel.Text = "Cancel";
            this.btn_FileIoScheduleCancel.UseVisualStyleBackColor = true;
            this.btn_FileIoScheduleCancel.Click += new System.EventHandler(this.btn_FileIoScheduleCancel_Click);
            // 
            // btn_FileIoSaveAll
            // 
            this.btn_FileIoSaveAll.Location = new System.Drawing.Point(873, 63);
            this.btn_FileIoSaveAll.Name = "btn_FileIoSaveAll";
            this.btn_FileIoSaveAll.Size = new System.Drawing.Size(75, 23);
            this.btn_FileIoSaveAll.TabIndex = 7;
            this.btn_FileIoSaveAll.Text = "Save";
            this.btn_FileIoSaveAll.UseVisualStyleBackColor = true;
            this.btn_FileIoSaveAll.Click += new System.EventHandler(this.btn_FileIoSaveAll_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(873, 13);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 8;
            this.button1.TabStop = false;
            this.button1.Text = "Remove";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Location = new System.Drawing.Point(17, 20);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(162, 13);
            this.label38.TabIndex = 7;
            this.label38.Text = "For Samples collected on or after";
            // 
            // pb_FileIo
            // 
            this.pb_FileIo.Location = new System.Drawing.Point(19, 65);
            this.pb_FileIo.Name = "pb_FileIo";
            this.pb_FileIo.Size = new System.Drawing.Size(811, 23);
            this.pb_FileIo.TabIndex = 15;
            // 
            // dtp_FileIo
            // 
            this.dtp_FileIo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtp_FileIo.Location = new System.Drawing.Point(185, 16);
            this.dtp_FileIo.Name = "dtp_FileIo";
            this.dtp_FileIo.Size = new System.Drawing.Size(133, 20);
            this.dtp_FileIo.TabIndex = 0;
            this.dtp_FileIo.Value = new System.DateTime(2012, 1, 1, 0, 0, 0, 0);
            // 
            // rb_FileIoCum
            // 
            this.rb_FileIoCum.AutoSize = true;
            this.rb_FileIoCum.Location = new System.Drawing.Point(453, 16);
            this.rb_FileIoCum.Name = "rb_FileIoCum";
            this.rb_FileIoCum.Size = new System.Drawing.Size(117, 17);
            this.rb_FileIoCum.TabIndex = 2;
            this.rb_FileIoCum.TabStop = true;
            this.rb_FileIoCum.Text = "Cumulative Reports";
            this.rb_FileIoCum.UseVisualStyleBackColor = true;
            this.rb_FileIoCum.CheckedChanged += new System.EventHandler(this.rb_FileIoSample_CheckedChanged);
            // 
            // rb_FileIoSample
            // 
            this.rb_FileIoSample.AutoSize = true;
            this.rb_FileIoSample.Location = new System.Drawing.Point(347, 16);
            this.rb_FileIoSample.Name = "rb_FileIoSample";
            this.rb_FileIoSample.Size = new System.Drawing.Size(100, 17);
            this.rb_FileIoSample.TabIndex = 1;
            this.rb_FileIoSample.TabStop = true;
            this.rb_FileIoSample.Text = "Sample Reports";
            this.rb_FileIoSample.UseVisualStyleBackColor = true;
            this.rb_FileIoSample.CheckedChanged += new System.EventHandler(this.rb_FileIoSample_CheckedChanged);
            // 
            // ckb_FileIoInterim
            // 
            this.ckb_FileIoInterim.AutoSize = true;
            this.ckb_FileIoInterim.Location = new System.Drawing.Point(437, 42);
            this.ckb_FileIoInterim.Name = "ckb_FileIoInterim";
            this.ckb_FileIoInterim.Size = new System.Drawing.Size(97, 17);
            this.ckb_FileIoInterim.TabIndex = 6;
            this.ckb_FileIoInterim.Text = "Interim Reports";
            this.ckb_FileIoInterim.UseVisualStyleBackColor = true;
            this.ckb_FileIoInterim.CheckedChanged += new System.EventHandler(this.ckb_FileIoFinal_CheckedChanged);
            // 
            // ckb_FileIoFinal
            // 
            this.ckb_FileIoFinal.AutoSize = true;
            this.ckb_FileIoFinal.Location = new System.Drawing.Point(309, 42);
            this.ckb_FileIoFinal.Name = "ckb_FileIoFinal";
            this.ckb_FileIoFinal.Size = new System.Drawing.Size(88, 17);
            this.ckb_FileIoFinal.TabIndex = 5;
            this.ckb_FileIoFinal.Text = "Final Reports";
            this.ckb_FileIoFinal.UseVisualStyleBackColor = true;
            this.ckb_FileIoFinal.CheckedChanged += new System.EventHandler(this.ckb_FileIoFinal_CheckedChanged);
            // 
            // ckb_FileIoAll
            // 
            this.ckb_FileIoAll.AutoSize = true;
            this.ckb_FileIoAll.Location = new System.Drawing.Point(142, 42);
            this.ckb_FileIoAll.Name = "ckb_FileIoAll";
            this.ckb_FileIoAll.Size = new System.Drawing.Size(127, 17);
            this.ckb_FileIoAll.TabIndex = 4;
            this.ckb_FileIoAll.Text = "All Samples Reported";
            this.ckb_FileIoAll.UseVisualStyleBackColor = true;
            this.ckb_FileIoAll.CheckedChanged += new System.EventHandler(this.ckb_FileIo_CheckedChanged);
            // 
            // ckb_FileIOAuto
            // 
            this.ckb_FileIOAuto.AutoSize = true;
            this.ckb_FileIOAuto.Location = new System.Drawing.Point(19, 42);
            this.ckb_FileIOAuto.Name = "ckb_FileIOAuto";
            this.ckb_FileIOAuto.Size = new System.Drawing.Size(83, 17);
            this.ckb_FileIOAuto.TabIndex = 3;
            this.ckb_FileIOAuto.Text = "Auto Report";
            this.ckb_FileIOAuto.UseVisualStyleBackColor = true;
            // 
            // fg_FileIoOutput
            // 
            this.fg_FileIoOutput.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_FileIoOutput.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.fg_FileIoOutput.Location = new System.Drawing.Point(19, 80);
            this.fg_FileIoOutput.Name = "fg_FileIoOutput";
            this.fg_FileIoOutput.Rows.DefaultSize = 19;
            this.fg_FileIoOutput.Size = new System.Drawing.Size(261, 365);
            this.fg_FileIoOutput.TabIndex = 19;
            // 
            // lbl_feedback
            // 
            this.lbl_feedback.AutoSize = true;
            this.lbl_feedback.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_feedback.Location = new System.Drawing.Point(518, 35);
            this.lbl_feedback.Name = "lbl_feedback";
            this.lbl_feedback.Size = new System.Drawing.Size(48, 13);
            this.lbl_feedback.TabIndex = 8;
            this.lbl_feedback.Text = "label19";
            this.lbl_feedback.Visible = false;
            // 
            // err
            // 
            this.err.ContainerControl = this;
            // 
            // tt
            // 
            this.tt.AutoPopDelay = 15000;
            this.tt.InitialDelay = 500;
            this.tt.IsBalloon = true;
            this.tt.ReshowDelay = 100;
            // 
            // cb_hosts
            // 
            this.cb_hosts.FormattingEnabled = true;
            this.cb_hosts.Location = new System.Drawing.Point(219, 65);
            this.cb_hosts.Name = "cb_hosts";
            this.cb_hosts.Size = new System.Drawing.Size(190, 21);
            this.cb_hosts.TabIndex = 13;
            // 
            // cDeviceSite
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lbl_feedback);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.menuStrip1);
            this.Name = "cDeviceSite";
            this.Size = new System.Drawing.Size(1024, 710);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tab_PatientReports.ResumeLayout(false);
            this.gb_LocalPrinter.ResumeLayout(false);
            this.gb_LocalPrinter.PerformLayout();
            this.gb_Schedule.ResumeLayout(false);
            this.gb_Schedule.PerformLayout();
            this.gb_Locs.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fg_Locs)).EndInit();
            this.gb_Docs.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fg_Docs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_ReportOutput)).EndInit();
            this.tab_LabelPrinter.ResumeLayout(false);
            this.gb_LabelLocations.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fg_LabelLocations)).EndInit();
            this.gb_LocalLabel.ResumeLayout(false);
            this.gb_LocalLabel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_LabelPrinters)).EndInit();
            this.tab_Fax.ResumeLayout(false);
            this.groupBox7.ResumeLayout(false);
            this.gb_CoverSheet.ResumeLayout(false);
            this.gb_CoverSheet.PerformLayout();
            this.gb_FaxLocations.ResumeLayout(false);
            this.gb_FaxLocations.PerformLayout();
            this.gb_FaxAttributes.ResumeLayout(false);
            this.gb_FaxAttributes.PerformLayout();
            this.gb_FaxPhysicians.ResumeLayout(false);
            this.gb_FaxPhysicians.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Fax)).EndInit();
            this.tab_Host.ResumeLayout(false);
            this.gb_HostLocations.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fg_HostLocations)).EndInit();
            this.gb_HostPhysicians.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fg_HostPhysicians)).EndInit();
            this.gb_HostArrtibutes.ResumeLayout(false);
            this.gb_HostArrtibutes.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Host)).EndInit();
            this.tab_email.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.gb_emailLocations.ResumeLayout(false);
            this.gb_emailLocations.PerformLayout();
            this.gb_emailPhysicians.ResumeLayout(false);
            this.gb_emailPhysicians.PerformLayout();
            this.gb_EmailAttributes.ResumeLayout(false);
            this.gb_EmailAttributes.PerformLayout();
            this.tab_xPortal.ResumeLayout(false);
            this.tctrl_Client.ResumeLayout(false);
            this.tab_ClientInfo.ResumeLayout(false);
            this.gb_ClientDetail.ResumeLayout(false);
            this.gb_ClientDetail.PerformLayout();
            this.tab_TestSelection.ResumeLayout(false);
            this.tab_TestSelection.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Request)).EndInit();
            this.tab_Attributes.ResumeLayout(false);
            this.gb_defaultParam.ResumeLayout(false);
            this.gb_defaultParam.PerformLayout();
            this.gb_InBound.ResumeLayout(false);
            this.gb_InBound.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_xPortalClient)).EndInit();
            this.tab_FileIO.ResumeLayout(false);
            this.gb_PhysiciansAndLocations.ResumeLayout(false);
            this.gb_FileIoLocations.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fg_FileIoLocs)).EndInit();
            this.gb_FileIoPhysicians.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fg_FileIoDocs)).EndInit();
            this.gb_FileIoDetails.ResumeLayout(false);
            this.gb_FileIoDetails.PerformLayout();
            this.gb_FileIoCreds.ResumeLayout(false);
            this.gb_FileIoCreds.PerformLayout();
            this.gb_FileIoDevice.ResumeLayout(false);
            this.gb_FileIoDevice.PerformLayout();
            this.gb_FileIoSchedule.ResumeLayout(false);
            this.gb_FileIoSchedule.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_FileIoOutput)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.err)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private MenuStrip menuStrip1;
        private ToolStripMenuItem saveToolStripMenuItem;
        private ToolStripMenuItem helpF1ToolStripMenuItem1;
        private TabControl tabControl1;
        private TabPage tab_PatientReports;
        private ProgressBar pb_Printer;
        private GroupBox gb_LocalPrinter;
        private DateTimePicker dtp_NewPrinter;
        private Label label9;
        private Label lbl_PrinterFeedback;
        private Button btn_SavePrinter;
        private TextBox tb_Alias;
        private Label label2;
        private Button btn_BrowsePrinter;
        private Label label1;
        private TextBox tb_PrinterName;
        private Button btn_CreateLocalPrinter;
        private GroupBox gb_Schedule;
        private Button btn_printerRemove;
        private Label label6;
        private DateTimePicker dtp_ReportPrinter;
        private RadioButton rb_Cum;
        private RadioButton rb_Sample;
        private CheckBox ckb_Interim;
        private CheckBox ckb_Final;
        private CheckBox ckb_AllSamples;
        private CheckBox ckb_Auto;
        private GroupBox gb_Locs;
        private C1FlexGrid fg_Locs;
        private GroupBox gb_Docs;
        private C1FlexGrid fg_Docs;
        private C1FlexGrid fg_ReportOutput;
        private TabPage tab_LabelPrinter;
        private GroupBox gb_LabelLocations;
        private C1FlexGrid fg_LabelLocations;
        private GroupBox gb_LocalLabel;
        private Button btn_removeLabelPrinter;
        private TextBox tb_LabelModel;
        private Label label3;
        private Label lbl_LabelFeedback;
        private Button btn_LabelSave;
        private TextBox tb_LabelAlias;
        private Label label4;
        private Button btn_LabelBrowse;
        private Label label5;
        private TextBox tb_LabelPrinter;
        private Button btn_CreateLabelPrinter;
        private C1FlexGrid fg_LabelPrinters;
        private TabPage tab_Fax;
        private GroupBox groupBox7;
        private RichTextBox rtb_Validation;
        private GroupBox gb_CoverSheet;
        private Label label46;
        private CheckBox ckb_UseLogo;
        private TextBox tb_Subject;
        private Label label45;
        private TextBox rtb_Comments;
        private Label label40;
        private CheckBox ckb_UseCoverSheet;
        private ProgressBar pb_Fax;
        private GroupBox gb_FaxLocations;
        private CheckBox ckb_PatientLocation;
        private CheckBox ckb_DrawLocation;
        private GroupBox gb_FaxAttributes;
        private Label label19;
        private DateTimePicker dtp_Fax;
        private RadioButton rb_FaxCum;
        private RadioButton rb_FaxSample;
        private CheckBox ckb_FaxInterim;
        private CheckBox ckb_FaxFinal;
        private CheckBox ckb_FaxAuto;
        private GroupBox gb_FaxPhysicians;
        private CheckBox ckb_CopyToPhysicians;
        private CheckBox ckb_PrimaryPhysician;
        private CheckBox ckb_OrderingPhysician;
        private C1FlexGrid fg_Fax;
        private TabPage tab_Host;
        private GroupBox gb_HostLocations;
        private C1FlexGrid fg_HostLocations;
        private GroupBox gb_HostPhysicians;
        private C1FlexGrid fg_HostPhysicians;
        private GroupBox gb_HostArrtibutes;
        private ProgressBar pb_Host;
        private CheckBox ckb_ToOrderOnly;
        private Button btn_RemoveHost;
        private Label label10;
        private DateTimePicker dtp_Host;
        private CheckBox ckb_HostInterim;
        private CheckBox ckb_HostFinal;
        private CheckBox ckb_HostAll;
        private CheckBox ckb_HostAuto;
        private C1FlexGrid fg_Host;
        private TabPage tab_email;
        private GroupBox groupBox1;
        private Label label8;
        private Label label18;
        private TextBox tb_eMailAddress;
        private Label label17;
        private Button btn_TestEmail;
        private TextBox tb_eMailName;
        private TextBox tb_password;
        private TextBox tb_username;
        private TextBox tb_ServerPort;
        private CheckBox ckb_SSL;
        private Label label15;
        private Label label14;
        private Label label13;
        private Label label12;
        private TextBox tb_SMTPServer;
        private Label label11;
        private GroupBox gb_emailLocations;
        private CheckBox ckb_emailPatientLocation;
        private CheckBox ckb_emailDrawLocation;
        private GroupBox gb_emailPhysicians;
        private CheckBox ckb_emailCopyTo;
        private CheckBox ckb_emailPrimaryPhysician;
        private CheckBox ckb_emailOrderingPhysician;
        private GroupBox gb_EmailAttributes;
        private ProgressBar pb_Email;
        private RadioButton rb_emailCum;
        private RadioButton rb_emailSample;
        private Label label7;
        private DateTimePicker dtp_email;
        private CheckBox ckb_emailIntrim;
        private CheckBox ckb_emailFinal;
        private CheckBox ckb_emailAuto;
        private TabPage tab_xPortal;
        private TabControl tctrl_Client;
        private TabPage tab_ClientInfo;
        private GroupBox gb_ClientDetail;
        private Button btn_WebPortal;
        private Button btn_CreateInstall;
        private TextBox tb_ClientUID;
        private Label label47;
        private TextBox tb_ClientId;
        private Label label37;
        private xWidgets.MultiColumnComboBox mcb_ClientPhysician;
        private Button btn_ClientSave;
        private TextBox tb_LicenseKey;
        private Label label26;
        private Button btn_PurchaseLicense;
        private Label label25;
        private MaskedTextBox mtb_ClientZip;
        private TextBox tb_ClientState;
        private TextBox tb_ClientCity;
        private TextBox tb_ClientAddr2;
        private TextBox tb_ClientAddr1;
        private TextBox tb_ClientName;
        private Label label24;
        private Label label23;
        private Label label22;
        private Label label21;
        private Label label20;
        private Label label16;
        private TabPage tab_TestSelection;
        private TextBox tb_TestName;
        private TextBox tb_currentTest;
        private Label lbl_Warning;
        private Label lbl_instruction;
        private ListBox lb_Tests;
        private C1FlexGrid fg_Request;
        private TabPage tab_Attributes;
        private GroupBox gb_defaultParam;
        private ComboBox cb_CollectedBy;
        private ComboBox cb_CollectedDT;
        private ComboBox cb_ReceivedBy;
        private ComboBox cb_ReceivedDT;
        private ComboBox cb_OrderBy;
        private ComboBox cb_OrderDT;
        private Label label31;
        private Label label32;
        private Label label33;
        private Label label34;
        private Label label35;
        private Label label36;
        private GroupBox gb_InBound;
        private GroupBox groupBox6;
        private RadioButton rb_CollNever;
        private RadioButton rb_CollDT;
        private RadioButton rb_CollAll;
        private CheckBox ckb_Accession;
        private GroupBox groupBox3;
        private Label label27;
        private ComboBox cb_LabelPrinter;
        private RadioButton rb_eLabelCollected;
        private RadioButton rb_eLabelAlways;
        private CheckBox ckb_eAddICD;
        private CheckBox ckb_LogTestCodes;
        private GroupBox groupBox2;
        private ComboBox cb_VerifDOB;
        private TextBox tb_VerifFirstName;
        private TextBox tb_VerifLastName;
        private Label label28;
        private Label label29;
        private Label label30;
        private GroupBox groupBox4;
        private CheckBox ckb_MismatchLog;
        private CheckBox ckb_MismatchDOB;
        private CheckBox ckb_MissMatchName;
        private Button btn_NewClient;
        private C1FlexGrid fg_xPortalClient;
        private TabPage tab_FileIO;
        private GroupBox gb_PhysiciansAndLocations;
        private GroupBox gb_FileIoLocations;
        private C1FlexGrid fg_FileIoLocs;
        private GroupBox gb_FileIoPhysicians;
        private C1FlexGrid fg_FileIoDocs;
        private GroupBox gb_FileIoDetails;
        private CheckBox ckb_FileIoRequireCreds;
        private GroupBox gb_FileIoCreds;
        private TextBox tb_FileIoDomain;
        private Label label50;
        private TextBox tb_FileIoPassword;
        private Label label49;
        private TextBox tb_FileIoUser;
        private Label label48;
        private CheckBox ckb_IncludeAccession;
        private CheckBox ckb_IncludeMRN;
        private CheckBox ckb_IncludePatientName;
        private CheckBox ckb_LocationFolder;
        private CheckBox ckb_PhysicianFolders;
        private Label label43;
        private Button btn_PathBrowse;
        private Label label42;
        private TextBox tb_FileIoPath;
        private Button btn_CreateFileDevice;
        private GroupBox gb_FileIoDevice;
        private Button btn_FileIoCancel;
        private TextBox tb_FileIoDeviceName;
        private Label label44;
        private Button btn_FileIoCreate;
        private TextBox tb_FileIoAlias;
        private Label label41;
        private GroupBox gb_FileIoSchedule;
        private Button btn_FileIoScheduleCancel;
        private Button btn_FileIoSaveAll;
        private Button button1;
        private Label label38;
        private ProgressBar pb_FileIo;
        private DateTimePicker dtp_FileIo;
        private RadioButton rb_FileIoCum;
        private RadioButton rb_FileIoSample;
        private CheckBox ckb_FileIoInterim;
        private CheckBox ckb_FileIoFinal;
        private CheckBox ckb_FileIoAll;
        private CheckBox ckb_FileIOAuto;
        private C1FlexGrid fg_FileIoOutput;
        private Label lbl_feedback;
        private ErrorProvider err;
        private FolderBrowserDialog folderBrowserDialog1;
        private ToolTip tt;
        private ComboBox cb_hosts;


    }
}
