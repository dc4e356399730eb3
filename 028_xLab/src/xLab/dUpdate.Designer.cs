namespace xLab
{
    partial class dUpdate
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
            this.rtb_Changes = new System.Windows.Forms.RichTextBox();
            this.lbl_checking = new System.Windows.Forms.Label();
            this.btn_Install = new System.Windows.Forms.Button();
            this.btn_Remind = new System.Windows.Forms.Button();
            this.btn_OK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // rtb_Changes
            // 
            this.rtb_Changes.Location = new System.Drawing.Point(40, 92);
            this.rtb_Changes.Name = "rtb_Changes";
            this.rtb_Changes.Size = new System.Drawing.Size(461, 176);
            this.rtb_Changes.TabIndex = 0;
            this.rtb_Changes.Text = "";
            this.rtb_Changes.Visible = false;
            // 
            // lbl_checking
            // 
            this.lbl_checking.AutoSize = true;
            this.lbl_checking.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_checking.Location = new System.Drawing.Point(37, 44);
            this.lbl_checking.Name = "lbl_checking";
            this.lbl_checking.Size = new System.Drawing.Size(273, 15);
            this.lbl_checking.TabIndex = 1;
            this.lbl_checking.Text = "There are updates available for your xLab";
            // 
            // btn_Install
            // 
            this.btn_Install.Location = new System.Drawing.Point(426, 299);
            this.btn_Install.Name = "btn_Install";
            this.btn_Install.Size = new System.Drawing.Size(75, 23);
            this.btn_Install.TabIndex = 2;
            this.btn_Install.Text = "Install Now";
            this.btn_Install.UseVisualStyleBackColor = true;
            this.btn_Install.Visible = false;
            this.btn_Install.Click += new System.EventHandler(this.btn_Install_Click);
            // 
            // btn_Remind
            // 
            this.btn_Remind.Location = new System.Drawing.Point(40, 299);
            this.btn_Remind.Name = "btn_Remind";
            this.btn_Remind.Size = new System.Drawing.Size(113, 22);
            this.btn_Remind.TabIndex = 3;
            this.btn_Remind.Text = "Remind Me Later";
            this.btn_Remind.UseVisualStyleBackColor = true;
            this.btn_Remind.Visible = false;
            this.btn_Remind.Click += new System.EventHandler(this.btn_Remind_Click);
            // 
            // btn_OK
            // 
            this.btn_OK.Location = new System.Drawing.Point(211, 298);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(75, 23);
            this.btn_OK.TabIndex = 4;
            this.btn_OK.Text = "OK";
            this.btn_OK.UseVisualStyleBackColor = true;
            this.btn_OK.Visible = false;
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            // 
            // dUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(573, 333);
            this.Controls.Add(this.btn_OK);
            this.Controls.Add(this.btn_Remind);
            this.Controls.Add(this.btn_Install);
            this.Controls.Add(this.lbl_checking);
            this.Controls.Add(this.rtb_Changes);
            this.Name = "dUpdate";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "xLab Update";
            this.Shown += new System.EventHandler(this.dUpdate_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.RichTextBox rtb_Changes;
        private System.Windows.Forms.Label lbl_checking;
        private System.Windows.Forms.Button btn_Install;
        private System.Windows.Forms.Button btn_Remind;
        private System.Windows.Forms.Button btn_OK;
    }
}
