namespace xLab
{
    partial class cPanels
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
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hL7FileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cSVFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.excelFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpF1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gb_Panel = new System.Windows.Forms.GroupBox();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.btn_SaveUpdate = new System.Windows.Forms.Button();
            this.tb_PanelCPT = new System.Windows.Forms.TextBox();
            this.tb_PanelName = new System.Windows.Forms.TextBox();
            this.tb_PanelCode = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.lbl_Feedback = new System.Windows.Forms.Label();
            this.fg_Tests = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.fg_Panels = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.label4 = new System.Windows.Forms.Label();
            this.menuStrip1.SuspendLayout();
            this.gb_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Tests)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Panels)).BeginInit();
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
            this.menuStrip1.Size = new System.Drawing.Size(281, 24);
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
            this.clearToolStripMenuItem.Click += new System.EventHandler(this.clearToolStripMenuItem_Click);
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
            this.hL7FileToolStripMenuItem.Size = new System.Drawing.Size(121, 22);
            this.hL7FileToolStripMenuItem.Text = "HL-7 File";
            // 
            // cSVFileToolStripMenuItem
            // 
            this.cSVFileToolStripMenuItem.Name = "cSVFileToolStripMenuItem";
            this.cSVFileToolStripMenuItem.Size = new System.Drawing.Size(121, 22);
            this.cSVFileToolStripMenuItem.Text = "CSV File";
            // 
            // excelFileToolStripMenuItem
            // 
            this.excelFileToolStripMenuItem.Name = "excelFileToolStripMenuItem";
            this.excelFileToolStripMenuItem.Size = new System.Drawing.Size(121, 22);
            this.excelFileToolStripMenuItem.Text = "Excel File";
            // 
            // helpF1ToolStripMenuItem
            // 
            this.helpF1ToolStripMenuItem.Name = "helpF1ToolStripMenuItem";
            this.helpF1ToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.helpF1ToolStripMenuItem.Size = new System.Drawing.Size(67, 20);
            this.helpF1ToolStripMenuItem.Text = "Help (F1)";
            this.helpF1ToolStripMenuItem.Click += new System.EventHandler(this.helpToolStripMenuItem_Click);
            // 
            // gb_Panel
            // 
            this.gb_Panel.Controls.Add(this.btn_Cancel);
            this.gb_Panel.Controls.Add(this.btn_SaveUpdate);
            this.gb_Panel.Controls.Add(this.tb_PanelCPT);
            this.gb_Panel.Controls.Add(this.tb_PanelName);
            this.gb_Panel.Controls.Add(this.tb_PanelCode);
            this.gb_Panel.Controls.Add(this.label3);
            this.gb_Panel.Controls.Add(this.label2);
            this.gb_Panel.Controls.Add(this.label1);
            this.gb_Panel.Location = new System.Drawing.Point(295, 102);
            this.gb_Panel.Name = "gb_Panel";
            this.gb_Panel.Size = new System.Drawing.Size(303, 284);
            this.gb_Panel.TabIndex = 51;
            this.gb_Panel.TabStop = false;
            this.gb_Panel.Text = "New Panel";
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Location = new System.Drawing.Point(21, 231);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 7;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            // 
            // btn_SaveUpdate
            // 
            this.btn_SaveUpdate.Location = new System.Drawing.Point(190, 231);
            this.btn_SaveUpdate.Name = "btn_SaveUpdate";
            this.btn_SaveUpdate.Size = new System.Drawing.Size(75, 23);
            this.btn_SaveUpdate.TabIndex = 6;
            this.btn_SaveUpdate.Text = "button1";
            this.btn_SaveUpdate.UseVisualStyleBackColor = true;
            this.btn_SaveUpdate.Click += new System.EventHandler(this.SaveUpdate_Click);
            // 
            // tb_PanelCPT
            // 
            this.tb_PanelCPT.Location = new System.Drawing.Point(6, 121);
            this.tb_PanelCPT.Multiline = true;
            this.tb_PanelCPT.Name = "tb_PanelCPT";
            this.tb_PanelCPT.Size = new System.Drawing.Size(291, 68);
            this.tb_PanelCPT.TabIndex = 5;
            this.tb_PanelCPT.TextChanged += new System.EventHandler(this.PanelsTextChanged);
            // 
            // tb_PanelName
            // 
            this.tb_PanelName.Location = new System.Drawing.Point(62, 66);
            this.tb_PanelName.MaxLength = 50;
            this.tb_PanelName.Name = "tb_PanelName";
            this.tb_PanelName.Size = new System.Drawing.Size(235, 20);
            this.tb_PanelName.TabIndex = 4;
            this.tb_PanelName.TextChanged += new System.EventHandler(this.PanelsTextChanged);
            // 
            // tb_PanelCode
            // 
            this.tb_PanelCode.Location = new System.Drawing.Point(59, 40);
            this.tb_PanelCode.MaxLength = 12;
            this.tb_PanelCode.Name = "tb_PanelCode";
            this.tb_PanelCode.Size = new System.Drawing.Size(100, 20);
            this.tb_PanelCode.TabIndex = 3;
            this.tb_PanelCode.TextChanged += new System.EventHandler(this.PanelsTextChanged);
            this.tb_PanelCode.Validating += new System.ComponentModel.CancelEventHandler(this.tb_PanelCode_Validating);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(47, 105);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(218, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "CPT Codes (Separate with comma, max of 9)";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(18, 69);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(38, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Name:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(18, 43);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Code:";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(27, 629);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(110, 23);
            this.button1.TabIndex = 52;
            this.button1.Text = "Add New Panel";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.AddNew_Click);
            // 
            // lbl_Feedback
            // 
            this.lbl_Feedback.AutoSize = true;
            this.lbl_Feedback.Location = new System.Drawing.Point(298, 72);
            this.lbl_Feedback.Name = "lbl_Feedback";
            this.lbl_Feedback.Size = new System.Drawing.Size(35, 13);
            this.lbl_Feedback.TabIndex = 53;
            this.lbl_Feedback.Text = "label4";
            this.lbl_Feedback.Visible = false;
            // 
            // fg_Tests
            // 
            this.fg_Tests.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_Tests.Location = new System.Drawing.Point(636, 72);
            this.fg_Tests.Name = "fg_Tests";
            this.fg_Tests.Rows.DefaultSize = 19;
            this.fg_Tests.Size = new System.Drawing.Size(322, 537);
            this.fg_Tests.TabIndex = 50;
            this.fg_Tests.CellChecked += new C1.Win.C1FlexGrid.RowColEventHandler(this.fg_Tests_CellChecked);
            // 
            // fg_Panels
            // 
            this.fg_Panels.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_Panels.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.fg_Panels.Location = new System.Drawing.Point(27, 72);
            this.fg_Panels.Name = "fg_Panels";
            this.fg_Panels.Rows.DefaultSize = 19;
            this.fg_Panels.Size = new System.Drawing.Size(240, 537);
            this.fg_Panels.TabIndex = 49;
            this.fg_Panels.EnterCell += new System.EventHandler(this.fg_Panels_EnterCell);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(102)))), ((int)(((byte)(0)))));
            this.label4.Location = new System.Drawing.Point(26, 43);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(167, 16);
            this.label4.TabIndex = 54;
            this.label4.Text = "Panel/Profile Definition";
            // 
            // cPanels
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.label4);
            this.Controls.Add(this.lbl_Feedback);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.gb_Panel);
            this.Controls.Add(this.fg_Tests);
            this.Controls.Add(this.fg_Panels);
            this.Controls.Add(this.menuStrip1);
            this.Name = "cPanels";
            this.Size = new System.Drawing.Size(1024, 710);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.gb_Panel.ResumeLayout(false);
            this.gb_Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Tests)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Panels)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearToolStripMenuItem;
        private System.Windows.Forms.GroupBox gb_Panel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_Tests;
        private System.Windows.Forms.TextBox tb_PanelCPT;
        private System.Windows.Forms.TextBox tb_PanelName;
        private System.Windows.Forms.TextBox tb_PanelCode;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btn_SaveUpdate;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label lbl_Feedback;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_Panels;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem hL7FileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cSVFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem excelFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpF1ToolStripMenuItem;
    }
}
