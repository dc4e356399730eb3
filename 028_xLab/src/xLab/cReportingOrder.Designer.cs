namespace xLab
{
    partial class cReportingOrder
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
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lbl_ordername = new System.Windows.Forms.Label();
            this.tb_Name = new System.Windows.Forms.TextBox();
            this.cb_ReportOrderName = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.gb_Tests = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.fg_Tests = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.gb_Results = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.fg_Results = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.ckb_OrderableOnly = new System.Windows.Forms.CheckBox();
            this.menuStrip1.SuspendLayout();
            this.gb_Tests.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Tests)).BeginInit();
            this.gb_Results.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Results)).BeginInit();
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
            this.menuStrip1.Size = new System.Drawing.Size(318, 24);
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
            // lbl_ordername
            // 
            this.lbl_ordername.AutoSize = true;
            this.lbl_ordername.Location = new System.Drawing.Point(17, 85);
            this.lbl_ordername.Name = "lbl_ordername";
            this.lbl_ordername.Size = new System.Drawing.Size(99, 13);
            this.lbl_ordername.TabIndex = 58;
            this.lbl_ordername.Text = "Report Order Name";
            // 
            // tb_Name
            // 
            this.tb_Name.Location = new System.Drawing.Point(194, 82);
            this.tb_Name.Name = "tb_Name";
            this.tb_Name.Size = new System.Drawing.Size(224, 20);
            this.tb_Name.TabIndex = 57;
            // 
            // cb_ReportOrderName
            // 
            this.cb_ReportOrderName.FormattingEnabled = true;
            this.cb_ReportOrderName.Location = new System.Drawing.Point(194, 55);
            this.cb_ReportOrderName.Name = "cb_ReportOrderName";
            this.cb_ReportOrderName.Size = new System.Drawing.Size(224, 21);
            this.cb_ReportOrderName.TabIndex = 56;
            this.cb_ReportOrderName.SelectedIndexChanged += new System.EventHandler(this.cb_ReportOrderName_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(17, 58);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(171, 13);
            this.label1.TabIndex = 55;
            this.label1.Text = "Select Report Order to Edit or New";
            // 
            // gb_Tests
            // 
            this.gb_Tests.Controls.Add(this.label4);
            this.gb_Tests.Controls.Add(this.label3);
            this.gb_Tests.Controls.Add(this.fg_Tests);
            this.gb_Tests.Location = new System.Drawing.Point(25, 116);
            this.gb_Tests.Name = "gb_Tests";
            this.gb_Tests.Size = new System.Drawing.Size(427, 570);
            this.gb_Tests.TabIndex = 59;
            this.gb_Tests.TabStop = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(13, 16);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(187, 13);
            this.label4.TabIndex = 58;
            this.label4.Text = "Click on a Test to set it's Results order";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(265, 28);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(156, 13);
            this.label3.TabIndex = 57;
            this.label3.Text = "(Click on column header to sort)";
            // 
            // fg_Tests
            // 
            this.fg_Tests.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_Tests.Location = new System.Drawing.Point(6, 50);
            this.fg_Tests.Name = "fg_Tests";
            this.fg_Tests.Rows.DefaultSize = 19;
            this.fg_Tests.Size = new System.Drawing.Size(415, 501);
            this.fg_Tests.TabIndex = 54;
            this.fg_Tests.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.fg_Tests_AfterEdit);
            // 
            // gb_Results
            // 
            this.gb_Results.Controls.Add(this.label2);
            this.gb_Results.Controls.Add(this.fg_Results);
            this.gb_Results.Location = new System.Drawing.Point(572, 116);
            this.gb_Results.Name = "gb_Results";
            this.gb_Results.Size = new System.Drawing.Size(328, 569);
            this.gb_Results.TabIndex = 60;
            this.gb_Results.TabStop = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(161, 28);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(156, 13);
            this.label2.TabIndex = 56;
            this.label2.Text = "(Click on column header to sort)";
            // 
            // fg_Results
            // 
            this.fg_Results.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_Results.Location = new System.Drawing.Point(10, 50);
            this.fg_Results.Name = "fg_Results";
            this.fg_Results.Rows.DefaultSize = 19;
            this.fg_Results.Size = new System.Drawing.Size(307, 505);
            this.fg_Results.TabIndex = 55;
            this.fg_Results.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.fg_Results_AfterEdit);
            // 
            // ckb_OrderableOnly
            // 
            this.ckb_OrderableOnly.AutoSize = true;
            this.ckb_OrderableOnly.Location = new System.Drawing.Point(477, 56);
            this.ckb_OrderableOnly.Name = "ckb_OrderableOnly";
            this.ckb_OrderableOnly.Size = new System.Drawing.Size(160, 17);
            this.ckb_OrderableOnly.TabIndex = 61;
            this.ckb_OrderableOnly.Text = "Display only Orderable Tests";
            this.ckb_OrderableOnly.UseVisualStyleBackColor = true;
            this.ckb_OrderableOnly.CheckedChanged += new System.EventHandler(this.ckb_OrderableOnly_CheckedChanged);
            // 
            // cReportingOrder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ckb_OrderableOnly);
            this.Controls.Add(this.gb_Results);
            this.Controls.Add(this.gb_Tests);
            this.Controls.Add(this.lbl_ordername);
            this.Controls.Add(this.tb_Name);
            this.Controls.Add(this.cb_ReportOrderName);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.menuStrip1);
            this.Name = "cReportingOrder";
            this.Size = new System.Drawing.Size(1024, 720);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.gb_Tests.ResumeLayout(false);
            this.gb_Tests.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Tests)).EndInit();
            this.gb_Results.ResumeLayout(false);
            this.gb_Results.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Results)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.Label lbl_ordername;
        private System.Windows.Forms.TextBox tb_Name;
        private System.Windows.Forms.ComboBox cb_ReportOrderName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox gb_Tests;
        private System.Windows.Forms.GroupBox gb_Results;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_Tests;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_Results;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox ckb_OrderableOnly;
    }
}
