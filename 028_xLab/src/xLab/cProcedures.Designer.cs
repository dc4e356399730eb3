using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using prineTia;
using prineTia.Connector;
using CommonLib;

namespace xLab
{
    public partial class cProcedures
        : UserControl, IControlInit
    {
        /// <summary>
        /// Designer layout for the test catalogue screen; handlers and data binding are attached
        /// elsewhere.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btn_AddResult = new System.Windows.Forms.Button();
            this.gb_DGVAlpha = new System.Windows.Forms.GroupBox();
            this.fg_Alpha = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.button3 = new System.Windows.Forms.Button();
            this.dgv_Alpha = new System.Windows.Forms.DataGridView();
            this.code = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.description = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.flag = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gb_DGVDelta = new System.Windows.Forms.GroupBox();
            this.fg_DeltaRng = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.button2 = new System.Windows.Forms.Button();
            this.gb_Calculation = new System.Windows.Forms.GroupBox();
            this.scriptControl1 = new CommonControls.ScriptControl();
            this.gb_DGVRefRng = new System.Windows.Forms.GroupBox();
            this.fg_RefRange = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.btn_AddRefRng = new System.Windows.Forms.Button();
            this.dgv_RefRange = new System.Windows.Forms.DataGridView();
            this.agelow = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.agehigh = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sex = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gb_DGVResult = new System.Windows.Forms.GroupBox();
            this.fg_Results = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.btn_NewResult = new System.Windows.Forms.Button();
            this.gb_Calculated = new System.Windows.Forms.GroupBox();
            this.btn_CalcSaveUpdate = new System.Windows.Forms.Button();
            this.btn_View = new System.Windows.Forms.Button();
            this.tb_Calculated_DP = new System.Windows.Forms.TextBox();
            this.label21 = new System.Windows.Forms.Label();
            this.tb_Calculated_Units = new System.Windows.Forms.TextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.gb_Deltarange = new System.Windows.Forms.GroupBox();
            this.gb_NoResult = new System.Windows.Forms.GroupBox();
            this.rtb_NoResult = new System.Windows.Forms.RichTextBox();
            this.label44 = new System.Windows.Forms.Label();
            this.lbl_DeltaPrompt = new System.Windows.Forms.Label();
            this.lbl_DeltaError = new System.Windows.Forms.Label();
            this.btn_DeltaRemove = new System.Windows.Forms.Button();
            this.tb_DeltaSex = new System.Windows.Forms.TextBox();
            this.label31 = new System.Windows.Forms.Label();
            this.btn_DeltaAdd = new System.Windows.Forms.Button();
            this.cb_DeltaSpecies = new System.Windows.Forms.ComboBox();
            this.label32 = new System.Windows.Forms.Label();
            this.tb_RangeB = new System.Windows.Forms.TextBox();
            this.tb_RangeA = new System.Windows.Forms.TextBox();
            this.label35 = new System.Windows.Forms.Label();
            this.label36 = new System.Windows.Forms.Label();
            this.tb_DeltaAgeHigh = new System.Windows.Forms.TextBox();
            this.label37 = new System.Windows.Forms.Label();
            this.tb_DeltaAgeLow = new System.Windows.Forms.TextBox();
            this.label38 = new System.Windows.Forms.Label();
            this.gb_AlphaResult = new System.Windows.Forms.GroupBox();
            this.btn_AlphaRemove = new System.Windows.Forms.Button();
            this.mcb_Alphaflag = new xWidgets.MultiColumnComboBox();
            this.btn_AlphaAdd = new System.Windows.Forms.Button();
            this.tb_AlphaDescription = new System.Windows.Forms.TextBox();
            this.tb_AlphaCode = new System.Windows.Forms.TextBox();
            this.label28 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.gb_refrange = new System.Windows.Forms.GroupBox();
            this.lbl_RefRangePrompt = new System.Windows.Forms.Label();
            this.lbl_refrangeError = new System.Windows.Forms.Label();
            this.btn_RefRemove = new System.Windows.Forms.Button();
            this.tb_sex = new System.Windows.Forms.TextBox();
            this.label25 = new System.Windows.Forms.Label();
            this.btn_refrange = new System.Windows.Forms.Button();
            this.cb_species = new System.Windows.Forms.ComboBox();
            this.label24 = new System.Windows.Forms.Label();
            this.tb_CritHigh = new System.Windows.Forms.TextBox();
            this.tb_high = new System.Windows.Forms.TextBox();
            this.tb_low = new System.Windows.Forms.TextBox();
            this.tb_CritLow = new System.Windows.Forms.TextBox();
            this.label23 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.tb_AgeHigh = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.tb_AgeLow = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.gb_result = new System.Windows.Forms.GroupBox();
            this.ckb_ResultRequired = new System.Windows.Forms.CheckBox();
            this.btn_LOINC = new System.Windows.Forms.Button();
            this.tb_LOINC = new System.Windows.Forms.TextBox();
            this.label42 = new System.Windows.Forms.Label();
            this.btn_CreateTest = new System.Windows.Forms.Button();
            this.mtb_Order = new System.Windows.Forms.MaskedTextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.mcb_ResultType = new xWidgets.MultiColumnComboBox();
            this.btn_RemoveResult = new System.Windows.Forms.Button();
            this.tb_ResultCode = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.tb_resultName = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.gb_numeric = new System.Windows.Forms.GroupBox();
            this.lbl_NumericError = new System.Windows.Forms.Label();
            this.tb_Numeric_Tech_High = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.tb_Numeric_Tech_Low = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.tb_Numeric_DP = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.tb_numeric_Units = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.gb_test = new System.Windows.Forms.GroupBox();
            this.ckb_NoReport = new System.Windows.Forms.CheckBox();
            this.nud_Volume = new System.Windows.Forms.NumericUpDown();
            this.lbl_FeedBack = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.tb_Note = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.lbl_TestError = new System.Windows.Forms.Label();
            this.btn__SaveTest = new System.Windows.Forms.Button();
            this.ck_confidential = new System.Windows.Forms.CheckBox();
            this.mcb_containers = new xWidgets.MultiColumnComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.tb_TestName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tb_TestCode = new System.Windows.Forms.TextBox();
            this.dgv_workstations = new System.Windows.Forms.DataGridView();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.clearToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hL7FileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cSVFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.excelFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpF1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reflagRangesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reflagReferenceRangesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createEMRCompendiumToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.displayTestListToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteTestToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TT = new System.Windows.Forms.ToolTip(this.components);
            this.label29 = new System.Windows.Forms.Label();
            this.gb_Drugs = new System.Windows.Forms.GroupBox();
            this.label30 = new System.Windows.Forms.Label();
            this.tb_Drugs_UpperLimit = new System.Windows.Forms.TextBox();
            this.label33 = new System.Windows.Forms.Label();
            this.tb_Drug_CutOff = new System.Windows.Forms.TextBox();
            this.label34 = new System.Windows.Forms.Label();
            this.tb_Drugs_DP = new System.Windows.Forms.TextBox();
            this.label39 = new System.Windows.Forms.Label();
            this.tb_Drug_Units = new System.Windows.Forms.TextBox();
            this.label40 = new System.Windows.Forms.Label();
            this.gb_Threshold = new System.Windows.Forms.GroupBox();
            this.cb_Threshold_Class = new System.Windows.Forms.ComboBox();
            this.label41 = new System.Windows.Forms.Label();
            this.tb_Threshold_Units = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tb_Threshold = new System.Windows.Forms.TextBox();
            this.label43 = new System.Windows.Forms.Label();
            this.btn_UpdateResult = new System.Windows.Forms.Button();
            this.gb_Alpha = new System.Windows.Forms.GroupBox();
            this.tb_AlphaRange = new System.Windows.Forms.TextBox();
            this.label46 = new System.Windows.Forms.Label();
            this.tb_AlphaUnits = new System.Windows.Forms.TextBox();
            this.label45 = new System.Windows.Forms.Label();
            this.gb_DGVAlpha.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Alpha)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_Alpha)).BeginInit();
            this.gb_DGVDelta.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_DeltaRng)).BeginInit();
            this.gb_Calculation.SuspendLayout();
            this.gb_DGVRefRng.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_RefRange)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_RefRange)).BeginInit();
            this.gb_DGVResult.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Results)).BeginInit();
            this.gb_Calculated.SuspendLayout();
            this.gb_Deltarange.SuspendLayout();
            this.gb_NoResult.SuspendLayout();
            this.gb_AlphaResult.SuspendLayout();
            this.gb_refrange.SuspendLayout();
            this.gb_result.SuspendLayout();
            this.gb_numeric.SuspendLayout();
            this.gb_test.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nud_Volume)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_workstations)).BeginInit();
            this.menuStrip1.SuspendLayout();
            this.gb_Drugs.SuspendLayout();
            this.gb_Threshold.SuspendLayout();
            this.gb_Alpha.SuspendLayout();
            this.SuspendLayout();
            // 
            // btn_AddResult
            // 
            this.btn_AddResult.Location = new System.Drawing.Point(750, 286);
            this.btn_AddResult.Name = "btn_AddResult";
            this.btn_AddResult.Size = new System.Drawing.Size(75, 23);
            this.btn_AddResult.TabIndex = 22;
            this.btn_AddResult.Text = "Add Result";
            this.btn_AddResult.UseVisualStyleBackColor = true;
            this.btn_AddResult.Visible = false;
            this.btn_AddResult.Click += new System.EventHandler(this.AddResult_Click);
            // 
            // gb_DGVAlpha
            // 
            this.gb_DGVAlpha.Controls.Add(this.fg_Alpha);
            this.gb_DGVAlpha.Controls.Add(this.button3);
            this.gb_DGVAlpha.Location = new System.Drawing.Point(22, 672);
            this.gb_DGVAlpha.Name = "gb_DGVAlpha";
            this.gb_DGVAlpha.Size = new System.Drawing.Size(323, 206);
            this.gb_DGVAlpha.TabIndex = 27;
            this.gb_DGVAlpha.TabStop = false;
            this.gb_DGVAlpha.Tag = "1";
            this.gb_DGVAlpha.Text = "Alpha Result Messages";
            // 
            // fg_Alpha
            // 
            this.fg_Alpha.ColumnInfo = "10,1,0,0,0,95,Columns:";
            this.fg_Alpha.Location = new System.Drawing.Point(11, 19);
            this.fg_Alpha.Name = "fg_Alpha";
            this.fg_Alpha.Rows.DefaultSize = 19;
            this.fg_Alpha.Size = new System.Drawing.Size(240, 139);
            this.fg_Alpha.TabIndex = 41;
            // 
            // button3
            // 
            this.button3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button3.Location = new System.Drawing.Point(7, 174);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(122, 23);
            this.button3.TabIndex = 40;
            this.button3.Text = "Add Result Message";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.btn_AllNew_Click);
            // 
            // dgv_Alpha
            // 
            this.dgv_Alpha.AllowUserToAddRows = false;
            this.dgv_Alpha.AllowUserToDeleteRows = false;
            this.dgv_Alpha.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_Alpha.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.code,
            this.description,
            this.flag});
            this.dgv_Alpha.Location = new System.Drawing.Point(731, 821);
            this.dgv_Alpha.Name = "dgv_Alpha";
            this.dgv_Alpha.ReadOnly = true;
            this.dgv_Alpha.RowHeadersVisible = false;
            this.dgv_Alpha.Size = new System.Drawing.Size(134, 48);
            this.dgv_Alpha.TabIndex = 39;
            this.dgv_Alpha.TabStop = false;
            this.dgv_Alpha.Tag = "";
            this.dgv_Alpha.Visible = false;
            // 
            // code
            // 
            this.code.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.code.DataPropertyName = "ars_code";
            this.code.HeaderText = "Code";
            this.code.Name = "code";
            this.code.ReadOnly = true;
            this.code.Width = 57;
            // 
            // description
            // 
            this.description.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.description.DataPropertyName = "ars_desc";
            this.description.HeaderText = "Message";
            this.description.Name = "description";
            this.description.ReadOnly = true;
            this.description.Width = 75;
            // 
            // flag
            // 
            this.flag.DataPropertyName = "ars_flag";
            this.flag.HeaderText = "Flag";
            this.flag.Name = "flag";
            this.flag.ReadOnly = true;
            this.flag.Visible = false;
            // 
            // gb_DGVDelta
            // 
            this.gb_DGVDelta.Controls.Add(this.fg_DeltaRng);
            this.gb_DGVDelta.Controls.Add(this.button2);
            this.gb_DGVDelta.Location = new System.Drawing.Point(23, 482);
            this.gb_DGVDelta.Name = "gb_DGVDelta";
            this.gb_DGVDelta.Size = new System.Drawing.Size(328, 129);
            this.gb_DGVDelta.TabIndex = 25;
            this.gb_DGVDelta.TabStop = false;
            this.gb_DGVDelta.Tag = "1";
            this.gb_DGVDelta.Text = "Delta Ranges";
            // 
            // fg_DeltaRng
            // 
            this.fg_DeltaRng.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_DeltaRng.Location = new System.Drawing.Point(7, 19);
            this.fg_DeltaRng.Name = "fg_DeltaRng";
            this.fg_DeltaRng.Rows.DefaultSize = 19;
            this.fg_DeltaRng.Size = new System.Drawing.Size(315, 74);
            this.fg_DeltaRng.TabIndex = 39;
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(7, 99);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(122, 23);
            this.button2.TabIndex = 38;
            this.button2.Text = "Add Delta Range";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.AddDeltaRange_Click);
            // 
            // gb_Calculation
            // 
            this.gb_Calculation.Controls.Add(this.scriptControl1);
            this.gb_Calculation.Location = new System.Drawing.Point(882, 617);
            this.gb_Calculation.Name = "gb_Calculation";
            this.gb_Calculation.Size = new System.Drawing.Size(67, 90);
            this.gb_Calculation.TabIndex = 29;
            this.gb_Calculation.TabStop = false;
            this.gb_Calculation.Tag = "1";
            this.gb_Calculation.Text = "Calculation";
            this.gb_Calculation.Enter += new System.EventHandler(this.gb_Calculation_Enter);
            // 
            // scriptControl1
            // 
            this.scriptControl1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.scriptControl1.declarationSnippets = null;
            this.scriptControl1.HelpPath = null;
            this.scriptControl1.keywordHighlight = null;
            this.scriptControl1.keywords = null;
            this.scriptControl1.Location = new System.Drawing.Point(14, 25);
            this.scriptControl1.methods = null;
            this.scriptControl1.Name = "scriptControl1";
            this.scriptControl1.ResultPopUp = false;
            this.scriptControl1.Size = new System.Drawing.Size(881, 316);
            this.scriptControl1.snippets = null;
            this.scriptControl1.TabIndex = 74;
            // 
            // gb_DGVRefRng
            // 
            this.gb_DGVRefRng.Controls.Add(this.fg_RefRange);
            this.gb_DGVRefRng.Controls.Add(this.btn_AddRefRng);
            this.gb_DGVRefRng.Controls.Add(this.dgv_RefRange);
            this.gb_DGVRefRng.Location = new System.Drawing.Point(23, 332);
            this.gb_DGVRefRng.Name = "gb_DGVRefRng";
            this.gb_DGVRefRng.Size = new System.Drawing.Size(327, 139);
            this.gb_DGVRefRng.TabIndex = 23;
            this.gb_DGVRefRng.TabStop = false;
            this.gb_DGVRefRng.Tag = "1";
            this.gb_DGVRefRng.Text = "Reference Ranges";
            // 
            // fg_RefRange
            // 
            this.fg_RefRange.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_RefRange.Location = new System.Drawing.Point(7, 16);
            this.fg_RefRange.Name = "fg_RefRange";
            this.fg_RefRange.Rows.DefaultSize = 19;
            this.fg_RefRange.Size = new System.Drawing.Size(315, 90);
            this.fg_RefRange.TabIndex = 38;
            // 
            // btn_AddRefRng
            // 
            this.btn_AddRefRng.Location = new System.Drawing.Point(6, 109);
            this.btn_AddRefRng.Name = "btn_AddRefRng";
            this.btn_AddRefRng.Size = new System.Drawing.Size(123, 23);
            this.btn_AddRefRng.TabIndex = 37;
            this.btn_AddRefRng.Text = "Add Reference Range";
            this.btn_AddRefRng.UseVisualStyleBackColor = true;
            this.btn_AddRefRng.Click += new System.EventHandler(this.AddRefRange_Click);
            // 
            // dgv_RefRange
            // 
            this.dgv_RefRange.AllowUserToAddRows = false;
            this.dgv_RefRange.AllowUserToDeleteRows = false;
            this.dgv_RefRange.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_RefRange.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.agelow,
            this.agehigh,
            this.sex});
            this.dgv_RefRange.Location = new System.Drawing.Point(252, 109);
            this.dgv_RefRange.MultiSelect = false;
            this.dgv_RefRange.Name = "dgv_RefRange";
            this.dgv_RefRange.ReadOnly = true;
            this.dgv_RefRange.RowHeadersVisible = false;
            this.dgv_RefRange.Size = new System.Drawing.Size(32, 23);
            this.dgv_RefRange.TabIndex = 36;
            this.dgv_RefRange.TabStop = false;
            this.dgv_RefRange.Tag = "";
            this.dgv_RefRange.Visible = false;
            // 
            // agelow
            // 
            this.agelow.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.agelow.DataPropertyName = "agelow";
            this.agelow.HeaderText = "Age Low";
            this.agelow.Name = "agelow";
            this.agelow.ReadOnly = true;
            this.agelow.Width = 74;
            // 
            // agehigh
            // 
            this.agehigh.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.agehigh.DataPropertyName = "agehigh";
            this.agehigh.HeaderText = "Age High";
            this.agehigh.Name = "agehigh";
            this.agehigh.ReadOnly = true;
            this.agehigh.Width = 76;
            // 
            // sex
            // 
            this.sex.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.sex.DataPropertyName = "refrng_sex";
            this.sex.HeaderText = "Sex";
            this.sex.Name = "sex";
            this.sex.ReadOnly = true;
            this.sex.Width = 50;
            // 
            // gb_DGVResult
            // 
            this.gb_DGVResult.Controls.Add(this.fg_Results);
            this.gb_DGVResult.Controls.Add(this.btn_NewResult);
            this.gb_DGVResult.Location = new System.Drawing.Point(23, 153);
            this.gb_DGVResult.Name = "gb_DGVResult";
            this.gb_DGVResult.Size = new System.Drawing.Size(437, 176);
            this.gb_DGVResult.TabIndex = 18;
            this.gb_DGVResult.TabStop = false;
            this.gb_DGVResult.Tag = "1";
            this.gb_DGVResult.Text = "Results";
            // 
            // fg_Results
            // 
            this.fg_Results.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_Results.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.fg_Results.Location = new System.Drawing.Point(7, 26);
            this.fg_Results.Name = "fg_Results";
            this.fg_Results.Rows.DefaultSize = 19;
            this.fg_Results.Size = new System.Drawing.Size(414, 114);
            this.fg_Results.TabIndex = 74;
            // 
            // btn_NewResult
            // 
            this.btn_NewResult.Location = new System.Drawing.Point(7, 147);
            this.btn_NewResult.Name = "btn_NewResult";
            this.btn_NewResult.Size = new System.Drawing.Size(74, 23);
            this.btn_NewResult.TabIndex = 73;
            this.btn_NewResult.Text = "New Result";
            this.btn_NewResult.UseVisualStyleBackColor = true;
            this.btn_NewResult.Click += new System.EventHandler(this.NewResult_Click);
            // 
            // gb_Calculated
            // 
            this.gb_Calculated.Controls.Add(this.btn_CalcSaveUpdate);
            this.gb_Calculated.Controls.Add(this.btn_View);
            this.gb_Calculated.Controls.Add(this.tb_Calculated_DP);
            this.gb_Calculated.Controls.Add(this.label21);
            this.gb_Calculated.Controls.Add(this.tb_Calculated_Units);
            this.gb_Calculated.Controls.Add(this.label22);
            this.gb_Calculated.Location = new System.Drawing.Point(591, 617);
            this.gb_Calculated.Name = "gb_Calculated";
            this.gb_Calculated.Size = new System.Drawing.Size(252, 106);
            this.gb_Calculated.TabIndex = 21;
            this.gb_Calculated.TabStop = false;
            this.gb_Calculated.Tag = "1";
            this.gb_Calculated.Text = "Calculated Results";
            // 
            // btn_CalcSaveUpdate
            // 
            this.btn_CalcSaveUpdate.Location = new System.Drawing.Point(152, 64);
            this.btn_CalcSaveUpdate.Name = "btn_CalcSaveUpdate";
            this.btn_CalcSaveUpdate.Size = new System.Drawing.Size(75, 23);
            this.btn_CalcSaveUpdate.TabIndex = 28;
            this.btn_CalcSaveUpdate.Text = "Save";
            this.btn_CalcSaveUpdate.UseVisualStyleBackColor = true;
            this.btn_CalcSaveUpdate.Visible = false;
            // 
            // btn_View
            // 
            this.btn_View.Location = new System.Drawing.Point(10, 64);
            this.btn_View.Name = "btn_View";
            this.btn_View.Size = new System.Drawing.Size(129, 23);
            this.btn_View.TabIndex = 27;
            this.btn_View.Text = "button1";
            this.btn_View.UseVisualStyleBackColor = true;
            this.btn_View.Click += new System.EventHandler(this.btn_View_Click);
            // 
            // tb_Calculated_DP
            // 
            this.tb_Calculated_DP.Location = new System.Drawing.Point(104, 38);
            this.tb_Calculated_DP.Name = "tb_Calculated_DP";
            this.tb_Calculated_DP.Size = new System.Drawing.Size(42, 20);
            this.tb_Calculated_DP.TabIndex = 1;
            this.tb_Calculated_DP.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DP_KeyDown);
            this.tb_Calculated_DP.Validating += new System.ComponentModel.CancelEventHandler(this.tb_Calculated_DP_Validating);
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(10, 41);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(85, 13);
            this.label21.TabIndex = 26;
            this.label21.Text = "Significant Digits";
            // 
            // tb_Calculated_Units
            // 
            this.tb_Calculated_Units.Location = new System.Drawing.Point(104, 12);
            this.tb_Calculated_Units.MaxLength = 10;
            this.tb_Calculated_Units.Name = "tb_Calculated_Units";
            this.tb_Calculated_Units.Size = new System.Drawing.Size(100, 20);
            this.tb_Calculated_Units.TabIndex = 0;
            this.tb_Calculated_Units.Leave += new System.EventHandler(this.tb_numeric_Units_Leave);
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(52, 19);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(31, 13);
            this.label22.TabIndex = 24;
            this.label22.Text = "Units";
            // 
            // gb_Deltarange
            // 
            this.gb_Deltarange.Controls.Add(this.gb_NoResult);
            this.gb_Deltarange.Controls.Add(this.lbl_DeltaPrompt);
            this.gb_Deltarange.Controls.Add(this.lbl_DeltaError);
            this.gb_Deltarange.Controls.Add(this.btn_DeltaRemove);
            this.gb_Deltarange.Controls.Add(this.tb_DeltaSex);
            this.gb_Deltarange.Controls.Add(this.label31);
            this.gb_Deltarange.Controls.Add(this.btn_DeltaAdd);
            this.gb_Deltarange.Controls.Add(this.cb_DeltaSpecies);
            this.gb_Deltarange.Controls.Add(this.label32);
            this.gb_Deltarange.Controls.Add(this.tb_RangeB);
            this.gb_Deltarange.Controls.Add(this.tb_RangeA);
            this.gb_Deltarange.Controls.Add(this.label35);
            this.gb_Deltarange.Controls.Add(this.label36);
            this.gb_Deltarange.Controls.Add(this.tb_DeltaAgeHigh);
            this.gb_Deltarange.Controls.Add(this.label37);
            this.gb_Deltarange.Controls.Add(this.tb_DeltaAgeLow);
            this.gb_Deltarange.Controls.Add(this.label38);
            this.gb_Deltarange.Location = new System.Drawing.Point(362, 475);
            this.gb_Deltarange.Name = "gb_Deltarange";
            this.gb_Deltarange.Size = new System.Drawing.Size(646, 136);
            this.gb_Deltarange.TabIndex = 26;
            this.gb_Deltarange.TabStop = false;
            this.gb_Deltarange.Tag = "1";
            // 
            // gb_NoResult
            // 
            this.gb_NoResult.Controls.Add(this.rtb_NoResult);
            this.gb_NoResult.Controls.Add(this.label44);
            this.gb_NoResult.Location = new System.Drawing.Point(444, 10);
            this.gb_NoResult.Name = "gb_NoResult";
            this.gb_NoResult.Size = new System.Drawing.Size(173, 86);
            this.gb_NoResult.TabIndex = 35;
            this.gb_NoResult.TabStop = false;
            this.gb_NoResult.Text = "NoResult";
            // 
            // rtb_NoResult
            // 
            this.rtb_NoResult.Location = new System.Drawing.Point(8, 41);
            this.rtb_NoResult.Name = "rtb_NoResult";
            this.rtb_NoResult.Size = new System.Drawing.Size(271, 57);
            this.rtb_NoResult.TabIndex = 1;
            this.rtb_NoResult.Text = "";
            // 
            // label44
            // 
            this.label44.AutoSize = true;
            this.label44.Location = new System.Drawing.Point(9, 20);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(61, 13);
            this.label44.TabIndex = 0;
            this.label44.Text = "Result Text";
            // 
            // lbl_DeltaPrompt
            // 
            this.lbl_DeltaPrompt.AutoSize = true;
            this.lbl_DeltaPrompt.Location = new System.Drawing.Point(20, 17);
            this.lbl_DeltaPrompt.Name = "lbl_DeltaPrompt";
            this.lbl_DeltaPrompt.Size = new System.Drawing.Size(0, 13);
            this.lbl_DeltaPrompt.TabIndex = 65;
            // 
            // lbl_DeltaError
            // 
            this.lbl_DeltaError.AutoSize = true;
            this.lbl_DeltaError.ForeColor = System.Drawing.Color.Red;
            this.lbl_DeltaError.Location = new System.Drawing.Point(20, 39);
            this.lbl_DeltaError.Name = "lbl_DeltaError";
            this.lbl_DeltaError.Size = new System.Drawing.Size(41, 13);
            this.lbl_DeltaError.TabIndex = 64;
            this.lbl_DeltaError.Text = "label26";
            this.lbl_DeltaError.Visible = false;
            // 
            // btn_DeltaRemove
            // 
            this.btn_DeltaRemove.Location = new System.Drawing.Point(7, 107);
            this.btn_DeltaRemove.Name = "btn_DeltaRemove";
            this.btn_DeltaRemove.Size = new System.Drawing.Size(75, 23);
            this.btn_DeltaRemove.TabIndex = 7;
            this.btn_DeltaRemove.Text = "Remove";
            this.btn_DeltaRemove.UseVisualStyleBackColor = true;
            this.btn_DeltaRemove.Visible = false;
            this.btn_DeltaRemove.Click += new System.EventHandler(this.btn_DeltaRemove_Click);
            // 
            // tb_DeltaSex
            // 
            this.tb_DeltaSex.Location = new System.Drawing.Point(156, 80);
            this.tb_DeltaSex.Name = "tb_DeltaSex";
            this.tb_DeltaSex.Size = new System.Drawing.Size(39, 20);
            this.tb_DeltaSex.TabIndex = 3;
            this.tb_DeltaSex.Enter += new System.EventHandler(this.DeltaSex_Enter);
            this.tb_DeltaSex.KeyDown += new System.Windows.Forms.KeyEventHandler(this.sex_keydown);
            this.tb_DeltaSex.Validating += new System.ComponentModel.CancelEventHandler(this.sex_Validating);
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(162, 60);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(25, 13);
            this.label31.TabIndex = 61;
            this.label31.Text = "Sex";
            // 
            // btn_DeltaAdd
            // 
            this.btn_DeltaAdd.Location = new System.Drawing.Point(542, 106);
            this.btn_DeltaAdd.Name = "btn_DeltaAdd";
            this.btn_DeltaAdd.Size = new System.Drawing.Size(75, 23);
            this.btn_DeltaAdd.TabIndex = 6;
            this.btn_DeltaAdd.Text = "Add";
            this.btn_DeltaAdd.UseVisualStyleBackColor = true;
            this.btn_DeltaAdd.Click += new System.EventHandler(this.DeltaAdd_Click);
            // 
            // cb_DeltaSpecies
            // 
            this.cb_DeltaSpecies.FormattingEnabled = true;
            this.cb_DeltaSpecies.Location = new System.Drawing.Point(337, 79);
            this.cb_DeltaSpecies.Name = "cb_DeltaSpecies";
            this.cb_DeltaSpecies.Size = new System.Drawing.Size(86, 21);
            this.cb_DeltaSpecies.TabIndex = 2;
            this.cb_DeltaSpecies.Visible = false;
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(360, 59);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(45, 13);
            this.label32.TabIndex = 58;
            this.label32.Text = "Species";
            this.label32.Visible = false;
            // 
            // tb_RangeB
            // 
            this.tb_RangeB.Location = new System.Drawing.Point(269, 80);
            this.tb_RangeB.Name = "tb_RangeB";
            this.tb_RangeB.Size = new System.Drawing.Size(50, 20);
            this.tb_RangeB.TabIndex = 5;
            this.tb_RangeB.Tag = "Low";
            this.tb_RangeB.Enter += new System.EventHandler(this.DeltaRange_Enter);
            this.tb_RangeB.KeyDown += new System.Windows.Forms.KeyEventHandler(this.delta_keydown);
            this.tb_RangeB.Validating += new System.ComponentModel.CancelEventHandler(this.DeltaRangeB_Validating);
            // 
            // tb_RangeA
            // 
            this.tb_RangeA.Location = new System.Drawing.Point(208, 80);
            this.tb_RangeA.Name = "tb_RangeA";
            this.tb_RangeA.Size = new System.Drawing.Size(52, 20);
            this.tb_RangeA.TabIndex = 4;
            this.tb_RangeA.Tag = "CritLow";
            this.tb_RangeA.Enter += new System.EventHandler(this.DeltaRange_Enter);
            this.tb_RangeA.KeyDown += new System.Windows.Forms.KeyEventHandler(this.delta_keydown);
            this.tb_RangeA.Validating += new System.ComponentModel.CancelEventHandler(this.DeltaRangeA_Validating);
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(270, 59);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(49, 13);
            this.label35.TabIndex = 51;
            this.label35.Text = "Range B";
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Location = new System.Drawing.Point(211, 59);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(49, 13);
            this.label36.TabIndex = 50;
            this.label36.Text = "Range A";
            // 
            // tb_DeltaAgeHigh
            // 
            this.tb_DeltaAgeHigh.Location = new System.Drawing.Point(93, 80);
            this.tb_DeltaAgeHigh.Name = "tb_DeltaAgeHigh";
            this.tb_DeltaAgeHigh.Size = new System.Drawing.Size(47, 20);
            this.tb_DeltaAgeHigh.TabIndex = 1;
            this.tb_DeltaAgeHigh.Enter += new System.EventHandler(this.DeltaAge_Enter);
            this.tb_DeltaAgeHigh.KeyDown += new System.Windows.Forms.KeyEventHandler(this.age_KeyDown);
            this.tb_DeltaAgeHigh.Validating += new System.ComponentModel.CancelEventHandler(this.DeltaAgeHigh_Validating);
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Location = new System.Drawing.Point(67, 83);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(20, 13);
            this.label37.TabIndex = 48;
            this.label37.Text = "To";
            // 
            // tb_DeltaAgeLow
            // 
            this.tb_DeltaAgeLow.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.tb_DeltaAgeLow.Location = new System.Drawing.Point(15, 80);
            this.tb_DeltaAgeLow.Name = "tb_DeltaAgeLow";
            this.tb_DeltaAgeLow.Size = new System.Drawing.Size(46, 20);
            this.tb_DeltaAgeLow.TabIndex = 0;
            this.tb_DeltaAgeLow.Enter += new System.EventHandler(this.DeltaAge_Enter);
            this.tb_DeltaAgeLow.KeyDown += new System.Windows.Forms.KeyEventHandler(this.age_KeyDown);
            this.tb_DeltaAgeLow.Validating += new System.ComponentModel.CancelEventHandler(this.DeltaAgeLow_Validating);
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Location = new System.Drawing.Point(49, 60);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(61, 13);
            this.label38.TabIndex = 46;
            this.label38.Text = "Age Range";
            // 
            // gb_AlphaResult
            // 
            this.gb_AlphaResult.Controls.Add(this.btn_AlphaRemove);
            this.gb_AlphaResult.Controls.Add(this.mcb_Alphaflag);
            this.gb_AlphaResult.Controls.Add(this.btn_AlphaAdd);
            this.gb_AlphaResult.Controls.Add(this.tb_AlphaDescription);
            this.gb_AlphaResult.Controls.Add(this.tb_AlphaCode);
            this.gb_AlphaResult.Controls.Add(this.label28);
            this.gb_AlphaResult.Controls.Add(this.label27);
            this.gb_AlphaResult.Controls.Add(this.label26);
            this.gb_AlphaResult.Location = new System.Drawing.Point(351, 706);
            this.gb_AlphaResult.Name = "gb_AlphaResult";
            this.gb_AlphaResult.Size = new System.Drawing.Size(642, 85);
            this.gb_AlphaResult.TabIndex = 28;
            this.gb_AlphaResult.TabStop = false;
            this.gb_AlphaResult.Tag = "1";
            // 
            // btn_AlphaRemove
            // 
            this.btn_AlphaRemove.Location = new System.Drawing.Point(7, 49);
            this.btn_AlphaRemove.Name = "btn_AlphaRemove";
            this.btn_AlphaRemove.Size = new System.Drawing.Size(75, 23);
            this.btn_AlphaRemove.TabIndex = 4;
            this.btn_AlphaRemove.Text = "Remove";
            this.btn_AlphaRemove.UseVisualStyleBackColor = true;
            this.btn_AlphaRemove.Visible = false;
            this.btn_AlphaRemove.Click += new System.EventHandler(this.btn_AlphaRemove_Click);
            // 
            // mcb_Alphaflag
            // 
            this.mcb_Alphaflag.AutoComplete = false;
            this.mcb_Alphaflag.AutoDropdown = false;
            this.mcb_Alphaflag.BackColorEven = System.Drawing.Color.White;
            this.mcb_Alphaflag.BackColorOdd = System.Drawing.Color.White;
            this.mcb_Alphaflag.ColumnNames = "";
            this.mcb_Alphaflag.ColumnWidthDefault = 75;
            this.mcb_Alphaflag.ColumnWidths = "";
            this.mcb_Alphaflag.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.mcb_Alphaflag.FormattingEnabled = true;
            this.mcb_Alphaflag.LinkedColumnIndex = 0;
            this.mcb_Alphaflag.LinkedTextBox = null;
            this.mcb_Alphaflag.Location = new System.Drawing.Point(511, 23);
            this.mcb_Alphaflag.Name = "mcb_Alphaflag";
            this.mcb_Alphaflag.Size = new System.Drawing.Size(103, 21);
            this.mcb_Alphaflag.TabIndex = 2;
            // 
            // btn_AlphaAdd
            // 
            this.btn_AlphaAdd.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.btn_AlphaAdd.Location = new System.Drawing.Point(539, 49);
            this.btn_AlphaAdd.Name = "btn_AlphaAdd";
            this.btn_AlphaAdd.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btn_AlphaAdd.Size = new System.Drawing.Size(75, 23);
            this.btn_AlphaAdd.TabIndex = 3;
            this.btn_AlphaAdd.Text = "button1";
            this.btn_AlphaAdd.UseVisualStyleBackColor = true;
            this.btn_AlphaAdd.Click += new System.EventHandler(this.btn_AlphaAdd_Click);
            // 
            // tb_AlphaDescription
            // 
            this.tb_AlphaDescription.Location = new System.Drawing.Point(121, 23);
            this.tb_AlphaDescription.Name = "tb_AlphaDescription";
            this.tb_AlphaDescription.Size = new System.Drawing.Size(371, 20);
            this.tb_AlphaDescription.TabIndex = 1;
            // 
            // tb_AlphaCode
            // 
            this.tb_AlphaCode.Location = new System.Drawing.Point(57, 23);
            this.tb_AlphaCode.Name = "tb_AlphaCode";
            this.tb_AlphaCode.Size = new System.Drawing.Size(50, 20);
            this.tb_AlphaCode.TabIndex = 0;
            this.tb_AlphaCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AlphaResultCode_KeyDown);
            this.tb_AlphaCode.Validating += new System.ComponentModel.CancelEventHandler(this.AlphaCode_Validating);
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(513, 7);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(27, 13);
            this.label28.TabIndex = 63;
            this.label28.Text = "Flag";
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(118, 7);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(60, 13);
            this.label27.TabIndex = 62;
            this.label27.Text = "Description";
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(64, 7);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(32, 13);
            this.label26.TabIndex = 61;
            this.label26.Text = "Code";
            // 
            // gb_refrange
            // 
            this.gb_refrange.Controls.Add(this.lbl_RefRangePrompt);
            this.gb_refrange.Controls.Add(this.lbl_refrangeError);
            this.gb_refrange.Controls.Add(this.btn_RefRemove);
            this.gb_refrange.Controls.Add(this.tb_sex);
            this.gb_refrange.Controls.Add(this.label25);
            this.gb_refrange.Controls.Add(this.btn_refrange);
            this.gb_refrange.Controls.Add(this.cb_species);
            this.gb_refrange.Controls.Add(this.label24);
            this.gb_refrange.Controls.Add(this.tb_CritHigh);
            this.gb_refrange.Controls.Add(this.tb_high);
            this.gb_refrange.Controls.Add(this.tb_low);
            this.gb_refrange.Controls.Add(this.tb_CritLow);
            this.gb_refrange.Controls.Add(this.label23);
            this.gb_refrange.Controls.Add(this.label19);
            this.gb_refrange.Controls.Add(this.label18);
            this.gb_refrange.Controls.Add(this.label17);
            this.gb_refrange.Controls.Add(this.tb_AgeHigh);
            this.gb_refrange.Controls.Add(this.label15);
            this.gb_refrange.Controls.Add(this.tb_AgeLow);
            this.gb_refrange.Controls.Add(this.label13);
            this.gb_refrange.Location = new System.Drawing.Point(362, 335);
            this.gb_refrange.Name = "gb_refrange";
            this.gb_refrange.Size = new System.Drawing.Size(631, 136);
            this.gb_refrange.TabIndex = 24;
            this.gb_refrange.TabStop = false;
            this.gb_refrange.Tag = "1";
            // 
            // lbl_RefRangePrompt
            // 
            this.lbl_RefRangePrompt.AutoSize = true;
            this.lbl_RefRangePrompt.Location = new System.Drawing.Point(20, 17);
            this.lbl_RefRangePrompt.Name = "lbl_RefRangePrompt";
            this.lbl_RefRangePrompt.Size = new System.Drawing.Size(0, 13);
            this.lbl_RefRangePrompt.TabIndex = 65;
            // 
            // lbl_refrangeError
            // 
            this.lbl_refrangeError.AutoSize = true;
            this.lbl_refrangeError.ForeColor = System.Drawing.Color.Red;
            this.lbl_refrangeError.Location = new System.Drawing.Point(20, 39);
            this.lbl_refrangeError.Name = "lbl_refrangeError";
            this.lbl_refrangeError.Size = new System.Drawing.Size(41, 13);
            this.lbl_refrangeError.TabIndex = 64;
            this.lbl_refrangeError.Text = "label26";
            this.lbl_refrangeError.Visible = false;
            // 
            // btn_RefRemove
            // 
            this.btn_RefRemove.Location = new System.Drawing.Point(7, 107);
            this.btn_RefRemove.Name = "btn_RefRemove";
            this.btn_RefRemove.Size = new System.Drawing.Size(75, 23);
            this.btn_RefRemove.TabIndex = 9;
            this.btn_RefRemove.Text = "Remove";
            this.btn_RefRemove.UseVisualStyleBackColor = true;
            this.btn_RefRemove.Click += new System.EventHandler(this.btn_RegRangeRemove_Click);
            // 
            // tb_sex
            // 
            this.tb_sex.Location = new System.Drawing.Point(280, 83);
            this.tb_sex.Name = "tb_sex";
            this.tb_sex.Size = new System.Drawing.Size(39, 20);
            this.tb_sex.TabIndex = 3;
            this.tb_sex.Enter += new System.EventHandler(this.Sex_Enter);
            this.tb_sex.KeyDown += new System.Windows.Forms.KeyEventHandler(this.sex_keydown);
            this.tb_sex.Validating += new System.ComponentModel.CancelEventHandler(this.sex_Validating);
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(288, 59);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(25, 13);
            this.label25.TabIndex = 61;
            this.label25.Text = "Sex";
            // 
            // btn_refrange
            // 
            this.btn_refrange.Location = new System.Drawing.Point(542, 107);
            this.btn_refrange.Name = "btn_refrange";
            this.btn_refrange.Size = new System.Drawing.Size(75, 23);
            this.btn_refrange.TabIndex = 8;
            this.btn_refrange.Text = "Add";
            this.btn_refrange.UseVisualStyleBackColor = true;
            this.btn_refrange.Click += new System.EventHandler(this.btn_refrange_Click);
            // 
            // cb_species
            // 
            this.cb_species.FormattingEnabled = true;
            this.cb_species.Location = new System.Drawing.Point(156, 80);
            this.cb_species.Name = "cb_species";
            this.cb_species.Size = new System.Drawing.Size(86, 21);
            this.cb_species.TabIndex = 2;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(173, 60);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(45, 13);
            this.label24.TabIndex = 58;
            this.label24.Text = "Species";
            // 
            // tb_CritHigh
            // 
            this.tb_CritHigh.Location = new System.Drawing.Point(561, 80);
            this.tb_CritHigh.Name = "tb_CritHigh";
            this.tb_CritHigh.Size = new System.Drawing.Size(42, 20);
            this.tb_CritHigh.TabIndex = 7;
            this.tb_CritHigh.Tag = "CritHigh";
            this.tb_CritHigh.Enter += new System.EventHandler(this.RefCritHigh_Enter);
            this.tb_CritHigh.KeyDown += new System.Windows.Forms.KeyEventHandler(this.range_KeyDown);
            this.tb_CritHigh.Validating += new System.ComponentModel.CancelEventHandler(this.RegRngValues_Validating);
            // 
            // tb_high
            // 
            this.tb_high.Location = new System.Drawing.Point(478, 80);
            this.tb_high.Name = "tb_high";
            this.tb_high.Size = new System.Drawing.Size(62, 20);
            this.tb_high.TabIndex = 6;
            this.tb_high.Tag = "High";
            this.tb_high.Enter += new System.EventHandler(this.RegRangeHigh_Enter);
            this.tb_high.KeyDown += new System.Windows.Forms.KeyEventHandler(this.range_KeyDown);
            this.tb_high.Validating += new System.ComponentModel.CancelEventHandler(this.RegRngValues_Validating);
            // 
            // tb_low
            // 
            this.tb_low.Location = new System.Drawing.Point(422, 80);
            this.tb_low.Name = "tb_low";
            this.tb_low.Size = new System.Drawing.Size(50, 20);
            this.tb_low.TabIndex = 5;
            this.tb_low.Tag = "Low";
            this.tb_low.Enter += new System.EventHandler(this.RefRngLow_Enter);
            this.tb_low.KeyDown += new System.Windows.Forms.KeyEventHandler(this.range_KeyDown);
            this.tb_low.Validating += new System.ComponentModel.CancelEventHandler(this.RegRngValues_Validating);
            // 
            // tb_CritLow
            // 
            this.tb_CritLow.Location = new System.Drawing.Point(348, 80);
            this.tb_CritLow.Name = "tb_CritLow";
            this.tb_CritLow.Size = new System.Drawing.Size(52, 20);
            this.tb_CritLow.TabIndex = 4;
            this.tb_CritLow.Tag = "CritLow";
            this.tb_CritLow.Enter += new System.EventHandler(this.RefCritLow_Enter);
            this.tb_CritLow.KeyDown += new System.Windows.Forms.KeyEventHandler(this.range_KeyDown);
            this.tb_CritLow.Validating += new System.ComponentModel.CancelEventHandler(this.RegRngValues_Validating);
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(565, 47);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(38, 26);
            this.label23.TabIndex = 53;
            this.label23.Text = "Critical\r\nHigh";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(497, 60);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(29, 13);
            this.label19.TabIndex = 52;
            this.label19.Text = "High";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(436, 60);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(27, 13);
            this.label18.TabIndex = 51;
            this.label18.Text = "Low";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(362, 47);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(38, 26);
            this.label17.TabIndex = 50;
            this.label17.Text = "Critical\r\nLow";
            // 
            // tb_AgeHigh
            // 
            this.tb_AgeHigh.Location = new System.Drawing.Point(93, 80);
            this.tb_AgeHigh.Name = "tb_AgeHigh";
            this.tb_AgeHigh.Size = new System.Drawing.Size(47, 20);
            this.tb_AgeHigh.TabIndex = 1;
            this.tb_AgeHigh.Enter += new System.EventHandler(this.AgeLow_Enter);
            this.tb_AgeHigh.KeyDown += new System.Windows.Forms.KeyEventHandler(this.age_KeyDown);
            this.tb_AgeHigh.Validating += new System.ComponentModel.CancelEventHandler(this.AgeHigh_Validating);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(67, 83);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(20, 13);
            this.label15.TabIndex = 48;
            this.label15.Text = "To";
            // 
            // tb_AgeLow
            // 
            this.tb_AgeLow.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.tb_AgeLow.Location = new System.Drawing.Point(15, 80);
            this.tb_AgeLow.Name = "tb_AgeLow";
            this.tb_AgeLow.Size = new System.Drawing.Size(46, 20);
            this.tb_AgeLow.TabIndex = 0;
            this.tb_AgeLow.Enter += new System.EventHandler(this.AgeLow_Enter);
            this.tb_AgeLow.KeyDown += new System.Windows.Forms.KeyEventHandler(this.age_KeyDown);
            this.tb_AgeLow.Validating += new System.ComponentModel.CancelEventHandler(this.AgeLow_Validating);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(49, 60);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(61, 13);
            this.label13.TabIndex = 46;
            this.label13.Text = "Age Range";
            // 
            // gb_result
            // 
            this.gb_result.Controls.Add(this.ckb_ResultRequired);
            this.gb_result.Controls.Add(this.btn_LOINC);
            this.gb_result.Controls.Add(this.tb_LOINC);
            this.gb_result.Controls.Add(this.label42);
            this.gb_result.Controls.Add(this.btn_CreateTest);
            this.gb_result.Controls.Add(this.mtb_Order);
            this.gb_result.Controls.Add(this.label20);
            this.gb_result.Controls.Add(this.mcb_ResultType);
            this.gb_result.Controls.Add(this.btn_RemoveResult);
            this.gb_result.Controls.Add(this.tb_ResultCode);
            this.gb_result.Controls.Add(this.label8);
            this.gb_result.Controls.Add(this.tb_resultName);
            this.gb_result.Controls.Add(this.label7);
            this.gb_result.Controls.Add(this.label6);
            this.gb_result.Location = new System.Drawing.Point(479, 159);
            this.gb_result.Name = "gb_result";
            this.gb_result.Size = new System.Drawing.Size(237, 170);
            this.gb_result.TabIndex = 19;
            this.gb_result.TabStop = false;
            this.gb_result.Tag = "1";
            // 
            // ckb_ResultRequired
            // 
            this.ckb_ResultRequired.AutoSize = true;
            this.ckb_ResultRequired.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ckb_ResultRequired.Checked = true;
            this.ckb_ResultRequired.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckb_ResultRequired.Location = new System.Drawing.Point(10, 114);
            this.ckb_ResultRequired.Name = "ckb_ResultRequired";
            this.ckb_ResultRequired.Size = new System.Drawing.Size(107, 17);
            this.ckb_ResultRequired.TabIndex = 35;
            this.ckb_ResultRequired.Text = "Result is required";
            this.ckb_ResultRequired.UseVisualStyleBackColor = true;
            this.ckb_ResultRequired.CheckedChanged += new System.EventHandler(this.ckb_ResultRequired_CheckedChanged);
            // 
            // btn_LOINC
            // 
            this.btn_LOINC.Location = new System.Drawing.Point(160, 86);
            this.btn_LOINC.Name = "btn_LOINC";
            this.btn_LOINC.Size = new System.Drawing.Size(47, 23);
            this.btn_LOINC.TabIndex = 34;
            this.btn_LOINC.Text = "LOINC";
            this.btn_LOINC.UseVisualStyleBackColor = true;
            this.btn_LOINC.Click += new System.EventHandler(this.btn_LOINC_Click);
            // 
            // tb_LOINC
            // 
            this.tb_LOINC.Location = new System.Drawing.Point(78, 88);
            this.tb_LOINC.MaxLength = 12;
            this.tb_LOINC.Name = "tb_LOINC";
            this.tb_LOINC.Size = new System.Drawing.Size(75, 20);
            this.tb_LOINC.TabIndex = 33;
            this.tb_LOINC.Leave += new System.EventHandler(this.tb_LOINC_Leave);
            // 
            // label42
            // 
            this.label42.AutoSize = true;
            this.label42.Location = new System.Drawing.Point(5, 91);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(67, 13);
            this.label42.TabIndex = 32;
            this.label42.Text = "LOINC Code";
            // 
            // btn_CreateTest
            // 
            this.btn_CreateTest.Location = new System.Drawing.Point(156, 141);
            this.btn_CreateTest.Name = "btn_CreateTest";
            this.btn_CreateTest.Size = new System.Drawing.Size(75, 23);
            this.btn_CreateTest.TabIndex = 31;
            this.btn_CreateTest.Text = "Create Test";
            this.btn_CreateTest.UseVisualStyleBackColor = true;
            this.btn_CreateTest.Click += new System.EventHandler(this.CreateTest_Click);
            // 
            // mtb_Order
            // 
            this.mtb_Order.Location = new System.Drawing.Point(81, 141);
            this.mtb_Order.Mask = "00000";
            this.mtb_Order.Name = "mtb_Order";
            this.mtb_Order.Size = new System.Drawing.Size(44, 20);
            this.mtb_Order.TabIndex = 24;
            this.mtb_Order.ValidatingType = typeof(int);
            this.mtb_Order.Visible = false;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(110, 141);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(33, 13);
            this.label20.TabIndex = 23;
            this.label20.Text = "Order";
            this.label20.Visible = false;
            // 
            // mcb_ResultType
            // 
            this.mcb_ResultType.AutoComplete = false;
            this.mcb_ResultType.AutoDropdown = false;
            this.mcb_ResultType.BackColorEven = System.Drawing.Color.White;
            this.mcb_ResultType.BackColorOdd = System.Drawing.Color.White;
            this.mcb_ResultType.ColumnNames = "";
            this.mcb_ResultType.ColumnWidthDefault = 75;
            this.mcb_ResultType.ColumnWidths = "";
            this.mcb_ResultType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.mcb_ResultType.FormattingEnabled = true;
            this.mcb_ResultType.LinkedColumnIndex = 0;
            this.mcb_ResultType.LinkedTextBox = null;
            this.mcb_ResultType.Location = new System.Drawing.Point(77, 59);
            this.mcb_ResultType.Name = "mcb_ResultType";
            this.mcb_ResultType.Size = new System.Drawing.Size(146, 21);
            this.mcb_ResultType.TabIndex = 2;
            this.mcb_ResultType.SelectedIndexChanged += new System.EventHandler(this.ResultType_SelectedIndexChanged);
            // 
            // btn_RemoveResult
            // 
            this.btn_RemoveResult.Location = new System.Drawing.Point(3, 141);
            this.btn_RemoveResult.Name = "btn_RemoveResult";
            this.btn_RemoveResult.Size = new System.Drawing.Size(75, 23);
            this.btn_RemoveResult.TabIndex = 3;
            this.btn_RemoveResult.TabStop = false;
            this.btn_RemoveResult.Text = "Remove";
            this.btn_RemoveResult.UseVisualStyleBackColor = true;
            this.btn_RemoveResult.Visible = false;
            this.btn_RemoveResult.Click += new System.EventHandler(this.RemoveResult_Click);
            // 
            // tb_ResultCode
            // 
            this.tb_ResultCode.Location = new System.Drawing.Point(77, 7);
            this.tb_ResultCode.MaxLength = 10;
            this.tb_ResultCode.Name = "tb_ResultCode";
            this.tb_ResultCode.Size = new System.Drawing.Size(100, 20);
            this.tb_ResultCode.TabIndex = 0;
            this.tb_ResultCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ResultCode_KeyDown);
            this.tb_ResultCode.Validating += new System.ComponentModel.CancelEventHandler(this.ResultCode_Validating);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(7, 62);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(64, 13);
            this.label8.TabIndex = 22;
            this.label8.Text = "Result Type";
            // 
            // tb_resultName
            // 
            this.tb_resultName.Location = new System.Drawing.Point(77, 33);
            this.tb_resultName.MaxLength = 64;
            this.tb_resultName.Name = "tb_resultName";
            this.tb_resultName.Size = new System.Drawing.Size(146, 20);
            this.tb_resultName.TabIndex = 1;
            this.tb_resultName.Leave += new System.EventHandler(this.tb_resultName_Leave);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(3, 36);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(68, 13);
            this.label7.TabIndex = 20;
            this.label7.Text = "Result Name";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 9);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(65, 13);
            this.label6.TabIndex = 18;
            this.label6.Text = "Result Code";
            // 
            // gb_numeric
            // 
            this.gb_numeric.Controls.Add(this.lbl_NumericError);
            this.gb_numeric.Controls.Add(this.tb_Numeric_Tech_High);
            this.gb_numeric.Controls.Add(this.label12);
            this.gb_numeric.Controls.Add(this.tb_Numeric_Tech_Low);
            this.gb_numeric.Controls.Add(this.label11);
            this.gb_numeric.Controls.Add(this.tb_Numeric_DP);
            this.gb_numeric.Controls.Add(this.label10);
            this.gb_numeric.Controls.Add(this.tb_numeric_Units);
            this.gb_numeric.Controls.Add(this.label9);
            this.gb_numeric.Location = new System.Drawing.Point(712, 169);
            this.gb_numeric.Name = "gb_numeric";
            this.gb_numeric.Size = new System.Drawing.Size(291, 105);
            this.gb_numeric.TabIndex = 20;
            this.gb_numeric.TabStop = false;
            this.gb_numeric.Tag = "1";
            this.gb_numeric.Text = "Numeric Resutls";
            // 
            // lbl_NumericError
            // 
            this.lbl_NumericError.AutoSize = true;
            this.lbl_NumericError.Location = new System.Drawing.Point(16, 31);
            this.lbl_NumericError.Name = "lbl_NumericError";
            this.lbl_NumericError.Size = new System.Drawing.Size(0, 13);
            this.lbl_NumericError.TabIndex = 31;
            this.lbl_NumericError.Visible = false;
            // 
            // tb_Numeric_Tech_High
            // 
            this.tb_Numeric_Tech_High.Location = new System.Drawing.Point(214, 74);
            this.tb_Numeric_Tech_High.Name = "tb_Numeric_Tech_High";
            this.tb_Numeric_Tech_High.Size = new System.Drawing.Size(67, 20);
            this.tb_Numeric_Tech_High.TabIndex = 3;
            this.tb_Numeric_Tech_High.KeyDown += new System.Windows.Forms.KeyEventHandler(this.range_KeyDown);
            this.tb_Numeric_Tech_High.Validating += new System.ComponentModel.CancelEventHandler(this.Technicalhigh_validating);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(185, 74);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(20, 13);
            this.label12.TabIndex = 30;
            this.label12.Text = "To";
            // 
            // tb_Numeric_Tech_Low
            // 
            this.tb_Numeric_Tech_Low.Location = new System.Drawing.Point(108, 71);
            this.tb_Numeric_Tech_Low.Name = "tb_Numeric_Tech_Low";
            this.tb_Numeric_Tech_Low.Size = new System.Drawing.Size(67, 20);
            this.tb_Numeric_Tech_Low.TabIndex = 2;
            this.tb_Numeric_Tech_Low.KeyDown += new System.Windows.Forms.KeyEventHandler(this.range_KeyDown);
            this.tb_Numeric_Tech_Low.Validating += new System.ComponentModel.CancelEventHandler(this.Technicallow_Validating);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(16, 79);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(89, 13);
            this.label11.TabIndex = 28;
            this.label11.Text = "Technical Range";
            // 
            // tb_Numeric_DP
            // 
            this.tb_Numeric_DP.Location = new System.Drawing.Point(108, 45);
            this.tb_Numeric_DP.MaxLength = 1;
            this.tb_Numeric_DP.Name = "tb_Numeric_DP";
            this.tb_Numeric_DP.Size = new System.Drawing.Size(42, 20);
            this.tb_Numeric_DP.TabIndex = 1;
            this.tb_Numeric_DP.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DP_KeyDown);
            this.tb_Numeric_DP.Validating += new System.ComponentModel.CancelEventHandler(this.tb_Numeric_DP_Validating);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(14, 48);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(85, 13);
            this.label10.TabIndex = 26;
            this.label10.Text = "Significant Digits";
            // 
            // tb_numeric_Units
            // 
            this.tb_numeric_Units.Location = new System.Drawing.Point(108, 19);
            this.tb_numeric_Units.MaxLength = 10;
            this.tb_numeric_Units.Name = "tb_numeric_Units";
            this.tb_numeric_Units.Size = new System.Drawing.Size(100, 20);
            this.tb_numeric_Units.TabIndex = 0;
            this.tb_numeric_Units.Leave += new System.EventHandler(this.tb_numeric_Units_Leave);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(56, 26);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(31, 13);
            this.label9.TabIndex = 24;
            this.label9.Text = "Units";
            // 
            // gb_test
            // 
            this.gb_test.Controls.Add(this.ckb_NoReport);
            this.gb_test.Controls.Add(this.nud_Volume);
            this.gb_test.Controls.Add(this.lbl_FeedBack);
            this.gb_test.Controls.Add(this.label16);
            this.gb_test.Controls.Add(this.tb_Note);
            this.gb_test.Controls.Add(this.label14);
            this.gb_test.Controls.Add(this.lbl_TestError);
            this.gb_test.Controls.Add(this.btn__SaveTest);
            this.gb_test.Controls.Add(this.ck_confidential);
            this.gb_test.Controls.Add(this.mcb_containers);
            this.gb_test.Controls.Add(this.label5);
            this.gb_test.Controls.Add(this.label4);
            this.gb_test.Controls.Add(this.tb_TestName);
            this.gb_test.Controls.Add(this.label2);
            this.gb_test.Controls.Add(this.label1);
            this.gb_test.Controls.Add(this.tb_TestCode);
            this.gb_test.Location = new System.Drawing.Point(27, 53);
            this.gb_test.Name = "gb_test";
            this.gb_test.Size = new System.Drawing.Size(949, 101);
            this.gb_test.TabIndex = 1;
            this.gb_test.TabStop = false;
            this.gb_test.Text = "Test Definition";
            this.gb_test.Leave += new System.EventHandler(this.GB_Test_Leave);
            // 
            // ckb_NoReport
            // 
            this.ckb_NoReport.AutoSize = true;
            this.ckb_NoReport.Location = new System.Drawing.Point(543, 31);
            this.ckb_NoReport.Name = "ckb_NoReport";
            this.ckb_NoReport.Size = new System.Drawing.Size(95, 17);
            this.ckb_NoReport.TabIndex = 19;
            this.ckb_NoReport.Text = "Non-Reporting";
            this.ckb_NoReport.UseVisualStyleBackColor = true;
            // 
            // nud_Volume
            // 
            this.nud_Volume.DecimalPlaces = 3;
            this.nud_Volume.Increment = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            this.nud_Volume.Location = new System.Drawing.Point(816, 30);
            this.nud_Volume.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.nud_Volume.Name = "nud_Volume";
            this.nud_Volume.Size = new System.Drawing.Size(70, 20);
            this.nud_Volume.TabIndex = 3;
            this.nud_Volume.Tag = "ts_volume";
            this.nud_Volume.Value = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            // 
            // lbl_FeedBack
            // 
            this.lbl_FeedBack.AutoSize = true;
            this.lbl_FeedBack.Location = new System.Drawing.Point(358, 13);
            this.lbl_FeedBack.Name = "lbl_FeedBack";
            this.lbl_FeedBack.Size = new System.Drawing.Size(41, 13);
            this.lbl_FeedBack.TabIndex = 18;
            this.lbl_FeedBack.Text = "label20";
            this.lbl_FeedBack.Visible = false;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(893, 32);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(34, 13);
            this.label16.TabIndex = 15;
            this.label16.Text = "(in ml)";
            // 
            // tb_Note
            // 
            this.tb_Note.Location = new System.Drawing.Point(433, 55);
            this.tb_Note.MaxLength = 255;
            this.tb_Note.Name = "tb_Note";
            this.tb_Note.Size = new System.Drawing.Size(401, 20);
            this.tb_Note.TabIndex = 5;
            this.tb_Note.Tag = "ts_note";
            this.tb_Note.TextChanged += new System.EventHandler(this._TestTextChanged);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(383, 59);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(48, 13);
            this.label14.TabIndex = 13;
            this.label14.Text = "OE Note";
            // 
            // lbl_TestError
            // 
            this.lbl_TestError.AutoSize = true;
            this.lbl_TestError.Location = new System.Drawing.Point(88, 13);
            this.lbl_TestError.Name = "lbl_TestError";
            this.lbl_TestError.Size = new System.Drawing.Size(41, 13);
            this.lbl_TestError.TabIndex = 13;
            this.lbl_TestError.Text = "label20";
            this.lbl_TestError.Visible = false;
            // 
            // btn__SaveTest
            // 
            this.btn__SaveTest.Location = new System.Drawing.Point(862, 72);
            this.btn__SaveTest.Name = "btn__SaveTest";
            this.btn__SaveTest.Size = new System.Drawing.Size(75, 23);
            this.btn__SaveTest.TabIndex = 7;
            this.btn__SaveTest.Text = "Save";
            this.btn__SaveTest.UseVisualStyleBackColor = true;
            this.btn__SaveTest.Visible = false;
            this.btn__SaveTest.Click += new System.EventHandler(this.SaveTest_Click);
            // 
            // ck_confidential
            // 
            this.ck_confidential.AutoSize = true;
            this.ck_confidential.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ck_confidential.Location = new System.Drawing.Point(48, 82);
            this.ck_confidential.Name = "ck_confidential";
            this.ck_confidential.Size = new System.Drawing.Size(81, 17);
            this.ck_confidential.TabIndex = 6;
            this.ck_confidential.TabStop = false;
            this.ck_confidential.Text = "Confidential";
            this.ck_confidential.UseVisualStyleBackColor = true;
            this.ck_confidential.CheckedChanged += new System.EventHandler(this.ck_confidential_CheckedChanged);
            // 
            // mcb_containers
            // 
            this.mcb_containers.AutoComplete = false;
            this.mcb_containers.AutoDropdown = false;
            this.mcb_containers.BackColorEven = System.Drawing.Color.White;
            this.mcb_containers.BackColorOdd = System.Drawing.Color.White;
            this.mcb_containers.ColumnNames = "";
            this.mcb_containers.ColumnWidthDefault = 75;
            this.mcb_containers.ColumnWidths = "";
            this.mcb_containers.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.mcb_containers.FormattingEnabled = true;
            this.mcb_containers.LinkedColumnIndex = 0;
            this.mcb_containers.LinkedTextBox = null;
            this.mcb_containers.Location = new System.Drawing.Point(115, 55);
            this.mcb_containers.Name = "mcb_containers";
            this.mcb_containers.Size = new System.Drawing.Size(251, 21);
            this.mcb_containers.TabIndex = 4;
            this.mcb_containers.Tag = "ts_primarycontainer";
            this.mcb_containers.TextChanged += new System.EventHandler(this._TestTextChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(20, 59);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(89, 13);
            this.label5.TabIndex = 12;
            this.label5.Text = "Primary Container";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(750, 32);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(66, 13);
            this.label4.TabIndex = 10;
            this.label4.Text = "Test Volume";
            // 
            // tb_TestName
            // 
            this.tb_TestName.Location = new System.Drawing.Point(230, 29);
            this.tb_TestName.MaxLength = 64;
            this.tb_TestName.Name = "tb_TestName";
            this.tb_TestName.Size = new System.Drawing.Size(294, 20);
            this.tb_TestName.TabIndex = 1;
            this.tb_TestName.Tag = "ts_name";
            this.tb_TestName.TextChanged += new System.EventHandler(this._TestTextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(162, 32);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(62, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "Test Name:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(20, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "Test Code";
            // 
            // tb_TestCode
            // 
            this.tb_TestCode.Location = new System.Drawing.Point(82, 29);
            this.tb_TestCode.MaxLength = 10;
            this.tb_TestCode.Name = "tb_TestCode";
            this.tb_TestCode.Size = new System.Drawing.Size(74, 20);
            this.tb_TestCode.TabIndex = 0;
            this.tb_TestCode.Tag = "ts_code";
            this.tb_TestCode.TextChanged += new System.EventHandler(this._TestTextChanged);
            this.tb_TestCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TestCode_KeyPress);
            this.tb_TestCode.Leave += new System.EventHandler(this.TestCode_Leave);
            this.tb_TestCode.Validating += new System.ComponentModel.CancelEventHandler(this.TestCode_Validating);
            // 
            // dgv_workstations
            // 
            this.dgv_workstations.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_workstations.Location = new System.Drawing.Point(936, 114);
            this.dgv_workstations.Name = "dgv_workstations";
            this.dgv_workstations.Size = new System.Drawing.Size(68, 52);
            this.dgv_workstations.TabIndex = 30;
            this.dgv_workstations.Tag = "1";
            // 
            // menuStrip1
            // 
            this.menuStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.menuStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.clearToolStripMenuItem,
            this.clearToolStripMenuItem1,
            this.helpToolStripMenuItem,
            this.helpF1ToolStripMenuItem,
            this.reflagRangesToolStripMenuItem,
            this.deleteTestToolStripMenuItem});
            this.menuStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(415, 24);
            this.menuStrip1.TabIndex = 16;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // clearToolStripMenuItem
            // 
            this.clearToolStripMenuItem.Name = "clearToolStripMenuItem";
            this.clearToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F10;
            this.clearToolStripMenuItem.Size = new System.Drawing.Size(72, 20);
            this.clearToolStripMenuItem.Text = "Save (F10)";
            this.clearToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.clearToolStripMenuItem.Click += new System.EventHandler(this.Save_Click);
            // 
            // clearToolStripMenuItem1
            // 
            this.clearToolStripMenuItem1.Name = "clearToolStripMenuItem1";
            this.clearToolStripMenuItem1.ShortcutKeys = System.Windows.Forms.Keys.F11;
            this.clearToolStripMenuItem1.Size = new System.Drawing.Size(75, 20);
            this.clearToolStripMenuItem1.Text = "Clear (F11)";
            this.clearToolStripMenuItem1.Click += new System.EventHandler(this.Clear_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.hL7FileToolStripMenuItem,
            this.cSVFileToolStripMenuItem,
            this.excelFileToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(55, 20);
            this.helpToolStripMenuItem.Text = "Import";
            // 
            // hL7FileToolStripMenuItem
            // 
            this.hL7FileToolStripMenuItem.Name = "hL7FileToolStripMenuItem";
            this.hL7FileToolStripMenuItem.Size = new System.Drawing.Size(121, 22);
            this.hL7FileToolStripMenuItem.Text = "HL-7 File";
            this.hL7FileToolStripMenuItem.Click += new System.EventHandler(this.hL7FileToolStripMenuItem_Click);
            // 
            // cSVFileToolStripMenuItem
            // 
            this.cSVFileToolStripMenuItem.Name = "cSVFileToolStripMenuItem";
            this.cSVFileToolStripMenuItem.Size = new System.Drawing.Size(121, 22);
            this.cSVFileToolStripMenuItem.Text = "CSV File";
            // 
            // excelFileToolStripMenuItem
            // 
            this.excelFileToolStripMenuItem.Name = "excelFileToolStripMenuItem";
            this.excelFileToolStripMenuItem.Size = new System.Drawing.Size(121, 22);
            this.excelFileToolStripMenuItem.Text = "Excel File";
            // 
            // helpF1ToolStripMenuItem
            // 
            this.helpF1ToolStripMenuItem.Name = "helpF1ToolStripMenuItem";
            this.helpF1ToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.helpF1ToolStripMenuItem.Size = new System.Drawing.Size(67, 20);
            this.helpF1ToolStripMenuItem.Text = "Help (F1)";
            this.helpF1ToolStripMenuItem.Click += new System.EventHandler(this.helpToolStripMenuItem_Click);
            // 
            // reflagRangesToolStripMenuItem
            // 
            this.reflagRangesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.reflagReferenceRangesToolStripMenuItem,
            this.createEMRCompendiumToolStripMenuItem,
            this.displayTestListToolStripMenuItem});
            this.reflagRangesToolStripMenuItem.Name = "reflagRangesToolStripMenuItem";
            this.reflagRangesToolStripMenuItem.Size = new System.Drawing.Size(58, 20);
            this.reflagRangesToolStripMenuItem.Text = "Utilities";
            // 
            // reflagReferenceRangesToolStripMenuItem
            // 
            this.reflagReferenceRangesToolStripMenuItem.Name = "reflagReferenceRangesToolStripMenuItem";
            this.reflagReferenceRangesToolStripMenuItem.Size = new System.Drawing.Size(212, 22);
            this.reflagReferenceRangesToolStripMenuItem.Text = "Reflag Reference Ranges";
            this.reflagReferenceRangesToolStripMenuItem.Click += new System.EventHandler(this.reflagRangesToolStripMenuItem_Click);
            // 
            // createEMRCompendiumToolStripMenuItem
            // 
            this.createEMRCompendiumToolStripMenuItem.Name = "createEMRCompendiumToolStripMenuItem";
            this.createEMRCompendiumToolStripMenuItem.Size = new System.Drawing.Size(212, 22);
            this.createEMRCompendiumToolStripMenuItem.Text = "Create EMR Compendium";
            this.createEMRCompendiumToolStripMenuItem.Click += new System.EventHandler(this.createEMRCompendiumToolStripMenuItem_Click);
            // 
            // displayTestListToolStripMenuItem
            // 
            this.displayTestListToolStripMenuItem.Name = "displayTestListToolStripMenuItem";
            this.displayTestListToolStripMenuItem.Size = new System.Drawing.Size(212, 22);
            this.displayTestListToolStripMenuItem.Text = "Display Test List";
            this.displayTestListToolStripMenuItem.Click += new System.EventHandler(this.displayTestListToolStripMenuItem_Click);
            // 
            // deleteTestToolStripMenuItem
            // 
            this.deleteTestToolStripMenuItem.Name = "deleteTestToolStripMenuItem";
            this.deleteTestToolStripMenuItem.Size = new System.Drawing.Size(76, 20);
            this.deleteTestToolStripMenuItem.Text = "Delete Test";
            this.deleteTestToolStripMenuItem.Click += new System.EventHandler(this.deleteTestToolStripMenuItem_Click);
            // 
            // TT
            // 
            this.TT.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label29.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(102)))), ((int)(((byte)(0)))));
            this.label29.Location = new System.Drawing.Point(20, 34);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(120, 16);
            this.label29.TabIndex = 31;
            this.label29.Text = "Test Definitions";
            // 
            // gb_Drugs
            // 
            this.gb_Drugs.Controls.Add(this.label30);
            this.gb_Drugs.Controls.Add(this.tb_Drugs_UpperLimit);
            this.gb_Drugs.Controls.Add(this.label33);
            this.gb_Drugs.Controls.Add(this.tb_Drug_CutOff);
            this.gb_Drugs.Controls.Add(this.label34);
            this.gb_Drugs.Controls.Add(this.tb_Drugs_DP);
            this.gb_Drugs.Controls.Add(this.label39);
            this.gb_Drugs.Controls.Add(this.tb_Drug_Units);
            this.gb_Drugs.Controls.Add(this.label40);
            this.gb_Drugs.Location = new System.Drawing.Point(27, 617);
            this.gb_Drugs.Name = "gb_Drugs";
            this.gb_Drugs.Size = new System.Drawing.Size(329, 32);
            this.gb_Drugs.TabIndex = 32;
            this.gb_Drugs.TabStop = false;
            this.gb_Drugs.Tag = "1";
            this.gb_Drugs.Text = "Drug Result";
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(16, 31);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(0, 13);
            this.label30.TabIndex = 31;
            this.label30.Visible = false;
            // 
            // tb_Drugs_UpperLimit
            // 
            this.tb_Drugs_UpperLimit.Location = new System.Drawing.Point(108, 78);
            this.tb_Drugs_UpperLimit.Name = "tb_Drugs_UpperLimit";
            this.tb_Drugs_UpperLimit.Size = new System.Drawing.Size(67, 20);
            this.tb_Drugs_UpperLimit.TabIndex = 3;
            this.tb_Drugs_UpperLimit.Validating += new System.ComponentModel.CancelEventHandler(this.UpperLimit_Validating);
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(42, 81);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(60, 13);
            this.label33.TabIndex = 30;
            this.label33.Text = "Upper Limit";
            // 
            // tb_Drug_CutOff
            // 
            this.tb_Drug_CutOff.Location = new System.Drawing.Point(108, 55);
            this.tb_Drug_CutOff.Name = "tb_Drug_CutOff";
            this.tb_Drug_CutOff.Size = new System.Drawing.Size(67, 20);
            this.tb_Drug_CutOff.TabIndex = 2;
            this.tb_Drug_CutOff.Validating += new System.ComponentModel.CancelEventHandler(this.CutOff_Validating);
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(65, 62);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(37, 13);
            this.label34.TabIndex = 28;
            this.label34.Text = "CutOff";
            // 
            // tb_Drugs_DP
            // 
            this.tb_Drugs_DP.Location = new System.Drawing.Point(108, 32);
            this.tb_Drugs_DP.MaxLength = 1;
            this.tb_Drugs_DP.Name = "tb_Drugs_DP";
            this.tb_Drugs_DP.Size = new System.Drawing.Size(42, 20);
            this.tb_Drugs_DP.TabIndex = 1;
            this.tb_Drugs_DP.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DP_KeyDown);
            this.tb_Drugs_DP.Validating += new System.ComponentModel.CancelEventHandler(this.tb_Drugs_DP_Validating);
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Location = new System.Drawing.Point(14, 35);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(85, 13);
            this.label39.TabIndex = 26;
            this.label39.Text = "Significant Digits";
            // 
            // tb_Drug_Units
            // 
            this.tb_Drug_Units.Location = new System.Drawing.Point(108, 10);
            this.tb_Drug_Units.Name = "tb_Drug_Units";
            this.tb_Drug_Units.Size = new System.Drawing.Size(100, 20);
            this.tb_Drug_Units.TabIndex = 0;
            this.tb_Drug_Units.Leave += new System.EventHandler(this.tb_numeric_Units_Leave);
            // 
            // label40
            // 
            this.label40.AutoSize = true;
            this.label40.Location = new System.Drawing.Point(56, 17);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(31, 13);
            this.label40.TabIndex = 24;
            this.label40.Text = "Units";
            // 
            // gb_Threshold
            // 
            this.gb_Threshold.Controls.Add(this.cb_Threshold_Class);
            this.gb_Threshold.Controls.Add(this.label41);
            this.gb_Threshold.Controls.Add(this.tb_Threshold_Units);
            this.gb_Threshold.Controls.Add(this.label3);
            this.gb_Threshold.Controls.Add(this.tb_Threshold);
            this.gb_Threshold.Controls.Add(this.label43);
            this.gb_Threshold.Location = new System.Drawing.Point(362, 617);
            this.gb_Threshold.Name = "gb_Threshold";
            this.gb_Threshold.Size = new System.Drawing.Size(260, 133);
            this.gb_Threshold.TabIndex = 33;
            this.gb_Threshold.TabStop = false;
            this.gb_Threshold.Tag = "1";
            this.gb_Threshold.Text = "Threshold Result";
            // 
            // cb_Threshold_Class
            // 
            this.cb_Threshold_Class.FormattingEnabled = true;
            this.cb_Threshold_Class.Location = new System.Drawing.Point(78, 71);
            this.cb_Threshold_Class.Name = "cb_Threshold_Class";
            this.cb_Threshold_Class.Size = new System.Drawing.Size(176, 21);
            this.cb_Threshold_Class.TabIndex = 32;
            this.cb_Threshold_Class.SelectedIndexChanged += new System.EventHandler(this.cb_Threshold_Class_SelectedIndexChanged);
            // 
            // label41
            // 
            this.label41.AutoSize = true;
            this.label41.Location = new System.Drawing.Point(10, 74);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(62, 13);
            this.label41.TabIndex = 31;
            this.label41.Text = "Drug Family";
            // 
            // tb_Threshold_Units
            // 
            this.tb_Threshold_Units.Location = new System.Drawing.Point(78, 45);
            this.tb_Threshold_Units.MaxLength = 10;
            this.tb_Threshold_Units.Name = "tb_Threshold_Units";
            this.tb_Threshold_Units.Size = new System.Drawing.Size(83, 20);
            this.tb_Threshold_Units.TabIndex = 30;
            this.tb_Threshold_Units.Validating += new System.ComponentModel.CancelEventHandler(this.tb_Threshold_Units_Validating);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(41, 48);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(31, 13);
            this.label3.TabIndex = 29;
            this.label3.Text = "Units";
            // 
            // tb_Threshold
            // 
            this.tb_Threshold.Location = new System.Drawing.Point(78, 19);
            this.tb_Threshold.Name = "tb_Threshold";
            this.tb_Threshold.Size = new System.Drawing.Size(83, 20);
            this.tb_Threshold.TabIndex = 2;
            this.tb_Threshold.KeyDown += new System.Windows.Forms.KeyEventHandler(this.range_KeyDown);
            this.tb_Threshold.Validating += new System.ComponentModel.CancelEventHandler(this.Threshold_Validating);
            // 
            // label43
            // 
            this.label43.AutoSize = true;
            this.label43.Location = new System.Drawing.Point(35, 26);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(37, 13);
            this.label43.TabIndex = 28;
            this.label43.Text = "CutOff";
            // 
            // btn_UpdateResult
            // 
            this.btn_UpdateResult.Location = new System.Drawing.Point(840, 286);
            this.btn_UpdateResult.Name = "btn_UpdateResult";
            this.btn_UpdateResult.Size = new System.Drawing.Size(75, 23);
            this.btn_UpdateResult.TabIndex = 34;
            this.btn_UpdateResult.Text = "Update";
            this.btn_UpdateResult.UseVisualStyleBackColor = true;
            this.btn_UpdateResult.Click += new System.EventHandler(this.btn_UpdateResult_Click);
            // 
            // gb_Alpha
            // 
            this.gb_Alpha.Controls.Add(this.tb_AlphaRange);
            this.gb_Alpha.Controls.Add(this.label46);
            this.gb_Alpha.Controls.Add(this.tb_AlphaUnits);
            this.gb_Alpha.Controls.Add(this.label45);
            this.gb_Alpha.Location = new System.Drawing.Point(362, 814);
            this.gb_Alpha.Name = "gb_Alpha";
            this.gb_Alpha.Size = new System.Drawing.Size(260, 75);
            this.gb_Alpha.TabIndex = 35;
            this.gb_Alpha.TabStop = false;
            this.gb_Alpha.Tag = "1";
            this.gb_Alpha.Text = "Alpha Results";
            // 
            // tb_AlphaRange
            // 
            this.tb_AlphaRange.Location = new System.Drawing.Point(52, 48);
            this.tb_AlphaRange.MaxLength = 30;
            this.tb_AlphaRange.Name = "tb_AlphaRange";
            this.tb_AlphaRange.Size = new System.Drawing.Size(190, 20);
            this.tb_AlphaRange.TabIndex = 3;
            this.tb_AlphaRange.Leave += new System.EventHandler(this.tb_AlphaRange_Leave);
            // 
            // label46
            // 
            this.label46.AutoSize = true;
            this.label46.Location = new System.Drawing.Point(8, 51);
            this.label46.Name = "label46";
            this.label46.Size = new System.Drawing.Size(39, 13);
            this.label46.TabIndex = 2;
            this.label46.Text = "Range";
            // 
            // tb_AlphaUnits
            // 
            this.tb_AlphaUnits.Location = new System.Drawing.Point(52, 22);
            this.tb_AlphaUnits.MaxLength = 10;
            this.tb_AlphaUnits.Name = "tb_AlphaUnits";
            this.tb_AlphaUnits.Size = new System.Drawing.Size(100, 20);
            this.tb_AlphaUnits.TabIndex = 1;
            this.tb_AlphaUnits.Leave += new System.EventHandler(this.tb_numeric_Units_Leave);
            // 
            // label45
            // 
            this.label45.AutoSize = true;
            this.label45.Location = new System.Drawing.Point(16, 25);
            this.label45.Name = "label45";
            this.label45.Size = new System.Drawing.Size(31, 13);
            this.label45.TabIndex = 0;
            this.label45.Text = "Units";
            // 
            // cProcedures
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gb_Alpha);
            this.Controls.Add(this.dgv_Alpha);
            this.Controls.Add(this.btn_UpdateResult);
            this.Controls.Add(this.gb_Threshold);
            this.Controls.Add(this.gb_Drugs);
            this.Controls.Add(this.label29);
            this.Controls.Add(this.btn_AddResult);
            this.Controls.Add(this.gb_Calculation);
            this.Controls.Add(this.gb_DGVAlpha);
            this.Controls.Add(this.gb_DGVDelta);
            this.Controls.Add(this.gb_DGVRefRng);
            this.Controls.Add(this.gb_DGVResult);
            this.Controls.Add(this.gb_Calculated);
            this.Controls.Add(this.gb_Deltarange);
            this.Controls.Add(this.gb_AlphaResult);
            this.Controls.Add(this.gb_refrange);
            this.Controls.Add(this.gb_result);
            this.Controls.Add(this.gb_numeric);
            this.Controls.Add(this.gb_test);
            this.Controls.Add(this.dgv_workstations);
            this.Controls.Add(this.menuStrip1);
            this.Name = "cProcedures";
            this.Size = new System.Drawing.Size(1024, 892);
            this.gb_DGVAlpha.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fg_Alpha)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_Alpha)).EndInit();
            this.gb_DGVDelta.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fg_DeltaRng)).EndInit();
            this.gb_Calculation.ResumeLayout(false);
            this.gb_DGVRefRng.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fg_RefRange)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_RefRange)).EndInit();
            this.gb_DGVResult.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fg_Results)).EndInit();
            this.gb_Calculated.ResumeLayout(false);
            this.gb_Calculated.PerformLayout();
            this.gb_Deltarange.ResumeLayout(false);
            this.gb_Deltarange.PerformLayout();
            this.gb_NoResult.ResumeLayout(false);
            this.gb_NoResult.PerformLayout();
            this.gb_AlphaResult.ResumeLayout(false);
            this.gb_AlphaResult.PerformLayout();
            this.gb_refrange.ResumeLayout(false);
            this.gb_refrange.PerformLayout();
            this.gb_result.ResumeLayout(false);
            this.gb_result.PerformLayout();
            this.gb_numeric.ResumeLayout(false);
            this.gb_numeric.PerformLayout();
            this.gb_test.ResumeLayout(false);
            this.gb_test.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nud_Volume)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_workstations)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.gb_Drugs.ResumeLayout(false);
            this.gb_Drugs.PerformLayout();
            this.gb_Threshold.ResumeLayout(false);
            this.gb_Threshold.PerformLayout();
            this.gb_Alpha.ResumeLayout(false);
            this.gb_Alpha.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
