namespace xLab
{
    partial class dAlphaResult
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
            this.tb_Hdr = new System.Windows.Forms.TextBox();
            this.btn_Accept = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.fg_Alpha = new C1.Win.C1FlexGrid.C1FlexGrid();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Alpha)).BeginInit();
            this.SuspendLayout();
            // 
            // tb_Hdr
            // 
            this.tb_Hdr.Location = new System.Drawing.Point(12, 12);
            this.tb_Hdr.Name = "tb_Hdr";
            this.tb_Hdr.Size = new System.Drawing.Size(380, 20);
            this.tb_Hdr.TabIndex = 4;
            // 
            // btn_Accept
            // 
            this.btn_Accept.Location = new System.Drawing.Point(319, 264);
            this.btn_Accept.Name = "btn_Accept";
            this.btn_Accept.Size = new System.Drawing.Size(73, 23);
            this.btn_Accept.TabIndex = 6;
            this.btn_Accept.Text = "Accept";
            this.btn_Accept.UseVisualStyleBackColor = true;
            this.btn_Accept.Click += new System.EventHandler(this.btn_Accept_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Location = new System.Drawing.Point(12, 264);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 7;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // fg_Alpha
            // 
            this.fg_Alpha.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_Alpha.Location = new System.Drawing.Point(12, 48);
            this.fg_Alpha.Name = "fg_Alpha";
            this.fg_Alpha.Rows.DefaultSize = 19;
            this.fg_Alpha.Size = new System.Drawing.Size(380, 191);
            this.fg_Alpha.TabIndex = 5;
            this.fg_Alpha.MouseUp += new System.Windows.Forms.MouseEventHandler(this.fg_Alpha_MouseUp);
            // 
            // dAlphaResult
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(404, 299);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_Accept);
            this.Controls.Add(this.fg_Alpha);
            this.Controls.Add(this.tb_Hdr);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "dAlphaResult";
            this.Text = "dAlphaResult";
            this.Load += new System.EventHandler(this.dAlphaResult_Load);
            ((System.ComponentModel.ISupportInitialize)(this.fg_Alpha)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox tb_Hdr;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_Alpha;
        private System.Windows.Forms.Button btn_Accept;
        private System.Windows.Forms.Button btn_Cancel;
    }
}
