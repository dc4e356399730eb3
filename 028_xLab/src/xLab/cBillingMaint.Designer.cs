namespace xLab
{
    partial class cBillingMaint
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
            this.tab_CptCodes = new System.Windows.Forms.TabControl();
            this.tab_BillingType = new System.Windows.Forms.TabPage();
            this.btn_AddNew = new System.Windows.Forms.Button();
            this.gb_BillingType = new System.Windows.Forms.GroupBox();
            this.lbl_FeedBack = new System.Windows.Forms.Label();
            this.btn_SaveUpdate = new System.Windows.Forms.Button();
            this.tb_BTDescription = new System.Windows.Forms.TextBox();
            this.tb_BTCode = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.fg_BillType = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tab_FeeSchedule = new System.Windows.Forms.TabPage();
            this.gb_FeeSchedule = new System.Windows.Forms.GroupBox();
            this.lbl_FeeFeedback = new System.Windows.Forms.Label();
            this.cb_CopyFrom = new System.Windows.Forms.ComboBox();
            this.lbl_CopyFrom = new System.Windows.Forms.Label();
            this.fg_FeeSchedule = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.lb_Billtype = new System.Windows.Forms.ListBox();
            this.tab_CptCode = new System.Windows.Forms.TabPage();
            this.fg_CPT = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.label3 = new System.Windows.Forms.Label();
            this.tab_CptCodes.SuspendLayout();
            this.tab_BillingType.SuspendLayout();
            this.gb_BillingType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_BillType)).BeginInit();
            this.tab_FeeSchedule.SuspendLayout();
            this.gb_FeeSchedule.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_FeeSchedule)).BeginInit();
            this.tab_CptCode.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_CPT)).BeginInit();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tab_CptCodes
            // 
            this.tab_CptCodes.Controls.Add(this.tab_BillingType);
            this.tab_CptCodes.Controls.Add(this.tab_FeeSchedule);
            this.tab_CptCodes.Controls.Add(this.tab_CptCode);
            this.tab_CptCodes.Location = new System.Drawing.Point(29, 62);
            this.tab_CptCodes.Name = "tab_CptCodes";
            this.tab_CptCodes.SelectedIndex = 0;
            this.tab_CptCodes.Size = new System.Drawing.Size(962, 641);
            this.tab_CptCodes.TabIndex = 0;
            this.tab_CptCodes.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControl1_Selecting);
            this.tab_CptCodes.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabControl1_Selected);
            // 
            // tab_BillingType
            // 
            this.tab_BillingType.Controls.Add(this.btn_AddNew);
            this.tab_BillingType.Controls.Add(this.gb_BillingType);
            this.tab_BillingType.Controls.Add(this.fg_BillType);
            this.tab_BillingType.Location = new System.Drawing.Point(4, 22);
            this.tab_BillingType.Name = "tab_BillingType";
            this.tab_BillingType.Padding = new System.Windows.Forms.Padding(3);
            this.tab_BillingType.Size = new System.Drawing.Size(954, 615);
            this.tab_BillingType.TabIndex = 0;
            this.tab_BillingType.Text = "Billing Types";
            this.tab_BillingType.UseVisualStyleBackColor = true;
            // 
            // btn_AddNew
            // 
            this.btn_AddNew.Location = new System.Drawing.Point(51, 509);
            this.btn_AddNew.Name = "btn_AddNew";
            this.btn_AddNew.Size = new System.Drawing.Size(144, 23);
            this.btn_AddNew.TabIndex = 2;
            this.btn_AddNew.Text = "Add New Billing Type";
            this.btn_AddNew.UseVisualStyleBackColor = true;
            this.btn_AddNew.Click += new System.EventHandler(this.btn_AddNew_Click);
            // 
            // gb_BillingType
            // 
            this.gb_BillingType.Controls.Add(this.lbl_FeedBack);
            this.gb_BillingType.Controls.Add(this.btn_SaveUpdate);
            this.gb_BillingType.Controls.Add(this.tb_BTDescription);
            this.gb_BillingType.Controls.Add(this.tb_BTCode);
            this.gb_BillingType.Controls.Add(this.label2);
            this.gb_BillingType.Controls.Add(this.label1);
            this.gb_BillingType.Location = new System.Drawing.Point(532, 60);
            this.gb_BillingType.Name = "gb_BillingType";
            this.gb_BillingType.Size = new System.Drawing.Size(318, 257);
            this.gb_BillingType.TabIndex = 1;
            this.gb_BillingType.TabStop = false;
            this.gb_BillingType.Visible = false;
            // 
            // lbl_FeedBack
            // 
            this.lbl_FeedBack.AutoSize = true;
            this.lbl_FeedBack.Location = new System.Drawing.Point(6, 16);
            this.lbl_FeedBack.Name = "lbl_FeedBack";
            this.lbl_FeedBack.Size = new System.Drawing.Size(56, 13);
            this.lbl_FeedBack.TabIndex = 3;
            this.lbl_FeedBack.Text = "FeedBack";
            // 
            // btn_SaveUpdate
            // 
            this.btn_SaveUpdate.Location = new System.Drawing.Point(226, 197);
            this.btn_SaveUpdate.Name = "btn_SaveUpdate";
            this.btn_SaveUpdate.Size = new System.Drawing.Size(75, 23);
            this.btn_SaveUpdate.TabIndex = 4;
            this.btn_SaveUpdate.Text = "button2";
            this.btn_SaveUpdate.UseVisualStyleBackColor = true;
            this.btn_SaveUpdate.Click += new System.EventHandler(this.btn_SaveUpdate_Click);
            // 
            // tb_BTDescription
            // 
            this.tb_BTDescription.Location = new System.Drawing.Point(95, 112);
            this.tb_BTDescription.MaxLength = 30;
            this.tb_BTDescription.Name = "tb_BTDescription";
            this.tb_BTDescription.Size = new System.Drawing.Size(212, 20);
            this.tb_BTDescription.TabIndex = 3;
            this.tb_BTDescription.TextChanged += new System.EventHandler(this.billType_TextChanged);
            // 
            // tb_BTCode
            // 
            this.tb_BTCode.Location = new System.Drawing.Point(95, 73);
            this.tb_BTCode.MaxLength = 12;
            this.tb_BTCode.Name = "tb_BTCode";
            this.tb_BTCode.Size = new System.Drawing.Size(100, 20);
            this.tb_BTCode.TabIndex = 2;
            this.tb_BTCode.TextChanged += new System.EventHandler(this.billType_TextChanged);
            this.tb_BTCode.Validating += new System.ComponentModel.CancelEventHandler(this.tb_BTCode_Validating);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(15, 115);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(63, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Description:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 76);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Code:";
            // 
            // fg_BillType
            // 
            this.fg_BillType.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_BillType.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
            this.fg_BillType.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.fg_BillType.Location = new System.Drawing.Point(6, 22);
            this.fg_BillType.Name = "fg_BillType";
            this.fg_BillType.Rows.DefaultSize = 19;
            this.fg_BillType.Size = new System.Drawing.Size(207, 470);
            this.fg_BillType.TabIndex = 0;
            this.fg_BillType.MouseDown += new System.Windows.Forms.MouseEventHandler(this.fg_BillType_MouseDown);
            // 
            // tab_FeeSchedule
            // 
            this.tab_FeeSchedule.Controls.Add(this.gb_FeeSchedule);
            this.tab_FeeSchedule.Controls.Add(this.lb_Billtype);
            this.tab_FeeSchedule.Location = new System.Drawing.Point(4, 22);
            this.tab_FeeSchedule.Name = "tab_FeeSchedule";
            this.tab_FeeSchedule.Padding = new System.Windows.Forms.Padding(3);
            this.tab_FeeSchedule.Size = new System.Drawing.Size(954, 615);
            this.tab_FeeSchedule.TabIndex = 1;
            this.tab_FeeSchedule.Text = "Fee Schedules";
            this.tab_FeeSchedule.UseVisualStyleBackColor = true;
            // 
            // gb_FeeSchedule
            // 
            this.gb_FeeSchedule.Controls.Add(this.lbl_FeeFeedback);
            this.gb_FeeSchedule.Controls.Add(this.cb_CopyFrom);
            this.gb_FeeSchedule.Controls.Add(this.lbl_CopyFrom);
            this.gb_FeeSchedule.Controls.Add(this.fg_FeeSchedule);
            this.gb_FeeSchedule.Location = new System.Drawing.Point(291, 33);
            this.gb_FeeSchedule.Name = "gb_FeeSchedule";
            this.gb_FeeSchedule.Size = new System.Drawing.Size(640, 567);
            this.gb_FeeSchedule.TabIndex = 6;
            this.gb_FeeSchedule.TabStop = false;
            // 
            // lbl_FeeFeedback
            // 
            this.lbl_FeeFeedback.AutoSize = true;
            this.lbl_FeeFeedback.Location = new System.Drawing.Point(29, 40);
            this.lbl_FeeFeedback.Name = "lbl_FeeFeedback";
            this.lbl_FeeFeedback.Size = new System.Drawing.Size(35, 13);
            this.lbl_FeeFeedback.TabIndex = 5;
            this.lbl_FeeFeedback.Text = "label5";
            this.lbl_FeeFeedback.Visible = false;
            // 
            // cb_CopyFrom
            // 
            this.cb_CopyFrom.FormattingEnabled = true;
            this.cb_CopyFrom.Location = new System.Drawing.Point(162, 12);
            this.cb_CopyFrom.Name = "cb_CopyFrom";
            this.cb_CopyFrom.Size = new System.Drawing.Size(147, 21);
            this.cb_CopyFrom.TabIndex = 4;
            this.cb_CopyFrom.SelectedIndexChanged += new System.EventHandler(this.cb_CopyFrom_SelectedIndexChanged);
            // 
            // lbl_CopyFrom
            // 
            this.lbl_CopyFrom.AutoSize = true;
            this.lbl_CopyFrom.Location = new System.Drawing.Point(27, 15);
            this.lbl_CopyFrom.Name = "lbl_CopyFrom";
            this.lbl_CopyFrom.Size = new System.Drawing.Size(129, 13);
            this.lbl_CopyFrom.TabIndex = 3;
            this.lbl_CopyFrom.Text = "Copy Fee Schedule From:";
            // 
            // fg_FeeSchedule
            // 
            this.fg_FeeSchedule.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_FeeSchedule.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.fg_FeeSchedule.Location = new System.Drawing.Point(22, 65);
            this.fg_FeeSchedule.Name = "fg_FeeSchedule";
            this.fg_FeeSchedule.Rows.DefaultSize = 19;
            this.fg_FeeSchedule.Size = new System.Drawing.Size(606, 479);
            this.fg_FeeSchedule.TabIndex = 1;
            this.fg_FeeSchedule.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.fg_FeeSchedule_AfterEdit);
            // 
            // lb_Billtype
            // 
            this.lb_Billtype.FormattingEnabled = true;
            this.lb_Billtype.Location = new System.Drawing.Point(16, 60);
            this.lb_Billtype.Name = "lb_Billtype";
            this.lb_Billtype.Size = new System.Drawing.Size(120, 160);
            this.lb_Billtype.TabIndex = 2;
            this.lb_Billtype.SelectedIndexChanged += new System.EventHandler(this.lb_Billtype_SelectedIndexChanged);
            // 
            // tab_CptCode
            // 
            this.tab_CptCode.Controls.Add(this.fg_CPT);
            this.tab_CptCode.Location = new System.Drawing.Point(4, 22);
            this.tab_CptCode.Name = "tab_CptCode";
            this.tab_CptCode.Padding = new System.Windows.Forms.Padding(3);
            this.tab_CptCode.Size = new System.Drawing.Size(954, 615);
            this.tab_CptCode.TabIndex = 2;
            this.tab_CptCode.Text = "CPT_Codes";
            this.tab_CptCode.UseVisualStyleBackColor = true;
            // 
            // fg_CPT
            // 
            this.fg_CPT.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_CPT.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.fg_CPT.Location = new System.Drawing.Point(23, 29);
            this.fg_CPT.Name = "fg_CPT";
            this.fg_CPT.Rows.DefaultSize = 19;
            this.fg_CPT.Size = new System.Drawing.Size(399, 529);
            this.fg_CPT.TabIndex = 0;
            this.fg_CPT.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.fg_CPT_AfterEdit);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.menuStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(151, 24);
            this.menuStrip1.TabIndex = 49;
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
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(67, 20);
            this.helpToolStripMenuItem.Text = "Help (F1)";
            this.helpToolStripMenuItem.Click += new System.EventHandler(this.helpToolStripMenuItem_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(102)))), ((int)(((byte)(0)))));
            this.label3.Location = new System.Drawing.Point(26, 43);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(131, 16);
            this.label3.TabIndex = 50;
            this.label3.Text = "Billing Maintance";
            // 
            // cBillingMaint
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label3);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.tab_CptCodes);
            this.Name = "cBillingMaint";
            this.Size = new System.Drawing.Size(1024, 720);
            this.tab_CptCodes.ResumeLayout(false);
            this.tab_BillingType.ResumeLayout(false);
            this.gb_BillingType.ResumeLayout(false);
            this.gb_BillingType.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_BillType)).EndInit();
            this.tab_FeeSchedule.ResumeLayout(false);
            this.gb_FeeSchedule.ResumeLayout(false);
            this.gb_FeeSchedule.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_FeeSchedule)).EndInit();
            this.tab_CptCode.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fg_CPT)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TabControl tab_CptCodes;
        private System.Windows.Forms.TabPage tab_BillingType;
        private System.Windows.Forms.TabPage tab_FeeSchedule;
        private System.Windows.Forms.Button btn_AddNew;
        private System.Windows.Forms.GroupBox gb_BillingType;
        private System.Windows.Forms.Button btn_SaveUpdate;
        private System.Windows.Forms.TextBox tb_BTDescription;
        private System.Windows.Forms.TextBox tb_BTCode;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.Label lbl_FeedBack;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_FeeSchedule;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_BillType;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ComboBox cb_CopyFrom;
        private System.Windows.Forms.Label lbl_CopyFrom;
        private System.Windows.Forms.ListBox lb_Billtype;
        private System.Windows.Forms.Label lbl_FeeFeedback;
        private System.Windows.Forms.GroupBox gb_FeeSchedule;
        private System.Windows.Forms.TabPage tab_CptCode;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_CPT;
    }
}
