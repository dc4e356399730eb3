namespace xLab
{
    partial class dImportPhysiciansXls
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.gb_Step1 = new System.Windows.Forms.GroupBox();
            this.rb_CreateCode = new System.Windows.Forms.RadioButton();
            this.rb_UseNpi = new System.Windows.Forms.RadioButton();
            this.rb_HasCode = new System.Windows.Forms.RadioButton();
            this.btn_Import = new System.Windows.Forms.Button();
            this.lbl_path = new System.Windows.Forms.Label();
            this.btn_Browse = new System.Windows.Forms.Button();
            this.tb_path = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btn_Save = new System.Windows.Forms.Button();
            this.fg_Mapping = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.gb_Step1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Mapping)).BeginInit();
            this.SuspendLayout();
            // 
            // gb_Step1
            // 
            this.gb_Step1.Controls.Add(this.rb_CreateCode);
            this.gb_Step1.Controls.Add(this.rb_UseNpi);
            this.gb_Step1.Controls.Add(this.rb_HasCode);
            this.gb_Step1.Controls.Add(this.btn_Import);
            this.gb_Step1.Controls.Add(this.lbl_path);
            this.gb_Step1.Controls.Add(this.btn_Browse);
            this.gb_Step1.Controls.Add(this.tb_path);
            this.gb_Step1.Location = new System.Drawing.Point(12, 43);
            this.gb_Step1.Name = "gb_Step1";
            this.gb_Step1.Size = new System.Drawing.Size(952, 97);
            this.gb_Step1.TabIndex = 24;
            this.gb_Step1.TabStop = false;
            this.gb_Step1.Text = "Excel File";
            // 
            // rb_CreateCode
            // 
            this.rb_CreateCode.AutoSize = true;
            this.rb_CreateCode.Location = new System.Drawing.Point(648, 69);
            this.rb_CreateCode.Name = "rb_CreateCode";
            this.rb_CreateCode.Size = new System.Drawing.Size(138, 17);
            this.rb_CreateCode.TabIndex = 15;
            this.rb_CreateCode.Text = "Create Code from Name";
            this.rb_CreateCode.UseVisualStyleBackColor = true;
            // 
            // rb_UseNpi
            // 
            this.rb_UseNpi.AutoSize = true;
            this.rb_UseNpi.Location = new System.Drawing.Point(648, 46);
            this.rb_UseNpi.Name = "rb_UseNpi";
            this.rb_UseNpi.Size = new System.Drawing.Size(155, 17);
            this.rb_UseNpi.TabIndex = 14;
            this.rb_UseNpi.Text = "Use NPI as Physician Code";
            this.rb_UseNpi.UseVisualStyleBackColor = true;
            // 
            // rb_HasCode
            // 
            this.rb_HasCode.AutoSize = true;
            this.rb_HasCode.Checked = true;
            this.rb_HasCode.Location = new System.Drawing.Point(648, 23);
            this.rb_HasCode.Name = "rb_HasCode";
            this.rb_HasCode.Size = new System.Drawing.Size(181, 17);
            this.rb_HasCode.TabIndex = 13;
            this.rb_HasCode.TabStop = true;
            this.rb_HasCode.Text = "Spreadsheet has Physician Code";
            this.rb_HasCode.UseVisualStyleBackColor = true;
            // 
            // btn_Import
            // 
            this.btn_Import.Enabled = false;
            this.btn_Import.Location = new System.Drawing.Point(529, 55);
            this.btn_Import.Name = "btn_Import";
            this.btn_Import.Size = new System.Drawing.Size(75, 23);
            this.btn_Import.TabIndex = 12;
            this.btn_Import.Text = "Import";
            this.btn_Import.UseVisualStyleBackColor = true;
            this.btn_Import.Click += new System.EventHandler(this.btn_Import_Click);
            // 
            // lbl_path
            // 
            this.lbl_path.AutoSize = true;
            this.lbl_path.Location = new System.Drawing.Point(28, 31);
            this.lbl_path.Name = "lbl_path";
            this.lbl_path.Size = new System.Drawing.Size(88, 13);
            this.lbl_path.TabIndex = 11;
            this.lbl_path.Text = "Select Import File";
            // 
            // btn_Browse
            // 
            this.btn_Browse.Location = new System.Drawing.Point(529, 26);
            this.btn_Browse.Name = "btn_Browse";
            this.btn_Browse.Size = new System.Drawing.Size(75, 23);
            this.btn_Browse.TabIndex = 10;
            this.btn_Browse.Text = "Browse";
            this.btn_Browse.UseVisualStyleBackColor = true;
            this.btn_Browse.Click += new System.EventHandler(this.btn_Browse_Click);
            // 
            // tb_path
            // 
            this.tb_path.Location = new System.Drawing.Point(122, 28);
            this.tb_path.Name = "tb_path";
            this.tb_path.Size = new System.Drawing.Size(390, 20);
            this.tb_path.TabIndex = 9;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btn_Save);
            this.groupBox1.Controls.Add(this.fg_Mapping);
            this.groupBox1.Location = new System.Drawing.Point(12, 146);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(954, 442);
            this.groupBox1.TabIndex = 25;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Field to Column Map";
            // 
            // btn_Save
            // 
            this.btn_Save.Location = new System.Drawing.Point(614, 391);
            this.btn_Save.Name = "btn_Save";
            this.btn_Save.Size = new System.Drawing.Size(75, 23);
            this.btn_Save.TabIndex = 25;
            this.btn_Save.Text = "Save";
            this.btn_Save.UseVisualStyleBackColor = true;
            this.btn_Save.Click += new System.EventHandler(this.btn_Save_Click);
            // 
            // fg_Mapping
            // 
            this.fg_Mapping.ColumnInfo = "10,1,0,0,0,95,Columns:";
            this.fg_Mapping.Location = new System.Drawing.Point(25, 37);
            this.fg_Mapping.Name = "fg_Mapping";
            this.fg_Mapping.Rows.DefaultSize = 19;
            this.fg_Mapping.Size = new System.Drawing.Size(526, 377);
            this.fg_Mapping.TabIndex = 0;
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Location = new System.Drawing.Point(740, 622);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 26;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // dImportPhysiciansXls
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1008, 662);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.gb_Step1);
            this.Name = "dImportPhysiciansXls";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Import Physicians";
            this.gb_Step1.ResumeLayout(false);
            this.gb_Step1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fg_Mapping)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox gb_Step1;
        private System.Windows.Forms.Button btn_Import;
        private System.Windows.Forms.Label lbl_path;
        private System.Windows.Forms.Button btn_Browse;
        private System.Windows.Forms.TextBox tb_path;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btn_Save;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_Mapping;
        private System.Windows.Forms.RadioButton rb_CreateCode;
        private System.Windows.Forms.RadioButton rb_UseNpi;
        private System.Windows.Forms.RadioButton rb_HasCode;
        private System.Windows.Forms.Button btn_Cancel;
    }
}
