namespace xLab
{
    partial class cReflex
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
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpF1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.scriptControl1 = new CommonControls.ScriptControl();
            this.fg_ReflexList = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.btn_NewRule = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.btn_Save = new System.Windows.Forms.Button();
            this.btn_Delete = new System.Windows.Forms.Button();
            this.lbl_RuleName = new System.Windows.Forms.Label();
            this.tb_RuleName = new System.Windows.Forms.TextBox();
            this.gb_RuleName = new System.Windows.Forms.GroupBox();
            this.lbl_RuleNameError = new System.Windows.Forms.Label();
            this.btn_OK = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.lbl_ValidateRule = new System.Windows.Forms.Label();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_ReflexList)).BeginInit();
            this.gb_RuleName.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.menuStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveToolStripMenuItem,
            this.helpF1ToolStripMenuItem});
            this.menuStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(151, 24);
            this.menuStrip1.TabIndex = 53;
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
            // helpF1ToolStripMenuItem
            // 
            this.helpF1ToolStripMenuItem.Name = "helpF1ToolStripMenuItem";
            this.helpF1ToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.helpF1ToolStripMenuItem.Size = new System.Drawing.Size(67, 20);
            this.helpF1ToolStripMenuItem.Text = "Help (F1)";
            // 
            // scriptControl1
            // 
            this.scriptControl1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.scriptControl1.declarationSnippets = null;
            this.scriptControl1.HelpPath = null;
            this.scriptControl1.keywordHighlight = null;
            this.scriptControl1.keywords = null;
            this.scriptControl1.Location = new System.Drawing.Point(28, 342);
            this.scriptControl1.methods = null;
            this.scriptControl1.Name = "scriptControl1";
            this.scriptControl1.ResultPopUp = false;
            this.scriptControl1.Size = new System.Drawing.Size(966, 343);
            this.scriptControl1.snippets = null;
            this.scriptControl1.TabIndex = 54;
            // 
            // fg_ReflexList
            // 
            this.fg_ReflexList.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_ReflexList.Location = new System.Drawing.Point(28, 69);
            this.fg_ReflexList.Name = "fg_ReflexList";
            this.fg_ReflexList.Rows.DefaultSize = 19;
            this.fg_ReflexList.Size = new System.Drawing.Size(571, 170);
            this.fg_ReflexList.TabIndex = 58;
            // 
            // btn_NewRule
            // 
            this.btn_NewRule.Location = new System.Drawing.Point(630, 69);
            this.btn_NewRule.Name = "btn_NewRule";
            this.btn_NewRule.Size = new System.Drawing.Size(102, 23);
            this.btn_NewRule.TabIndex = 59;
            this.btn_NewRule.Text = "New Reflex Rule";
            this.btn_NewRule.UseVisualStyleBackColor = true;
            this.btn_NewRule.Click += new System.EventHandler(this.btn_NewRule_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(32, 43);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(99, 17);
            this.label1.TabIndex = 60;
            this.label1.Text = "Reflex Rules";
            // 
            // btn_Save
            // 
            this.btn_Save.Location = new System.Drawing.Point(630, 200);
            this.btn_Save.Name = "btn_Save";
            this.btn_Save.Size = new System.Drawing.Size(60, 23);
            this.btn_Save.TabIndex = 61;
            this.btn_Save.Text = "Save";
            this.btn_Save.UseVisualStyleBackColor = true;
            this.btn_Save.Visible = false;
            this.btn_Save.Click += new System.EventHandler(this.btn_Save_Click);
            // 
            // btn_Delete
            // 
            this.btn_Delete.Location = new System.Drawing.Point(861, 69);
            this.btn_Delete.Name = "btn_Delete";
            this.btn_Delete.Size = new System.Drawing.Size(133, 23);
            this.btn_Delete.TabIndex = 63;
            this.btn_Delete.Text = "Delete Reflex Rule";
            this.btn_Delete.UseVisualStyleBackColor = true;
            this.btn_Delete.Click += new System.EventHandler(this.btn_Delete_Click);
            // 
            // lbl_RuleName
            // 
            this.lbl_RuleName.AutoSize = true;
            this.lbl_RuleName.Location = new System.Drawing.Point(28, 39);
            this.lbl_RuleName.Name = "lbl_RuleName";
            this.lbl_RuleName.Size = new System.Drawing.Size(204, 13);
            this.lbl_RuleName.TabIndex = 64;
            this.lbl_RuleName.Text = "Please give your new Reflex Rule a name";
            // 
            // tb_RuleName
            // 
            this.tb_RuleName.Location = new System.Drawing.Point(238, 36);
            this.tb_RuleName.MaxLength = 40;
            this.tb_RuleName.Name = "tb_RuleName";
            this.tb_RuleName.Size = new System.Drawing.Size(302, 20);
            this.tb_RuleName.TabIndex = 65;
            // 
            // gb_RuleName
            // 
            this.gb_RuleName.Controls.Add(this.lbl_RuleNameError);
            this.gb_RuleName.Controls.Add(this.btn_OK);
            this.gb_RuleName.Controls.Add(this.tb_RuleName);
            this.gb_RuleName.Controls.Add(this.lbl_RuleName);
            this.gb_RuleName.Location = new System.Drawing.Point(22, 260);
            this.gb_RuleName.Name = "gb_RuleName";
            this.gb_RuleName.Size = new System.Drawing.Size(971, 61);
            this.gb_RuleName.TabIndex = 66;
            this.gb_RuleName.TabStop = false;
            // 
            // lbl_RuleNameError
            // 
            this.lbl_RuleNameError.AutoSize = true;
            this.lbl_RuleNameError.Location = new System.Drawing.Point(28, 16);
            this.lbl_RuleNameError.Name = "lbl_RuleNameError";
            this.lbl_RuleNameError.Size = new System.Drawing.Size(35, 13);
            this.lbl_RuleNameError.TabIndex = 67;
            this.lbl_RuleNameError.Text = "label2";
            this.lbl_RuleNameError.Visible = false;
            // 
            // btn_OK
            // 
            this.btn_OK.Location = new System.Drawing.Point(571, 32);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(75, 23);
            this.btn_OK.TabIndex = 66;
            this.btn_OK.Text = "OK";
            this.btn_OK.UseVisualStyleBackColor = true;
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Location = new System.Drawing.Point(861, 200);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 67;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Visible = false;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // lbl_ValidateRule
            // 
            this.lbl_ValidateRule.AutoSize = true;
            this.lbl_ValidateRule.Location = new System.Drawing.Point(618, 236);
            this.lbl_ValidateRule.Name = "lbl_ValidateRule";
            this.lbl_ValidateRule.Size = new System.Drawing.Size(110, 13);
            this.lbl_ValidateRule.TabIndex = 68;
            this.lbl_ValidateRule.Text = "Validate Rule to Save";
            this.lbl_ValidateRule.Visible = false;
            // 
            // cReflex
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lbl_ValidateRule);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.gb_RuleName);
            this.Controls.Add(this.btn_Delete);
            this.Controls.Add(this.btn_Save);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btn_NewRule);
            this.Controls.Add(this.fg_ReflexList);
            this.Controls.Add(this.scriptControl1);
            this.Controls.Add(this.menuStrip1);
            this.Name = "cReflex";
            this.Size = new System.Drawing.Size(1024, 710);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_ReflexList)).EndInit();
            this.gb_RuleName.ResumeLayout(false);
            this.gb_RuleName.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpF1ToolStripMenuItem;
        private CommonControls.ScriptControl scriptControl1;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_ReflexList;
        private System.Windows.Forms.Button btn_NewRule;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btn_Save;
        private System.Windows.Forms.Button btn_Delete;
        private System.Windows.Forms.Label lbl_RuleName;
        private System.Windows.Forms.TextBox tb_RuleName;
        private System.Windows.Forms.GroupBox gb_RuleName;
        private System.Windows.Forms.Button btn_OK;
        private System.Windows.Forms.Label lbl_RuleNameError;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.Label lbl_ValidateRule;
    }
}
