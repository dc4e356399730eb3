namespace xLab
{
    partial class cCriticalCalls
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(cCriticalCalls));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hL7FileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cSVFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.excelFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpF1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gb_List = new System.Windows.Forms.GroupBox();
            this.fg_CallList = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.btn_ExportToExcel = new System.Windows.Forms.Button();
            this.gcb_Facilities = new xWidgets.GenericComboBoxEx();
            this.lbl_Facility = new System.Windows.Forms.Label();
            this.rb_ToCall = new System.Windows.Forms.RadioButton();
            this.rb_CallAudit = new System.Windows.Forms.RadioButton();
            this.dttb_Starting = new xWidgets.DateTextBox();
            this.lbl_Starting = new System.Windows.Forms.Label();
            this.lbl_Ending = new System.Windows.Forms.Label();
            this.dttb_Ending = new xWidgets.DateTextBox();
            this.btn_DisplayAudit = new System.Windows.Forms.Button();
            this.err = new System.Windows.Forms.ErrorProvider(this.components);
            this.fg_Audit = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.gb_Audit = new System.Windows.Forms.GroupBox();
            this.lbl_AuditExport = new System.Windows.Forms.Label();
            this.menuStrip1.SuspendLayout();
            this.gb_List.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_CallList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.err)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Audit)).BeginInit();
            this.gb_Audit.SuspendLayout();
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
            this.helpF1ToolStripMenuItem});
            this.menuStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(272, 24);
            this.menuStrip1.TabIndex = 47;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F10;
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(69, 20);
            this.saveToolStripMenuItem.Text = "Save(F10)";
            this.saveToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // clearToolStripMenuItem
            // 
            this.clearToolStripMenuItem.Name = "clearToolStripMenuItem";
            this.clearToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F11;
            this.clearToolStripMenuItem.Size = new System.Drawing.Size(72, 20);
            this.clearToolStripMenuItem.Text = "Clear(F11)";
            this.clearToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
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
            this.hL7FileToolStripMenuItem.Size = new System.Drawing.Size(122, 22);
            this.hL7FileToolStripMenuItem.Text = "HL-7 File";
            // 
            // cSVFileToolStripMenuItem
            // 
            this.cSVFileToolStripMenuItem.Name = "cSVFileToolStripMenuItem";
            this.cSVFileToolStripMenuItem.Size = new System.Drawing.Size(122, 22);
            this.cSVFileToolStripMenuItem.Text = "CSV File";
            // 
            // excelFileToolStripMenuItem
            // 
            this.excelFileToolStripMenuItem.Name = "excelFileToolStripMenuItem";
            this.excelFileToolStripMenuItem.Size = new System.Drawing.Size(122, 22);
            this.excelFileToolStripMenuItem.Text = "Excel File";
            // 
            // helpF1ToolStripMenuItem
            // 
            this.helpF1ToolStripMenuItem.Name = "helpF1ToolStripMenuItem";
            this.helpF1ToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.helpF1ToolStripMenuItem.Size = new System.Drawing.Size(64, 20);
            this.helpF1ToolStripMenuItem.Text = "Help(F1)";
            // 
            // gb_List
            // 
            this.gb_List.Controls.Add(this.fg_CallList);
            this.gb_List.Location = new System.Drawing.Point(854, 40);
            this.gb_List.Name = "gb_List";
            this.gb_List.Size = new System.Drawing.Size(81, 25);
            this.gb_List.TabIndex = 48;
            this.gb_List.TabStop = false;
            this.gb_List.Text = "To Call List";
            // 
            // fg_CallList
            // 
            this.fg_CallList.ColumnInfo = "10,1,0,0,0,95,Columns:";
            this.fg_CallList.Location = new System.Drawing.Point(15, 31);
            this.fg_CallList.Name = "fg_CallList";
            this.fg_CallList.Rows.DefaultSize = 19;
            this.fg_CallList.Size = new System.Drawing.Size(936, 515);
            this.fg_CallList.TabIndex = 0;
            // 
            // btn_ExportToExcel
            // 
            this.btn_ExportToExcel.Location = new System.Drawing.Point(849, 551);
            this.btn_ExportToExcel.Name = "btn_ExportToExcel";
            this.btn_ExportToExcel.Size = new System.Drawing.Size(97, 23);
            this.btn_ExportToExcel.TabIndex = 1;
            this.btn_ExportToExcel.Text = "Export to Excel";
            this.btn_ExportToExcel.UseVisualStyleBackColor = true;
            this.btn_ExportToExcel.Click += new System.EventHandler(this.btn_ExportToExcel_Click);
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
            this.gcb_Facilities.Location = new System.Drawing.Point(468, 40);
            this.gcb_Facilities.Name = "gcb_Facilities";
            this.gcb_Facilities.NameWidth = 0;
            this.gcb_Facilities.Opts = ((System.Collections.Generic.List<int>)(resources.GetObject("gcb_Facilities.Opts")));
            this.gcb_Facilities.SelectedRow = null;
            this.gcb_Facilities.Size = new System.Drawing.Size(334, 20);
            this.gcb_Facilities.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.gcb_Facilities.TabIndex = 121;
            // 
            // lbl_Facility
            // 
            this.lbl_Facility.AutoSize = true;
            this.lbl_Facility.Location = new System.Drawing.Point(423, 45);
            this.lbl_Facility.Name = "lbl_Facility";
            this.lbl_Facility.Size = new System.Drawing.Size(39, 13);
            this.lbl_Facility.TabIndex = 122;
            this.lbl_Facility.Text = "Facility";
            // 
            // rb_ToCall
            // 
            this.rb_ToCall.AutoSize = true;
            this.rb_ToCall.Location = new System.Drawing.Point(39, 58);
            this.rb_ToCall.Name = "rb_ToCall";
            this.rb_ToCall.Size = new System.Drawing.Size(77, 17);
            this.rb_ToCall.TabIndex = 123;
            this.rb_ToCall.Text = "To Call List";
            this.rb_ToCall.UseVisualStyleBackColor = true;
            this.rb_ToCall.CheckedChanged += new System.EventHandler(this.rb_ToCall_CheckedChanged);
            // 
            // rb_CallAudit
            // 
            this.rb_CallAudit.AutoSize = true;
            this.rb_CallAudit.Location = new System.Drawing.Point(39, 81);
            this.rb_CallAudit.Name = "rb_CallAudit";
            this.rb_CallAudit.Size = new System.Drawing.Size(81, 17);
            this.rb_CallAudit.TabIndex = 124;
            this.rb_CallAudit.Text = "Called Audit";
            this.rb_CallAudit.UseVisualStyleBackColor = true;
            this.rb_CallAudit.CheckedChanged += new System.EventHandler(this.rb_CallAudit_CheckedChanged);
            // 
            // dttb_Starting
            // 
            this.dttb_Starting.AllowEmpty = false;
            this.dttb_Starting.AllowFuture = false;
            this.dttb_Starting.DateFormat = null;
            this.dttb_Starting.DateMask = "00/00/0000";
            this.dttb_Starting.Datetime = new System.DateTime(((long)(0)));
            this.dttb_Starting.Location = new System.Drawing.Point(206, 78);
            this.dttb_Starting.Mask = "00/00/0000";
            this.dttb_Starting.Name = "dttb_Starting";
            this.dttb_Starting.Size = new System.Drawing.Size(78, 20);
            this.dttb_Starting.TabIndex = 125;
            this.dttb_Starting.ValidationError = "";
            this.dttb_Starting.TextChanged += new System.EventHandler(this.dttb_Starting_TextChanged);
            // 
            // lbl_Starting
            // 
            this.lbl_Starting.AutoSize = true;
            this.lbl_Starting.Location = new System.Drawing.Point(137, 81);
            this.lbl_Starting.Name = "lbl_Starting";
            this.lbl_Starting.Size = new System.Drawing.Size(63, 13);
            this.lbl_Starting.TabIndex = 126;
            this.lbl_Starting.Text = "Starting On:";
            // 
            // lbl_Ending
            // 
            this.lbl_Ending.AutoSize = true;
            this.lbl_Ending.Location = new System.Drawing.Point(309, 81);
            this.lbl_Ending.Name = "lbl_Ending";
            this.lbl_Ending.Size = new System.Drawing.Size(60, 13);
            this.lbl_Ending.TabIndex = 128;
            this.lbl_Ending.Text = "Ending On:";
            // 
            // dttb_Ending
            // 
            this.dttb_Ending.AllowEmpty = false;
            this.dttb_Ending.AllowFuture = true;
            this.dttb_Ending.DateFormat = null;
            this.dttb_Ending.DateMask = "00/00/0000";
            this.dttb_Ending.Datetime = new System.DateTime(((long)(0)));
            this.dttb_Ending.Location = new System.Drawing.Point(375, 78);
            this.dttb_Ending.Mask = "00/00/0000";
            this.dttb_Ending.Name = "dttb_Ending";
            this.dttb_Ending.Size = new System.Drawing.Size(78, 20);
            this.dttb_Ending.TabIndex = 127;
            this.dttb_Ending.ValidationError = "";
            this.dttb_Ending.TextChanged += new System.EventHandler(this.dttb_Ending_TextChanged);
            // 
            // btn_DisplayAudit
            // 
            this.btn_DisplayAudit.Location = new System.Drawing.Point(481, 76);
            this.btn_DisplayAudit.Name = "btn_DisplayAudit";
            this.btn_DisplayAudit.Size = new System.Drawing.Size(114, 23);
            this.btn_DisplayAudit.TabIndex = 129;
            this.btn_DisplayAudit.Text = "Display Audit";
            this.btn_DisplayAudit.UseVisualStyleBackColor = true;
            this.btn_DisplayAudit.Visible = false;
            this.btn_DisplayAudit.Click += new System.EventHandler(this.btn_DisplayAudit_Click);
            // 
            // err
            // 
            this.err.ContainerControl = this;
            // 
            // fg_Audit
            // 
            this.fg_Audit.ColumnInfo = "10,1,0,0,0,95,Columns:";
            this.fg_Audit.Location = new System.Drawing.Point(6, 19);
            this.fg_Audit.Name = "fg_Audit";
            this.fg_Audit.Rows.DefaultSize = 19;
            this.fg_Audit.Size = new System.Drawing.Size(940, 526);
            this.fg_Audit.TabIndex = 2;
            // 
            // gb_Audit
            // 
            this.gb_Audit.Controls.Add(this.btn_ExportToExcel);
            this.gb_Audit.Controls.Add(this.fg_Audit);
            this.gb_Audit.Location = new System.Drawing.Point(15, 105);
            this.gb_Audit.Name = "gb_Audit";
            this.gb_Audit.Size = new System.Drawing.Size(952, 580);
            this.gb_Audit.TabIndex = 130;
            this.gb_Audit.TabStop = false;
            this.gb_Audit.Text = "Call Audit";
            // 
            // lbl_AuditExport
            // 
            this.lbl_AuditExport.AutoSize = true;
            this.lbl_AuditExport.Location = new System.Drawing.Point(617, 81);
            this.lbl_AuditExport.Name = "lbl_AuditExport";
            this.lbl_AuditExport.Size = new System.Drawing.Size(119, 13);
            this.lbl_AuditExport.TabIndex = 131;
            this.lbl_AuditExport.Text = "Audit Export Successful";
            // 
            // cCriticalCalls
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lbl_AuditExport);
            this.Controls.Add(this.gb_Audit);
            this.Controls.Add(this.btn_DisplayAudit);
            this.Controls.Add(this.lbl_Ending);
            this.Controls.Add(this.dttb_Ending);
            this.Controls.Add(this.lbl_Starting);
            this.Controls.Add(this.dttb_Starting);
            this.Controls.Add(this.rb_CallAudit);
            this.Controls.Add(this.rb_ToCall);
            this.Controls.Add(this.lbl_Facility);
            this.Controls.Add(this.gcb_Facilities);
            this.Controls.Add(this.gb_List);
            this.Controls.Add(this.menuStrip1);
            this.Name = "cCriticalCalls";
            this.Size = new System.Drawing.Size(1024, 720);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.gb_List.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fg_CallList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.err)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Audit)).EndInit();
            this.gb_Audit.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem hL7FileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cSVFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem excelFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpF1ToolStripMenuItem;
        private System.Windows.Forms.GroupBox gb_List;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_CallList;
        private xWidgets.GenericComboBoxEx gcb_Facilities;
        private System.Windows.Forms.Label lbl_Facility;
        private System.Windows.Forms.RadioButton rb_ToCall;
        private System.Windows.Forms.RadioButton rb_CallAudit;
        private xWidgets.DateTextBox dttb_Starting;
        private System.Windows.Forms.Label lbl_Starting;
        private System.Windows.Forms.Label lbl_Ending;
        private xWidgets.DateTextBox dttb_Ending;
        private System.Windows.Forms.Button btn_DisplayAudit;
        private System.Windows.Forms.ErrorProvider err;
        private System.Windows.Forms.Button btn_ExportToExcel;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_Audit;
        private System.Windows.Forms.GroupBox gb_Audit;
        private System.Windows.Forms.Label lbl_AuditExport;
    }
}
