namespace xLab
{
    partial class dComment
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
            this.btn_Accept = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.rtb_data = new System.Windows.Forms.RichTextBox();
            this.tb_Hdr = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // btn_Accept
            // 
            this.btn_Accept.Location = new System.Drawing.Point(317, 264);
            this.btn_Accept.Name = "btn_Accept";
            this.btn_Accept.Size = new System.Drawing.Size(75, 23);
            this.btn_Accept.TabIndex = 0;
            this.btn_Accept.Text = "Accept";
            this.btn_Accept.UseVisualStyleBackColor = true;
            this.btn_Accept.Click += new System.EventHandler(this.btn_Accept_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Location = new System.Drawing.Point(12, 264);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 1;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // rtb_data
            // 
            this.rtb_data.Location = new System.Drawing.Point(12, 40);
            this.rtb_data.Name = "rtb_data";
            this.rtb_data.Size = new System.Drawing.Size(380, 218);
            this.rtb_data.TabIndex = 2;
            this.rtb_data.Text = "";
            this.rtb_data.KeyUp += new System.Windows.Forms.KeyEventHandler(this.rtb_data_KeyUp);
            // 
            // tb_Hdr
            // 
            this.tb_Hdr.Location = new System.Drawing.Point(12, 12);
            this.tb_Hdr.Name = "tb_Hdr";
            this.tb_Hdr.Size = new System.Drawing.Size(380, 20);
            this.tb_Hdr.TabIndex = 3;
            // 
            // dComment
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(404, 299);
            this.Controls.Add(this.tb_Hdr);
            this.Controls.Add(this.rtb_data);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_Accept);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "dComment";
            this.Text = "dComment";
            this.Load += new System.EventHandler(this.dComment_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btn_Accept;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.RichTextBox rtb_data;
        private System.Windows.Forms.TextBox tb_Hdr;
    }
}
