namespace xLab
{
    partial class cInstSetup
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.gb_Instrument = new System.Windows.Forms.GroupBox();
            this.gb_Sequence = new System.Windows.Forms.GroupBox();
            this.tb_CurrentSeq = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.ckb_AllowWrap = new System.Windows.Forms.CheckBox();
            this.tb_SeqMax = new System.Windows.Forms.TextBox();
            this.tb_SeqStart = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.cb_Download = new System.Windows.Forms.ComboBox();
            this.gb_Unmatched = new System.Windows.Forms.GroupBox();
            this.rb_SaveUnmatched = new System.Windows.Forms.RadioButton();
            this.rb_Ignoreunmatched = new System.Windows.Forms.RadioButton();
            this.cb_LogUnmatched = new System.Windows.Forms.CheckBox();
            this.ckb_RunBased = new System.Windows.Forms.CheckBox();
            this.lbl_AttributesSaved = new System.Windows.Forms.Label();
            this.cb_LogUnknownITC = new System.Windows.Forms.CheckBox();
            this.cb_SaveExtraResults = new System.Windows.Forms.CheckBox();
            this.cb_AllowExtraResults = new System.Windows.Forms.CheckBox();
            this.cb_UseUnits = new System.Windows.Forms.CheckBox();
            this.cb_UseRefRng = new System.Windows.Forms.CheckBox();
            this.btn_TestCodes = new System.Windows.Forms.Button();
            this.btn_Update = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.cb_ReferenceBy = new System.Windows.Forms.ComboBox();
            this.tb_Name = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.fg_Results = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.fg_Tests = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpF1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.err = new System.Windows.Forms.ErrorProvider(this.components);
            this.label5 = new System.Windows.Forms.Label();
            this.gb_Tests = new System.Windows.Forms.GroupBox();
            this.fg_Instruments = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.gb_ResultList = new System.Windows.Forms.GroupBox();
            this.btn_SelectAll = new System.Windows.Forms.Button();
            this.btn_removeInst = new System.Windows.Forms.Button();
            this.rb_UseResCode = new System.Windows.Forms.RadioButton();
            this.rb_UseResName = new System.Windows.Forms.RadioButton();
            this.rb_ManualEntry = new System.Windows.Forms.RadioButton();
            this.gb_Instrument.SuspendLayout();
            this.gb_Sequence.SuspendLayout();
            this.gb_Unmatched.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Results)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Tests)).BeginInit();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.err)).BeginInit();
            this.gb_Tests.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Instruments)).BeginInit();
            this.gb_ResultList.SuspendLayout();
            this.SuspendLayout();
            // 
            // gb_Instrument
            // 
            this.gb_Instrument.Controls.Add(this.gb_Sequence);
            this.gb_Instrument.Controls.Add(this.label1);
            this.gb_Instrument.Controls.Add(this.cb_Download);
            this.gb_Instrument.Controls.Add(this.gb_Unmatched);
            this.gb_Instrument.Controls.Add(this.ckb_RunBased);
            this.gb_Instrument.Controls.Add(this.lbl_AttributesSaved);
            this.gb_Instrument.Controls.Add(this.cb_LogUnknownITC);
            this.gb_Instrument.Controls.Add(this.cb_SaveExtraResults);
            this.gb_Instrument.Controls.Add(this.cb_AllowExtraResults);
            this.gb_Instrument.Controls.Add(this.cb_UseUnits);
            this.gb_Instrument.Controls.Add(this.cb_UseRefRng);
            this.gb_Instrument.Controls.Add(this.btn_TestCodes);
            this.gb_Instrument.Controls.Add(this.btn_Update);
            this.gb_Instrument.Controls.Add(this.label4);
            this.gb_Instrument.Controls.Add(this.cb_ReferenceBy);
            this.gb_Instrument.Controls.Add(this.tb_Name);
            this.gb_Instrument.Controls.Add(this.label2);
            this.gb_Instrument.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gb_Instrument.Location = new System.Drawing.Point(323, 94);
            this.gb_Instrument.Name = "gb_Instrument";
            this.gb_Instrument.Size = new System.Drawing.Size(682, 550);
            this.gb_Instrument.TabIndex = 95;
            this.gb_Instrument.TabStop = false;
            this.gb_Instrument.Text = "Instrument";
            // 
            // gb_Sequence
            // 
            this.gb_Sequence.Controls.Add(this.tb_CurrentSeq);
            this.gb_Sequence.Controls.Add(this.label7);
            this.gb_Sequence.Controls.Add(this.ckb_AllowWrap);
            this.gb_Sequence.Controls.Add(this.tb_SeqMax);
            this.gb_Sequence.Controls.Add(this.tb_SeqStart);
            this.gb_Sequence.Controls.Add(this.label6);
            this.gb_Sequence.Controls.Add(this.label3);
            this.gb_Sequence.Location = new System.Drawing.Point(8, 93);
            this.gb_Sequence.Name = "gb_Sequence";
            this.gb_Sequence.Size = new System.Drawing.Size(339, 127);
            this.gb_Sequence.TabIndex = 118;
            this.gb_Sequence.TabStop = false;
            // 
            // tb_CurrentSeq
            // 
            this.tb_CurrentSeq.Location = new System.Drawing.Point(153, 71);
            this.tb_CurrentSeq.Name = "tb_CurrentSeq";
            this.tb_CurrentSeq.Size = new System.Drawing.Size(100, 21);
            this.tb_CurrentSeq.TabIndex = 119;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(4, 74);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(136, 13);
            this.label7.TabIndex = 118;
            this.label7.Text = "Current Sequence #";
            // 
            // ckb_AllowWrap
            // 
            this.ckb_AllowWrap.AutoSize = true;
            this.ckb_AllowWrap.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ckb_AllowWrap.Checked = true;
            this.ckb_AllowWrap.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckb_AllowWrap.Location = new System.Drawing.Point(18, 104);
            this.ckb_AllowWrap.Name = "ckb_AllowWrap";
            this.ckb_AllowWrap.Size = new System.Drawing.Size(150, 17);
            this.ckb_AllowWrap.TabIndex = 117;
            this.ckb_AllowWrap.Text = "Allow Wrap Around";
            this.ckb_AllowWrap.UseVisualStyleBackColor = true;
            // 
            // tb_SeqMax
            // 
            this.tb_SeqMax.Location = new System.Drawing.Point(153, 44);
            this.tb_SeqMax.Name = "tb_SeqMax";
            this.tb_SeqMax.Size = new System.Drawing.Size(100, 21);
            this.tb_SeqMax.TabIndex = 116;
            // 
            // tb_SeqStart
            // 
            this.tb_SeqStart.Location = new System.Drawing.Point(153, 17);
            this.tb_SeqStart.Name = "tb_SeqStart";
            this.tb_SeqStart.Size = new System.Drawing.Size(100, 21);
            this.tb_SeqStart.TabIndex = 115;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(27, 47);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(113, 13);
            this.label6.TabIndex = 114;
            this.label6.Text = "Max Sequence #";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(1, 20);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(139, 13);
            this.label3.TabIndex = 113;
            this.label3.Text = "Starting Sequence #";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 317);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(106, 13);
            this.label1.TabIndex = 112;
            this.label1.Text = "Download Type";
            // 
            // cb_Download
            // 
            this.cb_Download.FormattingEnabled = true;
            this.cb_Download.Location = new System.Drawing.Point(121, 314);
            this.cb_Download.Name = "cb_Download";
            this.cb_Download.Size = new System.Drawing.Size(199, 21);
            this.cb_Download.TabIndex = 111;
            this.cb_Download.SelectedIndexChanged += new System.EventHandler(this._CheckedChanged);
            // 
            // gb_Unmatched
            // 
            this.gb_Unmatched.Controls.Add(this.rb_SaveUnmatched);
            this.gb_Unmatched.Controls.Add(this.rb_Ignoreunmatched);
            this.gb_Unmatched.Controls.Add(this.cb_LogUnmatched);
            this.gb_Unmatched.Location = new System.Drawing.Point(365, 127);
            this.gb_Unmatched.Name = "gb_Unmatched";
            this.gb_Unmatched.Size = new System.Drawing.Size(276, 224);
            this.gb_Unmatched.TabIndex = 110;
            this.gb_Unmatched.TabStop = false;
            this.gb_Unmatched.Text = "Unmatched Samples";
            // 
            // rb_SaveUnmatched
            // 
            this.rb_SaveUnmatched.AutoSize = true;
            this.rb_SaveUnmatched.Location = new System.Drawing.Point(17, 20);
            this.rb_SaveUnmatched.Name = "rb_SaveUnmatched";
            this.rb_SaveUnmatched.Size = new System.Drawing.Size(193, 17);
            this.rb_SaveUnmatched.TabIndex = 108;
            this.rb_SaveUnmatched.TabStop = true;
            this.rb_SaveUnmatched.Text = "Save Unmatched Samples";
            this.rb_SaveUnmatched.UseVisualStyleBackColor = true;
            this.rb_SaveUnmatched.CheckedChanged += new System.EventHandler(this._CheckedChanged);
            // 
            // rb_Ignoreunmatched
            // 
            this.rb_Ignoreunmatched.AutoSize = true;
            this.rb_Ignoreunmatched.Location = new System.Drawing.Point(17, 43);
            this.rb_Ignoreunmatched.Name = "rb_Ignoreunmatched";
            this.rb_Ignoreunmatched.Size = new System.Drawing.Size(205, 17);
            this.rb_Ignoreunmatched.TabIndex = 109;
            this.rb_Ignoreunmatched.TabStop = true;
            this.rb_Ignoreunmatched.Text = "Ingore Unmatched Samples";
            this.rb_Ignoreunmatched.UseVisualStyleBackColor = true;
            this.rb_Ignoreunmatched.CheckedChanged += new System.EventHandler(this._CheckedChanged);
            // 
            // cb_LogUnmatched
            // 
            this.cb_LogUnmatched.AutoSize = true;
            this.cb_LogUnmatched.Location = new System.Drawing.Point(17, 78);
            this.cb_LogUnmatched.Name = "cb_LogUnmatched";
            this.cb_LogUnmatched.Size = new System.Drawing.Size(185, 17);
            this.cb_LogUnmatched.TabIndex = 99;
            this.cb_LogUnmatched.Text = "Log Unmatched Samples";
            this.cb_LogUnmatched.UseVisualStyleBackColor = true;
            this.cb_LogUnmatched.CheckedChanged += new System.EventHandler(this._CheckedChanged);
            // 
            // ckb_RunBased
            // 
            this.ckb_RunBased.AutoSize = true;
            this.ckb_RunBased.Location = new System.Drawing.Point(338, 60);
            this.ckb_RunBased.Name = "ckb_RunBased";
            this.ckb_RunBased.Size = new System.Drawing.Size(177, 17);
            this.ckb_RunBased.TabIndex = 107;
            this.ckb_RunBased.Text = "Run Based Instrument?";
            this.ckb_RunBased.UseVisualStyleBackColor = true;
            this.ckb_RunBased.CheckedChanged += new System.EventHandler(this._CheckedChanged);
            // 
            // lbl_AttributesSaved
            // 
            this.lbl_AttributesSaved.AutoSize = true;
            this.lbl_AttributesSaved.Location = new System.Drawing.Point(570, 28);
            this.lbl_AttributesSaved.Name = "lbl_AttributesSaved";
            this.lbl_AttributesSaved.Size = new System.Drawing.Size(51, 13);
            this.lbl_AttributesSaved.TabIndex = 105;
            this.lbl_AttributesSaved.Text = "Saved!";
            // 
            // cb_LogUnknownITC
            // 
            this.cb_LogUnknownITC.AutoSize = true;
            this.cb_LogUnknownITC.Location = new System.Drawing.Point(38, 289);
            this.cb_LogUnknownITC.Name = "cb_LogUnknownITC";
            this.cb_LogUnknownITC.Size = new System.Drawing.Size(154, 17);
            this.cb_LogUnknownITC.TabIndex = 104;
            this.cb_LogUnknownITC.Text = "Log unknown Codes";
            this.cb_LogUnknownITC.UseVisualStyleBackColor = true;
            this.cb_LogUnknownITC.CheckedChanged += new System.EventHandler(this._CheckedChanged);
            // 
            // cb_SaveExtraResults
            // 
            this.cb_SaveExtraResults.AutoSize = true;
            this.cb_SaveExtraResults.Location = new System.Drawing.Point(38, 266);
            this.cb_SaveExtraResults.Name = "cb_SaveExtraResults";
            this.cb_SaveExtraResults.Size = new System.Drawing.Size(148, 17);
            this.cb_SaveExtraResults.TabIndex = 103;
            this.cb_SaveExtraResults.Text = "Save Extra Results";
            this.cb_SaveExtraResults.UseVisualStyleBackColor = true;
            this.cb_SaveExtraResults.CheckedChanged += new System.EventHandler(this._CheckedChanged);
            // 
            // cb_AllowExtraResults
            // 
            this.cb_AllowExtraResults.AutoSize = true;
            this.cb_AllowExtraResults.Location = new System.Drawing.Point(38, 243);
            this.cb_AllowExtraResults.Name = "cb_AllowExtraResults";
            this.cb_AllowExtraResults.Size = new System.Drawing.Size(151, 17);
            this.cb_AllowExtraResults.TabIndex = 102;
            this.cb_AllowExtraResults.Text = "Allow Extra Results";
            this.cb_AllowExtraResults.UseVisualStyleBackColor = true;
            this.cb_AllowExtraResults.CheckedChanged += new System.EventHandler(this._CheckedChanged);
            // 
            // cb_UseUnits
            // 
            this.cb_UseUnits.AutoSize = true;
            this.cb_UseUnits.Location = new System.Drawing.Point(12, 382);
            this.cb_UseUnits.Name = "cb_UseUnits";
            this.cb_UseUnits.Size = new System.Drawing.Size(164, 17);
            this.cb_UseUnits.TabIndex = 101;
            this.cb_UseUnits.Text = "Use Instrument Units";
            this.cb_UseUnits.UseVisualStyleBackColor = true;
            this.cb_UseUnits.CheckedChanged += new System.EventHandler(this._CheckedChanged);
            // 
            // cb_UseRefRng
            // 
            this.cb_UseRefRng.AutoSize = true;
            this.cb_UseRefRng.Location = new System.Drawing.Point(12, 359);
            this.cb_UseRefRng.Name = "cb_UseRefRng";
            this.cb_UseRefRng.Size = new System.Drawing.Size(301, 17);
            this.cb_UseRefRng.TabIndex = 100;
            this.cb_UseRefRng.Text = "Use Instrument Reference Range and Flag";
            this.cb_UseRefRng.UseVisualStyleBackColor = true;
            this.cb_UseRefRng.CheckedChanged += new System.EventHandler(this._CheckedChanged);
            // 
            // btn_TestCodes
            // 
            this.btn_TestCodes.Location = new System.Drawing.Point(12, 447);
            this.btn_TestCodes.Name = "btn_TestCodes";
            this.btn_TestCodes.Size = new System.Drawing.Size(110, 23);
            this.btn_TestCodes.TabIndex = 96;
            this.btn_TestCodes.Text = "Test Codes";
            this.btn_TestCodes.UseVisualStyleBackColor = true;
            this.btn_TestCodes.Click += new System.EventHandler(this.btn_TestCodes_Click);
            // 
            // btn_Update
            // 
            this.btn_Update.Enabled = false;
            this.btn_Update.Location = new System.Drawing.Point(566, 447);
            this.btn_Update.Name = "btn_Update";
            this.btn_Update.Size = new System.Drawing.Size(75, 23);
            this.btn_Update.TabIndex = 95;
            this.btn_Update.Text = "Update";
            this.btn_Update.UseVisualStyleBackColor = true;
            this.btn_Update.Click += new System.EventHandler(this.btn_Update_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(9, 59);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(101, 13);
            this.label4.TabIndex = 92;
            this.label4.Text = "Cup Reference";
            // 
            // cb_ReferenceBy
            // 
            this.cb_ReferenceBy.FormattingEnabled = true;
            this.cb_ReferenceBy.Location = new System.Drawing.Point(116, 56);
            this.cb_ReferenceBy.Name = "cb_ReferenceBy";
            this.cb_ReferenceBy.Size = new System.Drawing.Size(145, 21);
            this.cb_ReferenceBy.TabIndex = 91;
            this.cb_ReferenceBy.SelectedIndexChanged += new System.EventHandler(this.cb_ReferenceBy_SelectedIndexChanged);
            // 
            // tb_Name
            // 
            this.tb_Name.Enabled = false;
            this.tb_Name.Location = new System.Drawing.Point(63, 20);
            this.tb_Name.Name = "tb_Name";
            this.tb_Name.Size = new System.Drawing.Size(228, 21);
            this.tb_Name.TabIndex = 85;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(4, 23);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(48, 13);
            this.label2.TabIndex = 79;
            this.label2.Text = "Name:";
            // 
            // fg_Results
            // 
            this.fg_Results.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_Results.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fg_Results.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.fg_Results.Location = new System.Drawing.Point(6, 98);
            this.fg_Results.Name = "fg_Results";
            this.fg_Results.Rows.DefaultSize = 19;
            this.fg_Results.Size = new System.Drawing.Size(451, 509);
            this.fg_Results.TabIndex = 94;
            // 
            // fg_Tests
            // 
            this.fg_Tests.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_Tests.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fg_Tests.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.fg_Tests.Location = new System.Drawing.Point(18, 19);
            this.fg_Tests.Name = "fg_Tests";
            this.fg_Tests.Rows.DefaultSize = 19;
            this.fg_Tests.Size = new System.Drawing.Size(454, 255);
            this.fg_Tests.TabIndex = 93;
            this.fg_Tests.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.fg_Tests_AfterEdit);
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
            this.menuStrip1.Size = new System.Drawing.Size(226, 24);
            this.menuStrip1.TabIndex = 91;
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
            // 
            // helpF1ToolStripMenuItem
            // 
            this.helpF1ToolStripMenuItem.Name = "helpF1ToolStripMenuItem";
            this.helpF1ToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.helpF1ToolStripMenuItem.Size = new System.Drawing.Size(67, 20);
            this.helpF1ToolStripMenuItem.Text = "Help (F1)";
            this.helpF1ToolStripMenuItem.Click += new System.EventHandler(this.helpF1ToolStripMenuItem_Click);
            // 
            // err
            // 
            this.err.ContainerControl = this;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.Color.FromArgb(255, 102, 0);
            this.label5.Location = new System.Drawing.Point(26, 43);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(136, 16);
            this.label5.TabIndex = 96;
            this.label5.Text = "Instrument Setup";
            // 
            // gb_Tests
            // 
            this.gb_Tests.Controls.Add(this.fg_Tests);
            this.gb_Tests.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gb_Tests.Location = new System.Drawing.Point(27, 383);
            this.gb_Tests.Name = "gb_Tests";
            this.gb_Tests.Size = new System.Drawing.Size(290, 309);
            this.gb_Tests.TabIndex = 97;
            this.gb_Tests.TabStop = false;
            this.gb_Tests.Text = "Test Codes for this Instrument";
            // 
            // fg_Instruments
            // 
            this.fg_Instruments.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_Instruments.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.fg_Instruments.Location = new System.Drawing.Point(27, 94);
            this.fg_Instruments.Name = "fg_Instruments";
            this.fg_Instruments.Rows.DefaultSize = 19;
            this.fg_Instruments.Size = new System.Drawing.Size(277, 270);
            this.fg_Instruments.TabIndex = 98;
            // 
            // gb_ResultList
            // 
            this.gb_ResultList.Controls.Add(this.rb_ManualEntry);
            this.gb_ResultList.Controls.Add(this.rb_UseResName);
            this.gb_ResultList.Controls.Add(this.rb_UseResCode);
            this.gb_ResultList.Controls.Add(this.btn_SelectAll);
            this.gb_ResultList.Controls.Add(this.fg_Results);
            this.gb_ResultList.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gb_ResultList.Location = new System.Drawing.Point(559, 43);
            this.gb_ResultList.Name = "gb_ResultList";
            this.gb_ResultList.Size = new System.Drawing.Size(440, 664);
            this.gb_ResultList.TabIndex = 99;
            this.gb_ResultList.TabStop = false;
            this.gb_ResultList.Text = "Instrument Result Codes";
            // 
            // btn_SelectAll
            // 
            this.btn_SelectAll.Location = new System.Drawing.Point(6, 69);
            this.btn_SelectAll.Name = "btn_SelectAll";
            this.btn_SelectAll.Size = new System.Drawing.Size(91, 23);
            this.btn_SelectAll.TabIndex = 95;
            this.btn_SelectAll.Text = "Select All";
            this.btn_SelectAll.UseVisualStyleBackColor = true;
            this.btn_SelectAll.Click += new System.EventHandler(this.btn_SelectAll_Click);
            // 
            // btn_removeInst
            // 
            this.btn_removeInst.Location = new System.Drawing.Point(574, 65);
            this.btn_removeInst.Name = "btn_removeInst";
            this.btn_removeInst.Size = new System.Drawing.Size(193, 23);
            this.btn_removeInst.TabIndex = 119;
            this.btn_removeInst.Text = "Remove";
            this.btn_removeInst.UseVisualStyleBackColor = true;
            this.btn_removeInst.Visible = false;
            this.btn_removeInst.Click += new System.EventHandler(this.btn_removeInst_Click);
            // 
            // rb_UseResCode
            // 
            this.rb_UseResCode.AutoSize = true;
            this.rb_UseResCode.Location = new System.Drawing.Point(246, 25);
            this.rb_UseResCode.Name = "rb_UseResCode";
            this.rb_UseResCode.Size = new System.Drawing.Size(129, 17);
            this.rb_UseResCode.TabIndex = 97;
            this.rb_UseResCode.TabStop = true;
            this.rb_UseResCode.Text = "Use Result Code";
            this.rb_UseResCode.UseVisualStyleBackColor = true;
            this.rb_UseResCode.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
            // 
            // rb_UseResName
            // 
            this.rb_UseResName.AutoSize = true;
            this.rb_UseResName.Location = new System.Drawing.Point(246, 48);
            this.rb_UseResName.Name = "rb_UseResName";
            this.rb_UseResName.Size = new System.Drawing.Size(134, 17);
            this.rb_UseResName.TabIndex = 98;
            this.rb_UseResName.TabStop = true;
            this.rb_UseResName.Text = "Use Result Name";
            this.rb_UseResName.UseVisualStyleBackColor = true;
            this.rb_UseResName.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
            // 
            // rb_ManualEntry
            // 
            this.rb_ManualEntry.AutoSize = true;
            this.rb_ManualEntry.Location = new System.Drawing.Point(246, 69);
            this.rb_ManualEntry.Name = "rb_ManualEntry";
            this.rb_ManualEntry.Size = new System.Drawing.Size(110, 17);
            this.rb_ManualEntry.TabIndex = 99;
            this.rb_ManualEntry.TabStop = true;
            this.rb_ManualEntry.Text = "Manual Entry";
            this.rb_ManualEntry.UseVisualStyleBackColor = true;
            // 
            // cInstSetup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btn_removeInst);
            this.Controls.Add(this.gb_ResultList);
            this.Controls.Add(this.fg_Instruments);
            this.Controls.Add(this.gb_Tests);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.gb_Instrument);
            this.Controls.Add(this.menuStrip1);
            this.Name = "cInstSetup";
            this.Size = new System.Drawing.Size(1024, 710);
            this.gb_Instrument.ResumeLayout(false);
            this.gb_Instrument.PerformLayout();
            this.gb_Sequence.ResumeLayout(false);
            this.gb_Sequence.PerformLayout();
            this.gb_Unmatched.ResumeLayout(false);
            this.gb_Unmatched.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Results)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Tests)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.err)).EndInit();
            this.gb_Tests.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fg_Instruments)).EndInit();
            this.gb_ResultList.ResumeLayout(false);
            this.gb_ResultList.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox gb_Instrument;
        private System.Windows.Forms.TextBox tb_Name;
        private System.Windows.Forms.Label label2;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_Results;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_Tests;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearToolStripMenuItem;
        private System.Windows.Forms.ErrorProvider err;
        private System.Windows.Forms.ComboBox cb_ReferenceBy;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ToolStripMenuItem helpF1ToolStripMenuItem;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.GroupBox gb_Tests;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_Instruments;
        private System.Windows.Forms.GroupBox gb_ResultList;
        private System.Windows.Forms.Button btn_SelectAll;
        private System.Windows.Forms.CheckBox cb_LogUnknownITC;
        private System.Windows.Forms.CheckBox cb_SaveExtraResults;
        private System.Windows.Forms.CheckBox cb_AllowExtraResults;
        private System.Windows.Forms.CheckBox cb_UseUnits;
        private System.Windows.Forms.CheckBox cb_UseRefRng;
        private System.Windows.Forms.CheckBox cb_LogUnmatched;
        private System.Windows.Forms.Button btn_TestCodes;
        private System.Windows.Forms.Button btn_Update;
        private System.Windows.Forms.Label lbl_AttributesSaved;
        private System.Windows.Forms.CheckBox ckb_RunBased;
        private System.Windows.Forms.RadioButton rb_Ignoreunmatched;
        private System.Windows.Forms.RadioButton rb_SaveUnmatched;
        private System.Windows.Forms.GroupBox gb_Unmatched;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cb_Download;
        private System.Windows.Forms.GroupBox gb_Sequence;
        private System.Windows.Forms.CheckBox ckb_AllowWrap;
        private System.Windows.Forms.TextBox tb_SeqMax;
        private System.Windows.Forms.TextBox tb_SeqStart;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tb_CurrentSeq;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button btn_removeInst;
        private System.Windows.Forms.RadioButton rb_UseResCode;
        private System.Windows.Forms.RadioButton rb_ManualEntry;
        private System.Windows.Forms.RadioButton rb_UseResName;
    }
}
