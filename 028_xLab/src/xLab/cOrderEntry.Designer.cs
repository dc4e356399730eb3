using System.ComponentModel;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using MakarovDev.ExpandCollapsePanel;
using Syncfusion.Windows.Forms.Tools;
using xWidgets;

namespace xLab
{
    public partial class cOrderEntry : global::System.Windows.Forms.UserControl, CommonLib.IControlInit
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(cOrderEntry));
            this.TTD = new System.Windows.Forms.ToolTip(this.components);
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lookupF3ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpF1ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.importToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.labPakDemographicsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.purgeSamplesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importHL7FilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TT = new System.Windows.Forms.ToolTip(this.components);
            this.lbl_RepeatOn = new System.Windows.Forms.Label();
            this.lbl_sampaction = new System.Windows.Forms.Label();
            this.lbl_action = new System.Windows.Forms.Label();
            this.lbl_UserFeedback = new System.Windows.Forms.Label();
            this.tabContol_OrderEntry = new System.Windows.Forms.TabControl();
            this.tabPage_Demographics = new System.Windows.Forms.TabPage();
            this.gb_Patient = new System.Windows.Forms.GroupBox();
            this.lbl_EthnicGroup = new System.Windows.Forms.Label();
            this.gb_MatchVisit = new System.Windows.Forms.GroupBox();
            this.fg_MatchVisit = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.lbl_xPortalIsNotFound = new System.Windows.Forms.Label();
            this.lbl_SalesRep = new System.Windows.Forms.Label();
            this.tb_Emrmrn = new System.Windows.Forms.TextBox();
            this.label85 = new System.Windows.Forms.Label();
            this.tb_city2 = new System.Windows.Forms.TextBox();
            this.label80 = new System.Windows.Forms.Label();
            this.label74 = new System.Windows.Forms.Label();
            this.label73 = new System.Windows.Forms.Label();
            this.label72 = new System.Windows.Forms.Label();
            this.tb_MaidenName = new System.Windows.Forms.TextBox();
            this.label71 = new System.Windows.Forms.Label();
            this.tb_dtcreate = new System.Windows.Forms.TextBox();
            this.label67 = new System.Windows.Forms.Label();
            this.btn_PatientSaveAndNew = new System.Windows.Forms.Button();
            this.btn_PatientSave = new System.Windows.Forms.Button();
            this.btn_AddSample = new System.Windows.Forms.Button();
            this.mtb_zip = new System.Windows.Forms.MaskedTextBox();
            this.mtb_ssn = new System.Windows.Forms.MaskedTextBox();
            this.mtb_cell = new System.Windows.Forms.MaskedTextBox();
            this.mtb_wphone = new System.Windows.Forms.MaskedTextBox();
            this.mtb_hphone = new System.Windows.Forms.MaskedTextBox();
            this.rtb_comments = new System.Windows.Forms.RichTextBox();
            this.label30 = new System.Windows.Forms.Label();
            this.tb_Email = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.tb_country = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.tb_state = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.tb_city = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.tb_Addr2 = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.tb_Addr1 = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.tb_MRN = new System.Windows.Forms.TextBox();
            this.tb_Middle = new System.Windows.Forms.TextBox();
            this.tb_Fname = new System.Windows.Forms.TextBox();
            this.tb_Lname = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tabPage_Insurance = new System.Windows.Forms.TabPage();
            this.gb_Secondary = new System.Windows.Forms.GroupBox();
            this.tb_siPolicyNo = new System.Windows.Forms.TextBox();
            this.label66 = new System.Windows.Forms.Label();
            this.label58 = new System.Windows.Forms.Label();
            this.tb_siMI = new System.Windows.Forms.TextBox();
            this.label59 = new System.Windows.Forms.Label();
            this.tb_siFirstName = new System.Windows.Forms.TextBox();
            this.label60 = new System.Windows.Forms.Label();
            this.tb_siLastName = new System.Windows.Forms.TextBox();
            this.label61 = new System.Windows.Forms.Label();
            this.tb_siPlanCode = new System.Windows.Forms.TextBox();
            this.label62 = new System.Windows.Forms.Label();
            this.tb_siGroupNo = new System.Windows.Forms.TextBox();
            this.label63 = new System.Windows.Forms.Label();
            this.label64 = new System.Windows.Forms.Label();
            this.gb_Primary = new System.Windows.Forms.GroupBox();
            this.tb_piPolicyNo = new System.Windows.Forms.TextBox();
            this.label65 = new System.Windows.Forms.Label();
            this.label57 = new System.Windows.Forms.Label();
            this.tb_piMI = new System.Windows.Forms.TextBox();
            this.label54 = new System.Windows.Forms.Label();
            this.tb_piFirstName = new System.Windows.Forms.TextBox();
            this.label55 = new System.Windows.Forms.Label();
            this.tb_piLastName = new System.Windows.Forms.TextBox();
            this.label56 = new System.Windows.Forms.Label();
            this.tb_piPlanCode = new System.Windows.Forms.TextBox();
            this.label53 = new System.Windows.Forms.Label();
            this.tb_piGroupNo = new System.Windows.Forms.TextBox();
            this.lbl_ptgrp = new System.Windows.Forms.Label();
            this.label52 = new System.Windows.Forms.Label();
            this.gb_Guarantor = new System.Windows.Forms.GroupBox();
            this.tb_gcity2 = new System.Windows.Forms.TextBox();
            this.label81 = new System.Windows.Forms.Label();
            this.ckb_WorkmansComp = new System.Windows.Forms.CheckBox();
            this.label51 = new System.Windows.Forms.Label();
            this.mtb_gZip = new System.Windows.Forms.MaskedTextBox();
            this.tb_gMiddle = new System.Windows.Forms.TextBox();
            this.label45 = new System.Windows.Forms.Label();
            this.label44 = new System.Windows.Forms.Label();
            this.tb_gCountry = new System.Windows.Forms.TextBox();
            this.tb_gFirstName = new System.Windows.Forms.TextBox();
            this.label46 = new System.Windows.Forms.Label();
            this.label43 = new System.Windows.Forms.Label();
            this.tb_gState = new System.Windows.Forms.TextBox();
            this.tb_gLastName = new System.Windows.Forms.TextBox();
            this.label47 = new System.Windows.Forms.Label();
            this.label42 = new System.Windows.Forms.Label();
            this.tb_gCity = new System.Windows.Forms.TextBox();
            this.tb_gAddr1 = new System.Windows.Forms.TextBox();
            this.label48 = new System.Windows.Forms.Label();
            this.label50 = new System.Windows.Forms.Label();
            this.tb_gAddr2 = new System.Windows.Forms.TextBox();
            this.label49 = new System.Windows.Forms.Label();
            this.gb_visit = new System.Windows.Forms.GroupBox();
            this.tb_PlacerID = new System.Windows.Forms.TextBox();
            this.label82 = new System.Windows.Forms.Label();
            this.label79 = new System.Windows.Forms.Label();
            this.cb_WeightUnits = new System.Windows.Forms.ComboBox();
            this.label78 = new System.Windows.Forms.Label();
            this.tb_Weight = new System.Windows.Forms.TextBox();
            this.label77 = new System.Windows.Forms.Label();
            this.label76 = new System.Windows.Forms.Label();
            this.cb_HeightUnits = new System.Windows.Forms.ComboBox();
            this.tb_height = new System.Windows.Forms.TextBox();
            this.label75 = new System.Windows.Forms.Label();
            this.label41 = new System.Windows.Forms.Label();
            this.label40 = new System.Windows.Forms.Label();
            this.label39 = new System.Windows.Forms.Label();
            this.label38 = new System.Windows.Forms.Label();
            this.label37 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.tb_room = new System.Windows.Forms.TextBox();
            this.tb_ward = new System.Windows.Forms.TextBox();
            this.tb_emr = new System.Windows.Forms.TextBox();
            this.tb_ptmrn = new System.Windows.Forms.TextBox();
            this.tb_VisitId = new System.Windows.Forms.TextBox();
            this.tab_Sample = new System.Windows.Forms.TabPage();
            this.link_ICD = new System.Windows.Forms.LinkLabel();
            this.link_Medications = new System.Windows.Forms.LinkLabel();
            this.gb_icdTest = new System.Windows.Forms.GroupBox();
            this.fg_TestICD = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.Tab_Control = new Syncfusion.Windows.Forms.Tools.TabControlAdv();
            this.tab_LabOrder = new Syncfusion.Windows.Forms.Tools.TabPageAdv();
            this.fg_LabRequest = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.btn_meds_icd = new System.Windows.Forms.Button();
            this.tb_LabFilter = new System.Windows.Forms.TextBox();
            this.tab_MicroOrder = new Syncfusion.Windows.Forms.Tools.TabPageAdv();
            this.tb_MicroFilter = new System.Windows.Forms.TextBox();
            this.fg_MicroRequest = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tab_SendOutOrder = new Syncfusion.Windows.Forms.Tools.TabPageAdv();
            this.tb_SendOutFilter = new System.Windows.Forms.TextBox();
            this.fg_SendOutRequest = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.btn_RejectSample = new System.Windows.Forms.Button();
            this.gb_Meds = new System.Windows.Forms.GroupBox();
            this.btn_ResinstateMedication = new System.Windows.Forms.Button();
            this.fg_Meds = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.btn_RemoveMedication = new System.Windows.Forms.Button();
            this.btn_AddMedication = new System.Windows.Forms.Button();
            this.cb_NumLabels = new System.Windows.Forms.ComboBox();
            this.btn_LabelPrint = new System.Windows.Forms.Button();
            this.gb_Sample = new System.Windows.Forms.GroupBox();
            this.label9 = new System.Windows.Forms.Label();
            this.gb_ICD = new System.Windows.Forms.GroupBox();
            this.btn_AddRemoveIcd = new System.Windows.Forms.Button();
            this.fg_SampleIcd = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tb_CopyTo = new System.Windows.Forms.TextBox();
            this.label68 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.label36 = new System.Windows.Forms.Label();
            this.ckb_Collected = new System.Windows.Forms.CheckBox();
            this.ckb_Fasting = new System.Windows.Forms.CheckBox();
            this.label34 = new System.Windows.Forms.Label();
            this.tb_Volume = new System.Windows.Forms.TextBox();
            this.label33 = new System.Windows.Forms.Label();
            this.tb_FastingHrs = new System.Windows.Forms.TextBox();
            this.label32 = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.tb_LabNo = new System.Windows.Forms.TextBox();
            this.label23 = new System.Windows.Forms.Label();
            this.rtb_SampleComments = new System.Windows.Forms.RichTextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.fg_Panels = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.label70 = new System.Windows.Forms.Label();
            this.tab_Containers = new System.Windows.Forms.TabPage();
            this.fg_Containers = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tab_ReferenceLab = new System.Windows.Forms.TabPage();
            this.gb_AOE = new System.Windows.Forms.GroupBox();
            this.flp_Top = new System.Windows.Forms.FlowLayoutPanel();
            this.lbl_ErrorFeedback = new System.Windows.Forms.Label();
            this.label35 = new System.Windows.Forms.Label();
            this.label83 = new System.Windows.Forms.Label();
            this.label84 = new System.Windows.Forms.Label();
            this.lbl_Facility = new System.Windows.Forms.Label();
            this.lbl_CurrentLabelPrinter = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.err = new System.Windows.Forms.ErrorProvider(this.components);
            this.gcb_CurrentLabelPrinter = new xWidgets.GenericComboBoxEx();
            this.gcb_Facilities = new xWidgets.GenericComboBoxEx();
            this.cbx_EthnicGroup = new xWidgets.GenericComboBoxEx();
            this.gcb_SalesRep = new xWidgets.GenericComboBoxEx();
            this.dtb_Dob = new xWidgets.DateTextBox();
            this.ttb_Tob = new xWidgets.TimeTextBox();
            this.cbx_Species = new xWidgets.GenericComboBoxEx();
            this.cbx_Race = new xWidgets.GenericComboBoxEx();
            this.lcb_Ploc = new xWidgets.LocationComboBoxEx();
            this.pcb_Doc = new xWidgets.PhysicianComboBoxEx();
            this.mcb_ByCreate = new xWidgets.MultiColumnComboBox();
            this.mcb_Sex = new xWidgets.MultiColumnComboBox();
            this.gcb_SecondaryInsurance = new xWidgets.GenericComboBoxEx();
            this.cbx_SecondaryRelationship = new xWidgets.GenericComboBoxEx();
            this.gcb_PrimaryInsurance = new xWidgets.GenericComboBoxEx();
            this.cbx_PrimaryRelationship = new xWidgets.GenericComboBoxEx();
            this.cbx_GuarRelationship = new xWidgets.GenericComboBoxEx();
            this.gcb_BillingType = new xWidgets.GenericComboBoxEx();
            this.gcb_VisitType = new xWidgets.GenericComboBoxEx();
            this.dttb_Admit = new xWidgets.DateTimeTextBox();
            this.gcb_ReferenceLab = new xWidgets.GenericComboBoxEx();
            this.ttb_Collected = new xWidgets.TimeTextBox();
            this.ttb_Received = new xWidgets.TimeTextBox();
            this.ttb_Ordered = new xWidgets.TimeTextBox();
            this.dtb_Collected = new xWidgets.DateTextBox();
            this.dtb_Received = new xWidgets.DateTextBox();
            this.dtb_Ordered = new xWidgets.DateTextBox();
            this.cbexg_CollectedBy = new xWidgets.GenericComboBoxEx();
            this.cbexg_ReceivedBy = new xWidgets.GenericComboBoxEx();
            this.cbexg_OrderedBy = new xWidgets.GenericComboBoxEx();
            this.lcb_Oloc = new xWidgets.LocationComboBoxEx();
            this.pcb_Odoc = new xWidgets.PhysicianComboBoxEx();
            this.mcb_VolumeUnits = new xWidgets.MultiColumnComboBox();
            this.menuStrip1.SuspendLayout();
            this.tabContol_OrderEntry.SuspendLayout();
            this.tabPage_Demographics.SuspendLayout();
            this.gb_Patient.SuspendLayout();
            this.gb_MatchVisit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_MatchVisit)).BeginInit();
            this.tabPage_Insurance.SuspendLayout();
            this.gb_Secondary.SuspendLayout();
            this.gb_Primary.SuspendLayout();
            this.gb_Guarantor.SuspendLayout();
            this.gb_visit.SuspendLayout();
            this.tab_Sample.SuspendLayout();
            this.gb_icdTest.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_TestICD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Tab_Control)).BeginInit();
            this.Tab_Control.SuspendLayout();
            this.tab_LabOrder.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_LabRequest)).BeginInit();
            this.tab_MicroOrder.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_MicroRequest)).BeginInit();
            this.tab_SendOutOrder.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_SendOutRequest)).BeginInit();
            this.gb_Meds.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Meds)).BeginInit();
            this.gb_Sample.SuspendLayout();
            this.gb_ICD.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_SampleIcd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Panels)).BeginInit();
            this.tab_Containers.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Containers)).BeginInit();
            this.tab_ReferenceLab.SuspendLayout();
            this.gb_AOE.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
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
            this.clearToolStripMenuItem,
            this.lookupF3ToolStripMenuItem,
            this.helpF1ToolStripMenuItem1,
            this.importToolStripMenuItem});
            this.menuStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(367, 24);
            this.menuStrip1.TabIndex = 6;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F10;
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(72, 20);
            this.saveToolStripMenuItem.Text = "Save (F10)";
            this.saveToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.Save_Click);
            // 
            // clearToolStripMenuItem
            // 
            this.clearToolStripMenuItem.Name = "clearToolStripMenuItem";
            this.clearToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F11;
            this.clearToolStripMenuItem.Size = new System.Drawing.Size(75, 20);
            this.clearToolStripMenuItem.Text = "Clear (F11)";
            this.clearToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.clearToolStripMenuItem.Click += new System.EventHandler(this.Clear_Click);
            // 
            // lookupF3ToolStripMenuItem
            // 
            this.lookupF3ToolStripMenuItem.Name = "lookupF3ToolStripMenuItem";
            this.lookupF3ToolStripMenuItem.Size = new System.Drawing.Size(83, 20);
            this.lookupF3ToolStripMenuItem.Text = "LookUp (F3)";
            this.lookupF3ToolStripMenuItem.Click += new System.EventHandler(this.LookUp_Click);
            // 
            // helpF1ToolStripMenuItem1
            // 
            this.helpF1ToolStripMenuItem1.Name = "helpF1ToolStripMenuItem1";
            this.helpF1ToolStripMenuItem1.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.helpF1ToolStripMenuItem1.Size = new System.Drawing.Size(67, 20);
            this.helpF1ToolStripMenuItem1.Text = "Help (F1)";
            this.helpF1ToolStripMenuItem1.Click += new System.EventHandler(this.helpF1ToolStripMenuItem_Click);
            // 
            // importToolStripMenuItem
            // 
            this.importToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.labPakDemographicsToolStripMenuItem,
            this.purgeSamplesToolStripMenuItem,
            this.importHL7FilesToolStripMenuItem});
            this.importToolStripMenuItem.Name = "importToolStripMenuItem";
            this.importToolStripMenuItem.Size = new System.Drawing.Size(58, 20);
            this.importToolStripMenuItem.Text = "Utilities";
            // 
            // labPakDemographicsToolStripMenuItem
            // 
            this.labPakDemographicsToolStripMenuItem.Name = "labPakDemographicsToolStripMenuItem";
            this.labPakDemographicsToolStripMenuItem.Size = new System.Drawing.Size(231, 22);
            this.labPakDemographicsToolStripMenuItem.Text = "Import LabPak Demographics";
            this.labPakDemographicsToolStripMenuItem.Click += new System.EventHandler(this.labPakDemographicsToolStripMenuItem_Click);
            // 
            // purgeSamplesToolStripMenuItem
            // 
            this.purgeSamplesToolStripMenuItem.Name = "purgeSamplesToolStripMenuItem";
            this.purgeSamplesToolStripMenuItem.Size = new System.Drawing.Size(231, 22);
            this.purgeSamplesToolStripMenuItem.Text = "Purge Samples";
            this.purgeSamplesToolStripMenuItem.Click += new System.EventHandler(this.purgeSamplesToolStripMenuItem_Click);
            // 
            // importHL7FilesToolStripMenuItem
            // 
            this.importHL7FilesToolStripMenuItem.Name = "importHL7FilesToolStripMenuItem";
            this.importHL7FilesToolStripMenuItem.Size = new System.Drawing.Size(231, 22);
            this.importHL7FilesToolStripMenuItem.Text = "Import HL7 Files";
            this.importHL7FilesToolStripMenuItem.Click += new System.EventHandler(this.importHL7FilesToolStripMenuItem_Click);
            // 
            // lbl_RepeatOn
            // 
            this.lbl_RepeatOn.AutoSize = true;
            this.lbl_RepeatOn.BackColor = System.Drawing.Color.LemonChiffon;
            this.lbl_RepeatOn.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbl_RepeatOn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_RepeatOn.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lbl_RepeatOn.Location = new System.Drawing.Point(258, 34);
            this.lbl_RepeatOn.Name = "lbl_RepeatOn";
            this.lbl_RepeatOn.Size = new System.Drawing.Size(101, 15);
            this.lbl_RepeatOn.TabIndex = 79;
            this.lbl_RepeatOn.Text = "Repeat Test ON";
            this.lbl_RepeatOn.Visible = false;
            // 
            // lbl_sampaction
            // 
            this.lbl_sampaction.AutoSize = true;
            this.lbl_sampaction.BackColor = System.Drawing.Color.LemonChiffon;
            this.lbl_sampaction.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbl_sampaction.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_sampaction.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lbl_sampaction.Location = new System.Drawing.Point(370, 34);
            this.lbl_sampaction.Name = "lbl_sampaction";
            this.lbl_sampaction.Size = new System.Drawing.Size(90, 15);
            this.lbl_sampaction.TabIndex = 78;
            this.lbl_sampaction.Text = "Sample Action";
            this.lbl_sampaction.Visible = false;
            // 
            // lbl_action
            // 
            this.lbl_action.AutoSize = true;
            this.lbl_action.BackColor = System.Drawing.Color.LemonChiffon;
            this.lbl_action.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbl_action.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_action.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lbl_action.Location = new System.Drawing.Point(15, 34);
            this.lbl_action.Name = "lbl_action";
            this.lbl_action.Size = new System.Drawing.Size(89, 15);
            this.lbl_action.TabIndex = 77;
            this.lbl_action.Text = "Patient Action";
            this.lbl_action.Visible = false;
            // 
            // lbl_UserFeedback
            // 
            this.lbl_UserFeedback.AutoSize = true;
            this.lbl_UserFeedback.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_UserFeedback.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lbl_UserFeedback.Location = new System.Drawing.Point(16, 55);
            this.lbl_UserFeedback.Name = "lbl_UserFeedback";
            this.lbl_UserFeedback.Size = new System.Drawing.Size(233, 15);
            this.lbl_UserFeedback.TabIndex = 76;
            this.lbl_UserFeedback.Text = "Current Patient Sample information";
            this.lbl_UserFeedback.Visible = false;
            // 
            // tabContol_OrderEntry
            // 
            this.tabContol_OrderEntry.Controls.Add(this.tabPage_Demographics);
            this.tabContol_OrderEntry.Controls.Add(this.tabPage_Insurance);
            this.tabContol_OrderEntry.Controls.Add(this.tab_Sample);
            this.tabContol_OrderEntry.Controls.Add(this.tab_Containers);
            this.tabContol_OrderEntry.Controls.Add(this.tab_ReferenceLab);
            this.tabContol_OrderEntry.Location = new System.Drawing.Point(15, 83);
            this.tabContol_OrderEntry.Name = "tabContol_OrderEntry";
            this.tabContol_OrderEntry.SelectedIndex = 0;
            this.tabContol_OrderEntry.Size = new System.Drawing.Size(984, 624);
            this.tabContol_OrderEntry.TabIndex = 80;
            this.tabContol_OrderEntry.Visible = false;
            this.tabContol_OrderEntry.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabContol_OrderEntry_Selecting);
            // 
            // tabPage_Demographics
            // 
            this.tabPage_Demographics.BackColor = System.Drawing.Color.Transparent;
            this.tabPage_Demographics.Controls.Add(this.gb_Patient);
            this.tabPage_Demographics.Location = new System.Drawing.Point(4, 22);
            this.tabPage_Demographics.Name = "tabPage_Demographics";
            this.tabPage_Demographics.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_Demographics.Size = new System.Drawing.Size(976, 598);
            this.tabPage_Demographics.TabIndex = 0;
            this.tabPage_Demographics.Text = "Patient Demographics";
            // 
            // gb_Patient
            // 
            this.gb_Patient.BackColor = System.Drawing.Color.Transparent;
            this.gb_Patient.Controls.Add(this.cbx_EthnicGroup);
            this.gb_Patient.Controls.Add(this.lbl_EthnicGroup);
            this.gb_Patient.Controls.Add(this.gb_MatchVisit);
            this.gb_Patient.Controls.Add(this.lbl_xPortalIsNotFound);
            this.gb_Patient.Controls.Add(this.lbl_SalesRep);
            this.gb_Patient.Controls.Add(this.gcb_SalesRep);
            this.gb_Patient.Controls.Add(this.tb_Emrmrn);
            this.gb_Patient.Controls.Add(this.label85);
            this.gb_Patient.Controls.Add(this.dtb_Dob);
            this.gb_Patient.Controls.Add(this.ttb_Tob);
            this.gb_Patient.Controls.Add(this.cbx_Species);
            this.gb_Patient.Controls.Add(this.cbx_Race);
            this.gb_Patient.Controls.Add(this.lcb_Ploc);
            this.gb_Patient.Controls.Add(this.pcb_Doc);
            this.gb_Patient.Controls.Add(this.tb_city2);
            this.gb_Patient.Controls.Add(this.label80);
            this.gb_Patient.Controls.Add(this.label74);
            this.gb_Patient.Controls.Add(this.label73);
            this.gb_Patient.Controls.Add(this.label72);
            this.gb_Patient.Controls.Add(this.tb_MaidenName);
            this.gb_Patient.Controls.Add(this.label71);
            this.gb_Patient.Controls.Add(this.mcb_ByCreate);
            this.gb_Patient.Controls.Add(this.tb_dtcreate);
            this.gb_Patient.Controls.Add(this.label67);
            this.gb_Patient.Controls.Add(this.btn_PatientSaveAndNew);
            this.gb_Patient.Controls.Add(this.btn_PatientSave);
            this.gb_Patient.Controls.Add(this.btn_AddSample);
            this.gb_Patient.Controls.Add(this.mtb_zip);
            this.gb_Patient.Controls.Add(this.mtb_ssn);
            this.gb_Patient.Controls.Add(this.mtb_cell);
            this.gb_Patient.Controls.Add(this.mtb_wphone);
            this.gb_Patient.Controls.Add(this.mtb_hphone);
            this.gb_Patient.Controls.Add(this.rtb_comments);
            this.gb_Patient.Controls.Add(this.mcb_Sex);
            this.gb_Patient.Controls.Add(this.label30);
            this.gb_Patient.Controls.Add(this.tb_Email);
            this.gb_Patient.Controls.Add(this.label20);
            this.gb_Patient.Controls.Add(this.label19);
            this.gb_Patient.Controls.Add(this.label18);
            this.gb_Patient.Controls.Add(this.label17);
            this.gb_Patient.Controls.Add(this.label15);
            this.gb_Patient.Controls.Add(this.tb_country);
            this.gb_Patient.Controls.Add(this.label14);
            this.gb_Patient.Controls.Add(this.tb_state);
            this.gb_Patient.Controls.Add(this.label13);
            this.gb_Patient.Controls.Add(this.tb_city);
            this.gb_Patient.Controls.Add(this.label12);
            this.gb_Patient.Controls.Add(this.tb_Addr2);
            this.gb_Patient.Controls.Add(this.label11);
            this.gb_Patient.Controls.Add(this.tb_Addr1);
            this.gb_Patient.Controls.Add(this.label10);
            this.gb_Patient.Controls.Add(this.tb_MRN);
            this.gb_Patient.Controls.Add(this.tb_Middle);
            this.gb_Patient.Controls.Add(this.tb_Fname);
            this.gb_Patient.Controls.Add(this.tb_Lname);
            this.gb_Patient.Controls.Add(this.label8);
            this.gb_Patient.Controls.Add(this.label7);
            this.gb_Patient.Controls.Add(this.label6);
            this.gb_Patient.Controls.Add(this.label5);
            this.gb_Patient.Controls.Add(this.label4);
            this.gb_Patient.Controls.Add(this.label3);
            this.gb_Patient.Controls.Add(this.label2);
            this.gb_Patient.Controls.Add(this.label1);
            this.gb_Patient.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.gb_Patient.Location = new System.Drawing.Point(6, 6);
            this.gb_Patient.Name = "gb_Patient";
            this.gb_Patient.Size = new System.Drawing.Size(964, 538);
            this.gb_Patient.TabIndex = 0;
            this.gb_Patient.TabStop = false;
            this.gb_Patient.Text = "Patient Information";
            this.gb_Patient.TextChanged += new System.EventHandler(this.gb_Patient_TextChanged);
            // 
            // lbl_EthnicGroup
            // 
            this.lbl_EthnicGroup.AutoSize = true;
            this.lbl_EthnicGroup.Location = new System.Drawing.Point(570, 22);
            this.lbl_EthnicGroup.Name = "lbl_EthnicGroup";
            this.lbl_EthnicGroup.Size = new System.Drawing.Size(69, 13);
            this.lbl_EthnicGroup.TabIndex = 122;
            this.lbl_EthnicGroup.Tag = "lbl_pt_ethnicgroup";
            this.lbl_EthnicGroup.Text = "Ethnic Group";
            // 
            // gb_MatchVisit
            // 
            this.gb_MatchVisit.Controls.Add(this.fg_MatchVisit);
            this.gb_MatchVisit.Location = new System.Drawing.Point(815, 296);
            this.gb_MatchVisit.Name = "gb_MatchVisit";
            this.gb_MatchVisit.Size = new System.Drawing.Size(121, 180);
            this.gb_MatchVisit.TabIndex = 121;
            this.gb_MatchVisit.TabStop = false;
            this.gb_MatchVisit.Text = "Select Visit";
            // 
            // fg_MatchVisit
            // 
            this.fg_MatchVisit.ColumnInfo = "10,1,0,0,0,95,Columns:";
            this.fg_MatchVisit.Location = new System.Drawing.Point(8, 19);
            this.fg_MatchVisit.Name = "fg_MatchVisit";
            this.fg_MatchVisit.Rows.DefaultSize = 19;
            this.fg_MatchVisit.Size = new System.Drawing.Size(448, 150);
            this.fg_MatchVisit.TabIndex = 0;
            // 
            // lbl_xPortalIsNotFound
            // 
            this.lbl_xPortalIsNotFound.AutoSize = true;
            this.lbl_xPortalIsNotFound.Location = new System.Drawing.Point(496, 264);
            this.lbl_xPortalIsNotFound.Name = "lbl_xPortalIsNotFound";
            this.lbl_xPortalIsNotFound.Size = new System.Drawing.Size(41, 13);
            this.lbl_xPortalIsNotFound.TabIndex = 3;
            this.lbl_xPortalIsNotFound.Text = "label83";
            this.lbl_xPortalIsNotFound.Visible = false;
            // 
            // lbl_SalesRep
            // 
            this.lbl_SalesRep.AutoSize = true;
            this.lbl_SalesRep.Location = new System.Drawing.Point(251, 22);
            this.lbl_SalesRep.Name = "lbl_SalesRep";
            this.lbl_SalesRep.Size = new System.Drawing.Size(56, 13);
            this.lbl_SalesRep.TabIndex = 120;
            this.lbl_SalesRep.Tag = "lbl_pt_salesrep";
            this.lbl_SalesRep.Text = "Sales Rep";
            // 
            // tb_Emrmrn
            // 
            this.tb_Emrmrn.Location = new System.Drawing.Point(83, 19);
            this.tb_Emrmrn.MaxLength = 30;
            this.tb_Emrmrn.Name = "tb_Emrmrn";
            this.tb_Emrmrn.Size = new System.Drawing.Size(141, 20);
            this.tb_Emrmrn.TabIndex = 2;
            this.tb_Emrmrn.Tag = "pt_emrmrn";
            this.tb_Emrmrn.Leave += new System.EventHandler(this.tb_xPortalId_Leave);
            // 
            // label85
            // 
            this.label85.AutoSize = true;
            this.label85.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label85.Location = new System.Drawing.Point(16, 22);
            this.label85.Name = "label85";
            this.label85.Size = new System.Drawing.Size(59, 13);
            this.label85.TabIndex = 4;
            this.label85.Tag = "lbl_pt_emrmrn";
            this.label85.Text = "EMR MRN";
            // 
            // tb_city2
            // 
            this.tb_city2.Location = new System.Drawing.Point(543, 192);
            this.tb_city2.MaxLength = 20;
            this.tb_city2.Name = "tb_city2";
            this.tb_city2.Size = new System.Drawing.Size(130, 20);
            this.tb_city2.TabIndex = 110;
            this.tb_city2.Tag = "pt_city2";
            this.tb_city2.TextChanged += new System.EventHandler(this.Patient_TextChanged);
            // 
            // label80
            // 
            this.label80.AutoSize = true;
            this.label80.Location = new System.Drawing.Point(451, 194);
            this.label80.Name = "label80";
            this.label80.Size = new System.Drawing.Size(86, 13);
            this.label80.TabIndex = 109;
            this.label80.Tag = "lbl_pt_city2";
            this.label80.Text = "Provence/Island";
            // 
            // label74
            // 
            this.label74.AutoSize = true;
            this.label74.Location = new System.Drawing.Point(16, 119);
            this.label74.Name = "label74";
            this.label74.Size = new System.Drawing.Size(84, 13);
            this.label74.TabIndex = 107;
            this.label74.Tag = "lbl_pt_primarylocation";
            this.label74.Text = "Patient Location";
            // 
            // label73
            // 
            this.label73.AutoSize = true;
            this.label73.Location = new System.Drawing.Point(413, 119);
            this.label73.Name = "label73";
            this.label73.Size = new System.Drawing.Size(89, 13);
            this.label73.TabIndex = 105;
            this.label73.Tag = "lbl_pt_primaryphysician";
            this.label73.Text = "Primary Physician";
            // 
            // label72
            // 
            this.label72.AutoSize = true;
            this.label72.Location = new System.Drawing.Point(767, 81);
            this.label72.Name = "label72";
            this.label72.Size = new System.Drawing.Size(48, 13);
            this.label72.TabIndex = 103;
            this.label72.Tag = "lbl_pt_species";
            this.label72.Text = "Species:";
            // 
            // tb_MaidenName
            // 
            this.tb_MaidenName.Location = new System.Drawing.Point(757, 52);
            this.tb_MaidenName.MaxLength = 30;
            this.tb_MaidenName.Name = "tb_MaidenName";
            this.tb_MaidenName.Size = new System.Drawing.Size(159, 20);
            this.tb_MaidenName.TabIndex = 102;
            this.tb_MaidenName.Tag = "pt_maidenname";
            this.tb_MaidenName.TextChanged += new System.EventHandler(this.Patient_TextChanged);
            // 
            // label71
            // 
            this.label71.AutoSize = true;
            this.label71.Location = new System.Drawing.Point(637, 55);
            this.label71.Name = "label71";
            this.label71.Size = new System.Drawing.Size(114, 13);
            this.label71.TabIndex = 101;
            this.label71.Tag = "lbl_pt_maidenname";
            this.label71.Text = "Mothers Maiden Name";
            // 
            // tb_dtcreate
            // 
            this.tb_dtcreate.Location = new System.Drawing.Point(19, 257);
            this.tb_dtcreate.Name = "tb_dtcreate";
            this.tb_dtcreate.Size = new System.Drawing.Size(24, 20);
            this.tb_dtcreate.TabIndex = 99;
            this.tb_dtcreate.Tag = "s_dtcreate";
            this.tb_dtcreate.Visible = false;
            // 
            // label67
            // 
            this.label67.AutoSize = true;
            this.label67.Location = new System.Drawing.Point(9, 296);
            this.label67.Name = "label67";
            this.label67.Size = new System.Drawing.Size(130, 13);
            this.label67.TabIndex = 73;
            this.label67.Text = "Patient Record Comments";
            // 
            // btn_PatientSaveAndNew
            // 
            this.btn_PatientSaveAndNew.Location = new System.Drawing.Point(565, 495);
            this.btn_PatientSaveAndNew.Name = "btn_PatientSaveAndNew";
            this.btn_PatientSaveAndNew.Size = new System.Drawing.Size(123, 23);
            this.btn_PatientSaveAndNew.TabIndex = 72;
            this.btn_PatientSaveAndNew.Text = "Save and New Patient";
            this.btn_PatientSaveAndNew.UseVisualStyleBackColor = true;
            this.btn_PatientSaveAndNew.Visible = false;
            this.btn_PatientSaveAndNew.Click += new System.EventHandler(this.PatientSaveAndNew_Click);
            // 
            // btn_PatientSave
            // 
            this.btn_PatientSave.Location = new System.Drawing.Point(433, 495);
            this.btn_PatientSave.Name = "btn_PatientSave";
            this.btn_PatientSave.Size = new System.Drawing.Size(75, 23);
            this.btn_PatientSave.TabIndex = 71;
            this.btn_PatientSave.Text = "Save";
            this.btn_PatientSave.UseVisualStyleBackColor = true;
            this.btn_PatientSave.Visible = false;
            this.btn_PatientSave.Click += new System.EventHandler(this.PatientSave_Click);
            // 
            // btn_AddSample
            // 
            this.btn_AddSample.Location = new System.Drawing.Point(6, 495);
            this.btn_AddSample.Name = "btn_AddSample";
            this.btn_AddSample.Size = new System.Drawing.Size(75, 23);
            this.btn_AddSample.TabIndex = 70;
            this.btn_AddSample.Text = "Add Sample";
            this.btn_AddSample.UseVisualStyleBackColor = true;
            this.btn_AddSample.Click += new System.EventHandler(this.AddSample_Click);
            // 
            // mtb_zip
            // 
            this.mtb_zip.Location = new System.Drawing.Point(714, 192);
            this.mtb_zip.Mask = "00000-9999";
            this.mtb_zip.Name = "mtb_zip";
            this.mtb_zip.Size = new System.Drawing.Size(65, 20);
            this.mtb_zip.TabIndex = 69;
            this.mtb_zip.Tag = "pt_zip";
            this.mtb_zip.TextChanged += new System.EventHandler(this.Patient_TextChanged);
            // 
            // mtb_ssn
            // 
            this.mtb_ssn.Location = new System.Drawing.Point(556, 52);
            this.mtb_ssn.Mask = "000-00-0000";
            this.mtb_ssn.Name = "mtb_ssn";
            this.mtb_ssn.Size = new System.Drawing.Size(75, 20);
            this.mtb_ssn.TabIndex = 5;
            this.mtb_ssn.Tag = "pt_ssn";
            this.mtb_ssn.TextChanged += new System.EventHandler(this.Patient_TextChanged);
            // 
            // mtb_cell
            // 
            this.mtb_cell.Location = new System.Drawing.Point(340, 217);
            this.mtb_cell.Mask = "(999) 000-0000";
            this.mtb_cell.Name = "mtb_cell";
            this.mtb_cell.Size = new System.Drawing.Size(90, 20);
            this.mtb_cell.TabIndex = 65;
            this.mtb_cell.Tag = "pt_cell";
            this.mtb_cell.TextChanged += new System.EventHandler(this.Patient_TextChanged);
            // 
            // mtb_wphone
            // 
            this.mtb_wphone.Location = new System.Drawing.Point(212, 217);
            this.mtb_wphone.Mask = "(999) 000-0000";
            this.mtb_wphone.Name = "mtb_wphone";
            this.mtb_wphone.Size = new System.Drawing.Size(92, 20);
            this.mtb_wphone.TabIndex = 64;
            this.mtb_wphone.Tag = "pt_wphone";
            this.mtb_wphone.TextChanged += new System.EventHandler(this.Patient_TextChanged);
            // 
            // mtb_hphone
            // 
            this.mtb_hphone.Location = new System.Drawing.Point(79, 217);
            this.mtb_hphone.Mask = "(999) 000-0000";
            this.mtb_hphone.Name = "mtb_hphone";
            this.mtb_hphone.Size = new System.Drawing.Size(88, 20);
            this.mtb_hphone.TabIndex = 63;
            this.mtb_hphone.Tag = "pt_hphone";
            this.mtb_hphone.TextChanged += new System.EventHandler(this.Patient_TextChanged);
            // 
            // rtb_comments
            // 
            this.rtb_comments.Location = new System.Drawing.Point(12, 324);
            this.rtb_comments.Name = "rtb_comments";
            this.rtb_comments.Size = new System.Drawing.Size(676, 165);
            this.rtb_comments.TabIndex = 62;
            this.rtb_comments.Tag = "pt_comments";
            this.rtb_comments.Text = "";
            this.rtb_comments.TextChanged += new System.EventHandler(this.Patient_TextChanged);
            this.rtb_comments.Enter += new System.EventHandler(this.lookup_Enter);
            this.rtb_comments.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PatientComment_KeyDown);
            this.rtb_comments.Leave += new System.EventHandler(this.lookup_Leave);
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(401, 55);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(28, 13);
            this.label30.TabIndex = 60;
            this.label30.Tag = "lbl_pt_sex";
            this.label30.Text = "Sex:";
            // 
            // tb_Email
            // 
            this.tb_Email.Location = new System.Drawing.Point(474, 217);
            this.tb_Email.MaxLength = 40;
            this.tb_Email.Name = "tb_Email";
            this.tb_Email.Size = new System.Drawing.Size(145, 20);
            this.tb_Email.TabIndex = 37;
            this.tb_Email.Tag = "pt_email";
            this.tb_Email.TextChanged += new System.EventHandler(this.Patient_TextChanged);
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(436, 220);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(32, 13);
            this.label20.TabIndex = 33;
            this.label20.Tag = "lbl_pt_email";
            this.label20.Text = "Email";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(310, 220);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(24, 13);
            this.label19.TabIndex = 32;
            this.label19.Tag = "lbl_pt_cell";
            this.label19.Text = "Cell";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(173, 220);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(33, 13);
            this.label18.TabIndex = 31;
            this.label18.Tag = "lbl_pt_wphone";
            this.label18.Text = "Work";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(32, 220);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(35, 13);
            this.label17.TabIndex = 30;
            this.label17.Tag = "lbl_pt_hphone";
            this.label17.Text = "Home";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(689, 195);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(25, 13);
            this.label15.TabIndex = 27;
            this.label15.Tag = "lbl_pt_zip";
            this.label15.Text = "Zip:";
            // 
            // tb_country
            // 
            this.tb_country.Location = new System.Drawing.Point(836, 191);
            this.tb_country.MaxLength = 20;
            this.tb_country.Name = "tb_country";
            this.tb_country.Size = new System.Drawing.Size(100, 20);
            this.tb_country.TabIndex = 26;
            this.tb_country.Tag = "pt_country";
            this.tb_country.TextChanged += new System.EventHandler(this.Patient_TextChanged);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(790, 194);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(46, 13);
            this.label14.TabIndex = 25;
            this.label14.Tag = "lbl_pt_country";
            this.label14.Text = "Country:";
            // 
            // tb_state
            // 
            this.tb_state.Location = new System.Drawing.Point(375, 191);
            this.tb_state.MaxLength = 2;
            this.tb_state.Name = "tb_state";
            this.tb_state.Size = new System.Drawing.Size(39, 20);
            this.tb_state.TabIndex = 24;
            this.tb_state.Tag = "pt_state";
            this.tb_state.TextChanged += new System.EventHandler(this.Patient_TextChanged);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(337, 194);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(32, 13);
            this.label13.TabIndex = 23;
            this.label13.Tag = "lbl_pt_state";
            this.label13.Text = "State";
            // 
            // tb_city
            // 
            this.tb_city.Location = new System.Drawing.Point(86, 191);
            this.tb_city.MaxLength = 64;
            this.tb_city.Name = "tb_city";
            this.tb_city.Size = new System.Drawing.Size(236, 20);
            this.tb_city.TabIndex = 22;
            this.tb_city.Tag = "pt_city";
            this.tb_city.TextChanged += new System.EventHandler(this.Patient_TextChanged);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(46, 194);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(24, 13);
            this.label12.TabIndex = 21;
            this.label12.Tag = "lbl_pt_city";
            this.label12.Text = "City";
            // 
            // tb_Addr2
            // 
            this.tb_Addr2.Location = new System.Drawing.Point(415, 166);
            this.tb_Addr2.MaxLength = 64;
            this.tb_Addr2.Name = "tb_Addr2";
            this.tb_Addr2.Size = new System.Drawing.Size(258, 20);
            this.tb_Addr2.TabIndex = 20;
            this.tb_Addr2.Tag = "pt_addr2";
            this.tb_Addr2.TextChanged += new System.EventHandler(this.Patient_TextChanged);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(308, 168);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(106, 13);
            this.label11.TabIndex = 19;
            this.label11.Tag = "lbl_pt_addr2";
            this.label11.Text = "Suite/Apt, additional;";
            // 
            // tb_Addr1
            // 
            this.tb_Addr1.Location = new System.Drawing.Point(86, 165);
            this.tb_Addr1.MaxLength = 64;
            this.tb_Addr1.Name = "tb_Addr1";
            this.tb_Addr1.Size = new System.Drawing.Size(218, 20);
            this.tb_Addr1.TabIndex = 18;
            this.tb_Addr1.Tag = "pt_addr1";
            this.tb_Addr1.TextChanged += new System.EventHandler(this.Patient_TextChanged);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(1, 168);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(79, 13);
            this.label10.TabIndex = 17;
            this.label10.Tag = "lbl_pt_addr1";
            this.label10.Text = "Street Address:";
            // 
            // tb_MRN
            // 
            this.tb_MRN.Location = new System.Drawing.Point(86, 52);
            this.tb_MRN.MaxLength = 20;
            this.tb_MRN.Name = "tb_MRN";
            this.tb_MRN.Size = new System.Drawing.Size(105, 20);
            this.tb_MRN.TabIndex = 0;
            this.tb_MRN.Tag = "pt_mrn";
            this.tb_MRN.TextChanged += new System.EventHandler(this.Patient_TextChanged);
            this.tb_MRN.Enter += new System.EventHandler(this.lookup_Enter);
            this.tb_MRN.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MRN_KeyDown);
            this.tb_MRN.Leave += new System.EventHandler(this.lookup_Leave);
            this.tb_MRN.Validating += new System.ComponentModel.CancelEventHandler(this.mrn_Validating);
            // 
            // tb_Middle
            // 
            this.tb_Middle.Location = new System.Drawing.Point(559, 78);
            this.tb_Middle.MaxLength = 1;
            this.tb_Middle.Name = "tb_Middle";
            this.tb_Middle.Size = new System.Drawing.Size(32, 20);
            this.tb_Middle.TabIndex = 8;
            this.tb_Middle.Tag = "pt_mi";
            this.tb_Middle.TextChanged += new System.EventHandler(this.Patient_TextChanged);
            this.tb_Middle.Enter += new System.EventHandler(this.lookup_Enter);
            this.tb_Middle.Leave += new System.EventHandler(this.lookup_Leave);
            // 
            // tb_Fname
            // 
            this.tb_Fname.Location = new System.Drawing.Point(355, 78);
            this.tb_Fname.MaxLength = 30;
            this.tb_Fname.Name = "tb_Fname";
            this.tb_Fname.Size = new System.Drawing.Size(153, 20);
            this.tb_Fname.TabIndex = 7;
            this.tb_Fname.Tag = "pt_fname";
            this.tb_Fname.TextChanged += new System.EventHandler(this.Patient_TextChanged);
            this.tb_Fname.Enter += new System.EventHandler(this.lookup_Enter);
            this.tb_Fname.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PatientName_KeyDown);
            this.tb_Fname.Leave += new System.EventHandler(this.lookup_Leave);
            // 
            // tb_Lname
            // 
            this.tb_Lname.Location = new System.Drawing.Point(86, 78);
            this.tb_Lname.MaxLength = 30;
            this.tb_Lname.Name = "tb_Lname";
            this.tb_Lname.Size = new System.Drawing.Size(198, 20);
            this.tb_Lname.TabIndex = 6;
            this.tb_Lname.Tag = "pt_lname";
            this.tb_Lname.TextChanged += new System.EventHandler(this.Patient_TextChanged);
            this.tb_Lname.Enter += new System.EventHandler(this.lookup_Enter);
            this.tb_Lname.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PatientName_KeyDown);
            this.tb_Lname.Leave += new System.EventHandler(this.lookup_Leave);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(599, 81);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(36, 13);
            this.label8.TabIndex = 7;
            this.label8.Tag = "lbl_pt_race";
            this.label8.Text = "Race:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(310, 55);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(29, 13);
            this.label7.TabIndex = 6;
            this.label7.Tag = "lbl_pt_tob";
            this.label7.Text = "TOB";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(202, 55);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(33, 13);
            this.label6.TabIndex = 5;
            this.label6.Tag = "lbl_pt_dob";
            this.label6.Text = "DOB:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(532, 81);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(18, 13);
            this.label5.TabIndex = 4;
            this.label5.Tag = "lbl_pt_mi";
            this.label5.Text = "Mi";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(323, 81);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(26, 13);
            this.label4.TabIndex = 3;
            this.label4.Tag = "lbl_pt_fname";
            this.label4.Text = "First";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(9, 81);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(61, 13);
            this.label3.TabIndex = 2;
            this.label3.Tag = "lbl_pt_lname";
            this.label3.Text = "Name, Last";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(518, 55);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(32, 13);
            this.label2.TabIndex = 1;
            this.label2.Tag = "lbl_pt_ssn";
            this.label2.Text = "SSN:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label1.Location = new System.Drawing.Point(9, 55);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(71, 13);
            this.label1.TabIndex = 0;
            this.label1.Tag = "lbl_pt_mrn";
            this.label1.Text = "Patient MRN:";
            // 
            // tabPage_Insurance
            // 
            this.tabPage_Insurance.Controls.Add(this.gb_Secondary);
            this.tabPage_Insurance.Controls.Add(this.gb_Primary);
            this.tabPage_Insurance.Controls.Add(this.gb_Guarantor);
            this.tabPage_Insurance.Controls.Add(this.gb_visit);
            this.tabPage_Insurance.Location = new System.Drawing.Point(4, 22);
            this.tabPage_Insurance.Name = "tabPage_Insurance";
            this.tabPage_Insurance.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_Insurance.Size = new System.Drawing.Size(976, 598);
            this.tabPage_Insurance.TabIndex = 1;
            this.tabPage_Insurance.Text = "Encounter";
            this.tabPage_Insurance.UseVisualStyleBackColor = true;
            // 
            // gb_Secondary
            // 
            this.gb_Secondary.Controls.Add(this.gcb_SecondaryInsurance);
            this.gb_Secondary.Controls.Add(this.cbx_SecondaryRelationship);
            this.gb_Secondary.Controls.Add(this.tb_siPolicyNo);
            this.gb_Secondary.Controls.Add(this.label66);
            this.gb_Secondary.Controls.Add(this.label58);
            this.gb_Secondary.Controls.Add(this.tb_siMI);
            this.gb_Secondary.Controls.Add(this.label59);
            this.gb_Secondary.Controls.Add(this.tb_siFirstName);
            this.gb_Secondary.Controls.Add(this.label60);
            this.gb_Secondary.Controls.Add(this.tb_siLastName);
            this.gb_Secondary.Controls.Add(this.label61);
            this.gb_Secondary.Controls.Add(this.tb_siPlanCode);
            this.gb_Secondary.Controls.Add(this.label62);
            this.gb_Secondary.Controls.Add(this.tb_siGroupNo);
            this.gb_Secondary.Controls.Add(this.label63);
            this.gb_Secondary.Controls.Add(this.label64);
            this.gb_Secondary.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.gb_Secondary.Location = new System.Drawing.Point(16, 435);
            this.gb_Secondary.Name = "gb_Secondary";
            this.gb_Secondary.Size = new System.Drawing.Size(935, 137);
            this.gb_Secondary.TabIndex = 10;
            this.gb_Secondary.TabStop = false;
            this.gb_Secondary.Text = "Secondary Insurance";
            // 
            // tb_siPolicyNo
            // 
            this.tb_siPolicyNo.Location = new System.Drawing.Point(801, 30);
            this.tb_siPolicyNo.MaxLength = 20;
            this.tb_siPolicyNo.Name = "tb_siPolicyNo";
            this.tb_siPolicyNo.Size = new System.Drawing.Size(128, 20);
            this.tb_siPolicyNo.TabIndex = 101;
            this.tb_siPolicyNo.Tag = "vins_spolicy";
            // 
            // label66
            // 
            this.label66.AutoSize = true;
            this.label66.Location = new System.Drawing.Point(743, 33);
            this.label66.Name = "label66";
            this.label66.Size = new System.Drawing.Size(52, 13);
            this.label66.TabIndex = 100;
            this.label66.Tag = "lbl_vins_spolicy";
            this.label66.Text = "Policy No";
            // 
            // label58
            // 
            this.label58.AutoSize = true;
            this.label58.Location = new System.Drawing.Point(8, 90);
            this.label58.Name = "label58";
            this.label58.Size = new System.Drawing.Size(113, 13);
            this.label58.TabIndex = 98;
            this.label58.Tag = "lbl_vins_srelationship";
            this.label58.Text = "Relationship to Patient";
            // 
            // tb_siMI
            // 
            this.tb_siMI.Location = new System.Drawing.Point(661, 60);
            this.tb_siMI.MaxLength = 1;
            this.tb_siMI.Name = "tb_siMI";
            this.tb_siMI.Size = new System.Drawing.Size(45, 20);
            this.tb_siMI.TabIndex = 97;
            this.tb_siMI.Tag = "vins_smi";
            // 
            // label59
            // 
            this.label59.AutoSize = true;
            this.label59.Location = new System.Drawing.Point(587, 63);
            this.label59.Name = "label59";
            this.label59.Size = new System.Drawing.Size(65, 13);
            this.label59.TabIndex = 96;
            this.label59.Tag = "lbl_vins_smi";
            this.label59.Text = "Middle Initial";
            // 
            // tb_siFirstName
            // 
            this.tb_siFirstName.Location = new System.Drawing.Point(354, 60);
            this.tb_siFirstName.MaxLength = 40;
            this.tb_siFirstName.Name = "tb_siFirstName";
            this.tb_siFirstName.Size = new System.Drawing.Size(208, 20);
            this.tb_siFirstName.TabIndex = 95;
            this.tb_siFirstName.Tag = "vins_sfname";
            // 
            // label60
            // 
            this.label60.AutoSize = true;
            this.label60.Location = new System.Drawing.Point(322, 63);
            this.label60.Name = "label60";
            this.label60.Size = new System.Drawing.Size(26, 13);
            this.label60.TabIndex = 94;
            this.label60.Tag = "lbl_vins_sfname";
            this.label60.Text = "First";
            // 
            // tb_siLastName
            // 
            this.tb_siLastName.Location = new System.Drawing.Point(107, 60);
            this.tb_siLastName.MaxLength = 40;
            this.tb_siLastName.Name = "tb_siLastName";
            this.tb_siLastName.Size = new System.Drawing.Size(199, 20);
            this.tb_siLastName.TabIndex = 93;
            this.tb_siLastName.Tag = "vins_slname";
            // 
            // label61
            // 
            this.label61.AutoSize = true;
            this.label61.Location = new System.Drawing.Point(5, 63);
            this.label61.Name = "label61";
            this.label61.Size = new System.Drawing.Size(96, 13);
            this.label61.TabIndex = 92;
            this.label61.Tag = "lbl_vins_slname";
            this.label61.Text = "Insured Name Last";
            // 
            // tb_siPlanCode
            // 
            this.tb_siPlanCode.Location = new System.Drawing.Point(616, 30);
            this.tb_siPlanCode.MaxLength = 20;
            this.tb_siPlanCode.Name = "tb_siPlanCode";
            this.tb_siPlanCode.Size = new System.Drawing.Size(100, 20);
            this.tb_siPlanCode.TabIndex = 91;
            this.tb_siPlanCode.Tag = "vins_splancode";
            // 
            // label62
            // 
            this.label62.AutoSize = true;
            this.label62.Location = new System.Drawing.Point(544, 33);
            this.label62.Name = "label62";
            this.label62.Size = new System.Drawing.Size(65, 13);
            this.label62.TabIndex = 90;
            this.label62.Tag = "lbl_vins_splancode";
            this.label62.Text = "Carrier Code";
            // 
            // tb_siGroupNo
            // 
            this.tb_siGroupNo.Location = new System.Drawing.Point(425, 30);
            this.tb_siGroupNo.MaxLength = 20;
            this.tb_siGroupNo.Name = "tb_siGroupNo";
            this.tb_siGroupNo.Size = new System.Drawing.Size(100, 20);
            this.tb_siGroupNo.TabIndex = 89;
            this.tb_siGroupNo.Tag = "vins_sgroup";
            // 
            // label63
            // 
            this.label63.AutoSize = true;
            this.label63.Location = new System.Drawing.Point(343, 33);
            this.label63.Name = "label63";
            this.label63.Size = new System.Drawing.Size(76, 13);
            this.label63.TabIndex = 88;
            this.label63.Tag = "lbl_vins_sgroup";
            this.label63.Text = "Group Number";
            // 
            // label64
            // 
            this.label64.AutoSize = true;
            this.label64.Location = new System.Drawing.Point(19, 28);
            this.label64.Name = "label64";
            this.label64.Size = new System.Drawing.Size(82, 13);
            this.label64.TabIndex = 86;
            this.label64.Tag = "lbl_vins_sinsurance";
            this.label64.Text = "Company Name";
            // 
            // gb_Primary
            // 
            this.gb_Primary.Controls.Add(this.gcb_PrimaryInsurance);
            this.gb_Primary.Controls.Add(this.cbx_PrimaryRelationship);
            this.gb_Primary.Controls.Add(this.tb_piPolicyNo);
            this.gb_Primary.Controls.Add(this.label65);
            this.gb_Primary.Controls.Add(this.label57);
            this.gb_Primary.Controls.Add(this.tb_piMI);
            this.gb_Primary.Controls.Add(this.label54);
            this.gb_Primary.Controls.Add(this.tb_piFirstName);
            this.gb_Primary.Controls.Add(this.label55);
            this.gb_Primary.Controls.Add(this.tb_piLastName);
            this.gb_Primary.Controls.Add(this.label56);
            this.gb_Primary.Controls.Add(this.tb_piPlanCode);
            this.gb_Primary.Controls.Add(this.label53);
            this.gb_Primary.Controls.Add(this.tb_piGroupNo);
            this.gb_Primary.Controls.Add(this.lbl_ptgrp);
            this.gb_Primary.Controls.Add(this.label52);
            this.gb_Primary.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.gb_Primary.Location = new System.Drawing.Point(16, 303);
            this.gb_Primary.Name = "gb_Primary";
            this.gb_Primary.Size = new System.Drawing.Size(935, 126);
            this.gb_Primary.TabIndex = 9;
            this.gb_Primary.TabStop = false;
            this.gb_Primary.Text = "Primary Insurance";
            // 
            // tb_piPolicyNo
            // 
            this.tb_piPolicyNo.Location = new System.Drawing.Point(790, 36);
            this.tb_piPolicyNo.MaxLength = 20;
            this.tb_piPolicyNo.Name = "tb_piPolicyNo";
            this.tb_piPolicyNo.Size = new System.Drawing.Size(128, 20);
            this.tb_piPolicyNo.TabIndex = 87;
            this.tb_piPolicyNo.Tag = "vins_ppolicy";
            // 
            // label65
            // 
            this.label65.AutoSize = true;
            this.label65.Location = new System.Drawing.Point(733, 39);
            this.label65.Name = "label65";
            this.label65.Size = new System.Drawing.Size(52, 13);
            this.label65.TabIndex = 86;
            this.label65.Tag = "lbl_vins_ppolicy";
            this.label65.Text = "Policy No";
            // 
            // label57
            // 
            this.label57.AutoSize = true;
            this.label57.Location = new System.Drawing.Point(8, 96);
            this.label57.Name = "label57";
            this.label57.Size = new System.Drawing.Size(113, 13);
            this.label57.TabIndex = 84;
            this.label57.Tag = "lbl_vins_prelationship";
            this.label57.Text = "Relationship to Patient";
            // 
            // tb_piMI
            // 
            this.tb_piMI.Location = new System.Drawing.Point(661, 66);
            this.tb_piMI.MaxLength = 1;
            this.tb_piMI.Name = "tb_piMI";
            this.tb_piMI.Size = new System.Drawing.Size(45, 20);
            this.tb_piMI.TabIndex = 11;
            this.tb_piMI.Tag = "vins_pmi";
            // 
            // label54
            // 
            this.label54.AutoSize = true;
            this.label54.Location = new System.Drawing.Point(587, 69);
            this.label54.Name = "label54";
            this.label54.Size = new System.Drawing.Size(65, 13);
            this.label54.TabIndex = 10;
            this.label54.Tag = "lbl_vins_pmi";
            this.label54.Text = "Middle Initial";
            // 
            // tb_piFirstName
            // 
            this.tb_piFirstName.Location = new System.Drawing.Point(354, 66);
            this.tb_piFirstName.MaxLength = 40;
            this.tb_piFirstName.Name = "tb_piFirstName";
            this.tb_piFirstName.Size = new System.Drawing.Size(208, 20);
            this.tb_piFirstName.TabIndex = 9;
            this.tb_piFirstName.Tag = "vins_pfname";
            // 
            // label55
            // 
            this.label55.AutoSize = true;
            this.label55.Location = new System.Drawing.Point(322, 69);
            this.label55.Name = "label55";
            this.label55.Size = new System.Drawing.Size(26, 13);
            this.label55.TabIndex = 8;
            this.label55.Tag = "lbl_vins_pfname";
            this.label55.Text = "First";
            // 
            // tb_piLastName
            // 
            this.tb_piLastName.Location = new System.Drawing.Point(107, 66);
            this.tb_piLastName.MaxLength = 40;
            this.tb_piLastName.Name = "tb_piLastName";
            this.tb_piLastName.Size = new System.Drawing.Size(199, 20);
            this.tb_piLastName.TabIndex = 7;
            this.tb_piLastName.Tag = "vins_plname";
            // 
            // label56
            // 
            this.label56.AutoSize = true;
            this.label56.Location = new System.Drawing.Point(5, 69);
            this.label56.Name = "label56";
            this.label56.Size = new System.Drawing.Size(96, 13);
            this.label56.TabIndex = 6;
            this.label56.Tag = "lbl_vins_plname";
            this.label56.Text = "Insured Name Last";
            // 
            // tb_piPlanCode
            // 
            this.tb_piPlanCode.Location = new System.Drawing.Point(616, 36);
            this.tb_piPlanCode.MaxLength = 20;
            this.tb_piPlanCode.Name = "tb_piPlanCode";
            this.tb_piPlanCode.Size = new System.Drawing.Size(100, 20);
            this.tb_piPlanCode.TabIndex = 5;
            this.tb_piPlanCode.Tag = "vins_pplancode";
            // 
            // label53
            // 
            this.label53.AutoSize = true;
            this.label53.Location = new System.Drawing.Point(544, 39);
            this.label53.Name = "label53";
            this.label53.Size = new System.Drawing.Size(65, 13);
            this.label53.TabIndex = 4;
            this.label53.Tag = "lbl_vins_pplancode";
            this.label53.Text = "Carrier Code";
            // 
            // tb_piGroupNo
            // 
            this.tb_piGroupNo.Location = new System.Drawing.Point(425, 36);
            this.tb_piGroupNo.MaxLength = 20;
            this.tb_piGroupNo.Name = "tb_piGroupNo";
            this.tb_piGroupNo.Size = new System.Drawing.Size(100, 20);
            this.tb_piGroupNo.TabIndex = 3;
            this.tb_piGroupNo.Tag = "vins_pgroup";
            // 
            // lbl_ptgrp
            // 
            this.lbl_ptgrp.AutoSize = true;
            this.lbl_ptgrp.Location = new System.Drawing.Point(343, 39);
            this.lbl_ptgrp.Name = "lbl_ptgrp";
            this.lbl_ptgrp.Size = new System.Drawing.Size(76, 13);
            this.lbl_ptgrp.TabIndex = 2;
            this.lbl_ptgrp.Tag = "lbl_vins_pgroup";
            this.lbl_ptgrp.Text = "Group Number";
            // 
            // label52
            // 
            this.label52.AutoSize = true;
            this.label52.Location = new System.Drawing.Point(19, 39);
            this.label52.Name = "label52";
            this.label52.Size = new System.Drawing.Size(82, 13);
            this.label52.TabIndex = 0;
            this.label52.Tag = "lbl_gcb_PrimaryInsurance";
            this.label52.Text = "Company Name";
            // 
            // gb_Guarantor
            // 
            this.gb_Guarantor.Controls.Add(this.cbx_GuarRelationship);
            this.gb_Guarantor.Controls.Add(this.tb_gcity2);
            this.gb_Guarantor.Controls.Add(this.label81);
            this.gb_Guarantor.Controls.Add(this.ckb_WorkmansComp);
            this.gb_Guarantor.Controls.Add(this.label51);
            this.gb_Guarantor.Controls.Add(this.mtb_gZip);
            this.gb_Guarantor.Controls.Add(this.tb_gMiddle);
            this.gb_Guarantor.Controls.Add(this.label45);
            this.gb_Guarantor.Controls.Add(this.label44);
            this.gb_Guarantor.Controls.Add(this.tb_gCountry);
            this.gb_Guarantor.Controls.Add(this.tb_gFirstName);
            this.gb_Guarantor.Controls.Add(this.label46);
            this.gb_Guarantor.Controls.Add(this.label43);
            this.gb_Guarantor.Controls.Add(this.tb_gState);
            this.gb_Guarantor.Controls.Add(this.tb_gLastName);
            this.gb_Guarantor.Controls.Add(this.label47);
            this.gb_Guarantor.Controls.Add(this.label42);
            this.gb_Guarantor.Controls.Add(this.tb_gCity);
            this.gb_Guarantor.Controls.Add(this.tb_gAddr1);
            this.gb_Guarantor.Controls.Add(this.label48);
            this.gb_Guarantor.Controls.Add(this.label50);
            this.gb_Guarantor.Controls.Add(this.tb_gAddr2);
            this.gb_Guarantor.Controls.Add(this.label49);
            this.gb_Guarantor.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.gb_Guarantor.Location = new System.Drawing.Point(16, 148);
            this.gb_Guarantor.Name = "gb_Guarantor";
            this.gb_Guarantor.Size = new System.Drawing.Size(935, 149);
            this.gb_Guarantor.TabIndex = 8;
            this.gb_Guarantor.TabStop = false;
            this.gb_Guarantor.Text = "Guarantor Information";
            // 
            // tb_gcity2
            // 
            this.tb_gcity2.Location = new System.Drawing.Point(531, 78);
            this.tb_gcity2.MaxLength = 20;
            this.tb_gcity2.Name = "tb_gcity2";
            this.tb_gcity2.Size = new System.Drawing.Size(152, 20);
            this.tb_gcity2.TabIndex = 87;
            this.tb_gcity2.Tag = "vins_gcity2";
            // 
            // label81
            // 
            this.label81.AutoSize = true;
            this.label81.Location = new System.Drawing.Point(439, 81);
            this.label81.Name = "label81";
            this.label81.Size = new System.Drawing.Size(86, 13);
            this.label81.TabIndex = 86;
            this.label81.Tag = "lbl_vins_gcity2";
            this.label81.Text = "Provence/Island";
            // 
            // ckb_WorkmansComp
            // 
            this.ckb_WorkmansComp.AutoSize = true;
            this.ckb_WorkmansComp.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ckb_WorkmansComp.Location = new System.Drawing.Point(650, 106);
            this.ckb_WorkmansComp.Name = "ckb_WorkmansComp";
            this.ckb_WorkmansComp.Size = new System.Drawing.Size(148, 17);
            this.ckb_WorkmansComp.TabIndex = 84;
            this.ckb_WorkmansComp.Tag = "vins_workmanscomp";
            this.ckb_WorkmansComp.Text = "Workmans\'s Comp Claim?";
            this.ckb_WorkmansComp.UseVisualStyleBackColor = true;
            // 
            // label51
            // 
            this.label51.AutoSize = true;
            this.label51.Location = new System.Drawing.Point(350, 107);
            this.label51.Name = "label51";
            this.label51.Size = new System.Drawing.Size(113, 13);
            this.label51.TabIndex = 82;
            this.label51.Tag = "lbl_vins_grelationship";
            this.label51.Text = "Relationship to Patient";
            // 
            // mtb_gZip
            // 
            this.mtb_gZip.Location = new System.Drawing.Point(232, 104);
            this.mtb_gZip.Mask = "00000-9999";
            this.mtb_gZip.Name = "mtb_gZip";
            this.mtb_gZip.Size = new System.Drawing.Size(65, 20);
            this.mtb_gZip.TabIndex = 81;
            this.mtb_gZip.Tag = "vins_gzip";
            // 
            // tb_gMiddle
            // 
            this.tb_gMiddle.Location = new System.Drawing.Point(650, 26);
            this.tb_gMiddle.MaxLength = 1;
            this.tb_gMiddle.Name = "tb_gMiddle";
            this.tb_gMiddle.Size = new System.Drawing.Size(61, 20);
            this.tb_gMiddle.TabIndex = 5;
            this.tb_gMiddle.Tag = "vins_gmi";
            // 
            // label45
            // 
            this.label45.AutoSize = true;
            this.label45.Location = new System.Drawing.Point(207, 107);
            this.label45.Name = "label45";
            this.label45.Size = new System.Drawing.Size(25, 13);
            this.label45.TabIndex = 80;
            this.label45.Tag = "lbl_vins_gzip";
            this.label45.Text = "Zip:";
            // 
            // label44
            // 
            this.label44.AutoSize = true;
            this.label44.Location = new System.Drawing.Point(576, 29);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(65, 13);
            this.label44.TabIndex = 4;
            this.label44.Tag = "lbl_vins_gmi";
            this.label44.Text = "Middle Initial";
            // 
            // tb_gCountry
            // 
            this.tb_gCountry.Location = new System.Drawing.Point(96, 104);
            this.tb_gCountry.MaxLength = 30;
            this.tb_gCountry.Name = "tb_gCountry";
            this.tb_gCountry.Size = new System.Drawing.Size(100, 20);
            this.tb_gCountry.TabIndex = 79;
            this.tb_gCountry.Tag = "vins_gcountry";
            // 
            // tb_gFirstName
            // 
            this.tb_gFirstName.Location = new System.Drawing.Point(343, 26);
            this.tb_gFirstName.MaxLength = 40;
            this.tb_gFirstName.Name = "tb_gFirstName";
            this.tb_gFirstName.Size = new System.Drawing.Size(208, 20);
            this.tb_gFirstName.TabIndex = 3;
            this.tb_gFirstName.Tag = "vins_gfname";
            // 
            // label46
            // 
            this.label46.AutoSize = true;
            this.label46.Location = new System.Drawing.Point(50, 107);
            this.label46.Name = "label46";
            this.label46.Size = new System.Drawing.Size(46, 13);
            this.label46.TabIndex = 78;
            this.label46.Tag = "lbl_vins_gcountry";
            this.label46.Text = "Country:";
            // 
            // label43
            // 
            this.label43.AutoSize = true;
            this.label43.Location = new System.Drawing.Point(311, 29);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(26, 13);
            this.label43.TabIndex = 2;
            this.label43.Tag = "lbl_vins_gfname";
            this.label43.Text = "First";
            // 
            // tb_gState
            // 
            this.tb_gState.Location = new System.Drawing.Point(385, 78);
            this.tb_gState.MaxLength = 2;
            this.tb_gState.Name = "tb_gState";
            this.tb_gState.Size = new System.Drawing.Size(34, 20);
            this.tb_gState.TabIndex = 77;
            this.tb_gState.Tag = "vins_gstate";
            // 
            // tb_gLastName
            // 
            this.tb_gLastName.Location = new System.Drawing.Point(96, 26);
            this.tb_gLastName.MaxLength = 40;
            this.tb_gLastName.Name = "tb_gLastName";
            this.tb_gLastName.Size = new System.Drawing.Size(199, 20);
            this.tb_gLastName.TabIndex = 1;
            this.tb_gLastName.Tag = "vins_glname";
            this.tb_gLastName.Enter += new System.EventHandler(this.tb_gLastName_Enter);
            this.tb_gLastName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tb_gLastName_KeyDown);
            this.tb_gLastName.Leave += new System.EventHandler(this.tb_gLastName_Leave);
            // 
            // label47
            // 
            this.label47.AutoSize = true;
            this.label47.Location = new System.Drawing.Point(347, 81);
            this.label47.Name = "label47";
            this.label47.Size = new System.Drawing.Size(32, 13);
            this.label47.TabIndex = 76;
            this.label47.Tag = "lbl_vins_gstate";
            this.label47.Text = "State";
            // 
            // label42
            // 
            this.label42.AutoSize = true;
            this.label42.Location = new System.Drawing.Point(32, 29);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(58, 13);
            this.label42.TabIndex = 0;
            this.label42.Tag = "lbl_vins_glname";
            this.label42.Text = "Name Last";
            // 
            // tb_gCity
            // 
            this.tb_gCity.Location = new System.Drawing.Point(96, 78);
            this.tb_gCity.MaxLength = 64;
            this.tb_gCity.Name = "tb_gCity";
            this.tb_gCity.Size = new System.Drawing.Size(236, 20);
            this.tb_gCity.TabIndex = 75;
            this.tb_gCity.Tag = "vins_gcity";
            // 
            // tb_gAddr1
            // 
            this.tb_gAddr1.Location = new System.Drawing.Point(96, 52);
            this.tb_gAddr1.MaxLength = 64;
            this.tb_gAddr1.Name = "tb_gAddr1";
            this.tb_gAddr1.Size = new System.Drawing.Size(218, 20);
            this.tb_gAddr1.TabIndex = 71;
            this.tb_gAddr1.Tag = "vins_gaddr1";
            // 
            // label48
            // 
            this.label48.AutoSize = true;
            this.label48.Location = new System.Drawing.Point(56, 81);
            this.label48.Name = "label48";
            this.label48.Size = new System.Drawing.Size(24, 13);
            this.label48.TabIndex = 74;
            this.label48.Tag = "lbl_vins_gcity";
            this.label48.Text = "City";
            // 
            // label50
            // 
            this.label50.AutoSize = true;
            this.label50.Location = new System.Drawing.Point(11, 55);
            this.label50.Name = "label50";
            this.label50.Size = new System.Drawing.Size(79, 13);
            this.label50.TabIndex = 70;
            this.label50.Tag = "lbl_vins_gaddr1";
            this.label50.Text = "Street Address:";
            // 
            // tb_gAddr2
            // 
            this.tb_gAddr2.Location = new System.Drawing.Point(425, 53);
            this.tb_gAddr2.MaxLength = 64;
            this.tb_gAddr2.Name = "tb_gAddr2";
            this.tb_gAddr2.Size = new System.Drawing.Size(258, 20);
            this.tb_gAddr2.TabIndex = 73;
            this.tb_gAddr2.Tag = "vins_gaddr2";
            // 
            // label49
            // 
            this.label49.AutoSize = true;
            this.label49.Location = new System.Drawing.Point(318, 55);
            this.label49.Name = "label49";
            this.label49.Size = new System.Drawing.Size(106, 13);
            this.label49.TabIndex = 72;
            this.label49.Tag = "lbl_vins_gaddr2";
            this.label49.Text = "Suite/Apt, additional;";
            // 
            // gb_visit
            // 
            this.gb_visit.Controls.Add(this.gcb_BillingType);
            this.gb_visit.Controls.Add(this.gcb_VisitType);
            this.gb_visit.Controls.Add(this.dttb_Admit);
            this.gb_visit.Controls.Add(this.tb_PlacerID);
            this.gb_visit.Controls.Add(this.label82);
            this.gb_visit.Controls.Add(this.label79);
            this.gb_visit.Controls.Add(this.cb_WeightUnits);
            this.gb_visit.Controls.Add(this.label78);
            this.gb_visit.Controls.Add(this.tb_Weight);
            this.gb_visit.Controls.Add(this.label77);
            this.gb_visit.Controls.Add(this.label76);
            this.gb_visit.Controls.Add(this.cb_HeightUnits);
            this.gb_visit.Controls.Add(this.tb_height);
            this.gb_visit.Controls.Add(this.label75);
            this.gb_visit.Controls.Add(this.label41);
            this.gb_visit.Controls.Add(this.label40);
            this.gb_visit.Controls.Add(this.label39);
            this.gb_visit.Controls.Add(this.label38);
            this.gb_visit.Controls.Add(this.label37);
            this.gb_visit.Controls.Add(this.label16);
            this.gb_visit.Controls.Add(this.tb_room);
            this.gb_visit.Controls.Add(this.tb_ward);
            this.gb_visit.Controls.Add(this.tb_emr);
            this.gb_visit.Controls.Add(this.tb_ptmrn);
            this.gb_visit.Controls.Add(this.tb_VisitId);
            this.gb_visit.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.gb_visit.Location = new System.Drawing.Point(16, 23);
            this.gb_visit.Name = "gb_visit";
            this.gb_visit.Size = new System.Drawing.Size(935, 119);
            this.gb_visit.TabIndex = 7;
            this.gb_visit.TabStop = false;
            this.gb_visit.Text = "Encounter";
            // 
            // tb_PlacerID
            // 
            this.tb_PlacerID.Location = new System.Drawing.Point(593, 87);
            this.tb_PlacerID.Name = "tb_PlacerID";
            this.tb_PlacerID.Size = new System.Drawing.Size(248, 20);
            this.tb_PlacerID.TabIndex = 24;
            this.tb_PlacerID.Tag = "v_emr";
            // 
            // label82
            // 
            this.label82.AutoSize = true;
            this.label82.Location = new System.Drawing.Point(521, 90);
            this.label82.Name = "label82";
            this.label82.Size = new System.Drawing.Size(65, 13);
            this.label82.TabIndex = 23;
            this.label82.Tag = "lbl_v_emr";
            this.label82.Text = "Host Visit ID";
            // 
            // label79
            // 
            this.label79.AutoSize = true;
            this.label79.Location = new System.Drawing.Point(525, 59);
            this.label79.Name = "label79";
            this.label79.Size = new System.Drawing.Size(61, 13);
            this.label79.TabIndex = 22;
            this.label79.Tag = "lbl_v_billtype";
            this.label79.Text = "Billing Type";
            // 
            // cb_WeightUnits
            // 
            this.cb_WeightUnits.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cb_WeightUnits.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cb_WeightUnits.FormattingEnabled = true;
            this.cb_WeightUnits.Items.AddRange(new object[] {
            "oz",
            "lb",
            "mg",
            "g",
            "kg"});
            this.cb_WeightUnits.Location = new System.Drawing.Point(403, 79);
            this.cb_WeightUnits.Name = "cb_WeightUnits";
            this.cb_WeightUnits.Size = new System.Drawing.Size(85, 21);
            this.cb_WeightUnits.TabIndex = 20;
            this.cb_WeightUnits.Tag = "v_weightunits";
            // 
            // label78
            // 
            this.label78.AutoSize = true;
            this.label78.Location = new System.Drawing.Point(368, 82);
            this.label78.Name = "label78";
            this.label78.Size = new System.Drawing.Size(34, 13);
            this.label78.TabIndex = 19;
            this.label78.Tag = "lbl_v_weightunits";
            this.label78.Text = "Units:";
            // 
            // tb_Weight
            // 
            this.tb_Weight.Location = new System.Drawing.Point(293, 79);
            this.tb_Weight.MaxLength = 8;
            this.tb_Weight.Name = "tb_Weight";
            this.tb_Weight.Size = new System.Drawing.Size(56, 20);
            this.tb_Weight.TabIndex = 18;
            this.tb_Weight.Tag = "v_weight";
            // 
            // label77
            // 
            this.label77.AutoSize = true;
            this.label77.Location = new System.Drawing.Point(246, 82);
            this.label77.Name = "label77";
            this.label77.Size = new System.Drawing.Size(41, 13);
            this.label77.TabIndex = 17;
            this.label77.Tag = "lbl_v_weight";
            this.label77.Text = "Weight";
            // 
            // label76
            // 
            this.label76.AutoSize = true;
            this.label76.Location = new System.Drawing.Point(368, 56);
            this.label76.Name = "label76";
            this.label76.Size = new System.Drawing.Size(34, 13);
            this.label76.TabIndex = 16;
            this.label76.Tag = "lbl_v_heightunits";
            this.label76.Text = "Units:";
            // 
            // cb_HeightUnits
            // 
            this.cb_HeightUnits.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cb_HeightUnits.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cb_HeightUnits.FormattingEnabled = true;
            this.cb_HeightUnits.Items.AddRange(new object[] {
            "in",
            "ft",
            "m",
            "cm",
            "mm"});
            this.cb_HeightUnits.Location = new System.Drawing.Point(403, 52);
            this.cb_HeightUnits.Name = "cb_HeightUnits";
            this.cb_HeightUnits.Size = new System.Drawing.Size(85, 21);
            this.cb_HeightUnits.TabIndex = 15;
            this.cb_HeightUnits.Tag = "v_heightunits";
            // 
            // tb_height
            // 
            this.tb_height.Location = new System.Drawing.Point(293, 53);
            this.tb_height.MaxLength = 8;
            this.tb_height.Name = "tb_height";
            this.tb_height.Size = new System.Drawing.Size(56, 20);
            this.tb_height.TabIndex = 14;
            this.tb_height.Tag = "v_height";
            // 
            // label75
            // 
            this.label75.AutoSize = true;
            this.label75.Location = new System.Drawing.Point(246, 55);
            this.label75.Name = "label75";
            this.label75.Size = new System.Drawing.Size(41, 13);
            this.label75.TabIndex = 13;
            this.label75.Tag = "lbl_v_height";
            this.label75.Text = "Height:";
            // 
            // label41
            // 
            this.label41.AutoSize = true;
            this.label41.Location = new System.Drawing.Point(621, 26);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(31, 13);
            this.label41.TabIndex = 12;
            this.label41.Tag = "lbl_v_type";
            this.label41.Text = "Type";
            // 
            // label40
            // 
            this.label40.AutoSize = true;
            this.label40.Location = new System.Drawing.Point(15, 81);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(75, 13);
            this.label40.TabIndex = 11;
            this.label40.Tag = "lbl_v_room";
            this.label40.Text = "Room Number";
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Location = new System.Drawing.Point(57, 55);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(33, 13);
            this.label39.TabIndex = 10;
            this.label39.Tag = "lbl_v_ward";
            this.label39.Text = "Ward";
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Location = new System.Drawing.Point(414, 26);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(84, 13);
            this.label38.TabIndex = 9;
            this.label38.Tag = "lbl_v_emr";
            this.label38.Text = "EMR Reference";
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Location = new System.Drawing.Point(179, 26);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(87, 13);
            this.label37.TabIndex = 8;
            this.label37.Tag = "lbl_v_dtadmit";
            this.label37.Text = "Admit Date/Time";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(19, 26);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(40, 13);
            this.label16.TabIndex = 7;
            this.label16.Tag = "lbl_v_id";
            this.label16.Text = "Visit ID";
            // 
            // tb_room
            // 
            this.tb_room.Location = new System.Drawing.Point(96, 78);
            this.tb_room.MaxLength = 8;
            this.tb_room.Name = "tb_room";
            this.tb_room.Size = new System.Drawing.Size(100, 20);
            this.tb_room.TabIndex = 5;
            this.tb_room.Tag = "v_room";
            // 
            // tb_ward
            // 
            this.tb_ward.Location = new System.Drawing.Point(96, 52);
            this.tb_ward.MaxLength = 8;
            this.tb_ward.Name = "tb_ward";
            this.tb_ward.Size = new System.Drawing.Size(100, 20);
            this.tb_ward.TabIndex = 4;
            this.tb_ward.Tag = "v_ward";
            // 
            // tb_emr
            // 
            this.tb_emr.Location = new System.Drawing.Point(504, 23);
            this.tb_emr.MaxLength = 30;
            this.tb_emr.Name = "tb_emr";
            this.tb_emr.Size = new System.Drawing.Size(100, 20);
            this.tb_emr.TabIndex = 3;
            this.tb_emr.Tag = "v_emr";
            // 
            // tb_ptmrn
            // 
            this.tb_ptmrn.Location = new System.Drawing.Point(806, 19);
            this.tb_ptmrn.Name = "tb_ptmrn";
            this.tb_ptmrn.Size = new System.Drawing.Size(100, 20);
            this.tb_ptmrn.TabIndex = 1;
            this.tb_ptmrn.Tag = "v_ptmrn";
            this.tb_ptmrn.Visible = false;
            // 
            // tb_VisitId
            // 
            this.tb_VisitId.Location = new System.Drawing.Point(65, 23);
            this.tb_VisitId.MaxLength = 15;
            this.tb_VisitId.Name = "tb_VisitId";
            this.tb_VisitId.Size = new System.Drawing.Size(93, 20);
            this.tb_VisitId.TabIndex = 0;
            this.tb_VisitId.Tag = "v_id";
            // 
            // tab_Sample
            // 
            this.tab_Sample.Controls.Add(this.link_ICD);
            this.tab_Sample.Controls.Add(this.link_Medications);
            this.tab_Sample.Controls.Add(this.gb_icdTest);
            this.tab_Sample.Controls.Add(this.Tab_Control);
            this.tab_Sample.Controls.Add(this.btn_RejectSample);
            this.tab_Sample.Controls.Add(this.gb_Meds);
            this.tab_Sample.Controls.Add(this.cb_NumLabels);
            this.tab_Sample.Controls.Add(this.btn_LabelPrint);
            this.tab_Sample.Controls.Add(this.gb_Sample);
            this.tab_Sample.Controls.Add(this.fg_Panels);
            this.tab_Sample.Controls.Add(this.label70);
            this.tab_Sample.Location = new System.Drawing.Point(4, 22);
            this.tab_Sample.Name = "tab_Sample";
            this.tab_Sample.Padding = new System.Windows.Forms.Padding(3);
            this.tab_Sample.Size = new System.Drawing.Size(976, 598);
            this.tab_Sample.TabIndex = 2;
            this.tab_Sample.Text = "Sample";
            this.tab_Sample.UseVisualStyleBackColor = true;
            // 
            // link_ICD
            // 
            this.link_ICD.AutoSize = true;
            this.link_ICD.Location = new System.Drawing.Point(827, 232);
            this.link_ICD.Name = "link_ICD";
            this.link_ICD.Size = new System.Drawing.Size(90, 13);
            this.link_ICD.TabIndex = 121;
            this.link_ICD.TabStop = true;
            this.link_ICD.Text = "Diagnostic Codes";
            this.link_ICD.Click += new System.EventHandler(this.link_ICD_Click);
            // 
            // link_Medications
            // 
            this.link_Medications.AutoSize = true;
            this.link_Medications.Location = new System.Drawing.Point(735, 232);
            this.link_Medications.Name = "link_Medications";
            this.link_Medications.Size = new System.Drawing.Size(64, 13);
            this.link_Medications.TabIndex = 120;
            this.link_Medications.TabStop = true;
            this.link_Medications.Text = "Medications";
            this.link_Medications.Click += new System.EventHandler(this.link_Medications_Click);
            // 
            // gb_icdTest
            // 
            this.gb_icdTest.Controls.Add(this.fg_TestICD);
            this.gb_icdTest.Location = new System.Drawing.Point(733, 298);
            this.gb_icdTest.Name = "gb_icdTest";
            this.gb_icdTest.Size = new System.Drawing.Size(235, 283);
            this.gb_icdTest.TabIndex = 119;
            this.gb_icdTest.TabStop = false;
            this.gb_icdTest.Text = "Diagnostic Codes";
            // 
            // fg_TestICD
            // 
            this.fg_TestICD.ColumnInfo = "10,1,0,0,0,85,Columns:0{Visible:False;}\t";
            this.fg_TestICD.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.Heavy;
            this.fg_TestICD.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.25F);
            this.fg_TestICD.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.fg_TestICD.Location = new System.Drawing.Point(2, 19);
            this.fg_TestICD.Name = "fg_TestICD";
            this.fg_TestICD.Rows.DefaultSize = 17;
            this.fg_TestICD.Size = new System.Drawing.Size(227, 305);
            this.fg_TestICD.TabIndex = 75;
            this.fg_TestICD.StyleInfo = resources.GetString("fg_TestICD.StyleInfo");
            this.fg_TestICD.KeyDown += new System.Windows.Forms.KeyEventHandler(this.fg_TestICD_KeyDown);
            // 
            // Tab_Control
            // 
            this.Tab_Control.ActiveTabColor = System.Drawing.Color.Teal;
            this.Tab_Control.ActiveTabFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Tab_Control.BeforeTouchSize = new System.Drawing.Size(542, 360);
            this.Tab_Control.Controls.Add(this.tab_LabOrder);
            this.Tab_Control.Controls.Add(this.tab_MicroOrder);
            this.Tab_Control.Controls.Add(this.tab_SendOutOrder);
            this.Tab_Control.Location = new System.Drawing.Point(187, 232);
            this.Tab_Control.Name = "Tab_Control";
            this.Tab_Control.Size = new System.Drawing.Size(542, 360);
            this.Tab_Control.TabIndex = 119;
            this.Tab_Control.ThemeStyle.PrimitiveButtonStyle.DisabledNextPageImage = null;
            // 
            // tab_LabOrder
            // 
            this.tab_LabOrder.Controls.Add(this.fg_LabRequest);
            this.tab_LabOrder.Controls.Add(this.btn_meds_icd);
            this.tab_LabOrder.Controls.Add(this.tb_LabFilter);
            this.tab_LabOrder.Controls.Add(this.pictureBox1);
            this.tab_LabOrder.Image = null;
            this.tab_LabOrder.ImageSize = new System.Drawing.Size(16, 16);
            this.tab_LabOrder.Location = new System.Drawing.Point(1, 25);
            this.tab_LabOrder.Name = "tab_LabOrder";
            this.tab_LabOrder.ShowCloseButton = true;
            this.tab_LabOrder.Size = new System.Drawing.Size(539, 333);
            this.tab_LabOrder.TabIndex = 1;
            this.tab_LabOrder.Text = "Lab Order";
            this.tab_LabOrder.ThemesEnabled = false;
            // 
            // fg_LabRequest
            // 
            this.fg_LabRequest.ColumnInfo = "10,1,0,0,0,100,Columns:0{Visible:False;}\t1{Style:\"Font:Verdana, 7pt;\";}\t";
            this.fg_LabRequest.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
            this.fg_LabRequest.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.fg_LabRequest.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.fg_LabRequest.Location = new System.Drawing.Point(3, 30);
            this.fg_LabRequest.Name = "fg_LabRequest";
            this.fg_LabRequest.Rows.DefaultSize = 20;
            this.fg_LabRequest.Size = new System.Drawing.Size(533, 294);
            this.fg_LabRequest.TabIndex = 74;
            this.fg_LabRequest.StyleInfo = resources.GetString("fg_LabRequest.StyleInfo");
            // 
            // btn_meds_icd
            // 
            this.btn_meds_icd.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.btn_meds_icd.Location = new System.Drawing.Point(792, 3);
            this.btn_meds_icd.Name = "btn_meds_icd";
            this.btn_meds_icd.Size = new System.Drawing.Size(161, 23);
            this.btn_meds_icd.TabIndex = 116;
            this.btn_meds_icd.Text = "button1";
            this.btn_meds_icd.UseVisualStyleBackColor = true;
            this.btn_meds_icd.Click += new System.EventHandler(this.btn_meds_icd_Click);
            // 
            // tb_LabFilter
            // 
            this.tb_LabFilter.Location = new System.Drawing.Point(42, 6);
            this.tb_LabFilter.Name = "tb_LabFilter";
            this.tb_LabFilter.Size = new System.Drawing.Size(134, 20);
            this.tb_LabFilter.TabIndex = 117;
            this.tb_LabFilter.TextChanged += new System.EventHandler(this.tb_LabFilter_TextChanged);
            // 
            // tab_MicroOrder
            // 
            this.tab_MicroOrder.Controls.Add(this.tb_MicroFilter);
            this.tab_MicroOrder.Controls.Add(this.fg_MicroRequest);
            this.tab_MicroOrder.Image = null;
            this.tab_MicroOrder.ImageSize = new System.Drawing.Size(16, 16);
            this.tab_MicroOrder.Location = new System.Drawing.Point(1, 25);
            this.tab_MicroOrder.Name = "tab_MicroOrder";
            this.tab_MicroOrder.ShowCloseButton = true;
            this.tab_MicroOrder.Size = new System.Drawing.Size(539, 333);
            this.tab_MicroOrder.TabIndex = 2;
            this.tab_MicroOrder.Text = "Micro";
            this.tab_MicroOrder.ThemesEnabled = false;
            // 
            // tb_MicroFilter
            // 
            this.tb_MicroFilter.Location = new System.Drawing.Point(42, 6);
            this.tb_MicroFilter.Name = "tb_MicroFilter";
            this.tb_MicroFilter.Size = new System.Drawing.Size(134, 20);
            this.tb_MicroFilter.TabIndex = 118;
            // 
            // fg_MicroRequest
            // 
            this.fg_MicroRequest.ColumnInfo = "10,1,0,0,0,95,Columns:";
            this.fg_MicroRequest.Location = new System.Drawing.Point(3, 30);
            this.fg_MicroRequest.Name = "fg_MicroRequest";
            this.fg_MicroRequest.Rows.DefaultSize = 19;
            this.fg_MicroRequest.Size = new System.Drawing.Size(533, 294);
            this.fg_MicroRequest.TabIndex = 0;
            // 
            // tab_SendOutOrder
            // 
            this.tab_SendOutOrder.Controls.Add(this.tb_SendOutFilter);
            this.tab_SendOutOrder.Controls.Add(this.fg_SendOutRequest);
            this.tab_SendOutOrder.Image = null;
            this.tab_SendOutOrder.ImageSize = new System.Drawing.Size(16, 16);
            this.tab_SendOutOrder.Location = new System.Drawing.Point(1, 25);
            this.tab_SendOutOrder.Name = "tab_SendOutOrder";
            this.tab_SendOutOrder.ShowCloseButton = true;
            this.tab_SendOutOrder.Size = new System.Drawing.Size(539, 333);
            this.tab_SendOutOrder.TabIndex = 3;
            this.tab_SendOutOrder.Text = "Send Out";
            this.tab_SendOutOrder.ThemesEnabled = false;
            // 
            // tb_SendOutFilter
            // 
            this.tb_SendOutFilter.Location = new System.Drawing.Point(42, 6);
            this.tb_SendOutFilter.Name = "tb_SendOutFilter";
            this.tb_SendOutFilter.Size = new System.Drawing.Size(134, 20);
            this.tb_SendOutFilter.TabIndex = 119;
            // 
            // fg_SendOutRequest
            // 
            this.fg_SendOutRequest.ColumnInfo = "10,1,0,0,0,95,Columns:";
            this.fg_SendOutRequest.Location = new System.Drawing.Point(3, 30);
            this.fg_SendOutRequest.Name = "fg_SendOutRequest";
            this.fg_SendOutRequest.Rows.DefaultSize = 19;
            this.fg_SendOutRequest.Size = new System.Drawing.Size(533, 294);
            this.fg_SendOutRequest.TabIndex = 0;
            // 
            // btn_RejectSample
            // 
            this.btn_RejectSample.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.btn_RejectSample.Location = new System.Drawing.Point(735, 7);
            this.btn_RejectSample.Name = "btn_RejectSample";
            this.btn_RejectSample.Size = new System.Drawing.Size(124, 23);
            this.btn_RejectSample.TabIndex = 117;
            this.btn_RejectSample.Text = "Reject Sample";
            this.btn_RejectSample.UseVisualStyleBackColor = true;
            this.btn_RejectSample.Click += new System.EventHandler(this.btn_RejectSample_Click);
            // 
            // gb_Meds
            // 
            this.gb_Meds.Controls.Add(this.btn_ResinstateMedication);
            this.gb_Meds.Controls.Add(this.fg_Meds);
            this.gb_Meds.Controls.Add(this.btn_RemoveMedication);
            this.gb_Meds.Controls.Add(this.btn_AddMedication);
            this.gb_Meds.Location = new System.Drawing.Point(735, 257);
            this.gb_Meds.Name = "gb_Meds";
            this.gb_Meds.Size = new System.Drawing.Size(233, 22);
            this.gb_Meds.TabIndex = 115;
            this.gb_Meds.TabStop = false;
            this.gb_Meds.Text = "Medications";
            // 
            // btn_ResinstateMedication
            // 
            this.btn_ResinstateMedication.Enabled = false;
            this.btn_ResinstateMedication.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.btn_ResinstateMedication.Location = new System.Drawing.Point(7, 233);
            this.btn_ResinstateMedication.Name = "btn_ResinstateMedication";
            this.btn_ResinstateMedication.Size = new System.Drawing.Size(75, 23);
            this.btn_ResinstateMedication.TabIndex = 6;
            this.btn_ResinstateMedication.Text = "Reinstate";
            this.btn_ResinstateMedication.UseVisualStyleBackColor = true;
            this.btn_ResinstateMedication.Click += new System.EventHandler(this.btn_ResinstateMedication_Click);
            // 
            // fg_Meds
            // 
            this.fg_Meds.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_Meds.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.fg_Meds.Location = new System.Drawing.Point(7, 15);
            this.fg_Meds.Name = "fg_Meds";
            this.fg_Meds.Rows.DefaultSize = 19;
            this.fg_Meds.Size = new System.Drawing.Size(222, 178);
            this.fg_Meds.TabIndex = 5;
            this.fg_Meds.MouseDown += new System.Windows.Forms.MouseEventHandler(this.fg_Meds_MouseDown);
            // 
            // btn_RemoveMedication
            // 
            this.btn_RemoveMedication.Enabled = false;
            this.btn_RemoveMedication.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.btn_RemoveMedication.Location = new System.Drawing.Point(7, 199);
            this.btn_RemoveMedication.Name = "btn_RemoveMedication";
            this.btn_RemoveMedication.Size = new System.Drawing.Size(75, 23);
            this.btn_RemoveMedication.TabIndex = 4;
            this.btn_RemoveMedication.Text = "Remove";
            this.btn_RemoveMedication.UseVisualStyleBackColor = true;
            this.btn_RemoveMedication.Click += new System.EventHandler(this.btn_RemoveMedication_Click);
            // 
            // btn_AddMedication
            // 
            this.btn_AddMedication.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.btn_AddMedication.Location = new System.Drawing.Point(139, 199);
            this.btn_AddMedication.Name = "btn_AddMedication";
            this.btn_AddMedication.Size = new System.Drawing.Size(75, 23);
            this.btn_AddMedication.TabIndex = 3;
            this.btn_AddMedication.Text = "Add";
            this.btn_AddMedication.UseVisualStyleBackColor = true;
            this.btn_AddMedication.Click += new System.EventHandler(this.btn_AddMedication_Click);
            // 
            // cb_NumLabels
            // 
            this.cb_NumLabels.FormattingEnabled = true;
            this.cb_NumLabels.Items.AddRange(new object[] {
            "Auto",
            "2 Sets",
            "3 Sets"});
            this.cb_NumLabels.Location = new System.Drawing.Point(503, 5);
            this.cb_NumLabels.Name = "cb_NumLabels";
            this.cb_NumLabels.Size = new System.Drawing.Size(121, 21);
            this.cb_NumLabels.TabIndex = 113;
            // 
            // btn_LabelPrint
            // 
            this.btn_LabelPrint.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.btn_LabelPrint.Location = new System.Drawing.Point(410, 3);
            this.btn_LabelPrint.Name = "btn_LabelPrint";
            this.btn_LabelPrint.Size = new System.Drawing.Size(75, 23);
            this.btn_LabelPrint.TabIndex = 112;
            this.btn_LabelPrint.Text = "Labels";
            this.btn_LabelPrint.UseVisualStyleBackColor = true;
            this.btn_LabelPrint.Click += new System.EventHandler(this.btn_LabelPrint_Click);
            // 
            // gb_Sample
            // 
            this.gb_Sample.Controls.Add(this.gcb_ReferenceLab);
            this.gb_Sample.Controls.Add(this.label9);
            this.gb_Sample.Controls.Add(this.ttb_Collected);
            this.gb_Sample.Controls.Add(this.ttb_Received);
            this.gb_Sample.Controls.Add(this.ttb_Ordered);
            this.gb_Sample.Controls.Add(this.dtb_Collected);
            this.gb_Sample.Controls.Add(this.dtb_Received);
            this.gb_Sample.Controls.Add(this.dtb_Ordered);
            this.gb_Sample.Controls.Add(this.cbexg_CollectedBy);
            this.gb_Sample.Controls.Add(this.cbexg_ReceivedBy);
            this.gb_Sample.Controls.Add(this.cbexg_OrderedBy);
            this.gb_Sample.Controls.Add(this.lcb_Oloc);
            this.gb_Sample.Controls.Add(this.pcb_Odoc);
            this.gb_Sample.Controls.Add(this.gb_ICD);
            this.gb_Sample.Controls.Add(this.tb_CopyTo);
            this.gb_Sample.Controls.Add(this.label68);
            this.gb_Sample.Controls.Add(this.label21);
            this.gb_Sample.Controls.Add(this.label36);
            this.gb_Sample.Controls.Add(this.ckb_Collected);
            this.gb_Sample.Controls.Add(this.ckb_Fasting);
            this.gb_Sample.Controls.Add(this.mcb_VolumeUnits);
            this.gb_Sample.Controls.Add(this.label34);
            this.gb_Sample.Controls.Add(this.tb_Volume);
            this.gb_Sample.Controls.Add(this.label33);
            this.gb_Sample.Controls.Add(this.tb_FastingHrs);
            this.gb_Sample.Controls.Add(this.label32);
            this.gb_Sample.Controls.Add(this.label28);
            this.gb_Sample.Controls.Add(this.label26);
            this.gb_Sample.Controls.Add(this.label27);
            this.gb_Sample.Controls.Add(this.label25);
            this.gb_Sample.Controls.Add(this.label24);
            this.gb_Sample.Controls.Add(this.tb_LabNo);
            this.gb_Sample.Controls.Add(this.label23);
            this.gb_Sample.Controls.Add(this.rtb_SampleComments);
            this.gb_Sample.Controls.Add(this.label22);
            this.gb_Sample.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.gb_Sample.Location = new System.Drawing.Point(6, 25);
            this.gb_Sample.Name = "gb_Sample";
            this.gb_Sample.Size = new System.Drawing.Size(947, 201);
            this.gb_Sample.TabIndex = 72;
            this.gb_Sample.TabStop = false;
            this.gb_Sample.Text = "Sample Information";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(425, 100);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(78, 13);
            this.label9.TabIndex = 131;
            this.label9.Tag = "lbl_s_referencelab";
            this.label9.Text = "Reference Lab";
            // 
            // gb_ICD
            // 
            this.gb_ICD.Controls.Add(this.btn_AddRemoveIcd);
            this.gb_ICD.Controls.Add(this.fg_SampleIcd);
            this.gb_ICD.Location = new System.Drawing.Point(706, 10);
            this.gb_ICD.Name = "gb_ICD";
            this.gb_ICD.Size = new System.Drawing.Size(241, 182);
            this.gb_ICD.TabIndex = 108;
            this.gb_ICD.TabStop = false;
            this.gb_ICD.Tag = "gb_ICD";
            this.gb_ICD.Text = "Sample Icd\'s";
            // 
            // btn_AddRemoveIcd
            // 
            this.btn_AddRemoveIcd.Location = new System.Drawing.Point(6, 19);
            this.btn_AddRemoveIcd.Name = "btn_AddRemoveIcd";
            this.btn_AddRemoveIcd.Size = new System.Drawing.Size(229, 23);
            this.btn_AddRemoveIcd.TabIndex = 118;
            this.btn_AddRemoveIcd.Text = "Add/Remove";
            this.btn_AddRemoveIcd.UseVisualStyleBackColor = true;
            this.btn_AddRemoveIcd.Click += new System.EventHandler(this.btn_AddRemoveIcd_Click);
            // 
            // fg_SampleIcd
            // 
            this.fg_SampleIcd.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_SampleIcd.Location = new System.Drawing.Point(6, 56);
            this.fg_SampleIcd.Name = "fg_SampleIcd";
            this.fg_SampleIcd.Rows.DefaultSize = 19;
            this.fg_SampleIcd.Size = new System.Drawing.Size(229, 118);
            this.fg_SampleIcd.TabIndex = 117;
            // 
            // tb_CopyTo
            // 
            this.tb_CopyTo.Location = new System.Drawing.Point(101, 131);
            this.tb_CopyTo.Name = "tb_CopyTo";
            this.tb_CopyTo.Size = new System.Drawing.Size(573, 20);
            this.tb_CopyTo.TabIndex = 107;
            this.tb_CopyTo.Tag = "tb_CopyTo";
            this.tb_CopyTo.Enter += new System.EventHandler(this.lookup_Enter);
            this.tb_CopyTo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tb_CopyTo_KeyDown);
            this.tb_CopyTo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tb_CopyTo_KeyPress);
            this.tb_CopyTo.Leave += new System.EventHandler(this.lookup_Leave);
            // 
            // label68
            // 
            this.label68.AutoSize = true;
            this.label68.Location = new System.Drawing.Point(6, 150);
            this.label68.Name = "label68";
            this.label68.Size = new System.Drawing.Size(94, 13);
            this.label68.TabIndex = 106;
            this.label68.Text = "Sample Comments";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(417, 76);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(95, 13);
            this.label21.TabIndex = 38;
            this.label21.Tag = "lbl_s_orderphysician";
            this.label21.Text = "Ordering Physician";
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Location = new System.Drawing.Point(8, 134);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(86, 13);
            this.label36.TabIndex = 91;
            this.label36.Text = "Report Copies to";
            // 
            // ckb_Collected
            // 
            this.ckb_Collected.AutoSize = true;
            this.ckb_Collected.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ckb_Collected.Location = new System.Drawing.Point(11, 91);
            this.ckb_Collected.Name = "ckb_Collected";
            this.ckb_Collected.Size = new System.Drawing.Size(70, 17);
            this.ckb_Collected.TabIndex = 74;
            this.ckb_Collected.Tag = "s_collected";
            this.ckb_Collected.Text = "Collected";
            this.ckb_Collected.UseVisualStyleBackColor = true;
            this.ckb_Collected.CheckedChanged += new System.EventHandler(this.ckb_Collected_CheckedChanged);
            // 
            // ckb_Fasting
            // 
            this.ckb_Fasting.AutoSize = true;
            this.ckb_Fasting.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ckb_Fasting.Location = new System.Drawing.Point(184, 20);
            this.ckb_Fasting.Name = "ckb_Fasting";
            this.ckb_Fasting.Size = new System.Drawing.Size(66, 17);
            this.ckb_Fasting.TabIndex = 73;
            this.ckb_Fasting.Tag = "s_fasting";
            this.ckb_Fasting.Text = "Fasting?";
            this.ckb_Fasting.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ckb_Fasting.UseVisualStyleBackColor = true;
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(472, 21);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(34, 13);
            this.label34.TabIndex = 68;
            this.label34.Tag = "lbl_s_volunit";
            this.label34.Text = "Units:";
            // 
            // tb_Volume
            // 
            this.tb_Volume.Location = new System.Drawing.Point(404, 18);
            this.tb_Volume.Name = "tb_Volume";
            this.tb_Volume.Size = new System.Drawing.Size(58, 20);
            this.tb_Volume.TabIndex = 67;
            this.tb_Volume.Tag = "s_vol";
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(357, 21);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(45, 13);
            this.label33.TabIndex = 66;
            this.label33.Tag = "lbl_s_vol";
            this.label33.Text = "Volume:";
            // 
            // tb_FastingHrs
            // 
            this.tb_FastingHrs.Location = new System.Drawing.Point(303, 18);
            this.tb_FastingHrs.Name = "tb_FastingHrs";
            this.tb_FastingHrs.Size = new System.Drawing.Size(33, 20);
            this.tb_FastingHrs.TabIndex = 65;
            this.tb_FastingHrs.Tag = "s_fastinghrs";
            this.tb_FastingHrs.TextChanged += new System.EventHandler(this.gbSampleChanged);
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(262, 21);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(35, 13);
            this.label32.TabIndex = 64;
            this.label32.Tag = "lbl_s_fastinghrs";
            this.label32.Text = "Hours";
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(258, 93);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(22, 13);
            this.label28.TabIndex = 58;
            this.label28.Tag = "lbl_s_bycollected";
            this.label28.Text = "By:";
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(258, 70);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(22, 13);
            this.label26.TabIndex = 53;
            this.label26.Tag = "lbl_s_byreceived";
            this.label26.Text = "By:";
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(40, 69);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(56, 13);
            this.label27.TabIndex = 50;
            this.label27.Tag = "lbl_s_dreceived";
            this.label27.Text = "Received:";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(258, 48);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(22, 13);
            this.label25.TabIndex = 48;
            this.label25.Tag = "lbl_s_byordered";
            this.label25.Text = "By:";
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(47, 47);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(48, 13);
            this.label24.TabIndex = 45;
            this.label24.Tag = "lbl_s_dordered";
            this.label24.Text = "Ordered:";
            // 
            // tb_LabNo
            // 
            this.tb_LabNo.Location = new System.Drawing.Point(70, 18);
            this.tb_LabNo.Name = "tb_LabNo";
            this.tb_LabNo.Size = new System.Drawing.Size(100, 20);
            this.tb_LabNo.TabIndex = 44;
            this.tb_LabNo.Tag = "s_accno";
            this.tb_LabNo.TextChanged += new System.EventHandler(this.gbSampleChanged);
            this.tb_LabNo.Validating += new System.ComponentModel.CancelEventHandler(this.tb_LabNo_Validating);
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(13, 21);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(45, 13);
            this.label23.TabIndex = 43;
            this.label23.Tag = "lbl_s_accno";
            this.label23.Text = "Lab No:";
            // 
            // rtb_SampleComments
            // 
            this.rtb_SampleComments.Location = new System.Drawing.Point(6, 166);
            this.rtb_SampleComments.Name = "rtb_SampleComments";
            this.rtb_SampleComments.Size = new System.Drawing.Size(668, 26);
            this.rtb_SampleComments.TabIndex = 42;
            this.rtb_SampleComments.Tag = "s_comments";
            this.rtb_SampleComments.Text = "";
            this.rtb_SampleComments.Enter += new System.EventHandler(this.lookup_Enter);
            this.rtb_SampleComments.KeyDown += new System.Windows.Forms.KeyEventHandler(this.rtb_SampleComments_KeyDown);
            this.rtb_SampleComments.Leave += new System.EventHandler(this.lookup_Leave);
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(417, 48);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(77, 13);
            this.label22.TabIndex = 40;
            this.label22.Tag = "lbl_s_orderlocation";
            this.label22.Text = "Order Location";
            // 
            // fg_Panels
            // 
            this.fg_Panels.ColumnInfo = "10,1,0,0,0,85,Columns:0{Visible:False;}\t1{Width:120;}\t";
            this.fg_Panels.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.25F);
            this.fg_Panels.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.fg_Panels.Location = new System.Drawing.Point(6, 248);
            this.fg_Panels.Name = "fg_Panels";
            this.fg_Panels.Rows.DefaultSize = 17;
            this.fg_Panels.Size = new System.Drawing.Size(175, 342);
            this.fg_Panels.TabIndex = 109;
            this.fg_Panels.StyleInfo = resources.GetString("fg_Panels.StyleInfo");
            this.fg_Panels.MouseUp += new System.Windows.Forms.MouseEventHandler(this.fg_Panels_MouseUp);
            // 
            // label70
            // 
            this.label70.AutoSize = true;
            this.label70.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label70.Location = new System.Drawing.Point(12, 232);
            this.label70.Name = "label70";
            this.label70.Size = new System.Drawing.Size(81, 13);
            this.label70.TabIndex = 110;
            this.label70.Text = "Panel Selection";
            // 
            // tab_Containers
            // 
            this.tab_Containers.Controls.Add(this.fg_Containers);
            this.tab_Containers.Location = new System.Drawing.Point(4, 22);
            this.tab_Containers.Name = "tab_Containers";
            this.tab_Containers.Padding = new System.Windows.Forms.Padding(3);
            this.tab_Containers.Size = new System.Drawing.Size(976, 598);
            this.tab_Containers.TabIndex = 3;
            this.tab_Containers.Text = "Containers";
            this.tab_Containers.UseVisualStyleBackColor = true;
            // 
            // fg_Containers
            // 
            this.fg_Containers.ColumnInfo = "10,1,0,0,0,95,Columns:";
            this.fg_Containers.Location = new System.Drawing.Point(6, 46);
            this.fg_Containers.Name = "fg_Containers";
            this.fg_Containers.Rows.DefaultSize = 19;
            this.fg_Containers.Size = new System.Drawing.Size(964, 386);
            this.fg_Containers.TabIndex = 0;
            // 
            // tab_ReferenceLab
            // 
            this.tab_ReferenceLab.Controls.Add(this.gb_AOE);
            this.tab_ReferenceLab.Location = new System.Drawing.Point(4, 22);
            this.tab_ReferenceLab.Name = "tab_ReferenceLab";
            this.tab_ReferenceLab.Padding = new System.Windows.Forms.Padding(3);
            this.tab_ReferenceLab.Size = new System.Drawing.Size(976, 598);
            this.tab_ReferenceLab.TabIndex = 4;
            this.tab_ReferenceLab.Text = "Reference Lab";
            this.tab_ReferenceLab.UseVisualStyleBackColor = true;
            // 
            // gb_AOE
            // 
            this.gb_AOE.Controls.Add(this.flp_Top);
            this.gb_AOE.Location = new System.Drawing.Point(23, 38);
            this.gb_AOE.Name = "gb_AOE";
            this.gb_AOE.Size = new System.Drawing.Size(904, 542);
            this.gb_AOE.TabIndex = 0;
            this.gb_AOE.TabStop = false;
            // 
            // flp_Top
            // 
            this.flp_Top.Location = new System.Drawing.Point(8, 16);
            this.flp_Top.Name = "flp_Top";
            this.flp_Top.Size = new System.Drawing.Size(572, 518);
            this.flp_Top.TabIndex = 0;
            // 
            // lbl_ErrorFeedback
            // 
            this.lbl_ErrorFeedback.AutoSize = true;
            this.lbl_ErrorFeedback.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lbl_ErrorFeedback.Location = new System.Drawing.Point(730, 83);
            this.lbl_ErrorFeedback.Name = "lbl_ErrorFeedback";
            this.lbl_ErrorFeedback.Size = new System.Drawing.Size(74, 13);
            this.lbl_ErrorFeedback.TabIndex = 1;
            this.lbl_ErrorFeedback.Text = "Error Feeback";
            this.lbl_ErrorFeedback.Visible = false;
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label35.Location = new System.Drawing.Point(555, 83);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(45, 13);
            this.label35.TabIndex = 81;
            this.label35.Text = "Fields in";
            // 
            // label83
            // 
            this.label83.AutoSize = true;
            this.label83.BackColor = System.Drawing.Color.Transparent;
            this.label83.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label83.ForeColor = System.Drawing.Color.Red;
            this.label83.Location = new System.Drawing.Point(595, 83);
            this.label83.Name = "label83";
            this.label83.Size = new System.Drawing.Size(27, 13);
            this.label83.TabIndex = 82;
            this.label83.Text = "Red";
            // 
            // label84
            // 
            this.label84.AutoSize = true;
            this.label84.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label84.Location = new System.Drawing.Point(618, 83);
            this.label84.Name = "label84";
            this.label84.Size = new System.Drawing.Size(95, 13);
            this.label84.TabIndex = 83;
            this.label84.Text = "are Required fields";
            // 
            // lbl_Facility
            // 
            this.lbl_Facility.AutoSize = true;
            this.lbl_Facility.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lbl_Facility.Location = new System.Drawing.Point(578, 33);
            this.lbl_Facility.Name = "lbl_Facility";
            this.lbl_Facility.Size = new System.Drawing.Size(75, 13);
            this.lbl_Facility.TabIndex = 124;
            this.lbl_Facility.Text = "Select Facility:";
            // 
            // lbl_CurrentLabelPrinter
            // 
            this.lbl_CurrentLabelPrinter.AutoSize = true;
            this.lbl_CurrentLabelPrinter.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lbl_CurrentLabelPrinter.Location = new System.Drawing.Point(550, 57);
            this.lbl_CurrentLabelPrinter.Name = "lbl_CurrentLabelPrinter";
            this.lbl_CurrentLabelPrinter.Size = new System.Drawing.Size(103, 13);
            this.lbl_CurrentLabelPrinter.TabIndex = 125;
            this.lbl_CurrentLabelPrinter.Text = "Current Label Printer";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::xLab.Properties.Resources.x_mark_256;
            this.pictureBox1.Location = new System.Drawing.Point(197, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(23, 25);
            this.pictureBox1.TabIndex = 118;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            // 
            // err
            // 
            this.err.ContainerControl = this;
            // 
            // gcb_CurrentLabelPrinter
            // 
            this.gcb_CurrentLabelPrinter.CodeWidth = 0;
            this.gcb_CurrentLabelPrinter.DisplayMember = "Text";
            this.gcb_CurrentLabelPrinter.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.gcb_CurrentLabelPrinter.FacilityColumn = null;
            this.gcb_CurrentLabelPrinter.FacilityId = new global::System.Nullable<int>();
            this.gcb_CurrentLabelPrinter.FormattingEnabled = true;
            this.gcb_CurrentLabelPrinter.ItemHeight = 14;
            this.gcb_CurrentLabelPrinter.Location = new System.Drawing.Point(661, 55);
            this.gcb_CurrentLabelPrinter.Name = "gcb_CurrentLabelPrinter";
            this.gcb_CurrentLabelPrinter.NameWidth = 0;
            this.gcb_CurrentLabelPrinter.Opts = ((System.Collections.Generic.List<int>)(resources.GetObject("gcb_CurrentLabelPrinter.Opts")));
            this.gcb_CurrentLabelPrinter.SelectedRow = null;
            this.gcb_CurrentLabelPrinter.Size = new System.Drawing.Size(334, 20);
            this.gcb_CurrentLabelPrinter.Style = DevComponents.DotNetBar.eDotNetBarStyle.OfficeMobile2014;
            this.gcb_CurrentLabelPrinter.TabIndex = 126;
            // 
            // gcb_Facilities
            // 
            this.gcb_Facilities.CodeWidth = 0;
            this.gcb_Facilities.DisplayMember = "Text";
            this.gcb_Facilities.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.gcb_Facilities.FacilityColumn = null;
            this.gcb_Facilities.FacilityId = new global::System.Nullable<int>();
            this.gcb_Facilities.FormattingEnabled = true;
            this.gcb_Facilities.ItemHeight = 14;
            this.gcb_Facilities.Location = new System.Drawing.Point(661, 29);
            this.gcb_Facilities.Name = "gcb_Facilities";
            this.gcb_Facilities.NameWidth = 0;
            this.gcb_Facilities.Opts = ((System.Collections.Generic.List<int>)(resources.GetObject("gcb_Facilities.Opts")));
            this.gcb_Facilities.SelectedRow = null;
            this.gcb_Facilities.Size = new System.Drawing.Size(334, 20);
            this.gcb_Facilities.Style = DevComponents.DotNetBar.eDotNetBarStyle.OfficeMobile2014;
            this.gcb_Facilities.TabIndex = 123;
            // 
            // cbx_EthnicGroup
            // 
            this.cbx_EthnicGroup.CodeWidth = 0;
            this.cbx_EthnicGroup.DisplayMember = "Text";
            this.cbx_EthnicGroup.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbx_EthnicGroup.FacilityColumn = null;
            this.cbx_EthnicGroup.FacilityId = new global::System.Nullable<int>();
            this.cbx_EthnicGroup.FormattingEnabled = true;
            this.cbx_EthnicGroup.ItemHeight = 14;
            this.cbx_EthnicGroup.Location = new System.Drawing.Point(645, 18);
            this.cbx_EthnicGroup.Name = "cbx_EthnicGroup";
            this.cbx_EthnicGroup.NameWidth = 0;
            this.cbx_EthnicGroup.Opts = ((System.Collections.Generic.List<int>)(resources.GetObject("cbx_EthnicGroup.Opts")));
            this.cbx_EthnicGroup.SelectedRow = null;
            this.cbx_EthnicGroup.Size = new System.Drawing.Size(191, 20);
            this.cbx_EthnicGroup.Style = DevComponents.DotNetBar.eDotNetBarStyle.OfficeMobile2014;
            this.cbx_EthnicGroup.TabIndex = 123;
            this.cbx_EthnicGroup.ValueMember = "pt_ethnicgroup";
            // 
            // gcb_SalesRep
            // 
            this.gcb_SalesRep.CodeWidth = 0;
            this.gcb_SalesRep.DisplayMember = "Text";
            this.gcb_SalesRep.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.gcb_SalesRep.FacilityColumn = null;
            this.gcb_SalesRep.FacilityId = new global::System.Nullable<int>();
            this.gcb_SalesRep.FormattingEnabled = true;
            this.gcb_SalesRep.ItemHeight = 14;
            this.gcb_SalesRep.Location = new System.Drawing.Point(313, 19);
            this.gcb_SalesRep.Name = "gcb_SalesRep";
            this.gcb_SalesRep.NameWidth = 0;
            this.gcb_SalesRep.Opts = ((System.Collections.Generic.List<int>)(resources.GetObject("gcb_SalesRep.Opts")));
            this.gcb_SalesRep.SelectedRow = null;
            this.gcb_SalesRep.Size = new System.Drawing.Size(239, 20);
            this.gcb_SalesRep.Style = DevComponents.DotNetBar.eDotNetBarStyle.OfficeMobile2014;
            this.gcb_SalesRep.TabIndex = 119;
            this.gcb_SalesRep.Tag = "pt_salesrep";
            // 
            // dtb_Dob
            // 
            this.dtb_Dob.AllowEmpty = false;
            this.dtb_Dob.AllowFuture = false;
            this.dtb_Dob.DateFormat = null;
            this.dtb_Dob.DateMask = "00/00/0000";
            this.dtb_Dob.Datetime = new global::System.DateTime(((long)(0)));
            this.dtb_Dob.Location = new System.Drawing.Point(238, 52);
            this.dtb_Dob.Mask = "00/00/0000";
            this.dtb_Dob.Name = "dtb_Dob";
            this.dtb_Dob.Size = new System.Drawing.Size(66, 20);
            this.dtb_Dob.TabIndex = 118;
            this.dtb_Dob.Tag = "pt_dob";
            this.dtb_Dob.ValidationError = "";
            // 
            // ttb_Tob
            // 
            this.ttb_Tob.AllowEmpty = false;
            this.ttb_Tob.Datetime = new global::System.DateTime(((long)(0)));
            this.ttb_Tob.Location = new System.Drawing.Point(340, 52);
            this.ttb_Tob.Mask = "00:00";
            this.ttb_Tob.Name = "ttb_Tob";
            this.ttb_Tob.Size = new System.Drawing.Size(53, 20);
            this.ttb_Tob.TabIndex = 117;
            this.ttb_Tob.Tag = "pt_tob";
            this.ttb_Tob.TimeFormat = "00:00";
            this.ttb_Tob.TimeMask = "00:00";
            this.ttb_Tob.ValidatingType = typeof(global::System.DateTime);
            this.ttb_Tob.ValidationError = "";
            // 
            // cbx_Species
            // 
            this.cbx_Species.CodeWidth = 0;
            this.cbx_Species.DisplayMember = "Text";
            this.cbx_Species.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbx_Species.FacilityColumn = null;
            this.cbx_Species.FacilityId = new global::System.Nullable<int>();
            this.cbx_Species.FormattingEnabled = true;
            this.cbx_Species.ItemHeight = 14;
            this.cbx_Species.Location = new System.Drawing.Point(815, 78);
            this.cbx_Species.Name = "cbx_Species";
            this.cbx_Species.NameWidth = 0;
            this.cbx_Species.Opts = ((System.Collections.Generic.List<int>)(resources.GetObject("cbx_Species.Opts")));
            this.cbx_Species.SelectedRow = null;
            this.cbx_Species.Size = new System.Drawing.Size(121, 20);
            this.cbx_Species.Style = DevComponents.DotNetBar.eDotNetBarStyle.OfficeMobile2014;
            this.cbx_Species.TabIndex = 116;
            this.cbx_Species.Tag = "pt_species";
            // 
            // cbx_Race
            // 
            this.cbx_Race.CodeWidth = 0;
            this.cbx_Race.DisplayMember = "Text";
            this.cbx_Race.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbx_Race.FacilityColumn = null;
            this.cbx_Race.FacilityId = new global::System.Nullable<int>();
            this.cbx_Race.FormattingEnabled = true;
            this.cbx_Race.ItemHeight = 14;
            this.cbx_Race.Location = new System.Drawing.Point(641, 78);
            this.cbx_Race.Name = "cbx_Race";
            this.cbx_Race.NameWidth = 0;
            this.cbx_Race.Opts = ((System.Collections.Generic.List<int>)(resources.GetObject("cbx_Race.Opts")));
            this.cbx_Race.SelectedRow = null;
            this.cbx_Race.Size = new System.Drawing.Size(121, 20);
            this.cbx_Race.Style = DevComponents.DotNetBar.eDotNetBarStyle.OfficeMobile2014;
            this.cbx_Race.TabIndex = 115;
            this.cbx_Race.Tag = "pt_race";
            // 
            // lcb_Ploc
            // 
            this.lcb_Ploc.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.lcb_Ploc.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.lcb_Ploc.CodeWidth = 0;
            this.lcb_Ploc.FacilityColumn = null;
            this.lcb_Ploc.FacilityId = new global::System.Nullable<int>();
            this.lcb_Ploc.FormattingEnabled = true;
            this.lcb_Ploc.ItemHeight = 13;
            this.lcb_Ploc.Location = new System.Drawing.Point(102, 117);
            this.lcb_Ploc.Name = "lcb_Ploc";
            this.lcb_Ploc.NameWidth = 0;
            this.lcb_Ploc.Opts = ((System.Collections.Generic.List<int>)(resources.GetObject("lcb_Ploc.Opts")));
            this.lcb_Ploc.SelectedObject = null;
            this.lcb_Ploc.SelectedRow = null;
            this.lcb_Ploc.Size = new System.Drawing.Size(291, 21);
            this.lcb_Ploc.TabIndex = 113;
            this.lcb_Ploc.Tag = "pt_primarylocation";
            // 
            // pcb_Doc
            // 
            this.pcb_Doc.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.pcb_Doc.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.pcb_Doc.CodeWidth = 0;
            this.pcb_Doc.FacilityColumn = null;
            this.pcb_Doc.FacilityId = new global::System.Nullable<int>();
            this.pcb_Doc.FormattingEnabled = true;
            this.pcb_Doc.ItemHeight = 13;
            this.pcb_Doc.Location = new System.Drawing.Point(510, 117);
            this.pcb_Doc.Name = "pcb_Doc";
            this.pcb_Doc.NameWidth = 0;
            this.pcb_Doc.Opts = ((System.Collections.Generic.List<int>)(resources.GetObject("pcb_Doc.Opts")));
            this.pcb_Doc.SelectedObject = null;
            this.pcb_Doc.SelectedRow = null;
            this.pcb_Doc.Size = new System.Drawing.Size(226, 21);
            this.pcb_Doc.TabIndex = 112;
            this.pcb_Doc.Tag = "pt_primaryphysician";
            this.pcb_Doc.Enter += new System.EventHandler(this.fieldEnter);
            // 
            // mcb_ByCreate
            // 
            this.mcb_ByCreate.AutoComplete = false;
            this.mcb_ByCreate.AutoDropdown = false;
            this.mcb_ByCreate.BackColorEven = System.Drawing.Color.White;
            this.mcb_ByCreate.BackColorOdd = System.Drawing.Color.White;
            this.mcb_ByCreate.ColumnNames = "";
            this.mcb_ByCreate.ColumnWidthDefault = 75;
            this.mcb_ByCreate.ColumnWidths = "";
            this.mcb_ByCreate.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.mcb_ByCreate.FormattingEnabled = true;
            this.mcb_ByCreate.LinkedColumnIndex = 0;
            this.mcb_ByCreate.LinkedTextBox = null;
            this.mcb_ByCreate.Location = new System.Drawing.Point(63, 257);
            this.mcb_ByCreate.Name = "mcb_ByCreate";
            this.mcb_ByCreate.Size = new System.Drawing.Size(17, 21);
            this.mcb_ByCreate.TabIndex = 100;
            this.mcb_ByCreate.Tag = "s_bycreated";
            this.mcb_ByCreate.Visible = false;
            // 
            // mcb_Sex
            // 
            this.mcb_Sex.AutoComplete = false;
            this.mcb_Sex.AutoDropdown = false;
            this.mcb_Sex.BackColorEven = System.Drawing.Color.White;
            this.mcb_Sex.BackColorOdd = System.Drawing.Color.White;
            this.mcb_Sex.ColumnNames = "";
            this.mcb_Sex.ColumnWidthDefault = 75;
            this.mcb_Sex.ColumnWidths = "";
            this.mcb_Sex.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.mcb_Sex.FormattingEnabled = true;
            this.mcb_Sex.Items.AddRange(new object[] {
            "M",
            "F",
            "U"});
            this.mcb_Sex.LinkedColumnIndex = 0;
            this.mcb_Sex.LinkedTextBox = null;
            this.mcb_Sex.Location = new System.Drawing.Point(429, 52);
            this.mcb_Sex.Name = "mcb_Sex";
            this.mcb_Sex.Size = new System.Drawing.Size(79, 21);
            this.mcb_Sex.TabIndex = 4;
            this.mcb_Sex.Tag = "pt_sex";
            this.mcb_Sex.SelectedIndexChanged += new System.EventHandler(this.mcb_Sex_SelectedIndexChanged);
            this.mcb_Sex.TextChanged += new System.EventHandler(this.Patient_TextChanged);
            // 
            // gcb_SecondaryInsurance
            // 
            this.gcb_SecondaryInsurance.CodeWidth = 0;
            this.gcb_SecondaryInsurance.DisplayMember = "Text";
            this.gcb_SecondaryInsurance.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.gcb_SecondaryInsurance.FacilityColumn = null;
            this.gcb_SecondaryInsurance.FacilityId = new global::System.Nullable<int>();
            this.gcb_SecondaryInsurance.FormattingEnabled = true;
            this.gcb_SecondaryInsurance.ItemHeight = 14;
            this.gcb_SecondaryInsurance.Location = new System.Drawing.Point(107, 26);
            this.gcb_SecondaryInsurance.Name = "gcb_SecondaryInsurance";
            this.gcb_SecondaryInsurance.NameWidth = 0;
            this.gcb_SecondaryInsurance.Opts = ((System.Collections.Generic.List<int>)(resources.GetObject("gcb_SecondaryInsurance.Opts")));
            this.gcb_SecondaryInsurance.SelectedRow = null;
            this.gcb_SecondaryInsurance.Size = new System.Drawing.Size(221, 20);
            this.gcb_SecondaryInsurance.Style = DevComponents.DotNetBar.eDotNetBarStyle.OfficeMobile2014;
            this.gcb_SecondaryInsurance.TabIndex = 105;
            this.gcb_SecondaryInsurance.Tag = "vins_sinsurance";
            // 
            // cbx_SecondaryRelationship
            // 
            this.cbx_SecondaryRelationship.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cbx_SecondaryRelationship.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbx_SecondaryRelationship.CodeWidth = 0;
            this.cbx_SecondaryRelationship.DisplayMember = "Text";
            this.cbx_SecondaryRelationship.FacilityColumn = null;
            this.cbx_SecondaryRelationship.FacilityId = new global::System.Nullable<int>();
            this.cbx_SecondaryRelationship.FormattingEnabled = true;
            this.cbx_SecondaryRelationship.ItemHeight = 13;
            this.cbx_SecondaryRelationship.Location = new System.Drawing.Point(126, 86);
            this.cbx_SecondaryRelationship.Name = "cbx_SecondaryRelationship";
            this.cbx_SecondaryRelationship.NameWidth = 0;
            this.cbx_SecondaryRelationship.Opts = ((System.Collections.Generic.List<int>)(resources.GetObject("cbx_SecondaryRelationship.Opts")));
            this.cbx_SecondaryRelationship.SelectedRow = null;
            this.cbx_SecondaryRelationship.Size = new System.Drawing.Size(169, 21);
            this.cbx_SecondaryRelationship.TabIndex = 104;
            this.cbx_SecondaryRelationship.Tag = "vins_srelationship";
            // 
            // gcb_PrimaryInsurance
            // 
            this.gcb_PrimaryInsurance.CodeWidth = 0;
            this.gcb_PrimaryInsurance.DisplayMember = "Text";
            this.gcb_PrimaryInsurance.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.gcb_PrimaryInsurance.FacilityColumn = null;
            this.gcb_PrimaryInsurance.FacilityId = new global::System.Nullable<int>();
            this.gcb_PrimaryInsurance.FormattingEnabled = true;
            this.gcb_PrimaryInsurance.ItemHeight = 14;
            this.gcb_PrimaryInsurance.Location = new System.Drawing.Point(107, 36);
            this.gcb_PrimaryInsurance.Name = "gcb_PrimaryInsurance";
            this.gcb_PrimaryInsurance.NameWidth = 0;
            this.gcb_PrimaryInsurance.Opts = ((System.Collections.Generic.List<int>)(resources.GetObject("gcb_PrimaryInsurance.Opts")));
            this.gcb_PrimaryInsurance.SelectedRow = null;
            this.gcb_PrimaryInsurance.Size = new System.Drawing.Size(221, 20);
            this.gcb_PrimaryInsurance.Style = DevComponents.DotNetBar.eDotNetBarStyle.OfficeMobile2014;
            this.gcb_PrimaryInsurance.TabIndex = 91;
            this.gcb_PrimaryInsurance.Tag = "vins_pinsurance";
            // 
            // cbx_PrimaryRelationship
            // 
            this.cbx_PrimaryRelationship.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cbx_PrimaryRelationship.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbx_PrimaryRelationship.CodeWidth = 0;
            this.cbx_PrimaryRelationship.DisplayMember = "Text";
            this.cbx_PrimaryRelationship.FacilityColumn = null;
            this.cbx_PrimaryRelationship.FacilityId = new global::System.Nullable<int>();
            this.cbx_PrimaryRelationship.FormattingEnabled = true;
            this.cbx_PrimaryRelationship.ItemHeight = 13;
            this.cbx_PrimaryRelationship.Location = new System.Drawing.Point(126, 92);
            this.cbx_PrimaryRelationship.Name = "cbx_PrimaryRelationship";
            this.cbx_PrimaryRelationship.NameWidth = 0;
            this.cbx_PrimaryRelationship.Opts = ((System.Collections.Generic.List<int>)(resources.GetObject("cbx_PrimaryRelationship.Opts")));
            this.cbx_PrimaryRelationship.SelectedRow = null;
            this.cbx_PrimaryRelationship.Size = new System.Drawing.Size(180, 21);
            this.cbx_PrimaryRelationship.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
            this.cbx_PrimaryRelationship.TabIndex = 90;
            this.cbx_PrimaryRelationship.Tag = "vins_prelationship";
            // 
            // cbx_GuarRelationship
            // 
            this.cbx_GuarRelationship.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cbx_GuarRelationship.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbx_GuarRelationship.CodeWidth = 0;
            this.cbx_GuarRelationship.DisplayMember = "Text";
            this.cbx_GuarRelationship.FacilityColumn = null;
            this.cbx_GuarRelationship.FacilityId = new global::System.Nullable<int>();
            this.cbx_GuarRelationship.FormattingEnabled = true;
            this.cbx_GuarRelationship.ItemHeight = 13;
            this.cbx_GuarRelationship.Location = new System.Drawing.Point(477, 104);
            this.cbx_GuarRelationship.Name = "cbx_GuarRelationship";
            this.cbx_GuarRelationship.NameWidth = 0;
            this.cbx_GuarRelationship.Opts = ((System.Collections.Generic.List<int>)(resources.GetObject("cbx_GuarRelationship.Opts")));
            this.cbx_GuarRelationship.SelectedRow = null;
            this.cbx_GuarRelationship.Size = new System.Drawing.Size(164, 21);
            this.cbx_GuarRelationship.TabIndex = 88;
            this.cbx_GuarRelationship.Tag = "vins_grelationship";
            // 
            // gcb_BillingType
            // 
            this.gcb_BillingType.CodeWidth = 0;
            this.gcb_BillingType.DisplayMember = "Text";
            this.gcb_BillingType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.gcb_BillingType.FacilityColumn = null;
            this.gcb_BillingType.FacilityId = new global::System.Nullable<int>();
            this.gcb_BillingType.FormattingEnabled = true;
            this.gcb_BillingType.ItemHeight = 14;
            this.gcb_BillingType.Location = new System.Drawing.Point(592, 53);
            this.gcb_BillingType.Name = "gcb_BillingType";
            this.gcb_BillingType.NameWidth = 0;
            this.gcb_BillingType.Opts = ((System.Collections.Generic.List<int>)(resources.GetObject("gcb_BillingType.Opts")));
            this.gcb_BillingType.SelectedRow = null;
            this.gcb_BillingType.Size = new System.Drawing.Size(181, 20);
            this.gcb_BillingType.Style = DevComponents.DotNetBar.eDotNetBarStyle.OfficeMobile2014;
            this.gcb_BillingType.TabIndex = 91;
            this.gcb_BillingType.Tag = "v_billtype";
            // 
            // gcb_VisitType
            // 
            this.gcb_VisitType.CodeWidth = 0;
            this.gcb_VisitType.DisplayMember = "Text";
            this.gcb_VisitType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.gcb_VisitType.FacilityColumn = null;
            this.gcb_VisitType.FacilityId = new global::System.Nullable<int>();
            this.gcb_VisitType.FormattingEnabled = true;
            this.gcb_VisitType.ItemHeight = 14;
            this.gcb_VisitType.Location = new System.Drawing.Point(658, 22);
            this.gcb_VisitType.Name = "gcb_VisitType";
            this.gcb_VisitType.NameWidth = 0;
            this.gcb_VisitType.Opts = ((System.Collections.Generic.List<int>)(resources.GetObject("gcb_VisitType.Opts")));
            this.gcb_VisitType.SelectedRow = null;
            this.gcb_VisitType.Size = new System.Drawing.Size(121, 20);
            this.gcb_VisitType.Style = DevComponents.DotNetBar.eDotNetBarStyle.OfficeMobile2014;
            this.gcb_VisitType.TabIndex = 90;
            this.gcb_VisitType.Tag = "v_type";
            // 
            // dttb_Admit
            // 
            this.dttb_Admit.AllowEmptyDate = false;
            this.dttb_Admit.AllowEmptyTime = false;
            this.dttb_Admit.AllowFutureDate = false;
            this.dttb_Admit.DateFormat = "MM/dd/yyyy";
            this.dttb_Admit.DateMask = "00/00/0000";
            this.dttb_Admit.Datetime = new global::System.DateTime(((long)(0)));
            this.dttb_Admit.DateTimeFormat = ((System.Globalization.DateTimeFormatInfo)(resources.GetObject("dttb_Admit.DateTimeFormat")));
            this.dttb_Admit.Location = new System.Drawing.Point(272, 23);
            this.dttb_Admit.Mask = "00/00/0000 00:00";
            this.dttb_Admit.Name = "dttb_Admit";
            this.dttb_Admit.Size = new System.Drawing.Size(120, 20);
            this.dttb_Admit.TabIndex = 89;
            this.dttb_Admit.Tag = "v_dtadmit";
            this.dttb_Admit.TimeFormat = null;
            this.dttb_Admit.TimeMask = "00:00";
            this.dttb_Admit.ValidationError = "";
            // 
            // gcb_ReferenceLab
            // 
            this.gcb_ReferenceLab.CodeWidth = 0;
            this.gcb_ReferenceLab.DisplayMember = "Text";
            this.gcb_ReferenceLab.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.gcb_ReferenceLab.FacilityColumn = null;
            this.gcb_ReferenceLab.FacilityId = new global::System.Nullable<int>();
            this.gcb_ReferenceLab.FormattingEnabled = true;
            this.gcb_ReferenceLab.ItemHeight = 14;
            this.gcb_ReferenceLab.Location = new System.Drawing.Point(521, 96);
            this.gcb_ReferenceLab.Name = "gcb_ReferenceLab";
            this.gcb_ReferenceLab.NameWidth = 0;
            this.gcb_ReferenceLab.Opts = ((System.Collections.Generic.List<int>)(resources.GetObject("gcb_ReferenceLab.Opts")));
            this.gcb_ReferenceLab.SelectedRow = null;
            this.gcb_ReferenceLab.Size = new System.Drawing.Size(179, 20);
            this.gcb_ReferenceLab.Style = DevComponents.DotNetBar.eDotNetBarStyle.OfficeMobile2014;
            this.gcb_ReferenceLab.TabIndex = 132;
            this.gcb_ReferenceLab.Tag = "s_referencelab";
            // 
            // ttb_Collected
            // 
            this.ttb_Collected.AllowEmpty = false;
            this.ttb_Collected.Datetime = new global::System.DateTime(((long)(0)));
            this.ttb_Collected.Location = new System.Drawing.Point(181, 89);
            this.ttb_Collected.Mask = "00:00";
            this.ttb_Collected.Name = "ttb_Collected";
            this.ttb_Collected.Size = new System.Drawing.Size(51, 20);
            this.ttb_Collected.TabIndex = 130;
            this.ttb_Collected.Tag = "s_tcollected";
            this.ttb_Collected.TimeFormat = null;
            this.ttb_Collected.TimeMask = "00:00";
            this.ttb_Collected.ValidationError = "";
            this.ttb_Collected.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CtrlTime_KeyDown);
            // 
            // ttb_Received
            // 
            this.ttb_Received.AllowEmpty = false;
            this.ttb_Received.Datetime = new global::System.DateTime(((long)(0)));
            this.ttb_Received.Location = new System.Drawing.Point(181, 66);
            this.ttb_Received.Mask = "00:00";
            this.ttb_Received.Name = "ttb_Received";
            this.ttb_Received.Size = new System.Drawing.Size(51, 20);
            this.ttb_Received.TabIndex = 129;
            this.ttb_Received.Tag = "s_treceived";
            this.ttb_Received.TimeFormat = null;
            this.ttb_Received.TimeMask = "00:00";
            this.ttb_Received.ValidationError = "";
            this.ttb_Received.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CtrlTime_KeyDown);
            // 
            // ttb_Ordered
            // 
            this.ttb_Ordered.AllowEmpty = false;
            this.ttb_Ordered.Datetime = new global::System.DateTime(((long)(0)));
            this.ttb_Ordered.Location = new System.Drawing.Point(181, 42);
            this.ttb_Ordered.Mask = "00:00";
            this.ttb_Ordered.Name = "ttb_Ordered";
            this.ttb_Ordered.Size = new System.Drawing.Size(51, 20);
            this.ttb_Ordered.TabIndex = 128;
            this.ttb_Ordered.Tag = "s_tordered";
            this.ttb_Ordered.TimeFormat = null;
            this.ttb_Ordered.TimeMask = "00:00";
            this.ttb_Ordered.ValidationError = "";
            this.ttb_Ordered.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CtrlTime_KeyDown);
            // 
            // dtb_Collected
            // 
            this.dtb_Collected.AllowEmpty = false;
            this.dtb_Collected.AllowFuture = false;
            this.dtb_Collected.DateFormat = null;
            this.dtb_Collected.DateMask = "00/00/0000";
            this.dtb_Collected.Datetime = new global::System.DateTime(((long)(0)));
            this.dtb_Collected.Location = new System.Drawing.Point(95, 89);
            this.dtb_Collected.Mask = "00/00/0000";
            this.dtb_Collected.Name = "dtb_Collected";
            this.dtb_Collected.Size = new System.Drawing.Size(64, 20);
            this.dtb_Collected.TabIndex = 127;
            this.dtb_Collected.Tag = "s_dcollected";
            this.dtb_Collected.ValidationError = "";
            this.dtb_Collected.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CtrlDate_KeyDown);
            // 
            // dtb_Received
            // 
            this.dtb_Received.AllowEmpty = false;
            this.dtb_Received.AllowFuture = false;
            this.dtb_Received.DateFormat = null;
            this.dtb_Received.DateMask = "00/00/0000";
            this.dtb_Received.Datetime = new global::System.DateTime(((long)(0)));
            this.dtb_Received.Location = new System.Drawing.Point(95, 66);
            this.dtb_Received.Mask = "00/00/0000";
            this.dtb_Received.Name = "dtb_Received";
            this.dtb_Received.Size = new System.Drawing.Size(64, 20);
            this.dtb_Received.TabIndex = 126;
            this.dtb_Received.Tag = "s_dreceived";
            this.dtb_Received.ValidationError = "";
            this.dtb_Received.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CtrlDate_KeyDown);
            // 
            // dtb_Ordered
            // 
            this.dtb_Ordered.AllowEmpty = false;
            this.dtb_Ordered.AllowFuture = false;
            this.dtb_Ordered.DateFormat = null;
            this.dtb_Ordered.DateMask = "00/00/0000";
            this.dtb_Ordered.Datetime = new global::System.DateTime(((long)(0)));
            this.dtb_Ordered.Location = new System.Drawing.Point(95, 42);
            this.dtb_Ordered.Mask = "00/00/0000";
            this.dtb_Ordered.Name = "dtb_Ordered";
            this.dtb_Ordered.Size = new System.Drawing.Size(64, 20);
            this.dtb_Ordered.TabIndex = 125;
            this.dtb_Ordered.Tag = "s_dordered";
            this.dtb_Ordered.ValidationError = "";
            this.dtb_Ordered.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CtrlDate_KeyDown);
            // 
            // cbexg_CollectedBy
            // 
            this.cbexg_CollectedBy.CodeWidth = 0;
            this.cbexg_CollectedBy.DisplayMember = "Text";
            this.cbexg_CollectedBy.FacilityColumn = null;
            this.cbexg_CollectedBy.FacilityId = new global::System.Nullable<int>();
            this.cbexg_CollectedBy.FormattingEnabled = true;
            this.cbexg_CollectedBy.ItemHeight = 13;
            this.cbexg_CollectedBy.Location = new System.Drawing.Point(286, 90);
            this.cbexg_CollectedBy.Name = "cbexg_CollectedBy";
            this.cbexg_CollectedBy.NameWidth = 0;
            this.cbexg_CollectedBy.Opts = ((System.Collections.Generic.List<int>)(resources.GetObject("cbexg_CollectedBy.Opts")));
            this.cbexg_CollectedBy.SelectedRow = null;
            this.cbexg_CollectedBy.Size = new System.Drawing.Size(125, 21);
            this.cbexg_CollectedBy.TabIndex = 124;
            this.cbexg_CollectedBy.Tag = "s_bycollected";
            // 
            // cbexg_ReceivedBy
            // 
            this.cbexg_ReceivedBy.CodeWidth = 0;
            this.cbexg_ReceivedBy.DisplayMember = "Text";
            this.cbexg_ReceivedBy.FacilityColumn = null;
            this.cbexg_ReceivedBy.FacilityId = new global::System.Nullable<int>();
            this.cbexg_ReceivedBy.FormattingEnabled = true;
            this.cbexg_ReceivedBy.ItemHeight = 13;
            this.cbexg_ReceivedBy.Location = new System.Drawing.Point(286, 67);
            this.cbexg_ReceivedBy.Name = "cbexg_ReceivedBy";
            this.cbexg_ReceivedBy.NameWidth = 0;
            this.cbexg_ReceivedBy.Opts = ((System.Collections.Generic.List<int>)(resources.GetObject("cbexg_ReceivedBy.Opts")));
            this.cbexg_ReceivedBy.SelectedRow = null;
            this.cbexg_ReceivedBy.Size = new System.Drawing.Size(125, 21);
            this.cbexg_ReceivedBy.TabIndex = 123;
            this.cbexg_ReceivedBy.Tag = "s_byreceived";
            // 
            // cbexg_OrderedBy
            // 
            this.cbexg_OrderedBy.CodeWidth = 0;
            this.cbexg_OrderedBy.DisplayMember = "Text";
            this.cbexg_OrderedBy.FacilityColumn = null;
            this.cbexg_OrderedBy.FacilityId = new global::System.Nullable<int>();
            this.cbexg_OrderedBy.FormattingEnabled = true;
            this.cbexg_OrderedBy.ItemHeight = 13;
            this.cbexg_OrderedBy.Location = new System.Drawing.Point(286, 44);
            this.cbexg_OrderedBy.Name = "cbexg_OrderedBy";
            this.cbexg_OrderedBy.NameWidth = 0;
            this.cbexg_OrderedBy.Opts = ((System.Collections.Generic.List<int>)(resources.GetObject("cbexg_OrderedBy.Opts")));
            this.cbexg_OrderedBy.SelectedRow = null;
            this.cbexg_OrderedBy.Size = new System.Drawing.Size(125, 21);
            this.cbexg_OrderedBy.TabIndex = 122;
            this.cbexg_OrderedBy.Tag = "s_byordered";
            // 
            // lcb_Oloc
            // 
            this.lcb_Oloc.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.lcb_Oloc.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.lcb_Oloc.CodeWidth = 0;
            this.lcb_Oloc.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.lcb_Oloc.FacilityColumn = null;
            this.lcb_Oloc.FacilityId = new global::System.Nullable<int>();
            this.lcb_Oloc.FormattingEnabled = true;
            this.lcb_Oloc.ItemHeight = 15;
            this.lcb_Oloc.Location = new System.Drawing.Point(501, 46);
            this.lcb_Oloc.Name = "lcb_Oloc";
            this.lcb_Oloc.NameWidth = 0;
            this.lcb_Oloc.Opts = ((System.Collections.Generic.List<int>)(resources.GetObject("lcb_Oloc.Opts")));
            this.lcb_Oloc.SelectedObject = null;
            this.lcb_Oloc.SelectedRow = null;
            this.lcb_Oloc.Size = new System.Drawing.Size(199, 21);
            this.lcb_Oloc.Style = DevComponents.DotNetBar.eDotNetBarStyle.OfficeMobile2014;
            this.lcb_Oloc.TabIndex = 118;
            this.lcb_Oloc.Tag = "s_orderlocation";
            // 
            // pcb_Odoc
            // 
            this.pcb_Odoc.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.pcb_Odoc.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.pcb_Odoc.CodeWidth = 0;
            this.pcb_Odoc.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.pcb_Odoc.FacilityColumn = null;
            this.pcb_Odoc.FacilityId = new global::System.Nullable<int>();
            this.pcb_Odoc.FormattingEnabled = true;
            this.pcb_Odoc.ItemHeight = 15;
            this.pcb_Odoc.Location = new System.Drawing.Point(518, 72);
            this.pcb_Odoc.Name = "pcb_Odoc";
            this.pcb_Odoc.NameWidth = 0;
            this.pcb_Odoc.Opts = ((System.Collections.Generic.List<int>)(resources.GetObject("pcb_Odoc.Opts")));
            this.pcb_Odoc.SelectedObject = null;
            this.pcb_Odoc.SelectedRow = null;
            this.pcb_Odoc.Size = new System.Drawing.Size(182, 21);
            this.pcb_Odoc.Style = DevComponents.DotNetBar.eDotNetBarStyle.OfficeMobile2014;
            this.pcb_Odoc.TabIndex = 117;
            this.pcb_Odoc.Tag = "s_orderphysician";
            // 
            // mcb_VolumeUnits
            // 
            this.mcb_VolumeUnits.AutoComplete = false;
            this.mcb_VolumeUnits.AutoDropdown = false;
            this.mcb_VolumeUnits.BackColorEven = System.Drawing.Color.White;
            this.mcb_VolumeUnits.BackColorOdd = System.Drawing.Color.White;
            this.mcb_VolumeUnits.ColumnNames = "";
            this.mcb_VolumeUnits.ColumnWidthDefault = 75;
            this.mcb_VolumeUnits.ColumnWidths = "";
            this.mcb_VolumeUnits.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.mcb_VolumeUnits.FormattingEnabled = true;
            this.mcb_VolumeUnits.LinkedColumnIndex = 0;
            this.mcb_VolumeUnits.LinkedTextBox = null;
            this.mcb_VolumeUnits.Location = new System.Drawing.Point(512, 18);
            this.mcb_VolumeUnits.Name = "mcb_VolumeUnits";
            this.mcb_VolumeUnits.Size = new System.Drawing.Size(72, 21);
            this.mcb_VolumeUnits.TabIndex = 69;
            this.mcb_VolumeUnits.Tag = "s_volunit";
            // 
            // cOrderEntry
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightGray;
            this.Controls.Add(this.gcb_CurrentLabelPrinter);
            this.Controls.Add(this.lbl_CurrentLabelPrinter);
            this.Controls.Add(this.lbl_Facility);
            this.Controls.Add(this.gcb_Facilities);
            this.Controls.Add(this.label84);
            this.Controls.Add(this.label83);
            this.Controls.Add(this.label35);
            this.Controls.Add(this.lbl_ErrorFeedback);
            this.Controls.Add(this.tabContol_OrderEntry);
            this.Controls.Add(this.lbl_RepeatOn);
            this.Controls.Add(this.lbl_sampaction);
            this.Controls.Add(this.lbl_action);
            this.Controls.Add(this.lbl_UserFeedback);
            this.Controls.Add(this.menuStrip1);
            this.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.Name = "cOrderEntry";
            this.Size = new System.Drawing.Size(1024, 710);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.tabContol_OrderEntry.ResumeLayout(false);
            this.tabPage_Demographics.ResumeLayout(false);
            this.gb_Patient.ResumeLayout(false);
            this.gb_Patient.PerformLayout();
            this.gb_MatchVisit.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fg_MatchVisit)).EndInit();
            this.tabPage_Insurance.ResumeLayout(false);
            this.gb_Secondary.ResumeLayout(false);
            this.gb_Secondary.PerformLayout();
            this.gb_Primary.ResumeLayout(false);
            this.gb_Primary.PerformLayout();
            this.gb_Guarantor.ResumeLayout(false);
            this.gb_Guarantor.PerformLayout();
            this.gb_visit.ResumeLayout(false);
            this.gb_visit.PerformLayout();
            this.tab_Sample.ResumeLayout(false);
            this.tab_Sample.PerformLayout();
            this.gb_icdTest.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fg_TestICD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Tab_Control)).EndInit();
            this.Tab_Control.ResumeLayout(false);
            this.tab_LabOrder.ResumeLayout(false);
            this.tab_LabOrder.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_LabRequest)).EndInit();
            this.tab_MicroOrder.ResumeLayout(false);
            this.tab_MicroOrder.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_MicroRequest)).EndInit();
            this.tab_SendOutOrder.ResumeLayout(false);
            this.tab_SendOutOrder.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_SendOutRequest)).EndInit();
            this.gb_Meds.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fg_Meds)).EndInit();
            this.gb_Sample.ResumeLayout(false);
            this.gb_Sample.PerformLayout();
            this.gb_ICD.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fg_SampleIcd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Panels)).EndInit();
            this.tab_Containers.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fg_Containers)).EndInit();
            this.tab_ReferenceLab.ResumeLayout(false);
            this.gb_AOE.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.err)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #region Local Variable definitions
        private IContainer components;
        private ToolTip TTD;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem saveToolStripMenuItem;
        private ToolStripMenuItem clearToolStripMenuItem;
        private ToolStripMenuItem lookupF3ToolStripMenuItem;
        private ToolStripMenuItem helpF1ToolStripMenuItem1;
        private ToolStripMenuItem importToolStripMenuItem;
        private ToolStripMenuItem labPakDemographicsToolStripMenuItem;
        private ToolStripMenuItem purgeSamplesToolStripMenuItem;
        private ToolStripMenuItem importHL7FilesToolStripMenuItem;
        private ToolTip TT;
        private Label lbl_RepeatOn;
        private Label lbl_sampaction;
        private Label lbl_action;
        private Label lbl_UserFeedback;
        private Label lbl_ErrorFeedback;
        private TabControl tabContol_OrderEntry;
        private TabPage tabPage_Demographics;
        private GroupBox gb_Patient;
        private TextBox tb_Emrmrn;
        private Label label85;
        private DateTextBox dtb_Dob;
        private TimeTextBox ttb_Tob;
        private GenericComboBoxEx cbx_Species;
        private GenericComboBoxEx cbx_Race;
        private LocationComboBoxEx lcb_Ploc;
        private PhysicianComboBoxEx pcb_Doc;
        private GenericComboBoxEx gcb_SalesRep;
        private TextBox tb_city2;
        private Label label80;
        private Label label74;
        private Label label73;
        private Label label72;
        private TextBox tb_MaidenName;
        private Label label71;
        private xWidgets.MultiColumnComboBox mcb_ByCreate;
        private TextBox tb_dtcreate;
        private Label label67;
        private Button btn_PatientSaveAndNew;
        private Button btn_PatientSave;
        private Button btn_AddSample;
        private MaskedTextBox mtb_zip;
        private MaskedTextBox mtb_ssn;
        private MaskedTextBox mtb_cell;
        private MaskedTextBox mtb_wphone;
        private MaskedTextBox mtb_hphone;
        private RichTextBox rtb_comments;
        private xWidgets.MultiColumnComboBox mcb_Sex;
        private Label label30;
        private TextBox tb_Email;
        private Label label20;
        private Label label19;
        private Label label18;
        private Label label17;
        private Label label15;
        private TextBox tb_country;
        private Label label14;
        private TextBox tb_state;
        private Label label13;
        private TextBox tb_city;
        private Label label12;
        private TextBox tb_Addr2;
        private Label label11;
        private TextBox tb_Addr1;
        private Label label10;
        private TextBox tb_MRN;
        private TextBox tb_Middle;
        private TextBox tb_Fname;
        private TextBox tb_Lname;
        private Label label8;
        private Label label7;
        private Label label6;
        private Label label5;
        private Label label4;
        private Label label3;
        private Label label2;
        private Label label1;
        private TabPage tabPage_Insurance;
        private GroupBox gb_Secondary;
        private TextBox tb_siPolicyNo;
        private Label label66;
        private Label label58;
        private TextBox tb_siMI;
        private Label label59;
        private TextBox tb_siFirstName;
        private Label label60;
        private TextBox tb_siLastName;
        private Label label61;
        private TextBox tb_siPlanCode;
        private Label label62;
        private TextBox tb_siGroupNo;
        private Label label63;
        private Label label64;
        private GroupBox gb_Primary;
        private TextBox tb_piPolicyNo;
        private Label label65;
        private Label label57;
        private TextBox tb_piMI;
        private Label label54;
        private TextBox tb_piFirstName;
        private Label label55;
        private TextBox tb_piLastName;
        private Label label56;
        private TextBox tb_piPlanCode;
        private Label label53;
        private TextBox tb_piGroupNo;
        private Label lbl_ptgrp;
        private Label label52;
        private GroupBox gb_Guarantor;
        private TextBox tb_gcity2;
        private Label label81;
        private CheckBox ckb_WorkmansComp;
        private Label label51;
        private MaskedTextBox mtb_gZip;
        private TextBox tb_gMiddle;
        private Label label45;
        private Label label44;
        private TextBox tb_gCountry;
        private TextBox tb_gFirstName;
        private Label label46;
        private Label label43;
        private TextBox tb_gState;
        private TextBox tb_gLastName;
        private Label label47;
        private Label label42;
        private TextBox tb_gCity;
        private TextBox tb_gAddr1;
        private Label label48;
        private Label label50;
        private TextBox tb_gAddr2;
        private Label label49;
        private GroupBox gb_visit;
        private TextBox tb_PlacerID;
        private Label label82;
        private Label label79;
        private ComboBox cb_WeightUnits;
        private Label label78;
        private TextBox tb_Weight;
        private Label label77;
        private Label label76;
        private ComboBox cb_HeightUnits;
        private TextBox tb_height;
        private Label label75;
        private Label label41;
        private Label label40;
        private Label label39;
        private Label label38;
        private Label label37;
        private Label label16;
        private TextBox tb_room;
        private TextBox tb_ward;
        private TextBox tb_emr;
        private TextBox tb_ptmrn;
        private TextBox tb_VisitId;
        private TabPage tab_Sample;
        private LinkLabel link_ICD;
        private LinkLabel link_Medications;
        private GroupBox gb_icdTest;
        private C1FlexGrid fg_TestICD;
        private TabControlAdv Tab_Control;
        private TabPageAdv tab_LabOrder;
        private C1FlexGrid fg_LabRequest;
        private Button btn_meds_icd;
        private TextBox tb_LabFilter;
        private TabPageAdv tab_MicroOrder;
        private TextBox tb_MicroFilter;
        private C1FlexGrid fg_MicroRequest;
        private TabPageAdv tab_SendOutOrder;
        private TextBox tb_SendOutFilter;
        private C1FlexGrid fg_SendOutRequest;
        private Button btn_RejectSample;
        private GroupBox gb_Meds;
        private Button btn_ResinstateMedication;
        private C1FlexGrid fg_Meds;
        private Button btn_RemoveMedication;
        private Button btn_AddMedication;
        private ComboBox cb_NumLabels;
        private Button btn_LabelPrint;
        private GroupBox gb_Sample;
        private GenericComboBoxEx gcb_ReferenceLab;
        private Label label9;
        private DateTextBox dtb_Collected;
        private DateTextBox dtb_Received;
        private DateTextBox dtb_Ordered;
        private TimeTextBox ttb_Collected;
        private TimeTextBox ttb_Received;
        private TimeTextBox ttb_Ordered;
        private GenericComboBoxEx cbexg_CollectedBy;
        private GenericComboBoxEx cbexg_ReceivedBy;
        private GenericComboBoxEx cbexg_OrderedBy;
        private GroupBox gb_ICD;
        private Button btn_AddRemoveIcd;
        private C1FlexGrid fg_SampleIcd;
        private TextBox tb_CopyTo;
        private Label label68;
        private LocationComboBoxEx lcb_Oloc;
        private PhysicianComboBoxEx pcb_Odoc;
        private Label label21;
        private Label label36;
        private CheckBox ckb_Collected;
        private CheckBox ckb_Fasting;
        private xWidgets.MultiColumnComboBox mcb_VolumeUnits;
        private Label label34;
        private TextBox tb_Volume;
        private Label label33;
        private TextBox tb_FastingHrs;
        private Label label32;
        private Label label28;
        private Label label26;
        private Label label27;
        private Label label25;
        private Label label24;
        private TextBox tb_LabNo;
        private Label label23;
        private RichTextBox rtb_SampleComments;
        private Label label22;
        private C1FlexGrid fg_Panels;
        private Label label70;
        private TabPage tab_Containers;
        private C1FlexGrid fg_Containers;
        private TabPage tab_ReferenceLab;
        private GroupBox gb_AOE;
        private FlowLayoutPanel flp_Top;
        private Label label35;
        private Label label83;
        private Label label84;
        private Label lbl_Facility;
        private GenericComboBoxEx gcb_Facilities;
        private Label lbl_xPortalIsNotFound;
        private GenericComboBoxEx cbx_EthnicGroup;
        private Label lbl_EthnicGroup;
        private Label lbl_CurrentLabelPrinter;
        private GenericComboBoxEx gcb_CurrentLabelPrinter;
        private PictureBox pictureBox1;
        private ErrorProvider err;
        private Label lbl_SalesRep;
        private GroupBox gb_MatchVisit;
        private C1FlexGrid fg_MatchVisit;
        private DateTimeTextBox dttb_Admit;
        private GenericComboBoxEx gcb_BillingType;
        private GenericComboBoxEx gcb_VisitType;
        private GenericComboBoxEx cbx_SecondaryRelationship;
        private GenericComboBoxEx gcb_SecondaryInsurance;
        private GenericComboBoxEx gcb_PrimaryInsurance;
        private GenericComboBoxEx cbx_PrimaryRelationship;
        private GenericComboBoxEx cbx_GuarRelationship;
    }

    #endregion
}
