namespace xLab
{
    partial class ImportInsuranceXls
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
            this.gb_Step1.Controls.Add(this.btn_Import);
            this.gb_Step1.Controls.Add(this.lbl_path);
            this.gb_Step1.Controls.Add(this.btn_Browse);
            this.gb_Step1.Controls.Add(this.tb_path);
            this.gb_Step1.Location = new System.Drawing.Point(12, 30);
            this.gb_Step1.Name = "gb_Step1";
            this.gb_Step1.Size = new System.Drawing.Size(952, 97);
            this.gb_Step1.TabIndex = 25;
            this.gb_Step1.TabStop = false;
            this.gb_Step1.Text = "Excel File";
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
            this.groupBox1.Location = new System.Drawing.Point(12, 143);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(954, 442);
            this.groupBox1.TabIndex = 26;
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
            this.btn_Cancel.Location = new System.Drawing.Point(875, 609);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 27;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // ImportInsuranceXls
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1008, 662);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.gb_Step1);
            this.Name = "ImportInsuranceXls";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Import Insurance Xlsx";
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
        private System.Windows.Forms.Button btn_Cancel;
    }
}
