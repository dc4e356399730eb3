namespace xLab
{
    partial class dCanChange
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
            this.gb_Password = new System.Windows.Forms.GroupBox();
            this.lbl_error = new System.Windows.Forms.Label();
            this.btn_ChangeCancel = new System.Windows.Forms.Button();
            this.btn_ChangeOk = new System.Windows.Forms.Button();
            this.tb_ChangePW = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.gb_Password.SuspendLayout();
            this.SuspendLayout();
            // 
            // gb_Password
            // 
            this.gb_Password.Controls.Add(this.lbl_error);
            this.gb_Password.Controls.Add(this.btn_ChangeCancel);
            this.gb_Password.Controls.Add(this.btn_ChangeOk);
            this.gb_Password.Controls.Add(this.tb_ChangePW);
            this.gb_Password.Controls.Add(this.label5);
            this.gb_Password.Location = new System.Drawing.Point(23, 33);
            this.gb_Password.Name = "gb_Password";
            this.gb_Password.Size = new System.Drawing.Size(482, 103);
            this.gb_Password.TabIndex = 65;
            this.gb_Password.TabStop = false;
            // 
            // lbl_error
            // 
            this.lbl_error.AutoSize = true;
            this.lbl_error.ForeColor = System.Drawing.Color.Red;
            this.lbl_error.Location = new System.Drawing.Point(209, 16);
            this.lbl_error.Name = "lbl_error";
            this.lbl_error.Size = new System.Drawing.Size(87, 13);
            this.lbl_error.TabIndex = 66;
            this.lbl_error.Text = "Invalid Password";
            this.lbl_error.Visible = false;
            // 
            // btn_ChangeCancel
            // 
            this.btn_ChangeCancel.Location = new System.Drawing.Point(6, 74);
            this.btn_ChangeCancel.Name = "btn_ChangeCancel";
            this.btn_ChangeCancel.Size = new System.Drawing.Size(75, 23);
            this.btn_ChangeCancel.TabIndex = 3;
            this.btn_ChangeCancel.Text = "Cancel";
            this.btn_ChangeCancel.UseVisualStyleBackColor = true;
            this.btn_ChangeCancel.Click += new System.EventHandler(this.btn_ChangeCancel_Click);
            // 
            // btn_ChangeOk
            // 
            this.btn_ChangeOk.Location = new System.Drawing.Point(401, 74);
            this.btn_ChangeOk.Name = "btn_ChangeOk";
            this.btn_ChangeOk.Size = new System.Drawing.Size(75, 23);
            this.btn_ChangeOk.TabIndex = 2;
            this.btn_ChangeOk.Text = "OK";
            this.btn_ChangeOk.UseVisualStyleBackColor = true;
            this.btn_ChangeOk.Click += new System.EventHandler(this.btn_ChangeOk_Click);
            // 
            // tb_ChangePW
            // 
            this.tb_ChangePW.Location = new System.Drawing.Point(212, 38);
            this.tb_ChangePW.MaxLength = 30;
            this.tb_ChangePW.Name = "tb_ChangePW";
            this.tb_ChangePW.PasswordChar = '*';
            this.tb_ChangePW.Size = new System.Drawing.Size(198, 20);
            this.tb_ChangePW.TabIndex = 1;
            this.tb_ChangePW.TextChanged += new System.EventHandler(this.tb_ChangePW_TextChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(26, 41);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(180, 13);
            this.label5.TabIndex = 0;
            this.label5.Text = "Enter Password to make this change";
            // 
            // dCanChange
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(533, 148);
            this.Controls.Add(this.gb_Password);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "dCanChange";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "dCanChange";
            this.gb_Password.ResumeLayout(false);
            this.gb_Password.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox gb_Password;
        private System.Windows.Forms.Button btn_ChangeCancel;
        private System.Windows.Forms.Button btn_ChangeOk;
        private System.Windows.Forms.TextBox tb_ChangePW;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label lbl_error;
    }
}
