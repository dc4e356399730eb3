namespace CommonLib
{
    partial class MedicationSelector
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
            this.fg_Medication = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tb_medication = new System.Windows.Forms.TextBox();
            this.btn_Done = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Medication)).BeginInit();
            this.SuspendLayout();
            // 
            // fg_Medication
            // 
            this.fg_Medication.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_Medication.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.Heavy;
            this.fg_Medication.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.fg_Medication.Location = new System.Drawing.Point(12, 67);
            this.fg_Medication.Name = "fg_Medication";
            this.fg_Medication.Rows.DefaultSize = 19;
            this.fg_Medication.Size = new System.Drawing.Size(490, 327);
            this.fg_Medication.TabIndex = 6;
            this.fg_Medication.TabStop = false;
            this.fg_Medication.CellChecked += new C1.Win.C1FlexGrid.RowColEventHandler(this.fg_Medication_CellChecked);
            // 
            // tb_medication
            // 
            this.tb_medication.Location = new System.Drawing.Point(185, 41);
            this.tb_medication.Name = "tb_medication";
            this.tb_medication.Size = new System.Drawing.Size(317, 20);
            this.tb_medication.TabIndex = 7;
            this.tb_medication.TextChanged += new System.EventHandler(this.tb_medication_TextChanged);
            this.tb_medication.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tb_medication_KeyPress);
            // 
            // btn_Done
            // 
            this.btn_Done.Location = new System.Drawing.Point(427, 411);
            this.btn_Done.Name = "btn_Done";
            this.btn_Done.Size = new System.Drawing.Size(75, 23);
            this.btn_Done.TabIndex = 8;
            this.btn_Done.Text = "Done";
            this.btn_Done.UseVisualStyleBackColor = true;
            this.btn_Done.Click += new System.EventHandler(this.btn_Done_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Location = new System.Drawing.Point(12, 411);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 9;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(82, 44);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(81, 13);
            this.label1.TabIndex = 10;
            this.label1.Text = "Filter Medicaion";
            // 
            // MedicationSelector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(548, 446);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_Done);
            this.Controls.Add(this.tb_medication);
            this.Controls.Add(this.fg_Medication);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "MedicationSelector";
            this.Load += new System.EventHandler(this.MedicationSelector_Load);
            ((System.ComponentModel.ISupportInitialize)(this.fg_Medication)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private C1.Win.C1FlexGrid.C1FlexGrid fg_Medication;
        private System.Windows.Forms.TextBox tb_medication;
        private System.Windows.Forms.Button btn_Done;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.Label label1;
    }
}
