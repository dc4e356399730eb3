using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util;
using MySql.Data.MySqlClient;
using CommonLib;
using CommonControls;
using System.Management;
using xWidgets;


namespace xLab
{
    public partial class cDsetup : UserControl, IControlInit
    {
        /// <summary>
        /// Designer layout; event wiring here links each tab's controls to handlers, so a renamed
        /// handler breaks the build.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(cDsetup));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.utilitiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reportsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tab_DrugFamily = new System.Windows.Forms.TabPage();
            this.btn_AddNewFamily = new System.Windows.Forms.Button();
            this.gb_DrugFamilyDetail = new System.Windows.Forms.GroupBox();
            this.btn_RemoveClass = new System.Windows.Forms.Button();
            this.ar_ClassItem = new xWidgets.AddRemoveItems();
            this.tb_FamilyOrder = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.btn_familySaveUpdate = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.tb_FamilyName = new System.Windows.Forms.TextBox();
            this.fg_Family = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tab_Medications = new System.Windows.Forms.TabPage();
            this.btn_AddNewMed = new System.Windows.Forms.Button();
            this.gb_Medication = new System.Windows.Forms.GroupBox();
            this.label34 = new System.Windows.Forms.Label();
            this.cb_MedicationConsistent = new System.Windows.Forms.ComboBox();
            this.label33 = new System.Windows.Forms.Label();
            this.cb_Class = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.btn_AddMetabolites = new System.Windows.Forms.Button();
            this.btn_RemoveMedication = new System.Windows.Forms.Button();
            this.btn_MedicationSaveCancel = new System.Windows.Forms.Button();
            this.ar_MetabolitesItems = new xWidgets.AddRemoveItems();
            this.tb_Medication = new System.Windows.Forms.TextBox();
            this.btn_SaveMedications = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.fg_Medication = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tab_Drugs = new System.Windows.Forms.TabPage();
            this.gb_detail = new System.Windows.Forms.GroupBox();
            this.btn_RemoveMetabolite = new System.Windows.Forms.Button();
            this.tb_Detect_High = new System.Windows.Forms.TextBox();
            this.label28 = new System.Windows.Forms.Label();
            this.tb_Detect_Low = new System.Windows.Forms.TextBox();
            this.label27 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.tb_Hrs = new System.Windows.Forms.TextBox();
            this.ckb_DrugConfirm = new System.Windows.Forms.CheckBox();
            this.lbl_DrugClass = new System.Windows.Forms.Label();
            this.ckb_IsParent = new System.Windows.Forms.CheckBox();
            this.rtb_norx = new System.Windows.Forms.RichTextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.fg_Cutoff = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.btn_DrugSaveUpdate = new System.Windows.Forms.Button();
            this.rtb_noana = new System.Windows.Forms.RichTextBox();
            this.rtb_Detection = new System.Windows.Forms.RichTextBox();
            this.tb_Name = new System.Windows.Forms.TextBox();
            this.tb_Code = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btn_AddNewDrug = new System.Windows.Forms.Button();
            this.fg_drugs = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tab_SpecimenValidity = new System.Windows.Forms.TabPage();
            this.gb_SpecimenValidity = new System.Windows.Forms.GroupBox();
            this.btn_RestoreComment = new System.Windows.Forms.Button();
            this.btn_Update = new System.Windows.Forms.Button();
            this.btn_RemoveComment = new System.Windows.Forms.Button();
            this.gb_newComment = new System.Windows.Forms.GroupBox();
            this.btn_SaveComment = new System.Windows.Forms.Button();
            this.label21 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.tb_Comment = new System.Windows.Forms.TextBox();
            this.dtb_RngHigh = new xWidgets.decimalTextBox();
            this.dtb_RngLow = new xWidgets.decimalTextBox();
            this.btn_AddNewComment = new System.Windows.Forms.Button();
            this.btn_RemoveResult = new System.Windows.Forms.Button();
            this.label18 = new System.Windows.Forms.Label();
            this.fg_Interp = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.btn_SV_Save = new System.Windows.Forms.Button();
            this.lbl_SV_Error = new System.Windows.Forms.Label();
            this.tb_SV_rs_name = new System.Windows.Forms.TextBox();
            this.tb_SV_rs_idx = new System.Windows.Forms.TextBox();
            this.tb_SpecimenValidity = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.btn_AddNewResult = new System.Windows.Forms.Button();
            this.fg_SpecimenValidity = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tab_Relationships = new System.Windows.Forms.TabPage();
            this.btn_ExportRelationships = new System.Windows.Forms.Button();
            this.gb_MedRelationship = new System.Windows.Forms.GroupBox();
            this.tb_Rmedication = new System.Windows.Forms.TextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.fg_Tree = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.fg_Rmedications = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tab_Defaults = new System.Windows.Forms.TabPage();
            this.rtb_OutsideActiveLow = new System.Windows.Forms.RichTextBox();
            this.label42 = new System.Windows.Forms.Label();
            this.rtb_OutsideActiveHigh = new System.Windows.Forms.RichTextBox();
            this.label39 = new System.Windows.Forms.Label();
            this.label38 = new System.Windows.Forms.Label();
            this.label35 = new System.Windows.Forms.Label();
            this.rtb_AllMetabolitesNotDetected = new System.Windows.Forms.RichTextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label40 = new System.Windows.Forms.Label();
            this.label37 = new System.Windows.Forms.Label();
            this.label36 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.btn_Default = new System.Windows.Forms.Button();
            this.label25 = new System.Windows.Forms.Label();
            this.rtb_NoRx_Ana = new System.Windows.Forms.RichTextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.rtb_NoAna_Rx = new System.Windows.Forms.RichTextBox();
            this.rtb_DefaultDetectionWindow = new System.Windows.Forms.RichTextBox();
            this.label23 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.tab_DetailReport = new System.Windows.Forms.TabPage();
            this.gb_Classes = new System.Windows.Forms.GroupBox();
            this.label31 = new System.Windows.Forms.Label();
            this.label32 = new System.Windows.Forms.Label();
            this.fg_Class = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.gb_Results = new System.Windows.Forms.GroupBox();
            this.btn_MetaboliteOrderUpdate = new System.Windows.Forms.Button();
            this.label30 = new System.Windows.Forms.Label();
            this.fg_Results = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tab_Utilities = new System.Windows.Forms.TabPage();
            this.btn_RemoveUnusedMetabolites = new System.Windows.Forms.Button();
            this.gb_RemoveUnuses = new System.Windows.Forms.GroupBox();
            this.btn_RemoveCancel = new System.Windows.Forms.Button();
            this.btn_RemoveListedMetabolites = new System.Windows.Forms.Button();
            this.label41 = new System.Windows.Forms.Label();
            this.ar_UnusedMetabolites = new xWidgets.AddRemoveItems();
            this.lbl_formHeader = new System.Windows.Forms.Label();
            this.err = new System.Windows.Forms.ErrorProvider(this.components);
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.menuStrip1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tab_DrugFamily.SuspendLayout();
            this.gb_DrugFamilyDetail.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Family)).BeginInit();
            this.tab_Medications.SuspendLayout();
            this.gb_Medication.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Medication)).BeginInit();
            this.tab_Drugs.SuspendLayout();
            this.gb_detail.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Cutoff)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_drugs)).BeginInit();
            this.tab_SpecimenValidity.SuspendLayout();
            this.gb_SpecimenValidity.SuspendLayout();
            this.gb_newComment.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Interp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_SpecimenValidity)).BeginInit();
            this.tab_Relationships.SuspendLayout();
            this.gb_MedRelationship.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Tree)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Rmedications)).BeginInit();
            this.tab_Defaults.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tab_DetailReport.SuspendLayout();
            this.gb_Classes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Class)).BeginInit();
            this.gb_Results.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Results)).BeginInit();
            this.tab_Utilities.SuspendLayout();
            this.gb_RemoveUnuses.SuspendLayout();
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
            this.helpToolStripMenuItem,
            this.utilitiesToolStripMenuItem});
            this.menuStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(284, 24);
            this.menuStrip1.TabIndex = 49;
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
            // clearToolStripMenuItem
            // 
            this.clearToolStripMenuItem.Name = "clearToolStripMenuItem";
            this.clearToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F11;
            this.clearToolStripMenuItem.Size = new System.Drawing.Size(75, 20);
            this.clearToolStripMenuItem.Text = "Clear (F11)";
            this.clearToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.clearToolStripMenuItem.Click += new System.EventHandler(this.clearToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(67, 20);
            this.helpToolStripMenuItem.Text = "Help (F1)";
            this.helpToolStripMenuItem.Click += new System.EventHandler(this.helpToolStripMenuItem_Click);
            // 
            // utilitiesToolStripMenuItem
            // 
            this.utilitiesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.reportsToolStripMenuItem,
            this.importToolStripMenuItem});
            this.utilitiesToolStripMenuItem.Name = "utilitiesToolStripMenuItem";
            this.utilitiesToolStripMenuItem.Size = new System.Drawing.Size(58, 20);
            this.utilitiesToolStripMenuItem.Text = "Utilities";
            // 
            // reportsToolStripMenuItem
            // 
            this.reportsToolStripMenuItem.Name = "reportsToolStripMenuItem";
            this.reportsToolStripMenuItem.Size = new System.Drawing.Size(114, 22);
            this.reportsToolStripMenuItem.Text = "Reports";
            this.reportsToolStripMenuItem.Click += new System.EventHandler(this.reportsToolStripMenuItem_Click);
            // 
            // importToolStripMenuItem
            // 
            this.importToolStripMenuItem.Name = "importToolStripMenuItem";
            this.importToolStripMenuItem.Size = new System.Drawing.Size(114, 22);
            this.importToolStripMenuItem.Text = "Import";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tab_DrugFamily);
            this.tabControl1.Controls.Add(this.tab_Medications);
            this.tabControl1.Controls.Add(this.tab_Drugs);
            this.tabControl1.Controls.Add(this.tab_SpecimenValidity);
            this.tabControl1.Controls.Add(this.tab_Relationships);
            this.tabControl1.Controls.Add(this.tab_Defaults);
            this.tabControl1.Controls.Add(this.tab_DetailReport);
            this.tabControl1.Controls.Add(this.tab_Utilities);
            this.tabControl1.Location = new System.Drawing.Point(13, 73);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(1008, 634);
            this.tabControl1.TabIndex = 50;
            this.tabControl1.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControl1_Selecting);
            this.tabControl1.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabControl1_Selected);
            // 
            // tab_DrugFamily
            // 
            this.tab_DrugFamily.Controls.Add(this.btn_AddNewFamily);
            this.tab_DrugFamily.Controls.Add(this.gb_DrugFamilyDetail);
            this.tab_DrugFamily.Controls.Add(this.fg_Family);
            this.tab_DrugFamily.Location = new System.Drawing.Point(4, 22);
            this.tab_DrugFamily.Name = "tab_DrugFamily";
            this.tab_DrugFamily.Padding = new System.Windows.Forms.Padding(3);
            this.tab_DrugFamily.Size = new System.Drawing.Size(1000, 608);
            this.tab_DrugFamily.TabIndex = 1;
            this.tab_DrugFamily.Text = "Drug Class";
            this.tab_DrugFamily.UseVisualStyleBackColor = true;
            // 
            // btn_AddNewFamily
            // 
            this.btn_AddNewFamily.Location = new System.Drawing.Point(24, 540);
            this.btn_AddNewFamily.Name = "btn_AddNewFamily";
            this.btn_AddNewFamily.Size = new System.Drawing.Size(171, 23);
            this.btn_AddNewFamily.TabIndex = 3;
            this.btn_AddNewFamily.Text = "Add New Drug Class";
            this.btn_AddNewFamily.UseVisualStyleBackColor = true;
            this.btn_AddNewFamily.Click += new System.EventHandler(this.btn_AddNewFamily_Click);
            // 
            // gb_DrugFamilyDetail
            // 
            this.gb_DrugFamilyDetail.Controls.Add(this.btn_RemoveClass);
            this.gb_DrugFamilyDetail.Controls.Add(this.ar_ClassItem);
            this.gb_DrugFamilyDetail.Controls.Add(this.tb_FamilyOrder);
            this.gb_DrugFamilyDetail.Controls.Add(this.label7);
            this.gb_DrugFamilyDetail.Controls.Add(this.btn_familySaveUpdate);
            this.gb_DrugFamilyDetail.Controls.Add(this.label6);
            this.gb_DrugFamilyDetail.Controls.Add(this.tb_FamilyName);
            this.gb_DrugFamilyDetail.Location = new System.Drawing.Point(360, 43);
            this.gb_DrugFamilyDetail.Name = "gb_DrugFamilyDetail";
            this.gb_DrugFamilyDetail.Size = new System.Drawing.Size(625, 520);
            this.gb_DrugFamilyDetail.TabIndex = 2;
            this.gb_DrugFamilyDetail.TabStop = false;
            // 
            // btn_RemoveClass
            // 
            this.btn_RemoveClass.Location = new System.Drawing.Point(481, 486);
            this.btn_RemoveClass.Name = "btn_RemoveClass";
            this.btn_RemoveClass.Size = new System.Drawing.Size(127, 23);
            this.btn_RemoveClass.TabIndex = 5;
            this.btn_RemoveClass.Text = "Remove Class";
            this.btn_RemoveClass.UseVisualStyleBackColor = true;
            this.btn_RemoveClass.Click += new System.EventHandler(this.btn_RemoveClass_Click);
            // 
            // ar_ClassItem
            // 
            this.ar_ClassItem.Location = new System.Drawing.Point(6, 140);
            this.ar_ClassItem.Name = "ar_ClassItem";
            this.ar_ClassItem.Size = new System.Drawing.Size(619, 340);
            this.ar_ClassItem.TabIndex = 4;
            // 
            // tb_FamilyOrder
            // 
            this.tb_FamilyOrder.Location = new System.Drawing.Point(130, 77);
            this.tb_FamilyOrder.MaxLength = 2;
            this.tb_FamilyOrder.Name = "tb_FamilyOrder";
            this.tb_FamilyOrder.Size = new System.Drawing.Size(38, 20);
            this.tb_FamilyOrder.TabIndex = 3;
            this.tb_FamilyOrder.TextChanged += new System.EventHandler(this.family_Changed);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(43, 80);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(68, 13);
            this.label7.TabIndex = 2;
            this.label7.Text = "Report Order";
            // 
            // btn_familySaveUpdate
            // 
            this.btn_familySaveUpdate.Location = new System.Drawing.Point(6, 486);
            this.btn_familySaveUpdate.Name = "btn_familySaveUpdate";
            this.btn_familySaveUpdate.Size = new System.Drawing.Size(75, 23);
            this.btn_familySaveUpdate.TabIndex = 1;
            this.btn_familySaveUpdate.Text = "Save";
            this.btn_familySaveUpdate.UseVisualStyleBackColor = true;
            this.btn_familySaveUpdate.Click += new System.EventHandler(this.btn_familySaveUpdate_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(15, 40);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(96, 13);
            this.label6.TabIndex = 1;
            this.label6.Text = "Drug Family Name:";
            // 
            // tb_FamilyName
            // 
            this.tb_FamilyName.Location = new System.Drawing.Point(130, 37);
            this.tb_FamilyName.MaxLength = 50;
            this.tb_FamilyName.Name = "tb_FamilyName";
            this.tb_FamilyName.Size = new System.Drawing.Size(243, 20);
            this.tb_FamilyName.TabIndex = 0;
            this.tb_FamilyName.TextChanged += new System.EventHandler(this.family_Changed);
            // 
            // fg_Family
            // 
            this.fg_Family.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_Family.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.fg_Family.Location = new System.Drawing.Point(24, 43);
            this.fg_Family.Name = "fg_Family";
            this.fg_Family.Rows.DefaultSize = 19;
            this.fg_Family.Size = new System.Drawing.Size(330, 480);
            this.fg_Family.TabIndex = 0;
            // 
            // tab_Medications
            // 
            this.tab_Medications.Controls.Add(this.btn_AddNewMed);
            this.tab_Medications.Controls.Add(this.gb_Medication);
            this.tab_Medications.Controls.Add(this.fg_Medication);
            this.tab_Medications.Location = new System.Drawing.Point(4, 22);
            this.tab_Medications.Name = "tab_Medications";
            this.tab_Medications.Padding = new System.Windows.Forms.Padding(3);
            this.tab_Medications.Size = new System.Drawing.Size(1000, 608);
            this.tab_Medications.TabIndex = 2;
            this.tab_Medications.Text = "Medications";
            this.tab_Medications.UseVisualStyleBackColor = true;
            // 
            // btn_AddNewMed
            // 
            this.btn_AddNewMed.Location = new System.Drawing.Point(18, 525);
            this.btn_AddNewMed.Name = "btn_AddNewMed";
            this.btn_AddNewMed.Size = new System.Drawing.Size(145, 23);
            this.btn_AddNewMed.TabIndex = 4;
            this.btn_AddNewMed.Text = "Add New Medication";
            this.btn_AddNewMed.UseVisualStyleBackColor = true;
            this.btn_AddNewMed.Click += new System.EventHandler(this.btn_AddNewMed_Click);
            // 
            // gb_Medication
            // 
            this.gb_Medication.Controls.Add(this.label34);
            this.gb_Medication.Controls.Add(this.cb_MedicationConsistent);
            this.gb_Medication.Controls.Add(this.label33);
            this.gb_Medication.Controls.Add(this.cb_Class);
            this.gb_Medication.Controls.Add(this.label9);
            this.gb_Medication.Controls.Add(this.btn_AddMetabolites);
            this.gb_Medication.Controls.Add(this.btn_RemoveMedication);
            this.gb_Medication.Controls.Add(this.btn_MedicationSaveCancel);
            this.gb_Medication.Controls.Add(this.ar_MetabolitesItems);
            this.gb_Medication.Controls.Add(this.tb_Medication);
            this.gb_Medication.Controls.Add(this.btn_SaveMedications);
            this.gb_Medication.Controls.Add(this.label8);
            this.gb_Medication.Location = new System.Drawing.Point(292, 57);
            this.gb_Medication.Name = "gb_Medication";
            this.gb_Medication.Size = new System.Drawing.Size(675, 535);
            this.gb_Medication.TabIndex = 3;
            this.gb_Medication.TabStop = false;
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(578, 91);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(54, 13);
            this.label34.TabIndex = 21;
            this.label34.Text = "is Positive";
            // 
            // cb_MedicationConsistent
            // 
            this.cb_MedicationConsistent.FormattingEnabled = true;
            this.cb_MedicationConsistent.Items.AddRange(new object[] {
            "Any Metabolite",
            "All Metabolites"});
            this.cb_MedicationConsistent.Location = new System.Drawing.Point(451, 86);
            this.cb_MedicationConsistent.Name = "cb_MedicationConsistent";
            this.cb_MedicationConsistent.Size = new System.Drawing.Size(121, 21);
            this.cb_MedicationConsistent.TabIndex = 20;
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(360, 91);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(85, 13);
            this.label33.TabIndex = 19;
            this.label33.Text = "Consistent when";
            // 
            // cb_Class
            // 
            this.cb_Class.FormattingEnabled = true;
            this.cb_Class.Location = new System.Drawing.Point(81, 51);
            this.cb_Class.Name = "cb_Class";
            this.cb_Class.Size = new System.Drawing.Size(231, 21);
            this.cb_Class.TabIndex = 18;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(33, 54);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(32, 13);
            this.label9.TabIndex = 13;
            this.label9.Text = "Class";
            // 
            // btn_AddMetabolites
            // 
            this.btn_AddMetabolites.Location = new System.Drawing.Point(81, 86);
            this.btn_AddMetabolites.Name = "btn_AddMetabolites";
            this.btn_AddMetabolites.Size = new System.Drawing.Size(237, 23);
            this.btn_AddMetabolites.TabIndex = 12;
            this.btn_AddMetabolites.Text = "Add Metabolites to this Medicaion";
            this.btn_AddMetabolites.UseVisualStyleBackColor = true;
            this.btn_AddMetabolites.Click += new System.EventHandler(this.btn_AddMetabolites_Click);
            // 
            // btn_RemoveMedication
            // 
            this.btn_RemoveMedication.Location = new System.Drawing.Point(441, 27);
            this.btn_RemoveMedication.Name = "btn_RemoveMedication";
            this.btn_RemoveMedication.Size = new System.Drawing.Size(129, 23);
            this.btn_RemoveMedication.TabIndex = 11;
            this.btn_RemoveMedication.Text = "Remove Medication";
            this.btn_RemoveMedication.UseVisualStyleBackColor = true;
            this.btn_RemoveMedication.Click += new System.EventHandler(this.btn_RemoveMedication_Click);
            // 
            // btn_MedicationSaveCancel
            // 
            this.btn_MedicationSaveCancel.Location = new System.Drawing.Point(565, 497);
            this.btn_MedicationSaveCancel.Name = "btn_MedicationSaveCancel";
            this.btn_MedicationSaveCancel.Size = new System.Drawing.Size(75, 23);
            this.btn_MedicationSaveCancel.TabIndex = 10;
            this.btn_MedicationSaveCancel.Text = "Cancel";
            this.btn_MedicationSaveCancel.UseVisualStyleBackColor = true;
            this.btn_MedicationSaveCancel.Click += new System.EventHandler(this.btn_MedicationSaveCancel_Click);
            // 
            // ar_MetabolitesItems
            // 
            this.ar_MetabolitesItems.Location = new System.Drawing.Point(30, 128);
            this.ar_MetabolitesItems.Name = "ar_MetabolitesItems";
            this.ar_MetabolitesItems.Size = new System.Drawing.Size(558, 327);
            this.ar_MetabolitesItems.TabIndex = 7;
            // 
            // tb_Medication
            // 
            this.tb_Medication.Location = new System.Drawing.Point(81, 25);
            this.tb_Medication.MaxLength = 60;
            this.tb_Medication.Name = "tb_Medication";
            this.tb_Medication.Size = new System.Drawing.Size(237, 20);
            this.tb_Medication.TabIndex = 1;
            this.tb_Medication.TextChanged += new System.EventHandler(this.medication_Changed);
            // 
            // btn_SaveMedications
            // 
            this.btn_SaveMedications.Location = new System.Drawing.Point(9, 497);
            this.btn_SaveMedications.Name = "btn_SaveMedications";
            this.btn_SaveMedications.Size = new System.Drawing.Size(75, 23);
            this.btn_SaveMedications.TabIndex = 2;
            this.btn_SaveMedications.Text = "Save";
            this.btn_SaveMedications.UseVisualStyleBackColor = true;
            this.btn_SaveMedications.Click += new System.EventHandler(this.btn_SaveMedications_Click);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(6, 28);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(59, 13);
            this.label8.TabIndex = 0;
            this.label8.Text = "Medication";
            // 
            // fg_Medication
            // 
            this.fg_Medication.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_Medication.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.fg_Medication.Location = new System.Drawing.Point(18, 32);
            this.fg_Medication.Name = "fg_Medication";
            this.fg_Medication.Rows.DefaultSize = 19;
            this.fg_Medication.Size = new System.Drawing.Size(248, 480);
            this.fg_Medication.TabIndex = 0;
            // 
            // tab_Drugs
            // 
            this.tab_Drugs.Controls.Add(this.gb_detail);
            this.tab_Drugs.Controls.Add(this.btn_AddNewDrug);
            this.tab_Drugs.Controls.Add(this.fg_drugs);
            this.tab_Drugs.Location = new System.Drawing.Point(4, 22);
            this.tab_Drugs.Name = "tab_Drugs";
            this.tab_Drugs.Padding = new System.Windows.Forms.Padding(3);
            this.tab_Drugs.Size = new System.Drawing.Size(1000, 608);
            this.tab_Drugs.TabIndex = 0;
            this.tab_Drugs.Text = "Metabolites";
            this.tab_Drugs.UseVisualStyleBackColor = true;
            // 
            // gb_detail
            // 
            this.gb_detail.Controls.Add(this.btn_RemoveMetabolite);
            this.gb_detail.Controls.Add(this.tb_Detect_High);
            this.gb_detail.Controls.Add(this.label28);
            this.gb_detail.Controls.Add(this.tb_Detect_Low);
            this.gb_detail.Controls.Add(this.label27);
            this.gb_detail.Controls.Add(this.label17);
            this.gb_detail.Controls.Add(this.tb_Hrs);
            this.gb_detail.Controls.Add(this.ckb_DrugConfirm);
            this.gb_detail.Controls.Add(this.lbl_DrugClass);
            this.gb_detail.Controls.Add(this.ckb_IsParent);
            this.gb_detail.Controls.Add(this.rtb_norx);
            this.gb_detail.Controls.Add(this.label11);
            this.gb_detail.Controls.Add(this.label10);
            this.gb_detail.Controls.Add(this.fg_Cutoff);
            this.gb_detail.Controls.Add(this.btn_DrugSaveUpdate);
            this.gb_detail.Controls.Add(this.rtb_noana);
            this.gb_detail.Controls.Add(this.rtb_Detection);
            this.gb_detail.Controls.Add(this.tb_Name);
            this.gb_detail.Controls.Add(this.tb_Code);
            this.gb_detail.Controls.Add(this.label4);
            this.gb_detail.Controls.Add(this.label3);
            this.gb_detail.Controls.Add(this.label2);
            this.gb_detail.Controls.Add(this.label1);
            this.gb_detail.Location = new System.Drawing.Point(377, 33);
            this.gb_detail.Name = "gb_detail";
            this.gb_detail.Size = new System.Drawing.Size(617, 549);
            this.gb_detail.TabIndex = 2;
            this.gb_detail.TabStop = false;
            // 
            // btn_RemoveMetabolite
            // 
            this.btn_RemoveMetabolite.Location = new System.Drawing.Point(136, 512);
            this.btn_RemoveMetabolite.Name = "btn_RemoveMetabolite";
            this.btn_RemoveMetabolite.Size = new System.Drawing.Size(126, 23);
            this.btn_RemoveMetabolite.TabIndex = 28;
            this.btn_RemoveMetabolite.Text = "Remove Metabolite";
            this.btn_RemoveMetabolite.UseVisualStyleBackColor = true;
            this.btn_RemoveMetabolite.Click += new System.EventHandler(this.btn_RemoveMetabolite_Click);
            // 
            // tb_Detect_High
            // 
            this.tb_Detect_High.Location = new System.Drawing.Point(186, 83);
            this.tb_Detect_High.MaxLength = 3;
            this.tb_Detect_High.Name = "tb_Detect_High";
            this.tb_Detect_High.Size = new System.Drawing.Size(45, 20);
            this.tb_Detect_High.TabIndex = 27;
            this.tb_Detect_High.TextChanged += new System.EventHandler(this.tb_Hrs_TextChanged);
            this.tb_Detect_High.KeyDown += new System.Windows.Forms.KeyEventHandler(this.age_KeyDown);
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(160, 86);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(20, 13);
            this.label28.TabIndex = 26;
            this.label28.Text = "To";
            // 
            // tb_Detect_Low
            // 
            this.tb_Detect_Low.Location = new System.Drawing.Point(103, 83);
            this.tb_Detect_Low.MaxLength = 3;
            this.tb_Detect_Low.Name = "tb_Detect_Low";
            this.tb_Detect_Low.Size = new System.Drawing.Size(51, 20);
            this.tb_Detect_Low.TabIndex = 25;
            this.tb_Detect_Low.TextChanged += new System.EventHandler(this.tb_Hrs_TextChanged);
            this.tb_Detect_Low.KeyDown += new System.Windows.Forms.KeyEventHandler(this.age_KeyDown);
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(37, 86);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(60, 13);
            this.label27.TabIndex = 24;
            this.label27.Text = "Active from";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(239, 87);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(135, 13);
            this.label17.TabIndex = 23;
            this.label17.Text = "(H=Hrs, D=Days,M=Month)";
            // 
            // tb_Hrs
            // 
            this.tb_Hrs.Location = new System.Drawing.Point(517, 523);
            this.tb_Hrs.MaxLength = 3;
            this.tb_Hrs.Name = "tb_Hrs";
            this.tb_Hrs.Size = new System.Drawing.Size(22, 20);
            this.tb_Hrs.TabIndex = 22;
            this.tb_Hrs.Visible = false;
            this.tb_Hrs.TextChanged += new System.EventHandler(this.tb_Hrs_TextChanged);
            // 
            // ckb_DrugConfirm
            // 
            this.ckb_DrugConfirm.AutoSize = true;
            this.ckb_DrugConfirm.Checked = true;
            this.ckb_DrugConfirm.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckb_DrugConfirm.Location = new System.Drawing.Point(103, 160);
            this.ckb_DrugConfirm.Name = "ckb_DrugConfirm";
            this.ckb_DrugConfirm.Size = new System.Drawing.Size(67, 17);
            this.ckb_DrugConfirm.TabIndex = 20;
            this.ckb_DrugConfirm.Text = "Confirm?";
            this.ckb_DrugConfirm.UseVisualStyleBackColor = true;
            this.ckb_DrugConfirm.Visible = false;
            // 
            // lbl_DrugClass
            // 
            this.lbl_DrugClass.AutoSize = true;
            this.lbl_DrugClass.Location = new System.Drawing.Point(39, 136);
            this.lbl_DrugClass.Name = "lbl_DrugClass";
            this.lbl_DrugClass.Size = new System.Drawing.Size(58, 13);
            this.lbl_DrugClass.TabIndex = 18;
            this.lbl_DrugClass.Text = "Drug Class";
            this.lbl_DrugClass.Visible = false;
            // 
            // ckb_IsParent
            // 
            this.ckb_IsParent.AutoSize = true;
            this.ckb_IsParent.Location = new System.Drawing.Point(103, 114);
            this.ckb_IsParent.Name = "ckb_IsParent";
            this.ckb_IsParent.Size = new System.Drawing.Size(128, 17);
            this.ckb_IsParent.TabIndex = 16;
            this.ckb_IsParent.Text = "Is this a Parent Drug?";
            this.ckb_IsParent.UseVisualStyleBackColor = true;
            this.ckb_IsParent.Visible = false;
            this.ckb_IsParent.CheckedChanged += new System.EventHandler(this.ckb_IsParent_CheckedChanged);
            // 
            // rtb_norx
            // 
            this.rtb_norx.Location = new System.Drawing.Point(17, 412);
            this.rtb_norx.Name = "rtb_norx";
            this.rtb_norx.Size = new System.Drawing.Size(594, 74);
            this.rtb_norx.TabIndex = 13;
            this.rtb_norx.Text = "";
            this.rtb_norx.TextChanged += new System.EventHandler(this.drugs_Changed);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(6, 396);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(127, 13);
            this.label11.TabIndex = 12;
            this.label11.Text = "Analyte Detected, No RX";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(398, 16);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(89, 13);
            this.label10.TabIndex = 11;
            this.label10.Text = "Cut Off Values";
            this.label10.Visible = false;
            // 
            // fg_Cutoff
            // 
            this.fg_Cutoff.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_Cutoff.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.fg_Cutoff.Location = new System.Drawing.Point(401, 32);
            this.fg_Cutoff.Name = "fg_Cutoff";
            this.fg_Cutoff.Rows.DefaultSize = 19;
            this.fg_Cutoff.Size = new System.Drawing.Size(197, 33);
            this.fg_Cutoff.TabIndex = 3;
            this.fg_Cutoff.Visible = false;
            this.fg_Cutoff.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.fg_Cutoff_AfterEdit);
            // 
            // btn_DrugSaveUpdate
            // 
            this.btn_DrugSaveUpdate.Location = new System.Drawing.Point(17, 510);
            this.btn_DrugSaveUpdate.Name = "btn_DrugSaveUpdate";
            this.btn_DrugSaveUpdate.Size = new System.Drawing.Size(75, 23);
            this.btn_DrugSaveUpdate.TabIndex = 8;
            this.btn_DrugSaveUpdate.Text = "button2";
            this.btn_DrugSaveUpdate.UseVisualStyleBackColor = true;
            this.btn_DrugSaveUpdate.Click += new System.EventHandler(this.btn_DrugSaveUpdate_Click);
            // 
            // rtb_noana
            // 
            this.rtb_noana.Location = new System.Drawing.Point(17, 315);
            this.rtb_noana.Name = "rtb_noana";
            this.rtb_noana.Size = new System.Drawing.Size(594, 68);
            this.rtb_noana.TabIndex = 7;
            this.rtb_noana.Text = "";
            this.rtb_noana.TextChanged += new System.EventHandler(this.drugs_Changed);
            // 
            // rtb_Detection
            // 
            this.rtb_Detection.Location = new System.Drawing.Point(17, 220);
            this.rtb_Detection.Name = "rtb_Detection";
            this.rtb_Detection.Size = new System.Drawing.Size(594, 66);
            this.rtb_Detection.TabIndex = 6;
            this.rtb_Detection.Text = "";
            this.rtb_Detection.TextChanged += new System.EventHandler(this.drugs_Changed);
            // 
            // tb_Name
            // 
            this.tb_Name.Enabled = false;
            this.tb_Name.Location = new System.Drawing.Point(103, 56);
            this.tb_Name.MaxLength = 64;
            this.tb_Name.Name = "tb_Name";
            this.tb_Name.Size = new System.Drawing.Size(231, 20);
            this.tb_Name.TabIndex = 5;
            this.tb_Name.TextChanged += new System.EventHandler(this.drugs_Changed);
            // 
            // tb_Code
            // 
            this.tb_Code.Location = new System.Drawing.Point(103, 30);
            this.tb_Code.MaxLength = 10;
            this.tb_Code.Name = "tb_Code";
            this.tb_Code.Size = new System.Drawing.Size(73, 20);
            this.tb_Code.TabIndex = 4;
            this.tb_Code.TextChanged += new System.EventHandler(this.drugs_Changed);
            this.tb_Code.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tb_Code_KeyDown);
            this.tb_Code.Validating += new System.ComponentModel.CancelEventHandler(this.tb_Code_Validating);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 299);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(174, 13);
            this.label4.TabIndex = 3;
            this.label4.Text = "No Analyte Detected, Reported RX";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 204);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(95, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Detection Window";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(59, 59);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(38, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Name:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(62, 33);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Code:";
            // 
            // btn_AddNewDrug
            // 
            this.btn_AddNewDrug.Location = new System.Drawing.Point(6, 543);
            this.btn_AddNewDrug.Name = "btn_AddNewDrug";
            this.btn_AddNewDrug.Size = new System.Drawing.Size(118, 23);
            this.btn_AddNewDrug.TabIndex = 1;
            this.btn_AddNewDrug.Text = "Add New Drug";
            this.btn_AddNewDrug.UseVisualStyleBackColor = true;
            this.btn_AddNewDrug.Click += new System.EventHandler(this.btn_AddNewDrug_Click);
            // 
            // fg_drugs
            // 
            this.fg_drugs.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_drugs.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.fg_drugs.Location = new System.Drawing.Point(6, 38);
            this.fg_drugs.Name = "fg_drugs";
            this.fg_drugs.Rows.DefaultSize = 19;
            this.fg_drugs.Size = new System.Drawing.Size(345, 492);
            this.fg_drugs.TabIndex = 0;
            // 
            // tab_SpecimenValidity
            // 
            this.tab_SpecimenValidity.Controls.Add(this.gb_SpecimenValidity);
            this.tab_SpecimenValidity.Controls.Add(this.btn_AddNewResult);
            this.tab_SpecimenValidity.Controls.Add(this.fg_SpecimenValidity);
            this.tab_SpecimenValidity.Location = new System.Drawing.Point(4, 22);
            this.tab_SpecimenValidity.Name = "tab_SpecimenValidity";
            this.tab_SpecimenValidity.Padding = new System.Windows.Forms.Padding(3);
            this.tab_SpecimenValidity.Size = new System.Drawing.Size(1000, 608);
            this.tab_SpecimenValidity.TabIndex = 4;
            this.tab_SpecimenValidity.Text = "Specimen Validity";
            this.tab_SpecimenValidity.UseVisualStyleBackColor = true;
            // 
            // gb_SpecimenValidity
            // 
            this.gb_SpecimenValidity.Controls.Add(this.btn_RestoreComment);
            this.gb_SpecimenValidity.Controls.Add(this.btn_Update);
            this.gb_SpecimenValidity.Controls.Add(this.btn_RemoveComment);
            this.gb_SpecimenValidity.Controls.Add(this.gb_newComment);
            this.gb_SpecimenValidity.Controls.Add(this.btn_AddNewComment);
            this.gb_SpecimenValidity.Controls.Add(this.btn_RemoveResult);
            this.gb_SpecimenValidity.Controls.Add(this.label18);
            this.gb_SpecimenValidity.Controls.Add(this.fg_Interp);
            this.gb_SpecimenValidity.Controls.Add(this.btn_SV_Save);
            this.gb_SpecimenValidity.Controls.Add(this.lbl_SV_Error);
            this.gb_SpecimenValidity.Controls.Add(this.tb_SV_rs_name);
            this.gb_SpecimenValidity.Controls.Add(this.tb_SV_rs_idx);
            this.gb_SpecimenValidity.Controls.Add(this.tb_SpecimenValidity);
            this.gb_SpecimenValidity.Controls.Add(this.label16);
            this.gb_SpecimenValidity.Location = new System.Drawing.Point(347, 22);
            this.gb_SpecimenValidity.Name = "gb_SpecimenValidity";
            this.gb_SpecimenValidity.Size = new System.Drawing.Size(636, 550);
            this.gb_SpecimenValidity.TabIndex = 13;
            this.gb_SpecimenValidity.TabStop = false;
            // 
            // btn_RestoreComment
            // 
            this.btn_RestoreComment.Location = new System.Drawing.Point(223, 517);
            this.btn_RestoreComment.Name = "btn_RestoreComment";
            this.btn_RestoreComment.Size = new System.Drawing.Size(122, 23);
            this.btn_RestoreComment.TabIndex = 16;
            this.btn_RestoreComment.Text = "Restore Comment";
            this.btn_RestoreComment.UseVisualStyleBackColor = true;
            this.btn_RestoreComment.Click += new System.EventHandler(this.btn_RestoreComment_Click);
            // 
            // btn_Update
            // 
            this.btn_Update.Location = new System.Drawing.Point(47, 103);
            this.btn_Update.Name = "btn_Update";
            this.btn_Update.Size = new System.Drawing.Size(75, 23);
            this.btn_Update.TabIndex = 15;
            this.btn_Update.Text = "Update";
            this.btn_Update.UseVisualStyleBackColor = true;
            this.btn_Update.Click += new System.EventHandler(this.btn_Update_Click);
            // 
            // btn_RemoveComment
            // 
            this.btn_RemoveComment.Location = new System.Drawing.Point(223, 488);
            this.btn_RemoveComment.Name = "btn_RemoveComment";
            this.btn_RemoveComment.Size = new System.Drawing.Size(120, 23);
            this.btn_RemoveComment.TabIndex = 14;
            this.btn_RemoveComment.Text = "Remove Comment";
            this.btn_RemoveComment.UseVisualStyleBackColor = true;
            this.btn_RemoveComment.Click += new System.EventHandler(this.btn_RemoveComment_Click);
            // 
            // gb_newComment
            // 
            this.gb_newComment.Controls.Add(this.btn_SaveComment);
            this.gb_newComment.Controls.Add(this.label21);
            this.gb_newComment.Controls.Add(this.label20);
            this.gb_newComment.Controls.Add(this.label19);
            this.gb_newComment.Controls.Add(this.tb_Comment);
            this.gb_newComment.Controls.Add(this.dtb_RngHigh);
            this.gb_newComment.Controls.Add(this.dtb_RngLow);
            this.gb_newComment.Location = new System.Drawing.Point(41, 142);
            this.gb_newComment.Name = "gb_newComment";
            this.gb_newComment.Size = new System.Drawing.Size(549, 104);
            this.gb_newComment.TabIndex = 13;
            this.gb_newComment.TabStop = false;
            // 
            // btn_SaveComment
            // 
            this.btn_SaveComment.Location = new System.Drawing.Point(428, 74);
            this.btn_SaveComment.Name = "btn_SaveComment";
            this.btn_SaveComment.Size = new System.Drawing.Size(113, 23);
            this.btn_SaveComment.TabIndex = 6;
            this.btn_SaveComment.Text = "Save Comment";
            this.btn_SaveComment.UseVisualStyleBackColor = true;
            this.btn_SaveComment.Click += new System.EventHandler(this.btn_SaveComment_Click);
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(290, 14);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(51, 13);
            this.label21.TabIndex = 5;
            this.label21.Text = "Comment";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(89, 14);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(52, 13);
            this.label20.TabIndex = 4;
            this.label20.Text = "Rng High";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(6, 14);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(50, 13);
            this.label19.TabIndex = 3;
            this.label19.Text = "Rng Low";
            // 
            // tb_Comment
            // 
            this.tb_Comment.Location = new System.Drawing.Point(182, 30);
            this.tb_Comment.MaxLength = 255;
            this.tb_Comment.Multiline = true;
            this.tb_Comment.Name = "tb_Comment";
            this.tb_Comment.Size = new System.Drawing.Size(361, 38);
            this.tb_Comment.TabIndex = 2;
            // 
            // dtb_RngHigh
            // 
            this.dtb_RngHigh.Location = new System.Drawing.Point(92, 30);
            this.dtb_RngHigh.Maximum = new decimal(new int[] {
            1661992960,
            1808227885,
            5,
            0});
            this.dtb_RngHigh.Minimum = new decimal(new int[] {
            1661992960,
            1808227885,
            5,
            -2147483648});
            this.dtb_RngHigh.Name = "dtb_RngHigh";
            this.dtb_RngHigh.Size = new System.Drawing.Size(84, 20);
            this.dtb_RngHigh.TabIndex = 1;
            this.dtb_RngHigh.Text = ".00";
            // 
            // dtb_RngLow
            // 
            this.dtb_RngLow.Location = new System.Drawing.Point(6, 30);
            this.dtb_RngLow.Maximum = new decimal(new int[] {
            1661992960,
            1808227885,
            5,
            0});
            this.dtb_RngLow.Minimum = new decimal(new int[] {
            1661992960,
            1808227885,
            5,
            -2147483648});
            this.dtb_RngLow.Name = "dtb_RngLow";
            this.dtb_RngLow.Size = new System.Drawing.Size(80, 20);
            this.dtb_RngLow.TabIndex = 0;
            this.dtb_RngLow.Text = ".00";
            // 
            // btn_AddNewComment
            // 
            this.btn_AddNewComment.Location = new System.Drawing.Point(469, 488);
            this.btn_AddNewComment.Name = "btn_AddNewComment";
            this.btn_AddNewComment.Size = new System.Drawing.Size(113, 23);
            this.btn_AddNewComment.TabIndex = 12;
            this.btn_AddNewComment.Text = "add new Comment";
            this.btn_AddNewComment.UseVisualStyleBackColor = true;
            this.btn_AddNewComment.Click += new System.EventHandler(this.btn_AddNewComment_Click);
            // 
            // btn_RemoveResult
            // 
            this.btn_RemoveResult.Location = new System.Drawing.Point(469, 103);
            this.btn_RemoveResult.Name = "btn_RemoveResult";
            this.btn_RemoveResult.Size = new System.Drawing.Size(122, 23);
            this.btn_RemoveResult.TabIndex = 11;
            this.btn_RemoveResult.Text = "Remove Result";
            this.btn_RemoveResult.UseVisualStyleBackColor = true;
            this.btn_RemoveResult.Click += new System.EventHandler(this.btn_RemoveResult_Click);
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(189, 249);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(209, 13);
            this.label18.TabIndex = 10;
            this.label18.Text = "Interpretative Range dependent comments";
            // 
            // fg_Interp
            // 
            this.fg_Interp.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.fg_Interp.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_Interp.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.fg_Interp.Location = new System.Drawing.Point(45, 265);
            this.fg_Interp.Name = "fg_Interp";
            this.fg_Interp.Rows.DefaultSize = 19;
            this.fg_Interp.Size = new System.Drawing.Size(574, 198);
            this.fg_Interp.TabIndex = 8;
            // 
            // btn_SV_Save
            // 
            this.btn_SV_Save.Enabled = false;
            this.btn_SV_Save.Location = new System.Drawing.Point(128, 103);
            this.btn_SV_Save.Name = "btn_SV_Save";
            this.btn_SV_Save.Size = new System.Drawing.Size(75, 23);
            this.btn_SV_Save.TabIndex = 7;
            this.btn_SV_Save.Text = "Save";
            this.btn_SV_Save.UseVisualStyleBackColor = true;
            this.btn_SV_Save.Click += new System.EventHandler(this.btn_SV_Save_Click);
            // 
            // lbl_SV_Error
            // 
            this.lbl_SV_Error.AutoSize = true;
            this.lbl_SV_Error.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_SV_Error.Location = new System.Drawing.Point(218, 12);
            this.lbl_SV_Error.Name = "lbl_SV_Error";
            this.lbl_SV_Error.Size = new System.Drawing.Size(48, 13);
            this.lbl_SV_Error.TabIndex = 6;
            this.lbl_SV_Error.Text = "label17";
            this.lbl_SV_Error.Visible = false;
            // 
            // tb_SV_rs_name
            // 
            this.tb_SV_rs_name.Location = new System.Drawing.Point(334, 39);
            this.tb_SV_rs_name.Name = "tb_SV_rs_name";
            this.tb_SV_rs_name.Size = new System.Drawing.Size(221, 20);
            this.tb_SV_rs_name.TabIndex = 4;
            this.tb_SV_rs_name.Visible = false;
            // 
            // tb_SV_rs_idx
            // 
            this.tb_SV_rs_idx.Location = new System.Drawing.Point(217, 65);
            this.tb_SV_rs_idx.Name = "tb_SV_rs_idx";
            this.tb_SV_rs_idx.Size = new System.Drawing.Size(31, 20);
            this.tb_SV_rs_idx.TabIndex = 3;
            this.tb_SV_rs_idx.Visible = false;
            // 
            // tb_SpecimenValidity
            // 
            this.tb_SpecimenValidity.Location = new System.Drawing.Point(217, 39);
            this.tb_SpecimenValidity.MaxLength = 10;
            this.tb_SpecimenValidity.Name = "tb_SpecimenValidity";
            this.tb_SpecimenValidity.Size = new System.Drawing.Size(100, 20);
            this.tb_SpecimenValidity.TabIndex = 1;
            this.tb_SpecimenValidity.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tb_SpecimenValidity_KeyDown);
            this.tb_SpecimenValidity.Validating += new System.ComponentModel.CancelEventHandler(this.tb_SpecimenValidity_Validating);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(42, 42);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(169, 13);
            this.label16.TabIndex = 0;
            this.label16.Text = "Result to Add to Specimen Validity";
            // 
            // btn_AddNewResult
            // 
            this.btn_AddNewResult.Location = new System.Drawing.Point(40, 389);
            this.btn_AddNewResult.Name = "btn_AddNewResult";
            this.btn_AddNewResult.Size = new System.Drawing.Size(75, 23);
            this.btn_AddNewResult.TabIndex = 9;
            this.btn_AddNewResult.Text = "Add New";
            this.btn_AddNewResult.UseVisualStyleBackColor = true;
            this.btn_AddNewResult.Click += new System.EventHandler(this.btn_AddNewResult_Click);
            // 
            // fg_SpecimenValidity
            // 
            this.fg_SpecimenValidity.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_SpecimenValidity.Location = new System.Drawing.Point(40, 93);
            this.fg_SpecimenValidity.Name = "fg_SpecimenValidity";
            this.fg_SpecimenValidity.Rows.DefaultSize = 19;
            this.fg_SpecimenValidity.Size = new System.Drawing.Size(240, 290);
            this.fg_SpecimenValidity.TabIndex = 2;
            // 
            // tab_Relationships
            // 
            this.tab_Relationships.Controls.Add(this.btn_ExportRelationships);
            this.tab_Relationships.Controls.Add(this.gb_MedRelationship);
            this.tab_Relationships.Controls.Add(this.fg_Rmedications);
            this.tab_Relationships.Location = new System.Drawing.Point(4, 22);
            this.tab_Relationships.Name = "tab_Relationships";
            this.tab_Relationships.Padding = new System.Windows.Forms.Padding(3);
            this.tab_Relationships.Size = new System.Drawing.Size(1000, 608);
            this.tab_Relationships.TabIndex = 5;
            this.tab_Relationships.Text = "Relationships";
            this.tab_Relationships.UseVisualStyleBackColor = true;
            // 
            // btn_ExportRelationships
            // 
            this.btn_ExportRelationships.Location = new System.Drawing.Point(66, 546);
            this.btn_ExportRelationships.Name = "btn_ExportRelationships";
            this.btn_ExportRelationships.Size = new System.Drawing.Size(126, 23);
            this.btn_ExportRelationships.TabIndex = 3;
            this.btn_ExportRelationships.Text = "Export to CSV";
            this.btn_ExportRelationships.UseVisualStyleBackColor = true;
            this.btn_ExportRelationships.Click += new System.EventHandler(this.btn_ExportRelationships_Click);
            // 
            // gb_MedRelationship
            // 
            this.gb_MedRelationship.Controls.Add(this.tb_Rmedication);
            this.gb_MedRelationship.Controls.Add(this.label22);
            this.gb_MedRelationship.Controls.Add(this.fg_Tree);
            this.gb_MedRelationship.Location = new System.Drawing.Point(308, 36);
            this.gb_MedRelationship.Name = "gb_MedRelationship";
            this.gb_MedRelationship.Size = new System.Drawing.Size(662, 542);
            this.gb_MedRelationship.TabIndex = 2;
            this.gb_MedRelationship.TabStop = false;
            // 
            // tb_Rmedication
            // 
            this.tb_Rmedication.Location = new System.Drawing.Point(80, 22);
            this.tb_Rmedication.Name = "tb_Rmedication";
            this.tb_Rmedication.Size = new System.Drawing.Size(234, 20);
            this.tb_Rmedication.TabIndex = 2;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(15, 25);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(59, 13);
            this.label22.TabIndex = 1;
            this.label22.Text = "Medication";
            // 
            // fg_Tree
            // 
            this.fg_Tree.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.fg_Tree.AllowEditing = false;
            this.fg_Tree.ColumnInfo = "10,1,0,0,0,95,Columns:";
            this.fg_Tree.Location = new System.Drawing.Point(6, 54);
            this.fg_Tree.Name = "fg_Tree";
            this.fg_Tree.Rows.DefaultSize = 19;
            this.fg_Tree.Size = new System.Drawing.Size(650, 482);
            this.fg_Tree.TabIndex = 0;
            // 
            // fg_Rmedications
            // 
            this.fg_Rmedications.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_Rmedications.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.fg_Rmedications.Location = new System.Drawing.Point(19, 29);
            this.fg_Rmedications.Name = "fg_Rmedications";
            this.fg_Rmedications.Rows.DefaultSize = 19;
            this.fg_Rmedications.Size = new System.Drawing.Size(248, 511);
            this.fg_Rmedications.TabIndex = 1;
            // 
            // tab_Defaults
            // 
            this.tab_Defaults.Controls.Add(this.rtb_OutsideActiveLow);
            this.tab_Defaults.Controls.Add(this.label42);
            this.tab_Defaults.Controls.Add(this.rtb_OutsideActiveHigh);
            this.tab_Defaults.Controls.Add(this.label39);
            this.tab_Defaults.Controls.Add(this.label38);
            this.tab_Defaults.Controls.Add(this.label35);
            this.tab_Defaults.Controls.Add(this.rtb_AllMetabolitesNotDetected);
            this.tab_Defaults.Controls.Add(this.groupBox1);
            this.tab_Defaults.Controls.Add(this.btn_Default);
            this.tab_Defaults.Controls.Add(this.label25);
            this.tab_Defaults.Controls.Add(this.rtb_NoRx_Ana);
            this.tab_Defaults.Controls.Add(this.label12);
            this.tab_Defaults.Controls.Add(this.rtb_NoAna_Rx);
            this.tab_Defaults.Controls.Add(this.rtb_DefaultDetectionWindow);
            this.tab_Defaults.Controls.Add(this.label23);
            this.tab_Defaults.Controls.Add(this.label24);
            this.tab_Defaults.Location = new System.Drawing.Point(4, 22);
            this.tab_Defaults.Name = "tab_Defaults";
            this.tab_Defaults.Padding = new System.Windows.Forms.Padding(3);
            this.tab_Defaults.Size = new System.Drawing.Size(1000, 608);
            this.tab_Defaults.TabIndex = 6;
            this.tab_Defaults.Text = "Defaults";
            this.tab_Defaults.UseVisualStyleBackColor = true;
            // 
            // rtb_OutsideActiveLow
            // 
            this.rtb_OutsideActiveLow.Location = new System.Drawing.Point(28, 453);
            this.rtb_OutsideActiveLow.Name = "rtb_OutsideActiveLow";
            this.rtb_OutsideActiveLow.Size = new System.Drawing.Size(366, 48);
            this.rtb_OutsideActiveLow.TabIndex = 30;
            this.rtb_OutsideActiveLow.Text = "";
            // 
            // label42
            // 
            this.label42.AutoSize = true;
            this.label42.Location = new System.Drawing.Point(17, 432);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(197, 13);
            this.label42.TabIndex = 29;
            this.label42.Text = "No Analyte Detected, Below Active Low";
            // 
            // rtb_OutsideActiveHigh
            // 
            this.rtb_OutsideActiveHigh.Location = new System.Drawing.Point(28, 371);
            this.rtb_OutsideActiveHigh.Name = "rtb_OutsideActiveHigh";
            this.rtb_OutsideActiveHigh.Size = new System.Drawing.Size(367, 48);
            this.rtb_OutsideActiveHigh.TabIndex = 28;
            this.rtb_OutsideActiveHigh.Text = "";
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Location = new System.Drawing.Point(17, 355);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(189, 13);
            this.label39.TabIndex = 27;
            this.label39.Text = "Analyte Detected, Outside Active High";
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label38.Location = new System.Drawing.Point(33, 44);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(443, 13);
            this.label38.TabIndex = 26;
            this.label38.Text = "Define the default text that applies to all Analytes that have no defined text. " +
                "";
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(17, 216);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(142, 13);
            this.label35.TabIndex = 25;
            this.label35.Text = "All Metabolites Not Detected";
            // 
            // rtb_AllMetabolitesNotDetected
            // 
            this.rtb_AllMetabolitesNotDetected.Location = new System.Drawing.Point(27, 232);
            this.rtb_AllMetabolitesNotDetected.Name = "rtb_AllMetabolitesNotDetected";
            this.rtb_AllMetabolitesNotDetected.Size = new System.Drawing.Size(367, 48);
            this.rtb_AllMetabolitesNotDetected.TabIndex = 24;
            this.rtb_AllMetabolitesNotDetected.Text = "";
            this.rtb_AllMetabolitesNotDetected.TextChanged += new System.EventHandler(this.rtb_TextChanges);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label40);
            this.groupBox1.Controls.Add(this.label37);
            this.groupBox1.Controls.Add(this.label36);
            this.groupBox1.Controls.Add(this.label26);
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(401, 96);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(586, 490);
            this.groupBox1.TabIndex = 23;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Text Examples";
            // 
            // label40
            // 
            this.label40.AutoSize = true;
            this.label40.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label40.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label40.Location = new System.Drawing.Point(6, 264);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(440, 67);
            this.label40.TabIndex = 25;
            this.label40.Text = resources.GetString("label40.Text");
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label37.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label37.Location = new System.Drawing.Point(6, 104);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(556, 67);
            this.label37.TabIndex = 24;
            this.label37.Text = resources.GetString("label37.Text");
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label36.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label36.Location = new System.Drawing.Point(6, 28);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(467, 67);
            this.label36.TabIndex = 23;
            this.label36.Text = resources.GetString("label36.Text");
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label26.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label26.Location = new System.Drawing.Point(6, 177);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(493, 80);
            this.label26.TabIndex = 22;
            this.label26.Text = resources.GetString("label26.Text");
            // 
            // btn_Default
            // 
            this.btn_Default.Location = new System.Drawing.Point(19, 579);
            this.btn_Default.Name = "btn_Default";
            this.btn_Default.Size = new System.Drawing.Size(75, 23);
            this.btn_Default.TabIndex = 21;
            this.btn_Default.Text = "Update";
            this.btn_Default.UseVisualStyleBackColor = true;
            this.btn_Default.Click += new System.EventHandler(this.btn_Default_Click);
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label25.Location = new System.Drawing.Point(497, 15);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(412, 78);
            this.label25.TabIndex = 20;
            this.label25.Text = resources.GetString("label25.Text");
            // 
            // rtb_NoRx_Ana
            // 
            this.rtb_NoRx_Ana.Location = new System.Drawing.Point(28, 298);
            this.rtb_NoRx_Ana.Name = "rtb_NoRx_Ana";
            this.rtb_NoRx_Ana.Size = new System.Drawing.Size(367, 48);
            this.rtb_NoRx_Ana.TabIndex = 19;
            this.rtb_NoRx_Ana.Text = "";
            this.rtb_NoRx_Ana.TextChanged += new System.EventHandler(this.rtb_TextChanges);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(17, 282);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(127, 13);
            this.label12.TabIndex = 18;
            this.label12.Text = "Analyte Detected, No RX";
            // 
            // rtb_NoAna_Rx
            // 
            this.rtb_NoAna_Rx.Location = new System.Drawing.Point(28, 164);
            this.rtb_NoAna_Rx.Name = "rtb_NoAna_Rx";
            this.rtb_NoAna_Rx.Size = new System.Drawing.Size(367, 48);
            this.rtb_NoAna_Rx.TabIndex = 17;
            this.rtb_NoAna_Rx.Text = "";
            this.rtb_NoAna_Rx.TextChanged += new System.EventHandler(this.rtb_TextChanges);
            // 
            // rtb_DefaultDetectionWindow
            // 
            this.rtb_DefaultDetectionWindow.Location = new System.Drawing.Point(27, 96);
            this.rtb_DefaultDetectionWindow.Name = "rtb_DefaultDetectionWindow";
            this.rtb_DefaultDetectionWindow.Size = new System.Drawing.Size(367, 48);
            this.rtb_DefaultDetectionWindow.TabIndex = 16;
            this.rtb_DefaultDetectionWindow.Text = "";
            this.rtb_DefaultDetectionWindow.TextChanged += new System.EventHandler(this.rtb_TextChanges);
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(17, 148);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(174, 13);
            this.label23.TabIndex = 15;
            this.label23.Text = "No Analyte Detected, Reported RX";
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(16, 80);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(95, 13);
            this.label24.TabIndex = 14;
            this.label24.Text = "Detection Window";
            // 
            // tab_DetailReport
            // 
            this.tab_DetailReport.Controls.Add(this.gb_Classes);
            this.tab_DetailReport.Controls.Add(this.gb_Results);
            this.tab_DetailReport.Location = new System.Drawing.Point(4, 22);
            this.tab_DetailReport.Name = "tab_DetailReport";
            this.tab_DetailReport.Padding = new System.Windows.Forms.Padding(3);
            this.tab_DetailReport.Size = new System.Drawing.Size(1000, 608);
            this.tab_DetailReport.TabIndex = 7;
            this.tab_DetailReport.Text = "Detail Report";
            this.tab_DetailReport.UseVisualStyleBackColor = true;
            // 
            // gb_Classes
            // 
            this.gb_Classes.Controls.Add(this.label31);
            this.gb_Classes.Controls.Add(this.label32);
            this.gb_Classes.Controls.Add(this.fg_Class);
            this.gb_Classes.Location = new System.Drawing.Point(6, 83);
            this.gb_Classes.Name = "gb_Classes";
            this.gb_Classes.Size = new System.Drawing.Size(384, 485);
            this.gb_Classes.TabIndex = 62;
            this.gb_Classes.TabStop = false;
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(13, 16);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(191, 13);
            this.label31.TabIndex = 58;
            this.label31.Text = "Click on a Class to set it\'s Results order";
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(210, 16);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(156, 13);
            this.label32.TabIndex = 57;
            this.label32.Text = "(Click on column header to sort)";
            // 
            // fg_Class
            // 
            this.fg_Class.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_Class.Location = new System.Drawing.Point(6, 50);
            this.fg_Class.Name = "fg_Class";
            this.fg_Class.Rows.DefaultSize = 19;
            this.fg_Class.Size = new System.Drawing.Size(360, 420);
            this.fg_Class.TabIndex = 54;
            // 
            // gb_Results
            // 
            this.gb_Results.Controls.Add(this.btn_MetaboliteOrderUpdate);
            this.gb_Results.Controls.Add(this.label30);
            this.gb_Results.Controls.Add(this.fg_Results);
            this.gb_Results.Location = new System.Drawing.Point(461, 33);
            this.gb_Results.Name = "gb_Results";
            this.gb_Results.Size = new System.Drawing.Size(450, 569);
            this.gb_Results.TabIndex = 61;
            this.gb_Results.TabStop = false;
            // 
            // btn_MetaboliteOrderUpdate
            // 
            this.btn_MetaboliteOrderUpdate.Location = new System.Drawing.Point(351, 512);
            this.btn_MetaboliteOrderUpdate.Name = "btn_MetaboliteOrderUpdate";
            this.btn_MetaboliteOrderUpdate.Size = new System.Drawing.Size(75, 23);
            this.btn_MetaboliteOrderUpdate.TabIndex = 57;
            this.btn_MetaboliteOrderUpdate.Text = "Update";
            this.btn_MetaboliteOrderUpdate.UseVisualStyleBackColor = true;
            this.btn_MetaboliteOrderUpdate.Click += new System.EventHandler(this.btn_MetaboliteOrderUpdate_Click);
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(161, 28);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(156, 13);
            this.label30.TabIndex = 56;
            this.label30.Text = "(Click on column header to sort)";
            // 
            // fg_Results
            // 
            this.fg_Results.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_Results.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.fg_Results.Location = new System.Drawing.Point(10, 50);
            this.fg_Results.Name = "fg_Results";
            this.fg_Results.Rows.DefaultSize = 19;
            this.fg_Results.Size = new System.Drawing.Size(307, 505);
            this.fg_Results.TabIndex = 55;
            // 
            // tab_Utilities
            // 
            this.tab_Utilities.Controls.Add(this.btn_RemoveUnusedMetabolites);
            this.tab_Utilities.Controls.Add(this.gb_RemoveUnuses);
            this.tab_Utilities.Location = new System.Drawing.Point(4, 22);
            this.tab_Utilities.Name = "tab_Utilities";
            this.tab_Utilities.Padding = new System.Windows.Forms.Padding(3);
            this.tab_Utilities.Size = new System.Drawing.Size(1000, 608);
            this.tab_Utilities.TabIndex = 8;
            this.tab_Utilities.Text = "Utilities";
            this.tab_Utilities.UseVisualStyleBackColor = true;
            // 
            // btn_RemoveUnusedMetabolites
            // 
            this.btn_RemoveUnusedMetabolites.Location = new System.Drawing.Point(32, 75);
            this.btn_RemoveUnusedMetabolites.Name = "btn_RemoveUnusedMetabolites";
            this.btn_RemoveUnusedMetabolites.Size = new System.Drawing.Size(191, 23);
            this.btn_RemoveUnusedMetabolites.TabIndex = 1;
            this.btn_RemoveUnusedMetabolites.Text = "Remove Unused Metabolites";
            this.btn_RemoveUnusedMetabolites.UseVisualStyleBackColor = true;
            this.btn_RemoveUnusedMetabolites.Click += new System.EventHandler(this.btn_RemoveUnusedMetabolites_Click);
            // 
            // gb_RemoveUnuses
            // 
            this.gb_RemoveUnuses.Controls.Add(this.btn_RemoveCancel);
            this.gb_RemoveUnuses.Controls.Add(this.btn_RemoveListedMetabolites);
            this.gb_RemoveUnuses.Controls.Add(this.label41);
            this.gb_RemoveUnuses.Controls.Add(this.ar_UnusedMetabolites);
            this.gb_RemoveUnuses.Location = new System.Drawing.Point(277, 68);
            this.gb_RemoveUnuses.Name = "gb_RemoveUnuses";
            this.gb_RemoveUnuses.Size = new System.Drawing.Size(688, 521);
            this.gb_RemoveUnuses.TabIndex = 0;
            this.gb_RemoveUnuses.TabStop = false;
            this.gb_RemoveUnuses.Text = "Remove Unused Metabolites";
            // 
            // btn_RemoveCancel
            // 
            this.btn_RemoveCancel.Location = new System.Drawing.Point(571, 470);
            this.btn_RemoveCancel.Name = "btn_RemoveCancel";
            this.btn_RemoveCancel.Size = new System.Drawing.Size(75, 23);
            this.btn_RemoveCancel.TabIndex = 11;
            this.btn_RemoveCancel.Text = "Cancel";
            this.btn_RemoveCancel.UseVisualStyleBackColor = true;
            this.btn_RemoveCancel.Click += new System.EventHandler(this.btn_RemoveCancel_Click);
            // 
            // btn_RemoveListedMetabolites
            // 
            this.btn_RemoveListedMetabolites.Location = new System.Drawing.Point(45, 470);
            this.btn_RemoveListedMetabolites.Name = "btn_RemoveListedMetabolites";
            this.btn_RemoveListedMetabolites.Size = new System.Drawing.Size(218, 23);
            this.btn_RemoveListedMetabolites.TabIndex = 10;
            this.btn_RemoveListedMetabolites.Text = "Remove Listed Metabolites";
            this.btn_RemoveListedMetabolites.UseVisualStyleBackColor = true;
            this.btn_RemoveListedMetabolites.Click += new System.EventHandler(this.btn_RemoveListedMetabolites_Click);
            // 
            // label41
            // 
            this.label41.AutoSize = true;
            this.label41.Location = new System.Drawing.Point(21, 31);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(595, 26);
            this.label41.TabIndex = 9;
            this.label41.Text = resources.GetString("label41.Text");
            // 
            // ar_UnusedMetabolites
            // 
            this.ar_UnusedMetabolites.Location = new System.Drawing.Point(33, 137);
            this.ar_UnusedMetabolites.Name = "ar_UnusedMetabolites";
            this.ar_UnusedMetabolites.Size = new System.Drawing.Size(634, 327);
            this.ar_UnusedMetabolites.TabIndex = 8;
            // 
            // lbl_formHeader
            // 
            this.lbl_formHeader.AutoSize = true;
            this.lbl_formHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_formHeader.ForeColor = System.Drawing.Color.Red;
            this.lbl_formHeader.Location = new System.Drawing.Point(20, 43);
            this.lbl_formHeader.Name = "lbl_formHeader";
            this.lbl_formHeader.Size = new System.Drawing.Size(241, 17);
            this.lbl_formHeader.TabIndex = 51;
            this.lbl_formHeader.Text = "Pain Management System Setup";
            // 
            // err
            // 
            this.err.ContainerControl = this;
            // 
            // cDsetup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lbl_formHeader);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.menuStrip1);
            this.Name = "cDsetup";
            this.Size = new System.Drawing.Size(1024, 710);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tab_DrugFamily.ResumeLayout(false);
            this.gb_DrugFamilyDetail.ResumeLayout(false);
            this.gb_DrugFamilyDetail.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Family)).EndInit();
            this.tab_Medications.ResumeLayout(false);
            this.gb_Medication.ResumeLayout(false);
            this.gb_Medication.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Medication)).EndInit();
            this.tab_Drugs.ResumeLayout(false);
            this.gb_detail.ResumeLayout(false);
            this.gb_detail.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Cutoff)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_drugs)).EndInit();
            this.tab_SpecimenValidity.ResumeLayout(false);
            this.gb_SpecimenValidity.ResumeLayout(false);
            this.gb_SpecimenValidity.PerformLayout();
            this.gb_newComment.ResumeLayout(false);
            this.gb_newComment.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Interp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_SpecimenValidity)).EndInit();
            this.tab_Relationships.ResumeLayout(false);
            this.gb_MedRelationship.ResumeLayout(false);
            this.gb_MedRelationship.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Tree)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Rmedications)).EndInit();
            this.tab_Defaults.ResumeLayout(false);
            this.tab_Defaults.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tab_DetailReport.ResumeLayout(false);
            this.gb_Classes.ResumeLayout(false);
            this.gb_Classes.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Class)).EndInit();
            this.gb_Results.ResumeLayout(false);
            this.gb_Results.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Results)).EndInit();
            this.tab_Utilities.ResumeLayout(false);
            this.gb_RemoveUnuses.ResumeLayout(false);
            this.gb_RemoveUnuses.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.err)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem utilitiesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem reportsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importToolStripMenuItem;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tab_DrugFamily;
        private System.Windows.Forms.Button btn_AddNewFamily;
        private System.Windows.Forms.GroupBox gb_DrugFamilyDetail;
        private System.Windows.Forms.Button btn_RemoveClass;
        private xWidgets.AddRemoveItems ar_ClassItem;
        private System.Windows.Forms.TextBox tb_FamilyOrder;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button btn_familySaveUpdate;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox tb_FamilyName;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_Family;
        private System.Windows.Forms.TabPage tab_Medications;
        private System.Windows.Forms.Button btn_AddNewMed;
        private System.Windows.Forms.GroupBox gb_Medication;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.ComboBox cb_MedicationConsistent;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.ComboBox cb_Class;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Button btn_AddMetabolites;
        private System.Windows.Forms.Button btn_RemoveMedication;
        private System.Windows.Forms.Button btn_MedicationSaveCancel;
        private xWidgets.AddRemoveItems ar_MetabolitesItems;
        private System.Windows.Forms.TextBox tb_Medication;
        private System.Windows.Forms.Button btn_SaveMedications;
        private System.Windows.Forms.Label label8;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_Medication;
        private System.Windows.Forms.TabPage tab_Drugs;
        private System.Windows.Forms.GroupBox gb_detail;
        private System.Windows.Forms.Button btn_RemoveMetabolite;
        private System.Windows.Forms.TextBox tb_Detect_High;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.TextBox tb_Detect_Low;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox tb_Hrs;
        private System.Windows.Forms.CheckBox ckb_DrugConfirm;
        private System.Windows.Forms.Label lbl_DrugClass;
        private System.Windows.Forms.CheckBox ckb_IsParent;
        private System.Windows.Forms.RichTextBox rtb_norx;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label10;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_Cutoff;
        private System.Windows.Forms.Button btn_DrugSaveUpdate;
        private System.Windows.Forms.RichTextBox rtb_noana;
        private System.Windows.Forms.RichTextBox rtb_Detection;
        private System.Windows.Forms.TextBox tb_Name;
        private System.Windows.Forms.TextBox tb_Code;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btn_AddNewDrug;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_drugs;
        private System.Windows.Forms.TabPage tab_SpecimenValidity;
        private System.Windows.Forms.GroupBox gb_SpecimenValidity;
        private System.Windows.Forms.Button btn_RestoreComment;
        private System.Windows.Forms.Button btn_Update;
        private System.Windows.Forms.Button btn_RemoveComment;
        private System.Windows.Forms.GroupBox gb_newComment;
        private System.Windows.Forms.Button btn_SaveComment;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.TextBox tb_Comment;
        private xWidgets.decimalTextBox dtb_RngHigh;
        private xWidgets.decimalTextBox dtb_RngLow;
        private System.Windows.Forms.Button btn_AddNewComment;
        private System.Windows.Forms.Button btn_RemoveResult;
        private System.Windows.Forms.Label label18;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_Interp;
        private System.Windows.Forms.Button btn_SV_Save;
        private System.Windows.Forms.Label lbl_SV_Error;
        private System.Windows.Forms.TextBox tb_SV_rs_name;
        private System.Windows.Forms.TextBox tb_SV_rs_idx;
        private System.Windows.Forms.TextBox tb_SpecimenValidity;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Button btn_AddNewResult;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_SpecimenValidity;
        private System.Windows.Forms.TabPage tab_Relationships;
        private System.Windows.Forms.Button btn_ExportRelationships;
        private System.Windows.Forms.GroupBox gb_MedRelationship;
        private System.Windows.Forms.TextBox tb_Rmedication;
        private System.Windows.Forms.Label label22;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_Tree;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_Rmedications;
        private System.Windows.Forms.TabPage tab_Defaults;
        private System.Windows.Forms.RichTextBox rtb_OutsideActiveLow;
        private System.Windows.Forms.Label label42;
        private System.Windows.Forms.RichTextBox rtb_OutsideActiveHigh;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.RichTextBox rtb_AllMetabolitesNotDetected;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Button btn_Default;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.RichTextBox rtb_NoRx_Ana;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.RichTextBox rtb_NoAna_Rx;
        private System.Windows.Forms.RichTextBox rtb_DefaultDetectionWindow;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.TabPage tab_DetailReport;
        private System.Windows.Forms.GroupBox gb_Classes;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Label label32;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_Class;
        private System.Windows.Forms.GroupBox gb_Results;
        private System.Windows.Forms.Button btn_MetaboliteOrderUpdate;
        private System.Windows.Forms.Label label30;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_Results;
        private System.Windows.Forms.TabPage tab_Utilities;
        private System.Windows.Forms.Button btn_RemoveUnusedMetabolites;
        private System.Windows.Forms.GroupBox gb_RemoveUnuses;
        private System.Windows.Forms.Button btn_RemoveCancel;
        private System.Windows.Forms.Button btn_RemoveListedMetabolites;
        private System.Windows.Forms.Label label41;
        private xWidgets.AddRemoveItems ar_UnusedMetabolites;
        private System.Windows.Forms.Label lbl_formHeader;
        private System.Windows.Forms.ErrorProvider err;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
    }
}
