namespace xLab
{
    partial class cSalesReps
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(cSalesReps));
            this.gb_SalesRep = new System.Windows.Forms.GroupBox();
            this.ptb_Fax = new xWidgets.PhoneTextBoxEx();
            this.ptb_Cell = new xWidgets.PhoneTextBoxEx();
            this.ptb_Home = new xWidgets.PhoneTextBoxEx();
            this.label6 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.clb_Active = new System.Windows.Forms.CheckBox();
            this.gcb_Facility = new xWidgets.GenericComboBoxEx();
            this.lbl_Facility = new System.Windows.Forms.Label();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.tb_Password = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.btn_SaveUpdate = new System.Windows.Forms.Button();
            this.label16 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tb_Email = new System.Windows.Forms.TextBox();
            this.tb_Zip = new System.Windows.Forms.TextBox();
            this.tb_State = new System.Windows.Forms.TextBox();
            this.tb_City = new System.Windows.Forms.TextBox();
            this.tb_addr2 = new System.Windows.Forms.TextBox();
            this.tb_addr1 = new System.Windows.Forms.TextBox();
            this.tb_Middle = new System.Windows.Forms.TextBox();
            this.tb_Fname = new System.Windows.Forms.TextBox();
            this.tb_Lname = new System.Windows.Forms.TextBox();
            this.tb_code = new System.Windows.Forms.TextBox();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lbl_Header = new System.Windows.Forms.Label();
            this.gb_SalesRepList = new System.Windows.Forms.GroupBox();
            this.btn_NewRep = new System.Windows.Forms.Button();
            this.fg_SalesRep = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.err = new System.Windows.Forms.ErrorProvider(this.components);
            this.gb_Locations = new System.Windows.Forms.GroupBox();
            this.ar_Locations = new xWidgets.AddRemoveItems();
            this.gb_SalesRep.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.gb_SalesRepList.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_SalesRep)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.err)).BeginInit();
            this.gb_Locations.SuspendLayout();
            this.SuspendLayout();
            // 
            // gb_SalesRep
            // 
            this.gb_SalesRep.Controls.Add(this.ptb_Fax);
            this.gb_SalesRep.Controls.Add(this.ptb_Cell);
            this.gb_SalesRep.Controls.Add(this.ptb_Home);
            this.gb_SalesRep.Controls.Add(this.label6);
            this.gb_SalesRep.Controls.Add(this.label2);
            this.gb_SalesRep.Controls.Add(this.clb_Active);
            this.gb_SalesRep.Controls.Add(this.gcb_Facility);
            this.gb_SalesRep.Controls.Add(this.lbl_Facility);
            this.gb_SalesRep.Controls.Add(this.btn_Cancel);
            this.gb_SalesRep.Controls.Add(this.tb_Password);
            this.gb_SalesRep.Controls.Add(this.label20);
            this.gb_SalesRep.Controls.Add(this.btn_SaveUpdate);
            this.gb_SalesRep.Controls.Add(this.label16);
            this.gb_SalesRep.Controls.Add(this.label15);
            this.gb_SalesRep.Controls.Add(this.label14);
            this.gb_SalesRep.Controls.Add(this.label13);
            this.gb_SalesRep.Controls.Add(this.label11);
            this.gb_SalesRep.Controls.Add(this.label10);
            this.gb_SalesRep.Controls.Add(this.label9);
            this.gb_SalesRep.Controls.Add(this.label17);
            this.gb_SalesRep.Controls.Add(this.label5);
            this.gb_SalesRep.Controls.Add(this.label4);
            this.gb_SalesRep.Controls.Add(this.label3);
            this.gb_SalesRep.Controls.Add(this.label1);
            this.gb_SalesRep.Controls.Add(this.tb_Email);
            this.gb_SalesRep.Controls.Add(this.tb_Zip);
            this.gb_SalesRep.Controls.Add(this.tb_State);
            this.gb_SalesRep.Controls.Add(this.tb_City);
            this.gb_SalesRep.Controls.Add(this.tb_addr2);
            this.gb_SalesRep.Controls.Add(this.tb_addr1);
            this.gb_SalesRep.Controls.Add(this.tb_Middle);
            this.gb_SalesRep.Controls.Add(this.tb_Fname);
            this.gb_SalesRep.Controls.Add(this.tb_Lname);
            this.gb_SalesRep.Controls.Add(this.tb_code);
            this.gb_SalesRep.Location = new System.Drawing.Point(41, 89);
            this.gb_SalesRep.Name = "gb_SalesRep";
            this.gb_SalesRep.Size = new System.Drawing.Size(931, 235);
            this.gb_SalesRep.TabIndex = 72;
            this.gb_SalesRep.TabStop = false;
            // 
            // ptb_Fax
            // 
            this.ptb_Fax.AllowEmpty = true;
            this.ptb_Fax.Location = new System.Drawing.Point(430, 108);
            this.ptb_Fax.Mask = "(999)999-9999";
            this.ptb_Fax.Name = "ptb_Fax";
            this.ptb_Fax.PhoneMask = "(999)999-9999";
            this.ptb_Fax.Size = new System.Drawing.Size(100, 20);
            this.ptb_Fax.TabIndex = 85;
            this.ptb_Fax.Tag = "faxphone";
            // 
            // ptb_Cell
            // 
            this.ptb_Cell.AllowEmpty = true;
            this.ptb_Cell.Location = new System.Drawing.Point(281, 108);
            this.ptb_Cell.Mask = "(999)-999-9999";
            this.ptb_Cell.Name = "ptb_Cell";
            this.ptb_Cell.PhoneMask = "(999)-999-9999";
            this.ptb_Cell.Size = new System.Drawing.Size(100, 20);
            this.ptb_Cell.TabIndex = 84;
            this.ptb_Cell.Tag = "cellphone";
            // 
            // ptb_Home
            // 
            this.ptb_Home.AllowEmpty = true;
            this.ptb_Home.Location = new System.Drawing.Point(128, 108);
            this.ptb_Home.Mask = "(999)-999-9999";
            this.ptb_Home.Name = "ptb_Home";
            this.ptb_Home.PhoneMask = "(999)-999-9999";
            this.ptb_Home.Size = new System.Drawing.Size(100, 20);
            this.ptb_Home.TabIndex = 83;
            this.ptb_Home.Tag = "homephone";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(251, 112);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(24, 13);
            this.label6.TabIndex = 81;
            this.label6.Text = "Cell";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(82, 112);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(38, 13);
            this.label2.TabIndex = 80;
            this.label2.Text = "Home:";
            // 
            // clb_Active
            // 
            this.clb_Active.AutoSize = true;
            this.clb_Active.Location = new System.Drawing.Point(15, 141);
            this.clb_Active.Name = "clb_Active";
            this.clb_Active.Size = new System.Drawing.Size(64, 17);
            this.clb_Active.TabIndex = 79;
            this.clb_Active.Tag = "active";
            this.clb_Active.Text = "Inactive";
            this.clb_Active.UseVisualStyleBackColor = true;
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
            this.gcb_Facility.Location = new System.Drawing.Point(128, 138);
            this.gcb_Facility.Name = "gcb_Facility";
            this.gcb_Facility.NameWidth = 0;
            this.gcb_Facility.Opts = ((System.Collections.Generic.List<int>)(resources.GetObject("gcb_Facility.Opts")));
            this.gcb_Facility.SelectedRow = null;
            this.gcb_Facility.Size = new System.Drawing.Size(211, 20);
            this.gcb_Facility.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.gcb_Facility.TabIndex = 78;
            this.gcb_Facility.Visible = false;
            // 
            // lbl_Facility
            // 
            this.lbl_Facility.AutoSize = true;
            this.lbl_Facility.Location = new System.Drawing.Point(83, 141);
            this.lbl_Facility.Name = "lbl_Facility";
            this.lbl_Facility.Size = new System.Drawing.Size(39, 13);
            this.lbl_Facility.TabIndex = 77;
            this.lbl_Facility.Text = "Facility";
            this.lbl_Facility.Visible = false;
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Location = new System.Drawing.Point(6, 177);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 22;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // tb_Password
            // 
            this.tb_Password.Location = new System.Drawing.Point(644, 135);
            this.tb_Password.MaxLength = 60;
            this.tb_Password.Name = "tb_Password";
            this.tb_Password.PasswordChar = '*';
            this.tb_Password.Size = new System.Drawing.Size(178, 20);
            this.tb_Password.TabIndex = 18;
            this.tb_Password.Tag = "emailpassword";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(547, 138);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(81, 13);
            this.label20.TabIndex = 74;
            this.label20.Text = "eMail Password";
            // 
            // btn_SaveUpdate
            // 
            this.btn_SaveUpdate.Location = new System.Drawing.Point(849, 177);
            this.btn_SaveUpdate.Name = "btn_SaveUpdate";
            this.btn_SaveUpdate.Size = new System.Drawing.Size(75, 23);
            this.btn_SaveUpdate.TabIndex = 19;
            this.btn_SaveUpdate.Text = "button1";
            this.btn_SaveUpdate.UseVisualStyleBackColor = true;
            this.btn_SaveUpdate.Click += new System.EventHandler(this.btn_SaveUpdate_Click);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(553, 112);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(75, 13);
            this.label16.TabIndex = 68;
            this.label16.Text = "E-mail address";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(400, 112);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(24, 13);
            this.label15.TabIndex = 67;
            this.label15.Text = "Fax";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(14, 112);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(55, 13);
            this.label14.TabIndex = 66;
            this.label14.Text = "Phone #\'s";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(541, 74);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(50, 13);
            this.label13.TabIndex = 65;
            this.label13.Text = "Zip Code";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(365, 77);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(32, 13);
            this.label11.TabIndex = 63;
            this.label11.Text = "State";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(54, 74);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(24, 13);
            this.label10.TabIndex = 62;
            this.label10.Text = "City";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(375, 51);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(31, 13);
            this.label9.TabIndex = 61;
            this.label9.Text = "Suite";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(12, 51);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(76, 13);
            this.label17.TabIndex = 60;
            this.label17.Text = "Street Address";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(456, 25);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(69, 13);
            this.label5.TabIndex = 57;
            this.label5.Text = "Middle Name";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(167, 22);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(57, 13);
            this.label4.TabIndex = 56;
            this.label4.Text = "First Name";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(650, 25);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(58, 13);
            this.label3.TabIndex = 55;
            this.label3.Text = "Last Name";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(32, 13);
            this.label1.TabIndex = 53;
            this.label1.Text = "Code";
            // 
            // tb_Email
            // 
            this.tb_Email.Location = new System.Drawing.Point(644, 109);
            this.tb_Email.MaxLength = 64;
            this.tb_Email.Name = "tb_Email";
            this.tb_Email.Size = new System.Drawing.Size(280, 20);
            this.tb_Email.TabIndex = 17;
            this.tb_Email.Tag = "email";
            // 
            // tb_Zip
            // 
            this.tb_Zip.Location = new System.Drawing.Point(607, 71);
            this.tb_Zip.MaxLength = 10;
            this.tb_Zip.Name = "tb_Zip";
            this.tb_Zip.Size = new System.Drawing.Size(77, 20);
            this.tb_Zip.TabIndex = 12;
            this.tb_Zip.Tag = "zip";
            // 
            // tb_State
            // 
            this.tb_State.Location = new System.Drawing.Point(403, 71);
            this.tb_State.MaxLength = 40;
            this.tb_State.Name = "tb_State";
            this.tb_State.Size = new System.Drawing.Size(124, 20);
            this.tb_State.TabIndex = 11;
            this.tb_State.Tag = "state";
            // 
            // tb_City
            // 
            this.tb_City.Location = new System.Drawing.Point(94, 71);
            this.tb_City.MaxLength = 40;
            this.tb_City.Name = "tb_City";
            this.tb_City.Size = new System.Drawing.Size(258, 20);
            this.tb_City.TabIndex = 10;
            this.tb_City.Tag = "city";
            // 
            // tb_addr2
            // 
            this.tb_addr2.Location = new System.Drawing.Point(422, 48);
            this.tb_addr2.MaxLength = 64;
            this.tb_addr2.Name = "tb_addr2";
            this.tb_addr2.Size = new System.Drawing.Size(209, 20);
            this.tb_addr2.TabIndex = 9;
            this.tb_addr2.Tag = "addr2";
            // 
            // tb_addr1
            // 
            this.tb_addr1.Location = new System.Drawing.Point(94, 45);
            this.tb_addr1.MaxLength = 64;
            this.tb_addr1.Name = "tb_addr1";
            this.tb_addr1.Size = new System.Drawing.Size(276, 20);
            this.tb_addr1.TabIndex = 8;
            this.tb_addr1.Tag = "addr1";
            // 
            // tb_Middle
            // 
            this.tb_Middle.Location = new System.Drawing.Point(541, 22);
            this.tb_Middle.MaxLength = 20;
            this.tb_Middle.Name = "tb_Middle";
            this.tb_Middle.Size = new System.Drawing.Size(100, 20);
            this.tb_Middle.TabIndex = 4;
            this.tb_Middle.Tag = "middle";
            // 
            // tb_Fname
            // 
            this.tb_Fname.Location = new System.Drawing.Point(240, 19);
            this.tb_Fname.MaxLength = 40;
            this.tb_Fname.Name = "tb_Fname";
            this.tb_Fname.Size = new System.Drawing.Size(200, 20);
            this.tb_Fname.TabIndex = 2;
            this.tb_Fname.Tag = "firstname";
            // 
            // tb_Lname
            // 
            this.tb_Lname.Location = new System.Drawing.Point(724, 22);
            this.tb_Lname.MaxLength = 40;
            this.tb_Lname.Name = "tb_Lname";
            this.tb_Lname.Size = new System.Drawing.Size(200, 20);
            this.tb_Lname.TabIndex = 3;
            this.tb_Lname.Tag = "lastname";
            // 
            // tb_code
            // 
            this.tb_code.Location = new System.Drawing.Point(58, 19);
            this.tb_code.MaxLength = 10;
            this.tb_code.Name = "tb_code";
            this.tb_code.Size = new System.Drawing.Size(88, 20);
            this.tb_code.TabIndex = 0;
            this.tb_code.Tag = "code";
            this.tb_code.Leave += new System.EventHandler(this.tb_code_Leave);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.menuStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveToolStripMenuItem,
            this.clearToolStripMenuItem,
            this.helpToolStripMenuItem,
            this.importToolStripMenuItem});
            this.menuStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(281, 24);
            this.menuStrip1.TabIndex = 73;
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
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(55, 20);
            this.helpToolStripMenuItem.Text = "Import";
            // 
            // importToolStripMenuItem
            // 
            this.importToolStripMenuItem.Name = "importToolStripMenuItem";
            this.importToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.importToolStripMenuItem.Size = new System.Drawing.Size(67, 20);
            this.importToolStripMenuItem.Text = "Help (F1)";
            // 
            // lbl_Header
            // 
            this.lbl_Header.AutoSize = true;
            this.lbl_Header.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Header.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(102)))), ((int)(((byte)(0)))));
            this.lbl_Header.Location = new System.Drawing.Point(15, 40);
            this.lbl_Header.Name = "lbl_Header";
            this.lbl_Header.Size = new System.Drawing.Size(108, 16);
            this.lbl_Header.TabIndex = 74;
            this.lbl_Header.Text = "Sales Rep List";
            // 
            // gb_SalesRepList
            // 
            this.gb_SalesRepList.Controls.Add(this.btn_NewRep);
            this.gb_SalesRepList.Controls.Add(this.fg_SalesRep);
            this.gb_SalesRepList.Location = new System.Drawing.Point(538, 40);
            this.gb_SalesRepList.Name = "gb_SalesRepList";
            this.gb_SalesRepList.Size = new System.Drawing.Size(78, 28);
            this.gb_SalesRepList.TabIndex = 75;
            this.gb_SalesRepList.TabStop = false;
            // 
            // btn_NewRep
            // 
            this.btn_NewRep.Location = new System.Drawing.Point(27, 560);
            this.btn_NewRep.Name = "btn_NewRep";
            this.btn_NewRep.Size = new System.Drawing.Size(108, 23);
            this.btn_NewRep.TabIndex = 1;
            this.btn_NewRep.Text = "New Sales Rep";
            this.btn_NewRep.UseVisualStyleBackColor = true;
            this.btn_NewRep.Click += new System.EventHandler(this.btn_NewRep_Click);
            // 
            // fg_SalesRep
            // 
            this.fg_SalesRep.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_SalesRep.Location = new System.Drawing.Point(6, 19);
            this.fg_SalesRep.Name = "fg_SalesRep";
            this.fg_SalesRep.Rows.DefaultSize = 19;
            this.fg_SalesRep.Size = new System.Drawing.Size(556, 512);
            this.fg_SalesRep.TabIndex = 0;
            // 
            // err
            // 
            this.err.ContainerControl = this;
            // 
            // gb_Locations
            // 
            this.gb_Locations.Controls.Add(this.ar_Locations);
            this.gb_Locations.Location = new System.Drawing.Point(41, 330);
            this.gb_Locations.Name = "gb_Locations";
            this.gb_Locations.Size = new System.Drawing.Size(918, 360);
            this.gb_Locations.TabIndex = 77;
            this.gb_Locations.TabStop = false;
            this.gb_Locations.Text = "Locations assigned to this rep";
            this.gb_Locations.Visible = false;
            // 
            // ar_Locations
            // 
            this.ar_Locations.Location = new System.Drawing.Point(144, 21);
            this.ar_Locations.Name = "ar_Locations";
            this.ar_Locations.Size = new System.Drawing.Size(625, 327);
            this.ar_Locations.TabIndex = 75;
            // 
            // cSalesReps
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gb_Locations);
            this.Controls.Add(this.gb_SalesRepList);
            this.Controls.Add(this.lbl_Header);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.gb_SalesRep);
            this.Name = "cSalesReps";
            this.Size = new System.Drawing.Size(1024, 710);
            this.gb_SalesRep.ResumeLayout(false);
            this.gb_SalesRep.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.gb_SalesRepList.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fg_SalesRep)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.err)).EndInit();
            this.gb_Locations.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox gb_SalesRep;
        private xWidgets.GenericComboBoxEx gcb_Facility;
        private System.Windows.Forms.Label lbl_Facility;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.TextBox tb_Password;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Button btn_SaveUpdate;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tb_Email;
        private System.Windows.Forms.TextBox tb_Zip;
        private System.Windows.Forms.TextBox tb_State;
        private System.Windows.Forms.TextBox tb_City;
        private System.Windows.Forms.TextBox tb_addr2;
        private System.Windows.Forms.TextBox tb_addr1;
        private System.Windows.Forms.TextBox tb_Middle;
        private System.Windows.Forms.TextBox tb_Fname;
        private System.Windows.Forms.TextBox tb_Lname;
        private System.Windows.Forms.TextBox tb_code;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importToolStripMenuItem;
        private System.Windows.Forms.Label lbl_Header;
        private System.Windows.Forms.CheckBox clb_Active;
        private System.Windows.Forms.GroupBox gb_SalesRepList;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_SalesRep;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label2;
        private xWidgets.PhoneTextBoxEx ptb_Home;
        private xWidgets.PhoneTextBoxEx ptb_Fax;
        private xWidgets.PhoneTextBoxEx ptb_Cell;
        private System.Windows.Forms.ErrorProvider err;
        private System.Windows.Forms.Button btn_NewRep;
        private System.Windows.Forms.GroupBox gb_Locations;
        private xWidgets.AddRemoveItems ar_Locations;
    }
}
