namespace xLab
{
    partial class cFacilities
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(cFacilities));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lbl_gbFeedback = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tb_Email = new System.Windows.Forms.TextBox();
            this.tb_Fax = new System.Windows.Forms.TextBox();
            this.tb_Phone = new System.Windows.Forms.TextBox();
            this.tb_Zip = new System.Windows.Forms.TextBox();
            this.tb_State = new System.Windows.Forms.TextBox();
            this.tb_City = new System.Windows.Forms.TextBox();
            this.tb_addr2 = new System.Windows.Forms.TextBox();
            this.tb_addr1 = new System.Windows.Forms.TextBox();
            this.tb_name = new System.Windows.Forms.TextBox();
            this.tb_code = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tb_MedDir = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tb_LabDir = new System.Windows.Forms.TextBox();
            this.gb_Facility = new System.Windows.Forms.GroupBox();
            this.btn_Save_Update = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.cb_FacilityType = new System.Windows.Forms.ComboBox();
            this.button1 = new System.Windows.Forms.Button();
            this.fg_Facilities = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.tb_DirTitle = new System.Windows.Forms.TextBox();
            this.tb_DirLastName = new System.Windows.Forms.TextBox();
            this.tb_DirFirstNme = new System.Windows.Forms.TextBox();
            this.tb_DirInitial = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.tb_Mne = new System.Windows.Forms.TextBox();
            this.label21 = new System.Windows.Forms.Label();
            this.tb_CLIA = new System.Windows.Forms.TextBox();
            this.menuStrip1.SuspendLayout();
            this.gb_Facility.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Facilities)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.menuStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveToolStripMenuItem,
            this.clearToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(226, 24);
            this.menuStrip1.TabIndex = 48;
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
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(67, 20);
            this.helpToolStripMenuItem.Text = "Help (F1)";
            this.helpToolStripMenuItem.Click += new System.EventHandler(this.helpToolStripMenuItem_Click);
            // 
            // lbl_gbFeedback
            // 
            this.lbl_gbFeedback.AutoSize = true;
            this.lbl_gbFeedback.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_gbFeedback.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lbl_gbFeedback.Location = new System.Drawing.Point(76, 24);
            this.lbl_gbFeedback.Name = "lbl_gbFeedback";
            this.lbl_gbFeedback.Size = new System.Drawing.Size(48, 13);
            this.lbl_gbFeedback.TabIndex = 82;
            this.lbl_gbFeedback.Text = "label17";
            this.lbl_gbFeedback.Visible = false;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(42, 290);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(75, 13);
            this.label16.TabIndex = 81;
            this.label16.Text = "E-mail address";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(62, 264);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(55, 13);
            this.label15.TabIndex = 80;
            this.label15.Text = "Office Fax";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(48, 238);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(69, 13);
            this.label14.TabIndex = 79;
            this.label14.Text = "Office Phone";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(67, 212);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(50, 13);
            this.label13.TabIndex = 78;
            this.label13.Text = "Zip Code";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(1, 186);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(116, 13);
            this.label11.TabIndex = 76;
            this.label11.Text = "State/Provence/Island";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(93, 160);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(24, 13);
            this.label10.TabIndex = 75;
            this.label10.Text = "City";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(86, 134);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(31, 13);
            this.label9.TabIndex = 74;
            this.label9.Text = "Suite";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(41, 108);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(76, 13);
            this.label8.TabIndex = 73;
            this.label8.Text = "Street Address";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(38, 82);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(79, 13);
            this.label2.TabIndex = 72;
            this.label2.Text = "Location Name";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(85, 56);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(32, 13);
            this.label1.TabIndex = 71;
            this.label1.Text = "Code";
            // 
            // tb_Email
            // 
            this.tb_Email.Location = new System.Drawing.Point(133, 287);
            this.tb_Email.MaxLength = 30;
            this.tb_Email.Name = "tb_Email";
            this.tb_Email.Size = new System.Drawing.Size(178, 20);
            this.tb_Email.TabIndex = 70;
            this.tb_Email.Tag = "";
            this.tb_Email.TextChanged += new System.EventHandler(this.any_TextChanges);
            // 
            // tb_Fax
            // 
            this.tb_Fax.Location = new System.Drawing.Point(133, 261);
            this.tb_Fax.MaxLength = 14;
            this.tb_Fax.Name = "tb_Fax";
            this.tb_Fax.Size = new System.Drawing.Size(178, 20);
            this.tb_Fax.TabIndex = 69;
            this.tb_Fax.Tag = "";
            this.tb_Fax.TextChanged += new System.EventHandler(this.any_TextChanges);
            // 
            // tb_Phone
            // 
            this.tb_Phone.Location = new System.Drawing.Point(133, 235);
            this.tb_Phone.MaxLength = 14;
            this.tb_Phone.Name = "tb_Phone";
            this.tb_Phone.Size = new System.Drawing.Size(178, 20);
            this.tb_Phone.TabIndex = 68;
            this.tb_Phone.Tag = "";
            this.tb_Phone.TextChanged += new System.EventHandler(this.any_TextChanges);
            // 
            // tb_Zip
            // 
            this.tb_Zip.Location = new System.Drawing.Point(133, 209);
            this.tb_Zip.MaxLength = 10;
            this.tb_Zip.Name = "tb_Zip";
            this.tb_Zip.Size = new System.Drawing.Size(100, 20);
            this.tb_Zip.TabIndex = 67;
            this.tb_Zip.Tag = "";
            this.tb_Zip.TextChanged += new System.EventHandler(this.any_TextChanges);
            // 
            // tb_State
            // 
            this.tb_State.Location = new System.Drawing.Point(133, 183);
            this.tb_State.MaxLength = 40;
            this.tb_State.Name = "tb_State";
            this.tb_State.Size = new System.Drawing.Size(200, 20);
            this.tb_State.TabIndex = 65;
            this.tb_State.Tag = "";
            this.tb_State.TextChanged += new System.EventHandler(this.any_TextChanges);
            // 
            // tb_City
            // 
            this.tb_City.Location = new System.Drawing.Point(133, 157);
            this.tb_City.MaxLength = 40;
            this.tb_City.Name = "tb_City";
            this.tb_City.Size = new System.Drawing.Size(258, 20);
            this.tb_City.TabIndex = 64;
            this.tb_City.Tag = "";
            this.tb_City.TextChanged += new System.EventHandler(this.any_TextChanges);
            // 
            // tb_addr2
            // 
            this.tb_addr2.Location = new System.Drawing.Point(133, 131);
            this.tb_addr2.MaxLength = 64;
            this.tb_addr2.Name = "tb_addr2";
            this.tb_addr2.Size = new System.Drawing.Size(276, 20);
            this.tb_addr2.TabIndex = 63;
            this.tb_addr2.Tag = "";
            this.tb_addr2.TextChanged += new System.EventHandler(this.any_TextChanges);
            // 
            // tb_addr1
            // 
            this.tb_addr1.Location = new System.Drawing.Point(133, 105);
            this.tb_addr1.MaxLength = 64;
            this.tb_addr1.Name = "tb_addr1";
            this.tb_addr1.Size = new System.Drawing.Size(276, 20);
            this.tb_addr1.TabIndex = 62;
            this.tb_addr1.Tag = "";
            this.tb_addr1.TextChanged += new System.EventHandler(this.any_TextChanges);
            // 
            // tb_name
            // 
            this.tb_name.Location = new System.Drawing.Point(133, 79);
            this.tb_name.MaxLength = 64;
            this.tb_name.Name = "tb_name";
            this.tb_name.Size = new System.Drawing.Size(258, 20);
            this.tb_name.TabIndex = 61;
            this.tb_name.Tag = "";
            this.tb_name.TextChanged += new System.EventHandler(this.any_TextChanges);
            // 
            // tb_code
            // 
            this.tb_code.Location = new System.Drawing.Point(133, 53);
            this.tb_code.MaxLength = 10;
            this.tb_code.Name = "tb_code";
            this.tb_code.Size = new System.Drawing.Size(88, 20);
            this.tb_code.TabIndex = 60;
            this.tb_code.Tag = "";
            this.tb_code.TextChanged += new System.EventHandler(this.tb_Code_TextChanged);
            this.tb_code.Validating += new System.ComponentModel.CancelEventHandler(this.tb_Code_Validating);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(33, 316);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(84, 13);
            this.label3.TabIndex = 83;
            this.label3.Text = "Medical Director";
            // 
            // tb_MedDir
            // 
            this.tb_MedDir.Location = new System.Drawing.Point(133, 313);
            this.tb_MedDir.Name = "tb_MedDir";
            this.tb_MedDir.Size = new System.Drawing.Size(276, 20);
            this.tb_MedDir.TabIndex = 84;
            this.tb_MedDir.TextChanged += new System.EventHandler(this.any_TextChanges);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(20, 342);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(97, 13);
            this.label4.TabIndex = 85;
            this.label4.Text = "Laboratory Director";
            // 
            // tb_LabDir
            // 
            this.tb_LabDir.Location = new System.Drawing.Point(133, 339);
            this.tb_LabDir.Name = "tb_LabDir";
            this.tb_LabDir.Size = new System.Drawing.Size(276, 20);
            this.tb_LabDir.TabIndex = 86;
            this.tb_LabDir.TextChanged += new System.EventHandler(this.any_TextChanges);
            // 
            // gb_Facility
            // 
            this.gb_Facility.Controls.Add(this.tb_CLIA);
            this.gb_Facility.Controls.Add(this.label21);
            this.gb_Facility.Controls.Add(this.tb_Mne);
            this.gb_Facility.Controls.Add(this.label20);
            this.gb_Facility.Controls.Add(this.label19);
            this.gb_Facility.Controls.Add(this.tb_DirInitial);
            this.gb_Facility.Controls.Add(this.tb_DirFirstNme);
            this.gb_Facility.Controls.Add(this.tb_DirLastName);
            this.gb_Facility.Controls.Add(this.tb_DirTitle);
            this.gb_Facility.Controls.Add(this.label18);
            this.gb_Facility.Controls.Add(this.label17);
            this.gb_Facility.Controls.Add(this.label12);
            this.gb_Facility.Controls.Add(this.label7);
            this.gb_Facility.Controls.Add(this.btn_Save_Update);
            this.gb_Facility.Controls.Add(this.label5);
            this.gb_Facility.Controls.Add(this.cb_FacilityType);
            this.gb_Facility.Controls.Add(this.tb_LabDir);
            this.gb_Facility.Controls.Add(this.label4);
            this.gb_Facility.Controls.Add(this.tb_MedDir);
            this.gb_Facility.Controls.Add(this.label3);
            this.gb_Facility.Controls.Add(this.lbl_gbFeedback);
            this.gb_Facility.Controls.Add(this.label16);
            this.gb_Facility.Controls.Add(this.label15);
            this.gb_Facility.Controls.Add(this.label14);
            this.gb_Facility.Controls.Add(this.label13);
            this.gb_Facility.Controls.Add(this.label11);
            this.gb_Facility.Controls.Add(this.label10);
            this.gb_Facility.Controls.Add(this.label9);
            this.gb_Facility.Controls.Add(this.label8);
            this.gb_Facility.Controls.Add(this.label2);
            this.gb_Facility.Controls.Add(this.label1);
            this.gb_Facility.Controls.Add(this.tb_Email);
            this.gb_Facility.Controls.Add(this.tb_Fax);
            this.gb_Facility.Controls.Add(this.tb_Phone);
            this.gb_Facility.Controls.Add(this.tb_Zip);
            this.gb_Facility.Controls.Add(this.tb_State);
            this.gb_Facility.Controls.Add(this.tb_City);
            this.gb_Facility.Controls.Add(this.tb_addr2);
            this.gb_Facility.Controls.Add(this.tb_addr1);
            this.gb_Facility.Controls.Add(this.tb_name);
            this.gb_Facility.Controls.Add(this.tb_code);
            this.gb_Facility.Location = new System.Drawing.Point(531, 76);
            this.gb_Facility.Name = "gb_Facility";
            this.gb_Facility.Size = new System.Drawing.Size(451, 604);
            this.gb_Facility.TabIndex = 87;
            this.gb_Facility.TabStop = false;
            this.gb_Facility.Text = "groupBox1";
            // 
            // btn_Save_Update
            // 
            this.btn_Save_Update.Location = new System.Drawing.Point(370, 575);
            this.btn_Save_Update.Name = "btn_Save_Update";
            this.btn_Save_Update.Size = new System.Drawing.Size(75, 23);
            this.btn_Save_Update.TabIndex = 89;
            this.btn_Save_Update.Text = "button2";
            this.btn_Save_Update.UseVisualStyleBackColor = true;
            this.btn_Save_Update.Click += new System.EventHandler(this.btn_Save_Update_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(51, 368);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(66, 13);
            this.label5.TabIndex = 88;
            this.label5.Text = "Facility Type";
            // 
            // cb_FacilityType
            // 
            this.cb_FacilityType.FormattingEnabled = true;
            this.cb_FacilityType.Location = new System.Drawing.Point(133, 365);
            this.cb_FacilityType.Name = "cb_FacilityType";
            this.cb_FacilityType.Size = new System.Drawing.Size(148, 21);
            this.cb_FacilityType.TabIndex = 87;
            this.cb_FacilityType.SelectedIndexChanged += new System.EventHandler(this.cb_Type_SelectedIndexChanged);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(29, 657);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(107, 23);
            this.button1.TabIndex = 89;
            this.button1.Text = "Add New Facility";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.btn_AddNew_Click);
            // 
            // fg_Facilities
            // 
            this.fg_Facilities.AllowFiltering = true;
            this.fg_Facilities.BackColor = System.Drawing.Color.Transparent;
            this.fg_Facilities.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_Facilities.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.fg_Facilities.Location = new System.Drawing.Point(26, 76);
            this.fg_Facilities.Name = "fg_Facilities";
            this.fg_Facilities.Rows.DefaultSize = 19;
            this.fg_Facilities.Size = new System.Drawing.Size(445, 575);
            this.fg_Facilities.StyleInfo = resources.GetString("fg_Facilities.StyleInfo");
            this.fg_Facilities.TabIndex = 88;
            this.fg_Facilities.MouseUp += new System.Windows.Forms.MouseEventHandler(this.fg_Facilities_MouseUp);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.ForeColor = System.Drawing.Color.FromArgb(255, 102, 0);
            this.label6.Location = new System.Drawing.Point(26, 43);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(91, 16);
            this.label6.TabIndex = 90;
            this.label6.Text = "Facility List";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(50, 491);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(67, 13);
            this.label7.TabIndex = 90;
            this.label7.Text = "Director Title";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(59, 517);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(58, 13);
            this.label12.TabIndex = 91;
            this.label12.Text = "Last Name";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(60, 543);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(57, 13);
            this.label17.TabIndex = 92;
            this.label17.Text = "First Name";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(86, 569);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(31, 13);
            this.label18.TabIndex = 93;
            this.label18.Text = "Initial";
            // 
            // tb_DirTitle
            // 
            this.tb_DirTitle.Location = new System.Drawing.Point(133, 488);
            this.tb_DirTitle.Name = "tb_DirTitle";
            this.tb_DirTitle.Size = new System.Drawing.Size(100, 20);
            this.tb_DirTitle.TabIndex = 94;
            // 
            // tb_DirLastName
            // 
            this.tb_DirLastName.Location = new System.Drawing.Point(133, 514);
            this.tb_DirLastName.Name = "tb_DirLastName";
            this.tb_DirLastName.Size = new System.Drawing.Size(148, 20);
            this.tb_DirLastName.TabIndex = 95;
            // 
            // tb_DirFirstNme
            // 
            this.tb_DirFirstNme.Location = new System.Drawing.Point(133, 540);
            this.tb_DirFirstNme.Name = "tb_DirFirstNme";
            this.tb_DirFirstNme.Size = new System.Drawing.Size(148, 20);
            this.tb_DirFirstNme.TabIndex = 96;
            // 
            // tb_DirInitial
            // 
            this.tb_DirInitial.Location = new System.Drawing.Point(133, 566);
            this.tb_DirInitial.Name = "tb_DirInitial";
            this.tb_DirInitial.Size = new System.Drawing.Size(57, 20);
            this.tb_DirInitial.TabIndex = 97;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label19.Location = new System.Drawing.Point(20, 410);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(341, 13);
            this.label19.TabIndex = 98;
            this.label19.Text = "Required for some EMR Systems Requiring a ZPS Segment";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(60, 465);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(56, 13);
            this.label20.TabIndex = 99;
            this.label20.Text = "Mnemonic";
            // 
            // tb_Mne
            // 
            this.tb_Mne.Location = new System.Drawing.Point(133, 462);
            this.tb_Mne.Name = "tb_Mne";
            this.tb_Mne.Size = new System.Drawing.Size(100, 20);
            this.tb_Mne.TabIndex = 100;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(47, 439);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(70, 13);
            this.label21.TabIndex = 101;
            this.label21.Text = "CLIA Number";
            // 
            // tb_CLIA
            // 
            this.tb_CLIA.Location = new System.Drawing.Point(133, 436);
            this.tb_CLIA.Name = "tb_CLIA";
            this.tb_CLIA.Size = new System.Drawing.Size(125, 20);
            this.tb_CLIA.TabIndex = 102;
            // 
            // cFacilities
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.label6);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.fg_Facilities);
            this.Controls.Add(this.gb_Facility);
            this.Controls.Add(this.menuStrip1);
            this.Name = "cFacilities";
            this.Size = new System.Drawing.Size(1024, 720);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.gb_Facility.ResumeLayout(false);
            this.gb_Facility.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Facilities)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearToolStripMenuItem;
        private System.Windows.Forms.Label lbl_gbFeedback;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tb_Email;
        private System.Windows.Forms.TextBox tb_Fax;
        private System.Windows.Forms.TextBox tb_Phone;
        private System.Windows.Forms.TextBox tb_Zip;
        private System.Windows.Forms.TextBox tb_State;
        private System.Windows.Forms.TextBox tb_City;
        private System.Windows.Forms.TextBox tb_addr2;
        private System.Windows.Forms.TextBox tb_addr1;
        private System.Windows.Forms.TextBox tb_name;
        private System.Windows.Forms.TextBox tb_code;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tb_MedDir;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox tb_LabDir;
        private System.Windows.Forms.GroupBox gb_Facility;
        private System.Windows.Forms.Button button1;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_Facilities;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox cb_FacilityType;
        private System.Windows.Forms.Button btn_Save_Update;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.TextBox tb_DirInitial;
        private System.Windows.Forms.TextBox tb_DirFirstNme;
        private System.Windows.Forms.TextBox tb_DirLastName;
        private System.Windows.Forms.TextBox tb_DirTitle;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox tb_Mne;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.TextBox tb_CLIA;
        private System.Windows.Forms.Label label21;
    }
}
