namespace xLab.ScreenControls
{
	partial class cExportMaint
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

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(cExportMaint));
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.OutputToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.excelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.commaSeparatedFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.lbl_Facilities = new System.Windows.Forms.Label();
			this.gcb_Facilities = new xWidgets.GenericComboBoxEx();
			this.label1 = new System.Windows.Forms.Label();
			this.gcb_Map = new xWidgets.GenericComboBoxEx();
			this.c1DockingTab1 = new C1.Win.C1Command.C1DockingTab();
			this.c1TabPage_Query = new C1.Win.C1Command.C1DockingTabPage();
			this.c1TabPage_Where = new C1.Win.C1Command.C1DockingTabPage();
			this.c1TabPage_OrderBy = new C1.Win.C1Command.C1DockingTabPage();
			this.c1TabPage_Dictionary = new C1.Win.C1Command.C1DockingTabPage();
			this.rtb_Query = new System.Windows.Forms.RichTextBox();
			this.rtb_Where = new System.Windows.Forms.RichTextBox();
			this.rtb_OrderBy = new System.Windows.Forms.RichTextBox();
			this.fg_Dictionary = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.tb_Key = new System.Windows.Forms.TextBox();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.gb_Translate = new System.Windows.Forms.GroupBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.textBox2 = new System.Windows.Forms.TextBox();
			this.comboBox2 = new System.Windows.Forms.ComboBox();
			this.textBox3 = new System.Windows.Forms.TextBox();
			this.gb_ConvertToAge = new System.Windows.Forms.GroupBox();
			this.textBox5 = new System.Windows.Forms.TextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.gb_ConvertDate = new System.Windows.Forms.GroupBox();
			this.textBox4 = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.comboBox3 = new System.Windows.Forms.ComboBox();
			this.label8 = new System.Windows.Forms.Label();
			this.gb_Default = new System.Windows.Forms.GroupBox();
			this.label10 = new System.Windows.Forms.Label();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.label11 = new System.Windows.Forms.Label();
			this.textBox6 = new System.Windows.Forms.TextBox();
			this.btn_KeySave = new System.Windows.Forms.Button();
			this.fg_Parameters = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.btn_AddNewParam = new System.Windows.Forms.Button();
			this.gb_NewParameter = new System.Windows.Forms.GroupBox();
			this.label12 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.tb_ParameterName = new System.Windows.Forms.TextBox();
			this.cb_ParameterType = new System.Windows.Forms.ComboBox();
			this.btn_AddParameter = new System.Windows.Forms.Button();
			this.btn_CancelAddParameter = new System.Windows.Forms.Button();
			this.menuStrip1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.c1DockingTab1)).BeginInit();
			this.c1DockingTab1.SuspendLayout();
			this.c1TabPage_Query.SuspendLayout();
			this.c1TabPage_Where.SuspendLayout();
			this.c1TabPage_OrderBy.SuspendLayout();
			this.c1TabPage_Dictionary.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.fg_Dictionary)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.gb_Translate.SuspendLayout();
			this.gb_ConvertToAge.SuspendLayout();
			this.gb_ConvertDate.SuspendLayout();
			this.gb_Default.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.fg_Parameters)).BeginInit();
			this.gb_NewParameter.SuspendLayout();
			this.SuspendLayout();
			// 
			// menuStrip1
			// 
			this.menuStrip1.Dock = System.Windows.Forms.DockStyle.None;
			this.menuStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.OutputToolStripMenuItem,
			this.helpToolStripMenuItem});
			this.menuStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new System.Drawing.Size(136, 24);
			this.menuStrip1.TabIndex = 69;
			this.menuStrip1.Text = "menuStrip2";
			// 
			// OutputToolStripMenuItem
			// 
			this.OutputToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.excelToolStripMenuItem,
			this.commaSeparatedFileToolStripMenuItem});
			this.OutputToolStripMenuItem.Name = "OutputToolStripMenuItem";
			this.OutputToolStripMenuItem.Size = new System.Drawing.Size(57, 20);
			this.OutputToolStripMenuItem.Text = "Output";
			this.OutputToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// excelToolStripMenuItem
			// 
			this.excelToolStripMenuItem.Name = "excelToolStripMenuItem";
			this.excelToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
			this.excelToolStripMenuItem.Text = "Excel (.xlsx)";
			// 
			// commaSeparatedFileToolStripMenuItem
			// 
			this.commaSeparatedFileToolStripMenuItem.Name = "commaSeparatedFileToolStripMenuItem";
			this.commaSeparatedFileToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
			this.commaSeparatedFileToolStripMenuItem.Text = "Comma Separated File";
			// 
			// helpToolStripMenuItem
			// 
			this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
			this.helpToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F1;
			this.helpToolStripMenuItem.Size = new System.Drawing.Size(67, 20);
			this.helpToolStripMenuItem.Text = "Help (F1)";
			// 
			// lbl_Facilities
			// 
			this.lbl_Facilities.AutoSize = true;
			this.lbl_Facilities.Location = new System.Drawing.Point(41, 41);
			this.lbl_Facilities.Name = "lbl_Facilities";
			this.lbl_Facilities.Size = new System.Drawing.Size(39, 13);
			this.lbl_Facilities.TabIndex = 72;
			this.lbl_Facilities.Text = "Facility";
			// 
			// gcb_Facilities
			// 
			this.gcb_Facilities.CodeWidth = 0;
			this.gcb_Facilities.DisplayMember = "Text";
			this.gcb_Facilities.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.gcb_Facilities.FacilityColumn = null;
			this.gcb_Facilities.FacilityId = null;
			this.gcb_Facilities.FormattingEnabled = true;
			this.gcb_Facilities.ItemHeight = 14;
			this.gcb_Facilities.Location = new System.Drawing.Point(86, 37);
			this.gcb_Facilities.Name = "gcb_Facilities";
			this.gcb_Facilities.NameWidth = 0;
			this.gcb_Facilities.Opts = ((System.Collections.Generic.List<int>)(resources.GetObject("gcb_Facilities.Opts")));
			this.gcb_Facilities.SelectedRow = null;
			this.gcb_Facilities.Size = new System.Drawing.Size(349, 20);
			this.gcb_Facilities.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.gcb_Facilities.TabIndex = 71;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(33, 67);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(104, 13);
			this.label1.TabIndex = 74;
			this.label1.Text = "Select type of export";
			// 
			// gcb_Map
			// 
			this.gcb_Map.CodeWidth = 0;
			this.gcb_Map.DisplayMember = "Text";
			this.gcb_Map.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.gcb_Map.FacilityColumn = null;
			this.gcb_Map.FacilityId = null;
			this.gcb_Map.FormattingEnabled = true;
			this.gcb_Map.ItemHeight = 14;
			this.gcb_Map.Location = new System.Drawing.Point(143, 63);
			this.gcb_Map.Name = "gcb_Map";
			this.gcb_Map.NameWidth = 0;
			this.gcb_Map.Opts = ((System.Collections.Generic.List<int>)(resources.GetObject("gcb_Map.Opts")));
			this.gcb_Map.SelectedRow = null;
			this.gcb_Map.Size = new System.Drawing.Size(349, 20);
			this.gcb_Map.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.gcb_Map.TabIndex = 73;
			// 
			// c1DockingTab1
			// 
			this.c1DockingTab1.Controls.Add(this.c1TabPage_Query);
			this.c1DockingTab1.Controls.Add(this.c1TabPage_Where);
			this.c1DockingTab1.Controls.Add(this.c1TabPage_OrderBy);
			this.c1DockingTab1.Controls.Add(this.c1TabPage_Dictionary);
			this.c1DockingTab1.Location = new System.Drawing.Point(36, 122);
			this.c1DockingTab1.Name = "c1DockingTab1";
			this.c1DockingTab1.Size = new System.Drawing.Size(915, 512);
			this.c1DockingTab1.TabIndex = 75;
			this.c1DockingTab1.TabsSpacing = 5;
			// 
			// c1TabPage_Query
			// 
			this.c1TabPage_Query.Controls.Add(this.rtb_Query);
			this.c1TabPage_Query.Location = new System.Drawing.Point(1, 24);
			this.c1TabPage_Query.Name = "c1TabPage_Query";
			this.c1TabPage_Query.Size = new System.Drawing.Size(913, 487);
			this.c1TabPage_Query.TabIndex = 0;
			this.c1TabPage_Query.Text = "Query";
			// 
			// c1TabPage_Where
			// 
			this.c1TabPage_Where.Controls.Add(this.gb_NewParameter);
			this.c1TabPage_Where.Controls.Add(this.btn_AddNewParam);
			this.c1TabPage_Where.Controls.Add(this.fg_Parameters);
			this.c1TabPage_Where.Controls.Add(this.rtb_Where);
			this.c1TabPage_Where.Location = new System.Drawing.Point(1, 24);
			this.c1TabPage_Where.Name = "c1TabPage_Where";
			this.c1TabPage_Where.Size = new System.Drawing.Size(913, 487);
			this.c1TabPage_Where.TabIndex = 1;
			this.c1TabPage_Where.Text = "Where";
			// 
			// c1TabPage_OrderBy
			// 
			this.c1TabPage_OrderBy.Controls.Add(this.rtb_OrderBy);
			this.c1TabPage_OrderBy.Location = new System.Drawing.Point(1, 24);
			this.c1TabPage_OrderBy.Name = "c1TabPage_OrderBy";
			this.c1TabPage_OrderBy.Size = new System.Drawing.Size(913, 487);
			this.c1TabPage_OrderBy.TabIndex = 2;
			this.c1TabPage_OrderBy.Text = "Order By";
			// 
			// c1TabPage_Dictionary
			// 
			this.c1TabPage_Dictionary.Controls.Add(this.groupBox1);
			this.c1TabPage_Dictionary.Controls.Add(this.fg_Dictionary);
			this.c1TabPage_Dictionary.Location = new System.Drawing.Point(1, 24);
			this.c1TabPage_Dictionary.Name = "c1TabPage_Dictionary";
			this.c1TabPage_Dictionary.Size = new System.Drawing.Size(913, 487);
			this.c1TabPage_Dictionary.TabIndex = 3;
			this.c1TabPage_Dictionary.Text = "Dictionary";
			// 
			// rtb_Query
			// 
			this.rtb_Query.Location = new System.Drawing.Point(7, 36);
			this.rtb_Query.Name = "rtb_Query";
			this.rtb_Query.Size = new System.Drawing.Size(883, 301);
			this.rtb_Query.TabIndex = 0;
			this.rtb_Query.Text = "";
			// 
			// rtb_Where
			// 
			this.rtb_Where.Location = new System.Drawing.Point(20, 27);
			this.rtb_Where.Name = "rtb_Where";
			this.rtb_Where.Size = new System.Drawing.Size(503, 188);
			this.rtb_Where.TabIndex = 0;
			this.rtb_Where.Text = "";
			// 
			// rtb_OrderBy
			// 
			this.rtb_OrderBy.Location = new System.Drawing.Point(19, 37);
			this.rtb_OrderBy.Name = "rtb_OrderBy";
			this.rtb_OrderBy.Size = new System.Drawing.Size(409, 96);
			this.rtb_OrderBy.TabIndex = 0;
			this.rtb_OrderBy.Text = "";
			// 
			// fg_Dictionary
			// 
			this.fg_Dictionary.ColumnInfo = "10,1,0,0,0,-1,Columns:";
			this.fg_Dictionary.Location = new System.Drawing.Point(24, 32);
			this.fg_Dictionary.Name = "fg_Dictionary";
			this.fg_Dictionary.Size = new System.Drawing.Size(350, 440);
			this.fg_Dictionary.TabIndex = 0;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.btn_KeySave);
			this.groupBox1.Controls.Add(this.gb_Default);
			this.groupBox1.Controls.Add(this.gb_ConvertDate);
			this.groupBox1.Controls.Add(this.gb_ConvertToAge);
			this.groupBox1.Controls.Add(this.gb_Translate);
			this.groupBox1.Controls.Add(this.comboBox1);
			this.groupBox1.Controls.Add(this.tb_Key);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Location = new System.Drawing.Point(389, 32);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(450, 440);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Define Key/Value";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(21, 30);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(25, 13);
			this.label2.TabIndex = 0;
			this.label2.Text = "Key";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(21, 59);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(61, 13);
			this.label3.TabIndex = 1;
			this.label3.Text = "Value Type";
			// 
			// tb_Key
			// 
			this.tb_Key.Location = new System.Drawing.Point(98, 30);
			this.tb_Key.Name = "tb_Key";
			this.tb_Key.Size = new System.Drawing.Size(249, 20);
			this.tb_Key.TabIndex = 2;
			// 
			// comboBox1
			// 
			this.comboBox1.FormattingEnabled = true;
			this.comboBox1.Items.AddRange(new object[] {
			"Translate",
			"Convert to Age",
			"Convert Date Time",
			"Default"});
			this.comboBox1.Location = new System.Drawing.Point(98, 56);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(249, 21);
			this.comboBox1.TabIndex = 3;
			// 
			// gb_Translate
			// 
			this.gb_Translate.Controls.Add(this.textBox3);
			this.gb_Translate.Controls.Add(this.comboBox2);
			this.gb_Translate.Controls.Add(this.textBox2);
			this.gb_Translate.Controls.Add(this.label6);
			this.gb_Translate.Controls.Add(this.label5);
			this.gb_Translate.Controls.Add(this.label4);
			this.gb_Translate.Location = new System.Drawing.Point(24, 115);
			this.gb_Translate.Name = "gb_Translate";
			this.gb_Translate.Size = new System.Drawing.Size(398, 28);
			this.gb_Translate.TabIndex = 4;
			this.gb_Translate.TabStop = false;
			this.gb_Translate.Text = "Translate";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(23, 33);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(44, 13);
			this.label4.TabIndex = 1;
			this.label4.Text = "db Field";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(33, 59);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(31, 13);
			this.label5.TabIndex = 2;
			this.label5.Text = "Type";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(26, 86);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(41, 13);
			this.label6.TabIndex = 3;
			this.label6.Text = "Default";
			// 
			// textBox2
			// 
			this.textBox2.Location = new System.Drawing.Point(74, 30);
			this.textBox2.Name = "textBox2";
			this.textBox2.Size = new System.Drawing.Size(155, 20);
			this.textBox2.TabIndex = 4;
			// 
			// comboBox2
			// 
			this.comboBox2.FormattingEnabled = true;
			this.comboBox2.Location = new System.Drawing.Point(74, 56);
			this.comboBox2.Name = "comboBox2";
			this.comboBox2.Size = new System.Drawing.Size(155, 21);
			this.comboBox2.TabIndex = 5;
			// 
			// textBox3
			// 
			this.textBox3.Location = new System.Drawing.Point(74, 83);
			this.textBox3.Name = "textBox3";
			this.textBox3.Size = new System.Drawing.Size(155, 20);
			this.textBox3.TabIndex = 6;
			// 
			// gb_ConvertToAge
			// 
			this.gb_ConvertToAge.Controls.Add(this.textBox5);
			this.gb_ConvertToAge.Controls.Add(this.label9);
			this.gb_ConvertToAge.Location = new System.Drawing.Point(24, 171);
			this.gb_ConvertToAge.Name = "gb_ConvertToAge";
			this.gb_ConvertToAge.Size = new System.Drawing.Size(398, 23);
			this.gb_ConvertToAge.TabIndex = 5;
			this.gb_ConvertToAge.TabStop = false;
			this.gb_ConvertToAge.Text = "Convert To Age";
			// 
			// textBox5
			// 
			this.textBox5.Location = new System.Drawing.Point(74, 30);
			this.textBox5.Name = "textBox5";
			this.textBox5.Size = new System.Drawing.Size(155, 20);
			this.textBox5.TabIndex = 4;
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(23, 33);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(44, 13);
			this.label9.TabIndex = 1;
			this.label9.Text = "db Field";
			// 
			// gb_ConvertDate
			// 
			this.gb_ConvertDate.Controls.Add(this.label8);
			this.gb_ConvertDate.Controls.Add(this.comboBox3);
			this.gb_ConvertDate.Controls.Add(this.textBox4);
			this.gb_ConvertDate.Controls.Add(this.label7);
			this.gb_ConvertDate.Location = new System.Drawing.Point(24, 227);
			this.gb_ConvertDate.Name = "gb_ConvertDate";
			this.gb_ConvertDate.Size = new System.Drawing.Size(398, 26);
			this.gb_ConvertDate.TabIndex = 6;
			this.gb_ConvertDate.TabStop = false;
			this.gb_ConvertDate.Text = "Convert Date Time";
			// 
			// textBox4
			// 
			this.textBox4.Location = new System.Drawing.Point(128, 30);
			this.textBox4.Name = "textBox4";
			this.textBox4.Size = new System.Drawing.Size(155, 20);
			this.textBox4.TabIndex = 4;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(73, 33);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(44, 13);
			this.label7.TabIndex = 1;
			this.label7.Text = "db Field";
			// 
			// comboBox3
			// 
			this.comboBox3.FormattingEnabled = true;
			this.comboBox3.Items.AddRange(new object[] {
			"MM/DD/YYYY",
			"DD/MM/YYYY",
			"MM/DD/YYYY HH:MM:SS",
			"DD/MM/YYYY HH:MM:SS"});
			this.comboBox3.Location = new System.Drawing.Point(128, 56);
			this.comboBox3.Name = "comboBox3";
			this.comboBox3.Size = new System.Drawing.Size(154, 21);
			this.comboBox3.TabIndex = 5;
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(26, 59);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(91, 13);
			this.label8.TabIndex = 6;
			this.label8.Text = "Date Time Format";
			// 
			// gb_Default
			// 
			this.gb_Default.Controls.Add(this.textBox6);
			this.gb_Default.Controls.Add(this.label10);
			this.gb_Default.Controls.Add(this.textBox1);
			this.gb_Default.Controls.Add(this.label11);
			this.gb_Default.Location = new System.Drawing.Point(24, 276);
			this.gb_Default.Name = "gb_Default";
			this.gb_Default.Size = new System.Drawing.Size(398, 102);
			this.gb_Default.TabIndex = 7;
			this.gb_Default.TabStop = false;
			this.gb_Default.Text = "Default Value";
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(26, 59);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(71, 13);
			this.label10.TabIndex = 6;
			this.label10.Text = "Default Value";
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(103, 30);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(155, 20);
			this.textBox1.TabIndex = 4;
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(53, 33);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(44, 13);
			this.label11.TabIndex = 1;
			this.label11.Text = "db Field";
			// 
			// textBox6
			// 
			this.textBox6.Location = new System.Drawing.Point(103, 56);
			this.textBox6.Name = "textBox6";
			this.textBox6.Size = new System.Drawing.Size(155, 20);
			this.textBox6.TabIndex = 7;
			// 
			// btn_KeySave
			// 
			this.btn_KeySave.Location = new System.Drawing.Point(324, 405);
			this.btn_KeySave.Name = "btn_KeySave";
			this.btn_KeySave.Size = new System.Drawing.Size(75, 23);
			this.btn_KeySave.TabIndex = 8;
			this.btn_KeySave.Text = "Save";
			this.btn_KeySave.UseVisualStyleBackColor = true;
			// 
			// fg_Parameters
			// 
			this.fg_Parameters.ColumnInfo = "10,1,0,0,0,-1,Columns:";
			this.fg_Parameters.Location = new System.Drawing.Point(567, 27);
			this.fg_Parameters.Name = "fg_Parameters";
			this.fg_Parameters.Size = new System.Drawing.Size(258, 220);
			this.fg_Parameters.TabIndex = 1;
			// 
			// btn_AddNewParam
			// 
			this.btn_AddNewParam.Location = new System.Drawing.Point(750, 253);
			this.btn_AddNewParam.Name = "btn_AddNewParam";
			this.btn_AddNewParam.Size = new System.Drawing.Size(75, 23);
			this.btn_AddNewParam.TabIndex = 2;
			this.btn_AddNewParam.Text = "Add New";
			this.btn_AddNewParam.UseVisualStyleBackColor = true;
			// 
			// gb_NewParameter
			// 
			this.gb_NewParameter.Controls.Add(this.btn_CancelAddParameter);
			this.gb_NewParameter.Controls.Add(this.btn_AddParameter);
			this.gb_NewParameter.Controls.Add(this.cb_ParameterType);
			this.gb_NewParameter.Controls.Add(this.tb_ParameterName);
			this.gb_NewParameter.Controls.Add(this.label13);
			this.gb_NewParameter.Controls.Add(this.label12);
			this.gb_NewParameter.Location = new System.Drawing.Point(567, 303);
			this.gb_NewParameter.Name = "gb_NewParameter";
			this.gb_NewParameter.Size = new System.Drawing.Size(282, 132);
			this.gb_NewParameter.TabIndex = 3;
			this.gb_NewParameter.TabStop = false;
			this.gb_NewParameter.Text = "New Parameter";
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(18, 32);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(86, 13);
			this.label12.TabIndex = 0;
			this.label12.Text = "Parameter Name";
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(22, 58);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(82, 13);
			this.label13.TabIndex = 1;
			this.label13.Text = "Parameter Type";
			// 
			// tb_ParameterName
			// 
			this.tb_ParameterName.Location = new System.Drawing.Point(110, 29);
			this.tb_ParameterName.MaxLength = 15;
			this.tb_ParameterName.Name = "tb_ParameterName";
			this.tb_ParameterName.Size = new System.Drawing.Size(111, 20);
			this.tb_ParameterName.TabIndex = 2;
			// 
			// cb_ParameterType
			// 
			this.cb_ParameterType.FormattingEnabled = true;
			this.cb_ParameterType.Location = new System.Drawing.Point(110, 55);
			this.cb_ParameterType.Name = "cb_ParameterType";
			this.cb_ParameterType.Size = new System.Drawing.Size(121, 21);
			this.cb_ParameterType.TabIndex = 3;
			// 
			// btn_AddParameter
			// 
			this.btn_AddParameter.Location = new System.Drawing.Point(201, 99);
			this.btn_AddParameter.Name = "btn_AddParameter";
			this.btn_AddParameter.Size = new System.Drawing.Size(75, 23);
			this.btn_AddParameter.TabIndex = 4;
			this.btn_AddParameter.Text = "button1";
			this.btn_AddParameter.UseVisualStyleBackColor = true;
			// 
			// btn_CancelAddParameter
			// 
			this.btn_CancelAddParameter.Location = new System.Drawing.Point(53, 99);
			this.btn_CancelAddParameter.Name = "btn_CancelAddParameter";
			this.btn_CancelAddParameter.Size = new System.Drawing.Size(75, 23);
			this.btn_CancelAddParameter.TabIndex = 5;
			this.btn_CancelAddParameter.Text = "Cancel";
			this.btn_CancelAddParameter.UseVisualStyleBackColor = true;
			// 
			// cExportMaint
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.c1DockingTab1);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.gcb_Map);
			this.Controls.Add(this.lbl_Facilities);
			this.Controls.Add(this.gcb_Facilities);
			this.Controls.Add(this.menuStrip1);
			this.Name = "cExportMaint";
			this.Size = new System.Drawing.Size(1008, 671);
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.c1DockingTab1)).EndInit();
			this.c1DockingTab1.ResumeLayout(false);
			this.c1TabPage_Query.ResumeLayout(false);
			this.c1TabPage_Where.ResumeLayout(false);
			this.c1TabPage_OrderBy.ResumeLayout(false);
			this.c1TabPage_Dictionary.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.fg_Dictionary)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.gb_Translate.ResumeLayout(false);
			this.gb_Translate.PerformLayout();
			this.gb_ConvertToAge.ResumeLayout(false);
			this.gb_ConvertToAge.PerformLayout();
			this.gb_ConvertDate.ResumeLayout(false);
			this.gb_ConvertDate.PerformLayout();
			this.gb_Default.ResumeLayout(false);
			this.gb_Default.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.fg_Parameters)).EndInit();
			this.gb_NewParameter.ResumeLayout(false);
			this.gb_NewParameter.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem OutputToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem excelToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem commaSeparatedFileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
		private System.Windows.Forms.Label lbl_Facilities;
		private xWidgets.GenericComboBoxEx gcb_Facilities;
		private System.Windows.Forms.Label label1;
		private xWidgets.GenericComboBoxEx gcb_Map;
		private C1.Win.C1Command.C1DockingTab c1DockingTab1;
		private C1.Win.C1Command.C1DockingTabPage c1TabPage_Query;
		private System.Windows.Forms.RichTextBox rtb_Query;
		private C1.Win.C1Command.C1DockingTabPage c1TabPage_Where;
		private System.Windows.Forms.RichTextBox rtb_Where;
		private C1.Win.C1Command.C1DockingTabPage c1TabPage_OrderBy;
		private System.Windows.Forms.RichTextBox rtb_OrderBy;
		private C1.Win.C1Command.C1DockingTabPage c1TabPage_Dictionary;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.TextBox tb_Key;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private C1.Win.C1FlexGrid.C1FlexGrid fg_Dictionary;
		private System.Windows.Forms.GroupBox gb_ConvertDate;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.ComboBox comboBox3;
		private System.Windows.Forms.TextBox textBox4;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.GroupBox gb_ConvertToAge;
		private System.Windows.Forms.TextBox textBox5;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.GroupBox gb_Translate;
		private System.Windows.Forms.TextBox textBox3;
		private System.Windows.Forms.ComboBox comboBox2;
		private System.Windows.Forms.TextBox textBox2;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Button btn_KeySave;
		private System.Windows.Forms.GroupBox gb_Default;
		private System.Windows.Forms.TextBox textBox6;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Label label11;
		private C1.Win.C1FlexGrid.C1FlexGrid fg_Parameters;
		private System.Windows.Forms.GroupBox gb_NewParameter;
		private System.Windows.Forms.Button btn_CancelAddParameter;
		private System.Windows.Forms.Button btn_AddParameter;
		private System.Windows.Forms.ComboBox cb_ParameterType;
		private System.Windows.Forms.TextBox tb_ParameterName;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Button btn_AddNewParam;
	}
}
