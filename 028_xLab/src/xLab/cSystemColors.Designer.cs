namespace xLab
{
    partial class cSystemColors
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
            this.helpF1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.label3 = new System.Windows.Forms.Label();
            this.gb_Colors = new System.Windows.Forms.GroupBox();
            this.fg_Colors = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.gb_Color = new System.Windows.Forms.GroupBox();
            this.btn_Req_ForegroundColor = new System.Windows.Forms.Button();
            this.tb_RequireColor = new System.Windows.Forms.TextBox();
            this.btn_req_BackgroundColor = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.btn_Save = new System.Windows.Forms.Button();
            this.tb_Desc = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chk_Underline = new System.Windows.Forms.CheckBox();
            this.chk_Strikeout = new System.Windows.Forms.CheckBox();
            this.chk_Italic = new System.Windows.Forms.CheckBox();
            this.chk_Bold = new System.Windows.Forms.CheckBox();
            this.menuStrip1.SuspendLayout();
            this.gb_Colors.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Colors)).BeginInit();
            this.gb_Color.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.menuStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveToolStripMenuItem,
            this.clearToolStripMenuItem,
            this.helpF1ToolStripMenuItem});
            this.menuStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(217, 24);
            this.menuStrip1.TabIndex = 49;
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
            // helpF1ToolStripMenuItem
            // 
            this.helpF1ToolStripMenuItem.Name = "helpF1ToolStripMenuItem";
            this.helpF1ToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.helpF1ToolStripMenuItem.Size = new System.Drawing.Size(64, 20);
            this.helpF1ToolStripMenuItem.Text = "Help(F1)";
         
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(102)))), ((int)(((byte)(0)))));
            this.label3.Location = new System.Drawing.Point(22, 33);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(119, 17);
            this.label3.TabIndex = 52;
            this.label3.Text = "System Colors";
            // 
            // gb_Colors
            // 
            this.gb_Colors.Controls.Add(this.fg_Colors);
            this.gb_Colors.Location = new System.Drawing.Point(25, 69);
            this.gb_Colors.Name = "gb_Colors";
            this.gb_Colors.Size = new System.Drawing.Size(522, 433);
            this.gb_Colors.TabIndex = 53;
            this.gb_Colors.TabStop = false;
            this.gb_Colors.Text = "System Colors";
            // 
            // fg_Colors
            // 
            this.fg_Colors.ColumnInfo = "10,1,0,0,0,95,Columns:";
            this.fg_Colors.Location = new System.Drawing.Point(8, 29);
            this.fg_Colors.Name = "fg_Colors";
            this.fg_Colors.Rows.DefaultSize = 19;
            this.fg_Colors.Size = new System.Drawing.Size(508, 382);
            this.fg_Colors.TabIndex = 0;
            // 
            // gb_Color
            // 
            this.gb_Color.Controls.Add(this.groupBox1);
            this.gb_Color.Controls.Add(this.btn_Req_ForegroundColor);
            this.gb_Color.Controls.Add(this.tb_RequireColor);
            this.gb_Color.Controls.Add(this.btn_req_BackgroundColor);
            this.gb_Color.Controls.Add(this.btn_Cancel);
            this.gb_Color.Controls.Add(this.btn_Save);
            this.gb_Color.Controls.Add(this.tb_Desc);
            this.gb_Color.Controls.Add(this.label2);
            this.gb_Color.Location = new System.Drawing.Point(566, 98);
            this.gb_Color.Name = "gb_Color";
            this.gb_Color.Size = new System.Drawing.Size(434, 404);
            this.gb_Color.TabIndex = 54;
            this.gb_Color.TabStop = false;
            this.gb_Color.Text = "Editing";
            // 
            // btn_Req_ForegroundColor
            // 
            this.btn_Req_ForegroundColor.Location = new System.Drawing.Point(269, 311);
            this.btn_Req_ForegroundColor.Name = "btn_Req_ForegroundColor";
            this.btn_Req_ForegroundColor.Size = new System.Drawing.Size(105, 23);
            this.btn_Req_ForegroundColor.TabIndex = 11;
            this.btn_Req_ForegroundColor.Text = "Foreground Color";
            this.btn_Req_ForegroundColor.UseVisualStyleBackColor = true;
            this.btn_Req_ForegroundColor.Click += new System.EventHandler(this.btn_Req_ForegroundColor_Click);
            // 
            // tb_RequireColor
            // 
            this.tb_RequireColor.Location = new System.Drawing.Point(148, 313);
            this.tb_RequireColor.Name = "tb_RequireColor";
            this.tb_RequireColor.Size = new System.Drawing.Size(100, 20);
            this.tb_RequireColor.TabIndex = 10;
            this.tb_RequireColor.Text = "Requred Field";
            // 
            // btn_req_BackgroundColor
            // 
            this.btn_req_BackgroundColor.Location = new System.Drawing.Point(17, 311);
            this.btn_req_BackgroundColor.Name = "btn_req_BackgroundColor";
            this.btn_req_BackgroundColor.Size = new System.Drawing.Size(112, 23);
            this.btn_req_BackgroundColor.TabIndex = 9;
            this.btn_req_BackgroundColor.Text = "Background Color";
            this.btn_req_BackgroundColor.UseVisualStyleBackColor = true;
            this.btn_req_BackgroundColor.Click += new System.EventHandler(this.btn_req_BackgroundColor_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Location = new System.Drawing.Point(17, 360);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 5;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // btn_Save
            // 
            this.btn_Save.Location = new System.Drawing.Point(229, 360);
            this.btn_Save.Name = "btn_Save";
            this.btn_Save.Size = new System.Drawing.Size(75, 23);
            this.btn_Save.TabIndex = 4;
            this.btn_Save.Text = "Save";
            this.btn_Save.UseVisualStyleBackColor = true;
            this.btn_Save.Click += new System.EventHandler(this.btn_Save_Click);
            // 
            // tb_Desc
            // 
            this.tb_Desc.Location = new System.Drawing.Point(71, 19);
            this.tb_Desc.MaxLength = 30;
            this.tb_Desc.Name = "tb_Desc";
            this.tb_Desc.Size = new System.Drawing.Size(199, 20);
            this.tb_Desc.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(2, 21);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(63, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Description:";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.chk_Underline);
            this.groupBox1.Controls.Add(this.chk_Strikeout);
            this.groupBox1.Controls.Add(this.chk_Italic);
            this.groupBox1.Controls.Add(this.chk_Bold);
            this.groupBox1.Location = new System.Drawing.Point(17, 60);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(135, 137);
            this.groupBox1.TabIndex = 12;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Styles";
            // 
            // chk_Underline
            // 
            this.chk_Underline.AutoSize = true;
            this.chk_Underline.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chk_Underline.Location = new System.Drawing.Point(24, 99);
            this.chk_Underline.Name = "chk_Underline";
            this.chk_Underline.Size = new System.Drawing.Size(71, 17);
            this.chk_Underline.TabIndex = 3;
            this.chk_Underline.Text = "Underline";
            this.chk_Underline.UseVisualStyleBackColor = true;
            this.chk_Underline.CheckedChanged += new System.EventHandler(this.chk_Underline_CheckedChanged);
            // 
            // chk_Strikeout
            // 
            this.chk_Strikeout.AutoSize = true;
            this.chk_Strikeout.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Strikeout, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chk_Strikeout.Location = new System.Drawing.Point(24, 76);
            this.chk_Strikeout.Name = "chk_Strikeout";
            this.chk_Strikeout.Size = new System.Drawing.Size(62, 17);
            this.chk_Strikeout.TabIndex = 2;
            this.chk_Strikeout.Text = "Strikout";
            this.chk_Strikeout.UseVisualStyleBackColor = true;
            this.chk_Strikeout.CheckedChanged += new System.EventHandler(this.chk_Strikeout_CheckedChanged);
            // 
            // chk_Italic
            // 
            this.chk_Italic.AutoSize = true;
            this.chk_Italic.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chk_Italic.Location = new System.Drawing.Point(24, 53);
            this.chk_Italic.Name = "chk_Italic";
            this.chk_Italic.Size = new System.Drawing.Size(48, 17);
            this.chk_Italic.TabIndex = 1;
            this.chk_Italic.Text = "Italic";
            this.chk_Italic.UseVisualStyleBackColor = true;
            this.chk_Italic.CheckedChanged += new System.EventHandler(this.chk_Italic_CheckedChanged);
            // 
            // chk_Bold
            // 
            this.chk_Bold.AutoSize = true;
            this.chk_Bold.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chk_Bold.Location = new System.Drawing.Point(24, 30);
            this.chk_Bold.Name = "chk_Bold";
            this.chk_Bold.Size = new System.Drawing.Size(51, 17);
            this.chk_Bold.TabIndex = 0;
            this.chk_Bold.Text = "Bold";
            this.chk_Bold.UseVisualStyleBackColor = true;
            this.chk_Bold.CheckedChanged += new System.EventHandler(this.chk_Bold_CheckedChanged);
            // 
            // cSystemColors
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gb_Color);
            this.Controls.Add(this.gb_Colors);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.menuStrip1);
            this.Name = "cSystemColors";
            this.Size = new System.Drawing.Size(1024, 720);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.gb_Colors.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fg_Colors)).EndInit();
            this.gb_Color.ResumeLayout(false);
            this.gb_Color.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpF1ToolStripMenuItem;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox gb_Colors;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_Colors;
        private System.Windows.Forms.GroupBox gb_Color;
        private System.Windows.Forms.Button btn_Req_ForegroundColor;
        private System.Windows.Forms.TextBox tb_RequireColor;
        private System.Windows.Forms.Button btn_req_BackgroundColor;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.Button btn_Save;
        private System.Windows.Forms.TextBox tb_Desc;
        private System.Windows.Forms.Label label2;

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox chk_Underline;
        private System.Windows.Forms.CheckBox chk_Strikeout;
        private System.Windows.Forms.CheckBox chk_Italic;
        private System.Windows.Forms.CheckBox chk_Bold;
    }
}
