namespace xLab
{
    partial class cMedicalNecessity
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(cMedicalNecessity));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.updateICDLinksToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tab_Manual = new System.Windows.Forms.TabPage();
            this.gb_CptIcd = new System.Windows.Forms.GroupBox();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.tb_Icd = new System.Windows.Forms.TextBox();
            this.btn_SaveUpdate = new System.Windows.Forms.Button();
            this.tb_CPT = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.btn_AddNew = new System.Windows.Forms.Button();
            this.lbl_LoadingData = new System.Windows.Forms.Label();
            this.gcb_LoadState = new xWidgets.GenericComboBoxEx();
            this.label4 = new System.Windows.Forms.Label();
            this.fg_Manual = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tab_Import = new System.Windows.Forms.TabPage();
            this.btn_save = new System.Windows.Forms.Button();
            this.btn_Import = new System.Windows.Forms.Button();
            this.gcb_State = new xWidgets.GenericComboBoxEx();
            this.label3 = new System.Windows.Forms.Label();
            this.fg_Maping = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tb_ImportFile = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btn_Browse = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.cb_ImportVendor = new System.Windows.Forms.ComboBox();
            this.err = new System.Windows.Forms.ErrorProvider(this.components);
            this.gb_Setup = new System.Windows.Forms.GroupBox();
            this.rtb_Progress = new System.Windows.Forms.RichTextBox();
            this.pb_reading = new System.Windows.Forms.ProgressBar();
            this.menuStrip1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tab_Manual.SuspendLayout();
            this.gb_CptIcd.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Manual)).BeginInit();
            this.tab_Import.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Maping)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.err)).BeginInit();
            this.gb_Setup.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.menuStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveToolStripMenuItem,
            this.helpToolStripMenuItem,
            this.updateICDLinksToolStripMenuItem});
            this.menuStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(260, 24);
            this.menuStrip1.TabIndex = 50;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F10;
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(72, 20);
            this.saveToolStripMenuItem.Text = "Save (F10)";
            this.saveToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(67, 20);
            this.helpToolStripMenuItem.Text = "Help (F1)";
            // 
            // updateICDLinksToolStripMenuItem
            // 
            this.updateICDLinksToolStripMenuItem.Name = "updateICDLinksToolStripMenuItem";
            this.updateICDLinksToolStripMenuItem.Size = new System.Drawing.Size(109, 20);
            this.updateICDLinksToolStripMenuItem.Text = "Update ICD Links";
            this.updateICDLinksToolStripMenuItem.Click += new System.EventHandler(this.updateICDLinksToolStripMenuItem_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tab_Manual);
            this.tabControl1.Controls.Add(this.tab_Import);
            this.tabControl1.Location = new System.Drawing.Point(14, 50);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(1007, 641);
            this.tabControl1.TabIndex = 51;
            // 
            // tab_Manual
            // 
            this.tab_Manual.Controls.Add(this.gb_CptIcd);
            this.tab_Manual.Controls.Add(this.btn_AddNew);
            this.tab_Manual.Controls.Add(this.lbl_LoadingData);
            this.tab_Manual.Controls.Add(this.gcb_LoadState);
            this.tab_Manual.Controls.Add(this.label4);
            this.tab_Manual.Controls.Add(this.fg_Manual);
            this.tab_Manual.Location = new System.Drawing.Point(4, 22);
            this.tab_Manual.Name = "tab_Manual";
            this.tab_Manual.Padding = new System.Windows.Forms.Padding(3);
            this.tab_Manual.Size = new System.Drawing.Size(999, 615);
            this.tab_Manual.TabIndex = 0;
            this.tab_Manual.Text = "Manual Configuration";
            this.tab_Manual.UseVisualStyleBackColor = true;
            // 
            // gb_CptIcd
            // 
            this.gb_CptIcd.Controls.Add(this.btn_Cancel);
            this.gb_CptIcd.Controls.Add(this.tb_Icd);
            this.gb_CptIcd.Controls.Add(this.btn_SaveUpdate);
            this.gb_CptIcd.Controls.Add(this.tb_CPT);
            this.gb_CptIcd.Controls.Add(this.label6);
            this.gb_CptIcd.Controls.Add(this.label5);
            this.gb_CptIcd.Location = new System.Drawing.Point(455, 42);
            this.gb_CptIcd.Name = "gb_CptIcd";
            this.gb_CptIcd.Size = new System.Drawing.Size(518, 516);
            this.gb_CptIcd.TabIndex = 12;
            this.gb_CptIcd.TabStop = false;
            this.gb_CptIcd.Text = "groupBox1";
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Location = new System.Drawing.Point(12, 472);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 6;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // tb_Icd
            // 
            this.tb_Icd.Location = new System.Drawing.Point(37, 104);
            this.tb_Icd.Multiline = true;
            this.tb_Icd.Name = "tb_Icd";
            this.tb_Icd.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tb_Icd.Size = new System.Drawing.Size(452, 296);
            this.tb_Icd.TabIndex = 5;
            // 
            // btn_SaveUpdate
            // 
            this.btn_SaveUpdate.Location = new System.Drawing.Point(414, 472);
            this.btn_SaveUpdate.Name = "btn_SaveUpdate";
            this.btn_SaveUpdate.Size = new System.Drawing.Size(75, 23);
            this.btn_SaveUpdate.TabIndex = 4;
            this.btn_SaveUpdate.Text = "Save";
            this.btn_SaveUpdate.UseVisualStyleBackColor = true;
            this.btn_SaveUpdate.Click += new System.EventHandler(this.btn_SaveUpdate_Click);
            // 
            // tb_CPT
            // 
            this.tb_CPT.Location = new System.Drawing.Point(93, 44);
            this.tb_CPT.MaxLength = 6;
            this.tb_CPT.Name = "tb_CPT";
            this.tb_CPT.Size = new System.Drawing.Size(100, 20);
            this.tb_CPT.TabIndex = 2;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(31, 77);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(171, 13);
            this.label6.TabIndex = 1;
            this.label6.Text = "Comma separated List of ICD code";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(31, 47);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(56, 13);
            this.label5.TabIndex = 0;
            this.label5.Text = "CPT Code";
            // 
            // btn_AddNew
            // 
            this.btn_AddNew.Location = new System.Drawing.Point(37, 583);
            this.btn_AddNew.Name = "btn_AddNew";
            this.btn_AddNew.Size = new System.Drawing.Size(127, 23);
            this.btn_AddNew.TabIndex = 11;
            this.btn_AddNew.Text = "Add a new CPT code";
            this.btn_AddNew.UseVisualStyleBackColor = true;
            this.btn_AddNew.Click += new System.EventHandler(this.btn_AddNew_Click);
            // 
            // lbl_LoadingData
            // 
            this.lbl_LoadingData.AutoSize = true;
            this.lbl_LoadingData.Location = new System.Drawing.Point(339, 11);
            this.lbl_LoadingData.Name = "lbl_LoadingData";
            this.lbl_LoadingData.Size = new System.Drawing.Size(128, 13);
            this.lbl_LoadingData.TabIndex = 10;
            this.lbl_LoadingData.Text = "Loading data, please wait";
            // 
            // gcb_LoadState
            // 
            this.gcb_LoadState.CodeWidth = 0;
            this.gcb_LoadState.DisplayMember = "Text";
            this.gcb_LoadState.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.gcb_LoadState.FacilityColumn = null;
            this.gcb_LoadState.FacilityId = null;
            this.gcb_LoadState.FormattingEnabled = true;
            this.gcb_LoadState.ItemHeight = 14;
            this.gcb_LoadState.Location = new System.Drawing.Point(97, 6);
            this.gcb_LoadState.Name = "gcb_LoadState";
            this.gcb_LoadState.NameWidth = 0;
            this.gcb_LoadState.Opts = ((System.Collections.Generic.List<int>)(resources.GetObject("gcb_LoadState.Opts")));
            this.gcb_LoadState.SelectedRow = null;
            this.gcb_LoadState.Size = new System.Drawing.Size(215, 20);
            this.gcb_LoadState.Style = (DevComponents.DotNetBar.eDotNetBarStyle)9;
            this.gcb_LoadState.TabIndex = 9;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(23, 11);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(68, 13);
            this.label4.TabIndex = 8;
            this.label4.Text = "Select State:";
            // 
            // fg_Manual
            // 
            this.fg_Manual.AllowFiltering = true;
            this.fg_Manual.ColumnInfo = "10,1,0,0,0,-1,Columns:";
            this.fg_Manual.Location = new System.Drawing.Point(15, 42);
            this.fg_Manual.Name = "fg_Manual";
            this.fg_Manual.Size = new System.Drawing.Size(412, 516);
            this.fg_Manual.TabIndex = 0;
            // 
            // tab_Import
            // 
            this.tab_Import.Controls.Add(this.gb_Setup);
            this.tab_Import.Controls.Add(this.btn_save);
            this.tab_Import.Controls.Add(this.fg_Maping);
            this.tab_Import.Location = new System.Drawing.Point(4, 22);
            this.tab_Import.Name = "tab_Import";
            this.tab_Import.Padding = new System.Windows.Forms.Padding(3);
            this.tab_Import.Size = new System.Drawing.Size(999, 615);
            this.tab_Import.TabIndex = 1;
            this.tab_Import.Text = "Import";
            this.tab_Import.UseVisualStyleBackColor = true;
            // 
            // btn_save
            // 
            this.btn_save.Location = new System.Drawing.Point(851, 564);
            this.btn_save.Name = "btn_save";
            this.btn_save.Size = new System.Drawing.Size(75, 23);
            this.btn_save.TabIndex = 9;
            this.btn_save.Text = "Save";
            this.btn_save.UseVisualStyleBackColor = true;
            this.btn_save.Click += new System.EventHandler(this.btn_save_Click);
            // 
            // btn_Import
            // 
            this.btn_Import.Location = new System.Drawing.Point(703, 74);
            this.btn_Import.Name = "btn_Import";
            this.btn_Import.Size = new System.Drawing.Size(75, 23);
            this.btn_Import.TabIndex = 8;
            this.btn_Import.Text = "Import";
            this.btn_Import.UseVisualStyleBackColor = true;
            this.btn_Import.Click += new System.EventHandler(this.btn_Import_Click);
            // 
            // gcb_State
            // 
            this.gcb_State.CodeWidth = 0;
            this.gcb_State.DisplayMember = "Text";
            this.gcb_State.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.gcb_State.FacilityColumn = null;
            this.gcb_State.FacilityId = null;
            this.gcb_State.FormattingEnabled = true;
            this.gcb_State.ItemHeight = 14;
            this.gcb_State.Location = new System.Drawing.Point(101, 36);
            this.gcb_State.Name = "gcb_State";
            this.gcb_State.NameWidth = 0;
            this.gcb_State.Opts = ((System.Collections.Generic.List<int>)(resources.GetObject("gcb_State.Opts")));
            this.gcb_State.SelectedRow = null;
            this.gcb_State.Size = new System.Drawing.Size(215, 20);
            this.gcb_State.Style = (DevComponents.DotNetBar.eDotNetBarStyle)9;
            this.gcb_State.TabIndex = 7;
            this.gcb_State.SelectedIndexChanged += new System.EventHandler(this.gcb_State_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(27, 41);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(68, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Select State:";
            // 
            // fg_Maping
            // 
            this.fg_Maping.ColumnInfo = "10,1,0,0,0,-1,Columns:";
            this.fg_Maping.Location = new System.Drawing.Point(22, 284);
            this.fg_Maping.Name = "fg_Maping";
            this.fg_Maping.Size = new System.Drawing.Size(904, 246);
            this.fg_Maping.TabIndex = 5;
            // 
            // tb_ImportFile
            // 
            this.tb_ImportFile.Location = new System.Drawing.Point(306, 12);
            this.tb_ImportFile.Name = "tb_ImportFile";
            this.tb_ImportFile.Size = new System.Drawing.Size(376, 20);
            this.tb_ImportFile.TabIndex = 4;
            this.tb_ImportFile.TextChanged += new System.EventHandler(this.tb_ImportFile_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(241, 15);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(59, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Select File:";
            // 
            // btn_Browse
            // 
            this.btn_Browse.Location = new System.Drawing.Point(703, 12);
            this.btn_Browse.Name = "btn_Browse";
            this.btn_Browse.Size = new System.Drawing.Size(75, 23);
            this.btn_Browse.TabIndex = 2;
            this.btn_Browse.Text = "Browse";
            this.btn_Browse.UseVisualStyleBackColor = true;
            this.btn_Browse.Click += new System.EventHandler(this.btn_Browse_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(44, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Vendor:";
            // 
            // cb_ImportVendor
            // 
            this.cb_ImportVendor.FormattingEnabled = true;
            this.cb_ImportVendor.Location = new System.Drawing.Point(66, 9);
            this.cb_ImportVendor.Name = "cb_ImportVendor";
            this.cb_ImportVendor.Size = new System.Drawing.Size(162, 21);
            this.cb_ImportVendor.TabIndex = 0;
            this.cb_ImportVendor.SelectedIndexChanged += new System.EventHandler(this.cb_ImportVendor_SelectedIndexChanged);
            // 
            // err
            // 
            this.err.ContainerControl = this;
            // 
            // gb_Setup
            // 
            this.gb_Setup.Controls.Add(this.pb_reading);
            this.gb_Setup.Controls.Add(this.rtb_Progress);
            this.gb_Setup.Controls.Add(this.btn_Import);
            this.gb_Setup.Controls.Add(this.gcb_State);
            this.gb_Setup.Controls.Add(this.label3);
            this.gb_Setup.Controls.Add(this.tb_ImportFile);
            this.gb_Setup.Controls.Add(this.label2);
            this.gb_Setup.Controls.Add(this.btn_Browse);
            this.gb_Setup.Controls.Add(this.label1);
            this.gb_Setup.Controls.Add(this.cb_ImportVendor);
            this.gb_Setup.Location = new System.Drawing.Point(6, 6);
            this.gb_Setup.Name = "gb_Setup";
            this.gb_Setup.Size = new System.Drawing.Size(955, 228);
            this.gb_Setup.TabIndex = 10;
            this.gb_Setup.TabStop = false;
            // 
            // rtb_Progress
            // 
            this.rtb_Progress.Location = new System.Drawing.Point(13, 76);
            this.rtb_Progress.Name = "rtb_Progress";
            this.rtb_Progress.Size = new System.Drawing.Size(668, 106);
            this.rtb_Progress.TabIndex = 9;
            this.rtb_Progress.Text = "";
            // 
            // pb_reading
            // 
            this.pb_reading.Location = new System.Drawing.Point(14, 195);
            this.pb_reading.Name = "pb_reading";
            this.pb_reading.Size = new System.Drawing.Size(923, 18);
            this.pb_reading.TabIndex = 10;
            // 
            // cMedicalNecessity
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.menuStrip1);
            this.Name = "cMedicalNecessity";
            this.Size = new System.Drawing.Size(1024, 720);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tab_Manual.ResumeLayout(false);
            this.tab_Manual.PerformLayout();
            this.gb_CptIcd.ResumeLayout(false);
            this.gb_CptIcd.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Manual)).EndInit();
            this.tab_Import.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fg_Maping)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.err)).EndInit();
            this.gb_Setup.ResumeLayout(false);
            this.gb_Setup.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tab_Manual;
        private System.Windows.Forms.TabPage tab_Import;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cb_ImportVendor;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btn_Browse;
        private System.Windows.Forms.TextBox tb_ImportFile;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_Maping;
        private System.Windows.Forms.Label label3;
        private xWidgets.GenericComboBoxEx gcb_State;
        private System.Windows.Forms.Button btn_Import;
        private System.Windows.Forms.ErrorProvider err;
        private System.Windows.Forms.Button btn_save;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_Manual;
        private xWidgets.GenericComboBoxEx gcb_LoadState;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lbl_LoadingData;
        private System.Windows.Forms.GroupBox gb_CptIcd;
        private System.Windows.Forms.Button btn_SaveUpdate;
        private System.Windows.Forms.TextBox tb_CPT;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button btn_AddNew;
        private System.Windows.Forms.TextBox tb_Icd;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.ToolStripMenuItem updateICDLinksToolStripMenuItem;
        private System.Windows.Forms.GroupBox gb_Setup;
        private System.Windows.Forms.RichTextBox rtb_Progress;
        private System.Windows.Forms.ProgressBar pb_reading;
    }
}
