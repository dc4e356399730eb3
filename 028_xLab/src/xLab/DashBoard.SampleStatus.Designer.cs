namespace xLab
{
    partial class DashBoard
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DashBoard));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.helpF1ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.fg_Dashboard = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.gb_Qualifiers = new System.Windows.Forms.GroupBox();
            this.tboxRowFilter = new System.Windows.Forms.TextBox();
            this.pb_Find = new System.Windows.Forms.PictureBox();
            this.pb_Clear = new System.Windows.Forms.PictureBox();
            this.tb_PatientFind = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.gcb_Facilities = new xWidgets.GenericComboBoxEx();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.rb_VerifiedBoth = new System.Windows.Forms.RadioButton();
            this.rb_NotVerified = new System.Windows.Forms.RadioButton();
            this.rb_Verified = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.rb_ReceivedBoth = new System.Windows.Forms.RadioButton();
            this.rb_NotReceived = new System.Windows.Forms.RadioButton();
            this.rb_Received = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rb_CollectedBoth = new System.Windows.Forms.RadioButton();
            this.rb_NotCollected = new System.Windows.Forms.RadioButton();
            this.rb_Collected = new System.Windows.Forms.RadioButton();
            this.ckb_ExcludeReported = new System.Windows.Forms.CheckBox();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Dashboard)).BeginInit();
            this.gb_Qualifiers.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pb_Find)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_Clear)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.menuStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.menuStrip1.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.menuStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpF1ToolStripMenuItem1});
            this.menuStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(79, 24);
            this.menuStrip1.TabIndex = 7;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // helpF1ToolStripMenuItem1
            // 
            this.helpF1ToolStripMenuItem1.Name = "helpF1ToolStripMenuItem1";
            this.helpF1ToolStripMenuItem1.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.helpF1ToolStripMenuItem1.Size = new System.Drawing.Size(67, 20);
            this.helpF1ToolStripMenuItem1.Text = "Help (F1)";
            // 
            // fg_Dashboard
            // 
            this.fg_Dashboard.ColumnInfo = "10,1,0,0,0,95,Columns:";
            this.fg_Dashboard.Location = new System.Drawing.Point(15, 151);
            this.fg_Dashboard.Name = "fg_Dashboard";
            this.fg_Dashboard.Rows.DefaultSize = 19;
            this.fg_Dashboard.Size = new System.Drawing.Size(995, 542);
            this.fg_Dashboard.TabIndex = 8;
            // 
            // gb_Qualifiers
            // 
            this.gb_Qualifiers.Controls.Add(this.ckb_ExcludeReported);
            this.gb_Qualifiers.Controls.Add(this.tboxRowFilter);
            this.gb_Qualifiers.Controls.Add(this.pb_Find);
            this.gb_Qualifiers.Controls.Add(this.pb_Clear);
            this.gb_Qualifiers.Controls.Add(this.tb_PatientFind);
            this.gb_Qualifiers.Controls.Add(this.label1);
            this.gb_Qualifiers.Controls.Add(this.gcb_Facilities);
            this.gb_Qualifiers.Controls.Add(this.groupBox3);
            this.gb_Qualifiers.Controls.Add(this.groupBox2);
            this.gb_Qualifiers.Controls.Add(this.groupBox1);
            this.gb_Qualifiers.Location = new System.Drawing.Point(13, 29);
            this.gb_Qualifiers.Name = "gb_Qualifiers";
            this.gb_Qualifiers.Size = new System.Drawing.Size(996, 116);
            this.gb_Qualifiers.TabIndex = 9;
            this.gb_Qualifiers.TabStop = false;
            this.gb_Qualifiers.Text = "Qualifiers";
            // 
            // tboxRowFilter
            // 
            this.tboxRowFilter.Location = new System.Drawing.Point(489, 81);
            this.tboxRowFilter.Name = "tboxRowFilter";
            this.tboxRowFilter.Size = new System.Drawing.Size(479, 20);
            this.tboxRowFilter.TabIndex = 131;
            this.tboxRowFilter.Visible = false;
            this.tboxRowFilter.Leave += new System.EventHandler(this.tboxRowFilter_Leave);
            // 
            // pb_Find
            // 
            this.pb_Find.BackColor = System.Drawing.Color.Transparent;
            this.pb_Find.BackgroundImage = global::xLab.Properties.Resources.search2;
            this.pb_Find.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pb_Find.Location = new System.Drawing.Point(622, 53);
            this.pb_Find.Name = "pb_Find";
            this.pb_Find.Size = new System.Drawing.Size(20, 20);
            this.pb_Find.TabIndex = 130;
            this.pb_Find.TabStop = false;
            this.pb_Find.Click += new System.EventHandler(this.pb_Find_Click);
            // 
            // pb_Clear
            // 
            this.pb_Clear.BackColor = System.Drawing.Color.Transparent;
            this.pb_Clear.BackgroundImage = global::xLab.Properties.Resources._2010ButtonCloseH;
            this.pb_Clear.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pb_Clear.Location = new System.Drawing.Point(948, 53);
            this.pb_Clear.Name = "pb_Clear";
            this.pb_Clear.Size = new System.Drawing.Size(20, 20);
            this.pb_Clear.TabIndex = 129;
            this.pb_Clear.TabStop = false;
            this.pb_Clear.Click += new System.EventHandler(this.pb_Clear_Click);
            // 
            // tb_PatientFind
            // 
            this.tb_PatientFind.Location = new System.Drawing.Point(642, 53);
            this.tb_PatientFind.Name = "tb_PatientFind";
            this.tb_PatientFind.Size = new System.Drawing.Size(306, 20);
            this.tb_PatientFind.TabIndex = 126;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(597, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(39, 13);
            this.label1.TabIndex = 125;
            this.label1.Text = "Facility";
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
            this.gcb_Facilities.Location = new System.Drawing.Point(642, 19);
            this.gcb_Facilities.Name = "gcb_Facilities";
            this.gcb_Facilities.NameWidth = 0;
            this.gcb_Facilities.Opts = ((System.Collections.Generic.List<int>)(resources.GetObject("gcb_Facilities.Opts")));
            this.gcb_Facilities.SelectedRow = null;
            this.gcb_Facilities.Size = new System.Drawing.Size(334, 20);
            this.gcb_Facilities.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.gcb_Facilities.TabIndex = 124;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.rb_VerifiedBoth);
            this.groupBox3.Controls.Add(this.rb_NotVerified);
            this.groupBox3.Controls.Add(this.rb_Verified);
            this.groupBox3.Location = new System.Drawing.Point(295, 11);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(106, 89);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Verified";
            // 
            // rb_VerifiedBoth
            // 
            this.rb_VerifiedBoth.AutoSize = true;
            this.rb_VerifiedBoth.Checked = true;
            this.rb_VerifiedBoth.Location = new System.Drawing.Point(6, 65);
            this.rb_VerifiedBoth.Name = "rb_VerifiedBoth";
            this.rb_VerifiedBoth.Size = new System.Drawing.Size(47, 17);
            this.rb_VerifiedBoth.TabIndex = 5;
            this.rb_VerifiedBoth.TabStop = true;
            this.rb_VerifiedBoth.Text = "Both";
            this.rb_VerifiedBoth.UseVisualStyleBackColor = true;
            this.rb_VerifiedBoth.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
            // 
            // rb_NotVerified
            // 
            this.rb_NotVerified.AutoSize = true;
            this.rb_NotVerified.Location = new System.Drawing.Point(6, 42);
            this.rb_NotVerified.Name = "rb_NotVerified";
            this.rb_NotVerified.Size = new System.Drawing.Size(80, 17);
            this.rb_NotVerified.TabIndex = 4;
            this.rb_NotVerified.Text = "Not Verified";
            this.rb_NotVerified.UseVisualStyleBackColor = true;
            this.rb_NotVerified.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
            // 
            // rb_Verified
            // 
            this.rb_Verified.AutoSize = true;
            this.rb_Verified.Location = new System.Drawing.Point(6, 19);
            this.rb_Verified.Name = "rb_Verified";
            this.rb_Verified.Size = new System.Drawing.Size(60, 17);
            this.rb_Verified.TabIndex = 3;
            this.rb_Verified.Text = "Verified";
            this.rb_Verified.UseVisualStyleBackColor = true;
            this.rb_Verified.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.rb_ReceivedBoth);
            this.groupBox2.Controls.Add(this.rb_NotReceived);
            this.groupBox2.Controls.Add(this.rb_Received);
            this.groupBox2.Location = new System.Drawing.Point(183, 11);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(106, 90);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Received";
            // 
            // rb_ReceivedBoth
            // 
            this.rb_ReceivedBoth.AutoSize = true;
            this.rb_ReceivedBoth.Checked = true;
            this.rb_ReceivedBoth.Location = new System.Drawing.Point(15, 65);
            this.rb_ReceivedBoth.Name = "rb_ReceivedBoth";
            this.rb_ReceivedBoth.Size = new System.Drawing.Size(47, 17);
            this.rb_ReceivedBoth.TabIndex = 2;
            this.rb_ReceivedBoth.TabStop = true;
            this.rb_ReceivedBoth.Text = "Both";
            this.rb_ReceivedBoth.UseVisualStyleBackColor = true;
            this.rb_ReceivedBoth.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
            // 
            // rb_NotReceived
            // 
            this.rb_NotReceived.AutoSize = true;
            this.rb_NotReceived.Location = new System.Drawing.Point(15, 42);
            this.rb_NotReceived.Name = "rb_NotReceived";
            this.rb_NotReceived.Size = new System.Drawing.Size(91, 17);
            this.rb_NotReceived.TabIndex = 1;
            this.rb_NotReceived.Text = "Not Received";
            this.rb_NotReceived.UseVisualStyleBackColor = true;
            this.rb_NotReceived.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
            // 
            // rb_Received
            // 
            this.rb_Received.AutoSize = true;
            this.rb_Received.Location = new System.Drawing.Point(15, 19);
            this.rb_Received.Name = "rb_Received";
            this.rb_Received.Size = new System.Drawing.Size(71, 17);
            this.rb_Received.TabIndex = 0;
            this.rb_Received.Text = "Received";
            this.rb_Received.UseVisualStyleBackColor = true;
            this.rb_Received.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rb_CollectedBoth);
            this.groupBox1.Controls.Add(this.rb_NotCollected);
            this.groupBox1.Controls.Add(this.rb_Collected);
            this.groupBox1.Location = new System.Drawing.Point(57, 11);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(120, 90);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Collected ";
            // 
            // rb_CollectedBoth
            // 
            this.rb_CollectedBoth.AutoSize = true;
            this.rb_CollectedBoth.Checked = true;
            this.rb_CollectedBoth.Location = new System.Drawing.Point(6, 65);
            this.rb_CollectedBoth.Name = "rb_CollectedBoth";
            this.rb_CollectedBoth.Size = new System.Drawing.Size(47, 17);
            this.rb_CollectedBoth.TabIndex = 2;
            this.rb_CollectedBoth.TabStop = true;
            this.rb_CollectedBoth.Text = "Both";
            this.rb_CollectedBoth.UseVisualStyleBackColor = true;
            this.rb_CollectedBoth.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
            // 
            // rb_NotCollected
            // 
            this.rb_NotCollected.AutoSize = true;
            this.rb_NotCollected.Location = new System.Drawing.Point(6, 42);
            this.rb_NotCollected.Name = "rb_NotCollected";
            this.rb_NotCollected.Size = new System.Drawing.Size(89, 17);
            this.rb_NotCollected.TabIndex = 1;
            this.rb_NotCollected.Text = "Not Collected";
            this.rb_NotCollected.UseVisualStyleBackColor = true;
            this.rb_NotCollected.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
            // 
            // rb_Collected
            // 
            this.rb_Collected.AutoSize = true;
            this.rb_Collected.Location = new System.Drawing.Point(6, 19);
            this.rb_Collected.Name = "rb_Collected";
            this.rb_Collected.Size = new System.Drawing.Size(69, 17);
            this.rb_Collected.TabIndex = 0;
            this.rb_Collected.Text = "Collected";
            this.rb_Collected.UseVisualStyleBackColor = true;
            this.rb_Collected.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
            // 
            // ckb_ExcludeReported
            // 
            this.ckb_ExcludeReported.AutoSize = true;
            this.ckb_ExcludeReported.Location = new System.Drawing.Point(419, 21);
            this.ckb_ExcludeReported.Name = "ckb_ExcludeReported";
            this.ckb_ExcludeReported.Size = new System.Drawing.Size(111, 17);
            this.ckb_ExcludeReported.TabIndex = 132;
            this.ckb_ExcludeReported.Text = "Exclude Reported";
            this.ckb_ExcludeReported.UseVisualStyleBackColor = true;
            this.ckb_ExcludeReported.CheckedChanged += new System.EventHandler(this.ckb_ExcludeReported_CheckedChanged);
            // 
            // DashBoard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gb_Qualifiers);
            this.Controls.Add(this.fg_Dashboard);
            this.Controls.Add(this.menuStrip1);
            this.Name = "DashBoard";
            this.Size = new System.Drawing.Size(1024, 710);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Dashboard)).EndInit();
            this.gb_Qualifiers.ResumeLayout(false);
            this.gb_Qualifiers.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pb_Find)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_Clear)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem helpF1ToolStripMenuItem1;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_Dashboard;
        private System.Windows.Forms.GroupBox gb_Qualifiers;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.RadioButton rb_VerifiedBoth;
        private System.Windows.Forms.RadioButton rb_NotVerified;
        private System.Windows.Forms.RadioButton rb_Verified;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RadioButton rb_ReceivedBoth;
        private System.Windows.Forms.RadioButton rb_NotReceived;
        private System.Windows.Forms.RadioButton rb_Received;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rb_CollectedBoth;
        private System.Windows.Forms.RadioButton rb_NotCollected;
        private System.Windows.Forms.RadioButton rb_Collected;
        private System.Windows.Forms.Label label1;
        private xWidgets.GenericComboBoxEx gcb_Facilities;
        private System.Windows.Forms.TextBox tb_PatientFind;
        private System.Windows.Forms.PictureBox pb_Clear;
        private System.Windows.Forms.PictureBox pb_Find;
        private System.Windows.Forms.TextBox tboxRowFilter;
        private System.Windows.Forms.CheckBox ckb_ExcludeReported;
    }
}
