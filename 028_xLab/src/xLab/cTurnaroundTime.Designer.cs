namespace xLab
{
    partial class cTurnaroundTime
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(cTurnaroundTime));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.helpF1ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.label1 = new System.Windows.Forms.Label();
            this.gcb_Facilities = new xWidgets.GenericComboBoxEx();
            this.fg_Orderable = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.btn_ClearSearch = new System.Windows.Forms.Button();
            this.tb_Search = new System.Windows.Forms.TextBox();
            this.gb_Limits = new System.Windows.Forms.GroupBox();
            this.lbl_LabDefaults = new System.Windows.Forms.Label();
            this.lbl_Limits = new System.Windows.Forms.Label();
            this.btn_Save = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.gcb_Priority = new xWidgets.GenericComboBoxEx();
            this.fg_TurnAroundLimits = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.gb_Orderable = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.gb_LimitEntry = new System.Windows.Forms.GroupBox();
            this.lbl_SetLimitsFor = new System.Windows.Forms.Label();
            this.btn_SetDefaults = new System.Windows.Forms.Button();
            this.lbl_Saved = new System.Windows.Forms.Label();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Orderable)).BeginInit();
            this.gb_Limits.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_TurnAroundLimits)).BeginInit();
            this.gb_Orderable.SuspendLayout();
            this.gb_LimitEntry.SuspendLayout();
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
            this.menuStrip1.TabIndex = 8;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // helpF1ToolStripMenuItem1
            // 
            this.helpF1ToolStripMenuItem1.Name = "helpF1ToolStripMenuItem1";
            this.helpF1ToolStripMenuItem1.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.helpF1ToolStripMenuItem1.Size = new System.Drawing.Size(67, 20);
            this.helpF1ToolStripMenuItem1.Text = "Help (F1)";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(621, 52);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(39, 13);
            this.label1.TabIndex = 127;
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
            this.gcb_Facilities.Location = new System.Drawing.Point(666, 49);
            this.gcb_Facilities.Name = "gcb_Facilities";
            this.gcb_Facilities.NameWidth = 0;
            this.gcb_Facilities.Opts = ((System.Collections.Generic.List<int>)(resources.GetObject("gcb_Facilities.Opts")));
            this.gcb_Facilities.SelectedRow = null;
            this.gcb_Facilities.Size = new System.Drawing.Size(334, 20);
            this.gcb_Facilities.Style = DevComponents.DotNetBar.eDotNetBarStyle.OfficeMobile2014;
            this.gcb_Facilities.TabIndex = 126;
            // 
            // fg_Orderable
            // 
            this.fg_Orderable.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_Orderable.Location = new System.Drawing.Point(17, 39);
            this.fg_Orderable.Name = "fg_Orderable";
            this.fg_Orderable.Rows.DefaultSize = 19;
            this.fg_Orderable.Size = new System.Drawing.Size(355, 512);
            this.fg_Orderable.TabIndex = 128;
            // 
            // btn_ClearSearch
            // 
            this.btn_ClearSearch.BackgroundImage = global::xLab.Properties.Resources.x_mark_256;
            this.btn_ClearSearch.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn_ClearSearch.Location = new System.Drawing.Point(200, 11);
            this.btn_ClearSearch.Name = "btn_ClearSearch";
            this.btn_ClearSearch.Size = new System.Drawing.Size(28, 23);
            this.btn_ClearSearch.TabIndex = 130;
            this.btn_ClearSearch.UseVisualStyleBackColor = true;
            this.btn_ClearSearch.Click += new System.EventHandler(this.btn_ClearSearch_Click);
            // 
            // tb_Search
            // 
            this.tb_Search.Location = new System.Drawing.Point(17, 13);
            this.tb_Search.Name = "tb_Search";
            this.tb_Search.Size = new System.Drawing.Size(184, 20);
            this.tb_Search.TabIndex = 129;
            this.tb_Search.TextChanged += new System.EventHandler(this.tb_Search_TextChanged);
            // 
            // gb_Limits
            // 
            this.gb_Limits.Controls.Add(this.gb_LimitEntry);
            this.gb_Limits.Controls.Add(this.lbl_LabDefaults);
            this.gb_Limits.Controls.Add(this.label2);
            this.gb_Limits.Controls.Add(this.gcb_Priority);
            this.gb_Limits.Location = new System.Drawing.Point(25, 62);
            this.gb_Limits.Name = "gb_Limits";
            this.gb_Limits.Size = new System.Drawing.Size(590, 601);
            this.gb_Limits.TabIndex = 131;
            this.gb_Limits.TabStop = false;
            // 
            // lbl_LabDefaults
            // 
            this.lbl_LabDefaults.AutoSize = true;
            this.lbl_LabDefaults.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_LabDefaults.ForeColor = System.Drawing.Color.Red;
            this.lbl_LabDefaults.Location = new System.Drawing.Point(312, 28);
            this.lbl_LabDefaults.Name = "lbl_LabDefaults";
            this.lbl_LabDefaults.Size = new System.Drawing.Size(162, 13);
            this.lbl_LabDefaults.TabIndex = 5;
            this.lbl_LabDefaults.Text = "Setting Laboratory Defaults";
            // 
            // lbl_Limits
            // 
            this.lbl_Limits.AutoSize = true;
            this.lbl_Limits.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Limits.Location = new System.Drawing.Point(64, 76);
            this.lbl_Limits.Name = "lbl_Limits";
            this.lbl_Limits.Size = new System.Drawing.Size(429, 26);
            this.lbl_Limits.TabIndex = 4;
            this.lbl_Limits.Text = "Limits are entered in the form of Days:Hours:Minutes.  All three parameters\r\nmust be entered even if 0. Example: 0:4:30 = 0 days, 4 hours, 30 minutes";
            // 
            // btn_Save
            // 
            this.btn_Save.Location = new System.Drawing.Point(462, 474);
            this.btn_Save.Name = "btn_Save";
            this.btn_Save.Size = new System.Drawing.Size(75, 23);
            this.btn_Save.TabIndex = 3;
            this.btn_Save.Text = "Save";
            this.btn_Save.UseVisualStyleBackColor = true;
            this.btn_Save.Click += new System.EventHandler(this.btn_Save_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(5, 28);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(71, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Select Priority";
            // 
            // gcb_Priority
            // 
            this.gcb_Priority.CodeWidth = 0;
            this.gcb_Priority.DisplayMember = "Text";
            this.gcb_Priority.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.gcb_Priority.FacilityColumn = null;
            this.gcb_Priority.FacilityId = null;
            this.gcb_Priority.FormattingEnabled = true;
            this.gcb_Priority.ItemHeight = 14;
            this.gcb_Priority.Location = new System.Drawing.Point(82, 25);
            this.gcb_Priority.Name = "gcb_Priority";
            this.gcb_Priority.NameWidth = 0;
            this.gcb_Priority.Opts = ((System.Collections.Generic.List<int>)(resources.GetObject("gcb_Priority.Opts")));
            this.gcb_Priority.SelectedRow = null;
            this.gcb_Priority.Size = new System.Drawing.Size(211, 20);
            this.gcb_Priority.Style = DevComponents.DotNetBar.eDotNetBarStyle.OfficeMobile2014;
            this.gcb_Priority.TabIndex = 1;
            // 
            // fg_TurnAroundLimits
            // 
            this.fg_TurnAroundLimits.ColumnInfo = "10,1,0,0,0,-1,Columns:";
            this.fg_TurnAroundLimits.Location = new System.Drawing.Point(18, 115);
            this.fg_TurnAroundLimits.Name = "fg_TurnAroundLimits";
            this.fg_TurnAroundLimits.Size = new System.Drawing.Size(519, 353);
            this.fg_TurnAroundLimits.TabIndex = 0;
            // 
            // gb_Orderable
            // 
            this.gb_Orderable.Controls.Add(this.btn_SetDefaults);
            this.gb_Orderable.Controls.Add(this.btn_ClearSearch);
            this.gb_Orderable.Controls.Add(this.tb_Search);
            this.gb_Orderable.Controls.Add(this.fg_Orderable);
            this.gb_Orderable.Location = new System.Drawing.Point(628, 99);
            this.gb_Orderable.Name = "gb_Orderable";
            this.gb_Orderable.Size = new System.Drawing.Size(383, 564);
            this.gb_Orderable.TabIndex = 132;
            this.gb_Orderable.TabStop = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.Color.FromArgb(255, 102, 0);
            this.label5.Location = new System.Drawing.Point(25, 29);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(175, 16);
            this.label5.TabIndex = 133;
            this.label5.Text = "Turnaround Time Setup";
            // 
            // gb_LimitEntry
            // 
            this.gb_LimitEntry.Controls.Add(this.lbl_Saved);
            this.gb_LimitEntry.Controls.Add(this.lbl_SetLimitsFor);
            this.gb_LimitEntry.Controls.Add(this.lbl_Limits);
            this.gb_LimitEntry.Controls.Add(this.btn_Save);
            this.gb_LimitEntry.Controls.Add(this.fg_TurnAroundLimits);
            this.gb_LimitEntry.Location = new System.Drawing.Point(15, 71);
            this.gb_LimitEntry.Name = "gb_LimitEntry";
            this.gb_LimitEntry.Size = new System.Drawing.Size(556, 517);
            this.gb_LimitEntry.TabIndex = 6;
            this.gb_LimitEntry.TabStop = false;
            // 
            // lbl_SetLimitsFor
            // 
            this.lbl_SetLimitsFor.AutoSize = true;
            this.lbl_SetLimitsFor.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_SetLimitsFor.Location = new System.Drawing.Point(49, 30);
            this.lbl_SetLimitsFor.Name = "lbl_SetLimitsFor";
            this.lbl_SetLimitsFor.Size = new System.Drawing.Size(106, 13);
            this.lbl_SetLimitsFor.TabIndex = 5;
            this.lbl_SetLimitsFor.Text = "Setting Limits for:";
            // 
            // btn_SetDefaults
            // 
            this.btn_SetDefaults.Location = new System.Drawing.Point(234, 10);
            this.btn_SetDefaults.Name = "btn_SetDefaults";
            this.btn_SetDefaults.Size = new System.Drawing.Size(123, 23);
            this.btn_SetDefaults.TabIndex = 131;
            this.btn_SetDefaults.Text = "Set Defaults";
            this.btn_SetDefaults.UseVisualStyleBackColor = true;
            this.btn_SetDefaults.Click += new System.EventHandler(this.btn_SetDefaults_Click);
            // 
            // lbl_Saved
            // 
            this.lbl_Saved.AutoSize = true;
            this.lbl_Saved.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Saved.Location = new System.Drawing.Point(30, 482);
            this.lbl_Saved.Name = "lbl_Saved";
            this.lbl_Saved.Size = new System.Drawing.Size(43, 13);
            this.lbl_Saved.TabIndex = 6;
            this.lbl_Saved.Text = "Saved";
            // 
            // cTurnaroundTime
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label5);
            this.Controls.Add(this.gb_Orderable);
            this.Controls.Add(this.gb_Limits);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.gcb_Facilities);
            this.Controls.Add(this.menuStrip1);
            this.Name = "cTurnaroundTime";
            this.Size = new System.Drawing.Size(1024, 710);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Orderable)).EndInit();
            this.gb_Limits.ResumeLayout(false);
            this.gb_Limits.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_TurnAroundLimits)).EndInit();
            this.gb_Orderable.ResumeLayout(false);
            this.gb_Orderable.PerformLayout();
            this.gb_LimitEntry.ResumeLayout(false);
            this.gb_LimitEntry.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem helpF1ToolStripMenuItem1;
        private System.Windows.Forms.Label label1;
        private xWidgets.GenericComboBoxEx gcb_Facilities;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_Orderable;
        private System.Windows.Forms.Button btn_ClearSearch;
        private System.Windows.Forms.TextBox tb_Search;
        private System.Windows.Forms.GroupBox gb_Limits;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_TurnAroundLimits;
        private System.Windows.Forms.Button btn_Save;
        private System.Windows.Forms.Label label2;
        private xWidgets.GenericComboBoxEx gcb_Priority;
        private System.Windows.Forms.Label lbl_Limits;
        private System.Windows.Forms.GroupBox gb_Orderable;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label lbl_LabDefaults;
        private System.Windows.Forms.GroupBox gb_LimitEntry;
        private System.Windows.Forms.Label lbl_SetLimitsFor;
        private System.Windows.Forms.Button btn_SetDefaults;
        private System.Windows.Forms.Label lbl_Saved;
    }
}
