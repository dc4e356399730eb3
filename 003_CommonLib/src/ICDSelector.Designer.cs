namespace CommonLib
{
    partial class ICDSelector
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.tb_SelectICD = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lbl_FeedBack = new System.Windows.Forms.Label();
            this.lbl_Instructions = new System.Windows.Forms.Label();
            this.fg_icd = new C1.Win.C1FlexGrid.C1FlexGrid();
            ((System.ComponentModel.ISupportInitialize)(this.fg_icd)).BeginInit();
            this.SuspendLayout();
            // 
            // tb_SelectICD
            // 
            this.tb_SelectICD.Location = new System.Drawing.Point(12, 69);
            this.tb_SelectICD.Name = "tb_SelectICD";
            this.tb_SelectICD.Size = new System.Drawing.Size(465, 20);
            this.tb_SelectICD.TabIndex = 0;
            this.tb_SelectICD.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tb_SelectICD_KeyDown);
            this.tb_SelectICD.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tb_SelectICD_KeyUp);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(85, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "ICD Selection";
            // 
            // lbl_FeedBack
            // 
            this.lbl_FeedBack.AutoSize = true;
            this.lbl_FeedBack.Location = new System.Drawing.Point(12, 53);
            this.lbl_FeedBack.Name = "lbl_FeedBack";
            this.lbl_FeedBack.Size = new System.Drawing.Size(59, 13);
            this.lbl_FeedBack.TabIndex = 4;
            this.lbl_FeedBack.Text = "Feed Back";
            this.lbl_FeedBack.Visible = false;
            // 
            // lbl_Instructions
            // 
            this.lbl_Instructions.AutoSize = true;
            this.lbl_Instructions.Location = new System.Drawing.Point(186, 28);
            this.lbl_Instructions.Name = "lbl_Instructions";
            this.lbl_Instructions.Size = new System.Drawing.Size(193, 26);
            this.lbl_Instructions.TabIndex = 2;
            this.lbl_Instructions.Text = "Enter ICD Code or Description.  \r\nList will automatically filter on your entry.";
            // 
            // fg_icd
            // 
            this.fg_icd.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_icd.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.Heavy;
            this.fg_icd.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.fg_icd.Location = new System.Drawing.Point(12, 95);
            this.fg_icd.Name = "fg_icd";
            this.fg_icd.Rows.DefaultSize = 19;
            this.fg_icd.Size = new System.Drawing.Size(540, 377);
            this.fg_icd.TabIndex = 5;
            this.fg_icd.TabStop = false;
            this.fg_icd.MouseUp += new System.Windows.Forms.MouseEventHandler(this.fg_icd_MouseUp);
            // 
            // ICDSelector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.ClientSize = new System.Drawing.Size(564, 484);
            this.Controls.Add(this.fg_icd);
            this.Controls.Add(this.lbl_Instructions);
            this.Controls.Add(this.lbl_FeedBack);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tb_SelectICD);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ICDSelector";
            this.Text = "ICDDelector";
            this.Load += new System.EventHandler(this.ICDSelector_Load);
            this.Shown += new System.EventHandler(this.ICDSelector_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.fg_icd)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TextBox tb_SelectICD;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lbl_FeedBack;
        private System.Windows.Forms.Label lbl_Instructions;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_icd;
    }
}
